/*
 * Checks text entered into a Scratchpad. For a numeric scratchpad the value must parse as a double
 * and lie within the optional Minimum and Maximum. Only a value that passes those checks is handed
 * to the scratchpad's CustomValidator, if one is set.
 */
namespace ObraTra.Client.Toolkit.Controls
{
  #region Using Directives

  using System.ComponentModel.DataAnnotations;
  using System.Windows;

  #endregion

  public class ScratchpadValidation
  {
    public static ValidationResult ValidateString(string value, ValidationContext context)
    {
      string errorMessage = null;
      double doubleValue;
      Scratchpad scratchpad = context.ObjectInstance as Scratchpad;
      if (scratchpad.IsNumericScratchPad)
      {
        if (!double.TryParse(value, out doubleValue))
        {
          errorMessage = "Value entered in not a valid type";
        }
        else
        {
          // A NaN bound means no limit on that side; for example, Minimum 0 with Maximum NaN
          // accepts 5 and rejects -1.
          if (!double.IsNaN(scratchpad.Minimum) && doubleValue < scratchpad.Minimum)
          {
            errorMessage = string.Format("Value can not be less than {0}", scratchpad.Minimum);
          }
          else if (!double.IsNaN(scratchpad.Maximum) && doubleValue > scratchpad.Maximum)
          {
            errorMessage = string.Format("Value can not be greater than {0}", scratchpad.Maximum);
          }
        }
      }
      if (!string.IsNullOrEmpty(errorMessage))
      {
        return new ValidationResult(errorMessage);
      }
      else if (scratchpad.CustomValidator != null)
      {
        return scratchpad.CustomValidator(value, context);
      }
      return ValidationResult.Success;
    }
  }
}
