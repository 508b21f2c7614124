/*
 * Flag bits for move directions; None is implicitly zero, and Left | Right gives 3.
 */
using System;
using System.Windows.Browser;
using System.Windows.Controls;
using ObraTra.Client.Framework;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    [Flags]
    public enum TrendControlMoveDirections
    {
        None,
        Left = 1,
        Right = 2
    }
}
