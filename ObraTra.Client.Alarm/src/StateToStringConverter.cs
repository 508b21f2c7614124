/*
 * Builds a readable state label from an AlarmSummaryItem: an optional scope part, the alarm part
 * and the acknowledgement part, joined by commas. Converting back is not supported.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace ObraTra.Client.Alarm
{
  public sealed class StateToStringConverter : IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      AlarmSummaryItem item = (AlarmSummaryItem)value;

      string strState = String.Empty;

      // The scope part appears only for items out of scope, so an in-scope label has two parts.
      // Example: an out-of-scope, active, unacknowledged item gives "OutOfScope, InAlarm,
      // Unacked".
      if (!item.IsInScope)
        strState += "OutOfScope, ";

      if (item.IsActive)
        strState += "InAlarm, ";
      else
        strState += "Normal, ";

      if (item.IsAcked)
        strState += "Acked";
      else
        strState += "Unacked";

      return strState;
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
