/*
 * Converts between the SortFields enum and its integer value in both directions, so a binding can
 * show a sort field as a number and write a number back. Each direction is a plain cast, so the
 * value must already be of the expected type.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace ObraTra.Client.Alarm
{
  public sealed class ColumnToFieldConverter : IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      SortFields field = (SortFields)value;

      return (int)field;
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // An integer with no matching SortFields member still casts and comes back as that bare
      // number.
      int field = (int)value;

      return (SortFields)field;
    }

    #endregion
  }
}
