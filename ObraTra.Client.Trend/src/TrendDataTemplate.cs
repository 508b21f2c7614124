/*
 * Data contracts with single-letter member names. TrendDataTemplate names a list of TrendBoot
 * entries, each carrying only a name, and TrendUITemplate names a list of PenBoot entries. Both
 * lists stay null until assigned.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Runtime.Serialization;

namespace ObraTra.Client.Trend {
    [DataContract(Name = "dt")]
    public class TrendDataTemplate {
        [DataMember(Name = "n")]
        public string Name { get; set; }
        [DataMember(Name = "t")]
        public List<TrendBoot> Trends { get; set; }
    }

    [DataContract(Name = "tb")]
    public class TrendBoot {
        [DataMember(Name = "n")]
        public string Name { get; set; }
    }

    [DataContract(Name = "uit")]
    public class TrendUITemplate {
        [DataMember(Name = "n")]
        public string Name { get; set; }
        [DataMember(Name = "p")]
        public List<PenBoot> Pens { get; set; }
    }
}
