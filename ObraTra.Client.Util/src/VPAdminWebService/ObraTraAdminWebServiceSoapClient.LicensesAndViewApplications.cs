/*
 * Wraps the admin web service's license-activation, client-license and view-application operations
 * as event-based asynchronous calls on top of WCF's ClientBase. Operations are wired as one chain.
 * A public XxxAsync method lazily creates three delegates and hands them to
 * ClientBase.InvokeAsync, with the arguments packed into an object array. OnBeginXxx unpacks that
 * array by position and calls a private BeginXxx, which wraps the values in a request message and
 * sends it through the explicit interface member to base.Channel. On completion, OnEndXxx calls
 * the private EndXxx, which unwraps the response body into a status code plus out values and
 * repacks them into an array that OnXxxCompleted hands to the matching event. The only state the
 * methods share is the per-operation delegate fields, and the array positions must agree between
 * packing and unpacking.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    using System;

    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {
        
        /// <summary>
        /// Finishes a release call by reaching the explicit interface EndReleaseActivation through
        /// a cast, since explicit members are only callable through the interface type. It then
        /// copies numOfLicReleased and errorMessage from the response body into the out parameters
        /// and returns the body's status code.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndReleaseActivation(System.IAsyncResult result, out int numOfLicReleased, out string errorMessage) {
            ReleaseActivationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndReleaseActivation(result);
            numOfLicReleased = retVal.Body.numOfLicReleased;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.ReleaseActivationResult;
        }
        
        /// <summary>
        /// Runs as ClientBase's begin delegate. The array arrives in the order built in
        /// ReleaseActivationAsync: identifier at 0, read-only flag at 1, count at 2. Reordering
        /// either side makes these casts throw, because unboxing to bool or int needs the exact
        /// boxed type.
        /// </summary>
        private System.IAsyncResult OnBeginReleaseActivation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            bool isReadOnlyActivation = ((bool)(inValues[1]));
            int numberOfActivation = ((int)(inValues[2]));
            return this.BeginReleaseActivation(clientIdentifier, isReadOnlyActivation, numberOfActivation, callback, asyncState);
        }
        
        /// <summary>
        /// Runs as ClientBase's end delegate. The locals start at default values (0 and null) from
        /// GetDefaultValueForInitialization, and the out arguments of EndReleaseActivation then
        /// overwrite them.
        /// </summary>
        private object[] OnEndReleaseActivation(System.IAsyncResult result) {
            int numOfLicReleased = this.GetDefaultValueForInitialization<int>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndReleaseActivation(result, out numOfLicReleased, out errorMessage);
            // The order here becomes e.Results for ReleaseActivationCompletedEventArgs: released
            // count at index 0, error message at 1, status code at 2.
            return new object[] {
                    numOfLicReleased,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Receives ClientBase's InvokeAsyncCompletedEventArgs as the posted state. If nothing is
        /// subscribed to ReleaseActivationCompleted, the results and any error are simply dropped.
        /// Otherwise Results, Error, Cancelled and UserState are passed unchanged into the typed
        /// event args.
        /// </summary>
        private void OnReleaseActivationCompleted(object state) {
            if ((this.ReleaseActivationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ReleaseActivationCompleted(this, new ReleaseActivationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers for concurrent calls on the same client cannot tell
        /// their completions apart by UserState.
        /// </summary>
        public void ReleaseActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation) {
            this.ReleaseActivationAsync(clientIdentifier, isReadOnlyActivation, numberOfActivation, null);
        }
        
        /// <summary>
        /// Creates each of the three delegates on the first call and reuses it on later calls on
        /// the same client instance. The fields act only as a cache, and every call still supplies
        /// its own arguments and userState.
        /// </summary>
        public void ReleaseActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, object userState) {
            if ((this.onBeginReleaseActivationDelegate == null)) {
                this.onBeginReleaseActivationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginReleaseActivation);
            }
            if ((this.onEndReleaseActivationDelegate == null)) {
                this.onEndReleaseActivationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndReleaseActivation);
            }
            if ((this.onReleaseActivationCompletedDelegate == null)) {
                this.onReleaseActivationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReleaseActivationCompleted);
            }
            // Returns without waiting. ClientBase calls the begin delegate with the array and the
            // end delegate when the reply arrives, then posts the completion callback to the
            // caller's synchronization context, such as a UI thread, when one was current. An
            // exception thrown by the end delegate is reported through e.Error rather than thrown
            // here.
            base.InvokeAsync(this.onBeginReleaseActivationDelegate, new object[] {
                        clientIdentifier,
                        isReadOnlyActivation,
                        numberOfActivation}, this.onEndReleaseActivationDelegate, this.onReleaseActivationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The only step in the ApplyActivation chain that hands the message to the channel proxy.
        /// It is an explicit interface member, so the typed request and response messages stay off
        /// the public surface of the client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginApplyActivation(ApplyActivationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApplyActivation(request, callback, asyncState);
        }
        
        /// <summary>
        /// Flattens three parameters into an ApplyActivationRequest. The Body is created before its
        /// fields are set, because all the values travel in that body object. The call then goes
        /// through the interface cast to the explicit member above.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginApplyActivation(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, System.AsyncCallback callback, object asyncState) {
            ApplyActivationRequest inValue = new ApplyActivationRequest();
            inValue.Body = new ApplyActivationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            inValue.Body.numberOfActivation = numberOfActivation;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginApplyActivation(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ApplyActivationResponse ObraTraAdminWebServiceSoap.EndApplyActivation(System.IAsyncResult result) {
            return base.Channel.EndApplyActivation(result);
        }
        
        /// <summary>
        /// Mirrors EndReleaseActivation, but the out values are an ActivationInfo and an error
        /// message. The returned ConfigServiceStatusCode comes from the body's
        /// ApplyActivationResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndApplyActivation(System.IAsyncResult result, out ActivationInfo activationInfo, out string errorMessage) {
            ApplyActivationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndApplyActivation(result);
            activationInfo = retVal.Body.activationInfo;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.ApplyActivationResult;
        }
        
        /// <summary>
        /// Uses the same positional layout as the release call (identifier, read-only flag, count),
        /// matching the array built in ApplyActivationAsync at the InvokeAsync call.
        /// </summary>
        private System.IAsyncResult OnBeginApplyActivation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            bool isReadOnlyActivation = ((bool)(inValues[1]));
            int numberOfActivation = ((int)(inValues[2]));
            return this.BeginApplyActivation(clientIdentifier, isReadOnlyActivation, numberOfActivation, callback, asyncState);
        }
        
        /// <summary>
        /// The default-initialized locals are overwritten by EndApplyActivation. The array order is
        /// ActivationInfo at 0, message at 1 and status at 2, so e.Results[2] holds the status code
        /// for ApplyActivationCompletedEventArgs.
        /// </summary>
        private object[] OnEndApplyActivation(System.IAsyncResult result) {
            ActivationInfo activationInfo = this.GetDefaultValueForInitialization<ActivationInfo>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndApplyActivation(result, out activationInfo, out errorMessage);
            return new object[] {
                    activationInfo,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises ApplyActivationCompleted only when a handler is attached, wrapping ClientBase's
        /// completion state into the typed args without inspecting the error or cancel flags.
        /// </summary>
        private void OnApplyActivationCompleted(object state) {
            if ((this.ApplyActivationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ApplyActivationCompleted(this, new ApplyActivationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards with a null userState.
        /// </summary>
        public void ApplyActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation) {
            this.ApplyActivationAsync(clientIdentifier, isReadOnlyActivation, numberOfActivation, null);
        }
        
        /// <summary>
        /// Lazily builds and caches the begin, end and completion delegates for ApplyActivation, as
        /// the release path does with its own separate fields.
        /// </summary>
        public void ApplyActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, object userState) {
            if ((this.onBeginApplyActivationDelegate == null)) {
                this.onBeginApplyActivationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginApplyActivation);
            }
            if ((this.onEndApplyActivationDelegate == null)) {
                this.onEndApplyActivationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndApplyActivation);
            }
            if ((this.onApplyActivationCompletedDelegate == null)) {
                this.onApplyActivationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApplyActivationCompleted);
            }
            // The three values must be packed in the order OnBeginApplyActivation reads them.
            // Failures in sending or in unwrapping the response reach ApplyActivationCompleted
            // through e.Error.
            base.InvokeAsync(this.onBeginApplyActivationDelegate, new object[] {
                        clientIdentifier,
                        isReadOnlyActivation,
                        numberOfActivation}, this.onEndApplyActivationDelegate, this.onApplyActivationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the typed GetClientLicense request straight to the channel with the caller's
        /// callback and state, and does no work of its own.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetClientLicense(GetClientLicenseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClientLicense(request, callback, asyncState);
        }
        
        /// <summary>
        /// Unlike the activation calls, this request carries no ClientIdentifier. It holds only the
        /// read-only flag and a session ID, both copied into a freshly created body.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetClientLicense(bool isReadOnlyActivation, string sessionID, System.AsyncCallback callback, object asyncState) {
            GetClientLicenseRequest inValue = new GetClientLicenseRequest();
            inValue.Body = new GetClientLicenseRequestBody();
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            inValue.Body.sessionID = sessionID;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetClientLicense(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetClientLicenseResponse ObraTraAdminWebServiceSoap.EndGetClientLicense(System.IAsyncResult result) {
            return base.Channel.EndGetClientLicense(result);
        }
        
        /// <summary>
        /// The response contributes no out values: only GetClientLicenseResult is read from the
        /// body, so callers learn the outcome solely through the status code.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetClientLicense(System.IAsyncResult result) {
            GetClientLicenseResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetClientLicense(result);
            return retVal.Body.GetClientLicenseResult;
        }
        
        /// <summary>
        /// Reads the flag at index 0 and the session ID at index 1. A null session ID passes the
        /// string cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetClientLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool isReadOnlyActivation = ((bool)(inValues[0]));
            string sessionID = ((string)(inValues[1]));
            return this.BeginGetClientLicense(isReadOnlyActivation, sessionID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single status code in a one-element array, so e.Results[0] is the status for
        /// GetClientLicenseCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetClientLicense(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndGetClientLicense(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires GetClientLicenseCompleted only if subscribed, and passes through ClientBase's
        /// results, error, cancel flag and user state.
        /// </summary>
        private void OnGetClientLicenseCompleted(object state) {
            if ((this.GetClientLicenseCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetClientLicenseCompleted(this, new GetClientLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetClientLicenseAsync(bool isReadOnlyActivation, string sessionID) {
            this.GetClientLicenseAsync(isReadOnlyActivation, sessionID, null);
        }
        
        /// <summary>
        /// The delegates are built once per client instance and reused by every later
        /// GetClientLicense call.
        /// </summary>
        public void GetClientLicenseAsync(bool isReadOnlyActivation, string sessionID, object userState) {
            if ((this.onBeginGetClientLicenseDelegate == null)) {
                this.onBeginGetClientLicenseDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetClientLicense);
            }
            if ((this.onEndGetClientLicenseDelegate == null)) {
                this.onEndGetClientLicenseDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetClientLicense);
            }
            if ((this.onGetClientLicenseCompletedDelegate == null)) {
                this.onGetClientLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClientLicenseCompleted);
            }
            // Packs the flag before the session ID, the order OnBeginGetClientLicense expects.
            base.InvokeAsync(this.onBeginGetClientLicenseDelegate, new object[] {
                        isReadOnlyActivation,
                        sessionID}, this.onEndGetClientLicenseDelegate, this.onGetClientLicenseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel pass-through for ReturnClientLicense. It has the same shape as GetClientLicense:
        /// a typed request in, an async result out.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginReturnClientLicense(ReturnClientLicenseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReturnClientLicense(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the return request from the read-only flag and session ID only. The body layout
        /// is identical to the get-license request, but the message type differs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginReturnClientLicense(bool isReadOnlyActivation, string sessionID, System.AsyncCallback callback, object asyncState) {
            ReturnClientLicenseRequest inValue = new ReturnClientLicenseRequest();
            inValue.Body = new ReturnClientLicenseRequestBody();
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            inValue.Body.sessionID = sessionID;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginReturnClientLicense(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReturnClientLicenseResponse ObraTraAdminWebServiceSoap.EndReturnClientLicense(System.IAsyncResult result) {
            return base.Channel.EndReturnClientLicense(result);
        }
        
        /// <summary>
        /// Reads only ReturnClientLicenseResult from the body, so the status code is the whole
        /// result of returning a license.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndReturnClientLicense(System.IAsyncResult result) {
            ReturnClientLicenseResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndReturnClientLicense(result);
            return retVal.Body.ReturnClientLicenseResult;
        }
        
        /// <summary>
        /// Positional unpacking: flag at 0, session ID at 1, matching ReturnClientLicenseAsync.
        /// </summary>
        private System.IAsyncResult OnBeginReturnClientLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool isReadOnlyActivation = ((bool)(inValues[0]));
            string sessionID = ((string)(inValues[1]));
            return this.BeginReturnClientLicense(isReadOnlyActivation, sessionID, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array with the status at index 0.
        /// </summary>
        private object[] OnEndReturnClientLicense(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndReturnClientLicense(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Drops the completion when ReturnClientLicenseCompleted has no handler. Otherwise it
        /// wraps ClientBase's state in the typed args.
        /// </summary>
        private void OnReturnClientLicenseCompleted(object state) {
            if ((this.ReturnClientLicenseCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ReturnClientLicenseCompleted(this, new ReturnClientLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void ReturnClientLicenseAsync(bool isReadOnlyActivation, string sessionID) {
            this.ReturnClientLicenseAsync(isReadOnlyActivation, sessionID, null);
        }
        
        /// <summary>
        /// Lazily creates the ReturnClientLicense delegates, each reused after the first call on
        /// this instance.
        /// </summary>
        public void ReturnClientLicenseAsync(bool isReadOnlyActivation, string sessionID, object userState) {
            if ((this.onBeginReturnClientLicenseDelegate == null)) {
                this.onBeginReturnClientLicenseDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginReturnClientLicense);
            }
            if ((this.onEndReturnClientLicenseDelegate == null)) {
                this.onEndReturnClientLicenseDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndReturnClientLicense);
            }
            if ((this.onReturnClientLicenseCompletedDelegate == null)) {
                this.onReturnClientLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReturnClientLicenseCompleted);
            }
            // Hands off to ClientBase. The flag precedes the session ID to match
            // OnBeginReturnClientLicense.
            base.InvokeAsync(this.onBeginReturnClientLicenseDelegate, new object[] {
                        isReadOnlyActivation,
                        sessionID}, this.onEndReturnClientLicenseDelegate, this.onReturnClientLicenseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel pass-through for StartViewApplication's typed request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginStartViewApplication(StartViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartViewApplication(request, callback, asyncState);
        }
        
        /// <summary>
        /// Sends the identifier and the application URL string as given. No checking of the URL
        /// happens here, so null or empty values go to the service unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginStartViewApplication(ClientIdentifier clientIdentifier, string strRNAApplicationURL, System.AsyncCallback callback, object asyncState) {
            StartViewApplicationRequest inValue = new StartViewApplicationRequest();
            inValue.Body = new StartViewApplicationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.strRNAApplicationURL = strRNAApplicationURL;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginStartViewApplication(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StartViewApplicationResponse ObraTraAdminWebServiceSoap.EndStartViewApplication(System.IAsyncResult result) {
            return base.Channel.EndStartViewApplication(result);
        }
        
        /// <summary>
        /// Copies errorMessage out and returns StartViewApplicationResult. No other response field
        /// is read.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndStartViewApplication(System.IAsyncResult result, out string errorMessage) {
            StartViewApplicationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndStartViewApplication(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.StartViewApplicationResult;
        }
        
        /// <summary>
        /// Reads the identifier at 0 and the URL at 1, the layout used by StartViewApplicationAsync
        /// and by the stop call.
        /// </summary>
        private System.IAsyncResult OnBeginStartViewApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            string strRNAApplicationURL = ((string)(inValues[1]));
            return this.BeginStartViewApplication(clientIdentifier, strRNAApplicationURL, callback, asyncState);
        }
        
        /// <summary>
        /// Builds a two-element array: message at 0, status at 1. Index positions differ per
        /// operation (ApplyActivation puts its status at 2), so each completed-args type must read
        /// its own layout.
        /// </summary>
        private object[] OnEndStartViewApplication(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndStartViewApplication(result, out errorMessage);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises StartViewApplicationCompleted only when someone has subscribed, passing
        /// ClientBase's results, error, cancel flag and state.
        /// </summary>
        private void OnStartViewApplicationCompleted(object state) {
            if ((this.StartViewApplicationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.StartViewApplicationCompleted(this, new StartViewApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void StartViewApplicationAsync(ClientIdentifier clientIdentifier, string strRNAApplicationURL) {
            this.StartViewApplicationAsync(clientIdentifier, strRNAApplicationURL, null);
        }
        
        /// <summary>
        /// Caches the StartViewApplication delegates on first use.
        /// </summary>
        public void StartViewApplicationAsync(ClientIdentifier clientIdentifier, string strRNAApplicationURL, object userState) {
            if ((this.onBeginStartViewApplicationDelegate == null)) {
                this.onBeginStartViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginStartViewApplication);
            }
            if ((this.onEndStartViewApplicationDelegate == null)) {
                this.onEndStartViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndStartViewApplication);
            }
            if ((this.onStartViewApplicationCompletedDelegate == null)) {
                this.onStartViewApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartViewApplicationCompleted);
            }
            // The identifier is packed before the URL, as OnBeginStartViewApplication expects.
            base.InvokeAsync(this.onBeginStartViewApplicationDelegate, new object[] {
                        clientIdentifier,
                        strRNAApplicationURL}, this.onEndStartViewApplicationDelegate, this.onStartViewApplicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel pass-through for the GetRunningViewApplication request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetRunningViewApplication(GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRunningViewApplication(request, callback, asyncState);
        }
        
        /// <summary>
        /// The only input is the client identifier. The running application's URL comes back in the
        /// response rather than going out in the request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetRunningViewApplication(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            GetRunningViewApplicationRequest inValue = new GetRunningViewApplicationRequest();
            inValue.Body = new GetRunningViewApplicationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetRunningViewApplication(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRunningViewApplicationResponse ObraTraAdminWebServiceSoap.EndGetRunningViewApplication(System.IAsyncResult result) {
            return base.Channel.EndGetRunningViewApplication(result);
        }
        
        /// <summary>
        /// Unwraps two outputs: the running application's URL and an error message, alongside the
        /// returned status code.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetRunningViewApplication(System.IAsyncResult result, out string strRNAApplicationURL, out string errorMessage) {
            GetRunningViewApplicationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetRunningViewApplication(result);
            strRNAApplicationURL = retVal.Body.strRNAApplicationURL;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetRunningViewApplicationResult;
        }
        
        /// <summary>
        /// A one-element input array: only index 0, the identifier, is read.
        /// </summary>
        private System.IAsyncResult OnBeginGetRunningViewApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginGetRunningViewApplication(clientIdentifier, callback, asyncState);
        }
        
        /// <summary>
        /// Both locals start as null and are replaced by EndGetRunningViewApplication. The array
        /// order is URL at 0, message at 1 and status at 2.
        /// </summary>
        private object[] OnEndGetRunningViewApplication(System.IAsyncResult result) {
            string strRNAApplicationURL = this.GetDefaultValueForInitialization<string>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetRunningViewApplication(result, out strRNAApplicationURL, out errorMessage);
            return new object[] {
                    strRNAApplicationURL,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Fires GetRunningViewApplicationCompleted if subscribed. With no handler, the returned
        /// URL is discarded.
        /// </summary>
        private void OnGetRunningViewApplicationCompleted(object state) {
            if ((this.GetRunningViewApplicationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRunningViewApplicationCompleted(this, new GetRunningViewApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetRunningViewApplicationAsync(ClientIdentifier clientIdentifier) {
            this.GetRunningViewApplicationAsync(clientIdentifier, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three GetRunningViewApplication delegates.
        /// </summary>
        public void GetRunningViewApplicationAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginGetRunningViewApplicationDelegate == null)) {
                this.onBeginGetRunningViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetRunningViewApplication);
            }
            if ((this.onEndGetRunningViewApplicationDelegate == null)) {
                this.onEndGetRunningViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetRunningViewApplication);
            }
            if ((this.onGetRunningViewApplicationCompletedDelegate == null)) {
                this.onGetRunningViewApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRunningViewApplicationCompleted);
            }
            // Packs just the identifier, matching OnBeginGetRunningViewApplication's single read.
            base.InvokeAsync(this.onBeginGetRunningViewApplicationDelegate, new object[] {
                        clientIdentifier}, this.onEndGetRunningViewApplicationDelegate, this.onGetRunningViewApplicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel pass-through for StopViewApplication.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginStopViewApplication(StopViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopViewApplication(request, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the same inputs as the start call, the identifier and the application URL, copied
        /// unchanged into a new request body.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginStopViewApplication(ClientIdentifier clientIdentifier, string strRNAApplicationURL, System.AsyncCallback callback, object asyncState) {
            StopViewApplicationRequest inValue = new StopViewApplicationRequest();
            inValue.Body = new StopViewApplicationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.strRNAApplicationURL = strRNAApplicationURL;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginStopViewApplication(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StopViewApplicationResponse ObraTraAdminWebServiceSoap.EndStopViewApplication(System.IAsyncResult result) {
            return base.Channel.EndStopViewApplication(result);
        }
        
        /// <summary>
        /// Returns StopViewApplicationResult and copies only errorMessage out, the same response
        /// shape as the start call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndStopViewApplication(System.IAsyncResult result, out string errorMessage) {
            StopViewApplicationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndStopViewApplication(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.StopViewApplicationResult;
        }
        
        /// <summary>
        /// Identifier at index 0, URL at 1, as packed by StopViewApplicationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginStopViewApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            string strRNAApplicationURL = ((string)(inValues[1]));
            return this.BeginStopViewApplication(clientIdentifier, strRNAApplicationURL, callback, asyncState);
        }
        
        /// <summary>
        /// Two-element array with the message at 0 and the status at 1, the same layout as the
        /// start call's results.
        /// </summary>
        private object[] OnEndStopViewApplication(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndStopViewApplication(result, out errorMessage);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises StopViewApplicationCompleted only when a handler is attached.
        /// </summary>
        private void OnStopViewApplicationCompleted(object state) {
            if ((this.StopViewApplicationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.StopViewApplicationCompleted(this, new StopViewApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void StopViewApplicationAsync(ClientIdentifier clientIdentifier, string strRNAApplicationURL) {
            this.StopViewApplicationAsync(clientIdentifier, strRNAApplicationURL, null);
        }
        
        /// <summary>
        /// Builds the StopViewApplication delegates once per client and reuses them.
        /// </summary>
        public void StopViewApplicationAsync(ClientIdentifier clientIdentifier, string strRNAApplicationURL, object userState) {
            if ((this.onBeginStopViewApplicationDelegate == null)) {
                this.onBeginStopViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginStopViewApplication);
            }
            if ((this.onEndStopViewApplicationDelegate == null)) {
                this.onEndStopViewApplicationDelegate = new System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndStopViewApplication);
            }
            if ((this.onStopViewApplicationCompletedDelegate == null)) {
                this.onStopViewApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopViewApplicationCompleted);
            }
            // The identifier precedes the URL, the order OnBeginStopViewApplication reads.
            base.InvokeAsync(this.onBeginStopViewApplicationDelegate, new object[] {
                        clientIdentifier,
                        strRNAApplicationURL}, this.onEndStopViewApplicationDelegate, this.onStopViewApplicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel pass-through for GetClientConnections. Like the others, it only forwards the
        /// typed request, callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetClientConnections(GetClientConnectionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClientConnections(request, callback, asyncState);
        }
        
        /// <summary>
        /// This request has no parameters. A body object is still created and attached, so the
        /// message carries an empty body rather than a null one.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetClientConnections(System.AsyncCallback callback, object asyncState) {
            GetClientConnectionsRequest inValue = new GetClientConnectionsRequest();
            inValue.Body = new GetClientConnectionsRequestBody();
            // Goes through the interface cast to reach the explicit BeginGetClientConnections,
            // which hands the request to base.Channel.
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetClientConnections(inValue, callback, asyncState);
        }
    }
}
