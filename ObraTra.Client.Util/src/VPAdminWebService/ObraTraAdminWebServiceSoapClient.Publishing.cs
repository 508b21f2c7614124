namespace ObraTra.Client.Util.VPAdminWebService {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>, ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap {
        
        /// <summary>
        /// Runs as the end delegate for GetDisplaysAsync, on the thread that finished the channel
        /// call. ClientBase hands the completion callback a single object[] as Results, so the five
        /// out values and the status code are packed into one array here.
        /// </summary>
        private object[] OnEndGetDisplays(System.IAsyncResult result) {
            // These defaults are replaced by the out arguments of EndGetDisplays before anything
            // reads them.
            ObraTra.Client.Util.VPAdminWebService.FTViewApplication application = base.GetDefaultValueForInitialization<ObraTra.Client.Util.VPAdminWebService.FTViewApplication>();
            bool reloadExistingApplication = base.GetDefaultValueForInitialization<bool>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            bool isApplicationCrop = base.GetDefaultValueForInitialization<bool>();
            string certificateSerialNumber = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndGetDisplays(result, out application, out reloadExistingApplication, out errorMessage, out isApplicationCrop, out certificateSerialNumber);
            // The slot order is the contract with GetDisplaysCompletedEventArgs, which gets this
            // array unchanged as Results. The status code is last, at index 5, so adding an out
            // value moves it.
            object[] returnValue = new object[6];
            returnValue[0] = application;
            returnValue[1] = reloadExistingApplication;
            returnValue[2] = errorMessage;
            returnValue[3] = isApplicationCrop;
            returnValue[4] = certificateSerialNumber;
            returnValue[5] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// ClientBase posts this through the synchronization context that was current when
        /// InvokeAsync was called, so a call started on the UI thread completes there. With no
        /// subscriber, the result and any error are dropped without notice.
        /// </summary>
        private void OnGetDisplaysCompleted(object state) {
            if ((this.GetDisplaysCompleted != null)) {
                // The cast holds because ClientBase passes its own InvokeAsyncCompletedEventArgs
                // as the state of this callback.
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.GetDisplaysCompleted(this, new GetDisplaysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Sends a null userState. Use the other overload to tell apart calls that run at once,
        /// because UserState comes back on the completed event.
        /// </summary>
        public void GetDisplaysAsync(ClientIdentifier clientIdentifier, string applicationToOpen, bool reloadExistingApplication) {
            this.GetDisplaysAsync(clientIdentifier, applicationToOpen, reloadExistingApplication, null);
        }

        /// <summary>
        /// The three delegates are created on the first call and reused by later calls on this
        /// client instance.
        /// </summary>
        public void GetDisplaysAsync(ClientIdentifier clientIdentifier, string applicationToOpen, bool reloadExistingApplication, object userState) {
            if ((this.onBeginGetDisplaysDelegate == null)) {
                this.onBeginGetDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetDisplays);
            }
            if ((this.onEndGetDisplaysDelegate == null)) {
                this.onEndGetDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetDisplays);
            }
            if ((this.onGetDisplaysCompletedDelegate == null)) {
                this.onGetDisplaysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDisplaysCompleted);
            }
            // This array reaches OnBeginGetDisplays as inValues in this order: clientIdentifier,
            // applicationToOpen, reloadExistingApplication. If a call fails, the exception reaches
            // handlers through Error, not through Results.
            base.InvokeAsync(this.onBeginGetDisplaysDelegate, new object[] {
                        clientIdentifier,
                        applicationToOpen,
                        reloadExistingApplication}, this.onEndGetDisplaysDelegate, this.onGetDisplaysCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This explicit interface member is reachable only through a cast to
        /// ObraTraAdminWebServiceSoap. That keeps the wrapped-request form off the class surface,
        /// while the private overload takes plain arguments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginPublishDisplays(ObraTra.Client.Util.VPAdminWebService.PublishDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPublishDisplays(request, callback, asyncState);
        }
        
        /// <summary>
        /// Puts each argument into the Body of a new request. The cast to the interface is needed
        /// because the explicit member above is not visible through this.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginPublishDisplays(ClientIdentifier clientIdentifier, FTViewApplication ftViewApplication, bool forceRepublish, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.PublishDisplaysRequest inValue = new ObraTra.Client.Util.VPAdminWebService.PublishDisplaysRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.PublishDisplaysRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.ftViewApplication = ftViewApplication;
            inValue.Body.forceRepublish = forceRepublish;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginPublishDisplays(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the whole wrapped response; unwrapping happens in the private EndPublishDisplays
        /// overload.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.PublishDisplaysResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndPublishDisplays(System.IAsyncResult result) {
            return base.Channel.EndPublishDisplays(result);
        }
        
        /// <summary>
        /// The error text goes out through errorMessage and the status code is returned. Exceptions
        /// from the channel, faults included, go to the caller before either is set.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndPublishDisplays(System.IAsyncResult result, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.PublishDisplaysResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndPublishDisplays(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.PublishDisplaysResult;
        }
        
        /// <summary>
        /// Reads the array built in PublishDisplaysAsync by position. Reordering entries there
        /// makes these casts throw InvalidCastException, and the unbox needs a boxed bool exactly.
        /// </summary>
        private System.IAsyncResult OnBeginPublishDisplays(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            FTViewApplication ftViewApplication = ((FTViewApplication)(inValues[1]));
            bool forceRepublish = ((bool)(inValues[2]));
            return this.BeginPublishDisplays(clientIdentifier, ftViewApplication, forceRepublish, callback, asyncState);
        }
        
        /// <summary>
        /// Runs as the end delegate. Slot 0 is the error text and slot 1 the status code, and
        /// PublishDisplaysCompletedEventArgs gets the array unchanged.
        /// </summary>
        private object[] OnEndPublishDisplays(System.IAsyncResult result) {
            // Overwritten by the out argument before use.
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndPublishDisplays(result, out errorMessage);
            object[] returnValue = new object[2];
            returnValue[0] = errorMessage;
            returnValue[1] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context. Nothing happens without a subscriber.
        /// </summary>
        private void OnPublishDisplaysCompleted(object state) {
            if ((this.PublishDisplaysCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.PublishDisplaysCompleted(this, new PublishDisplaysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell this call from others started the same
        /// way.
        /// </summary>
        public void PublishDisplaysAsync(ClientIdentifier clientIdentifier, FTViewApplication ftViewApplication, bool forceRepublish) {
            this.PublishDisplaysAsync(clientIdentifier, ftViewApplication, forceRepublish, null);
        }
        
        /// <summary>
        /// The delegates are created once and reused. The arguments travel as one object[] and come
        /// back out in OnBeginPublishDisplays.
        /// </summary>
        public void PublishDisplaysAsync(ClientIdentifier clientIdentifier, FTViewApplication ftViewApplication, bool forceRepublish, object userState) {
            if ((this.onBeginPublishDisplaysDelegate == null)) {
                this.onBeginPublishDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginPublishDisplays);
            }
            if ((this.onEndPublishDisplaysDelegate == null)) {
                this.onEndPublishDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndPublishDisplays);
            }
            if ((this.onPublishDisplaysCompletedDelegate == null)) {
                this.onPublishDisplaysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishDisplaysCompleted);
            }
            // The order clientIdentifier, ftViewApplication, forceRepublish is the order
            // OnBeginPublishDisplays reads by index.
            base.InvokeAsync(this.onBeginPublishDisplaysDelegate, new object[] {
                        clientIdentifier,
                        ftViewApplication,
                        forceRepublish}, this.onEndPublishDisplaysDelegate, this.onPublishDisplaysCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the wrapped request straight to the channel with no checks.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginGetEvents(ObraTra.Client.Util.VPAdminWebService.GetEventsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEvents(request, callback, asyncState);
        }
        
        /// <summary>
        /// Sends startFromEventIndex exactly as given; nothing here checks its range, so a negative
        /// value reaches the service too.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetEvents(ClientIdentifier clientIdentifier, int startFromEventIndex, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.GetEventsRequest inValue = new ObraTra.Client.Util.VPAdminWebService.GetEventsRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.GetEventsRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.startFromEventIndex = startFromEventIndex;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginGetEvents(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.GetEventsResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndGetEvents(System.IAsyncResult result) {
            return base.Channel.EndGetEvents(result);
        }
        
        /// <summary>
        /// All three out values and the status code come from the same response body.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetEvents(System.IAsyncResult result, out int nextEventIndex, out System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.VPAdminWebService.ClientProgressData> pdList, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.GetEventsResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndGetEvents(result);
            nextEventIndex = retVal.Body.nextEventIndex;
            pdList = retVal.Body.pdList;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetEventsResult;
        }
        
        /// <summary>
        /// Unboxing needs a boxed int exactly. A long or short at index 1 throws
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetEvents(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            int startFromEventIndex = ((int)(inValues[1]));
            return this.BeginGetEvents(clientIdentifier, startFromEventIndex, callback, asyncState);
        }
        
        /// <summary>
        /// The slot order is nextEventIndex, pdList, errorMessage, then the status code at index 3.
        /// GetEventsCompletedEventArgs gets this array unchanged.
        /// </summary>
        private object[] OnEndGetEvents(System.IAsyncResult result) {
            // These defaults are replaced by the out arguments of EndGetEvents before they are
            // read.
            int nextEventIndex = base.GetDefaultValueForInitialization<int>();
            System.Collections.ObjectModel.ObservableCollection<ClientProgressData> pdList = base.GetDefaultValueForInitialization<System.Collections.ObjectModel.ObservableCollection<ClientProgressData>>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndGetEvents(result, out nextEventIndex, out pdList, out errorMessage);
            object[] returnValue = new object[4];
            returnValue[0] = nextEventIndex;
            returnValue[1] = pdList;
            returnValue[2] = errorMessage;
            returnValue[3] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context. The result is dropped when no handler is
        /// attached.
        /// </summary>
        private void OnGetEventsCompleted(object state) {
            if ((this.GetEventsCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.GetEventsCompleted(this, new GetEventsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sends a null userState.
        /// </summary>
        public void GetEventsAsync(ClientIdentifier clientIdentifier, int startFromEventIndex) {
            this.GetEventsAsync(clientIdentifier, startFromEventIndex, null);
        }
        
        /// <summary>
        /// The delegates are created on the first call and reused afterwards.
        /// </summary>
        public void GetEventsAsync(ClientIdentifier clientIdentifier, int startFromEventIndex, object userState) {
            if ((this.onBeginGetEventsDelegate == null)) {
                this.onBeginGetEventsDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetEvents);
            }
            if ((this.onEndGetEventsDelegate == null)) {
                this.onEndGetEventsDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetEvents);
            }
            if ((this.onGetEventsCompletedDelegate == null)) {
                this.onGetEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEventsCompleted);
            }
            // Index 0 is clientIdentifier and index 1 the boxed startFromEventIndex, which
            // OnBeginGetEvents reads by position.
            base.InvokeAsync(this.onBeginGetEventsDelegate, new object[] {
                        clientIdentifier,
                        startFromEventIndex}, this.onEndGetEventsDelegate, this.onGetEventsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards to the channel. Reached only through the interface cast in the private overload
        /// below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginGetPublishResult(ObraTra.Client.Util.VPAdminWebService.GetPublishResultRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublishResult(request, callback, asyncState);
        }
        
        /// <summary>
        /// The request body carries only clientIdentifier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetPublishResult(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.GetPublishResultRequest inValue = new ObraTra.Client.Util.VPAdminWebService.GetPublishResultRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.GetPublishResultRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginGetPublishResult(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.GetPublishResultResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndGetPublishResult(System.IAsyncResult result) {
            return base.Channel.EndGetPublishResult(result);
        }
        
        /// <summary>
        /// The error text and publish result go out before the status code is returned. A channel
        /// exception skips all three.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetPublishResult(System.IAsyncResult result, out ClientPublishResult clientPublishResult, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.GetPublishResultResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndGetPublishResult(result);
            clientPublishResult = retVal.Body.clientPublishResult;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetPublishResultResult;
        }
        
        /// <summary>
        /// Only index 0 is read, matching the single-element array from GetPublishResultAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetPublishResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginGetPublishResult(clientIdentifier, callback, asyncState);
        }
        
        /// <summary>
        /// The slot order is clientPublishResult, errorMessage, then the status code at index 2.
        /// </summary>
        private object[] OnEndGetPublishResult(System.IAsyncResult result) {
            ObraTra.Client.Util.VPAdminWebService.ClientPublishResult clientPublishResult = base.GetDefaultValueForInitialization<ObraTra.Client.Util.VPAdminWebService.ClientPublishResult>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndGetPublishResult(result, out clientPublishResult, out errorMessage);
            object[] returnValue = new object[3];
            returnValue[0] = clientPublishResult;
            returnValue[1] = errorMessage;
            returnValue[2] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context, and only when a handler is attached.
        /// </summary>
        private void OnGetPublishResultCompleted(object state) {
            if ((this.GetPublishResultCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.GetPublishResultCompleted(this, new GetPublishResultCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Sends a null userState.
        /// </summary>
        public void GetPublishResultAsync(ClientIdentifier clientIdentifier) {
            this.GetPublishResultAsync(clientIdentifier, null);
        }

        /// <summary>
        /// The delegates are created once per client instance and reused.
        /// </summary>
        public void GetPublishResultAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginGetPublishResultDelegate == null)) {
                this.onBeginGetPublishResultDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetPublishResult);
            }
            if ((this.onEndGetPublishResultDelegate == null)) {
                this.onEndGetPublishResultDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetPublishResult);
            }
            if ((this.onGetPublishResultCompletedDelegate == null)) {
                this.onGetPublishResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublishResultCompleted);
            }
            // A one-element array, since the operation takes only clientIdentifier.
            base.InvokeAsync(this.onBeginGetPublishResultDelegate, new object[] {
                        clientIdentifier}, this.onEndGetPublishResultDelegate, this.onGetPublishResultCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the wrapped request to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginStopPublishDisplays(ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopPublishDisplays(request, callback, asyncState);
        }
        
        /// <summary>
        /// The request body carries only clientIdentifier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginStopPublishDisplays(ClientIdentifier clientIdentifier, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysRequest inValue = new ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginStopPublishDisplays(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndStopPublishDisplays(System.IAsyncResult result) {
            return base.Channel.EndStopPublishDisplays(result);
        }
        
        /// <summary>
        /// Only the error text and status code are unwrapped from the body.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndStopPublishDisplays(System.IAsyncResult result, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.StopPublishDisplaysResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndStopPublishDisplays(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.StopPublishDisplaysResult;
        }
        
        /// <summary>
        /// Reads index 0, the only element StopPublishDisplaysAsync puts in the array.
        /// </summary>
        private System.IAsyncResult OnBeginStopPublishDisplays(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            return this.BeginStopPublishDisplays(clientIdentifier, callback, asyncState);
        }
        
        /// <summary>
        /// Slot 0 is the error text and slot 1 the status code, the same layout as
        /// OnEndPublishDisplays.
        /// </summary>
        private object[] OnEndStopPublishDisplays(System.IAsyncResult result) {
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndStopPublishDisplays(result, out errorMessage);
            object[] returnValue = new object[2];
            returnValue[0] = errorMessage;
            returnValue[1] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context. Nothing is raised without a subscriber.
        /// </summary>
        private void OnStopPublishDisplaysCompleted(object state) {
            if ((this.StopPublishDisplaysCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.StopPublishDisplaysCompleted(this, new StopPublishDisplaysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sends a null userState.
        /// </summary>
        public void StopPublishDisplaysAsync(ClientIdentifier clientIdentifier) {
            this.StopPublishDisplaysAsync(clientIdentifier, null);
        }
        
        /// <summary>
        /// The delegates are created on the first call and reused.
        /// </summary>
        public void StopPublishDisplaysAsync(ClientIdentifier clientIdentifier, object userState) {
            if ((this.onBeginStopPublishDisplaysDelegate == null)) {
                this.onBeginStopPublishDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginStopPublishDisplays);
            }
            if ((this.onEndStopPublishDisplaysDelegate == null)) {
                this.onEndStopPublishDisplaysDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndStopPublishDisplays);
            }
            if ((this.onStopPublishDisplaysCompletedDelegate == null)) {
                this.onStopPublishDisplaysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopPublishDisplaysCompleted);
            }
            base.InvokeAsync(this.onBeginStopPublishDisplaysDelegate, new object[] {
                        clientIdentifier}, this.onEndStopPublishDisplaysDelegate, this.onStopPublishDisplaysCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the wrapped request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginAddUser(ObraTra.Client.Util.VPAdminWebService.AddUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUser(request, callback, asyncState);
        }
        
        /// <summary>
        /// scope and user are copied into the body as given. A null user is sent as null, because
        /// nothing here checks it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginAddUser(ClientIdentifier clientIdentifier, Scope scope, string user, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.AddUserRequest inValue = new ObraTra.Client.Util.VPAdminWebService.AddUserRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.AddUserRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.user = user;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginAddUser(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.AddUserResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndAddUser(System.IAsyncResult result) {
            return base.Channel.EndAddUser(result);
        }
        
        /// <summary>
        /// Returns the status code and passes the error text out. Channel exceptions propagate.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndAddUser(System.IAsyncResult result, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.AddUserResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndAddUser(result);
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.AddUserResult;
        }
        
        /// <summary>
        /// The positions are clientIdentifier, scope, user, matching the array in AddUserAsync. A
        /// null at index 2 casts to a null string without error.
        /// </summary>
        private System.IAsyncResult OnBeginAddUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            string user = ((string)(inValues[2]));
            return this.BeginAddUser(clientIdentifier, scope, user, callback, asyncState);
        }
        
        /// <summary>
        /// The same two-slot layout as the other calls that return only an error: text first, then
        /// status code.
        /// </summary>
        private object[] OnEndAddUser(System.IAsyncResult result) {
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndAddUser(result, out errorMessage);
            object[] returnValue = new object[2];
            returnValue[0] = errorMessage;
            returnValue[1] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context, and only when a handler is attached.
        /// </summary>
        private void OnAddUserCompleted(object state) {
            if ((this.AddUserCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.AddUserCompleted(this, new AddUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sends a null userState.
        /// </summary>
        public void AddUserAsync(ClientIdentifier clientIdentifier, Scope scope, string user) {
            this.AddUserAsync(clientIdentifier, scope, user, null);
        }
        
        /// <summary>
        /// The delegates are created on the first call and reused.
        /// </summary>
        public void AddUserAsync(ClientIdentifier clientIdentifier, Scope scope, string user, object userState) {
            if ((this.onBeginAddUserDelegate == null)) {
                this.onBeginAddUserDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginAddUser);
            }
            if ((this.onEndAddUserDelegate == null)) {
                this.onEndAddUserDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndAddUser);
            }
            if ((this.onAddUserCompletedDelegate == null)) {
                this.onAddUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserCompleted);
            }
            // The order clientIdentifier, scope, user is what OnBeginAddUser reads by index.
            base.InvokeAsync(this.onBeginAddUserDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        user}, this.onEndAddUserDelegate, this.onAddUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the wrapped request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginGetSecuredApplication(ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSecuredApplication(request, callback, asyncState);
        }
        
        /// <summary>
        /// The body gets clientIdentifier, scope and strApplicationName as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetSecuredApplication(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, System.AsyncCallback callback, object asyncState) {
            ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationRequest inValue = new ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationRequest();
            inValue.Body = new ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationRequestBody();
            inValue.Body.clientIdentifier = clientIdentifier;
            inValue.Body.scope = scope;
            inValue.Body.strApplicationName = strApplicationName;
            return ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).BeginGetSecuredApplication(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationResponse ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.EndGetSecuredApplication(System.IAsyncResult result) {
            return base.Channel.EndGetSecuredApplication(result);
        }
        
        /// <summary>
        /// The application and error text come from the same response body as the status code.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetSecuredApplication(System.IAsyncResult result, out FTViewApplication ftViewApplication, out string errorMessage) {
            ObraTra.Client.Util.VPAdminWebService.GetSecuredApplicationResponse retVal = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap)(this)).EndGetSecuredApplication(result);
            ftViewApplication = retVal.Body.ftViewApplication;
            errorMessage = retVal.Body.errorMessage;
            return retVal.Body.GetSecuredApplicationResult;
        }
        
        /// <summary>
        /// The positions are clientIdentifier, scope, strApplicationName, the order built in
        /// GetSecuredApplicationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSecuredApplication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ClientIdentifier clientIdentifier = ((ClientIdentifier)(inValues[0]));
            Scope scope = ((Scope)(inValues[1]));
            string strApplicationName = ((string)(inValues[2]));
            return this.BeginGetSecuredApplication(clientIdentifier, scope, strApplicationName, callback, asyncState);
        }
        
        /// <summary>
        /// The slot order is ftViewApplication, errorMessage, then the status code at index 2.
        /// </summary>
        private object[] OnEndGetSecuredApplication(System.IAsyncResult result) {
            // Replaced by the out argument of EndGetSecuredApplication before it is read.
            ObraTra.Client.Util.VPAdminWebService.FTViewApplication ftViewApplication = base.GetDefaultValueForInitialization<ObraTra.Client.Util.VPAdminWebService.FTViewApplication>();
            string errorMessage = base.GetDefaultValueForInitialization<string>();
            ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode retVal = this.EndGetSecuredApplication(result, out ftViewApplication, out errorMessage);
            object[] returnValue = new object[3];
            returnValue[0] = ftViewApplication;
            returnValue[1] = errorMessage;
            returnValue[2] = retVal;
            return returnValue;
        }
        
        /// <summary>
        /// Raised on the captured synchronization context. The result is dropped without a
        /// subscriber.
        /// </summary>
        private void OnGetSecuredApplicationCompleted(object state) {
            if ((this.GetSecuredApplicationCompleted != null)) {
                ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs e = ((ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoapClient.InvokeAsyncCompletedEventArgs)(state));
                this.GetSecuredApplicationCompleted(this, new GetSecuredApplicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sends a null userState.
        /// </summary>
        public void GetSecuredApplicationAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName) {
            this.GetSecuredApplicationAsync(clientIdentifier, scope, strApplicationName, null);
        }
        
        /// <summary>
        /// The delegates are created once per client instance and reused.
        /// </summary>
        public void GetSecuredApplicationAsync(ClientIdentifier clientIdentifier, Scope scope, string strApplicationName, object userState) {
            if ((this.onBeginGetSecuredApplicationDelegate == null)) {
                this.onBeginGetSecuredApplicationDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetSecuredApplication);
            }
            if ((this.onEndGetSecuredApplicationDelegate == null)) {
                this.onEndGetSecuredApplicationDelegate = new System.ServiceModel.ClientBase<ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap>.EndOperationDelegate(this.OnEndGetSecuredApplication);
            }
            if ((this.onGetSecuredApplicationCompletedDelegate == null)) {
                this.onGetSecuredApplicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSecuredApplicationCompleted);
            }
            // This order must stay the same as the reads in OnBeginGetSecuredApplication.
            base.InvokeAsync(this.onBeginGetSecuredApplicationDelegate, new object[] {
                        clientIdentifier,
                        scope,
                        strApplicationName}, this.onEndGetSecuredApplicationDelegate, this.onGetSecuredApplicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member that passes the wrapped request to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTra.Client.Util.VPAdminWebService.ObraTraAdminWebServiceSoap.BeginSetSecuredApplication(ObraTra.Client.Util.VPAdminWebService.SetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSecuredApplication(request, callback, asyncState);
        }
    }
}
