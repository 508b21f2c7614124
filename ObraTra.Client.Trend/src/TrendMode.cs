using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// ObraTra is zero, so an unset mode is ObraTra.
    /// </summary>
    public enum TrendMode
{
    ObraTra = 0,
    Full = 1
}

}
