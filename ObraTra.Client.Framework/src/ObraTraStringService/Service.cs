namespace ObraTra.Client.Framework.ObraTraStringService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SID", Namespace="http://tempuri.org/")]
    public class SID : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject ExtensionData1Field;
        
        private bool IsMultiField;
        
        private string ONField;
        
        private string PNField;
        
        private long SField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="ExtensionData", EmitDefaultValue=false)]
        public ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject ExtensionData1 {
            get {
                return this.ExtensionData1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExtensionData1Field, value) != true)) {
                    this.ExtensionData1Field = value;
                    this.RaisePropertyChanged("ExtensionData1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsMulti {
            get {
                return this.IsMultiField;
            }
            set {
                if ((this.IsMultiField.Equals(value) != true)) {
                    this.IsMultiField = value;
                    this.RaisePropertyChanged("IsMulti");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ON {
            get {
                return this.ONField;
            }
            set {
                if ((object.ReferenceEquals(this.ONField, value) != true)) {
                    this.ONField = value;
                    this.RaisePropertyChanged("ON");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PN {
            get {
                return this.PNField;
            }
            set {
                if ((object.ReferenceEquals(this.PNField, value) != true)) {
                    this.PNField = value;
                    this.RaisePropertyChanged("PN");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long S {
            get {
                return this.SField;
            }
            set {
                if ((this.SField.Equals(value) != true)) {
                    this.SField = value;
                    this.RaisePropertyChanged("S");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SIDR", Namespace="http://tempuri.org/")]
    public class SIDR : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject ExtensionData1Field;
        
        private ArrayOfShort QField;
        
        private System.Collections.ObjectModel.ObservableCollection<SC> SCField;

        private SID SIDField;
        
        private ArrayOfString VField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="ExtensionData", EmitDefaultValue=false)]
        public ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject ExtensionData1 {
            get {
                return this.ExtensionData1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExtensionData1Field, value) != true)) {
                    this.ExtensionData1Field = value;
                    this.RaisePropertyChanged("ExtensionData1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfShort Q {
            get {
                return this.QField;
            }
            set {
                if ((object.ReferenceEquals(this.QField, value) != true)) {
                    this.QField = value;
                    this.RaisePropertyChanged("Q");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<SC> SC {
            get {
                return this.SCField;
            }
            set {
                if ((object.ReferenceEquals(this.SCField, value) != true)) {
                    this.SCField = value;
                    this.RaisePropertyChanged("SC");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue = false)]
        public SID SID {
            get {
                return this.SIDField;
            }
            set {
                if ((object.ReferenceEquals(this.SIDField, value) != true)) {
                    this.SIDField = value;
                    this.RaisePropertyChanged("SID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfString V {
            get {
                return this.VField;
            }
            set {
                if ((object.ReferenceEquals(this.VField, value) != true)) {
                    this.VField = value;
                    this.RaisePropertyChanged("V");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_SubscribeImmediateRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_SubscribeImmediate", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateRequestBody Body;
        
        public EMV_SubscribeImmediateRequest() {
        }
        
        public EMV_SubscribeImmediateRequest(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateRequestBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_SubscribeImmediateRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strClientCultureName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long nLocaleID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strDisplayPath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strParameters;
        
        public EMV_SubscribeImmediateRequestBody() {
        }
        
        public EMV_SubscribeImmediateRequestBody(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters) {
            this.strClientCultureName = strClientCultureName;
            this.nLocaleID = nLocaleID;
            this.strDisplayPath = strDisplayPath;
            this.strParameters = strParameters;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_SubscribeImmediateResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_SubscribeImmediateResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateResponseBody Body;
        
        public EMV_SubscribeImmediateResponse() {
        }
        
        public EMV_SubscribeImmediateResponse(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateResponseBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_SubscribeDeferredRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_SubscribeDeferred", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredRequestBody Body;
        
        public EMV_SubscribeDeferredRequest() {
        }
        
        public EMV_SubscribeDeferredRequest(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_SubscribeDeferredRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strClientCultureName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long nLocaleID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strDisplayPath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strParameters;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs;
        
        public EMV_SubscribeDeferredRequestBody() {
        }
        
        public EMV_SubscribeDeferredRequestBody(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs) {
            this.strClientCultureName = strClientCultureName;
            this.nLocaleID = nLocaleID;
            this.strDisplayPath = strDisplayPath;
            this.strParameters = strParameters;
            this.displayStringIDs = displayStringIDs;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_SubscribeDeferredResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_SubscribeDeferredResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredResponseBody Body;
        
        public EMV_SubscribeDeferredResponse() {
        }
        
        public EMV_SubscribeDeferredResponse(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_SubscribeDeferredResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_SubscribeDeferredResult;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SC> statusCodes;
        
        public EMV_SubscribeDeferredResponseBody() {
        }
        
        public EMV_SubscribeDeferredResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_SubscribeDeferredResult, System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SC> statusCodes) {
            this.EMV_SubscribeDeferredResult = EMV_SubscribeDeferredResult;
            this.statusCodes = statusCodes;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_ParseParameterRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long nLocaleID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strDisplayPath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strParameters;
        
        public EMV_ParseParameterRequestBody() {
        }
        
        public EMV_ParseParameterRequestBody(long nLocaleID, string strDisplayPath, string strParameters) {
            this.nLocaleID = nLocaleID;
            this.strDisplayPath = strDisplayPath;
            this.strParameters = strParameters;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_ParseParameterResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_ParseParameterResult;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ObraTra.Client.Framework.ObraTraStringService.ArrayOfInt nIndexs;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ObraTra.Client.Framework.ObraTraStringService.ArrayOfString strTagNames;
        
        public EMV_ParseParameterResponseBody() {
        }
        
        public EMV_ParseParameterResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_ParseParameterResult, ObraTra.Client.Framework.ObraTraStringService.ArrayOfInt nIndexs, ObraTra.Client.Framework.ObraTraStringService.ArrayOfString strTagNames) {
            this.EMV_ParseParameterResult = EMV_ParseParameterResult;
            this.nIndexs = nIndexs;
            this.strTagNames = strTagNames;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_UpdateRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strClientCultureName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long nLocaleID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strDisplayPath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strParameters;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.DateTime currentClientDateTime;
        
        public EMV_UpdateRequestBody() {
        }
        
        public EMV_UpdateRequestBody(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.DateTime currentClientDateTime) {
            this.strClientCultureName = strClientCultureName;
            this.nLocaleID = nLocaleID;
            this.strDisplayPath = strDisplayPath;
            this.strParameters = strParameters;
            this.currentClientDateTime = currentClientDateTime;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_UpdateResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_UpdateResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateResponseBody Body;
        
        public EMV_UpdateResponse() {
        }
        
        public EMV_UpdateResponse(ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_UpdateResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_UpdateResult;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SIDR> values;
        
        public EMV_UpdateResponseBody() {
        }
        
        public EMV_UpdateResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_UpdateResult, System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SIDR> values) {
            this.EMV_UpdateResult = EMV_UpdateResult;
            this.values = values;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLocalMessageRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetLocalMessage", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageRequestBody Body;
        
        public GetLocalMessageRequest() {
        }
        
        public GetLocalMessageRequest(ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetLocalMessageRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strClientCultureName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public long nLocaleID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strDisplayPath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strDisplayID;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string strObjectName;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string strLocalMessagesFileRelativePath;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int nTrigger;
        
        public GetLocalMessageRequestBody() {
        }
        
        public GetLocalMessageRequestBody(string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger) {
            this.strClientCultureName = strClientCultureName;
            this.nLocaleID = nLocaleID;
            this.strDisplayPath = strDisplayPath;
            this.strDisplayID = strDisplayID;
            this.strObjectName = strObjectName;
            this.strLocalMessagesFileRelativePath = strLocalMessagesFileRelativePath;
            this.nTrigger = nTrigger;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLocalMessageResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetLocalMessageResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageResponseBody Body;
        
        public GetLocalMessageResponse() {
        }
        
        public GetLocalMessageResponse(ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetLocalMessageResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC GetLocalMessageResult;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strLocalMessage;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int nTriggerReturned;
        
        public GetLocalMessageResponseBody() {
        }
        
        public GetLocalMessageResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC GetLocalMessageResult, string strLocalMessage, int nTriggerReturned) {
            this.GetLocalMessageResult = GetLocalMessageResult;
            this.strLocalMessage = strLocalMessage;
            this.nTriggerReturned = nTriggerReturned;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class ExecuteRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strCommand;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string strBaseAreaPath;
        
        public ExecuteRequestBody() {
        }
        
        public ExecuteRequestBody(string strCommand, string strBaseAreaPath) {
            this.strCommand = strCommand;
            this.strBaseAreaPath = strBaseAreaPath;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EMV_SubscribeImmediateResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_SubscribeImmediateResult;
        
        public EMV_SubscribeImmediateResponseBody() {
        }
        
        public EMV_SubscribeImmediateResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC EMV_SubscribeImmediateResult) {
            this.EMV_SubscribeImmediateResult = EMV_SubscribeImmediateResult;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_ParseParameterRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_ParseParameter", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterRequestBody Body;
        
        public EMV_ParseParameterRequest() {
        }
        
        public EMV_ParseParameterRequest(ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterRequestBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_ParseParameterResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_ParseParameterResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterResponseBody Body;
        
        public EMV_ParseParameterResponse() {
        }
        
        public EMV_ParseParameterResponse(ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterResponseBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class EMV_UpdateRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="EMV_Update", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateRequestBody Body;
        
        public EMV_UpdateRequest() {
        }
        
        public EMV_UpdateRequest(ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateRequestBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ExecuteRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="Execute", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.ExecuteRequestBody Body;
        
        public ExecuteRequest() {
        }
        
        public ExecuteRequest(ObraTra.Client.Framework.ObraTraStringService.ExecuteRequestBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ExecuteResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ExecuteResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.ExecuteResponseBody Body;
        
        public ExecuteResponse() {
        }
        
        public ExecuteResponse(ObraTra.Client.Framework.ObraTraStringService.ExecuteResponseBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class ExecuteResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.SSSC ExecuteResult;
        
        public ExecuteResponseBody() {
        }
        
        public ExecuteResponseBody(ObraTra.Client.Framework.ObraTraStringService.SSSC ExecuteResult) {
            this.ExecuteResult = ExecuteResult;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DataBrowseDirectoryUrlRequest {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="DataBrowseDirectoryUrl", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlRequestBody Body;
        
        public DataBrowseDirectoryUrlRequest() {
        }
        
        public DataBrowseDirectoryUrlRequest(ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlRequestBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class DataBrowseDirectoryUrlRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string strRNAApplicationURL;
        
        public DataBrowseDirectoryUrlRequestBody() {
        }
        
        public DataBrowseDirectoryUrlRequestBody(string strRNAApplicationURL) {
            this.strRNAApplicationURL = strRNAApplicationURL;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DataBrowseDirectoryUrlResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="DataBrowseDirectoryUrlResponse", Namespace="http://tempuri.org/", Order=0)]
        public ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlResponseBody Body;
        
        public DataBrowseDirectoryUrlResponse() {
        }
        
        public DataBrowseDirectoryUrlResponse(ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlResponseBody Body) {
            this.Body = Body;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class DataBrowseDirectoryUrlResponseBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string DataBrowseDirectoryUrlResult;
        
        public DataBrowseDirectoryUrlResponseBody() {
        }
        
        public DataBrowseDirectoryUrlResponseBody(string DataBrowseDirectoryUrlResult) {
            this.DataBrowseDirectoryUrlResult = DataBrowseDirectoryUrlResult;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfInt", Namespace="http://tempuri.org/", ItemName="int")]
    public class ArrayOfInt : System.Collections.ObjectModel.ObservableCollection<int> {
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    public class ArrayOfString : System.Collections.ObjectModel.ObservableCollection<string> {
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfShort", Namespace="http://tempuri.org/", ItemName="short")]
    public class ArrayOfShort : System.Collections.ObjectModel.ObservableCollection<short> {
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EMV_SubscribeImmediateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EMV_SubscribeImmediateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[0]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EMV_SubscribeDeferredCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EMV_SubscribeDeferredCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SC> statusCodes {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SC>)(this.results[0]));
            }
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[1]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EMV_ParseParameterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EMV_ParseParameterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.ArrayOfInt nIndexs {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.ArrayOfInt)(this.results[0]));
            }
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.ArrayOfString strTagNames {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.ArrayOfString)(this.results[1]));
            }
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[2]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EMV_UpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EMV_UpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SIDR> values {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SIDR>)(this.results[0]));
            }
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[1]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetLocalMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLocalMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string strLocalMessage {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        public int nTriggerReturned {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[2]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ExecuteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ExecuteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ObraTra.Client.Framework.ObraTraStringService.SSSC Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ObraTra.Client.Framework.ObraTraStringService.SSSC)(this.results[0]));
            }
        }
    }

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DataBrowseDirectoryUrlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DataBrowseDirectoryUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
