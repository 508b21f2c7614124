/*
 * Flag bits that tell a redraw what changed, combined with bitwise OR.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;
using System.Windows.Browser;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    using System;

    [Flags]
    public enum RedrawHint
    {
        None = 0,
        ChangeXGridlines = 1,
        ChangeYGridlines = 2,
        ChangeYLegendValues = 4,
        ChangeXLegendValues = 8,
        /// <summary>
        /// Equals ChangeXGridlines | ChangeYGridlines, which is 1 + 2.
        /// </summary>
        ChangeAllGridlines = 3,
        ChangeAllLegendValues = 12,
        /// <summary>
        /// Value 15 is 3 | 12, so it sets all four gridline and legend bits at once.
        /// </summary>
        ChangeSize = 15,
        ShowPanelDivider = 16,
        EraseOnly = 32,
        DrawXLegendBelowChart = 64
    }
}
