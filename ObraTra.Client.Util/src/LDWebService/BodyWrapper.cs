namespace ObraTra.Client.Util.LDWebService {


    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string displayPath;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string displayId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strParameters;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool bGetProperties;
        
        public GetDataRequestBody() {
        }
        
        public GetDataRequestBody(string displayPath, string displayId, string strParameters, bool bGetProperties) {
            this.displayPath = displayPath;
            this.displayId = displayId;
            this.strParameters = strParameters;
            this.bGetProperties = bGetProperties;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetDataExRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string displayPath;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string displayId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strParameters;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool bGetProperties;
        
        public GetDataExRequestBody() {
        }
        
        public GetDataExRequestBody(string displayPath, string displayId, string strParameters, bool bGetProperties) {
            this.displayPath = displayPath;
            this.displayId = displayId;
            this.strParameters = strParameters;
            this.bGetProperties = bGetProperties;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddDataItemsToCollectionRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public CollectionDesc collectionDesc;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems;
        
        public AddDataItemsToCollectionRequestBody() {
        }
        
        public AddDataItemsToCollectionRequestBody(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems) {
            this.collectionDesc = collectionDesc;
            this.dataItems = dataItems;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddDataItemsToCollectionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public uint AddDataItemsToCollectionResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool bCollectionDefined;
        
        public AddDataItemsToCollectionResponseBody() {
        }
        
        public AddDataItemsToCollectionResponseBody(uint AddDataItemsToCollectionResult, bool bCollectionDefined) {
            this.AddDataItemsToCollectionResult = AddDataItemsToCollectionResult;
            this.bCollectionDefined = bCollectionDefined;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddDataItemsToCollectionExRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public CollectionDesc collectionDesc;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool bNormalize;
        
        public AddDataItemsToCollectionExRequestBody() {
        }
        
        public AddDataItemsToCollectionExRequestBody(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems, bool bNormalize) {
            this.collectionDesc = collectionDesc;
            this.dataItems = dataItems;
            this.bNormalize = bNormalize;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class WriteValuesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string displayPath;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string displayId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string strParameters;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList;
        
        public WriteValuesRequestBody() {
        }
        
        public WriteValuesRequestBody(string displayPath, string displayId, string strParameters, System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList) {
            this.displayPath = displayPath;
            this.displayId = displayId;
            this.strParameters = strParameters;
            this.writeValueRequestInformationList = writeValueRequestInformationList;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class WriteValuesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Collections.ObjectModel.ObservableCollection<OperationResult> operationStatus;
        
        public WriteValuesResponseBody() {
        }
        
        public WriteValuesResponseBody(System.Collections.ObjectModel.ObservableCollection<OperationResult> operationStatus) {
            this.operationStatus = operationStatus;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetWriteCompletionStatusRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfString operationInstantIDList;
        
        public GetWriteCompletionStatusRequestBody() {
        }
        
        public GetWriteCompletionStatusRequestBody(ArrayOfString operationInstantIDList) {
            this.operationInstantIDList = operationInstantIDList;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetWriteCompletionStatusResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Collections.ObjectModel.ObservableCollection<WriteValueStatus> writeValueStatusList;
        
        public GetWriteCompletionStatusResponseBody() {
        }
        
        public GetWriteCompletionStatusResponseBody(System.Collections.ObjectModel.ObservableCollection<WriteValueStatus> writeValueStatusList) {
            this.writeValueStatusList = writeValueStatusList;
        }
    }
}
