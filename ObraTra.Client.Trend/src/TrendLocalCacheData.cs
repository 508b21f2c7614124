/*
 * Carries one trend's local cache settings between the XML cache file and the trend control.
 */
using System.Xml.Serialization;
using System.Xml.Schema; 
using ObraTra.Client.Framework;
using System.IO.IsolatedStorage;
using System.Windows;

namespace ObraTra.Client.Trend
{
    public class TrendLocalCacheData
    {
       public string TrendName { get; set; }
       public long Timeout { get; set; }
       /// <summary>
       /// DateTime ticks; the cache counts as expired once LastUpdateTime plus Timeout seconds
       /// falls before now.
       /// </summary>
       public long LastUpdateTime { get; set; }
       public long Timespan { get; set; }
       public int ValueBarStatus { get; set; }
       public string ParameterString { get; set; }
       public bool IsLocalcacheOutOfDate { get; set; }
       public bool IsLocalcacheFileExist { get; set; }
    }
}
