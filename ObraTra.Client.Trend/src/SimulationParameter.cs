/*
 * Data contract for one named parameter whose value is kept as a string, serialized under the
 * short member names "n", "v" and "t"; new instances start with DataType Double.
 */
using System.Windows;
using System.Windows.Browser;
using System;
using System.Runtime.Serialization;

namespace ObraTra.Client.Trend {
    [DataContract(Name = "sv")]
    public class SimulationParameter {
        [DataMember(Name = "n")]		// Name
        public string Name { get; set; }
        [DataMember(Name = "v")]		// Value
        public string Value { get; set; }
        ParameterDataType _dataType = ParameterDataType.Double;
        [DataMember(Name = "t")]		// DataType
        public ParameterDataType DataType {
            get { return _dataType; }
            set { _dataType = value; }
        }
    }
}
