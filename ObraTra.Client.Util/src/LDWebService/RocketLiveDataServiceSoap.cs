namespace ObraTra.Client.Util.LDWebService {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LDWebService.RocketLiveDataServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RocketLiveDataServiceSoap {
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataItemDescEx))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<WriteValueStatus>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WRI))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LDIEx))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OperationResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CollectionDesc))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ArrayOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LiveData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ClientTagData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<LDIEx>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<OR>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WriteValueStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<LDI>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataItemDesc))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LDI))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<WRI>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<PI>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OR))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<DataItemDescEx>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<OperationResult>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(LiveDataEx))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PI))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<DataItemDesc>))]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DefineCollection", ReplyAction="*")]
        System.IAsyncResult BeginDefineCollection(DefineCollectionRequest request, System.AsyncCallback callback, object asyncState);
        
        DefineCollectionResponse EndDefineCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/StartCollection", ReplyAction="*")]
        System.IAsyncResult BeginStartCollection(StartCollectionRequest request, System.AsyncCallback callback, object asyncState);
        
        StartCollectionResponse EndStartCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/StopCollection", ReplyAction="*")]
        System.IAsyncResult BeginStopCollection(StopCollectionRequest request, System.AsyncCallback callback, object asyncState);
        
        StopCollectionResponse EndStopCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetData", ReplyAction="*")]
        System.IAsyncResult BeginGetData(GetDataRequest request, System.AsyncCallback callback, object asyncState);
        
        GetDataResponse EndGetData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetDataEx", ReplyAction="*")]
        System.IAsyncResult BeginGetDataEx(GetDataExRequest request, System.AsyncCallback callback, object asyncState);
        
        GetDataExResponse EndGetDataEx(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AddDataItemsToCollection", ReplyAction="*")]
        System.IAsyncResult BeginAddDataItemsToCollection(AddDataItemsToCollectionRequest request, System.AsyncCallback callback, object asyncState);
        
        AddDataItemsToCollectionResponse EndAddDataItemsToCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AddDataItemsToCollectionEx", ReplyAction="*")]
        System.IAsyncResult BeginAddDataItemsToCollectionEx(AddDataItemsToCollectionExRequest request, System.AsyncCallback callback, object asyncState);
        
        AddDataItemsToCollectionExResponse EndAddDataItemsToCollectionEx(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WriteValues", ReplyAction="*")]
        System.IAsyncResult BeginWriteValues(WriteValuesRequest request, System.AsyncCallback callback, object asyncState);
        
        WriteValuesResponse EndWriteValues(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetWriteCompletionStatus", ReplyAction="*")]
        System.IAsyncResult BeginGetWriteCompletionStatus(GetWriteCompletionStatusRequest request, System.AsyncCallback callback, object asyncState);
        
        GetWriteCompletionStatusResponse EndGetWriteCompletionStatus(System.IAsyncResult result);
    }
}
