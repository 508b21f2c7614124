/*
 * Binding converter between double and culture-formatted text. Convert casts the value to double
 * and formats it with the binding culture. ConvertBack parses with NumberStyles.Any; if parsing
 * fails, it returns the original value unchanged, so "abc" comes back as "abc".
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace ObraTra.Client.Toolkit.Utilities.Converters {
    public sealed class DoubleToStringConverter : IValueConverter {

        public object Convert(
            object value, Type targetType
            , object parameter, CultureInfo culture ) {

            return ((double)value).ToString(culture);
        }

        public object ConvertBack(
            object value, Type targetType
            , object parameter, CultureInfo culture) {

            string s = value.ToString();
            double d;
            if(Double.TryParse(s, NumberStyles.Any, culture, out d))
                return d;
            return value;
        }

    }

}
