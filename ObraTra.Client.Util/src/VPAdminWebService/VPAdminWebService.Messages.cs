/*
 * Defines the SOAP message shapes for a remote service in three layers. Shared data contracts give
 * payload types. Unwrapped message contracts give each operation a request and a response whose
 * single body element is named after the operation. Data-contract bodies hold the ordered fields
 * inside that element, and every response body here puts a status code at Order 0, followed by
 * optional outputs and an error string. For the event-based async pattern, each CompletedEventArgs
 * class stores a finished call's outputs in an object array and returns them by fixed index,
 * status last, throwing the call's error or cancellation on any read.
 */
namespace ObraTra.Client.Util.VPAdminWebService {
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    #region Data contracts
    /// <summary>
    /// Serialized under the contract name ClientIdentifier in the same namespace as every message
    /// body, so the wire name stays fixed even if the class is renamed. Most request bodies carry
    /// it first with EmitDefaultValue=false, so a null identifier leaves the element out of the
    /// message instead of writing it as nil.
    /// </summary>
    [DataContract(Name="ClientIdentifier", Namespace="http://tempuri.org/")]
    public class ClientIdentifier {
    }

    /// <summary>
    /// The KnownType list lets the DataContractSerializer accept GraphicsDisplay, HMIServer and
    /// DirectoryElementContainer instances wherever a DirectoryElement is declared, such as
    /// SetObjectSecurityRequestBody.securedObject. A subclass missing from this list cannot pass
    /// through such a field and fails serialization. The type also reports property changes so that
    /// bound views can refresh.
    /// </summary>
    [DataContract(Name="DirectoryElement", Namespace="http://tempuri.org/")]
    [KnownType(typeof(GraphicsDisplay))]
    [KnownType(typeof(HMIServer))]
    [KnownType(typeof(DirectoryElementContainer))]
    public class DirectoryElement : INotifyPropertyChanged {
        /// <summary>
        /// Carries no DataMember attribute, so subscribers are never serialized. The event is
        /// raised only through RaisePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so derived types call it from their own setters. The name reaches handlers
        /// unchanged, and under the usual binding convention a null or empty name means every
        /// property changed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Reading the delegate into a local first matters when another thread removes the last
            // handler between the null check and the call. The invocation then still uses the
            // earlier non-null list instead of throwing NullReferenceException.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // Handlers run synchronously on the caller's thread, in subscription order, with
                // this instance as sender. An exception from one handler stops the rest and
                // propagates to the setter that raised the event.
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Element type of the clientConnections collection in GetClientConnectionsResponseBody and in
    /// its completed event args.
    /// </summary>
    [DataContract(Name="ClientConnection", Namespace="http://tempuri.org/")]
    public class ClientConnection {
    }

    /// <summary>
    /// Element type of pdList, the collection returned by GetEvents in both its response body and
    /// its completed event args.
    /// </summary>
    [DataContract(Name="ClientProgressData", Namespace="http://tempuri.org/")]
    public class ClientProgressData {
    }
    #endregion

    #region Messages
    [MessageContract(IsWrapped=false)]
    public partial class BeginSessionRequest {
        /// <summary>
        /// With IsWrapped=false no extra wrapper is added. The element named here, BeginSession, is
        /// therefore the direct child of the SOAP body, and BeginSessionRequestBody's members sit
        /// inside it. Every request in this region follows that pattern: the element takes the
        /// operation's name and holds the matching body class as its only member at Order 0.
        /// </summary>
        [MessageBodyMember(Name="BeginSession", Namespace="http://tempuri.org/", Order=0)] public BeginSessionRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class BeginSessionResponse {
        /// <summary>
        /// Responses name their body element after the operation with Response appended, so the
        /// reply to BeginSession is read from a BeginSessionResponse element in the same namespace
        /// as the request.
        /// </summary>
        [MessageBodyMember(Name="BeginSessionResponse", Namespace="http://tempuri.org/", Order=0)] public BeginSessionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class EndSessionRequest {
        /// <summary>
        /// Its body carries the same ClientIdentifier type that BeginSession sends, at the same
        /// Order 0 position.
        /// </summary>
        [MessageBodyMember(Name="EndSession", Namespace="http://tempuri.org/", Order=0)] public EndSessionRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class EndSessionResponse {
        [MessageBodyMember(Name="EndSessionResponse", Namespace="http://tempuri.org/", Order=0)] public EndSessionResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class PingRequest {
        /// <summary>
        /// Ping's reply carries only a status, held in PingResponseBody.PingResult, with no error
        /// string.
        /// </summary>
        [MessageBodyMember(Name="Ping", Namespace="http://tempuri.org/", Order=0)] public PingRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class PingResponse {
        /// <summary>
        /// PingResponseBody is the only response body here without an errorMessage or other output,
        /// so the status alone tells the caller how the call went.
        /// </summary>
        [MessageBodyMember(Name="PingResponse", Namespace="http://tempuri.org/", Order=0)] public PingResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetNumberOfApplicationsRequest {
        [MessageBodyMember(Name="GetNumberOfApplications", Namespace="http://tempuri.org/", Order=0)] public GetNumberOfApplicationsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetNumberOfApplicationsResponse {
        [MessageBodyMember(Name="GetNumberOfApplicationsResponse", Namespace="http://tempuri.org/", Order=0)] public GetNumberOfApplicationsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetApplicationsRequest {
        [MessageBodyMember(Name="GetApplications", Namespace="http://tempuri.org/", Order=0)] public GetApplicationsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetApplicationsResponse {
        [MessageBodyMember(Name="GetApplicationsResponse", Namespace="http://tempuri.org/", Order=0)] public GetApplicationsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDisplaysRequest {
        /// <summary>
        /// GetDisplays results reach callers through GetDisplaysCompletedEventArgs, which exposes
        /// six positional values. Among them is a forceRepublish flag of the same name that
        /// PublishDisplaysRequestBody carries.
        /// </summary>
        [MessageBodyMember(Name="GetDisplays", Namespace="http://tempuri.org/", Order=0)] public GetDisplaysRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetDisplaysResponse {
        [MessageBodyMember(Name="GetDisplaysResponse", Namespace="http://tempuri.org/", Order=0)] public GetDisplaysResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class PublishDisplaysRequest {
        /// <summary>
        /// PublishDisplays, GetEvents, GetPublishResult and StopPublishDisplays all lead their
        /// request bodies with a ClientIdentifier at Order 0.
        /// </summary>
        [MessageBodyMember(Name="PublishDisplays", Namespace="http://tempuri.org/", Order=0)] public PublishDisplaysRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class PublishDisplaysResponse {
        [MessageBodyMember(Name="PublishDisplaysResponse", Namespace="http://tempuri.org/", Order=0)] public PublishDisplaysResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetEventsRequest {
        [MessageBodyMember(Name="GetEvents", Namespace="http://tempuri.org/", Order=0)] public GetEventsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetEventsResponse {
        [MessageBodyMember(Name="GetEventsResponse", Namespace="http://tempuri.org/", Order=0)] public GetEventsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetPublishResultRequest {
        /// <summary>
        /// GetPublishResult's body carries only the client identifier. Its reply adds a
        /// ClientPublishResult at Order 1 between the status and the error string.
        /// </summary>
        [MessageBodyMember(Name="GetPublishResult", Namespace="http://tempuri.org/", Order=0)] public GetPublishResultRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetPublishResultResponse {
        [MessageBodyMember(Name="GetPublishResultResponse", Namespace="http://tempuri.org/", Order=0)] public GetPublishResultResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopPublishDisplaysRequest {
        /// <summary>
        /// StopPublishDisplays also sends only the identifier and gets back a status and an
        /// optional error string.
        /// </summary>
        [MessageBodyMember(Name="StopPublishDisplays", Namespace="http://tempuri.org/", Order=0)] public StopPublishDisplaysRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopPublishDisplaysResponse {
        [MessageBodyMember(Name="StopPublishDisplaysResponse", Namespace="http://tempuri.org/", Order=0)] public StopPublishDisplaysResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddUserRequest {
        /// <summary>
        /// AddUser, the security get and set operations, and SetObjectSecurity all send a Scope at
        /// Order 1, right after the client identifier.
        /// </summary>
        [MessageBodyMember(Name="AddUser", Namespace="http://tempuri.org/", Order=0)] public AddUserRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class AddUserResponse {
        [MessageBodyMember(Name="AddUserResponse", Namespace="http://tempuri.org/", Order=0)] public AddUserResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetSecuredApplicationRequest {
        [MessageBodyMember(Name="GetSecuredApplication", Namespace="http://tempuri.org/", Order=0)] public GetSecuredApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetSecuredApplicationResponse {
        [MessageBodyMember(Name="GetSecuredApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public GetSecuredApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetSecuredApplicationRequest {
        [MessageBodyMember(Name="SetSecuredApplication", Namespace="http://tempuri.org/", Order=0)] public SetSecuredApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetSecuredApplicationResponse {
        [MessageBodyMember(Name="SetSecuredApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public SetSecuredApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetObjectSecurityRequest {
        [MessageBodyMember(Name="SetObjectSecurity", Namespace="http://tempuri.org/", Order=0)] public SetObjectSecurityRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetObjectSecurityResponse {
        [MessageBodyMember(Name="SetObjectSecurityResponse", Namespace="http://tempuri.org/", Order=0)] public SetObjectSecurityResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetAdminSecuritySettingRequest {
        /// <summary>
        /// The admin and runtime security settings come in get and set pairs. The get requests send
        /// the identifier and scope only, and the set requests append the new values after them.
        /// </summary>
        [MessageBodyMember(Name="GetAdminSecuritySetting", Namespace="http://tempuri.org/", Order=0)] public GetAdminSecuritySettingRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetAdminSecuritySettingResponse {
        [MessageBodyMember(Name="GetAdminSecuritySettingResponse", Namespace="http://tempuri.org/", Order=0)] public GetAdminSecuritySettingResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRuntimeSecuritySettingsRequest {
        [MessageBodyMember(Name="GetRuntimeSecuritySettings", Namespace="http://tempuri.org/", Order=0)] public GetRuntimeSecuritySettingsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRuntimeSecuritySettingsResponse {
        [MessageBodyMember(Name="GetRuntimeSecuritySettingsResponse", Namespace="http://tempuri.org/", Order=0)] public GetRuntimeSecuritySettingsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetAdminSecuritySettingRequest {
        [MessageBodyMember(Name="SetAdminSecuritySetting", Namespace="http://tempuri.org/", Order=0)] public SetAdminSecuritySettingRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetAdminSecuritySettingResponse {
        [MessageBodyMember(Name="SetAdminSecuritySettingResponse", Namespace="http://tempuri.org/", Order=0)] public SetAdminSecuritySettingResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetRuntimeSecuritySettingsRequest {
        [MessageBodyMember(Name="SetRuntimeSecuritySettings", Namespace="http://tempuri.org/", Order=0)] public SetRuntimeSecuritySettingsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetRuntimeSecuritySettingsResponse {
        [MessageBodyMember(Name="SetRuntimeSecuritySettingsResponse", Namespace="http://tempuri.org/", Order=0)] public SetRuntimeSecuritySettingsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetSecurityUsersAndGroupsRequest {
        [MessageBodyMember(Name="GetSecurityUsersAndGroups", Namespace="http://tempuri.org/", Order=0)] public GetSecurityUsersAndGroupsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetSecurityUsersAndGroupsResponse {
        [MessageBodyMember(Name="GetSecurityUsersAndGroupsResponse", Namespace="http://tempuri.org/", Order=0)] public GetSecurityUsersAndGroupsResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetFTVPAdminSecurityRequest {
        [MessageBodyMember(Name="GetFTVPAdminSecurity", Namespace="http://tempuri.org/", Order=0)] public GetFTVPAdminSecurityRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetFTVPAdminSecurityResponse {
        [MessageBodyMember(Name="GetFTVPAdminSecurityResponse", Namespace="http://tempuri.org/", Order=0)] public GetFTVPAdminSecurityResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetFTVPAdminSecurityRequest {
        [MessageBodyMember(Name="SetFTVPAdminSecurity", Namespace="http://tempuri.org/", Order=0)] public SetFTVPAdminSecurityRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class SetFTVPAdminSecurityResponse {
        [MessageBodyMember(Name="SetFTVPAdminSecurityResponse", Namespace="http://tempuri.org/", Order=0)] public SetFTVPAdminSecurityResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetActivationInfoRequest {
        /// <summary>
        /// The five activation operations (GetActivationInfo, RequestActivation,
        /// GetNumberOfRequestedLicenses, ReleaseActivation and ApplyActivation) each send an
        /// isReadOnlyActivation flag at Order 1 in their bodies.
        /// </summary>
        [MessageBodyMember(Name="GetActivationInfo", Namespace="http://tempuri.org/", Order=0)] public GetActivationInfoRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetActivationInfoResponse {
        [MessageBodyMember(Name="GetActivationInfoResponse", Namespace="http://tempuri.org/", Order=0)] public GetActivationInfoResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class RequestActivationRequest {
        [MessageBodyMember(Name="RequestActivation", Namespace="http://tempuri.org/", Order=0)] public RequestActivationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class RequestActivationResponse {
        [MessageBodyMember(Name="RequestActivationResponse", Namespace="http://tempuri.org/", Order=0)] public RequestActivationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetNumberOfRequestedLicensesRequest {
        [MessageBodyMember(Name="GetNumberOfRequestedLicenses", Namespace="http://tempuri.org/", Order=0)] public GetNumberOfRequestedLicensesRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetNumberOfRequestedLicensesResponse {
        [MessageBodyMember(Name="GetNumberOfRequestedLicensesResponse", Namespace="http://tempuri.org/", Order=0)] public GetNumberOfRequestedLicensesResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ReleaseActivationRequest {
        [MessageBodyMember(Name="ReleaseActivation", Namespace="http://tempuri.org/", Order=0)] public ReleaseActivationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ReleaseActivationResponse {
        [MessageBodyMember(Name="ReleaseActivationResponse", Namespace="http://tempuri.org/", Order=0)] public ReleaseActivationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ApplyActivationRequest {
        [MessageBodyMember(Name="ApplyActivation", Namespace="http://tempuri.org/", Order=0)] public ApplyActivationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ApplyActivationResponse {
        [MessageBodyMember(Name="ApplyActivationResponse", Namespace="http://tempuri.org/", Order=0)] public ApplyActivationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetClientLicenseRequest {
        /// <summary>
        /// GetClientLicense and ReturnClientLicense are the only operations here whose request
        /// bodies carry a sessionID string in place of a ClientIdentifier.
        /// </summary>
        [MessageBodyMember(Name="GetClientLicense", Namespace="http://tempuri.org/", Order=0)] public GetClientLicenseRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetClientLicenseResponse {
        [MessageBodyMember(Name="GetClientLicenseResponse", Namespace="http://tempuri.org/", Order=0)] public GetClientLicenseResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ReturnClientLicenseRequest {
        [MessageBodyMember(Name="ReturnClientLicense", Namespace="http://tempuri.org/", Order=0)] public ReturnClientLicenseRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class ReturnClientLicenseResponse {
        [MessageBodyMember(Name="ReturnClientLicenseResponse", Namespace="http://tempuri.org/", Order=0)] public ReturnClientLicenseResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StartViewApplicationRequest {
        /// <summary>
        /// StartViewApplication, GetRunningViewApplication and StopViewApplication all use a URL
        /// string named strRNAApplicationURL: start and stop send it, and get-running returns it.
        /// </summary>
        [MessageBodyMember(Name="StartViewApplication", Namespace="http://tempuri.org/", Order=0)] public StartViewApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StartViewApplicationResponse {
        [MessageBodyMember(Name="StartViewApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public StartViewApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRunningViewApplicationRequest {
        [MessageBodyMember(Name="GetRunningViewApplication", Namespace="http://tempuri.org/", Order=0)] public GetRunningViewApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetRunningViewApplicationResponse {
        [MessageBodyMember(Name="GetRunningViewApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public GetRunningViewApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopViewApplicationRequest {
        [MessageBodyMember(Name="StopViewApplication", Namespace="http://tempuri.org/", Order=0)] public StopViewApplicationRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class StopViewApplicationResponse {
        [MessageBodyMember(Name="StopViewApplicationResponse", Namespace="http://tempuri.org/", Order=0)] public StopViewApplicationResponseBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetClientConnectionsRequest {
        /// <summary>
        /// Its request body declares no members, so the message body is an empty
        /// GetClientConnections element.
        /// </summary>
        [MessageBodyMember(Name="GetClientConnections", Namespace="http://tempuri.org/", Order=0)] public GetClientConnectionsRequestBody Body;
    }
    [MessageContract(IsWrapped=false)]
    public partial class GetClientConnectionsResponse {
        [MessageBodyMember(Name="GetClientConnectionsResponse", Namespace="http://tempuri.org/", Order=0)] public GetClientConnectionsResponseBody Body;
    }
    #endregion

    #region Bodies
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class BeginSessionRequestBody {
        /// <summary>
        /// EmitDefaultValue=false on a reference field omits the element when it is null. Order=0
        /// puts it first in the body, and changing any Order value changes the element sequence on
        /// the wire.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class EndSessionRequestBody {
        /// <summary>
        /// Same identifier element as BeginSession's body, at Order 0 and dropped when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class PingResponseBody {
        /// <summary>
        /// Has no EmitDefaultValue=false, so the status is always written, even when it holds its
        /// default value. The same holds for every status, Scope, bool and int field below.
        /// </summary>
        [DataMember(Order=0)] public ConfigServiceStatusCode PingResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class PublishDisplaysRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        /// <summary>
        /// The application to publish. It is omitted from the message when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public FTViewApplication ftViewApplication;
        /// <summary>
        /// GetDisplaysCompletedEventArgs exposes a forceRepublish value of the same name, read from
        /// its slot 3.
        /// </summary>
        [DataMember(Order=2)] public bool forceRepublish;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class PublishDisplaysResponseBody {
        /// <summary>
        /// The status comes first at Order 0 here, while PublishDisplaysCompletedEventArgs reads it
        /// from its last slot, index 1, after errorMessage at index 0.
        /// </summary>
        [DataMember(Order=0)] public ConfigServiceStatusCode PublishDisplaysResult;
        /// <summary>
        /// Optional. When the reply has no errorMessage element this stays null, so a failure
        /// status can arrive without any message.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetEventsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        /// <summary>
        /// Sent even when 0, so a request asking from index 0 still carries the field.
        /// </summary>
        [DataMember(Order=1)] public int startFromEventIndex;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetEventsResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetEventsResult;
        /// <summary>
        /// Paired by name with startFromEventIndex in the request. Like it, this int is always
        /// written, including 0.
        /// </summary>
        [DataMember(Order=1)] public int nextEventIndex;
        /// <summary>
        /// Built as an ObservableCollection on receipt. When the element is absent, the field stays
        /// null rather than becoming an empty collection, so check for null before iterating.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public System.Collections.ObjectModel.ObservableCollection<ClientProgressData> pdList;
        [DataMember(EmitDefaultValue=false, Order=3)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetPublishResultRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetPublishResultResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetPublishResultResult;
        /// <summary>
        /// Omitted when null, so a reply without a publish result leaves this null even though the
        /// status field is always present.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public ClientPublishResult clientPublishResult;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopPublishDisplaysRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopPublishDisplaysResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode StopPublishDisplaysResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class AddUserRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        /// <summary>
        /// Scope follows the client identifier at Order 1 and has no EmitDefaultValue=false, so it
        /// is written even at its default value.
        /// </summary>
        [DataMember(Order=1)] public Scope scope;
        /// <summary>
        /// The user to add, as a single string. A null user omits the element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string user;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class AddUserResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode AddUserResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetSecuredApplicationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        /// <summary>
        /// Names the application to read. The response returns an FTViewApplication at Order 1.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=2)] public string strApplicationName;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetSecuredApplicationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetSecuredApplicationResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public FTViewApplication ftViewApplication;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetSecuredApplicationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        [DataMember(EmitDefaultValue=false, Order=2)] public string strApplicationName;
        /// <summary>
        /// Carries both the application name at Order 2 and an FTViewApplication at Order 3. This
        /// is the same type GetSecuredApplication returns, so a value read there can be sent back
        /// here.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public FTViewApplication ftViewApplication;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetSecuredApplicationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode SetSecuredApplicationResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetObjectSecurityRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        [DataMember(EmitDefaultValue=false, Order=2)] public string strApplicationName;
        /// <summary>
        /// Declared as DirectoryElement but may hold any of its KnownType subclasses. The
        /// serializer then writes an xsi:type attribute naming the actual contract, so the receiver
        /// rebuilds the subclass rather than the base type.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=3)] public DirectoryElement securedObject;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetObjectSecurityResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode SetObjectSecurityResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetAdminSecuritySettingRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetAdminSecuritySettingResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetAdminSecuritySettingResult;
        /// <summary>
        /// A single bool, always written, so both false and true reach the client.
        /// </summary>
        [DataMember(Order=1)] public bool currentSecuritySettings;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetRuntimeSecuritySettingsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetRuntimeSecuritySettingsResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetRuntimeSecuritySettingsResult;
        /// <summary>
        /// Two separate bools at Order 1 and 2. SetRuntimeSecuritySettingsRequestBody matches them
        /// by name at Order 2 and 3, one slot later because that request also carries scope.
        /// </summary>
        [DataMember(Order=1)] public bool currentRuntimeSecurityEnabled;
        [DataMember(Order=2)] public bool currentRuntimeDefaultTagWriteEnable;
        [DataMember(EmitDefaultValue=false, Order=3)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetAdminSecuritySettingRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        /// <summary>
        /// Same name and type as GetAdminSecuritySettingResponseBody.currentSecuritySettings, but
        /// at Order 2 because scope sits at Order 1.
        /// </summary>
        [DataMember(Order=2)] public bool currentSecuritySettings;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetAdminSecuritySettingResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode SetAdminSecuritySettingResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetRuntimeSecuritySettingsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        [DataMember(Order=2)] public bool currentRuntimeSecurityEnabled;
        [DataMember(Order=3)] public bool currentRuntimeDefaultTagWriteEnable;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetRuntimeSecuritySettingsResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode SetRuntimeSecuritySettingsResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetSecurityUsersAndGroupsRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetSecurityUsersAndGroupsResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetSecurityUsersAndGroupsResult;
        /// <summary>
        /// Users and groups come back as one string rather than as a collection. The element is
        /// omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string currentUsersAndGroups;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetFTVPAdminSecurityRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetFTVPAdminSecurityResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetFTVPAdminSecurityResult;
        /// <summary>
        /// ArrayOfString is used both here and in SetFTVPAdminSecurityRequestBody.AdminGroups, so a
        /// list read here already has the type the setter sends.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public ArrayOfString AdminGroups;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetFTVPAdminSecurityRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public Scope scope;
        [DataMember(EmitDefaultValue=false, Order=2)] public ArrayOfString AdminGroups;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class SetFTVPAdminSecurityResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode SetFTVPAdminSecurityResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetActivationInfoRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        /// <summary>
        /// The response returns an ActivationInfo at Order 1, the same type ApplyActivation
        /// returns.
        /// </summary>
        [DataMember(Order=1)] public bool isReadOnlyActivation;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetActivationInfoResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetActivationInfoResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public ActivationInfo activationInfo;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class RequestActivationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public bool isReadOnlyActivation;
        /// <summary>
        /// Requested count as an int, always written, so 0 is sent explicitly.
        /// RequestActivationResponseBody reports its own count in numberOfActivationRetrieved.
        /// </summary>
        [DataMember(Order=2)] public int numberOfActivation;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class RequestActivationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode RequestActivationResult;
        [DataMember(Order=1)] public int numberOfActivationRetrieved;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetNumberOfRequestedLicensesRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public bool isReadOnlyActivation;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetNumberOfRequestedLicensesResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetNumberOfRequestedLicensesResult;
        [DataMember(Order=1)] public int numberOfActivationRetrieved;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ReleaseActivationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public bool isReadOnlyActivation;
        /// <summary>
        /// Release also takes an int count. Its response reports a separate count in
        /// numOfLicReleased.
        /// </summary>
        [DataMember(Order=2)] public int numberOfActivation;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ReleaseActivationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode ReleaseActivationResult;
        /// <summary>
        /// Always written, so a count of 0 arrives as 0 rather than as a missing element.
        /// </summary>
        [DataMember(Order=1)] public int numOfLicReleased;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ApplyActivationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(Order=1)] public bool isReadOnlyActivation;
        [DataMember(Order=2)] public int numberOfActivation;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ApplyActivationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode ApplyActivationResult;
        /// <summary>
        /// ApplyActivation returns the same ActivationInfo type as GetActivationInfo, omitted when
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public ActivationInfo activationInfo;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetClientLicenseRequestBody {
        /// <summary>
        /// Unlike the other activation bodies, isReadOnlyActivation sits first at Order 0 here
        /// because this body has no client identifier.
        /// </summary>
        [DataMember(Order=0)] public bool isReadOnlyActivation;
        /// <summary>
        /// Session identifier as a string. A null value omits the element.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string sessionID;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetClientLicenseResponseBody {
        /// <summary>
        /// The status is the body's only field, so the license calls report no error string.
        /// </summary>
        [DataMember(Order=0)] public ConfigServiceStatusCode GetClientLicenseResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ReturnClientLicenseRequestBody {
        [DataMember(Order=0)] public bool isReadOnlyActivation;
        [DataMember(EmitDefaultValue=false, Order=1)] public string sessionID;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class ReturnClientLicenseResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode ReturnClientLicenseResult;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StartViewApplicationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        /// <summary>
        /// URL string for the view application. StopViewApplicationRequestBody sends a field of the
        /// same name, and GetRunningViewApplicationResponseBody returns one.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public string strRNAApplicationURL;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StartViewApplicationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode StartViewApplicationResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetRunningViewApplicationRequestBody {
        /// <summary>
        /// Identifier only. The URL comes back in the response at Order 1.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetRunningViewApplicationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetRunningViewApplicationResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string strRNAApplicationURL;
        [DataMember(EmitDefaultValue=false, Order=2)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopViewApplicationRequestBody {
        [DataMember(EmitDefaultValue=false, Order=0)] public ClientIdentifier clientIdentifier;
        [DataMember(EmitDefaultValue=false, Order=1)] public string strRNAApplicationURL;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class StopViewApplicationResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode StopViewApplicationResult;
        [DataMember(EmitDefaultValue=false, Order=1)] public string errorMessage;
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetClientConnectionsRequestBody {
    }
    [DataContract(Namespace="http://tempuri.org/")]
    public partial class GetClientConnectionsResponseBody {
        [DataMember(Order=0)] public ConfigServiceStatusCode GetClientConnectionsResult;
        /// <summary>
        /// Null rather than empty when the reply omits the element, since EmitDefaultValue=false
        /// drops a null collection on the sending side.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=1)] public System.Collections.ObjectModel.ObservableCollection<ClientConnection> clientConnections;
    }
    #endregion

    #region Completed event args
    public partial class BeginSessionCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Positional outputs of the finished call, stored by reference. Each property below reads
        /// one fixed slot, so the order in which the caller fills this array must match those
        /// indexes exactly.
        /// </summary>
        private object[] results;
        /// <summary>
        /// The exception, cancellation flag and user state go to AsyncCompletedEventArgs, which
        /// exposes them as Error, Cancelled and UserState. The results array is kept as passed.
        /// </summary>
        public BeginSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when the
        /// call failed, or an InvalidOperationException when it was cancelled. These properties
        /// therefore never hand back values from a failed or cancelled call; test Error and
        /// Cancelled first to avoid the throw.
        /// </summary>
        public ClientIdentifier sessionOwnersClientIdentifier { get { base.RaiseExceptionIfNecessary(); return ((ClientIdentifier)(this.results[0])); } }
        /// <summary>
        /// The status sits at index 1, after the identifier at index 0. For a completed
        /// BeginSession, results holds {identifier, status}.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class EndSessionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public EndSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// With no other output, the status is the only slot, at index 0.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[0])); } }
    }
    public partial class TerminateSessionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public TerminateSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same one-slot layout as EndSession: only the status, at index 0.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[0])); } }
    }
    public partial class PingCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public PingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Ping's completion exposes only the status at index 0, matching the single field of
        /// PingResponseBody.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[0])); } }
    }
    public partial class GetNumberOfApplicationsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetNumberOfApplicationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxing to int throws NullReferenceException if slot 0 holds null, and
        /// InvalidCastException if it holds any boxed type other than int.
        /// </summary>
        public int numberOfApps { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// Three slots: numberOfApps at 0, errorMessage at 1, status at 2.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class GetApplicationsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetApplicationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetApplications fills six slots: currentApplication at 0, FTDServerComputerName at 1,
        /// applicationNames at 2, scopeLoaded at 3, errorMessage at 4 and the status at 5.
        /// </summary>
        public string currentApplication { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string FTDServerComputerName { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        /// <summary>
        /// A reference-type cast, so a null slot yields null here instead of throwing.
        /// </summary>
        public ArrayOfString applicationNames { get { base.RaiseExceptionIfNecessary(); return ((ArrayOfString)(this.results[2])); } }
        /// <summary>
        /// The same Scope type that the security request bodies send at Order 1.
        /// </summary>
        public Scope scopeLoaded { get { base.RaiseExceptionIfNecessary(); return ((Scope)(this.results[3])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[4])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[5])); } }
    }
    public partial class GetDisplaysCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetDisplaysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public FTViewApplication ftViewApplication { get { base.RaiseExceptionIfNecessary(); return ((FTViewApplication)(this.results[0])); } }
        /// <summary>
        /// GetDisplays spreads six values over slots 0 to 5: the application at 0, two flags at 1
        /// and 3, the startup display path at 2, errorMessage at 4 and the status at 5. The bool
        /// casts throw if their slot is null.
        /// </summary>
        public bool isSelectionRestoredFromManifest { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[1])); } }
        public string strStartupDisplayPath { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
        public bool forceRepublish { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[3])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[4])); } }
        /// <summary>
        /// Status last at slot 5, the reverse of the response bodies, where the status comes first.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[5])); } }
    }
    public partial class PublishDisplaysCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public PublishDisplaysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Operations whose only output besides the status is an error string use two slots:
        /// errorMessage at 0 and the status at 1.
        /// </summary>
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetEventsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetEventsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetEvents uses four slots: next index at 0, progress list at 1, errorMessage at 2,
        /// status at 3. Slot 0 must hold a boxed int whenever the call succeeded, or this unboxing
        /// throws.
        /// </summary>
        public int nextEventIndex { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        /// <summary>
        /// A null slot returns null, so check before iterating.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ClientProgressData> pdList { get { base.RaiseExceptionIfNecessary(); return ((System.Collections.ObjectModel.ObservableCollection<ClientProgressData>)(this.results[1])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
        /// <summary>
        /// Status at slot 3, the last of four.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[3])); } }
    }
    public partial class GetPublishResultCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetPublishResultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The three-slot layout shared by most operations that return one value: the value at 0,
        /// errorMessage at 1, status at 2.
        /// </summary>
        public ClientPublishResult clientPublishResult { get { base.RaiseExceptionIfNecessary(); return ((ClientPublishResult)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class StopPublishDisplaysCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public StopPublishDisplaysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class AddUserCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetSecuredApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetSecuredApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public FTViewApplication ftViewApplication { get { base.RaiseExceptionIfNecessary(); return ((FTViewApplication)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class SetSecuredApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public SetSecuredApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class SetObjectSecurityCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public SetObjectSecurityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetAdminSecuritySettingCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetAdminSecuritySettingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Unboxed from slot 0, so a null there throws rather than returning false.
        /// </summary>
        public bool currentSecuritySettings { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class GetRuntimeSecuritySettingsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetRuntimeSecuritySettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Two bools at slots 0 and 1, then errorMessage at 2 and the status at 3, four slots in
        /// all.
        /// </summary>
        public bool currentRuntimeSecurityEnabled { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); } }
        public bool currentRuntimeDefaultTagWriteEnable { get { base.RaiseExceptionIfNecessary(); return ((bool)(this.results[1])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[3])); } }
    }
    public partial class SetAdminSecuritySettingCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public SetAdminSecuritySettingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class SetRuntimeSecuritySettingsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public SetRuntimeSecuritySettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetSecurityUsersAndGroupsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetSecurityUsersAndGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string currentUsersAndGroups { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class GetFTVPAdminSecurityCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetFTVPAdminSecurityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same ArrayOfString type that SetFTVPAdminSecurityRequestBody sends.
        /// </summary>
        public ArrayOfString AdminGroups { get { base.RaiseExceptionIfNecessary(); return ((ArrayOfString)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class SetFTVPAdminSecurityCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public SetFTVPAdminSecurityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetActivationInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetActivationInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public ActivationInfo activationInfo { get { base.RaiseExceptionIfNecessary(); return ((ActivationInfo)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class RequestActivationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public RequestActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The count is at slot 0, cast to int, ahead of errorMessage at 1 and the status at 2.
        /// </summary>
        public int numberOfActivationRetrieved { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class GetNumberOfRequestedLicensesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetNumberOfRequestedLicensesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int numberOfActivationRetrieved { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class ReleaseActivationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public ReleaseActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// numOfLicReleased at slot 0 follows the same three-slot layout.
        /// </summary>
        public int numOfLicReleased { get { base.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class ApplyActivationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public ApplyActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public ActivationInfo activationInfo { get { base.RaiseExceptionIfNecessary(); return ((ActivationInfo)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class GetClientLicenseCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetClientLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// GetClientLicense and ReturnClientLicense complete with one slot holding the status and
        /// no error string.
        /// </summary>
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[0])); } }
    }
    public partial class ReturnClientLicenseCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public ReturnClientLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[0])); } }
    }
    public partial class StartViewApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public StartViewApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetRunningViewApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetRunningViewApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// URL at slot 0, returned as null if that slot is null.
        /// </summary>
        public string strRNAApplicationURL { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[2])); } }
    }
    public partial class StopViewApplicationCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public StopViewApplicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string errorMessage { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    public partial class GetClientConnectionsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        public GetClientConnectionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Two slots and no error string: the connections at 0, the status at 1.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ClientConnection> clientConnections { get { base.RaiseExceptionIfNecessary(); return ((System.Collections.ObjectModel.ObservableCollection<ClientConnection>)(this.results[0])); } }
        public ConfigServiceStatusCode Result { get { base.RaiseExceptionIfNecessary(); return ((ConfigServiceStatusCode)(this.results[1])); } }
    }
    #endregion
}
