/*
 * Kind of status change on a trend control; Skin is zero, so it is the default value.
 */
using System.Windows.Browser;
using System.Windows.Controls;
using ObraTra.Client.Framework;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum TrendControlStatusChangeType
    {
        Skin = 0,
        ViewState = 1,
        Navigate = 2
    }
}
