/*
 * Selects how a plot scrolls: continuously, by half a screen or by a full screen, with Default as
 * zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum PlotScrollMode
    {
        Default = 0,
        Continuous = 1,
        HalfScreen = 2,
        FullScreen = 3
    }
}
