namespace ObraTra.Client.Util.VPAdminWebService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {
        
        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginBeginSessionDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndBeginSessionDelegate;

        private System.Threading.SendOrPostCallback onBeginSessionCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginEndSessionDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndEndSessionDelegate;

        private System.Threading.SendOrPostCallback onEndSessionCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginTerminateSessionDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndTerminateSessionDelegate;

        private System.Threading.SendOrPostCallback onTerminateSessionCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginPingDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndPingDelegate;

        private System.Threading.SendOrPostCallback onPingCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetNumberOfApplicationsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetNumberOfApplicationsDelegate;

        private System.Threading.SendOrPostCallback onGetNumberOfApplicationsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetApplicationsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetApplicationsDelegate;

        private System.Threading.SendOrPostCallback onGetApplicationsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetDisplaysDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetDisplaysDelegate;

        private System.Threading.SendOrPostCallback onGetDisplaysCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginPublishDisplaysDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndPublishDisplaysDelegate;

        private System.Threading.SendOrPostCallback onPublishDisplaysCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetEventsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetEventsDelegate;

        private System.Threading.SendOrPostCallback onGetEventsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetPublishResultDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetPublishResultDelegate;

        private System.Threading.SendOrPostCallback onGetPublishResultCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginStopPublishDisplaysDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndStopPublishDisplaysDelegate;

        private System.Threading.SendOrPostCallback onStopPublishDisplaysCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginAddUserDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndAddUserDelegate;

        private System.Threading.SendOrPostCallback onAddUserCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetSecuredApplicationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetSecuredApplicationDelegate;

        private System.Threading.SendOrPostCallback onGetSecuredApplicationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginSetSecuredApplicationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndSetSecuredApplicationDelegate;

        private System.Threading.SendOrPostCallback onSetSecuredApplicationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginSetObjectSecurityDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndSetObjectSecurityDelegate;

        private System.Threading.SendOrPostCallback onSetObjectSecurityCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetAdminSecuritySettingDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetAdminSecuritySettingDelegate;

        private System.Threading.SendOrPostCallback onGetAdminSecuritySettingCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetRuntimeSecuritySettingsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetRuntimeSecuritySettingsDelegate;

        private System.Threading.SendOrPostCallback onGetRuntimeSecuritySettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginSetAdminSecuritySettingDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndSetAdminSecuritySettingDelegate;

        private System.Threading.SendOrPostCallback onSetAdminSecuritySettingCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginSetRuntimeSecuritySettingsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndSetRuntimeSecuritySettingsDelegate;

        private System.Threading.SendOrPostCallback onSetRuntimeSecuritySettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetSecurityUsersAndGroupsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetSecurityUsersAndGroupsDelegate;

        private System.Threading.SendOrPostCallback onGetSecurityUsersAndGroupsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetFTVPAdminSecurityDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetFTVPAdminSecurityDelegate;

        private System.Threading.SendOrPostCallback onGetFTVPAdminSecurityCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginSetFTVPAdminSecurityDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndSetFTVPAdminSecurityDelegate;

        private System.Threading.SendOrPostCallback onSetFTVPAdminSecurityCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetActivationInfoDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetActivationInfoDelegate;

        private System.Threading.SendOrPostCallback onGetActivationInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginRequestActivationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndRequestActivationDelegate;

        private System.Threading.SendOrPostCallback onRequestActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetNumberOfRequestedLicensesDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetNumberOfRequestedLicensesDelegate;

        private System.Threading.SendOrPostCallback onGetNumberOfRequestedLicensesCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginReleaseActivationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndReleaseActivationDelegate;

        private System.Threading.SendOrPostCallback onReleaseActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginApplyActivationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndApplyActivationDelegate;

        private System.Threading.SendOrPostCallback onApplyActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetClientLicenseDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetClientLicenseDelegate;

        private System.Threading.SendOrPostCallback onGetClientLicenseCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginReturnClientLicenseDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndReturnClientLicenseDelegate;

        private System.Threading.SendOrPostCallback onReturnClientLicenseCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginStartViewApplicationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndStartViewApplicationDelegate;

        private System.Threading.SendOrPostCallback onStartViewApplicationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetRunningViewApplicationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetRunningViewApplicationDelegate;

        private System.Threading.SendOrPostCallback onGetRunningViewApplicationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginStopViewApplicationDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndStopViewApplicationDelegate;

        private System.Threading.SendOrPostCallback onStopViewApplicationCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginGetClientConnectionsDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndGetClientConnectionsDelegate;

        private System.Threading.SendOrPostCallback onGetClientConnectionsCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ObraTraAdminWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container. Required to provide session affinity. 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an " +
                            "HttpCookieContainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// An event raised upon completion of the BeginSession operation.
        /// </summary>
        public event System.EventHandler<BeginSessionCompletedEventArgs> BeginSessionCompleted;
        
        /// <summary>
        /// An event raised upon completion of the EndSession operation.
        /// </summary>
        public event System.EventHandler<EndSessionCompletedEventArgs> EndSessionCompleted;
        
        /// <summary>
        /// An event raised upon completion of the TerminateSession operation.
        /// </summary>
        public event System.EventHandler<TerminateSessionCompletedEventArgs> TerminateSessionCompleted;
        
        /// <summary>
        /// An event raised upon completion of the Ping operation.
        /// </summary>
        public event System.EventHandler<PingCompletedEventArgs> PingCompleted;
        
        /// <summary>
        /// An event raised upon completion of the GetNumberOfApplications operation.
        /// </summary>
        public event System.EventHandler<GetNumberOfApplicationsCompletedEventArgs> GetNumberOfApplicationsCompleted;
        
        /// <summary>
        /// An event raised upon completion of the GetApplications operation.
        /// </summary>
        public event System.EventHandler<GetApplicationsCompletedEventArgs> GetApplicationsCompleted;
        
        /// <summary>
        /// An event raised upon completion of the GetDisplays operation.
        /// </summary>
        public event System.EventHandler<GetDisplaysCompletedEventArgs> GetDisplaysCompleted;
        
        /// <summary>
        /// An event raised upon completion of the PublishDisplays operation.
        /// </summary>
        public event System.EventHandler<PublishDisplaysCompletedEventArgs> PublishDisplaysCompleted;
        
        /// <summary>
        /// An event raised upon completion of the GetEvents operation.
        /// </summary>
        public event System.EventHandler<GetEventsCompletedEventArgs> GetEventsCompleted;
        
        /// <summary>
        /// An event raised upon completion of the GetPublishResult operation.
        /// </summary>
        public event System.EventHandler<GetPublishResultCompletedEventArgs> GetPublishResultCompleted;
    }
}
