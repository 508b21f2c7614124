/*
 * Selects the kind of server interface to use; REST is zero, so a style that was never set reads
 * as REST.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Trend;
using ObraTra.Client.Util;
using System.Windows.Browser;

namespace ObraTra.Client.Trend
{
    public enum ServerStyle
    {
        REST = 0,
        BasicREST = 1,
        ObraTraClientAPI = 2,
        ObraTraServerAPI = 3,
        Value = 4
    }
}
