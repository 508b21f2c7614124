namespace ObraTra.Client.Util.HistorianWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HistorianServiceResultCode", Namespace="http://tempuri.org/")]
    public enum HistorianServiceResultCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Faulted = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Execption = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AreaPathNotValid = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AreaPathDoesNotContainDatalogger = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoRunningViewApplication = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataRetrievalInternalTimeoutExceeded = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartApplicationTimeoutExceeded = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsServiceNotAvailable = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParametersList = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestedDataNotReady = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectionNotExist = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CreateReaderFailed = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveReaderInstanceFailed = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDisplayID = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoDataInHistorian = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoHistoryDataPeriodHasSelected = 16,
    }
}

namespace ObraTra.Client.Util.HistorianWebService {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HistorianWebService.HistorianWebServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface HistorianWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/TestHistorianWebService", ReplyAction="*")]
        System.IAsyncResult BeginTestHistorianWebService(TestHistorianWebServiceRequest request, System.AsyncCallback callback, object asyncState);
        
        TestHistorianWebServiceResponse EndTestHistorianWebService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/UnInitializeRequest", ReplyAction="*")]
        System.IAsyncResult BeginUnInitializeRequest(UnInitializeRequestRequest request, System.AsyncCallback callback, object asyncState);
        
        UnInitializeRequestResponse EndUnInitializeRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetModels", ReplyAction="*")]
        System.IAsyncResult BeginGetModels(GetModelsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetModelsResponse EndGetModels(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetTagsInModel", ReplyAction="*")]
        System.IAsyncResult BeginGetTagsInModel(GetTagsInModelRequest request, System.AsyncCallback callback, object asyncState);
        
        GetTagsInModelResponse EndGetTagsInModel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetTotalHistoricalTimeSpan", ReplyAction="*")]
        System.IAsyncResult BeginGetTotalHistoricalTimeSpan(GetTotalHistoricalTimeSpanRequest request, System.AsyncCallback callback, object asyncState);
        
        GetTotalHistoricalTimeSpanResponse EndGetTotalHistoricalTimeSpan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HistoricalRequest", ReplyAction="*")]
        System.IAsyncResult BeginHistoricalRequest(HistoricalRequestRequest request, System.AsyncCallback callback, object asyncState);
        
        HistoricalRequestResponse EndHistoricalRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetHistoricalData", ReplyAction="*")]
        System.IAsyncResult BeginGetHistoricalData(GetHistoricalDataRequest request, System.AsyncCallback callback, object asyncState);
        
        GetHistoricalDataResponse EndGetHistoricalData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetRealTimeData", ReplyAction="*")]
        System.IAsyncResult BeginGetRealTimeData(GetRealTimeDataRequest request, System.AsyncCallback callback, object asyncState);
        
        GetRealTimeDataResponse EndGetRealTimeData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetRunningViewApplication", ReplyAction="*")]
        System.IAsyncResult BeginGetRunningViewApplication(GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        GetRunningViewApplicationResponse EndGetRunningViewApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetViewApplicationStatus", ReplyAction="*")]
        System.IAsyncResult BeginGetViewApplicationStatus(GetViewApplicationStatusRequest request, System.AsyncCallback callback, object asyncState);
        
        GetViewApplicationStatusResponse EndGetViewApplicationStatus(System.IAsyncResult result);
    }
}
