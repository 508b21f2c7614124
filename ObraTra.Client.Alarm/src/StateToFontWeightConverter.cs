/*
 * Chooses a bold font weight for an alarm that is active and of urgent priority, and normal weight
 * otherwise. The value bound must be the AlarmSummaryItem itself. The weights are returned as the
 * strings "Bold" and "Normal".
 */
using System;
using System.Text;
using System.Windows.Data;

namespace ObraTra.Client.Alarm
{
  public sealed class StateToFontWeightConverter : IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      AlarmSummaryItem item = (AlarmSummaryItem)value;

      // An urgent alarm that is no longer active drops back to normal weight.
      if (item.IsActive && item.Priority == (int)Priorities.Urgent)
        return "Bold";
      else
        return "Normal";
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
