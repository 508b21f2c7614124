/*
 * Flag bits for panel scrolling; each combined member is an OR of the three single bits.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    using System;

    [Flags]
    public enum ScrollPanelMode
    {
        None = 0,
        Automatic = 1,
        Summary = 2,
        Overlay = 4,
        /// <summary>
        /// 3 is Automatic | Summary; 5 adds Overlay to Automatic, and 7 sets all three.
        /// </summary>
        AutomaticAndSummary = 3,
        AutomaticAndOverlay = 5,
        AutomaticAndSummaryAndOverlay = 7
    }
}
