/*
 * Maps short text codes to TimeDateFormat values and renders a DateTime in the chosen layout using
 * the calling thread's current culture. StringToTimeDateFormat is the parsing step: it turns a
 * code into a nullable format and reports whether the code was known. Format takes that value and
 * builds the text from .NET standard format specifiers. For the combined layouts it joins a time
 * part and a date part with a single space.
 */
using System;
using System.Globalization;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Text codes accepted by StringToTimeDateFormat, one per TimeDateFormat member.
    /// </summary>
    internal class TimeDateFormatString
    {
        public const string SHORT_DATE                  = "SD";
        public const string LONG_DATE                   = "LD";
        public const string SHORT_DATE_AND_TIME         = "SDT";
        public const string LONG_DATE_AND_TIME          = "LDT";
        public const string TIME                        = "T";
        public const string TIME_AND_SHORT_DATE         = "TSD";
        public const string TIME_AND_LONG_DATE          = "TLD";

        /// <summary>
        /// The private constructor keeps this constants-only class from being instantiated.
        /// </summary>
        private TimeDateFormatString()
        {
        }
    }

    internal static class TimeDateFormatter
    {
        //---------------------------------------------------------------------
        // Converts a string to a TimeDateFormat.
        //---------------------------------------------------------------------
        public static bool StringToTimeDateFormat(string strTimeDateFormat, out TimeDateFormat? timeDateFormat)
        {
            // The out value starts as null, so a false return leaves it null whether the input was
            // empty or unrecognized.
            timeDateFormat = null;

            if (string.IsNullOrEmpty(strTimeDateFormat))
                return false;

            // Each comparison is against the whole string and ignores case under invariant rules;
            // for example, "tsd" yields TimeAndShortDate, while "T " with a trailing space matches
            // nothing and returns false.
            if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.SHORT_DATE, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.ShortDate;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.LONG_DATE, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.LongDate;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.SHORT_DATE_AND_TIME, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.ShortDateAndTime;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.LONG_DATE_AND_TIME, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.LongDateAndTime;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.TIME, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.Time;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.TIME_AND_SHORT_DATE, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.TimeAndShortDate;
            else if (0 == string.Compare(strTimeDateFormat, TimeDateFormatString.TIME_AND_LONG_DATE, StringComparison.InvariantCultureIgnoreCase))
                timeDateFormat = TimeDateFormat.TimeAndLongDate;
            else
                return false;

            return true;
        }

        //---------------------------------------------------------------------
        // Converts a DateTime to a string using a specified format and the current client culture.
        //---------------------------------------------------------------------
        public static void Format(DateTime dateTime, TimeDateFormat timeDateFormat, out string strValue)
        {
            // strValue stays null for any value outside the seven cases, since the switch has no
            // default branch.
            strValue = null;

            switch (timeDateFormat)
            {
                case TimeDateFormat.LongDate:
                    // "D" is the culture's long date pattern; CurrentCulture belongs to the
                    // calling thread, so the same DateTime can render differently on different
                    // threads.
                    strValue = dateTime.ToString("D", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.LongDateAndTime:
                    // "F" is the full pattern: the long date followed by the long time.
                    strValue = dateTime.ToString("F", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.ShortDate:
                    strValue = dateTime.ToString("d", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.ShortDateAndTime:
                    // Built from two calls, short date then long time ("T", which includes
                    // seconds), joined by one space; in en-US, a value at 14:05:09 ends with
                    // "2:05:09 PM".
                    strValue = dateTime.ToString("d", CultureInfo.CurrentCulture) + " " + dateTime.ToString("T", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.Time:
                    // Long time pattern only, seconds included.
                    strValue = dateTime.ToString("T", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.TimeAndLongDate:
                    // The time comes first in the TimeAnd layouts, the reverse of the order that
                    // LongDateAndTime uses.
                    strValue = dateTime.ToString("T", CultureInfo.CurrentCulture) + " " + dateTime.ToString("D", CultureInfo.CurrentCulture);
                    break;

                case TimeDateFormat.TimeAndShortDate:
                    strValue = dateTime.ToString("T", CultureInfo.CurrentCulture) + " " + dateTime.ToString("d", CultureInfo.CurrentCulture);
                    break;
            }
        }
    }
}
