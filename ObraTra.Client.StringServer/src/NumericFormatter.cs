using System;
using System.Globalization;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Fits a number into a numeric embedded variable field of a fixed number of characters, sign
    /// and decimal separator included, in the current culture. A value whose integer part does
    /// not fit is shown as a field of stars.
    /// </summary>
    internal static class NumericFormatter
    {
        private const char ERROR_CHARACTER_TO_DISPLAY = '*';

        /// <summary>
        /// The decimals are cut to the room left beside the integer part. For example 12.345 with
        /// 6 digits and 2 decimals gives " 12.35" with SPACEFILL, "012.35" with ZEROFILL and
        /// "12.35" with NOFILL; -3.5 with 6 digits, 1 decimal and ZEROFILL gives "-003.5".
        /// </summary>
        public static DisplayStringIDStatusCode Format(int nNumberOfDigits, int nDecimalPlaces, FillType fillType, double dValue, out string strValue)
        {
            if (double.IsNaN(dValue) || double.IsInfinity(dValue))
            {
                strValue = FormatErrorString(nNumberOfDigits, false);
                return DisplayStringIDStatusCode.DataItemValueIsInvalidType;
            }

            string strSign = (dValue < 0) ? CultureInfo.CurrentCulture.NumberFormat.NegativeSign : String.Empty;
            int nIntegerLength = strSign.Length + Math.Truncate(Math.Abs(dValue)).ToString("0", CultureInfo.InvariantCulture).Length;
            int nDecimals = Math.Min(nDecimalPlaces, Math.Max(0, nNumberOfDigits - nIntegerLength - 1));

            string strDigits = Math.Abs(dValue).ToString("F" + nDecimals.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
            // Rounding away the sign of a tiny negative value leaves no sign to show.
            if (Math.Round(Math.Abs(dValue), nDecimals) == 0)
            {
                strSign = String.Empty;
            }

            // Too long also when rounding adds an integer digit, e.g. 99.96 with 4 digits.
            if (strSign.Length + strDigits.Length > nNumberOfDigits)
            {
                strValue = FormatErrorString(nNumberOfDigits, false);
                return DisplayStringIDStatusCode.Success;
            }

            int nFillLength = nNumberOfDigits - strSign.Length - strDigits.Length;
            switch (fillType)
            {
                case FillType.Zeros:
                    // The sign stays in front of the zeros.
                    strValue = strSign + new string('0', nFillLength) + strDigits;
                    break;

                case FillType.Spaces:
                    strValue = new string(' ', nFillLength) + strSign + strDigits;
                    break;

                default:
                    strValue = strSign + strDigits;
                    break;
            }

            return DisplayStringIDStatusCode.Success;
        }

        /// <summary>
        /// Gives the field of stars shown in place of a value, nNumberOfCharacters long. Every
        /// caller passes false for the second argument, and the field does not depend on it.
        /// </summary>
        public static string FormatErrorString(int nNumberOfCharacters, bool bReserved)
        {
            return new string(ERROR_CHARACTER_TO_DISPLAY, nNumberOfCharacters);
        }
    }
}
