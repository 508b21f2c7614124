/*
 * Validates a string typed on a Keypad as a data-annotations custom validation: it must parse as a
 * double, lie within the keypad's Minimum and Maximum, then pass the keypad's CustomValidator if
 * one is set. A failed parse or range check returns its message at once, so the custom validator
 * only sees values that passed both.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using ObraTra.Client.Toolkit.Utilities;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.ComponentModel.DataAnnotations;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using System.Diagnostics.CodeAnalysis;
namespace ObraTra.Client.Toolkit.Controls
{
    #region Keypad Validation
    public class KeypadValidation
    {
        public static ValidationResult ValidateString(string value, ValidationContext context)
        {
            string errorMessage = null;
            double doubleValue;

            Keypad keypad = context.ObjectInstance as Keypad;
            // Parsing uses the invariant culture, as the keypad always types "." as its decimal
            // point.
            if (!double.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, out doubleValue))
            {
                errorMessage = "Value entered in not a valid type";
            }
            else
            {
                // A NaN bound is skipped, so with Minimum NaN and Maximum 10 the value -5 passes
                // but 12 fails.
                if (!Double.IsNaN(keypad.Minimum) && doubleValue < keypad.Minimum)
                {
                    errorMessage = string.Format("Value can not be less than {0}", keypad.Minimum);
                }
                else if (!Double.IsNaN(keypad.Maximum) && doubleValue > keypad.Maximum)
                {
                    errorMessage = string.Format("Value can not be greater than {0}", keypad.Maximum);
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return new ValidationResult(errorMessage);
            }

            // Its result is returned in place of Success, so it can still reject a value that
            // passed the range checks.
            if (keypad.CustomValidator != null)
            {
                return keypad.CustomValidator(value, context);
            }

            return ValidationResult.Success;
        }
    }
    #endregion
}
