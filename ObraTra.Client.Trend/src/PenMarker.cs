/*
 * Lists the marker styles a pen can have; None is zero, so a marker field that was never set holds
 * None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum PenMarker
    {
        None = 0,
        Boxed = 1,
        UpTriangle = 2,
        DownTriangle = 3,
        LineNumber = 4,
        Custom = 5
    }
}
