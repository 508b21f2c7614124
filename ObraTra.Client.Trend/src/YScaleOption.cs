/*
 * Selects how pens share Y scales; None is zero, so an option that was never set reads as None.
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
    public enum YScaleOption
    {
        None = 0,
        AllOnSameScale = 1,
        EachOnIndependantScale = 2,
        ScaleUsingPen = 3
    }
}
