namespace ObraTra.Client.Util.HistorianWebService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HistorianWebServiceSoapClient : System.ServiceModel.ClientBase<HistorianWebServiceSoap>, HistorianWebServiceSoap {
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginTestHistorianWebServiceDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndTestHistorianWebServiceDelegate;
        private System.Threading.SendOrPostCallback onTestHistorianWebServiceCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginUnInitializeRequestDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndUnInitializeRequestDelegate;
        private System.Threading.SendOrPostCallback onUnInitializeRequestCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetModelsDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetModelsDelegate;
        private System.Threading.SendOrPostCallback onGetModelsCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetTagsInModelDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetTagsInModelDelegate;
        private System.Threading.SendOrPostCallback onGetTagsInModelCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetTotalHistoricalTimeSpanDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetTotalHistoricalTimeSpanDelegate;
        private System.Threading.SendOrPostCallback onGetTotalHistoricalTimeSpanCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginHistoricalRequestDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndHistoricalRequestDelegate;
        private System.Threading.SendOrPostCallback onHistoricalRequestCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetHistoricalDataDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetHistoricalDataDelegate;
        private System.Threading.SendOrPostCallback onGetHistoricalDataCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetRealTimeDataDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetRealTimeDataDelegate;
        private System.Threading.SendOrPostCallback onGetRealTimeDataCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetRunningViewApplicationDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetRunningViewApplicationDelegate;
        private System.Threading.SendOrPostCallback onGetRunningViewApplicationCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginGetViewApplicationStatusDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndGetViewApplicationStatusDelegate;
        private System.Threading.SendOrPostCallback onGetViewApplicationStatusCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;
        private System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="HistorianWebServiceSoapClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public HistorianWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// The event to call on a completed event for the TestHistorianWebService method.
        /// </summary>
        public event System.EventHandler<TestHistorianWebServiceCompletedEventArgs> TestHistorianWebServiceCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the UnInitializeRequest method.
        /// </summary>
        public event System.EventHandler<UnInitializeRequestCompletedEventArgs> UnInitializeRequestCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetModels method.
        /// </summary>
        public event System.EventHandler<GetModelsCompletedEventArgs> GetModelsCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetTagsInModel method.
        /// </summary>
        public event System.EventHandler<GetTagsInModelCompletedEventArgs> GetTagsInModelCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetTotalHistoricalTimeSpan method.
        /// </summary>
        public event System.EventHandler<GetTotalHistoricalTimeSpanCompletedEventArgs> GetTotalHistoricalTimeSpanCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the HistoricalRequest method.
        /// </summary>
        public event System.EventHandler<HistoricalRequestCompletedEventArgs> HistoricalRequestCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetHistoricalData method.
        /// </summary>
        public event System.EventHandler<GetHistoricalDataCompletedEventArgs> GetHistoricalDataCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetRealTimeData method.
        /// </summary>
        public event System.EventHandler<GetRealTimeDataCompletedEventArgs> GetRealTimeDataCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetRunningViewApplication method.
        /// </summary>
        public event System.EventHandler<GetRunningViewApplicationCompletedEventArgs> GetRunningViewApplicationCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the GetViewApplicationStatus method.
        /// </summary>
        public event System.EventHandler<GetViewApplicationStatusCompletedEventArgs> GetViewApplicationStatusCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the Open method.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <summary>
        /// The event to call on a completed event for the Close method.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginTestHistorianWebService(TestHistorianWebServiceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTestHistorianWebService(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginTestHistorianWebService(System.AsyncCallback callback, object asyncState) {
            TestHistorianWebServiceRequest inValue = new TestHistorianWebServiceRequest();
            inValue.Body = new TestHistorianWebServiceRequestBody();
            return ((HistorianWebServiceSoap)(this)).BeginTestHistorianWebService(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestHistorianWebServiceResponse HistorianWebServiceSoap.EndTestHistorianWebService(System.IAsyncResult result) {
            return base.Channel.EndTestHistorianWebService(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string EndTestHistorianWebService(System.IAsyncResult result) {
            TestHistorianWebServiceResponse retVal = ((HistorianWebServiceSoap)(this)).EndTestHistorianWebService(result);
            return retVal.Body.TestHistorianWebServiceResult;
        }
        
        private System.IAsyncResult OnBeginTestHistorianWebService(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginTestHistorianWebService(callback, asyncState);
        }
        
        private object[] OnEndTestHistorianWebService(System.IAsyncResult result) {
            string retVal = this.EndTestHistorianWebService(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTestHistorianWebServiceCompleted(object state) {
            if ((this.TestHistorianWebServiceCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.TestHistorianWebServiceCompleted(this, new TestHistorianWebServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes TestHistorianWebService.
        /// </summary>
        public void TestHistorianWebServiceAsync() {
            this.TestHistorianWebServiceAsync(null);
        }
        
        /// <summary>
        /// Asynchronously executes TestHistorianWebService.
        /// </summary>
        public void TestHistorianWebServiceAsync(object userState) {
            if ((this.onBeginTestHistorianWebServiceDelegate == null)) {
                this.onBeginTestHistorianWebServiceDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginTestHistorianWebService);
            }
            if ((this.onEndTestHistorianWebServiceDelegate == null)) {
                this.onEndTestHistorianWebServiceDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndTestHistorianWebService);
            }
            if ((this.onTestHistorianWebServiceCompletedDelegate == null)) {
                this.onTestHistorianWebServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTestHistorianWebServiceCompleted);
            }
            base.InvokeAsync(this.onBeginTestHistorianWebServiceDelegate, null, this.onEndTestHistorianWebServiceDelegate, this.onTestHistorianWebServiceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginUnInitializeRequest(UnInitializeRequestRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnInitializeRequest(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginUnInitializeRequest(string strClientID, System.AsyncCallback callback, object asyncState) {
            UnInitializeRequestRequest inValue = new UnInitializeRequestRequest();
            inValue.Body = new UnInitializeRequestRequestBody();
            inValue.Body.strClientID = strClientID;
            return ((HistorianWebServiceSoap)(this)).BeginUnInitializeRequest(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnInitializeRequestResponse HistorianWebServiceSoap.EndUnInitializeRequest(System.IAsyncResult result) {
            return base.Channel.EndUnInitializeRequest(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndUnInitializeRequest(System.IAsyncResult result) {
            UnInitializeRequestResponse retVal = ((HistorianWebServiceSoap)(this)).EndUnInitializeRequest(result);
            return retVal.Body.UnInitializeRequestResult;
        }
        
        private System.IAsyncResult OnBeginUnInitializeRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientID = ((string)(inValues[0]));
            return this.BeginUnInitializeRequest(strClientID, callback, asyncState);
        }
        
        private object[] OnEndUnInitializeRequest(System.IAsyncResult result) {
            HistorianServiceResultCode retVal = this.EndUnInitializeRequest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUnInitializeRequestCompleted(object state) {
            if ((this.UnInitializeRequestCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UnInitializeRequestCompleted(this, new UnInitializeRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes UnInitializeRequest.
        /// </summary>
        public void UnInitializeRequestAsync(string strClientID) {
            this.UnInitializeRequestAsync(strClientID, null);
        }
        
        /// <summary>
        /// Asynchronously executes UnInitializeRequest.
        /// </summary>
        public void UnInitializeRequestAsync(string strClientID, object userState) {
            if ((this.onBeginUnInitializeRequestDelegate == null)) {
                this.onBeginUnInitializeRequestDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginUnInitializeRequest);
            }
            if ((this.onEndUnInitializeRequestDelegate == null)) {
                this.onEndUnInitializeRequestDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndUnInitializeRequest);
            }
            if ((this.onUnInitializeRequestCompletedDelegate == null)) {
                this.onUnInitializeRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnInitializeRequestCompleted);
            }
            base.InvokeAsync(this.onBeginUnInitializeRequestDelegate, new object[] {
                        strClientID}, this.onEndUnInitializeRequestDelegate, this.onUnInitializeRequestCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetModels(GetModelsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetModels(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetModels(string strClientID, string strServerName, System.AsyncCallback callback, object asyncState) {
            GetModelsRequest inValue = new GetModelsRequest();
            inValue.Body = new GetModelsRequestBody();
            inValue.Body.strClientID = strClientID;
            inValue.Body.strServerName = strServerName;
            return ((HistorianWebServiceSoap)(this)).BeginGetModels(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetModelsResponse HistorianWebServiceSoap.EndGetModels(System.IAsyncResult result) {
            return base.Channel.EndGetModels(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetModels(System.IAsyncResult result, out ArrayOfString straModels) {
            GetModelsResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetModels(result);
            straModels = retVal.Body.straModels;
            return retVal.Body.GetModelsResult;
        }
        
        private System.IAsyncResult OnBeginGetModels(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientID = ((string)(inValues[0]));
            string strServerName = ((string)(inValues[1]));
            return this.BeginGetModels(strClientID, strServerName, callback, asyncState);
        }
        
        private object[] OnEndGetModels(System.IAsyncResult result) {
            ArrayOfString straModels = base.GetDefaultValueForInitialization<ArrayOfString>();
            HistorianServiceResultCode retVal = this.EndGetModels(result, out straModels);
            return new object[] {
                    straModels,
                    retVal};
        }
        
        private void OnGetModelsCompleted(object state) {
            if ((this.GetModelsCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetModelsCompleted(this, new GetModelsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetModels.
        /// </summary>
        public void GetModelsAsync(string strClientID, string strServerName) {
            this.GetModelsAsync(strClientID, strServerName, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetModels.
        /// </summary>
        public void GetModelsAsync(string strClientID, string strServerName, object userState) {
            if ((this.onBeginGetModelsDelegate == null)) {
                this.onBeginGetModelsDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetModels);
            }
            if ((this.onEndGetModelsDelegate == null)) {
                this.onEndGetModelsDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetModels);
            }
            if ((this.onGetModelsCompletedDelegate == null)) {
                this.onGetModelsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetModelsCompleted);
            }
            base.InvokeAsync(this.onBeginGetModelsDelegate, new object[] {
                        strClientID,
                        strServerName}, this.onEndGetModelsDelegate, this.onGetModelsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetTagsInModel(GetTagsInModelRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTagsInModel(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetTagsInModel(string strClientID, string strServerName, string strModelName, System.AsyncCallback callback, object asyncState) {
            GetTagsInModelRequest inValue = new GetTagsInModelRequest();
            inValue.Body = new GetTagsInModelRequestBody();
            inValue.Body.strClientID = strClientID;
            inValue.Body.strServerName = strServerName;
            inValue.Body.strModelName = strModelName;
            return ((HistorianWebServiceSoap)(this)).BeginGetTagsInModel(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTagsInModelResponse HistorianWebServiceSoap.EndGetTagsInModel(System.IAsyncResult result) {
            return base.Channel.EndGetTagsInModel(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetTagsInModel(System.IAsyncResult result, out ArrayOfString straTagsInModel) {
            GetTagsInModelResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetTagsInModel(result);
            straTagsInModel = retVal.Body.straTagsInModel;
            return retVal.Body.GetTagsInModelResult;
        }
        
        private System.IAsyncResult OnBeginGetTagsInModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientID = ((string)(inValues[0]));
            string strServerName = ((string)(inValues[1]));
            string strModelName = ((string)(inValues[2]));
            return this.BeginGetTagsInModel(strClientID, strServerName, strModelName, callback, asyncState);
        }
        
        private object[] OnEndGetTagsInModel(System.IAsyncResult result) {
            ArrayOfString straTagsInModel = base.GetDefaultValueForInitialization<ArrayOfString>();
            HistorianServiceResultCode retVal = this.EndGetTagsInModel(result, out straTagsInModel);
            return new object[] {
                    straTagsInModel,
                    retVal};
        }
        
        private void OnGetTagsInModelCompleted(object state) {
            if ((this.GetTagsInModelCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTagsInModelCompleted(this, new GetTagsInModelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetTagsInModel.
        /// </summary>
        public void GetTagsInModelAsync(string strClientID, string strServerName, string strModelName) {
            this.GetTagsInModelAsync(strClientID, strServerName, strModelName, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetTagsInModel.
        /// </summary>
        public void GetTagsInModelAsync(string strClientID, string strServerName, string strModelName, object userState) {
            if ((this.onBeginGetTagsInModelDelegate == null)) {
                this.onBeginGetTagsInModelDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetTagsInModel);
            }
            if ((this.onEndGetTagsInModelDelegate == null)) {
                this.onEndGetTagsInModelDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetTagsInModel);
            }
            if ((this.onGetTagsInModelCompletedDelegate == null)) {
                this.onGetTagsInModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTagsInModelCompleted);
            }
            base.InvokeAsync(this.onBeginGetTagsInModelDelegate, new object[] {
                        strClientID,
                        strServerName,
                        strModelName}, this.onEndGetTagsInModelDelegate, this.onGetTagsInModelCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetTotalHistoricalTimeSpan(GetTotalHistoricalTimeSpanRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTotalHistoricalTimeSpan(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetTotalHistoricalTimeSpan(string strClientID, System.AsyncCallback callback, object asyncState) {
            GetTotalHistoricalTimeSpanRequest inValue = new GetTotalHistoricalTimeSpanRequest();
            inValue.Body = new GetTotalHistoricalTimeSpanRequestBody();
            inValue.Body.strClientID = strClientID;
            return ((HistorianWebServiceSoap)(this)).BeginGetTotalHistoricalTimeSpan(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTotalHistoricalTimeSpanResponse HistorianWebServiceSoap.EndGetTotalHistoricalTimeSpan(System.IAsyncResult result) {
            return base.Channel.EndGetTotalHistoricalTimeSpan(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetTotalHistoricalTimeSpan(System.IAsyncResult result, out ulong startTime, out ulong startTimeMS, out ulong endTime, out ulong endTimeMS) {
            GetTotalHistoricalTimeSpanResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetTotalHistoricalTimeSpan(result);
            startTime = retVal.Body.startTime;
            startTimeMS = retVal.Body.startTimeMS;
            endTime = retVal.Body.endTime;
            endTimeMS = retVal.Body.endTimeMS;
            return retVal.Body.GetTotalHistoricalTimeSpanResult;
        }
        
        private System.IAsyncResult OnBeginGetTotalHistoricalTimeSpan(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientID = ((string)(inValues[0]));
            return this.BeginGetTotalHistoricalTimeSpan(strClientID, callback, asyncState);
        }
        
        private object[] OnEndGetTotalHistoricalTimeSpan(System.IAsyncResult result) {
            ulong startTime = base.GetDefaultValueForInitialization<ulong>();
            ulong startTimeMS = base.GetDefaultValueForInitialization<ulong>();
            ulong endTime = base.GetDefaultValueForInitialization<ulong>();
            ulong endTimeMS = base.GetDefaultValueForInitialization<ulong>();
            HistorianServiceResultCode retVal = this.EndGetTotalHistoricalTimeSpan(result, out startTime, out startTimeMS, out endTime, out endTimeMS);
            return new object[] {
                    startTime,
                    startTimeMS,
                    endTime,
                    endTimeMS,
                    retVal};
        }
        
        private void OnGetTotalHistoricalTimeSpanCompleted(object state) {
            if ((this.GetTotalHistoricalTimeSpanCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTotalHistoricalTimeSpanCompleted(this, new GetTotalHistoricalTimeSpanCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetTotalHistoricalTimeSpan.
        /// </summary>
        public void GetTotalHistoricalTimeSpanAsync(string strClientID) {
            this.GetTotalHistoricalTimeSpanAsync(strClientID, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetTotalHistoricalTimeSpan.
        /// </summary>
        public void GetTotalHistoricalTimeSpanAsync(string strClientID, object userState) {
            if ((this.onBeginGetTotalHistoricalTimeSpanDelegate == null)) {
                this.onBeginGetTotalHistoricalTimeSpanDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetTotalHistoricalTimeSpan);
            }
            if ((this.onEndGetTotalHistoricalTimeSpanDelegate == null)) {
                this.onEndGetTotalHistoricalTimeSpanDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetTotalHistoricalTimeSpan);
            }
            if ((this.onGetTotalHistoricalTimeSpanCompletedDelegate == null)) {
                this.onGetTotalHistoricalTimeSpanCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTotalHistoricalTimeSpanCompleted);
            }
            base.InvokeAsync(this.onBeginGetTotalHistoricalTimeSpanDelegate, new object[] {
                        strClientID}, this.onEndGetTotalHistoricalTimeSpanDelegate, this.onGetTotalHistoricalTimeSpanCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginHistoricalRequest(HistoricalRequestRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHistoricalRequest(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginHistoricalRequest(string strDisplayName, string strDisplayID, string strTrendName, string strParameters, string strClientID, ulong ulStartTime, ulong ulStartTimeMS, ulong ulEndTime, ulong ulEndTimeMS, long lResolution, System.AsyncCallback callback, object asyncState) {
            HistoricalRequestRequest inValue = new HistoricalRequestRequest();
            inValue.Body = new HistoricalRequestRequestBody();
            inValue.Body.strDisplayName = strDisplayName;
            inValue.Body.strDisplayID = strDisplayID;
            inValue.Body.strTrendName = strTrendName;
            inValue.Body.strParameters = strParameters;
            inValue.Body.strClientID = strClientID;
            inValue.Body.ulStartTime = ulStartTime;
            inValue.Body.ulStartTimeMS = ulStartTimeMS;
            inValue.Body.ulEndTime = ulEndTime;
            inValue.Body.ulEndTimeMS = ulEndTimeMS;
            inValue.Body.lResolution = lResolution;
            return ((HistorianWebServiceSoap)(this)).BeginHistoricalRequest(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistoricalRequestResponse HistorianWebServiceSoap.EndHistoricalRequest(System.IAsyncResult result) {
            return base.Channel.EndHistoricalRequest(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndHistoricalRequest(System.IAsyncResult result, out string strClientID) {
            HistoricalRequestResponse retVal = ((HistorianWebServiceSoap)(this)).EndHistoricalRequest(result);
            strClientID = retVal.Body.strClientID;
            return retVal.Body.HistoricalRequestResult;
        }
        
        private System.IAsyncResult OnBeginHistoricalRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strDisplayName = ((string)(inValues[0]));
            string strDisplayID = ((string)(inValues[1]));
            string strTrendName = ((string)(inValues[2]));
            string strParameters = ((string)(inValues[3]));
            string strClientID = ((string)(inValues[4]));
            ulong ulStartTime = ((ulong)(inValues[5]));
            ulong ulStartTimeMS = ((ulong)(inValues[6]));
            ulong ulEndTime = ((ulong)(inValues[7]));
            ulong ulEndTimeMS = ((ulong)(inValues[8]));
            long lResolution = ((long)(inValues[9]));
            return this.BeginHistoricalRequest(strDisplayName, strDisplayID, strTrendName, strParameters, strClientID, ulStartTime, ulStartTimeMS, ulEndTime, ulEndTimeMS, lResolution, callback, asyncState);
        }
        
        private object[] OnEndHistoricalRequest(System.IAsyncResult result) {
            string strClientID = base.GetDefaultValueForInitialization<string>();
            HistorianServiceResultCode retVal = this.EndHistoricalRequest(result, out strClientID);
            return new object[] {
                    strClientID,
                    retVal};
        }
        
        private void OnHistoricalRequestCompleted(object state) {
            if ((this.HistoricalRequestCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.HistoricalRequestCompleted(this, new HistoricalRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes HistoricalRequest.
        /// </summary>
        public void HistoricalRequestAsync(string strDisplayName, string strDisplayID, string strTrendName, string strParameters, string strClientID, ulong ulStartTime, ulong ulStartTimeMS, ulong ulEndTime, ulong ulEndTimeMS, long lResolution) {
            this.HistoricalRequestAsync(strDisplayName, strDisplayID, strTrendName, strParameters, strClientID, ulStartTime, ulStartTimeMS, ulEndTime, ulEndTimeMS, lResolution, null);
        }
        
        /// <summary>
        /// Asynchronously executes HistoricalRequest.
        /// </summary>
        public void HistoricalRequestAsync(string strDisplayName, string strDisplayID, string strTrendName, string strParameters, string strClientID, ulong ulStartTime, ulong ulStartTimeMS, ulong ulEndTime, ulong ulEndTimeMS, long lResolution, object userState) {
            if ((this.onBeginHistoricalRequestDelegate == null)) {
                this.onBeginHistoricalRequestDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginHistoricalRequest);
            }
            if ((this.onEndHistoricalRequestDelegate == null)) {
                this.onEndHistoricalRequestDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndHistoricalRequest);
            }
            if ((this.onHistoricalRequestCompletedDelegate == null)) {
                this.onHistoricalRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHistoricalRequestCompleted);
            }
            base.InvokeAsync(this.onBeginHistoricalRequestDelegate, new object[] {
                        strDisplayName,
                        strDisplayID,
                        strTrendName,
                        strParameters,
                        strClientID,
                        ulStartTime,
                        ulStartTimeMS,
                        ulEndTime,
                        ulEndTimeMS,
                        lResolution}, this.onEndHistoricalRequestDelegate, this.onHistoricalRequestCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetHistoricalData(GetHistoricalDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHistoricalData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetHistoricalData(string strClientID, bool bMultiPens, System.AsyncCallback callback, object asyncState) {
            GetHistoricalDataRequest inValue = new GetHistoricalDataRequest();
            inValue.Body = new GetHistoricalDataRequestBody();
            inValue.Body.strClientID = strClientID;
            inValue.Body.bMultiPens = bMultiPens;
            return ((HistorianWebServiceSoap)(this)).BeginGetHistoricalData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetHistoricalDataResponse HistorianWebServiceSoap.EndGetHistoricalData(System.IAsyncResult result) {
            return base.Channel.EndGetHistoricalData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetHistoricalData(System.IAsyncResult result, out string strDatasets) {
            GetHistoricalDataResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetHistoricalData(result);
            strDatasets = retVal.Body.strDatasets;
            return retVal.Body.GetHistoricalDataResult;
        }
        
        private System.IAsyncResult OnBeginGetHistoricalData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientID = ((string)(inValues[0]));
            bool bMultiPens = ((bool)(inValues[1]));
            return this.BeginGetHistoricalData(strClientID, bMultiPens, callback, asyncState);
        }
        
        private object[] OnEndGetHistoricalData(System.IAsyncResult result) {
            string strDatasets = base.GetDefaultValueForInitialization<string>();
            HistorianServiceResultCode retVal = this.EndGetHistoricalData(result, out strDatasets);
            return new object[] {
                    strDatasets,
                    retVal};
        }
        
        private void OnGetHistoricalDataCompleted(object state) {
            if ((this.GetHistoricalDataCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHistoricalDataCompleted(this, new GetHistoricalDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetHistoricalData.
        /// </summary>
        public void GetHistoricalDataAsync(string strClientID, bool bMultiPens) {
            this.GetHistoricalDataAsync(strClientID, bMultiPens, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetHistoricalData.
        /// </summary>
        public void GetHistoricalDataAsync(string strClientID, bool bMultiPens, object userState) {
            if ((this.onBeginGetHistoricalDataDelegate == null)) {
                this.onBeginGetHistoricalDataDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetHistoricalData);
            }
            if ((this.onEndGetHistoricalDataDelegate == null)) {
                this.onEndGetHistoricalDataDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetHistoricalData);
            }
            if ((this.onGetHistoricalDataCompletedDelegate == null)) {
                this.onGetHistoricalDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHistoricalDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetHistoricalDataDelegate, new object[] {
                        strClientID,
                        bMultiPens}, this.onEndGetHistoricalDataDelegate, this.onGetHistoricalDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetRealTimeData(GetRealTimeDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRealTimeData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetRealTimeData(string strDisName, string strDispID, string strPara, System.AsyncCallback callback, object asyncState) {
            GetRealTimeDataRequest inValue = new GetRealTimeDataRequest();
            inValue.Body = new GetRealTimeDataRequestBody();
            inValue.Body.strDisName = strDisName;
            inValue.Body.strDispID = strDispID;
            inValue.Body.strPara = strPara;
            return ((HistorianWebServiceSoap)(this)).BeginGetRealTimeData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRealTimeDataResponse HistorianWebServiceSoap.EndGetRealTimeData(System.IAsyncResult result) {
            return base.Channel.EndGetRealTimeData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetRealTimeData(System.IAsyncResult result, out string strOutputData) {
            GetRealTimeDataResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetRealTimeData(result);
            strOutputData = retVal.Body.strOutputData;
            return retVal.Body.GetRealTimeDataResult;
        }
        
        private System.IAsyncResult OnBeginGetRealTimeData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strDisName = ((string)(inValues[0]));
            string strDispID = ((string)(inValues[1]));
            string strPara = ((string)(inValues[2]));
            return this.BeginGetRealTimeData(strDisName, strDispID, strPara, callback, asyncState);
        }
        
        private object[] OnEndGetRealTimeData(System.IAsyncResult result) {
            string strOutputData = base.GetDefaultValueForInitialization<string>();
            HistorianServiceResultCode retVal = this.EndGetRealTimeData(result, out strOutputData);
            return new object[] {
                    strOutputData,
                    retVal};
        }
        
        private void OnGetRealTimeDataCompleted(object state) {
            if ((this.GetRealTimeDataCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRealTimeDataCompleted(this, new GetRealTimeDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetRealTimeData.
        /// </summary>
        public void GetRealTimeDataAsync(string strDisName, string strDispID, string strPara) {
            this.GetRealTimeDataAsync(strDisName, strDispID, strPara, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetRealTimeData.
        /// </summary>
        public void GetRealTimeDataAsync(string strDisName, string strDispID, string strPara, object userState) {
            if ((this.onBeginGetRealTimeDataDelegate == null)) {
                this.onBeginGetRealTimeDataDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetRealTimeData);
            }
            if ((this.onEndGetRealTimeDataDelegate == null)) {
                this.onEndGetRealTimeDataDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetRealTimeData);
            }
            if ((this.onGetRealTimeDataCompletedDelegate == null)) {
                this.onGetRealTimeDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRealTimeDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetRealTimeDataDelegate, new object[] {
                        strDisName,
                        strDispID,
                        strPara}, this.onEndGetRealTimeDataDelegate, this.onGetRealTimeDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetRunningViewApplication(GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunningViewApplication(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetRunningViewApplication(System.AsyncCallback callback, object asyncState) {
            GetRunningViewApplicationRequest inValue = new GetRunningViewApplicationRequest();
            inValue.Body = new GetRunningViewApplicationRequestBody();
            return ((HistorianWebServiceSoap)(this)).BeginGetRunningViewApplication(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRunningViewApplicationResponse HistorianWebServiceSoap.EndGetRunningViewApplication(System.IAsyncResult result) {
            return base.Channel.EndGetRunningViewApplication(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetRunningViewApplication(System.IAsyncResult result, out string strRNAApplicationURL) {
            GetRunningViewApplicationResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetRunningViewApplication(result);
            strRNAApplicationURL = retVal.Body.strRNAApplicationURL;
            return retVal.Body.GetRunningViewApplicationResult;
        }
        
        private System.IAsyncResult OnBeginGetRunningViewApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetRunningViewApplication(callback, asyncState);
        }
        
        private object[] OnEndGetRunningViewApplication(System.IAsyncResult result) {
            string strRNAApplicationURL = base.GetDefaultValueForInitialization<string>();
            HistorianServiceResultCode retVal = this.EndGetRunningViewApplication(result, out strRNAApplicationURL);
            return new object[] {
                    strRNAApplicationURL,
                    retVal};
        }
        
        private void OnGetRunningViewApplicationCompleted(object state) {
            if ((this.GetRunningViewApplicationCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunningViewApplicationCompleted(this, new GetRunningViewApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetRunningViewApplication.
        /// </summary>
        public void GetRunningViewApplicationAsync() {
            this.GetRunningViewApplicationAsync(null);
        }
        
        /// <summary>
        /// Asynchronously executes GetRunningViewApplication.
        /// </summary>
        public void GetRunningViewApplicationAsync(object userState) {
            if ((this.onBeginGetRunningViewApplicationDelegate == null)) {
                this.onBeginGetRunningViewApplicationDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetRunningViewApplication);
            }
            if ((this.onEndGetRunningViewApplicationDelegate == null)) {
                this.onEndGetRunningViewApplicationDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetRunningViewApplication);
            }
            if ((this.onGetRunningViewApplicationCompletedDelegate == null)) {
                this.onGetRunningViewApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunningViewApplicationCompleted);
            }
            base.InvokeAsync(this.onBeginGetRunningViewApplicationDelegate, null, this.onEndGetRunningViewApplicationDelegate, this.onGetRunningViewApplicationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HistorianWebServiceSoap.BeginGetViewApplicationStatus(GetViewApplicationStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetViewApplicationStatus(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult BeginGetViewApplicationStatus(string strRNAApplicationURL, System.AsyncCallback callback, object asyncState) {
            GetViewApplicationStatusRequest inValue = new GetViewApplicationStatusRequest();
            inValue.Body = new GetViewApplicationStatusRequestBody();
            inValue.Body.strRNAApplicationURL = strRNAApplicationURL;
            return ((HistorianWebServiceSoap)(this)).BeginGetViewApplicationStatus(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetViewApplicationStatusResponse HistorianWebServiceSoap.EndGetViewApplicationStatus(System.IAsyncResult result) {
            return base.Channel.EndGetViewApplicationStatus(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HistorianServiceResultCode EndGetViewApplicationStatus(System.IAsyncResult result) {
            GetViewApplicationStatusResponse retVal = ((HistorianWebServiceSoap)(this)).EndGetViewApplicationStatus(result);
            return retVal.Body.GetViewApplicationStatusResult;
        }
        
        private System.IAsyncResult OnBeginGetViewApplicationStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strRNAApplicationURL = ((string)(inValues[0]));
            return this.BeginGetViewApplicationStatus(strRNAApplicationURL, callback, asyncState);
        }
        
        private object[] OnEndGetViewApplicationStatus(System.IAsyncResult result) {
            HistorianServiceResultCode retVal = this.EndGetViewApplicationStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetViewApplicationStatusCompleted(object state) {
            if ((this.GetViewApplicationStatusCompleted != null)) {
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetViewApplicationStatusCompleted(this, new GetViewApplicationStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously executes GetViewApplicationStatus.
        /// </summary>
        public void GetViewApplicationStatusAsync(string strRNAApplicationURL) {
            this.GetViewApplicationStatusAsync(strRNAApplicationURL, null);
        }
        
        /// <summary>
        /// Asynchronously executes GetViewApplicationStatus.
        /// </summary>
        public void GetViewApplicationStatusAsync(string strRNAApplicationURL, object userState) {
            if ((this.onBeginGetViewApplicationStatusDelegate == null)) {
                this.onBeginGetViewApplicationStatusDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetViewApplicationStatus);
            }
            if ((this.onEndGetViewApplicationStatusDelegate == null)) {
                this.onEndGetViewApplicationStatusDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndGetViewApplicationStatus);
            }
            if ((this.onGetViewApplicationStatusCompletedDelegate == null)) {
                this.onGetViewApplicationStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetViewApplicationStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetViewApplicationStatusDelegate, new object[] {
                        strRNAApplicationURL}, this.onEndGetViewApplicationStatusDelegate, this.onGetViewApplicationStatusCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously opens the HistorianWebServiceSoapClient instance. This method does
        /// not block the calling thread.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Asynchronously opens the HistorianWebServiceSoapClient instance. This method does
        /// not block the calling thread.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HistorianWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Asynchronously closes the HistorianWebServiceSoapClient instance. This method does
        /// not block the calling thread.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Asynchronously closes the HistorianWebServiceSoapClient instance. This method does
        /// not block the calling thread.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<HistorianWebServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override HistorianWebServiceSoap CreateChannel() {
            return new HistorianWebServiceSoapClientChannel(this);
        }
        
        private class HistorianWebServiceSoapClientChannel : ChannelBase<HistorianWebServiceSoap>, HistorianWebServiceSoap {
            
            public HistorianWebServiceSoapClientChannel(System.ServiceModel.ClientBase<HistorianWebServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginTestHistorianWebService(TestHistorianWebServiceRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("TestHistorianWebService", _args, callback, asyncState);
                return _result;
            }
            
            public TestHistorianWebServiceResponse EndTestHistorianWebService(System.IAsyncResult result) {
                object[] _args = new object[0];
                TestHistorianWebServiceResponse _result = ((TestHistorianWebServiceResponse)(base.EndInvoke("TestHistorianWebService", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUnInitializeRequest(UnInitializeRequestRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("UnInitializeRequest", _args, callback, asyncState);
                return _result;
            }
            
            public UnInitializeRequestResponse EndUnInitializeRequest(System.IAsyncResult result) {
                object[] _args = new object[0];
                UnInitializeRequestResponse _result = ((UnInitializeRequestResponse)(base.EndInvoke("UnInitializeRequest", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetModels(GetModelsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetModels", _args, callback, asyncState);
                return _result;
            }
            
            public GetModelsResponse EndGetModels(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetModelsResponse _result = ((GetModelsResponse)(base.EndInvoke("GetModels", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTagsInModel(GetTagsInModelRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetTagsInModel", _args, callback, asyncState);
                return _result;
            }
            
            public GetTagsInModelResponse EndGetTagsInModel(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetTagsInModelResponse _result = ((GetTagsInModelResponse)(base.EndInvoke("GetTagsInModel", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTotalHistoricalTimeSpan(GetTotalHistoricalTimeSpanRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetTotalHistoricalTimeSpan", _args, callback, asyncState);
                return _result;
            }
            
            public GetTotalHistoricalTimeSpanResponse EndGetTotalHistoricalTimeSpan(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetTotalHistoricalTimeSpanResponse _result = ((GetTotalHistoricalTimeSpanResponse)(base.EndInvoke("GetTotalHistoricalTimeSpan", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginHistoricalRequest(HistoricalRequestRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("HistoricalRequest", _args, callback, asyncState);
                return _result;
            }
            
            public HistoricalRequestResponse EndHistoricalRequest(System.IAsyncResult result) {
                object[] _args = new object[0];
                HistoricalRequestResponse _result = ((HistoricalRequestResponse)(base.EndInvoke("HistoricalRequest", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetHistoricalData(GetHistoricalDataRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetHistoricalData", _args, callback, asyncState);
                return _result;
            }
            
            public GetHistoricalDataResponse EndGetHistoricalData(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetHistoricalDataResponse _result = ((GetHistoricalDataResponse)(base.EndInvoke("GetHistoricalData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetRealTimeData(GetRealTimeDataRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetRealTimeData", _args, callback, asyncState);
                return _result;
            }
            
            public GetRealTimeDataResponse EndGetRealTimeData(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetRealTimeDataResponse _result = ((GetRealTimeDataResponse)(base.EndInvoke("GetRealTimeData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetRunningViewApplication(GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetRunningViewApplication", _args, callback, asyncState);
                return _result;
            }
            
            public GetRunningViewApplicationResponse EndGetRunningViewApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetRunningViewApplicationResponse _result = ((GetRunningViewApplicationResponse)(base.EndInvoke("GetRunningViewApplication", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetViewApplicationStatus(GetViewApplicationStatusRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetViewApplicationStatus", _args, callback, asyncState);
                return _result;
            }
            
            public GetViewApplicationStatusResponse EndGetViewApplicationStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetViewApplicationStatusResponse _result = ((GetViewApplicationStatusResponse)(base.EndInvoke("GetViewApplicationStatus", _args, result)));
                return _result;
            }
        }
    }
}
