namespace ObraTra.Client.Alarm {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetUpdatesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://vendor.example/", Order=0, Name="GetUpdatesResponse")]
        public GetUpdatesResponseBody Body;
        
        public GetUpdatesResponse() {
        }
        
        public GetUpdatesResponse(GetUpdatesResponseBody Body) {
            this.Body = Body;
        }
    }
}
