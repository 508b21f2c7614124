/*
 * Flag bits for status actions, one per power of two; no member is zero, so the default value has
 * no name.
 */
using System;
using System.Windows.Browser;
using System.Windows.Controls;
using ObraTra.Client.Framework;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    [Flags]
    public enum TrendControlStatusActions
    {
        ChromeVisibility = 1,
        ViewState = 2,
        ZoomTrend = 4,
        NavigateTrend = 8
    }
}
