/*
 * Two data contracts, both named "t". TemplateData names a template with its pens, the visible
 * subset and a Chrome flag; TemplateMembership pairs a user with a template name. Member names are
 * single letters.
 */
using System.Windows;
using System.Windows.Browser;
using System.Runtime.Serialization;

namespace ObraTra.Client.Trend {
    [DataContract(Name = "t")]
    public struct TemplateData {
        [DataMember(Name = "n")]
        public string Name { get; set; }
        [DataMember(Name = "v")]
        public string[] VisiblePens { get; set; }
        [DataMember(Name = "i")]
        public string[] Pens { get; set; }
        [DataMember(Name = "c")]
        public bool Chrome { get; set; }
    }
    [DataContract(Name = "t")]
    public struct TemplateMembership {
        [DataMember(Name = "u")]
        public string User { get; set; }
        [DataMember(Name = "t")]
        public string Template { get; set; }
    }
}
