using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Framework;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.Util;

namespace ObraTra.Client.Framework {
    internal class DisplayInstanceIDInformation : IDisposable {

        private bool m_bDisposed;

        public DisplayInstanceIDInformation(List<SID> immediateDisplayStringIDs, Dictionary<string, SID> deferredDisplayStringIDsCurrentlyInUse,
                                            DisplayStringIDTable displayStringIDTable) {
            ImmediateDisplayStringIDs = immediateDisplayStringIDs;
            DeferredDisplayStringIDsCurrentlyInUse = deferredDisplayStringIDsCurrentlyInUse;
            DisplayStringIDTable = displayStringIDTable;
        }

        ~DisplayInstanceIDInformation() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing) {
            if (m_bDisposed)
                return;

            if (bDisposing) {
                // Free other state (managed objects).

                if (ImmediateDisplayStringIDs != null) {
                    ImmediateDisplayStringIDs.Clear();
                    ImmediateDisplayStringIDs = null;
                }

                if (DeferredDisplayStringIDsCurrentlyInUse != null) {
                    DeferredDisplayStringIDsCurrentlyInUse.Clear();
                    DeferredDisplayStringIDsCurrentlyInUse = null;
                }

                if (DisplayStringIDTable != null) {
                    var iDisposable = DisplayStringIDTable as IDisposable;
                    if (iDisposable != null) {
                        iDisposable.Dispose();
                    }

                    DisplayStringIDTable = null;
                }
            }

            m_bDisposed = true;
        }

        public List<SID> ImmediateDisplayStringIDs { get; private set; }

        public Dictionary<string, SID> DeferredDisplayStringIDsCurrentlyInUse { get; private set; }

        public DisplayStringIDTable DisplayStringIDTable { get; private set; }
    }

    internal class DisplayInstanceIDTable : IDisposable {

        private Dictionary<string, DisplayInstanceIDInformation> m_Table;
        private bool m_bDisposed;

        public DisplayInstanceIDTable() {
            m_Table = new Dictionary<string, DisplayInstanceIDInformation>(StringComparer.OrdinalIgnoreCase);
        }

        ~DisplayInstanceIDTable() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing) {
            if (m_bDisposed)
                return;

            if (bDisposing) {
                // Free other state (managed objects).

                if (m_Table != null) {
                    RemoveAll();
                }
            }

            m_bDisposed = true;
        }

        public void Add(string strDisplayInstanceID, string strParameters, DisplayInstanceIDInformation displayInstanceIDInformation) {
            Remove(strDisplayInstanceID, strParameters);
            var key = GetTableKey(strDisplayInstanceID, strParameters);
            m_Table.Add(key, displayInstanceIDInformation);
        }

        public void Remove(string strDisplayInstanceID, string strParameters) {
            var key = GetTableKey(strDisplayInstanceID, strParameters);
            DisplayInstanceIDInformation displayInstanceIDInformation;

            if (m_Table.TryGetValue(key, out displayInstanceIDInformation)) {
                var iDisposable = displayInstanceIDInformation as IDisposable;
                if (iDisposable != null) {
                    iDisposable.Dispose();
                }

                m_Table.Remove(key);
            }
        }

        public void RemoveAll() {
            var listKeys = new List<string>();

            string strKey;
            DisplayInstanceIDInformation displayInstanceIDInformation;
            foreach (var keyCurrent in m_Table.Keys) {
                strKey = keyCurrent;
                listKeys.Add(strKey);
            }

            foreach (var keyCurrent in listKeys) {
                strKey = keyCurrent;
                displayInstanceIDInformation = m_Table[strKey];
                displayInstanceIDInformation.Dispose();
                m_Table.Remove(strKey);
            }
        }

        public bool GetTableValue(string strDisplayInstanceID, string strParameters, out DisplayInstanceIDInformation displayInstanceIDInformation) {
            var key = GetTableKey(strDisplayInstanceID, strParameters);
            if (!m_Table.TryGetValue(key, out displayInstanceIDInformation)) {
                displayInstanceIDInformation = null;
                return false;
            };

            return true;
        }

        private string GetTableKey(string strDisplayInstanceID, string strParameters) {
            if (string.IsNullOrEmpty(strParameters))
                return strDisplayInstanceID.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            return strDisplayInstanceID.ToUpper(System.Globalization.CultureInfo.InvariantCulture) +
                   strParameters.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace ObraTra.Client.Framework.ObraTraPingService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ObraTraAdminPingWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminPingWebServiceSoap>, ObraTraAdminPingWebServiceSoap {

        private BeginOperationDelegate onBeginGetCurrentStatusDelegate;

        private EndOperationDelegate onEndGetCurrentStatusDelegate;

        private System.Threading.SendOrPostCallback onGetCurrentStatusCompletedDelegate;

        private BeginOperationDelegate onBeginResetSessionTimeoutDelegate;

        private EndOperationDelegate onEndResetSessionTimeoutDelegate;

        private System.Threading.SendOrPostCallback onResetSessionTimeoutCompletedDelegate;

        private BeginOperationDelegate onBeginOpenDelegate;

        private EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private BeginOperationDelegate onBeginCloseDelegate;

        private EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public ObraTraAdminPingWebServiceSoapClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                var httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                var httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null)
                    httpCookieContainerManager.CookieContainer = value;
                else
                    throw new InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
            }
        }
        
        public event System.EventHandler<GetCurrentStatusCompletedEventArgs> GetCurrentStatusCompleted;

        public event System.EventHandler<ResetSessionTimeoutCompletedEventArgs> ResetSessionTimeoutCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        #region API

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminPingWebServiceSoap.BeginGetCurrentStatus(GetCurrentStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentStatus(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetCurrentStatus(string sessionID, string clientID, System.AsyncCallback callback, object asyncState) {
            return ((ObraTraAdminPingWebServiceSoap)(this)).BeginGetCurrentStatus(new GetCurrentStatusRequest() {
                        Body = new GetCurrentStatusRequestBody() {
                            sessionID = sessionID,
                            clientID = clientID
                        }
                    }, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCurrentStatusResponse ObraTraAdminPingWebServiceSoap.EndGetCurrentStatus(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentStatus(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndGetCurrentStatus(System.IAsyncResult result, out CSR resp) {
            var retVal = ((ObraTraAdminPingWebServiceSoap)(this)).EndGetCurrentStatus(result);
            resp = retVal.Body.resp;
            return retVal.Body.GetCurrentStatusResult;
        }
        
        private System.IAsyncResult OnBeginGetCurrentStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            var sessionID = ((string)(inValues[0]));
            var clientID = ((string)(inValues[1]));
            return this.BeginGetCurrentStatus(sessionID, clientID, callback, asyncState);
        }
        
        private object[] OnEndGetCurrentStatus(System.IAsyncResult result) {
            var resp = base.GetDefaultValueForInitialization<CSR>();
            var retVal = this.EndGetCurrentStatus(result, out resp);
            return new object[] {
                    resp,
                    retVal};
        }
        
        private void OnGetCurrentStatusCompleted(object state) {
            if (this.GetCurrentStatusCompleted != null) {
                var e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentStatusCompleted(this, new GetCurrentStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCurrentStatusAsync(string sessionID, string clientID) {
            this.GetCurrentStatusAsync(sessionID, clientID, null);
        }

        public void GetCurrentStatusAsync(string sessionID, string clientID, object userState) {
            if (this.onBeginGetCurrentStatusDelegate == null)
                this.onBeginGetCurrentStatusDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentStatus);

            if (this.onEndGetCurrentStatusDelegate == null)
                this.onEndGetCurrentStatusDelegate = new EndOperationDelegate(this.OnEndGetCurrentStatus);

            if (this.onGetCurrentStatusCompletedDelegate == null)
                this.onGetCurrentStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentStatusCompleted);

            base.InvokeAsync(this.onBeginGetCurrentStatusDelegate, new object[] {
                        sessionID,
                        clientID
                    }, this.onEndGetCurrentStatusDelegate, this.onGetCurrentStatusCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ObraTraAdminPingWebServiceSoap.BeginResetSessionTimeout(ResetSessionTimeoutRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetSessionTimeout(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginResetSessionTimeout(string sessionID, string clientID, System.AsyncCallback callback, object asyncState) {
            return ((ObraTraAdminPingWebServiceSoap)(this)).BeginResetSessionTimeout(new ResetSessionTimeoutRequest() {
                        Body = new ResetSessionTimeoutRequestBody() {
                            sessionID = sessionID,
                            clientID = clientID
                        }
                    }, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResetSessionTimeoutResponse ObraTraAdminPingWebServiceSoap.EndResetSessionTimeout(System.IAsyncResult result) {
            return base.Channel.EndResetSessionTimeout(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private ConfigServiceStatusCode EndResetSessionTimeout(System.IAsyncResult result) {
            var retVal = ((ObraTraAdminPingWebServiceSoap)(this)).EndResetSessionTimeout(result);
            return retVal.Body.ResetSessionTimeoutResult;
        }
        
        private System.IAsyncResult OnBeginResetSessionTimeout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            var sessionID = ((string)(inValues[0]));
            var clientID = ((string)(inValues[1]));
            return this.BeginResetSessionTimeout(sessionID, clientID, callback, asyncState);
        }
        
        private object[] OnEndResetSessionTimeout(System.IAsyncResult result) {
            var retVal = this.EndResetSessionTimeout(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetSessionTimeoutCompleted(object state) {
            if (this.ResetSessionTimeoutCompleted != null) {
                var e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetSessionTimeoutCompleted(this, new ResetSessionTimeoutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ResetSessionTimeoutAsync(string sessionID, string clientID) {
            this.ResetSessionTimeoutAsync(sessionID, clientID, null);
        }

        public void ResetSessionTimeoutAsync(string sessionID, string clientID, object userState) {
            if ((this.onBeginResetSessionTimeoutDelegate == null)) {
                this.onBeginResetSessionTimeoutDelegate = new BeginOperationDelegate(this.OnBeginResetSessionTimeout);
            }
            if ((this.onEndResetSessionTimeoutDelegate == null)) {
                this.onEndResetSessionTimeoutDelegate = new EndOperationDelegate(this.OnEndResetSessionTimeout);
            }
            if ((this.onResetSessionTimeoutCompletedDelegate == null)) {
                this.onResetSessionTimeoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetSessionTimeoutCompleted);
            }
            base.InvokeAsync(this.onBeginResetSessionTimeoutDelegate, new object[] {
                        sessionID,
                        clientID}, this.onEndResetSessionTimeoutDelegate, this.onResetSessionTimeoutCompletedDelegate, userState);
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
                var e = ((InvokeAsyncCompletedEventArgs)(state));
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
                var e = ((InvokeAsyncCompletedEventArgs)(state));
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
        #endregion

        protected override ObraTraAdminPingWebServiceSoap CreateChannel() {
            return new ObraTraAdminPingWebServiceSoapClientChannel(this);
        }
        
        private class ObraTraAdminPingWebServiceSoapClientChannel : ChannelBase<ObraTraAdminPingWebServiceSoap>, ObraTraAdminPingWebServiceSoap {
            
            public ObraTraAdminPingWebServiceSoapClientChannel(System.ServiceModel.ClientBase<ObraTraAdminPingWebServiceSoap> client) : 
                    base(client) {
            }

            public System.IAsyncResult BeginGetCurrentStatus(GetCurrentStatusRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentStatus", _args, callback, asyncState);
                return _result;
            }
            
            public GetCurrentStatusResponse EndGetCurrentStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                var _result = ((GetCurrentStatusResponse)(base.EndInvoke("GetCurrentStatus", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginResetSessionTimeout(ResetSessionTimeoutRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ResetSessionTimeout", _args, callback, asyncState);
                return _result;
            }
            
            public ResetSessionTimeoutResponse EndResetSessionTimeout(System.IAsyncResult result) {
                object[] _args = new object[0];
                var _result = ((ResetSessionTimeoutResponse)(base.EndInvoke("ResetSessionTimeout", _args, result)));
                return _result;
            }
        }
    }
}

namespace ObraTra.Client.Framework {

    public class CallStatus {

        public bool Cancelled { get; set; }

        public Exception Error { get; set; }
    }
}
