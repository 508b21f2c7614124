/*
 * Data contract struct named "u" that holds a user's name, description and group under the members
 * "n", "d" and "g".
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Browser;

namespace ObraTra.Client.Trend {
    [DataContract(Name="u")]
    public struct UserData {
        [DataMember(Name="n")]
        public string Name { get; set; }
        [DataMember(Name="d")]
        public string Description { get; set; }
        [DataMember(Name="g")]
        public string Group { get; set; }
    }
}
