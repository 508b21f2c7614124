/*
 * Lets a client call the admin SOAP service through WCF, using both the event-based pattern and
 * Begin/End pairs. GetClientConnectionsAsync, OpenAsync and CloseAsync each hand
 * ClientBase.InvokeAsync three delegates: a begin step, an end step that turns the reply into an
 * object array, and a completion step that raises the matching event. Each delegate is built on
 * first use, kept in a field and reused. The contract's Begin/End pairs go through base.Channel,
 * which the CreateChannel override supplies as the nested channel class. That class passes every
 * call to ChannelBase.BeginInvoke and EndInvoke under an operation name string.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>, ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap {
        
        /// <summary>
        /// Explicit interface implementation of the End half of GetClientConnections. It forwards
        /// the IAsyncResult to the channel and returns the whole response, leaving it unpacked. The
        /// private overload below splits that response into a list and a status code.
        /// EditorBrowsable Advanced only hides the member from editor completion lists and does not
        /// limit access.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndGetClientConnections(System.IAsyncResult result) {
            // base.Channel is the object returned by the CreateChannel override below. The call
            // therefore lands in the nested channel's EndGetClientConnections, which casts the
            // EndInvoke result to GetClientConnectionsResponse.
            return base.Channel.EndGetClientConnections(result);
        }
        
        /// <summary>
        /// Splits the reply in two: the connection list goes out through clientConnections, and the
        /// service's status code is the return value. It reaches the explicit implementation above
        /// by casting this to the interface, because an explicitly implemented member cannot be
        /// called through the class type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode EndGetClientConnections(System.IAsyncResult result, out System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.VPAdminWebService.ClientConnection> clientConnections) {
            // Both following lines read through retVal.Body, and nothing here substitutes defaults
            // if it is null.
            ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndGetClientConnections(result);
            // The collection from the response body is handed out as the same object, with no copy
            // made at this point.
            clientConnections = retVal.Body.clientConnections;
            return retVal.Body.GetClientConnectionsResult;
        }
        
        /// <summary>
        /// Begin step given to InvokeAsync. inValues is ignored because GetClientConnectionsAsync
        /// passes null for it. callback and asyncState are what InvokeAsync needs to reach the end
        /// step later, and they are passed on to the two-argument BeginGetClientConnections
        /// overload of this class.
        /// </summary>
        private System.IAsyncResult OnBeginGetClientConnections(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetClientConnections(callback, asyncState);
        }
        
        /// <summary>
        /// End step given to InvokeAsync: turns the typed result into the object array that
        /// InvokeAsync stores as Results in its completed arguments.
        /// </summary>
        private object[] OnEndGetClientConnections(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(T), which is null for this
            // collection type. The out argument on the next line replaces it whenever
            // EndGetClientConnections returns normally. If that call throws, the exception leaves
            // this method and the value is never used.
            System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.VPAdminWebService.ClientConnection> clientConnections = base.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.VPAdminWebService.ClientConnection>>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndGetClientConnections(result, out clientConnections);
            // Index 0 holds the connection list and index 1 holds the status code.
            // GetClientConnectionsCompletedEventArgs receives this array as e.Results, so both
            // sides must agree on this order. Swapping the entries would hand each value to the
            // wrong reader.
            return new object[] {
                    clientConnections,
                    retVal};
        }
        
        /// <summary>
        /// Completion step. InvokeAsync calls it with its InvokeAsyncCompletedEventArgs as state
        /// once the begin and end steps have run or failed.
        /// </summary>
        private void OnGetClientConnectionsCompleted(object state) {
            // When GetClientConnectionsCompleted has no handler the completion is dropped without notice. Any error from the call is
            // then lost, because nothing else in this path rethrows it.
            if ((this.GetClientConnectionsCompleted != null)) {
                // The cast holds because this method is only wrapped in the SendOrPostCallback
                // handed to InvokeAsync above, and InvokeAsync passes that type as state.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are copied across unchanged. A handler should
                // check e.Error before using results, because the end step's array exists only
                // when that step returned normally.
                this.GetClientConnectionsCompleted(this, new GetClientConnectionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Several calls started this way cannot
        /// be told apart by state in the completed handler.
        /// </summary>
        public void GetClientConnectionsAsync() {
            this.GetClientConnectionsAsync(null);
        }
        
        /// <summary>
        /// Returns once InvokeAsync has started the call. The outcome arrives later through
        /// GetClientConnectionsCompleted, carrying userState back so the caller can match it to
        /// this request.
        /// </summary>
        public void GetClientConnectionsAsync(object userState) {
            // Each delegate is built only when its field is still null. Repeat calls therefore
            // reuse the same three instances, and each instance wraps the same private method
            // every time.
            if ((this.onBeginGetClientConnectionsDelegate == null)) {
                this.onBeginGetClientConnectionsDelegate = new BeginOperationDelegate(this.OnBeginGetClientConnections);
            }
            if ((this.onEndGetClientConnectionsDelegate == null)) {
                this.onEndGetClientConnectionsDelegate = new EndOperationDelegate(this.OnEndGetClientConnections);
            }
            if ((this.onGetClientConnectionsCompletedDelegate == null)) {
                this.onGetClientConnectionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClientConnectionsCompleted);
            }
            // inValues is null because this path sends no request arguments, which matches
            // OnBeginGetClientConnections ignoring them. The order of the arguments is begin step,
            // arguments, end step, completion step, state.
            base.InvokeAsync(this.onBeginGetClientConnectionsDelegate, null, this.onEndGetClientConnectionsDelegate, this.onGetClientConnectionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin step for opening. The cast to ICommunicationObject is needed because ClientBase
        /// implements BeginOpen explicitly on that interface.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// EndOpen must receive the IAsyncResult that BeginOpen returned. Opening yields no values,
        /// so the end step returns null and the completed arguments carry no results.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// Raises OpenCompleted with plain AsyncCompletedEventArgs, because an open produces no
        /// results to pass on.
        /// </summary>
        private void OnOpenCompleted(object state) {
            // When OpenCompleted has no handler nothing is raised, and an open failure in e.Error goes unseen.
            if ((this.OpenCompleted != null)) {
                // Same cast as in OnGetClientConnectionsCompleted: InvokeAsync supplies this type
                // as state.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the overload below with a null userState.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Opens the client's communication object through InvokeAsync. Its three delegates have
        /// their own cached fields, separate from those used for GetClientConnectionsAsync and
        /// CloseAsync.
        /// </summary>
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
            // Null inValues matches OnBeginOpen, which ignores them. The outcome is reported
            // through OpenCompleted together with the given userState.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Close counterpart of OnBeginOpen. It reaches BeginClose through ICommunicationObject for
        /// the same reason.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Closing yields no values, so null is returned and the completed event gets no Results.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// Same shape as OnOpenCompleted, but for the close operation.
        /// </summary>
        private void OnCloseCompleted(object state) {
            // When CloseCompleted has no handler no completion is raised, and a close error is lost.
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the overload below with a null userState.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Closes the client asynchronously, with delegates cached in fields of their own. The
        /// outcome is reported through CloseAsync's completion step.
        /// </summary>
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
        
        /// <summary>
        /// ClientBase calls this override to get the object behind base.Channel. Returning the
        /// nested class sends every contract call through ChannelBase.BeginInvoke and EndInvoke by
        /// operation name.
        /// </summary>
        protected override ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap CreateChannel() {
            return new ObraTraAdminWebServiceSoapClientChannel(this);
        }
        
        /// <summary>
        /// Implements each contract operation as a Begin/End pair. A Begin method puts its request,
        /// if it takes one, into an object array and calls BeginInvoke with the operation's name.
        /// The matching End method calls EndInvoke with the same name and casts the returned object
        /// to the reply type. The End call expects the IAsyncResult from its own Begin.
        /// </summary>
        private class ObraTraAdminWebServiceSoapClientChannel : ChannelBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>, ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap {
            
            /// <summary>
            /// Hands the owning client to ChannelBase, whose BeginInvoke and EndInvoke carry out
            /// the calls made by the methods below.
            /// </summary>
            public ObraTraAdminWebServiceSoapClientChannel(System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap> client) : 
                    base(client) {
            }

            /// <summary>
            /// The array has one element because the operation takes a single request object.
            /// callback runs when the reply is ready, and asyncState comes back as the
            /// IAsyncResult's AsyncState.
            /// </summary>
            public System.IAsyncResult BeginBeginSession(ObraTra.Client.Util.VPAdminWebService.BeginSessionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                // The string BeginSession names the contract operation and is repeated exactly in
                // EndBeginSession. A mismatch between the two strings would split one call across
                // two operation names.
                System.IAsyncResult _result = base.BeginInvoke("BeginSession", _args, callback, asyncState);
                return _result;
            }

            public ObraTra.Client.Util.VPAdminWebService.BeginSessionResponse EndBeginSession(System.IAsyncResult result) {
                // The array is empty because this operation has no out or ref parameters for
                // EndInvoke to fill.
                object[] _args = new object[0];
                // EndInvoke returns object. A service fault surfaces here as an exception rather
                // than as a response, and a reply of any other type fails the cast with
                // InvalidCastException.
                ObraTra.Client.Util.VPAdminWebService.BeginSessionResponse _result = ((ObraTra.Client.Util.VPAdminWebService.BeginSessionResponse)(base.EndInvoke("BeginSession", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The method name adds the Begin prefix to the operation name EndSession, and that
            /// operation name is the string passed to BeginInvoke.
            /// </summary>
            public System.IAsyncResult BeginEndSession(ObraTra.Client.Util.VPAdminWebService.EndSessionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("EndSession", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// This name doubles the End prefix, but EndInvoke still receives only the operation
            /// name EndSession, the same string BeginEndSession used.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.EndSessionResponse EndEndSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.EndSessionResponse _result = ((ObraTra.Client.Util.VPAdminWebService.EndSessionResponse)(base.EndInvoke("EndSession", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// TerminateSession takes no request, so the argument array is empty and only callback
            /// and asyncState are passed on.
            /// </summary>
            public System.IAsyncResult BeginTerminateSession(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("TerminateSession", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unlike the other End methods, this one returns the status code itself rather than a
            /// response wrapper. The cast unboxes the object from EndInvoke, so that object must be
            /// a boxed ConfigServiceStatusCode.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode EndTerminateSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode _result = ((ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode)(base.EndInvoke("TerminateSession", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The PingRequest reference goes into the array as given, and no null check is made at
            /// this layer.
            /// </summary>
            public System.IAsyncResult BeginPing(ObraTra.Client.Util.VPAdminWebService.PingRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("Ping", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Expects the IAsyncResult returned by BeginPing. The string Ping matches the one in
            /// BeginPing.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.PingResponse EndPing(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.PingResponse _result = ((ObraTra.Client.Util.VPAdminWebService.PingResponse)(base.EndInvoke("Ping", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same one-request layout. This layer does not inspect or change the request's
            /// contents.
            /// </summary>
            public System.IAsyncResult BeginGetNumberOfApplications(ObraTra.Client.Util.VPAdminWebService.GetNumberOfApplicationsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetNumberOfApplications", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the whole response object, and reading any count out of it is left to the
            /// caller.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetNumberOfApplicationsResponse EndGetNumberOfApplications(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetNumberOfApplicationsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetNumberOfApplicationsResponse)(base.EndInvoke("GetNumberOfApplications", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The string GetApplications is the only link to the contract operation. Renaming
            /// either the method or the string without the other separates them.
            /// </summary>
            public System.IAsyncResult BeginGetApplications(ObraTra.Client.Util.VPAdminWebService.GetApplicationsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetApplications", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// As with every End method in the Begin/End pattern, calling it before the operation
            /// completes waits for the reply.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetApplicationsResponse EndGetApplications(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetApplicationsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetApplicationsResponse)(base.EndInvoke("GetApplications", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// asyncState is not read here. It only travels through to the callback's IAsyncResult.
            /// </summary>
            public System.IAsyncResult BeginGetDisplays(ObraTra.Client.Util.VPAdminWebService.GetDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetDisplays", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// The cast target GetDisplaysResponse has to match the reply type of the GetDisplays
            /// operation.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetDisplaysResponse EndGetDisplays(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetDisplaysResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetDisplaysResponse)(base.EndInvoke("GetDisplays", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// PublishDisplays has its own operation name, distinct from StopPublishDisplays and
            /// GetPublishResult further down.
            /// </summary>
            public System.IAsyncResult BeginPublishDisplays(ObraTra.Client.Util.VPAdminWebService.PublishDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("PublishDisplays", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Returns the typed reply, or throws from EndInvoke if the call faulted.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.PublishDisplaysResponse EndPublishDisplays(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.PublishDisplaysResponse _result = ((ObraTra.Client.Util.VPAdminWebService.PublishDisplaysResponse)(base.EndInvoke("PublishDisplays", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout, with the request at index 0 and the operation name GetEvents.
            /// </summary>
            public System.IAsyncResult BeginGetEvents(ObraTra.Client.Util.VPAdminWebService.GetEventsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetEvents", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The result is cast straight to GetEventsResponse, and no empty-reply default is
            /// supplied here.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetEventsResponse EndGetEvents(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetEventsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetEventsResponse)(base.EndInvoke("GetEvents", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// GetPublishResult is a separate operation with its own request type, sent by its own
            /// BeginInvoke call.
            /// </summary>
            public System.IAsyncResult BeginGetPublishResult(ObraTra.Client.Util.VPAdminWebService.GetPublishResultRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetPublishResult", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Needs the IAsyncResult that BeginGetPublishResult returned.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetPublishResultResponse EndGetPublishResult(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetPublishResultResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetPublishResultResponse)(base.EndInvoke("GetPublishResult", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The string StopPublishDisplays differs from PublishDisplays, so the two are never
            /// confused at dispatch.
            /// </summary>
            public System.IAsyncResult BeginStopPublishDisplays(ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("StopPublishDisplays", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to StopPublishDisplaysResponse, the reply type of this operation alone.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysResponse EndStopPublishDisplays(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysResponse _result = ((ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysResponse)(base.EndInvoke("StopPublishDisplays", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The AddUser request object is passed on by reference in the array, with no copy made
            /// here.
            /// </summary>
            public System.IAsyncResult BeginAddUser(ObraTra.Client.Util.VPAdminWebService.AddUserRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AddUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Faults raised by AddUser reach the caller as exceptions from this EndInvoke call.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.AddUserResponse EndAddUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.AddUserResponse _result = ((ObraTra.Client.Util.VPAdminWebService.AddUserResponse)(base.EndInvoke("AddUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The getter and setter for secured applications use separate operation names and
            /// request types.
            /// </summary>
            public System.IAsyncResult BeginGetSecuredApplication(ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetSecuredApplication", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Returns GetSecuredApplicationResponse, which is distinct from the setter's reply
            /// type.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationResponse EndGetSecuredApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationResponse)(base.EndInvoke("GetSecuredApplication", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same one-request layout under the name SetSecuredApplication.
            /// </summary>
            public System.IAsyncResult BeginSetSecuredApplication(ObraTra.Client.Util.VPAdminWebService.SetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SetSecuredApplication", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to SetSecuredApplicationResponse, not the getter's response type.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.SetSecuredApplicationResponse EndSetSecuredApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.SetSecuredApplicationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.SetSecuredApplicationResponse)(base.EndInvoke("SetSecuredApplication", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The request sits at index 0, matching the operation's single parameter.
            /// </summary>
            public System.IAsyncResult BeginSetObjectSecurity(ObraTra.Client.Util.VPAdminWebService.SetObjectSecurityRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SetObjectSecurity", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// EndInvoke uses the same name, SetObjectSecurity, as BeginSetObjectSecurity.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.SetObjectSecurityResponse EndSetObjectSecurity(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.SetObjectSecurityResponse _result = ((ObraTra.Client.Util.VPAdminWebService.SetObjectSecurityResponse)(base.EndInvoke("SetObjectSecurity", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// GetAdminSecuritySetting uses the singular name in its string, unlike
            /// GetRuntimeSecuritySettings below.
            /// </summary>
            public System.IAsyncResult BeginGetAdminSecuritySetting(ObraTra.Client.Util.VPAdminWebService.GetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetAdminSecuritySetting", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Cast target and string both use the singular Setting form.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetAdminSecuritySettingResponse EndGetAdminSecuritySetting(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetAdminSecuritySettingResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetAdminSecuritySettingResponse)(base.EndInvoke("GetAdminSecuritySetting", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The plural Settings form is part of the operation name and must match exactly.
            /// </summary>
            public System.IAsyncResult BeginGetRuntimeSecuritySettings(ObraTra.Client.Util.VPAdminWebService.GetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetRuntimeSecuritySettings", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns GetRuntimeSecuritySettingsResponse, or throws if the call faulted.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetRuntimeSecuritySettingsResponse EndGetRuntimeSecuritySettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetRuntimeSecuritySettingsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetRuntimeSecuritySettingsResponse)(base.EndInvoke("GetRuntimeSecuritySettings", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The singular name here pairs with GetAdminSecuritySetting above.
            /// </summary>
            public System.IAsyncResult BeginSetAdminSecuritySetting(ObraTra.Client.Util.VPAdminWebService.SetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SetAdminSecuritySetting", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Needs the IAsyncResult returned by BeginSetAdminSecuritySetting.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.SetAdminSecuritySettingResponse EndSetAdminSecuritySetting(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.SetAdminSecuritySettingResponse _result = ((ObraTra.Client.Util.VPAdminWebService.SetAdminSecuritySettingResponse)(base.EndInvoke("SetAdminSecuritySetting", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The plural name pairs with GetRuntimeSecuritySettings.
            /// </summary>
            public System.IAsyncResult BeginSetRuntimeSecuritySettings(ObraTra.Client.Util.VPAdminWebService.SetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SetRuntimeSecuritySettings", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to SetRuntimeSecuritySettingsResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.SetRuntimeSecuritySettingsResponse EndSetRuntimeSecuritySettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.SetRuntimeSecuritySettingsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.SetRuntimeSecuritySettingsResponse)(base.EndInvoke("SetRuntimeSecuritySettings", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name GetSecurityUsersAndGroups.
            /// </summary>
            public System.IAsyncResult BeginGetSecurityUsersAndGroups(ObraTra.Client.Util.VPAdminWebService.GetSecurityUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetSecurityUsersAndGroups", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Returns the whole response, and any list in it is read by the caller.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetSecurityUsersAndGroupsResponse EndGetSecurityUsersAndGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetSecurityUsersAndGroupsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetSecurityUsersAndGroupsResponse)(base.EndInvoke("GetSecurityUsersAndGroups", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The operation name GetFTVPAdminSecurity is used exactly as it stands.
            /// </summary>
            public System.IAsyncResult BeginGetFTVPAdminSecurity(ObraTra.Client.Util.VPAdminWebService.GetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetFTVPAdminSecurity", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to GetFTVPAdminSecurityResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetFTVPAdminSecurityResponse EndGetFTVPAdminSecurity(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetFTVPAdminSecurityResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetFTVPAdminSecurityResponse)(base.EndInvoke("GetFTVPAdminSecurity", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The setter uses the matching name SetFTVPAdminSecurity.
            /// </summary>
            public System.IAsyncResult BeginSetFTVPAdminSecurity(ObraTra.Client.Util.VPAdminWebService.SetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SetFTVPAdminSecurity", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Needs the IAsyncResult from BeginSetFTVPAdminSecurity.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.SetFTVPAdminSecurityResponse EndSetFTVPAdminSecurity(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.SetFTVPAdminSecurityResponse _result = ((ObraTra.Client.Util.VPAdminWebService.SetFTVPAdminSecurityResponse)(base.EndInvoke("SetFTVPAdminSecurity", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same one-request layout under the name GetActivationInfo.
            /// </summary>
            public System.IAsyncResult BeginGetActivationInfo(ObraTra.Client.Util.VPAdminWebService.GetActivationInfoRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetActivationInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to GetActivationInfoResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetActivationInfoResponse EndGetActivationInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetActivationInfoResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetActivationInfoResponse)(base.EndInvoke("GetActivationInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// RequestActivation, ReleaseActivation and ApplyActivation are three separate
            /// operation names, each with its own request type.
            /// </summary>
            public System.IAsyncResult BeginRequestActivation(ObraTra.Client.Util.VPAdminWebService.RequestActivationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("RequestActivation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns RequestActivationResponse, or throws if the call faulted.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.RequestActivationResponse EndRequestActivation(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.RequestActivationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.RequestActivationResponse)(base.EndInvoke("RequestActivation", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name GetNumberOfRequestedLicenses.
            /// </summary>
            public System.IAsyncResult BeginGetNumberOfRequestedLicenses(ObraTra.Client.Util.VPAdminWebService.GetNumberOfRequestedLicensesRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetNumberOfRequestedLicenses", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The whole response is returned and no number is extracted here.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetNumberOfRequestedLicensesResponse EndGetNumberOfRequestedLicenses(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetNumberOfRequestedLicensesResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetNumberOfRequestedLicensesResponse)(base.EndInvoke("GetNumberOfRequestedLicenses", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The ReleaseActivation request goes into the array as given.
            /// </summary>
            public System.IAsyncResult BeginReleaseActivation(ObraTra.Client.Util.VPAdminWebService.ReleaseActivationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ReleaseActivation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to ReleaseActivationResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.ReleaseActivationResponse EndReleaseActivation(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.ReleaseActivationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.ReleaseActivationResponse)(base.EndInvoke("ReleaseActivation", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name ApplyActivation.
            /// </summary>
            public System.IAsyncResult BeginApplyActivation(ObraTra.Client.Util.VPAdminWebService.ApplyActivationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ApplyActivation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Needs the IAsyncResult from BeginApplyActivation.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.ApplyActivationResponse EndApplyActivation(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.ApplyActivationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.ApplyActivationResponse)(base.EndInvoke("ApplyActivation", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// GetClientLicense and ReturnClientLicense are separate operations, each with its own
            /// string and types.
            /// </summary>
            public System.IAsyncResult BeginGetClientLicense(ObraTra.Client.Util.VPAdminWebService.GetClientLicenseRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetClientLicense", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to GetClientLicenseResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetClientLicenseResponse EndGetClientLicense(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetClientLicenseResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetClientLicenseResponse)(base.EndInvoke("GetClientLicense", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name ReturnClientLicense.
            /// </summary>
            public System.IAsyncResult BeginReturnClientLicense(ObraTra.Client.Util.VPAdminWebService.ReturnClientLicenseRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ReturnClientLicense", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Returns ReturnClientLicenseResponse, or throws if the call faulted.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.ReturnClientLicenseResponse EndReturnClientLicense(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.ReturnClientLicenseResponse _result = ((ObraTra.Client.Util.VPAdminWebService.ReturnClientLicenseResponse)(base.EndInvoke("ReturnClientLicense", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// StartViewApplication, GetRunningViewApplication and StopViewApplication are each
            /// dispatched by their own name.
            /// </summary>
            public System.IAsyncResult BeginStartViewApplication(ObraTra.Client.Util.VPAdminWebService.StartViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("StartViewApplication", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to StartViewApplicationResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.StartViewApplicationResponse EndStartViewApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.StartViewApplicationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.StartViewApplicationResponse)(base.EndInvoke("StartViewApplication", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name GetRunningViewApplication.
            /// </summary>
            public System.IAsyncResult BeginGetRunningViewApplication(ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetRunningViewApplication", _args, callback, asyncState);
                return _result;
            }

            /// <summary>
            /// Needs the IAsyncResult from BeginGetRunningViewApplication.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationResponse EndGetRunningViewApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationResponse)(base.EndInvoke("GetRunningViewApplication", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout under the name StopViewApplication.
            /// </summary>
            public System.IAsyncResult BeginStopViewApplication(ObraTra.Client.Util.VPAdminWebService.StopViewApplicationRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("StopViewApplication", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts to StopViewApplicationResponse.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.StopViewApplicationResponse EndStopViewApplication(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.StopViewApplicationResponse _result = ((ObraTra.Client.Util.VPAdminWebService.StopViewApplicationResponse)(base.EndInvoke("StopViewApplication", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes a GetClientConnectionsRequest, unlike the two-argument
            /// BeginGetClientConnections overload that OnBeginGetClientConnections calls on the
            /// client.
            /// </summary>
            public System.IAsyncResult BeginGetClientConnections(ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetClientConnections", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// base.Channel.EndGetClientConnections in the client reaches this method. The response
            /// it returns is what the private overload splits into the list and the status code.
            /// </summary>
            public ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsResponse EndGetClientConnections(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsResponse _result = ((ObraTra.Client.Util.VPAdminWebService.GetClientConnectionsResponse)(base.EndInvoke("GetClientConnections", _args, result)));
                return _result;
            }
        }
    }
}
