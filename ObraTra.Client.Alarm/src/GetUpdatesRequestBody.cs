namespace ObraTra.Client.Alarm {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://vendor.example/")]
    public partial class GetUpdatesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string clientId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string areaPath;

        public GetUpdatesRequestBody() {
        }
        
        public GetUpdatesRequestBody(string clientId, string areaPath) {
            this.clientId = clientId;
            this.areaPath = areaPath;
        }
    }
}
