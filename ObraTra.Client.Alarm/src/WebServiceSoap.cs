namespace ObraTra.Client.Alarm {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/", ConfigurationName="WebServiceSoap")]
    public interface WebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://vendor.example/GetUpdates", ReplyAction="*")]
        System.IAsyncResult BeginGetUpdates(GetUpdatesRequest request, System.AsyncCallback callback, object asyncState);
        
        GetUpdatesResponse EndGetUpdates(System.IAsyncResult result);
    }
}
