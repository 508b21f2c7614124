using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;
using ObraTra.Client.Trend;
using System.Windows.Browser;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// The values grow by factors of ten, so a greater value means more detail and levels can be
    /// compared by size.
    /// </summary>
    public enum TrendDetailMode
    {
        None = 0,
        Lean = 100,
        Normal = 1000,
        Debug = 10000,
        /// <summary>The level from which statistics (extremes) are kept: Normal keeps them.</summary>
        Enhanced = Normal
    }
}
