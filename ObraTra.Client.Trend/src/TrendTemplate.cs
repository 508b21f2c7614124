/*
 * Data contract named "t" that holds a template's name, skin and data strings under the members
 * "n", "s" and "d".
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Browser;

namespace ObraTra.Client.Trend {
    [DataContract(Name="t")]
    public class TrendTemplate {
        [DataMember(Name="n")]
        public string Name { get; set; }
        [DataMember(Name="s")]
        public string Skin { get; set; }
        [DataMember(Name="d")]
        public string Data { get; set; }
    }
}
