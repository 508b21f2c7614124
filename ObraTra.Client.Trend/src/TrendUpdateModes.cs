/*
 * Flag bits for how a trend takes an update, each a separate power of two from 1 to 16, so any set
 * of them can be combined.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;
using ObraTra.Client.Framework;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;
using ObraTra.Client.Trend;
using System.Runtime.Serialization.Json;

namespace ObraTra.Client.Trend
{
    using System;

    [Flags]
    public enum TrendUpdateModes
    {
        None = 0,
        Append = 1,
        Prepend = 2,
        Overlay = 4,
        CreateNew = 8,
        SilentOverlay = 16
    }
}
