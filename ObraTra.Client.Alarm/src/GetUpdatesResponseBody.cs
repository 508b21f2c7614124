namespace ObraTra.Client.Alarm {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://vendor.example/")]
    public partial class GetUpdatesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public byte[] GetUpdatesResult;
        
        public GetUpdatesResponseBody() {
        }
        
        public GetUpdatesResponseBody(byte[] GetUpdatesResult) {
            this.GetUpdatesResult = GetUpdatesResult;
        }
    }
}
