/*
 * Gives the value type of a parameter, either String or Double.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;
using System.Runtime.Serialization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Serialized contracts carry the name dt, not ParameterDataType.
    /// </summary>
    [DataContractAttribute(Name = "dt")]
    public enum ParameterDataType
    {
        String = 0,
        Double = 1
    }
}
