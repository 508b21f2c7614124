#pragma warning disable 1591

namespace ObraTra.Client.Util.HistorianWebService {
    using System.Runtime.Serialization;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetTotalHistoricalTimeSpanResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetTotalHistoricalTimeSpanResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public ulong startTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public ulong startTimeMS;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public ulong endTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public ulong endTimeMS;
        
        public GetTotalHistoricalTimeSpanResponseBody() {
        }
        
        public GetTotalHistoricalTimeSpanResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetTotalHistoricalTimeSpanResult, ulong startTime, ulong startTimeMS, ulong endTime, ulong endTimeMS) {
            this.GetTotalHistoricalTimeSpanResult = GetTotalHistoricalTimeSpanResult;
            this.startTime = startTime;
            this.startTimeMS = startTimeMS;
            this.endTime = endTime;
            this.endTimeMS = endTimeMS;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class HistoricalRequestRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strDisplayName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strDisplayID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strTrendName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strParameters;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string strClientID;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public ulong ulStartTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public ulong ulStartTimeMS;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public ulong ulEndTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public ulong ulEndTimeMS;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long lResolution;
        
        public HistoricalRequestRequestBody() {
        }
        
        public HistoricalRequestRequestBody(string strDisplayName, string strDisplayID, string strTrendName, string strParameters, string strClientID, ulong ulStartTime, ulong ulStartTimeMS, ulong ulEndTime, ulong ulEndTimeMS, long lResolution) {
            this.strDisplayName = strDisplayName;
            this.strDisplayID = strDisplayID;
            this.strTrendName = strTrendName;
            this.strParameters = strParameters;
            this.strClientID = strClientID;
            this.ulStartTime = ulStartTime;
            this.ulStartTimeMS = ulStartTimeMS;
            this.ulEndTime = ulEndTime;
            this.ulEndTimeMS = ulEndTimeMS;
            this.lResolution = lResolution;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class HistoricalRequestResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode HistoricalRequestResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strClientID;
        
        public HistoricalRequestResponseBody() {
        }
        
        public HistoricalRequestResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode HistoricalRequestResult, string strClientID) {
            this.HistoricalRequestResult = HistoricalRequestResult;
            this.strClientID = strClientID;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetHistoricalDataRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strClientID;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool bMultiPens;
        
        public GetHistoricalDataRequestBody() {
        }
        
        public GetHistoricalDataRequestBody(string strClientID, bool bMultiPens) {
            this.strClientID = strClientID;
            this.bMultiPens = bMultiPens;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetHistoricalDataResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetHistoricalDataResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strDatasets;
        
        public GetHistoricalDataResponseBody() {
        }
        
        public GetHistoricalDataResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetHistoricalDataResult, string strDatasets) {
            this.GetHistoricalDataResult = GetHistoricalDataResult;
            this.strDatasets = strDatasets;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetRealTimeDataRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strDisName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strDispID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strPara;
        
        public GetRealTimeDataRequestBody() {
        }
        
        public GetRealTimeDataRequestBody(string strDisName, string strDispID, string strPara) {
            this.strDisName = strDisName;
            this.strDispID = strDispID;
            this.strPara = strPara;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetRealTimeDataResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetRealTimeDataResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strOutputData;
        
        public GetRealTimeDataResponseBody() {
        }
        
        public GetRealTimeDataResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetRealTimeDataResult, string strOutputData) {
            this.GetRealTimeDataResult = GetRealTimeDataResult;
            this.strOutputData = strOutputData;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetViewApplicationStatusRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strRNAApplicationURL;
        
        public GetViewApplicationStatusRequestBody() {
        }
        
        public GetViewApplicationStatusRequestBody(string strRNAApplicationURL) {
            this.strRNAApplicationURL = strRNAApplicationURL;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetViewApplicationStatusResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetViewApplicationStatusResult;
        
        public GetViewApplicationStatusResponseBody() {
        }
        
        public GetViewApplicationStatusResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetViewApplicationStatusResult) {
            this.GetViewApplicationStatusResult = GetViewApplicationStatusResult;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetRunningViewApplicationResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetRunningViewApplicationResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strRNAApplicationURL;
        
        public GetRunningViewApplicationResponseBody() {
        }
        
        public GetRunningViewApplicationResponseBody(ObraTra.Client.Util.HistorianWebService.HistorianServiceResultCode GetRunningViewApplicationResult, string strRNAApplicationURL) {
            this.GetRunningViewApplicationResult = GetRunningViewApplicationResult;
            this.strRNAApplicationURL = strRNAApplicationURL;
        }
    }
}

#pragma warning restore 1591
