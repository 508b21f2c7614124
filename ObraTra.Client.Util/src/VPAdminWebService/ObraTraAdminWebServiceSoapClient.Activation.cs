/*
 * Runs the client-side asynchronous calls to a SOAP admin service for security groups, activation
 * info, activation requests, license counts and activation release. Every operation uses the same
 * chain. A public XxxAsync method boxes its arguments into an object array and passes
 * ClientBase.InvokeAsync three cached delegates. The OnBegin delegate reads that array by position
 * and calls a private Begin overload, which wraps the arguments in a request message and sends it
 * through the explicit interface Begin to base.Channel. On completion, OnEnd calls the private End
 * overload, which splits the response Body into out values and a status code, packs them into an
 * object array, and the completion callback raises the matching Completed event with those
 * results.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    using System;
    
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {
        /// <summary>
        /// Explicit interface members like this one are reachable only through a
        /// ObraTraAdminWebServiceSoap reference. The private overloads below cast 'this' to the
        /// interface to reach them.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetSecurityUsersAndGroups(ClientIdentifier clientIdentifier, Scope scope, System.AsyncCallback callback, object asyncState) {
            // The interface Begin takes a single request message, so the loose arguments are
            // copied onto a fresh Body of a new request object.
            GetSecurityUsersAndGroupsRequest inValue = new GetSecurityUsersAndGroupsRequest();
            inValue.Body = new GetSecurityUsersAndGroupsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            // The IAsyncResult returned here comes straight from the channel, and ClientBase later
            // hands this same object to OnEndGetSecurityUsersAndGroups, so it must not be wrapped
            // or replaced.
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetSecurityUsersAndGroups(inValue, callback, asyncState);
        }

        /// <summary>
        /// Completes the channel call started by the interface Begin. The IAsyncResult must be one
        /// returned by that Begin, and under the standard Begin/End pattern a service fault or
        /// communication error is thrown here rather than at Begin time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSecurityUsersAndGroupsResponse ObraTraAdminWebServiceSoap.EndGetSecurityUsersAndGroups(System.IAsyncResult result) {
            return base.Channel.EndGetSecurityUsersAndGroups(result);
        }

        /// <summary>
        /// Turns the response message into plain values: both strings leave through out parameters
        /// and the status code is the return value. A response whose Body is null makes these reads
        /// throw NullReferenceException.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetSecurityUsersAndGroups(System.IAsyncResult result, out string currentUsersAndGroups, out string errorMessage) {
            GetSecurityUsersAndGroupsResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetSecurityUsersAndGroups(result);
            currentUsersAndGroups = retVal.Body.currentUsersAndGroups;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetSecurityUsersAndGroupsResult;
        }

        /// <summary>
        /// Adapts to ClientBase's BeginOperationDelegate shape. inValues is the exact array built
        /// in GetSecurityUsersAndGroupsAsync, so index 0 must hold the ClientIdentifier and index 1
        /// the Scope. Reordering that array without changing these casts causes a cast failure
        /// here.
        /// </summary>
        private System.IAsyncResult OnBeginGetSecurityUsersAndGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            return this.BeginGetSecurityUsersAndGroups(clientIdentifier, scope, callback, asyncState);
        }

        /// <summary>
        /// Adapts to EndOperationDelegate. The returned array becomes
        /// InvokeAsyncCompletedEventArgs.Results, so its order {currentUsersAndGroups,
        /// errorMessage, status} is what the completed-event args receive. If the End call throws,
        /// ClientBase reports the exception through Error and Results carries no array.
        /// </summary>
        private object[] OnEndGetSecurityUsersAndGroups(System.IAsyncResult result) {
            // These defaults (null for string) are only placeholders; the out arguments of the End
            // call overwrite both whenever it returns.
            string currentUsersAndGroups = this.GetDefaultValueForInitialization<string>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetSecurityUsersAndGroups(result, out currentUsersAndGroups, out errorMessage);
            return new object[] {
                    currentUsersAndGroups,
                    errorMessage,
                    retVal};
        }

        /// <summary>
        /// ClientBase posts this as the SendOrPostCallback through the operation's captured
        /// synchronization context, so in a UI application with such a context the handlers run on
        /// the thread that started the call. With no handler attached, the results are dropped and
        /// nothing is raised.
        /// </summary>
        private void OnGetSecurityUsersAndGroupsCompleted(object state) {
            if ((this.GetSecurityUsersAndGroupsCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase built for this call.
                // Its Results is the array from OnEndGetSecurityUsersAndGroups, or empty of data
                // when Error is set.
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSecurityUsersAndGroupsCompleted(this, new GetSecurityUsersAndGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state. Callers that need to tell overlapping calls apart in the
        /// Completed handler should use the overload below and supply their own token.
        /// </summary>
        public void GetSecurityUsersAndGroupsAsync(ClientIdentifier clientIdentifier, Scope scope) {
            this.GetSecurityUsersAndGroupsAsync(clientIdentifier, scope, null);
        }
        
        public void GetSecurityUsersAndGroupsAsync(ClientIdentifier clientIdentifier, Scope scope, object userState) {
            // Each delegate is created on the first call and kept in an instance field, so later
            // calls on this client reuse the same three instances instead of allocating new ones.
            if ((this.onBeginGetSecurityUsersAndGroupsDelegate == null)) {
                this.onBeginGetSecurityUsersAndGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetSecurityUsersAndGroups);
            }
            if ((this.onEndGetSecurityUsersAndGroupsDelegate == null)) {
                this.onEndGetSecurityUsersAndGroupsDelegate = new EndOperationDelegate(this.OnEndGetSecurityUsersAndGroups);
            }
            if ((this.onGetSecurityUsersAndGroupsCompletedDelegate == null)) {
                this.onGetSecurityUsersAndGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSecurityUsersAndGroupsCompleted);
            }
            // The order clientIdentifier, then scope, must match the indexes
            // OnBeginGetSecurityUsersAndGroups reads. The call starts the request without waiting
            // for the reply, and the outcome arrives only through
            // GetSecurityUsersAndGroupsCompleted.
            base.InvokeAsync(this.onBeginGetSecurityUsersAndGroupsDelegate, new object[] {
                        clientIdentifier,
                        scope}, this.onEndGetSecurityUsersAndGroupsDelegate, this.onGetSecurityUsersAndGroupsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards an already-built request straight to the channel proxy that ClientBase exposes
        /// as base.Channel; no argument handling happens at this level.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetFTVPAdminSecurity(GetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFTVPAdminSecurity(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps clientIdentifier and scope into a new GetFTVPAdminSecurity request Body. Nothing
        /// is checked, so null arguments are stored on the Body unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetFTVPAdminSecurity(ClientIdentifier clientIdentifier, Scope scope, System.AsyncCallback callback, object asyncState) {
            GetFTVPAdminSecurityRequest inValue = new GetFTVPAdminSecurityRequest();
            inValue.Body = new GetFTVPAdminSecurityRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetFTVPAdminSecurity(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response message; the private overload below splits it into usable
        /// values.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFTVPAdminSecurityResponse ObraTraAdminWebServiceSoap.EndGetFTVPAdminSecurity(System.IAsyncResult result) {
            return base.Channel.EndGetFTVPAdminSecurity(result);
        }
        
        /// <summary>
        /// AdminGroups comes back in the message's ArrayOfString collection type and is handed out
        /// unchanged with errorMessage, while the status code is the return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetFTVPAdminSecurity(System.IAsyncResult result, out ArrayOfString AdminGroups, out string errorMessage) {
            GetFTVPAdminSecurityResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetFTVPAdminSecurity(result);
            AdminGroups = retVal.Body.AdminGroups;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetFTVPAdminSecurityResult;
        }
        
        /// <summary>
        /// Index 0 holds the ClientIdentifier and index 1 the Scope, in the order
        /// GetFTVPAdminSecurityAsync builds the array.
        /// </summary>
        private System.IAsyncResult OnBeginGetFTVPAdminSecurity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            return this.BeginGetFTVPAdminSecurity(clientIdentifier, scope, callback, asyncState);
        }
        
        /// <summary>
        /// Produces Results as {AdminGroups, errorMessage, status}. This is the same three-slot
        /// layout as the security-users call, but slot 0 holds an ArrayOfString instead of a
        /// string.
        /// </summary>
        private object[] OnEndGetFTVPAdminSecurity(System.IAsyncResult result) {
            // The placeholder defaults are replaced by the End call's out values before the array
            // is built.
            ArrayOfString AdminGroups = this.GetDefaultValueForInitialization<ArrayOfString>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetFTVPAdminSecurity(result, out AdminGroups, out errorMessage);
            return new object[] {
                    AdminGroups,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetFTVPAdminSecurityCompleted on the caller's synchronization context. The event
        /// args wrap Results together with the Error, Cancelled and UserState that ClientBase
        /// reported.
        /// </summary>
        private void OnGetFTVPAdminSecurityCompleted(object state) {
            if ((this.GetFTVPAdminSecurityCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFTVPAdminSecurityCompleted(this, new GetFTVPAdminSecurityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that sends a null user state.
        /// </summary>
        public void GetFTVPAdminSecurityAsync(ClientIdentifier clientIdentifier, Scope scope) {
            this.GetFTVPAdminSecurityAsync(clientIdentifier, scope, null);
        }
        
        public void GetFTVPAdminSecurityAsync(ClientIdentifier clientIdentifier, Scope scope, object userState) {
            // These delegates are cached per client instance on first use, the same way as for the
            // other operations.
            if ((this.onBeginGetFTVPAdminSecurityDelegate == null)) {
                this.onBeginGetFTVPAdminSecurityDelegate = new BeginOperationDelegate(this.OnBeginGetFTVPAdminSecurity);
            }
            if ((this.onEndGetFTVPAdminSecurityDelegate == null)) {
                this.onEndGetFTVPAdminSecurityDelegate = new EndOperationDelegate(this.OnEndGetFTVPAdminSecurity);
            }
            if ((this.onGetFTVPAdminSecurityCompletedDelegate == null)) {
                this.onGetFTVPAdminSecurityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFTVPAdminSecurityCompleted);
            }
            // The array order, clientIdentifier then scope, is the contract with
            // OnBeginGetFTVPAdminSecurity.
            base.InvokeAsync(this.onBeginGetFTVPAdminSecurityDelegate, new object[] {
                        clientIdentifier,
                        scope}, this.onEndGetFTVPAdminSecurityDelegate, this.onGetFTVPAdminSecurityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the prepared SetFTVPAdminSecurity request message through the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginSetFTVPAdminSecurity(SetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFTVPAdminSecurity(request, callback, asyncState);
        }
        
        /// <summary>
        /// Places the supplied AdminGroups list on the request Body next to the client and scope;
        /// it is assigned directly, not copied element by element.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSetFTVPAdminSecurity(ClientIdentifier clientIdentifier, Scope scope, ArrayOfString AdminGroups, System.AsyncCallback callback, object asyncState) {
            SetFTVPAdminSecurityRequest inValue = new SetFTVPAdminSecurityRequest();
            inValue.Body = new SetFTVPAdminSecurityRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.AdminGroups = AdminGroups;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginSetFTVPAdminSecurity(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw set response for the private End overload to unpack.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetFTVPAdminSecurityResponse ObraTraAdminWebServiceSoap.EndSetFTVPAdminSecurity(System.IAsyncResult result) {
            return base.Channel.EndSetFTVPAdminSecurity(result);
        }
        
        /// <summary>
        /// Unlike the two Get operations, the response carries nothing beyond errorMessage, so only
        /// one out value and the status code come back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndSetFTVPAdminSecurity(System.IAsyncResult result, out string errorMessage) {
            SetFTVPAdminSecurityResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndSetFTVPAdminSecurity(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.SetFTVPAdminSecurityResult;
        }
        
        /// <summary>
        /// This operation uses three positional values, and index 2 must be the ArrayOfString
        /// passed to SetFTVPAdminSecurityAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetFTVPAdminSecurity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            ArrayOfString AdminGroups = ((ArrayOfString)(inValues[2]));
            return this.BeginSetFTVPAdminSecurity(clientIdentifier, scope, AdminGroups, callback, asyncState);
        }
        
        /// <summary>
        /// Results has two entries here, {errorMessage, status}, one fewer than the Get operations.
        /// Code that reads Results by index must therefore not reuse the Get layouts.
        /// </summary>
        private object[] OnEndSetFTVPAdminSecurity(System.IAsyncResult result) {
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndSetFTVPAdminSecurity(result, out errorMessage);
            return new object[] {
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises SetFTVPAdminSecurityCompleted with the two-entry Results plus ClientBase's Error,
        /// Cancelled and UserState; nothing is raised when no handler is attached.
        /// </summary>
        private void OnSetFTVPAdminSecurityCompleted(object state) {
            if ((this.SetFTVPAdminSecurityCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetFTVPAdminSecurityCompleted(this, new SetFTVPAdminSecurityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the full overload.
        /// </summary>
        public void SetFTVPAdminSecurityAsync(ClientIdentifier clientIdentifier, Scope scope, ArrayOfString AdminGroups) {
            this.SetFTVPAdminSecurityAsync(clientIdentifier, scope, AdminGroups, null);
        }
        
        public void SetFTVPAdminSecurityAsync(ClientIdentifier clientIdentifier, Scope scope, ArrayOfString AdminGroups, object userState) {
            // Same lazy caching of the begin, end and completion delegates as for the other
            // operations.
            if ((this.onBeginSetFTVPAdminSecurityDelegate == null)) {
                this.onBeginSetFTVPAdminSecurityDelegate = new BeginOperationDelegate(this.OnBeginSetFTVPAdminSecurity);
            }
            if ((this.onEndSetFTVPAdminSecurityDelegate == null)) {
                this.onEndSetFTVPAdminSecurityDelegate = new EndOperationDelegate(this.OnEndSetFTVPAdminSecurity);
            }
            if ((this.onSetFTVPAdminSecurityCompletedDelegate == null)) {
                this.onSetFTVPAdminSecurityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFTVPAdminSecurityCompleted);
            }
            // The order clientIdentifier, scope, AdminGroups must line up with indexes 0, 1 and 2
            // in OnBeginSetFTVPAdminSecurity.
            base.InvokeAsync(this.onBeginSetFTVPAdminSecurityDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        AdminGroups}, this.onEndSetFTVPAdminSecurityDelegate, this.onSetFTVPAdminSecurityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hands the GetActivationInfo request message to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetActivationInfo(GetActivationInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActivationInfo(request, callback, asyncState);
        }
        
        /// <summary>
        /// isReadOnlyActivation is a plain bool. GetActivationInfoAsync boxes it into the array,
        /// and OnBeginGetActivationInfo unboxes it before it is placed here on the request Body.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetActivationInfo(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, System.AsyncCallback callback, object asyncState) {
            GetActivationInfoRequest inValue = new GetActivationInfoRequest();
            inValue.Body = new GetActivationInfoRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetActivationInfo(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw GetActivationInfo response from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetActivationInfoResponse ObraTraAdminWebServiceSoap.EndGetActivationInfo(System.IAsyncResult result) {
            return base.Channel.EndGetActivationInfo(result);
        }
        
        /// <summary>
        /// Returns the ActivationInfo object from the Body, errorMessage, and the status code as
        /// the method's result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetActivationInfo(System.IAsyncResult result, out ActivationInfo activationInfo, out string errorMessage) {
            GetActivationInfoResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetActivationInfo(result);
            activationInfo = retVal.Body.activationInfo;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetActivationInfoResult;
        }
        
        private System.IAsyncResult OnBeginGetActivationInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            // Unboxing requires a boxed bool at index 1. A null there throws
            // NullReferenceException, and any other type throws InvalidCastException.
            bool isReadOnlyActivation = ((bool)(inValues[1]));
            return this.BeginGetActivationInfo(clientIdentifier, isReadOnlyActivation, callback, asyncState);
        }
        
        private object[] OnEndGetActivationInfo(System.IAsyncResult result) {
            // The default(ActivationInfo) placeholder is overwritten by the End call's out value.
            ActivationInfo activationInfo = this.GetDefaultValueForInitialization<ActivationInfo>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetActivationInfo(result, out activationInfo, out errorMessage);
            // Results layout is {activationInfo, errorMessage, status}, the layout the
            // GetActivationInfo completed-event args receive.
            return new object[] {
                    activationInfo,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetActivationInfoCompleted on the captured synchronization context when a handler
        /// is attached.
        /// </summary>
        private void OnGetActivationInfoCompleted(object state) {
            if ((this.GetActivationInfoCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetActivationInfoCompleted(this, new GetActivationInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state.
        /// </summary>
        public void GetActivationInfoAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation) {
            this.GetActivationInfoAsync(clientIdentifier, isReadOnlyActivation, null);
        }
        
        public void GetActivationInfoAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, object userState) {
            // Delegates are created once per client and then reused.
            if ((this.onBeginGetActivationInfoDelegate == null)) {
                this.onBeginGetActivationInfoDelegate = new BeginOperationDelegate(this.OnBeginGetActivationInfo);
            }
            if ((this.onEndGetActivationInfoDelegate == null)) {
                this.onEndGetActivationInfoDelegate = new EndOperationDelegate(this.OnEndGetActivationInfo);
            }
            if ((this.onGetActivationInfoCompletedDelegate == null)) {
                this.onGetActivationInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActivationInfoCompleted);
            }
            // The order clientIdentifier then isReadOnlyActivation matches the indexes
            // OnBeginGetActivationInfo reads.
            base.InvokeAsync(this.onBeginGetActivationInfoDelegate, new object[] {
                        clientIdentifier,
                        isReadOnlyActivation}, this.onEndGetActivationInfoDelegate, this.onGetActivationInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hands the RequestActivation request message to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginRequestActivation(RequestActivationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRequestActivation(request, callback, asyncState);
        }
        
        /// <summary>
        /// numberOfActivation is copied onto the Body without any range check, so zero or negative
        /// counts go into the request exactly as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginRequestActivation(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, System.AsyncCallback callback, object asyncState) {
            RequestActivationRequest inValue = new RequestActivationRequest();
            inValue.Body = new RequestActivationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            inValue.Body.numberOfActivation = numberOfActivation;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginRequestActivation(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RequestActivationResponse ObraTraAdminWebServiceSoap.EndRequestActivation(System.IAsyncResult result) {
            return base.Channel.EndRequestActivation(result);
        }
        
        /// <summary>
        /// The retrieved count is read from its own reply field, separate from the count that was
        /// asked for. For example, RequestActivationAsync(id, false, 5) sends numberOfActivation =
        /// 5; if the reply Body holds numberOfActivationRetrieved = 3, this sets the out value to 3
        /// and returns the reply's status code.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndRequestActivation(System.IAsyncResult result, out int numberOfActivationRetrieved, out string errorMessage) {
            RequestActivationResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndRequestActivation(result);
            numberOfActivationRetrieved = retVal.Body.numberOfActivationRetrieved;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.RequestActivationResult;
        }
        
        private System.IAsyncResult OnBeginRequestActivation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            bool isReadOnlyActivation = ((bool)(inValues[1]));
            // Unboxes an int at index 2; a null element there throws NullReferenceException.
            int numberOfActivation = ((int)(inValues[2]));
            return this.BeginRequestActivation(clientIdentifier, isReadOnlyActivation, numberOfActivation, callback, asyncState);
        }
        
        private object[] OnEndRequestActivation(System.IAsyncResult result) {
            // default(int) is 0, but the End call overwrites it, so any 0 seen in Results comes
            // from the reply itself.
            int numberOfActivationRetrieved = this.GetDefaultValueForInitialization<int>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndRequestActivation(result, out numberOfActivationRetrieved, out errorMessage);
            // Results layout is {numberOfActivationRetrieved, errorMessage, status}.
            return new object[] {
                    numberOfActivationRetrieved,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises RequestActivationCompleted with ClientBase's results, error, cancel flag and user
        /// state.
        /// </summary>
        private void OnRequestActivationCompleted(object state) {
            if ((this.RequestActivationCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.RequestActivationCompleted(this, new RequestActivationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state, so the completed handler sees UserState as null.
        /// </summary>
        public void RequestActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation) {
            this.RequestActivationAsync(clientIdentifier, isReadOnlyActivation, numberOfActivation, null);
        }
        
        public void RequestActivationAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, object userState) {
            // The three delegates are cached on first use and shared by every later
            // RequestActivation call on this client.
            if ((this.onBeginRequestActivationDelegate == null)) {
                this.onBeginRequestActivationDelegate = new BeginOperationDelegate(this.OnBeginRequestActivation);
            }
            if ((this.onEndRequestActivationDelegate == null)) {
                this.onEndRequestActivationDelegate = new EndOperationDelegate(this.OnEndRequestActivation);
            }
            if ((this.onRequestActivationCompletedDelegate == null)) {
                this.onRequestActivationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRequestActivationCompleted);
            }
            // Example: RequestActivationAsync(id, true, 2, token) builds {id, true, 2}.
            // OnBeginRequestActivation reads id at 0, true at 1 and 2 at 2, and token comes back
            // as UserState in RequestActivationCompleted.
            base.InvokeAsync(this.onBeginRequestActivationDelegate, new object[] {
                        clientIdentifier,
                        isReadOnlyActivation,
                        numberOfActivation}, this.onEndRequestActivationDelegate, this.onRequestActivationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hands the GetNumberOfRequestedLicenses request message to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginGetNumberOfRequestedLicenses(GetNumberOfRequestedLicensesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNumberOfRequestedLicenses(request, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the same two inputs as GetActivationInfo but builds its own request type, so the
        /// two calls go through different channel operations even with identical arguments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetNumberOfRequestedLicenses(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, System.AsyncCallback callback, object asyncState) {
            GetNumberOfRequestedLicensesRequest inValue = new GetNumberOfRequestedLicensesRequest();
            inValue.Body = new GetNumberOfRequestedLicensesRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginGetNumberOfRequestedLicenses(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw license-count response from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNumberOfRequestedLicensesResponse ObraTraAdminWebServiceSoap.EndGetNumberOfRequestedLicenses(System.IAsyncResult result) {
            return base.Channel.EndGetNumberOfRequestedLicenses(result);
        }
        
        /// <summary>
        /// Reads the count from the reply's numberOfActivationRetrieved field, as
        /// EndRequestActivation does. Both operations therefore give Results shaped {int, string,
        /// status}.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetNumberOfRequestedLicenses(System.IAsyncResult result, out int numberOfActivationRetrieved, out string errorMessage) {
            GetNumberOfRequestedLicensesResponse retVal = ((ObraTraAdminWebServiceSoap)(this)).EndGetNumberOfRequestedLicenses(result);
            numberOfActivationRetrieved = retVal.Body.numberOfActivationRetrieved;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetNumberOfRequestedLicensesResult;
        }
        
        private System.IAsyncResult OnBeginGetNumberOfRequestedLicenses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            // Index 1 must be a boxed bool; a null or another type fails this unboxing.
            bool isReadOnlyActivation = ((bool)(inValues[1]));
            return this.BeginGetNumberOfRequestedLicenses(clientIdentifier, isReadOnlyActivation, callback, asyncState);
        }
        
        private object[] OnEndGetNumberOfRequestedLicenses(System.IAsyncResult result) {
            // The zero placeholder is replaced by the count from the reply before the array is
            // built.
            int numberOfActivationRetrieved = this.GetDefaultValueForInitialization<int>();
            string errorMessage = this.GetDefaultValueForInitialization<string>();
            ConfigServiceStatusCode retVal = this.EndGetNumberOfRequestedLicenses(result, out numberOfActivationRetrieved, out errorMessage);
            // Results layout is {numberOfActivationRetrieved, errorMessage, status}.
            return new object[] {
                    numberOfActivationRetrieved,
                    errorMessage,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetNumberOfRequestedLicensesCompleted when a handler is attached; otherwise the
        /// results are discarded.
        /// </summary>
        private void OnGetNumberOfRequestedLicensesCompleted(object state) {
            if ((this.GetNumberOfRequestedLicensesCompleted != null)) {
                System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNumberOfRequestedLicensesCompleted(this, new GetNumberOfRequestedLicensesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state.
        /// </summary>
        public void GetNumberOfRequestedLicensesAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation) {
            this.GetNumberOfRequestedLicensesAsync(clientIdentifier, isReadOnlyActivation, null);
        }
        
        public void GetNumberOfRequestedLicensesAsync(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, object userState) {
            // Delegates are created lazily and reused across calls.
            if ((this.onBeginGetNumberOfRequestedLicensesDelegate == null)) {
                this.onBeginGetNumberOfRequestedLicensesDelegate = new BeginOperationDelegate(this.OnBeginGetNumberOfRequestedLicenses);
            }
            if ((this.onEndGetNumberOfRequestedLicensesDelegate == null)) {
                this.onEndGetNumberOfRequestedLicensesDelegate = new EndOperationDelegate(this.OnEndGetNumberOfRequestedLicenses);
            }
            if ((this.onGetNumberOfRequestedLicensesCompletedDelegate == null)) {
                this.onGetNumberOfRequestedLicensesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNumberOfRequestedLicensesCompleted);
            }
            // The order clientIdentifier then isReadOnlyActivation must match
            // OnBeginGetNumberOfRequestedLicenses.
            base.InvokeAsync(this.onBeginGetNumberOfRequestedLicensesDelegate, new object[] {
                        clientIdentifier,
                        isReadOnlyActivation}, this.onEndGetNumberOfRequestedLicensesDelegate, this.onGetNumberOfRequestedLicensesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hands the ReleaseActivation request message to the channel proxy.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminWebServiceSoap.BeginReleaseActivation(ReleaseActivationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReleaseActivation(request, callback, asyncState);
        }
        
        /// <summary>
        /// Mirrors BeginRequestActivation, placing the same three inputs on the Body, but wraps
        /// them in a ReleaseActivation request so the channel sends them to the release operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginReleaseActivation(ClientIdentifier clientIdentifier, bool isReadOnlyActivation, int numberOfActivation, System.AsyncCallback callback, object asyncState) {
            ReleaseActivationRequest inValue = new ReleaseActivationRequest();
            inValue.Body = new ReleaseActivationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.isReadOnlyActivation = isReadOnlyActivation;
            inValue.Body.numberOfActivation = numberOfActivation;
            return ((ObraTraAdminWebServiceSoap)(this)).BeginReleaseActivation(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw release response from the channel and leaves its Body unopened.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReleaseActivationResponse ObraTraAdminWebServiceSoap.EndReleaseActivation(System.IAsyncResult result) {
            return base.Channel.EndReleaseActivation(result);
        }
    }
}
