/*
 * Maps a sort order onto a true or false value for one of two choices named by the converter
 * parameter, "asc" or "desc", and maps the choice back. The parameter must be a non-null string,
 * and matching is case-sensitive.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace ObraTra.Client.Alarm
{
  public sealed class SortOrderToBoolConverter : IValueConverter
  {
    #region IValueConverter Members

    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Example: with the value Desc, the "desc" choice gets true and the "asc" choice gets false.
      string stringParam = (string)parameter;

      if ((stringParam.Equals("asc", StringComparison.Ordinal) && ((int)value == (int)SortOrders.Asc))
        || (stringParam.Equals("desc", StringComparison.Ordinal) && ((int)value == (int)SortOrders.Desc)))
        return true;
      else
        return false;
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string stringParam = (string)parameter;

      // True on "asc" or false on "desc" gives Asc; true on "desc" or false on "asc" gives Desc.
      if ((bool)value && stringParam.Equals("asc", StringComparison.Ordinal) ||
         !(bool)value && stringParam.Equals("desc", StringComparison.Ordinal))
        return SortOrders.Asc;
      else
        return SortOrders.Desc;
    }

    #endregion
  }
}
