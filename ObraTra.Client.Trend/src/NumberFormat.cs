/*
 * Lists the ways a trend can format a number; Default is zero, so an unset field holds Default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    public enum NumberFormat
    {
        Default = 0,
        Decimal = 1,
        Hexadecimal = 2,
        Octal = 3,
        Integer = 4,
        Currency = 5,
        Exponential = 6,
        Custom = 7
    }
}
