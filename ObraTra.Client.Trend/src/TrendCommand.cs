/*
 * Commands for a trend, Create through Stop, numbered 0 to 4 in declaration order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;
using ObraTra.Client.Util;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    public enum TrendCommand
    {
        Create = 0,
        Start = 1,
        Pause = 2,
        Resume = 3,
        Stop = 4
    }
}
