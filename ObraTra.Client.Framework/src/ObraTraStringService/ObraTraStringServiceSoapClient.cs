namespace ObraTra.Client.Framework.ObraTraStringService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ObraTraStringServiceSoapClient : System.ServiceModel.ClientBase<ObraTraStringServiceSoap>, ObraTraStringServiceSoap {
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginEMV_SubscribeImmediateDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndEMV_SubscribeImmediateDelegate;
        
        private System.Threading.SendOrPostCallback onEMV_SubscribeImmediateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginEMV_SubscribeDeferredDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndEMV_SubscribeDeferredDelegate;
        
        private System.Threading.SendOrPostCallback onEMV_SubscribeDeferredCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginEMV_ParseParameterDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndEMV_ParseParameterDelegate;
        
        private System.Threading.SendOrPostCallback onEMV_ParseParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginEMV_UpdateDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndEMV_UpdateDelegate;
        
        private System.Threading.SendOrPostCallback onEMV_UpdateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginGetLocalMessageDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndGetLocalMessageDelegate;
        
        private System.Threading.SendOrPostCallback onGetLocalMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginExecuteDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndExecuteDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginDataBrowseDirectoryUrlDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndDataBrowseDirectoryUrlDelegate;
        
        private System.Threading.SendOrPostCallback onDataBrowseDirectoryUrlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ObraTraStringServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookie" +
                            "ContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<EMV_SubscribeImmediateCompletedEventArgs> EMV_SubscribeImmediateCompleted;
        
        public event System.EventHandler<EMV_SubscribeDeferredCompletedEventArgs> EMV_SubscribeDeferredCompleted;
        
        public event System.EventHandler<EMV_ParseParameterCompletedEventArgs> EMV_ParseParameterCompleted;
        
        public event System.EventHandler<EMV_UpdateCompletedEventArgs> EMV_UpdateCompleted;
        
        public event System.EventHandler<GetLocalMessageCompletedEventArgs> GetLocalMessageCompleted;
        
        public event System.EventHandler<ExecuteCompletedEventArgs> ExecuteCompleted;
        
        public event System.EventHandler<DataBrowseDirectoryUrlCompletedEventArgs> DataBrowseDirectoryUrlCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginEMV_SubscribeImmediate(EMV_SubscribeImmediateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEMV_SubscribeImmediate(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEMV_SubscribeImmediate(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.AsyncCallback callback, object asyncState) {
            EMV_SubscribeImmediateRequest inValue = new EMV_SubscribeImmediateRequest();
            inValue.Body = new EMV_SubscribeImmediateRequestBody();
            inValue.Body.strClientCultureName = strClientCultureName;
            inValue.Body.nLocaleID = nLocaleID;
            inValue.Body.strDisplayPath = strDisplayPath;
            inValue.Body.strParameters = strParameters;
            return ((ObraTraStringServiceSoap)(this)).BeginEMV_SubscribeImmediate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EMV_SubscribeImmediateResponse ObraTraStringServiceSoap.EndEMV_SubscribeImmediate(System.IAsyncResult result) {
            return base.Channel.EndEMV_SubscribeImmediate(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndEMV_SubscribeImmediate(System.IAsyncResult result) {
            EMV_SubscribeImmediateResponse retVal = ((ObraTraStringServiceSoap)(this)).EndEMV_SubscribeImmediate(result);
            return retVal.Body.EMV_SubscribeImmediateResult;
        }
        
        private System.IAsyncResult OnBeginEMV_SubscribeImmediate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientCultureName = ((string)(inValues[0]));
            long nLocaleID = ((long)(inValues[1]));
            string strDisplayPath = ((string)(inValues[2]));
            string strParameters = ((string)(inValues[3]));
            return this.BeginEMV_SubscribeImmediate(strClientCultureName, nLocaleID, strDisplayPath, strParameters, callback, asyncState);
        }
        
        private object[] OnEndEMV_SubscribeImmediate(System.IAsyncResult result) {
            SSSC retVal = this.EndEMV_SubscribeImmediate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEMV_SubscribeImmediateCompleted(object state) {
            if ((this.EMV_SubscribeImmediateCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EMV_SubscribeImmediateCompleted(this, new EMV_SubscribeImmediateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EMV_SubscribeImmediateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters) {
            this.EMV_SubscribeImmediateAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, null);
        }
        
        public void EMV_SubscribeImmediateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, object userState) {
            if ((this.onBeginEMV_SubscribeImmediateDelegate == null)) {
                this.onBeginEMV_SubscribeImmediateDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginEMV_SubscribeImmediate);
            }
            if ((this.onEndEMV_SubscribeImmediateDelegate == null)) {
                this.onEndEMV_SubscribeImmediateDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndEMV_SubscribeImmediate);
            }
            if ((this.onEMV_SubscribeImmediateCompletedDelegate == null)) {
                this.onEMV_SubscribeImmediateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEMV_SubscribeImmediateCompleted);
            }
            base.InvokeAsync(this.onBeginEMV_SubscribeImmediateDelegate, new object[] {
                        strClientCultureName,
                        nLocaleID,
                        strDisplayPath,
                        strParameters}, this.onEndEMV_SubscribeImmediateDelegate, this.onEMV_SubscribeImmediateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginEMV_SubscribeDeferred(EMV_SubscribeDeferredRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEMV_SubscribeDeferred(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEMV_SubscribeDeferred(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs, System.AsyncCallback callback, object asyncState) {
            EMV_SubscribeDeferredRequest inValue = new EMV_SubscribeDeferredRequest();
            inValue.Body = new EMV_SubscribeDeferredRequestBody();
            inValue.Body.strClientCultureName = strClientCultureName;
            inValue.Body.nLocaleID = nLocaleID;
            inValue.Body.strDisplayPath = strDisplayPath;
            inValue.Body.strParameters = strParameters;
            inValue.Body.displayStringIDs = displayStringIDs;
            return ((ObraTraStringServiceSoap)(this)).BeginEMV_SubscribeDeferred(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EMV_SubscribeDeferredResponse ObraTraStringServiceSoap.EndEMV_SubscribeDeferred(System.IAsyncResult result) {
            return base.Channel.EndEMV_SubscribeDeferred(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndEMV_SubscribeDeferred(System.IAsyncResult result, out System.Collections.ObjectModel.ObservableCollection<SC> statusCodes) {
            EMV_SubscribeDeferredResponse retVal = ((ObraTraStringServiceSoap)(this)).EndEMV_SubscribeDeferred(result);
            statusCodes = retVal.Body.statusCodes;
            return retVal.Body.EMV_SubscribeDeferredResult;
        }
        
        private System.IAsyncResult OnBeginEMV_SubscribeDeferred(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientCultureName = ((string)(inValues[0]));
            long nLocaleID = ((long)(inValues[1]));
            string strDisplayPath = ((string)(inValues[2]));
            string strParameters = ((string)(inValues[3]));
            System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs = ((System.Collections.ObjectModel.ObservableCollection<SID>)(inValues[4]));
            return this.BeginEMV_SubscribeDeferred(strClientCultureName, nLocaleID, strDisplayPath, strParameters, displayStringIDs, callback, asyncState);
        }
        
        private object[] OnEndEMV_SubscribeDeferred(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SC> statusCodes = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<SC>>();
            SSSC retVal = this.EndEMV_SubscribeDeferred(result, out statusCodes);
            return new object[] {
                    statusCodes,
                    retVal};
        }
        
        private void OnEMV_SubscribeDeferredCompleted(object state) {
            if ((this.EMV_SubscribeDeferredCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EMV_SubscribeDeferredCompleted(this, new EMV_SubscribeDeferredCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EMV_SubscribeDeferredAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs) {
            this.EMV_SubscribeDeferredAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, displayStringIDs, null);
        }
        
        public void EMV_SubscribeDeferredAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.Collections.ObjectModel.ObservableCollection<SID> displayStringIDs, object userState) {
            if ((this.onBeginEMV_SubscribeDeferredDelegate == null)) {
                this.onBeginEMV_SubscribeDeferredDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginEMV_SubscribeDeferred);
            }
            if ((this.onEndEMV_SubscribeDeferredDelegate == null)) {
                this.onEndEMV_SubscribeDeferredDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndEMV_SubscribeDeferred);
            }
            if ((this.onEMV_SubscribeDeferredCompletedDelegate == null)) {
                this.onEMV_SubscribeDeferredCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEMV_SubscribeDeferredCompleted);
            }
            base.InvokeAsync(this.onBeginEMV_SubscribeDeferredDelegate, new object[] {
                        strClientCultureName,
                        nLocaleID,
                        strDisplayPath,
                        strParameters,
                        displayStringIDs}, this.onEndEMV_SubscribeDeferredDelegate, this.onEMV_SubscribeDeferredCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginEMV_ParseParameter(EMV_ParseParameterRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEMV_ParseParameter(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEMV_ParseParameter(long nLocaleID, string strDisplayPath, string strParameters, System.AsyncCallback callback, object asyncState) {
            EMV_ParseParameterRequest inValue = new EMV_ParseParameterRequest();
            inValue.Body = new EMV_ParseParameterRequestBody();
            inValue.Body.nLocaleID = nLocaleID;
            inValue.Body.strDisplayPath = strDisplayPath;
            inValue.Body.strParameters = strParameters;
            return ((ObraTraStringServiceSoap)(this)).BeginEMV_ParseParameter(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EMV_ParseParameterResponse ObraTraStringServiceSoap.EndEMV_ParseParameter(System.IAsyncResult result) {
            return base.Channel.EndEMV_ParseParameter(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndEMV_ParseParameter(System.IAsyncResult result, out ArrayOfInt nIndexs, out ArrayOfString strTagNames) {
            EMV_ParseParameterResponse retVal = ((ObraTraStringServiceSoap)(this)).EndEMV_ParseParameter(result);
            nIndexs = retVal.Body.nIndexs;
            strTagNames = retVal.Body.strTagNames;
            return retVal.Body.EMV_ParseParameterResult;
        }
        
        private System.IAsyncResult OnBeginEMV_ParseParameter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            long nLocaleID = ((long)(inValues[0]));
            string strDisplayPath = ((string)(inValues[1]));
            string strParameters = ((string)(inValues[2]));
            return this.BeginEMV_ParseParameter(nLocaleID, strDisplayPath, strParameters, callback, asyncState);
        }
        
        private object[] OnEndEMV_ParseParameter(System.IAsyncResult result) {
            ArrayOfInt nIndexs = this.GetDefaultValueForInitialization<ArrayOfInt>();
            ArrayOfString strTagNames = this.GetDefaultValueForInitialization<ArrayOfString>();
            SSSC retVal = this.EndEMV_ParseParameter(result, out nIndexs, out strTagNames);
            return new object[] {
                    nIndexs,
                    strTagNames,
                    retVal};
        }
        
        private void OnEMV_ParseParameterCompleted(object state) {
            if ((this.EMV_ParseParameterCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EMV_ParseParameterCompleted(this, new EMV_ParseParameterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EMV_ParseParameterAsync(long nLocaleID, string strDisplayPath, string strParameters) {
            this.EMV_ParseParameterAsync(nLocaleID, strDisplayPath, strParameters, null);
        }
        
        public void EMV_ParseParameterAsync(long nLocaleID, string strDisplayPath, string strParameters, object userState) {
            if ((this.onBeginEMV_ParseParameterDelegate == null)) {
                this.onBeginEMV_ParseParameterDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginEMV_ParseParameter);
            }
            if ((this.onEndEMV_ParseParameterDelegate == null)) {
                this.onEndEMV_ParseParameterDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndEMV_ParseParameter);
            }
            if ((this.onEMV_ParseParameterCompletedDelegate == null)) {
                this.onEMV_ParseParameterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEMV_ParseParameterCompleted);
            }
            base.InvokeAsync(this.onBeginEMV_ParseParameterDelegate, new object[] {
                        nLocaleID,
                        strDisplayPath,
                        strParameters}, this.onEndEMV_ParseParameterDelegate, this.onEMV_ParseParameterCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginEMV_Update(EMV_UpdateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEMV_Update(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEMV_Update(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.DateTime currentClientDateTime, System.AsyncCallback callback, object asyncState) {
            EMV_UpdateRequest inValue = new EMV_UpdateRequest();
            inValue.Body = new EMV_UpdateRequestBody();
            inValue.Body.strClientCultureName = strClientCultureName;
            inValue.Body.nLocaleID = nLocaleID;
            inValue.Body.strDisplayPath = strDisplayPath;
            inValue.Body.strParameters = strParameters;
            inValue.Body.currentClientDateTime = currentClientDateTime;
            return ((ObraTraStringServiceSoap)(this)).BeginEMV_Update(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EMV_UpdateResponse ObraTraStringServiceSoap.EndEMV_Update(System.IAsyncResult result) {
            return base.Channel.EndEMV_Update(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndEMV_Update(System.IAsyncResult result, out System.Collections.ObjectModel.ObservableCollection<SIDR> values) {
            EMV_UpdateResponse retVal = ((ObraTraStringServiceSoap)(this)).EndEMV_Update(result);
            values = retVal.Body.values;
            return retVal.Body.EMV_UpdateResult;
        }
        
        private System.IAsyncResult OnBeginEMV_Update(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientCultureName = ((string)(inValues[0]));
            long nLocaleID = ((long)(inValues[1]));
            string strDisplayPath = ((string)(inValues[2]));
            string strParameters = ((string)(inValues[3]));
            System.DateTime currentClientDateTime = ((System.DateTime)(inValues[4]));
            return this.BeginEMV_Update(strClientCultureName, nLocaleID, strDisplayPath, strParameters, currentClientDateTime, callback, asyncState);
        }
        
        private object[] OnEndEMV_Update(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SIDR> values = this.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<SIDR>>();
            SSSC retVal = this.EndEMV_Update(result, out values);
            return new object[] {
                    values,
                    retVal};
        }
        
        private void OnEMV_UpdateCompleted(object state) {
            if ((this.EMV_UpdateCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EMV_UpdateCompleted(this, new EMV_UpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EMV_UpdateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.DateTime currentClientDateTime) {
            this.EMV_UpdateAsync(strClientCultureName, nLocaleID, strDisplayPath, strParameters, currentClientDateTime, null);
        }
        
        public void EMV_UpdateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.DateTime currentClientDateTime, object userState) {
            if ((this.onBeginEMV_UpdateDelegate == null)) {
                this.onBeginEMV_UpdateDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginEMV_Update);
            }
            if ((this.onEndEMV_UpdateDelegate == null)) {
                this.onEndEMV_UpdateDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndEMV_Update);
            }
            if ((this.onEMV_UpdateCompletedDelegate == null)) {
                this.onEMV_UpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEMV_UpdateCompleted);
            }
            base.InvokeAsync(this.onBeginEMV_UpdateDelegate, new object[] {
                        strClientCultureName,
                        nLocaleID,
                        strDisplayPath,
                        strParameters,
                        currentClientDateTime}, this.onEndEMV_UpdateDelegate, this.onEMV_UpdateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginGetLocalMessage(GetLocalMessageRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocalMessage(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetLocalMessage(string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger, System.AsyncCallback callback, object asyncState) {
            GetLocalMessageRequest inValue = new GetLocalMessageRequest();
            inValue.Body = new GetLocalMessageRequestBody();
            inValue.Body.strClientCultureName = strClientCultureName;
            inValue.Body.nLocaleID = nLocaleID;
            inValue.Body.strDisplayPath = strDisplayPath;
            inValue.Body.strDisplayID = strDisplayID;
            inValue.Body.strObjectName = strObjectName;
            inValue.Body.strLocalMessagesFileRelativePath = strLocalMessagesFileRelativePath;
            inValue.Body.nTrigger = nTrigger;
            return ((ObraTraStringServiceSoap)(this)).BeginGetLocalMessage(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLocalMessageResponse ObraTraStringServiceSoap.EndGetLocalMessage(System.IAsyncResult result) {
            return base.Channel.EndGetLocalMessage(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndGetLocalMessage(System.IAsyncResult result, out string strLocalMessage, out int nTriggerReturned) {
            GetLocalMessageResponse retVal = ((ObraTraStringServiceSoap)(this)).EndGetLocalMessage(result);
            strLocalMessage = retVal.Body.strLocalMessage;
            nTriggerReturned = retVal.Body.nTriggerReturned;
            return retVal.Body.GetLocalMessageResult;
        }
        
        private System.IAsyncResult OnBeginGetLocalMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strClientCultureName = ((string)(inValues[0]));
            long nLocaleID = ((long)(inValues[1]));
            string strDisplayPath = ((string)(inValues[2]));
            string strDisplayID = ((string)(inValues[3]));
            string strObjectName = ((string)(inValues[4]));
            string strLocalMessagesFileRelativePath = ((string)(inValues[5]));
            int nTrigger = ((int)(inValues[6]));
            return this.BeginGetLocalMessage(strClientCultureName, nLocaleID, strDisplayPath, strDisplayID, strObjectName, strLocalMessagesFileRelativePath, nTrigger, callback, asyncState);
        }
        
        private object[] OnEndGetLocalMessage(System.IAsyncResult result) {
            string strLocalMessage = this.GetDefaultValueForInitialization<string>();
            int nTriggerReturned = this.GetDefaultValueForInitialization<int>();
            SSSC retVal = this.EndGetLocalMessage(result, out strLocalMessage, out nTriggerReturned);
            return new object[] {
                    strLocalMessage,
                    nTriggerReturned,
                    retVal};
        }
        
        private void OnGetLocalMessageCompleted(object state) {
            if ((this.GetLocalMessageCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLocalMessageCompleted(this, new GetLocalMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLocalMessageAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger) {
            this.GetLocalMessageAsync(strClientCultureName, nLocaleID, strDisplayPath, strDisplayID, strObjectName, strLocalMessagesFileRelativePath, nTrigger, null);
        }
        
        public void GetLocalMessageAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger, object userState) {
            if ((this.onBeginGetLocalMessageDelegate == null)) {
                this.onBeginGetLocalMessageDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginGetLocalMessage);
            }
            if ((this.onEndGetLocalMessageDelegate == null)) {
                this.onEndGetLocalMessageDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndGetLocalMessage);
            }
            if ((this.onGetLocalMessageCompletedDelegate == null)) {
                this.onGetLocalMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocalMessageCompleted);
            }
            base.InvokeAsync(this.onBeginGetLocalMessageDelegate, new object[] {
                        strClientCultureName,
                        nLocaleID,
                        strDisplayPath,
                        strDisplayID,
                        strObjectName,
                        strLocalMessagesFileRelativePath,
                        nTrigger}, this.onEndGetLocalMessageDelegate, this.onGetLocalMessageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginExecute(ExecuteRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecute(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginExecute(string strCommand, string strBaseAreaPath, System.AsyncCallback callback, object asyncState) {
            ExecuteRequest inValue = new ExecuteRequest();
            inValue.Body = new ExecuteRequestBody();
            inValue.Body.strCommand = strCommand;
            inValue.Body.strBaseAreaPath = strBaseAreaPath;
            return ((ObraTraStringServiceSoap)(this)).BeginExecute(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExecuteResponse ObraTraStringServiceSoap.EndExecute(System.IAsyncResult result) {
            return base.Channel.EndExecute(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private SSSC EndExecute(System.IAsyncResult result) {
            ExecuteResponse retVal = ((ObraTraStringServiceSoap)(this)).EndExecute(result);
            return retVal.Body.ExecuteResult;
        }
        
        private System.IAsyncResult OnBeginExecute(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strCommand = ((string)(inValues[0]));
            string strBaseAreaPath = ((string)(inValues[1]));
            return this.BeginExecute(strCommand, strBaseAreaPath, callback, asyncState);
        }
        
        private object[] OnEndExecute(System.IAsyncResult result) {
            SSSC retVal = this.EndExecute(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteCompleted(object state) {
            if ((this.ExecuteCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteCompleted(this, new ExecuteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteAsync(string strCommand, string strBaseAreaPath) {
            this.ExecuteAsync(strCommand, strBaseAreaPath, null);
        }
        
        public void ExecuteAsync(string strCommand, string strBaseAreaPath, object userState) {
            if ((this.onBeginExecuteDelegate == null)) {
                this.onBeginExecuteDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginExecute);
            }
            if ((this.onEndExecuteDelegate == null)) {
                this.onEndExecuteDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndExecute);
            }
            if ((this.onExecuteCompletedDelegate == null)) {
                this.onExecuteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteDelegate, new object[] {
                        strCommand,
                        strBaseAreaPath}, this.onEndExecuteDelegate, this.onExecuteCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraStringServiceSoap.BeginDataBrowseDirectoryUrl(DataBrowseDirectoryUrlRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDataBrowseDirectoryUrl(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginDataBrowseDirectoryUrl(string strRNAApplicationURL, System.AsyncCallback callback, object asyncState) {
            DataBrowseDirectoryUrlRequest inValue = new DataBrowseDirectoryUrlRequest();
            inValue.Body = new DataBrowseDirectoryUrlRequestBody();
            inValue.Body.strRNAApplicationURL = strRNAApplicationURL;
            return ((ObraTraStringServiceSoap)(this)).BeginDataBrowseDirectoryUrl(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DataBrowseDirectoryUrlResponse ObraTraStringServiceSoap.EndDataBrowseDirectoryUrl(System.IAsyncResult result) {
            return base.Channel.EndDataBrowseDirectoryUrl(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndDataBrowseDirectoryUrl(System.IAsyncResult result) {
            DataBrowseDirectoryUrlResponse retVal = ((ObraTraStringServiceSoap)(this)).EndDataBrowseDirectoryUrl(result);
            return retVal.Body.DataBrowseDirectoryUrlResult;
        }
        
        private System.IAsyncResult OnBeginDataBrowseDirectoryUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strRNAApplicationURL = ((string)(inValues[0]));
            return this.BeginDataBrowseDirectoryUrl(strRNAApplicationURL, callback, asyncState);
        }
        
        private object[] OnEndDataBrowseDirectoryUrl(System.IAsyncResult result) {
            string retVal = this.EndDataBrowseDirectoryUrl(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDataBrowseDirectoryUrlCompleted(object state) {
            if ((this.DataBrowseDirectoryUrlCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.DataBrowseDirectoryUrlCompleted(this, new DataBrowseDirectoryUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DataBrowseDirectoryUrlAsync(string strRNAApplicationURL) {
            this.DataBrowseDirectoryUrlAsync(strRNAApplicationURL, null);
        }
        
        public void DataBrowseDirectoryUrlAsync(string strRNAApplicationURL, object userState) {
            if ((this.onBeginDataBrowseDirectoryUrlDelegate == null)) {
                this.onBeginDataBrowseDirectoryUrlDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginDataBrowseDirectoryUrl);
            }
            if ((this.onEndDataBrowseDirectoryUrlDelegate == null)) {
                this.onEndDataBrowseDirectoryUrlDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndDataBrowseDirectoryUrl);
            }
            if ((this.onDataBrowseDirectoryUrlCompletedDelegate == null)) {
                this.onDataBrowseDirectoryUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDataBrowseDirectoryUrlCompleted);
            }
            base.InvokeAsync(this.onBeginDataBrowseDirectoryUrlDelegate, new object[] {
                        strRNAApplicationURL}, this.onEndDataBrowseDirectoryUrlDelegate, this.onDataBrowseDirectoryUrlCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ObraTraStringServiceSoap CreateChannel() {
            return new ObraTraStringServiceSoapClientChannel(this);
        }
        
        private class ObraTraStringServiceSoapClientChannel : System.ServiceModel.ClientBase<ObraTraStringServiceSoap>.ChannelBase<ObraTraStringServiceSoap>, ObraTraStringServiceSoap {
            
            public ObraTraStringServiceSoapClientChannel(System.ServiceModel.ClientBase<ObraTraStringServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginEMV_SubscribeImmediate(EMV_SubscribeImmediateRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EMV_SubscribeImmediate", _args, callback, asyncState);
                return _result;
            }
            
            public EMV_SubscribeImmediateResponse EndEMV_SubscribeImmediate(System.IAsyncResult result) {
                object[] _args = new object[0];
                EMV_SubscribeImmediateResponse _result = ((EMV_SubscribeImmediateResponse)(base.EndInvoke("EMV_SubscribeImmediate", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEMV_SubscribeDeferred(EMV_SubscribeDeferredRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EMV_SubscribeDeferred", _args, callback, asyncState);
                return _result;
            }
            
            public EMV_SubscribeDeferredResponse EndEMV_SubscribeDeferred(System.IAsyncResult result) {
                object[] _args = new object[0];
                EMV_SubscribeDeferredResponse _result = ((EMV_SubscribeDeferredResponse)(base.EndInvoke("EMV_SubscribeDeferred", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEMV_ParseParameter(EMV_ParseParameterRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EMV_ParseParameter", _args, callback, asyncState);
                return _result;
            }
            
            public EMV_ParseParameterResponse EndEMV_ParseParameter(System.IAsyncResult result) {
                object[] _args = new object[0];
                EMV_ParseParameterResponse _result = ((EMV_ParseParameterResponse)(base.EndInvoke("EMV_ParseParameter", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEMV_Update(EMV_UpdateRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EMV_Update", _args, callback, asyncState);
                return _result;
            }
            
            public EMV_UpdateResponse EndEMV_Update(System.IAsyncResult result) {
                object[] _args = new object[0];
                EMV_UpdateResponse _result = ((EMV_UpdateResponse)(base.EndInvoke("EMV_Update", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLocalMessage(GetLocalMessageRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetLocalMessage", _args, callback, asyncState);
                return _result;
            }
            
            public GetLocalMessageResponse EndGetLocalMessage(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetLocalMessageResponse _result = ((GetLocalMessageResponse)(base.EndInvoke("GetLocalMessage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecute(ExecuteRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("Execute", _args, callback, asyncState);
                return _result;
            }
            
            public ExecuteResponse EndExecute(System.IAsyncResult result) {
                object[] _args = new object[0];
                ExecuteResponse _result = ((ExecuteResponse)(base.EndInvoke("Execute", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDataBrowseDirectoryUrl(DataBrowseDirectoryUrlRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("DataBrowseDirectoryUrl", _args, callback, asyncState);
                return _result;
            }
            
            public DataBrowseDirectoryUrlResponse EndDataBrowseDirectoryUrl(System.IAsyncResult result) {
                object[] _args = new object[0];
                DataBrowseDirectoryUrlResponse _result = ((DataBrowseDirectoryUrlResponse)(base.EndInvoke("DataBrowseDirectoryUrl", _args, result)));
                return _result;
            }
        }
    }
}
