/*
 * Kinds of simulated data stream; None is zero, so a stream with no type set is None.
 */
using System;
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
    using System;

    public enum SimulationStreamType
    {
        None = 0,
        Double = 1,
        Boolean = 2,
        Sine = 3,
        Discrete = 4,
        Constant = 5,
        Custom = 6
    }
}
