/*
 * Selects how times are shown; Default is zero, so an unset format reads as Default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum TimeFormat
    {
        Default = 0,
        TwelveHourAMPM = 1,
        TwentyFourHour = 2,
        Custom = 3
    }
}
