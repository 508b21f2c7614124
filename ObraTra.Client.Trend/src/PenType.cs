/*
 * Lists three pen kinds; Analog is zero, so a pen with no type set reads as Analog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum PenType
    {
        Analog = 0,
        Digital = 1,
        FullWidth = 2
    }
}
