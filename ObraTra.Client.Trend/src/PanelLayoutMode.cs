using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum PanelLayoutMode
    {
        None = 0,
        /// <summary>
        /// Every mode except None is negative, so a non-negative layout value never means one of
        /// these modes.
        /// </summary>
        Default = -1,
        Tiled = -2,
        SinglePanel = -3,
        Overlaid = -4,
        /// <summary>
        /// The summary step of panel paging: every panel shown at one height, as Tiled.
        /// </summary>
        Summary = Tiled
    }
}
