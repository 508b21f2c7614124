namespace ObraTra.Client.Util.LDWebService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RocketLiveDataServiceSoapClient : System.ServiceModel.ClientBase<RocketLiveDataServiceSoap>, RocketLiveDataServiceSoap {
        
        private BeginOperationDelegate onBeginDefineCollectionDelegate;
        
        private EndOperationDelegate onEndDefineCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onDefineCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginStartCollectionDelegate;
        
        private EndOperationDelegate onEndStartCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onStartCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginStopCollectionDelegate;
        
        private EndOperationDelegate onEndStopCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onStopCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDataDelegate;
        
        private EndOperationDelegate onEndGetDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDataExDelegate;
        
        private EndOperationDelegate onEndGetDataExDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataExCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddDataItemsToCollectionDelegate;
        
        private EndOperationDelegate onEndAddDataItemsToCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onAddDataItemsToCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddDataItemsToCollectionExDelegate;
        
        private EndOperationDelegate onEndAddDataItemsToCollectionExDelegate;
        
        private System.Threading.SendOrPostCallback onAddDataItemsToCollectionExCompletedDelegate;
        
        private BeginOperationDelegate onBeginWriteValuesDelegate;
        
        private EndOperationDelegate onEndWriteValuesDelegate;
        
        private System.Threading.SendOrPostCallback onWriteValuesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWriteCompletionStatusDelegate;
        
        private EndOperationDelegate onEndGetWriteCompletionStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetWriteCompletionStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public RocketLiveDataServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an H" +
                            "ttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<DefineCollectionCompletedEventArgs> DefineCollectionCompleted;
        
        public event System.EventHandler<StartCollectionCompletedEventArgs> StartCollectionCompleted;
        
        public event System.EventHandler<StopCollectionCompletedEventArgs> StopCollectionCompleted;
        
        public event System.EventHandler<GetDataCompletedEventArgs> GetDataCompleted;
        
        public event System.EventHandler<GetDataExCompletedEventArgs> GetDataExCompleted;
        
        public event System.EventHandler<AddDataItemsToCollectionCompletedEventArgs> AddDataItemsToCollectionCompleted;
        
        public event System.EventHandler<AddDataItemsToCollectionExCompletedEventArgs> AddDataItemsToCollectionExCompleted;
        
        public event System.EventHandler<WriteValuesCompletedEventArgs> WriteValuesCompleted;
        
        public event System.EventHandler<GetWriteCompletionStatusCompletedEventArgs> GetWriteCompletionStatusCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginDefineCollection(DefineCollectionRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDefineCollection(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginDefineCollection(CollectionDesc collectionDesc, object contents, System.AsyncCallback callback, object asyncState) {
            DefineCollectionRequest inValue = new DefineCollectionRequest();
            inValue.Body = new DefineCollectionRequestBody();
            inValue.Body.collectionDesc = collectionDesc;
            inValue.Body.contents = contents;
            return ((RocketLiveDataServiceSoap)(this)).BeginDefineCollection(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DefineCollectionResponse RocketLiveDataServiceSoap.EndDefineCollection(System.IAsyncResult result)
        {
            return base.Channel.EndDefineCollection(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private uint EndDefineCollection(System.IAsyncResult result) {
            DefineCollectionResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndDefineCollection(result);
            return retVal.Body.DefineCollectionResult;
        }
        
        private System.IAsyncResult OnBeginDefineCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CollectionDesc collectionDesc = ((CollectionDesc)(inValues[0]));
            object contents = ((object)(inValues[1]));
            return this.BeginDefineCollection(collectionDesc, contents, callback, asyncState);
        }
        
        private object[] OnEndDefineCollection(System.IAsyncResult result) {
            uint retVal = this.EndDefineCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDefineCollectionCompleted(object state) {
            if ((this.DefineCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DefineCollectionCompleted(this, new DefineCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DefineCollectionAsync(CollectionDesc collectionDesc, object contents) {
            this.DefineCollectionAsync(collectionDesc, contents, null);
        }
        
        public void DefineCollectionAsync(CollectionDesc collectionDesc, object contents, object userState) {
            if ((this.onBeginDefineCollectionDelegate == null)) {
                this.onBeginDefineCollectionDelegate = new BeginOperationDelegate(this.OnBeginDefineCollection);
            }
            if ((this.onEndDefineCollectionDelegate == null)) {
                this.onEndDefineCollectionDelegate = new EndOperationDelegate(this.OnEndDefineCollection);
            }
            if ((this.onDefineCollectionCompletedDelegate == null)) {
                this.onDefineCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDefineCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginDefineCollectionDelegate, new object[] {
                        collectionDesc,
                        contents}, this.onEndDefineCollectionDelegate, this.onDefineCollectionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginStartCollection(StartCollectionRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginStartCollection(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginStartCollection(CollectionDesc collectionDesc, System.AsyncCallback callback, object asyncState) {
            StartCollectionRequest inValue = new StartCollectionRequest();
            inValue.Body = new StartCollectionRequestBody();
            inValue.Body.collectionDesc = collectionDesc;
            return ((RocketLiveDataServiceSoap)(this)).BeginStartCollection(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StartCollectionResponse RocketLiveDataServiceSoap.EndStartCollection(System.IAsyncResult result)
        {
            return base.Channel.EndStartCollection(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private uint EndStartCollection(System.IAsyncResult result) {
            StartCollectionResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndStartCollection(result);
            return retVal.Body.StartCollectionResult;
        }
        
        private System.IAsyncResult OnBeginStartCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CollectionDesc collectionDesc = ((CollectionDesc)(inValues[0]));
            return this.BeginStartCollection(collectionDesc, callback, asyncState);
        }
        
        private object[] OnEndStartCollection(System.IAsyncResult result) {
            uint retVal = this.EndStartCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartCollectionCompleted(object state) {
            if ((this.StartCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StartCollectionCompleted(this, new StartCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartCollectionAsync(CollectionDesc collectionDesc) {
            this.StartCollectionAsync(collectionDesc, null);
        }
        
        public void StartCollectionAsync(CollectionDesc collectionDesc, object userState) {
            if ((this.onBeginStartCollectionDelegate == null)) {
                this.onBeginStartCollectionDelegate = new BeginOperationDelegate(this.OnBeginStartCollection);
            }
            if ((this.onEndStartCollectionDelegate == null)) {
                this.onEndStartCollectionDelegate = new EndOperationDelegate(this.OnEndStartCollection);
            }
            if ((this.onStartCollectionCompletedDelegate == null)) {
                this.onStartCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginStartCollectionDelegate, new object[] {
                        collectionDesc}, this.onEndStartCollectionDelegate, this.onStartCollectionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginStopCollection(StopCollectionRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginStopCollection(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginStopCollection(CollectionDesc collectionDesc, bool bRemove, System.AsyncCallback callback, object asyncState) {
            StopCollectionRequest inValue = new StopCollectionRequest();
            inValue.Body = new StopCollectionRequestBody();
            inValue.Body.collectionDesc = collectionDesc;
            inValue.Body.bRemove = bRemove;
            return ((RocketLiveDataServiceSoap)(this)).BeginStopCollection(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StopCollectionResponse RocketLiveDataServiceSoap.EndStopCollection(System.IAsyncResult result)
        {
            return base.Channel.EndStopCollection(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private uint EndStopCollection(System.IAsyncResult result) {
            StopCollectionResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndStopCollection(result);
            return retVal.Body.StopCollectionResult;
        }
        
        private System.IAsyncResult OnBeginStopCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CollectionDesc collectionDesc = ((CollectionDesc)(inValues[0]));
            bool bRemove = ((bool)(inValues[1]));
            return this.BeginStopCollection(collectionDesc, bRemove, callback, asyncState);
        }
        
        private object[] OnEndStopCollection(System.IAsyncResult result) {
            uint retVal = this.EndStopCollection(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStopCollectionCompleted(object state) {
            if ((this.StopCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StopCollectionCompleted(this, new StopCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StopCollectionAsync(CollectionDesc collectionDesc, bool bRemove) {
            this.StopCollectionAsync(collectionDesc, bRemove, null);
        }
        
        public void StopCollectionAsync(CollectionDesc collectionDesc, bool bRemove, object userState) {
            if ((this.onBeginStopCollectionDelegate == null)) {
                this.onBeginStopCollectionDelegate = new BeginOperationDelegate(this.OnBeginStopCollection);
            }
            if ((this.onEndStopCollectionDelegate == null)) {
                this.onEndStopCollectionDelegate = new EndOperationDelegate(this.OnEndStopCollection);
            }
            if ((this.onStopCollectionCompletedDelegate == null)) {
                this.onStopCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginStopCollectionDelegate, new object[] {
                        collectionDesc,
                        bRemove}, this.onEndStopCollectionDelegate, this.onStopCollectionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginGetData(GetDataRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetData(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetData(string displayPath, string displayId, string strParameters, bool bGetProperties, System.AsyncCallback callback, object asyncState) {
            GetDataRequest inValue = new GetDataRequest();
            inValue.Body = new GetDataRequestBody();
            inValue.Body.displayPath = displayPath;
            inValue.Body.displayId = displayId;
            inValue.Body.strParameters = strParameters;
            inValue.Body.bGetProperties = bGetProperties;
            return ((RocketLiveDataServiceSoap)(this)).BeginGetData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataResponse RocketLiveDataServiceSoap.EndGetData(System.IAsyncResult result)
        {
            return base.Channel.EndGetData(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private LiveData EndGetData(System.IAsyncResult result) {
            GetDataResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndGetData(result);
            return retVal.Body.GetDataResult;
        }
        
        private System.IAsyncResult OnBeginGetData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string displayPath = ((string)(inValues[0]));
            string displayId = ((string)(inValues[1]));
            string strParameters = ((string)(inValues[2]));
            bool bGetProperties = ((bool)(inValues[3]));
            return this.BeginGetData(displayPath, displayId, strParameters, bGetProperties, callback, asyncState);
        }
        
        private object[] OnEndGetData(System.IAsyncResult result) {
            LiveData retVal = this.EndGetData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataCompleted(object state) {
            if ((this.GetDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataCompleted(this, new GetDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataAsync(string displayPath, string displayId, string strParameters, bool bGetProperties) {
            this.GetDataAsync(displayPath, displayId, strParameters, bGetProperties, null);
        }
        
        public void GetDataAsync(string displayPath, string displayId, string strParameters, bool bGetProperties, object userState) {
            if ((this.onBeginGetDataDelegate == null)) {
                this.onBeginGetDataDelegate = new BeginOperationDelegate(this.OnBeginGetData);
            }
            if ((this.onEndGetDataDelegate == null)) {
                this.onEndGetDataDelegate = new EndOperationDelegate(this.OnEndGetData);
            }
            if ((this.onGetDataCompletedDelegate == null)) {
                this.onGetDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataDelegate, new object[] {
                        displayPath,
                        displayId,
                        strParameters,
                        bGetProperties}, this.onEndGetDataDelegate, this.onGetDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginGetDataEx(GetDataExRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDataEx(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetDataEx(string displayPath, string displayId, string strParameters, bool bGetProperties, System.AsyncCallback callback, object asyncState) {
            GetDataExRequest inValue = new GetDataExRequest();
            inValue.Body = new GetDataExRequestBody();
            inValue.Body.displayPath = displayPath;
            inValue.Body.displayId = displayId;
            inValue.Body.strParameters = strParameters;
            inValue.Body.bGetProperties = bGetProperties;
            return ((RocketLiveDataServiceSoap)(this)).BeginGetDataEx(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataExResponse RocketLiveDataServiceSoap.EndGetDataEx(System.IAsyncResult result)
        {
            return base.Channel.EndGetDataEx(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private LiveDataEx EndGetDataEx(System.IAsyncResult result) {
            GetDataExResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndGetDataEx(result);
            return retVal.Body.GetDataExResult;
        }
        
        private System.IAsyncResult OnBeginGetDataEx(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string displayPath = ((string)(inValues[0]));
            string displayId = ((string)(inValues[1]));
            string strParameters = ((string)(inValues[2]));
            bool bGetProperties = ((bool)(inValues[3]));
            return this.BeginGetDataEx(displayPath, displayId, strParameters, bGetProperties, callback, asyncState);
        }
        
        private object[] OnEndGetDataEx(System.IAsyncResult result) {
            LiveDataEx retVal = this.EndGetDataEx(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataExCompleted(object state) {
            if ((this.GetDataExCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataExCompleted(this, new GetDataExCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataExAsync(string displayPath, string displayId, string strParameters, bool bGetProperties) {
            this.GetDataExAsync(displayPath, displayId, strParameters, bGetProperties, null);
        }
        
        public void GetDataExAsync(string displayPath, string displayId, string strParameters, bool bGetProperties, object userState) {
            if ((this.onBeginGetDataExDelegate == null)) {
                this.onBeginGetDataExDelegate = new BeginOperationDelegate(this.OnBeginGetDataEx);
            }
            if ((this.onEndGetDataExDelegate == null)) {
                this.onEndGetDataExDelegate = new EndOperationDelegate(this.OnEndGetDataEx);
            }
            if ((this.onGetDataExCompletedDelegate == null)) {
                this.onGetDataExCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataExCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataExDelegate, new object[] {
                        displayPath,
                        displayId,
                        strParameters,
                        bGetProperties}, this.onEndGetDataExDelegate, this.onGetDataExCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginAddDataItemsToCollection(AddDataItemsToCollectionRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddDataItemsToCollection(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginAddDataItemsToCollection(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems, System.AsyncCallback callback, object asyncState) {
            AddDataItemsToCollectionRequest inValue = new AddDataItemsToCollectionRequest();
            inValue.Body = new AddDataItemsToCollectionRequestBody();
            inValue.Body.collectionDesc = collectionDesc;
            inValue.Body.dataItems = dataItems;
            return ((RocketLiveDataServiceSoap)(this)).BeginAddDataItemsToCollection(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDataItemsToCollectionResponse RocketLiveDataServiceSoap.EndAddDataItemsToCollection(System.IAsyncResult result)
        {
            return base.Channel.EndAddDataItemsToCollection(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private uint EndAddDataItemsToCollection(System.IAsyncResult result, out bool bCollectionDefined) {
            AddDataItemsToCollectionResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndAddDataItemsToCollection(result);
            bCollectionDefined = retVal.Body.bCollectionDefined;
            return retVal.Body.AddDataItemsToCollectionResult;
        }
        
        private System.IAsyncResult OnBeginAddDataItemsToCollection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CollectionDesc collectionDesc = ((CollectionDesc)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems = ((System.Collections.ObjectModel.ObservableCollection<DataItemDesc>)(inValues[1]));
            return this.BeginAddDataItemsToCollection(collectionDesc, dataItems, callback, asyncState);
        }
        
        private object[] OnEndAddDataItemsToCollection(System.IAsyncResult result) {
            bool bCollectionDefined;
            uint retVal = this.EndAddDataItemsToCollection(result, out bCollectionDefined);
            return new object[] {
                    bCollectionDefined,
                    retVal};
        }
        
        private void OnAddDataItemsToCollectionCompleted(object state) {
            if ((this.AddDataItemsToCollectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddDataItemsToCollectionCompleted(this, new AddDataItemsToCollectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDataItemsToCollectionAsync(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems) {
            this.AddDataItemsToCollectionAsync(collectionDesc, dataItems, null);
        }
        
        public void AddDataItemsToCollectionAsync(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDesc> dataItems, object userState) {
            if ((this.onBeginAddDataItemsToCollectionDelegate == null)) {
                this.onBeginAddDataItemsToCollectionDelegate = new BeginOperationDelegate(this.OnBeginAddDataItemsToCollection);
            }
            if ((this.onEndAddDataItemsToCollectionDelegate == null)) {
                this.onEndAddDataItemsToCollectionDelegate = new EndOperationDelegate(this.OnEndAddDataItemsToCollection);
            }
            if ((this.onAddDataItemsToCollectionCompletedDelegate == null)) {
                this.onAddDataItemsToCollectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDataItemsToCollectionCompleted);
            }
            base.InvokeAsync(this.onBeginAddDataItemsToCollectionDelegate, new object[] {
                        collectionDesc,
                        dataItems}, this.onEndAddDataItemsToCollectionDelegate, this.onAddDataItemsToCollectionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginAddDataItemsToCollectionEx(AddDataItemsToCollectionExRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddDataItemsToCollectionEx(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginAddDataItemsToCollectionEx(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems, bool bNormalize, System.AsyncCallback callback, object asyncState) {
            AddDataItemsToCollectionExRequest inValue = new AddDataItemsToCollectionExRequest();
            inValue.Body = new AddDataItemsToCollectionExRequestBody();
            inValue.Body.collectionDesc = collectionDesc;
            inValue.Body.dataItems = dataItems;
            inValue.Body.bNormalize = bNormalize;
            return ((RocketLiveDataServiceSoap)(this)).BeginAddDataItemsToCollectionEx(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddDataItemsToCollectionExResponse RocketLiveDataServiceSoap.EndAddDataItemsToCollectionEx(System.IAsyncResult result)
        {
            return base.Channel.EndAddDataItemsToCollectionEx(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private uint EndAddDataItemsToCollectionEx(System.IAsyncResult result) {
            AddDataItemsToCollectionExResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndAddDataItemsToCollectionEx(result);
            return retVal.Body.AddDataItemsToCollectionExResult;
        }
        
        private System.IAsyncResult OnBeginAddDataItemsToCollectionEx(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CollectionDesc collectionDesc = ((CollectionDesc)(inValues[0]));
            System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems = ((System.Collections.ObjectModel.ObservableCollection<DataItemDescEx>)(inValues[1]));
            bool bNormalize = ((bool)(inValues[2]));
            return this.BeginAddDataItemsToCollectionEx(collectionDesc, dataItems, bNormalize, callback, asyncState);
        }
        
        private object[] OnEndAddDataItemsToCollectionEx(System.IAsyncResult result) {
            uint retVal = this.EndAddDataItemsToCollectionEx(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddDataItemsToCollectionExCompleted(object state) {
            if ((this.AddDataItemsToCollectionExCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddDataItemsToCollectionExCompleted(this, new AddDataItemsToCollectionExCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddDataItemsToCollectionExAsync(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems, bool bNormalize) {
            this.AddDataItemsToCollectionExAsync(collectionDesc, dataItems, bNormalize, null);
        }
        
        public void AddDataItemsToCollectionExAsync(CollectionDesc collectionDesc, System.Collections.ObjectModel.ObservableCollection<DataItemDescEx> dataItems, bool bNormalize, object userState) {
            if ((this.onBeginAddDataItemsToCollectionExDelegate == null)) {
                this.onBeginAddDataItemsToCollectionExDelegate = new BeginOperationDelegate(this.OnBeginAddDataItemsToCollectionEx);
            }
            if ((this.onEndAddDataItemsToCollectionExDelegate == null)) {
                this.onEndAddDataItemsToCollectionExDelegate = new EndOperationDelegate(this.OnEndAddDataItemsToCollectionEx);
            }
            if ((this.onAddDataItemsToCollectionExCompletedDelegate == null)) {
                this.onAddDataItemsToCollectionExCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDataItemsToCollectionExCompleted);
            }
            base.InvokeAsync(this.onBeginAddDataItemsToCollectionExDelegate, new object[] {
                        collectionDesc,
                        dataItems,
                        bNormalize}, this.onEndAddDataItemsToCollectionExDelegate, this.onAddDataItemsToCollectionExCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginWriteValues(WriteValuesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginWriteValues(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginWriteValues(string displayPath, string displayId, string strParameters, System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList, System.AsyncCallback callback, object asyncState) {
            WriteValuesRequest inValue = new WriteValuesRequest();
            inValue.Body = new WriteValuesRequestBody();
            inValue.Body.displayPath = displayPath;
            inValue.Body.displayId = displayId;
            inValue.Body.strParameters = strParameters;
            inValue.Body.writeValueRequestInformationList = writeValueRequestInformationList;
            return ((RocketLiveDataServiceSoap)(this)).BeginWriteValues(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WriteValuesResponse RocketLiveDataServiceSoap.EndWriteValues(System.IAsyncResult result)
        {
            return base.Channel.EndWriteValues(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.Collections.ObjectModel.ObservableCollection<OperationResult> EndWriteValues(System.IAsyncResult result) {
            WriteValuesResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndWriteValues(result);
            return retVal.Body.operationStatus;
        }
        
        private System.IAsyncResult OnBeginWriteValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string displayPath = ((string)(inValues[0]));
            string displayId = ((string)(inValues[1]));
            string strParameters = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList = ((System.Collections.ObjectModel.ObservableCollection<WRI>)(inValues[3]));
            return this.BeginWriteValues(displayPath, displayId, strParameters, writeValueRequestInformationList, callback, asyncState);
        }
        
        private object[] OnEndWriteValues(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<OperationResult> retVal = this.EndWriteValues(result);
            return new object[] {
                    retVal};
        }
        
        private void OnWriteValuesCompleted(object state) {
            if ((this.WriteValuesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.WriteValuesCompleted(this, new WriteValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void WriteValuesAsync(string displayPath, string displayId, string strParameters, System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList) {
            this.WriteValuesAsync(displayPath, displayId, strParameters, writeValueRequestInformationList, null);
        }
        
        public void WriteValuesAsync(string displayPath, string displayId, string strParameters, System.Collections.ObjectModel.ObservableCollection<WRI> writeValueRequestInformationList, object userState) {
            if ((this.onBeginWriteValuesDelegate == null)) {
                this.onBeginWriteValuesDelegate = new BeginOperationDelegate(this.OnBeginWriteValues);
            }
            if ((this.onEndWriteValuesDelegate == null)) {
                this.onEndWriteValuesDelegate = new EndOperationDelegate(this.OnEndWriteValues);
            }
            if ((this.onWriteValuesCompletedDelegate == null)) {
                this.onWriteValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWriteValuesCompleted);
            }
            base.InvokeAsync(this.onBeginWriteValuesDelegate, new object[] {
                        displayPath,
                        displayId,
                        strParameters,
                        writeValueRequestInformationList}, this.onEndWriteValuesDelegate, this.onWriteValuesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RocketLiveDataServiceSoap.BeginGetWriteCompletionStatus(GetWriteCompletionStatusRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetWriteCompletionStatus(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetWriteCompletionStatus(ArrayOfString operationInstantIDList, System.AsyncCallback callback, object asyncState) {
            GetWriteCompletionStatusRequest inValue = new GetWriteCompletionStatusRequest();
            inValue.Body = new GetWriteCompletionStatusRequestBody();
            inValue.Body.operationInstantIDList = operationInstantIDList;
            return ((RocketLiveDataServiceSoap)(this)).BeginGetWriteCompletionStatus(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetWriteCompletionStatusResponse RocketLiveDataServiceSoap.EndGetWriteCompletionStatus(System.IAsyncResult result)
        {
            return base.Channel.EndGetWriteCompletionStatus(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.Collections.ObjectModel.ObservableCollection<WriteValueStatus> EndGetWriteCompletionStatus(System.IAsyncResult result) {
            GetWriteCompletionStatusResponse retVal = ((RocketLiveDataServiceSoap)(this)).EndGetWriteCompletionStatus(result);
            return retVal.Body.writeValueStatusList;
        }
        
        private System.IAsyncResult OnBeginGetWriteCompletionStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ArrayOfString operationInstantIDList = ((ArrayOfString)(inValues[0]));
            return this.BeginGetWriteCompletionStatus(operationInstantIDList, callback, asyncState);
        }
        
        private object[] OnEndGetWriteCompletionStatus(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<WriteValueStatus> retVal = this.EndGetWriteCompletionStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWriteCompletionStatusCompleted(object state) {
            if ((this.GetWriteCompletionStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWriteCompletionStatusCompleted(this, new GetWriteCompletionStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWriteCompletionStatusAsync(ArrayOfString operationInstantIDList) {
            this.GetWriteCompletionStatusAsync(operationInstantIDList, null);
        }
        
        public void GetWriteCompletionStatusAsync(ArrayOfString operationInstantIDList, object userState) {
            if ((this.onBeginGetWriteCompletionStatusDelegate == null)) {
                this.onBeginGetWriteCompletionStatusDelegate = new BeginOperationDelegate(this.OnBeginGetWriteCompletionStatus);
            }
            if ((this.onEndGetWriteCompletionStatusDelegate == null)) {
                this.onEndGetWriteCompletionStatusDelegate = new EndOperationDelegate(this.OnEndGetWriteCompletionStatus);
            }
            if ((this.onGetWriteCompletionStatusCompletedDelegate == null)) {
                this.onGetWriteCompletionStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWriteCompletionStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetWriteCompletionStatusDelegate, new object[] {
                        operationInstantIDList}, this.onEndGetWriteCompletionStatusDelegate, this.onGetWriteCompletionStatusCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override RocketLiveDataServiceSoap CreateChannel() {
            return new RocketLiveDataServiceSoapClientChannel(this);
        }
        
        private class RocketLiveDataServiceSoapClientChannel : ChannelBase<RocketLiveDataServiceSoap>, RocketLiveDataServiceSoap {
            
            public RocketLiveDataServiceSoapClientChannel(System.ServiceModel.ClientBase<RocketLiveDataServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginDefineCollection(DefineCollectionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DefineCollection", _args, callback, asyncState);
                return _result;
            }
            
            public DefineCollectionResponse EndDefineCollection(System.IAsyncResult result) {
                object[] _args = new object[0];
                DefineCollectionResponse _result = ((DefineCollectionResponse)(base.EndInvoke("DefineCollection", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStartCollection(StartCollectionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("StartCollection", _args, callback, asyncState);
                return _result;
            }
            
            public StartCollectionResponse EndStartCollection(System.IAsyncResult result) {
                object[] _args = new object[0];
                StartCollectionResponse _result = ((StartCollectionResponse)(base.EndInvoke("StartCollection", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginStopCollection(StopCollectionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("StopCollection", _args, callback, asyncState);
                return _result;
            }
            
            public StopCollectionResponse EndStopCollection(System.IAsyncResult result) {
                object[] _args = new object[0];
                StopCollectionResponse _result = ((StopCollectionResponse)(base.EndInvoke("StopCollection", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetData(GetDataRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetData", _args, callback, asyncState);
                return _result;
            }
            
            public GetDataResponse EndGetData(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetDataResponse _result = ((GetDataResponse)(base.EndInvoke("GetData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDataEx(GetDataExRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetDataEx", _args, callback, asyncState);
                return _result;
            }
            
            public GetDataExResponse EndGetDataEx(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetDataExResponse _result = ((GetDataExResponse)(base.EndInvoke("GetDataEx", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddDataItemsToCollection(AddDataItemsToCollectionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddDataItemsToCollection", _args, callback, asyncState);
                return _result;
            }
            
            public AddDataItemsToCollectionResponse EndAddDataItemsToCollection(System.IAsyncResult result) {
                object[] _args = new object[0];
                AddDataItemsToCollectionResponse _result = ((AddDataItemsToCollectionResponse)(base.EndInvoke("AddDataItemsToCollection", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddDataItemsToCollectionEx(AddDataItemsToCollectionExRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddDataItemsToCollectionEx", _args, callback, asyncState);
                return _result;
            }
            
            public AddDataItemsToCollectionExResponse EndAddDataItemsToCollectionEx(System.IAsyncResult result) {
                object[] _args = new object[0];
                AddDataItemsToCollectionExResponse _result = ((AddDataItemsToCollectionExResponse)(base.EndInvoke("AddDataItemsToCollectionEx", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginWriteValues(WriteValuesRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("WriteValues", _args, callback, asyncState);
                return _result;
            }
            
            public WriteValuesResponse EndWriteValues(System.IAsyncResult result) {
                object[] _args = new object[0];
                WriteValuesResponse _result = ((WriteValuesResponse)(base.EndInvoke("WriteValues", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWriteCompletionStatus(GetWriteCompletionStatusRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetWriteCompletionStatus", _args, callback, asyncState);
                return _result;
            }
            
            public GetWriteCompletionStatusResponse EndGetWriteCompletionStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetWriteCompletionStatusResponse _result = ((GetWriteCompletionStatusResponse)(base.EndInvoke("GetWriteCompletionStatus", _args, result)));
                return _result;
            }
        }
    }
}
