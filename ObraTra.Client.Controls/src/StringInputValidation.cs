namespace ObraTra.Client.Controls
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Class contains validation methods for a string input control.  It verifies the
    /// string input as it is typed into the input control.
    /// </summary>
    public class StringInputValidation
    {
        /// <summary>
        /// Validation function to check the string input.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Returns validation to indicate valid or not.</returns>
        public static ValidationResult ValidateInput(string value, ValidationContext context)
        {
            // The error message is never set here, so this validator always returns success.
            string errorMessage = null;
            StringInput instance = context.ObjectInstance as StringInput;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                return new ValidationResult(errorMessage);
            }

            return ValidationResult.Success;
        }
    }
}
