/*
 * Wraps the administration SOAP service's session, ping, application-count, application-list and
 * display calls for callers that want event-based completion instead of Begin/End pairs. Each
 * public XAsync method creates its begin, end and completion delegates once, caches them in
 * fields, and passes its arguments as an object array to ClientBase.InvokeAsync. The begin
 * delegate unpacks that array, builds the request message and calls the explicit interface Begin
 * method, which forwards to the channel. When the call finishes, the end delegate unpacks the
 * response body into an object array. The completion callback then wraps that array in typed event
 * args and raises the matching Completed event. Because index positions carry the data, the
 * packing order in XAsync, the unpacking in OnBeginX and the result order in OnEndX must stay
 * aligned.
 */
#pragma warning disable 1591

namespace ObraTra.Client.Util.VPAdminWebService {
    
    
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {
        public event System.EventHandler<GetClientConnectionsCompletedEventArgs> GetClientConnectionsCompleted;

        /// <summary>
        /// OpenCompleted and CloseCompleted use the plain AsyncCompletedEventArgs, which exposes
        /// only Error, Cancelled and UserState and no Results array.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        /// <summary>
        /// The explicit interface implementation is reachable only through an interface-typed
        /// reference, which is why the private helpers cast this to the interface before calling
        /// it. It passes the whole request message straight to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginBeginSession(BeginSessionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBeginSession(request, callback, asyncState);
        }

        /// <summary>
        /// Turns the single argument into the message shape the contract expects. Body must be
        /// created before its field is assigned, otherwise the next line throws
        /// NullReferenceException.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginBeginSession(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            BeginSessionRequest inValue = new BeginSessionRequest();
            inValue.Body = new BeginSessionRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginBeginSession(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the whole response message. The private overload below, which has the same name
        /// but a different signature, extracts the individual values from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BeginSessionResponse ObraTraAdminWebServiceSoap.EndBeginSession(System.IAsyncResult result) {
            return base.Channel.EndBeginSession(result);
        }
        
        /// <summary>
        /// Copies the owner identifier out of the response body and returns the status code. This
        /// reads retVal.Body without a check, so a response with no body would throw here and
        /// surface as the Error of the completed event.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndBeginSession(System.IAsyncResult result, out ClientIdentifier sessionOwnersClientIdentifier) {
            BeginSessionResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndBeginSession(result);
            sessionOwnersClientIdentifier = retVal.Body.sessionOwnersClientIdentifier;
            return retVal.Body.BeginSessionResult;
        }
        
        /// <summary>
        /// The object array comes from BeginSessionAsync, where index 0 holds the client
        /// identifier. A value of another type at that slot throws InvalidCastException before any
        /// request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginBeginSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginBeginSession(clientIdentifier, callback, asyncState);
        }
        
        /// <summary>
        /// The result order is [owner identifier, status code]. The completed event args read
        /// Results by position, so reordering this array changes what their properties return.
        /// </summary>
        private object[] OnEndBeginSession(System.IAsyncResult result) {
            // GetDefaultValueForInitialization gives default(T), here null. The out argument in
            // the next call overwrites it.
            ClientIdentifier sessionOwnersClientIdentifier = base.GetDefaultValueForInitialization<ClientIdentifier>();
            ConfigServiceStatusCode retVal = this.EndBeginSession(result, out sessionOwnersClientIdentifier);
            return new object[] {
                    sessionOwnersClientIdentifier,
                    retVal};
        }
        
        /// <summary>
        /// The state passed in is the InvokeAsyncCompletedEventArgs that InvokeAsync builds. With
        /// no subscribers the results are dropped. If the end step threw, Error carries the
        /// exception and the typed args should not be read for results.
        /// </summary>
        private void OnBeginSessionCompleted(object state) {
            if ((this.BeginSessionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.BeginSessionCompleted(this, new BeginSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping BeginSession calls apart by
        /// UserState.
        /// </summary>
        public void BeginSessionAsync(ClientIdentifier clientIdentifier) {
            this.BeginSessionAsync(clientIdentifier, null);
        }
        
        /// <summary>
        /// Each delegate is created only on the first call and then reused by later calls on the
        /// same client instance. Trace: BeginSessionAsync(id, "a") packs [id] and
        /// OnBeginBeginSession builds a request with Body.clientIdentifier = id. On completion,
        /// OnEndBeginSession yields [owner, code] and OnBeginSessionCompleted raises
        /// BeginSessionCompleted with UserState "a".
        /// </summary>
        public void BeginSessionAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginBeginSessionDelegate == null)) {
                this.onBeginBeginSessionDelegate = new BeginOperationDelegate(this.OnBeginBeginSession);
            }
            if ((this.onEndBeginSessionDelegate == null)) {
                this.onEndBeginSessionDelegate = new EndOperationDelegate(this.OnEndBeginSession);
            }
            if ((this.onBeginSessionCompletedDelegate == null)) {
                this.onBeginSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBeginSessionCompleted);
            }
            // InvokeAsync runs the begin delegate, then the end delegate, then posts the
            // completion callback with the given userState attached to the results.
            base.InvokeAsync(this.onBeginBeginSessionDelegate, new object[] {
                        clientIdentifier}, this.onEndBeginSessionDelegate, this.onBeginSessionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the wrapped EndSession request to the channel. It follows the same pattern as
        /// the BeginSession pair above.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginEndSession(EndSessionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndSession(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginEndSession(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            EndSessionRequest inValue = new EndSessionRequest();
            inValue.Body = new EndSessionRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginEndSession(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EndSessionResponse ObraTraAdminWebServiceSoap.EndEndSession(System.IAsyncResult result) {
            return base.Channel.EndEndSession(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndEndSession(System.IAsyncResult result) {
            EndSessionResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndEndSession(result);
            return retVal.Body.EndSessionResult;
        }
        
        private System.IAsyncResult OnBeginEndSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginEndSession(clientIdentifier, callback, asyncState);
        }
        
        /// <summary>
        /// The result array has exactly one element, the status code, at index 0.
        /// </summary>
        private object[] OnEndEndSession(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndEndSession(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same completion handling as BeginSession. When nobody has subscribed to
        /// EndSessionCompleted, the result is discarded.
        /// </summary>
        private void OnEndSessionCompleted(object state) {
            if ((this.EndSessionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EndSessionCompleted(this, new EndSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndSessionAsync(ClientIdentifier clientIdentifier) {
            this.EndSessionAsync(clientIdentifier, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three EndSession delegates, then hands [clientIdentifier]
        /// and userState to InvokeAsync.
        /// </summary>
        public void EndSessionAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginEndSessionDelegate == null)) {
                this.onBeginEndSessionDelegate = new BeginOperationDelegate(this.OnBeginEndSession);
            }
            if ((this.onEndEndSessionDelegate == null)) {
                this.onEndEndSessionDelegate = new EndOperationDelegate(this.OnEndEndSession);
            }
            if ((this.onEndSessionCompletedDelegate == null)) {
                this.onEndSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndSessionCompleted);
            }
            base.InvokeAsync(this.onBeginEndSessionDelegate, new object[] {
                        clientIdentifier}, this.onEndEndSessionDelegate, this.onEndSessionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// TerminateSession has no request message and no arguments. Only the callback and the
        /// state pass through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginTerminateSession(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTerminateSession(callback, asyncState);
        }
        
        /// <summary>
        /// The channel's End method returns the status code directly, not a response wrapper, so no
        /// private unpacking overload is needed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConfigServiceStatusCode ObraTraAdminWebServiceSoap.EndTerminateSession(System.IAsyncResult result) {
            return base.Channel.EndTerminateSession(result);
        }
        
        /// <summary>
        /// The inValues array is ignored, because TerminateSessionAsync passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginTerminateSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((ObraTraAdminWebServiceSoap)(this)).BeginTerminateSession(callback, asyncState);
        }
        
        /// <summary>
        /// The single-element result array holds the status code returned by the interface End
        /// method.
        /// </summary>
        private object[] OnEndTerminateSession(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = ((ObraTraAdminWebServiceSoap)(this)).EndTerminateSession(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TerminateSessionCompleted only when it has handlers. Results, error, cancellation
        /// and user state are copied from the InvokeAsync state.
        /// </summary>
        private void OnTerminateSessionCompleted(object state) {
            if ((this.TerminateSessionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TerminateSessionCompleted(this, new TerminateSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TerminateSessionAsync() {
            this.TerminateSessionAsync(null);
        }
        
        /// <summary>
        /// Unlike the other operations, null is passed as the input array, since the begin step
        /// needs no values.
        /// </summary>
        public void TerminateSessionAsync(object userState) {
            if ((this.onBeginTerminateSessionDelegate == null)) {
                this.onBeginTerminateSessionDelegate = new BeginOperationDelegate(this.OnBeginTerminateSession);
            }
            if ((this.onEndTerminateSessionDelegate == null)) {
                this.onEndTerminateSessionDelegate = new EndOperationDelegate(this.OnEndTerminateSession);
            }
            if ((this.onTerminateSessionCompletedDelegate == null)) {
                this.onTerminateSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTerminateSessionCompleted);
            }
            base.InvokeAsync(this.onBeginTerminateSessionDelegate, null, this.onEndTerminateSessionDelegate, this.onTerminateSessionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginPing(PingRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPing(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginPing(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            PingRequest inValue = new PingRequest();
            inValue.Body = new PingRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginPing(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PingResponse ObraTraAdminWebServiceSoap.EndPing(System.IAsyncResult result) {
            return base.Channel.EndPing(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndPing(System.IAsyncResult result) {
            PingResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndPing(result);
            return retVal.Body.PingResult;
        }
        
        /// <summary>
        /// Index 0 matches the one-element array packed by PingAsync.
        /// </summary>
        private System.IAsyncResult OnBeginPing(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginPing(clientIdentifier, callback, asyncState);
        }
        
        private object[] OnEndPing(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndPing(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises PingCompleted with the single-element Results array [status code].
        /// </summary>
        private void OnPingCompleted(object state) {
            if ((this.PingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PingCompleted(this, new PingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PingAsync(ClientIdentifier clientIdentifier) {
            this.PingAsync(clientIdentifier, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as the session calls. Each PingAsync call starts an
        /// independent request through InvokeAsync.
        /// </summary>
        public void PingAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginPingDelegate == null)) {
                this.onBeginPingDelegate = new BeginOperationDelegate(this.OnBeginPing);
            }
            if ((this.onEndPingDelegate == null)) {
                this.onEndPingDelegate = new EndOperationDelegate(this.OnEndPing);
            }
            if ((this.onPingCompletedDelegate == null)) {
                this.onPingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPingCompleted);
            }
            base.InvokeAsync(this.onBeginPingDelegate, new object[] {
                        clientIdentifier}, this.onEndPingDelegate, this.onPingCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetNumberOfApplications(GetNumberOfApplicationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNumberOfApplications(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetNumberOfApplications(ClientIdentifier clientIdentifier, Scope scope, System.AsyncCallback callback, object asyncState) {
            GetNumberOfApplicationsRequest inValue = new GetNumberOfApplicationsRequest();
            inValue.Body = new GetNumberOfApplicationsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetNumberOfApplications(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNumberOfApplicationsResponse ObraTraAdminWebServiceSoap.EndGetNumberOfApplications(System.IAsyncResult result) {
            return base.Channel.EndGetNumberOfApplications(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetNumberOfApplications(System.IAsyncResult result, out int numberOfApps, out string errorMessage) {
            GetNumberOfApplicationsResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetNumberOfApplications(result);
            numberOfApps = retVal.Body.numberOfApps;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNumberOfApplicationsResult;
        }
        
        /// <summary>
        /// Index 0 is the identifier and index 1 is the scope, the same order
        /// GetNumberOfApplicationsAsync packs. Unboxing a wrong type at index 1 throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetNumberOfApplications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            return this.BeginGetNumberOfApplications(clientIdentifier, scope, callback, asyncState);
        }
        
        /// <summary>
        /// The result order is [numberOfApps, errorMessage, status]. For example, a reply with
        /// count 3 and no message gives Results = [3, null, status], with the status at index 2.
        /// </summary>
        private object[] OnEndGetNumberOfApplications(System.IAsyncResult result) {
            int numberOfApps = base.GetDefaultValueForInitialization<int>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetNumberOfApplications(result, out numberOfApps, out errorMessage);
            return new object[] {
                    numberOfApps,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Wraps the three-element result array in GetNumberOfApplicationsCompletedEventArgs for
        /// any subscribed handlers.
        /// </summary>
        private void OnGetNumberOfApplicationsCompleted(object state) {
            if ((this.GetNumberOfApplicationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetNumberOfApplicationsCompleted(this, new GetNumberOfApplicationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNumberOfApplicationsAsync(ClientIdentifier clientIdentifier, Scope scope) {
            this.GetNumberOfApplicationsAsync(clientIdentifier, scope, null);
        }
        
        /// <summary>
        /// Packs [clientIdentifier, scope] in the order OnBeginGetNumberOfApplications expects,
        /// then starts the call through InvokeAsync.
        /// </summary>
        public void GetNumberOfApplicationsAsync(ClientIdentifier clientIdentifier, Scope scope, object userState) {
            if ((this.onBeginGetNumberOfApplicationsDelegate == null)) {
                this.onBeginGetNumberOfApplicationsDelegate = new BeginOperationDelegate(this.OnBeginGetNumberOfApplications);
            }
            if ((this.onEndGetNumberOfApplicationsDelegate == null)) {
                this.onEndGetNumberOfApplicationsDelegate = new EndOperationDelegate(this.OnEndGetNumberOfApplications);
            }
            if ((this.onGetNumberOfApplicationsCompletedDelegate == null)) {
                this.onGetNumberOfApplicationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNumberOfApplicationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetNumberOfApplicationsDelegate, new object[] {
                        clientIdentifier,
                        scope}, this.onEndGetNumberOfApplicationsDelegate, this.onGetNumberOfApplicationsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetApplications(GetApplicationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetApplications(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetApplications(ClientIdentifier clientIdentifier, Scope scope, TargetPlatform platform, bool ignoreManifest, System.AsyncCallback callback, object asyncState) {
            GetApplicationsRequest inValue = new GetApplicationsRequest();
            inValue.Body = new GetApplicationsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.platform = platform;
            inValue.Body.ignoreManifest = ignoreManifest;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetApplications(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetApplicationsResponse ObraTraAdminWebServiceSoap.EndGetApplications(System.IAsyncResult result) {
            return base.Channel.EndGetApplications(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetApplications(System.IAsyncResult result, out string currentApplication, out string FTDServerComputerName, out ArrayOfString applicationNames, out Scope scopeLoaded, out string errorMessage) {
            GetApplicationsResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetApplications(result);
            currentApplication = retVal.Body.currentApplication;
            FTDServerComputerName = retVal.Body.FTDServerComputerName;
            applicationNames = retVal.Body.applicationNames;
            scopeLoaded = retVal.Body.scopeLoaded;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetApplicationsResult;
        }
        
        /// <summary>
        /// Reads indexes 0 to 3 in the order GetApplicationsAsync packs them. Unboxing index 3 to
        /// bool throws InvalidCastException if anything other than a boxed bool is stored there.
        /// </summary>
        private System.IAsyncResult OnBeginGetApplications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            TargetPlatform platform = ((TargetPlatform)(inValues[2]));
            bool ignoreManifest = ((bool)(inValues[3]));
            return this.BeginGetApplications(clientIdentifier, scope, platform, ignoreManifest, callback, asyncState);
        }
        
        /// <summary>
        /// Each local starts at default(T) and is overwritten by the out call that follows.
        /// </summary>
        private object[] OnEndGetApplications(System.IAsyncResult result) {
            string currentApplication = base.GetDefaultValueForInitialization<string>();
            string FTDServerComputerName = base.GetDefaultValueForInitialization<string>();
            ArrayOfString applicationNames = base.GetDefaultValueForInitialization<ArrayOfString>();
            Scope scopeLoaded = base.GetDefaultValueForInitialization<Scope>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetApplications(result, out currentApplication, out FTDServerComputerName, out applicationNames, out scopeLoaded, out errorMessage);
            // The six results keep the out-parameter order, with the status code last at index 5.
            // Handlers that read by position depend on this order.
            return new object[] {
                    currentApplication,
                    FTDServerComputerName,
                    applicationNames,
                    scopeLoaded,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetApplicationsCompleted with the six-element result array when handlers are
        /// attached.
        /// </summary>
        private void OnGetApplicationsCompleted(object state) {
            if ((this.GetApplicationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetApplicationsCompleted(this, new GetApplicationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetApplicationsAsync(ClientIdentifier clientIdentifier, Scope scope, TargetPlatform platform, bool ignoreManifest) {
            this.GetApplicationsAsync(clientIdentifier, scope, platform, ignoreManifest, null);
        }
        
        /// <summary>
        /// Caches the three GetApplications delegates on first use, then packs the four inputs in
        /// the order OnBeginGetApplications reads them.
        /// </summary>
        public void GetApplicationsAsync(ClientIdentifier clientIdentifier, Scope scope, TargetPlatform platform, bool ignoreManifest, object userState) {
            if ((this.onBeginGetApplicationsDelegate == null)) {
                this.onBeginGetApplicationsDelegate = new BeginOperationDelegate(this.OnBeginGetApplications);
            }
            if ((this.onEndGetApplicationsDelegate == null)) {
                this.onEndGetApplicationsDelegate = new EndOperationDelegate(this.OnEndGetApplications);
            }
            if ((this.onGetApplicationsCompletedDelegate == null)) {
                this.onGetApplicationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetApplicationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetApplicationsDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        platform,
                        ignoreManifest}, this.onEndGetApplicationsDelegate, this.onGetApplicationsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetDisplays(GetDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDisplays(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetDisplays(ClientIdentifier clientIdentifier, string applicationToOpen, bool reloadExistingApplication, System.AsyncCallback callback, object asyncState) {
            GetDisplaysRequest inValue = new GetDisplaysRequest();
            inValue.Body = new GetDisplaysRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.applicationToOpen = applicationToOpen;
            inValue.Body.reloadExistingApplication = reloadExistingApplication;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetDisplays(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDisplaysResponse ObraTraAdminWebServiceSoap.EndGetDisplays(System.IAsyncResult result) {
            return base.Channel.EndGetDisplays(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetDisplays(System.IAsyncResult result, out FTViewApplication ftViewApplication, out bool isSelectionRestoredFromManifest, out string strStartupDisplayPath, out bool forceRepublish, out string errorMessage) {
            GetDisplaysResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetDisplays(result);
            ftViewApplication = retVal.Body.ftViewApplication;
            isSelectionRestoredFromManifest = retVal.Body.isSelectionRestoredFromManifest;
            strStartupDisplayPath = retVal.Body.strStartupDisplayPath;
            forceRepublish = retVal.Body.forceRepublish;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetDisplaysResult;
        }
        
        /// <summary>
        /// Expects [clientIdentifier, applicationToOpen, reloadExistingApplication] at indexes 0 to
        /// 2. A null at index 1 is accepted, because casting null to string succeeds, but index 2
        /// must hold a boxed bool.
        /// </summary>
        private System.IAsyncResult OnBeginGetDisplays(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            string applicationToOpen = ((string)(inValues[1]));
            bool reloadExistingApplication = ((bool)(inValues[2]));
            return this.BeginGetDisplays(clientIdentifier, applicationToOpen, reloadExistingApplication, callback, asyncState);
        }
    }
}
#pragma warning restore 1591
