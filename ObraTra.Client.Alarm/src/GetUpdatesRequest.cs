namespace ObraTra.Client.Alarm {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUpdatesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://vendor.example/", Order=0, Name="GetUpdates")]
        public GetUpdatesRequestBody Body;
        
        public GetUpdatesRequest() {
        }
        
        public GetUpdatesRequest(GetUpdatesRequestBody Body) {
            this.Body = Body;
        }
    }
}
