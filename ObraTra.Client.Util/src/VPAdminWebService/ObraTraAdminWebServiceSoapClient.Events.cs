/*
 * Declares the completion events of a SOAP client built on WCF's ClientBase over the
 * ObraTraAdminWebServiceSoap contract. There is one public event per operation, covering display
 * publishing, users, security, activation, client licenses and view applications. Each is a
 * field-like EventHandler of its own CompletedEventArgs type, so a subscriber gets results typed
 * for that operation alone. Until a handler is added, each event's backing delegate stays null.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    public partial class ObraTraAdminWebServiceSoapClient : System.ServiceModel.ClientBase<ObraTraAdminWebServiceSoap>, ObraTraAdminWebServiceSoap {

        /// <summary>
        /// Handlers attach with += and detach with -=. Adding the same handler twice makes it run
        /// twice per raise.
        /// </summary>
        public event System.EventHandler<StopPublishDisplaysCompletedEventArgs> StopPublishDisplaysCompleted;

        public event System.EventHandler<AddUserCompletedEventArgs> AddUserCompleted;

        public event System.EventHandler<GetSecuredApplicationCompletedEventArgs> GetSecuredApplicationCompleted;

        public event System.EventHandler<SetSecuredApplicationCompletedEventArgs> SetSecuredApplicationCompleted;

        public event System.EventHandler<SetObjectSecurityCompletedEventArgs> SetObjectSecurityCompleted;

        /// <summary>
        /// The admin setting is singular but the runtime settings are plural, and each name matches
        /// its own args type.
        /// </summary>
        public event System.EventHandler<GetAdminSecuritySettingCompletedEventArgs> GetAdminSecuritySettingCompleted;

        public event System.EventHandler<GetRuntimeSecuritySettingsCompletedEventArgs> GetRuntimeSecuritySettingsCompleted;

        public event System.EventHandler<SetAdminSecuritySettingCompletedEventArgs> SetAdminSecuritySettingCompleted;

        public event System.EventHandler<SetRuntimeSecuritySettingsCompletedEventArgs> SetRuntimeSecuritySettingsCompleted;

        public event System.EventHandler<GetSecurityUsersAndGroupsCompletedEventArgs> GetSecurityUsersAndGroupsCompleted;

        public event System.EventHandler<GetFTVPAdminSecurityCompletedEventArgs> GetFTVPAdminSecurityCompleted;

        public event System.EventHandler<SetFTVPAdminSecurityCompletedEventArgs> SetFTVPAdminSecurityCompleted;

        public event System.EventHandler<GetActivationInfoCompletedEventArgs> GetActivationInfoCompleted;

        public event System.EventHandler<RequestActivationCompletedEventArgs> RequestActivationCompleted;

        public event System.EventHandler<GetNumberOfRequestedLicensesCompletedEventArgs> GetNumberOfRequestedLicensesCompleted;

        public event System.EventHandler<ReleaseActivationCompletedEventArgs> ReleaseActivationCompleted;

        public event System.EventHandler<ApplyActivationCompletedEventArgs> ApplyActivationCompleted;

        public event System.EventHandler<GetClientLicenseCompletedEventArgs> GetClientLicenseCompleted;

        public event System.EventHandler<ReturnClientLicenseCompletedEventArgs> ReturnClientLicenseCompleted;

        /// <summary>
        /// Start, get-running and stop of a view application are three separate events, so a caller
        /// tracking the full lifecycle subscribes to each.
        /// </summary>
        public event System.EventHandler<StartViewApplicationCompletedEventArgs> StartViewApplicationCompleted;

        public event System.EventHandler<GetRunningViewApplicationCompletedEventArgs> GetRunningViewApplicationCompleted;

        public event System.EventHandler<StopViewApplicationCompletedEventArgs> StopViewApplicationCompleted;
    }
}
