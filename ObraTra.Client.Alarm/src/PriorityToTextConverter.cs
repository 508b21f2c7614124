/*
 * Turns an integer alarm priority into display text taken from the resource strings. Values
 * outside the four Priorities members yield "?". Converting back is not supported.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Resources;
using System.Globalization;

namespace ObraTra.Client.Alarm
{
  public sealed class PriorityToTextConverter : IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The bound value must be a boxed int; a boxed Priorities value would fail this unboxing
      // cast.
      int intValue = (int)value;
      switch(intValue)
      {
        case (int)Priorities.Low:
          return Resource.ResourceManager.GetString("priorityLow");
        case (int)Priorities.Medium:
          return Resource.ResourceManager.GetString("priorityMedium");
        case (int)Priorities.High:
          return Resource.ResourceManager.GetString("priorityHigh");
        case (int)Priorities.Urgent:
          return Resource.ResourceManager.GetString("priorityUrgent");
      }
      // Unknown priority numbers are shown as "?" rather than raising an error.
      return "?";
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
