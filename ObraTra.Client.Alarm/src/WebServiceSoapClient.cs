namespace ObraTra.Client.Alarm {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class WebServiceSoapClient : System.ServiceModel.ClientBase<WebServiceSoap>, WebServiceSoap {
        
        private BeginOperationDelegate onBeginGetUpdatesDelegate;
        
        private EndOperationDelegate onEndGetUpdatesDelegate;
        
        private System.Threading.SendOrPostCallback onGetUpdatesCompletedDelegate;
        
        public WebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetUpdatesCompletedEventArgs> GetUpdatesCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult WebServiceSoap.BeginGetUpdates(GetUpdatesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUpdates(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetUpdates(string clientId, string areaPath, System.AsyncCallback callback, object asyncState) {
            GetUpdatesRequest inValue = new GetUpdatesRequest();
            inValue.Body = new GetUpdatesRequestBody();
            inValue.Body.clientId = clientId;
            inValue.Body.areaPath = areaPath;
            return ((WebServiceSoap)(this)).BeginGetUpdates(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUpdatesResponse WebServiceSoap.EndGetUpdates(System.IAsyncResult result) {
            return base.Channel.EndGetUpdates(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private byte[] EndGetUpdates(System.IAsyncResult result) {
            GetUpdatesResponse retVal = ((WebServiceSoap)(this)).EndGetUpdates(result);
            return retVal.Body.GetUpdatesResult;
        }
        
        private System.IAsyncResult OnBeginGetUpdates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string clientId = ((string)(inValues[0]));
            string areaPath = ((string)(inValues[1]));
            return this.BeginGetUpdates(clientId, areaPath, callback, asyncState);
        }
        
        private object[] OnEndGetUpdates(System.IAsyncResult result) {
            byte[] retVal = this.EndGetUpdates(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUpdatesCompleted(object state) {
            if ((this.GetUpdatesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUpdatesCompleted(this, new GetUpdatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUpdatesAsync(string clientId, string areaPath) {
            this.GetUpdatesAsync(clientId, areaPath, null);
        }
        
        public void GetUpdatesAsync(string clientId, string areaPath, object userState) {
            if ((this.onBeginGetUpdatesDelegate == null)) {
                this.onBeginGetUpdatesDelegate = new BeginOperationDelegate(this.OnBeginGetUpdates);
            }
            if ((this.onEndGetUpdatesDelegate == null)) {
                this.onEndGetUpdatesDelegate = new EndOperationDelegate(this.OnEndGetUpdates);
            }
            if ((this.onGetUpdatesCompletedDelegate == null)) {
                this.onGetUpdatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUpdatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetUpdatesDelegate, new object[] {
                        clientId,
                        areaPath}, this.onEndGetUpdatesDelegate, this.onGetUpdatesCompletedDelegate, userState);
        }
    }
}
