/*
 * Provides event-based asynchronous versions of six admin-service security operations on a WCF
 * ClientBase proxy: secured application, object security, and the admin and runtime security
 * settings. Each operation follows the same path. A public XAsync method boxes its arguments into
 * an object array and passes it to ClientBase.InvokeAsync with three lazily cached delegates. The
 * OnBeginX delegate unpacks the array, builds a request message and starts the channel call.
 * OnEndX finishes the call and flattens the response body into a result array, and OnXCompleted
 * raises the XCompleted event with those results on the synchronization context captured when the
 * call began. The positions one step writes into an array are the positions the next step reads,
 * so argument and result order act as contracts between these methods.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {
        /// <summary>
        /// Copies the four loose arguments into a new SetSecuredApplicationRequest body and starts
        /// the call through the interface's message-level Begin member. The cast is required
        /// because that member is an explicit implementation; without it, the call would not
        /// compile against the class. EditorBrowsable Advanced keeps the member out of default
        /// IntelliSense lists.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSetSecuredApplication(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, FTViewApplication ftViewApplication, System.AsyncCallback callback, object asyncState) {
            SetSecuredApplicationRequest inValue = new SetSecuredApplicationRequest();
            inValue.Body = new SetSecuredApplicationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.strApplicationName = strApplicationName;
            inValue.Body.ftViewApplication = ftViewApplication;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginSetSecuredApplication(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Passes the IAsyncResult to the proxy that ClientBase exposes as Channel; the result must
        /// be the one returned by the matching Begin call. A service fault or communication failure
        /// surfaces here as an exception rather than as a status code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSecuredApplicationResponse ObraTraAdminWebServiceSoap.EndSetSecuredApplication(System.IAsyncResult result) {
            return base.Channel.EndSetSecuredApplication(result);
        }
        
        /// <summary>
        /// Reshapes the response into what OnEndSetSecuredApplication needs: the status code as the
        /// return value and the server's error text as an out parameter. No status is checked here,
        /// so a failure status still returns normally; only an exception from the End call becomes
        /// the completion Error.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndSetSecuredApplication(System.IAsyncResult result, out string errorMessage) {
            SetSecuredApplicationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndSetSecuredApplication(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetSecuredApplicationResult;
        }
        
        /// <summary>
        /// Runs as the BeginOperationDelegate that InvokeAsync calls with the array built in
        /// SetSecuredApplicationAsync. Indices 0 to 3 must follow that array's order, or these
        /// casts fail.
        /// </summary>
        private System.IAsyncResult OnBeginSetSecuredApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            string strApplicationName1 = ((string)(inValues[2]));
            FTViewApplication ftViewApplication1 = ((FTViewApplication)(inValues[3]));
            return this.BeginSetSecuredApplication(id0, s1, strApplicationName1, ftViewApplication1, callback, asyncState);
        }
        
        /// <summary>
        /// Runs as the EndOperationDelegate, and its array becomes e.Results in
        /// OnSetSecuredApplicationCompleted: error message at index 0, status code at index 1.
        /// Whatever reads Results depends on this order. If EndSetSecuredApplication throws, no
        /// array is built and InvokeAsync reports the exception as the completion Error instead.
        /// </summary>
        private object[] OnEndSetSecuredApplication(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndSetSecuredApplication(result, out string errorMessage1);
            return new object[] {
                    errorMessage1,
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this SendOrPostCallback to the synchronization context that was
        /// current when SetSecuredApplicationAsync was called, so in a UI application the handlers
        /// run on the UI thread. The state argument is the InvokeAsyncCompletedEventArgs that
        /// InvokeAsync built, and all four of its values are copied unchanged into the typed event
        /// args. With no subscribers, the completion, including any error, is dropped.
        /// </summary>
        private void OnSetSecuredApplicationCompleted(object state) {
            if ((this.SetSecuredApplicationCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSecuredApplicationCompleted(this, new SetSecuredApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. With null, a handler cannot use e.UserState to tell two
        /// overlapping SetSecuredApplication calls apart.
        /// </summary>
        public void SetSecuredApplicationAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, FTViewApplication ftViewApplication) {
            this.SetSecuredApplicationAsync(clientIdentifier, scope, strApplicationName, ftViewApplication, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued; the outcome arrives only through
        /// SetSecuredApplicationCompleted. Each of the three delegates is created on the first call
        /// and kept in a field, so later calls on the same client reuse it. A fresh argument array
        /// is built per call, in the order OnBeginSetSecuredApplication reads it.
        /// </summary>
        public void SetSecuredApplicationAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, FTViewApplication ftViewApplication, object userState) {
            if ((this.onBeginSetSecuredApplicationDelegate == null)) {
                this.onBeginSetSecuredApplicationDelegate = new BeginOperationDelegate(this.OnBeginSetSecuredApplication);
            }
            if ((this.onEndSetSecuredApplicationDelegate == null)) {
                this.onEndSetSecuredApplicationDelegate = new EndOperationDelegate(this.OnEndSetSecuredApplication);
            }
            if ((this.onSetSecuredApplicationCompletedDelegate == null)) {
                this.onSetSecuredApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSecuredApplicationCompleted);
            }
            base.InvokeAsync(this.onBeginSetSecuredApplicationDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        strApplicationName,
                        ftViewApplication}, this.onEndSetSecuredApplicationDelegate, this.onSetSecuredApplicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes a prebuilt SetObjectSecurityRequest to the channel unchanged. The returned
        /// IAsyncResult is what EndSetObjectSecurity later needs.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginSetObjectSecurity(SetObjectSecurityRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetObjectSecurity(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request for the object-security operation. The DirectoryElement to secure
        /// takes the slot that the application object has in the secured-application request, and
        /// scope and application name are sent alongside it as given.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSetObjectSecurity(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, DirectoryElement securedObject, System.AsyncCallback callback, object asyncState) {
            SetObjectSecurityRequest inValue = new SetObjectSecurityRequest();
            inValue.Body = new SetObjectSecurityRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.strApplicationName = strApplicationName;
            inValue.Body.securedObject = securedObject;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginSetObjectSecurity(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call started by the matching Begin member and returns the whole
        /// response message for the private overload to take apart.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetObjectSecurityResponse ObraTraAdminWebServiceSoap.EndSetObjectSecurity(System.IAsyncResult result) {
            return base.Channel.EndSetObjectSecurity(result);
        }
        
        /// <summary>
        /// Reads both the error text and the status from the same response Body. A response whose
        /// Body is null would throw NullReferenceException here, and InvokeAsync would then deliver
        /// that exception as the completion Error.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndSetObjectSecurity(System.IAsyncResult result, out string errorMessage) {
            SetObjectSecurityResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndSetObjectSecurity(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetObjectSecurityResult;
        }
        
        /// <summary>
        /// Example: SetObjectSecurityAsync(id, sc, "App1", elem) produces {id, sc, "App1", elem},
        /// so here id0 is id, s1 is sc, strApplicationName1 is "App1" and securedObject1 is elem.
        /// </summary>
        private System.IAsyncResult OnBeginSetObjectSecurity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            string strApplicationName1 = ((string)(inValues[2]));
            DirectoryElement securedObject1 = ((DirectoryElement)(inValues[3]));
            return this.BeginSetObjectSecurity(id0, s1, strApplicationName1, securedObject1, callback, asyncState);
        }
        
        /// <summary>
        /// Uses the same two-slot layout as the secured-application result, [errorMessage, status],
        /// so the status sits at index 1.
        /// </summary>
        private object[] OnEndSetObjectSecurity(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndSetObjectSecurity(result, out string errorMessage1);
            return new object[] {
                    errorMessage1,
                    retVal};
        }
        
        /// <summary>
        /// Raised once per SetObjectSecurityAsync call, on the captured context. Every subscriber
        /// receives the same Results array and UserState.
        /// </summary>
        private void OnSetObjectSecurityCompleted(object state) {
            if ((this.SetObjectSecurityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetObjectSecurityCompleted(this, new SetObjectSecurityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetObjectSecurityAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, DirectoryElement securedObject) {
            this.SetObjectSecurityAsync(clientIdentifier, scope, strApplicationName, securedObject, null);
        }
        
        /// <summary>
        /// Concurrent SetObjectSecurityAsync calls share only the three cached delegates. Their
        /// arguments live in separate arrays, and their results arrive as separate completion
        /// events.
        /// </summary>
        public void SetObjectSecurityAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, DirectoryElement securedObject, object userState) {
            if ((this.onBeginSetObjectSecurityDelegate == null)) {
                this.onBeginSetObjectSecurityDelegate = new BeginOperationDelegate(this.OnBeginSetObjectSecurity);
            }
            if ((this.onEndSetObjectSecurityDelegate == null)) {
                this.onEndSetObjectSecurityDelegate = new EndOperationDelegate(this.OnEndSetObjectSecurity);
            }
            if ((this.onSetObjectSecurityCompletedDelegate == null)) {
                this.onSetObjectSecurityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetObjectSecurityCompleted);
            }
            base.InvokeAsync(this.onBeginSetObjectSecurityDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        strApplicationName,
                        securedObject}, this.onEndSetObjectSecurityDelegate, this.onSetObjectSecurityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the message-level GetAdminSecuritySetting request straight to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetAdminSecuritySetting(GetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAdminSecuritySetting(request, callback, asyncState);
        }
        
        /// <summary>
        /// Only identity and scope are sent; this request carries no setting value, unlike its Set
        /// counterpart.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetAdminSecuritySetting(ClientIdentifier clientIdentifier, Scope scope, System.AsyncCallback callback, object asyncState) {
            GetAdminSecuritySettingRequest inValue = new GetAdminSecuritySettingRequest();
            inValue.Body = new GetAdminSecuritySettingRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetAdminSecuritySetting(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response message; the private overload below is what splits it into
        /// separate values.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAdminSecuritySettingResponse ObraTraAdminWebServiceSoap.EndGetAdminSecuritySetting(System.IAsyncResult result) {
            return base.Channel.EndGetAdminSecuritySetting(result);
        }
        
        /// <summary>
        /// Copies the boolean setting and the error text out of the response body and returns the
        /// status code. The boolean is copied whatever the status says.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetAdminSecuritySetting(System.IAsyncResult result, out bool currentSecuritySettings, out string errorMessage) {
            GetAdminSecuritySettingResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetAdminSecuritySetting(result);
            currentSecuritySettings = retVal.Body.currentSecuritySettings;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetAdminSecuritySettingResult;
        }
        
        /// <summary>
        /// Reads a two-element array: index 0 is the identity and index 1 is the scope.
        /// </summary>
        private System.IAsyncResult OnBeginGetAdminSecuritySetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            return this.BeginGetAdminSecuritySetting(id0, s1, callback, asyncState);
        }
        
        /// <summary>
        /// Builds three result slots, [setting, errorMessage, status]. For example, a body holding
        /// true, a null message and status S yields {true, null, S}, with the bool boxed. Here the
        /// status moves to index 2.
        /// </summary>
        private object[] OnEndGetAdminSecuritySetting(System.IAsyncResult result) {
            bool currentSecuritySettings1;
            string errorMessage1;
            ConfigServiceStatusCode retVal = this.EndGetAdminSecuritySetting(result, out currentSecuritySettings1, out errorMessage1);
            return new object[] {
                    currentSecuritySettings1,
                    errorMessage1,
                    retVal};
        }

        /// <summary>
        /// Unlike the set operations, this result array carries a payload value ahead of the
        /// message and status.
        /// </summary>
        private void OnGetAdminSecuritySettingCompleted(object state) {
            if ((this.GetAdminSecuritySettingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAdminSecuritySettingCompleted(this, new GetAdminSecuritySettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAdminSecuritySettingAsync(ClientIdentifier clientIdentifier, Scope scope) {
            this.GetAdminSecuritySettingAsync(clientIdentifier, scope, null);
        }
        
        /// <summary>
        /// Queues the read and returns at once. Handlers see the current setting only through
        /// GetAdminSecuritySettingCompleted.
        /// </summary>
        public void GetAdminSecuritySettingAsync(ClientIdentifier clientIdentifier, Scope scope, object userState) {
            if ((this.onBeginGetAdminSecuritySettingDelegate == null)) {
                this.onBeginGetAdminSecuritySettingDelegate = new BeginOperationDelegate(this.OnBeginGetAdminSecuritySetting);
            }
            if ((this.onEndGetAdminSecuritySettingDelegate == null)) {
                this.onEndGetAdminSecuritySettingDelegate = new EndOperationDelegate(this.OnEndGetAdminSecuritySetting);
            }
            if ((this.onGetAdminSecuritySettingCompletedDelegate == null)) {
                this.onGetAdminSecuritySettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAdminSecuritySettingCompleted);
            }
            base.InvokeAsync(this.onBeginGetAdminSecuritySettingDelegate, new object[] {
                        clientIdentifier,
                        scope}, this.onEndGetAdminSecuritySettingDelegate, this.onGetAdminSecuritySettingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the runtime-settings read request to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetRuntimeSecuritySettings(GetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRuntimeSecuritySettings(request, callback, asyncState);
        }
        
        /// <summary>
        /// As with the admin-setting read, only identity and scope are sent.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetRuntimeSecuritySettings(ClientIdentifier clientIdentifier, Scope scope, System.AsyncCallback callback, object asyncState) {
            GetRuntimeSecuritySettingsRequest inValue = new GetRuntimeSecuritySettingsRequest();
            inValue.Body = new GetRuntimeSecuritySettingsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetRuntimeSecuritySettings(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the runtime-settings response message untouched for the overload below.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRuntimeSecuritySettingsResponse ObraTraAdminWebServiceSoap.EndGetRuntimeSecuritySettings(System.IAsyncResult result) {
            return base.Channel.EndGetRuntimeSecuritySettings(result);
        }
        
        /// <summary>
        /// Unpacks two independent flags plus the error text, each read from the response body by
        /// its own field name, and returns the status code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetRuntimeSecuritySettings(System.IAsyncResult result, out bool currentRuntimeSecurityEnabled, out bool currentRuntimeDefaultTagWriteEnable, out string errorMessage) {
            GetRuntimeSecuritySettingsResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetRuntimeSecuritySettings(result);
            currentRuntimeSecurityEnabled = retVal.Body.currentRuntimeSecurityEnabled;
            currentRuntimeDefaultTagWriteEnable = retVal.Body.currentRuntimeDefaultTagWriteEnable;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetRuntimeSecuritySettingsResult;
        }
        
        private System.IAsyncResult OnBeginGetRuntimeSecuritySettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            return this.BeginGetRuntimeSecuritySettings(id0, s1, callback, asyncState);
        }
        
        /// <summary>
        /// Produces four slots: [securityEnabled, defaultTagWrite, errorMessage, status]. The
        /// status sits at index 3 here but at index 1 for the set operations, so its position
        /// depends on the operation, and readers of Results must follow this layout.
        /// </summary>
        private object[] OnEndGetRuntimeSecuritySettings(System.IAsyncResult result) {
            bool currentRuntimeSecurityEnabled1;
            bool currentRuntimeDefaultTagWriteEnable1;
            string errorMessage1;
            ConfigServiceStatusCode retVal = this.EndGetRuntimeSecuritySettings(result, out currentRuntimeSecurityEnabled1, out currentRuntimeDefaultTagWriteEnable1, out errorMessage1);
            return new object[] {
                    currentRuntimeSecurityEnabled1,
                    currentRuntimeDefaultTagWriteEnable1,
                    errorMessage1,
                    retVal};
        }

        /// <summary>
        /// Hands the four-slot Results on unchanged; the typed event args receive them in the order
        /// OnEndGetRuntimeSecuritySettings built them.
        /// </summary>
        private void OnGetRuntimeSecuritySettingsCompleted(object state) {
            if ((this.GetRuntimeSecuritySettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRuntimeSecuritySettingsCompleted(this, new GetRuntimeSecuritySettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRuntimeSecuritySettingsAsync(ClientIdentifier clientIdentifier, Scope scope) {
            this.GetRuntimeSecuritySettingsAsync(clientIdentifier, scope, null);
        }
        
        /// <summary>
        /// Queues the runtime-settings read, building a two-element argument array in the order
        /// OnBeginGetRuntimeSecuritySettings unpacks it.
        /// </summary>
        public void GetRuntimeSecuritySettingsAsync(ClientIdentifier clientIdentifier, Scope scope, object userState) {
            if ((this.onBeginGetRuntimeSecuritySettingsDelegate == null)) {
                this.onBeginGetRuntimeSecuritySettingsDelegate = new BeginOperationDelegate(this.OnBeginGetRuntimeSecuritySettings);
            }
            if ((this.onEndGetRuntimeSecuritySettingsDelegate == null)) {
                this.onEndGetRuntimeSecuritySettingsDelegate = new EndOperationDelegate(this.OnEndGetRuntimeSecuritySettings);
            }
            if ((this.onGetRuntimeSecuritySettingsCompletedDelegate == null)) {
                this.onGetRuntimeSecuritySettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRuntimeSecuritySettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRuntimeSecuritySettingsDelegate, new object[] {
                        clientIdentifier,
                        scope}, this.onEndGetRuntimeSecuritySettingsDelegate, this.onGetRuntimeSecuritySettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the admin-setting write request to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginSetAdminSecuritySetting(SetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAdminSecuritySetting(request, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the flag into a body field named like the one the read operation returns, so a
        /// value obtained from GetAdminSecuritySettingAsync can be passed back here without
        /// conversion.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSetAdminSecuritySetting(ClientIdentifier clientIdentifier, Scope scope, bool currentSecuritySettings, System.AsyncCallback callback, object asyncState) {
            SetAdminSecuritySettingRequest inValue = new SetAdminSecuritySettingRequest();
            inValue.Body = new SetAdminSecuritySettingRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.currentSecuritySettings = currentSecuritySettings;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginSetAdminSecuritySetting(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the write response message; its body holds only the status and the error text.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAdminSecuritySettingResponse ObraTraAdminWebServiceSoap.EndSetAdminSecuritySetting(System.IAsyncResult result) {
            return base.Channel.EndSetAdminSecuritySetting(result);
        }
        
        /// <summary>
        /// The write reports only a status and an error message; no setting value comes back to
        /// confirm what was stored.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndSetAdminSecuritySetting(System.IAsyncResult result, out string errorMessage) {
            SetAdminSecuritySettingResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndSetAdminSecuritySetting(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetAdminSecuritySettingResult;
        }
        
        /// <summary>
        /// Index 2 is always a boxed bool, because SetAdminSecuritySettingAsync boxes its bool
        /// parameter, so the unboxing cast holds. Example: SetAdminSecuritySettingAsync(id, sc,
        /// false) produces {id, sc, false}, giving currentSecuritySettings1 = false.
        /// </summary>
        private System.IAsyncResult OnBeginSetAdminSecuritySetting(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            bool currentSecuritySettings1 = ((bool)(inValues[2]));
            return this.BeginSetAdminSecuritySetting(id0, s1, currentSecuritySettings1, callback, asyncState);
        }
        
        /// <summary>
        /// Produces the two-slot [errorMessage, status] layout shared by all four set operations.
        /// </summary>
        private object[] OnEndSetAdminSecuritySetting(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndSetAdminSecuritySetting(result, out string errorMessage1);
            return new object[] {
                    errorMessage1,
                    retVal};
        }
        
        /// <summary>
        /// With no handler attached, the write still runs on the server; only its outcome goes
        /// unobserved.
        /// </summary>
        private void OnSetAdminSecuritySettingCompleted(object state) {
            if ((this.SetAdminSecuritySettingCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAdminSecuritySettingCompleted(this, new SetAdminSecuritySettingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAdminSecuritySettingAsync(ClientIdentifier clientIdentifier, Scope scope, bool currentSecuritySettings) {
            this.SetAdminSecuritySettingAsync(clientIdentifier, scope, currentSecuritySettings, null);
        }
        
        /// <summary>
        /// The three-element argument array places the flag last, at index 2, where
        /// OnBeginSetAdminSecuritySetting reads it.
        /// </summary>
        public void SetAdminSecuritySettingAsync(ClientIdentifier clientIdentifier, Scope scope, bool currentSecuritySettings, object userState) {
            if ((this.onBeginSetAdminSecuritySettingDelegate == null)) {
                this.onBeginSetAdminSecuritySettingDelegate = new BeginOperationDelegate(this.OnBeginSetAdminSecuritySetting);
            }
            if ((this.onEndSetAdminSecuritySettingDelegate == null)) {
                this.onEndSetAdminSecuritySettingDelegate = new EndOperationDelegate(this.OnEndSetAdminSecuritySetting);
            }
            if ((this.onSetAdminSecuritySettingCompletedDelegate == null)) {
                this.onSetAdminSecuritySettingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAdminSecuritySettingCompleted);
            }
            base.InvokeAsync(this.onBeginSetAdminSecuritySettingDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        currentSecuritySettings}, this.onEndSetAdminSecuritySettingDelegate, this.onSetAdminSecuritySettingCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the runtime-settings write request to the channel unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginSetRuntimeSecuritySettings(SetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRuntimeSecuritySettings(request, callback, asyncState);
        }
        
        /// <summary>
        /// Writes both flags in the same order the read operation returns them: security enabled
        /// first, default tag write second. Values read with GetRuntimeSecuritySettingsAsync can
        /// therefore be sent back in place.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSetRuntimeSecuritySettings(ClientIdentifier clientIdentifier, Scope scope, bool currentRuntimeSecurityEnabled, bool currentRuntimeDefaultTagWriteEnable, System.AsyncCallback callback, object asyncState) {
            SetRuntimeSecuritySettingsRequest inValue = new SetRuntimeSecuritySettingsRequest();
            inValue.Body = new SetRuntimeSecuritySettingsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.currentRuntimeSecurityEnabled = currentRuntimeSecurityEnabled;
            inValue.Body.currentRuntimeDefaultTagWriteEnable = currentRuntimeDefaultTagWriteEnable;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginSetRuntimeSecuritySettings(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the runtime write response for the overload below to reduce to status and
        /// message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetRuntimeSecuritySettingsResponse ObraTraAdminWebServiceSoap.EndSetRuntimeSecuritySettings(System.IAsyncResult result) {
            return base.Channel.EndSetRuntimeSecuritySettings(result);
        }
        
        /// <summary>
        /// Like the other writes, this returns only the status and the error text, not the stored
        /// flags.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndSetRuntimeSecuritySettings(System.IAsyncResult result, out string errorMessage) {
            SetRuntimeSecuritySettingsResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndSetRuntimeSecuritySettings(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetRuntimeSecuritySettingsResult;
        }
        
        /// <summary>
        /// Example: SetRuntimeSecuritySettingsAsync(id, sc, true, false) produces {id, sc, true,
        /// false}, so currentRuntimeSecurityEnabled1 is true and
        /// currentRuntimeDefaultTagWriteEnable1 is false. Swapping indices 2 and 3 would silently
        /// swap the two flags, because both are bools and both casts succeed.
        /// </summary>
        private System.IAsyncResult OnBeginSetRuntimeSecuritySettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier id0 = ((ClientIdentifier)(inValues[0]));
            Scope s1 = ((Scope)(inValues[1]));
            bool currentRuntimeSecurityEnabled1 = ((bool)(inValues[2]));
            bool currentRuntimeDefaultTagWriteEnable1 = ((bool)(inValues[3]));
            return this.BeginSetRuntimeSecuritySettings(id0, s1, currentRuntimeSecurityEnabled1, currentRuntimeDefaultTagWriteEnable1, callback, asyncState);
        }
        
        /// <summary>
        /// Uses the two-slot [errorMessage, status] layout; the flags that were sent are not echoed
        /// into Results.
        /// </summary>
        private object[] OnEndSetRuntimeSecuritySettings(System.IAsyncResult result) {
            ConfigServiceStatusCode retVal = this.EndSetRuntimeSecuritySettings(result, out string errorMessage1);
            return new object[] {
                    errorMessage1,
                    retVal};
        }

        /// <summary>
        /// Raised on the context captured by SetRuntimeSecuritySettingsAsync, once per call, with
        /// the untouched Error, Cancelled and UserState values.
        /// </summary>
        private void OnSetRuntimeSecuritySettingsCompleted(object state) {
            if ((this.SetRuntimeSecuritySettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetRuntimeSecuritySettingsCompleted(this, new SetRuntimeSecuritySettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState, which leaves handlers unable to match overlapping runtime
        /// writes to their callers.
        /// </summary>
        public void SetRuntimeSecuritySettingsAsync(ClientIdentifier clientIdentifier, Scope scope, bool currentRuntimeSecurityEnabled, bool currentRuntimeDefaultTagWriteEnable) {
            this.SetRuntimeSecuritySettingsAsync(clientIdentifier, scope, currentRuntimeSecurityEnabled, currentRuntimeDefaultTagWriteEnable, null);
        }
        
        /// <summary>
        /// The two flags go into the argument array in parameter order, enabled first and default
        /// tag write second, which is the order OnBeginSetRuntimeSecuritySettings reads them.
        /// </summary>
        public void SetRuntimeSecuritySettingsAsync(ClientIdentifier clientIdentifier, Scope scope, bool currentRuntimeSecurityEnabled, bool currentRuntimeDefaultTagWriteEnable, object userState) {
            if ((this.onBeginSetRuntimeSecuritySettingsDelegate == null)) {
                this.onBeginSetRuntimeSecuritySettingsDelegate = new BeginOperationDelegate(this.OnBeginSetRuntimeSecuritySettings);
            }
            if ((this.onEndSetRuntimeSecuritySettingsDelegate == null)) {
                this.onEndSetRuntimeSecuritySettingsDelegate = new EndOperationDelegate(this.OnEndSetRuntimeSecuritySettings);
            }
            if ((this.onSetRuntimeSecuritySettingsCompletedDelegate == null)) {
                this.onSetRuntimeSecuritySettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRuntimeSecuritySettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRuntimeSecuritySettingsDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        currentRuntimeSecurityEnabled,
                        currentRuntimeDefaultTagWriteEnable}, this.onEndSetRuntimeSecuritySettingsDelegate, this.onSetRuntimeSecuritySettingsCompletedDelegate, userState);
        }

        /// <summary>
        /// Passes a prebuilt users-and-groups request to the channel unchanged and returns the
        /// IAsyncResult that the matching End member needs.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetSecurityUsersAndGroups(GetSecurityUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSecurityUsersAndGroups(request, callback, asyncState);
        }
    }
}
