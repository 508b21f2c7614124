namespace ObraTra.Client.Util.VPAdminWebService {
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="VPAdminWebService.ObraTraAdminWebServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ObraTraAdminWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/BeginSession", ReplyAction="*")]
        System.IAsyncResult BeginBeginSession(BeginSessionRequest request, System.AsyncCallback callback, object asyncState);
        
        BeginSessionResponse EndBeginSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EndSession", ReplyAction="*")]
        System.IAsyncResult BeginEndSession(EndSessionRequest request, System.AsyncCallback callback, object asyncState);
        
        EndSessionResponse EndEndSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/TerminateSession", ReplyAction="*")]
        System.IAsyncResult BeginTerminateSession(System.AsyncCallback callback, object asyncState);
        
        ConfigServiceStatusCode EndTerminateSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/Ping", ReplyAction="*")]
        System.IAsyncResult BeginPing(PingRequest request, System.AsyncCallback callback, object asyncState);
        
        PingResponse EndPing(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetNumberOfApplications", ReplyAction="*")]
        System.IAsyncResult BeginGetNumberOfApplications(GetNumberOfApplicationsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetNumberOfApplicationsResponse EndGetNumberOfApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetApplications", ReplyAction="*")]
        System.IAsyncResult BeginGetApplications(GetApplicationsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetApplicationsResponse EndGetApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetDisplays", ReplyAction="*")]
        System.IAsyncResult BeginGetDisplays(GetDisplaysRequest request, System.AsyncCallback callback, object asyncState);
        
        GetDisplaysResponse EndGetDisplays(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/PublishDisplays", ReplyAction="*")]
        System.IAsyncResult BeginPublishDisplays(PublishDisplaysRequest request, System.AsyncCallback callback, object asyncState);
        
        PublishDisplaysResponse EndPublishDisplays(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetEvents", ReplyAction="*")]
        System.IAsyncResult BeginGetEvents(GetEventsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetEventsResponse EndGetEvents(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetPublishResult", ReplyAction="*")]
        System.IAsyncResult BeginGetPublishResult(GetPublishResultRequest request, System.AsyncCallback callback, object asyncState);
        
        GetPublishResultResponse EndGetPublishResult(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/StopPublishDisplays", ReplyAction="*")]
        System.IAsyncResult BeginStopPublishDisplays(StopPublishDisplaysRequest request, System.AsyncCallback callback, object asyncState);
        
        StopPublishDisplaysResponse EndStopPublishDisplays(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AddUser", ReplyAction="*")]
        System.IAsyncResult BeginAddUser(AddUserRequest request, System.AsyncCallback callback, object asyncState);
        
        AddUserResponse EndAddUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetSecuredApplication", ReplyAction="*")]
        System.IAsyncResult BeginGetSecuredApplication(GetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        GetSecuredApplicationResponse EndGetSecuredApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SetSecuredApplication", ReplyAction="*")]
        System.IAsyncResult BeginSetSecuredApplication(SetSecuredApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        SetSecuredApplicationResponse EndSetSecuredApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SetObjectSecurity", ReplyAction="*")]
        System.IAsyncResult BeginSetObjectSecurity(SetObjectSecurityRequest request, System.AsyncCallback callback, object asyncState);
        
        SetObjectSecurityResponse EndSetObjectSecurity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetAdminSecuritySetting", ReplyAction="*")]
        System.IAsyncResult BeginGetAdminSecuritySetting(GetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState);
        
        GetAdminSecuritySettingResponse EndGetAdminSecuritySetting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetRuntimeSecuritySettings", ReplyAction="*")]
        System.IAsyncResult BeginGetRuntimeSecuritySettings(GetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetRuntimeSecuritySettingsResponse EndGetRuntimeSecuritySettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SetAdminSecuritySetting", ReplyAction="*")]
        System.IAsyncResult BeginSetAdminSecuritySetting(SetAdminSecuritySettingRequest request, System.AsyncCallback callback, object asyncState);
        
        SetAdminSecuritySettingResponse EndSetAdminSecuritySetting(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SetRuntimeSecuritySettings", ReplyAction="*")]
        System.IAsyncResult BeginSetRuntimeSecuritySettings(SetRuntimeSecuritySettingsRequest request, System.AsyncCallback callback, object asyncState);
        
        SetRuntimeSecuritySettingsResponse EndSetRuntimeSecuritySettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetSecurityUsersAndGroups", ReplyAction="*")]
        System.IAsyncResult BeginGetSecurityUsersAndGroups(GetSecurityUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetSecurityUsersAndGroupsResponse EndGetSecurityUsersAndGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetFTVPAdminSecurity", ReplyAction="*")]
        System.IAsyncResult BeginGetFTVPAdminSecurity(GetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState);
        
        GetFTVPAdminSecurityResponse EndGetFTVPAdminSecurity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SetFTVPAdminSecurity", ReplyAction="*")]
        System.IAsyncResult BeginSetFTVPAdminSecurity(SetFTVPAdminSecurityRequest request, System.AsyncCallback callback, object asyncState);
        
        SetFTVPAdminSecurityResponse EndSetFTVPAdminSecurity(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetActivationInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetActivationInfo(GetActivationInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetActivationInfoResponse EndGetActivationInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/RequestActivation", ReplyAction="*")]
        System.IAsyncResult BeginRequestActivation(RequestActivationRequest request, System.AsyncCallback callback, object asyncState);
        
        RequestActivationResponse EndRequestActivation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetNumberOfRequestedLicenses", ReplyAction="*")]
        System.IAsyncResult BeginGetNumberOfRequestedLicenses(GetNumberOfRequestedLicensesRequest request, System.AsyncCallback callback, object asyncState);
        
        GetNumberOfRequestedLicensesResponse EndGetNumberOfRequestedLicenses(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ReleaseActivation", ReplyAction="*")]
        System.IAsyncResult BeginReleaseActivation(ReleaseActivationRequest request, System.AsyncCallback callback, object asyncState);
        
        ReleaseActivationResponse EndReleaseActivation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ApplyActivation", ReplyAction="*")]
        System.IAsyncResult BeginApplyActivation(ApplyActivationRequest request, System.AsyncCallback callback, object asyncState);
        
        ApplyActivationResponse EndApplyActivation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetClientLicense", ReplyAction="*")]
        System.IAsyncResult BeginGetClientLicense(GetClientLicenseRequest request, System.AsyncCallback callback, object asyncState);
        
        GetClientLicenseResponse EndGetClientLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ReturnClientLicense", ReplyAction="*")]
        System.IAsyncResult BeginReturnClientLicense(ReturnClientLicenseRequest request, System.AsyncCallback callback, object asyncState);
        
        ReturnClientLicenseResponse EndReturnClientLicense(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/StartViewApplication", ReplyAction="*")]
        System.IAsyncResult BeginStartViewApplication(StartViewApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        StartViewApplicationResponse EndStartViewApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetRunningViewApplication", ReplyAction="*")]
        System.IAsyncResult BeginGetRunningViewApplication(GetRunningViewApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        GetRunningViewApplicationResponse EndGetRunningViewApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/StopViewApplication", ReplyAction="*")]
        System.IAsyncResult BeginStopViewApplication(StopViewApplicationRequest request, System.AsyncCallback callback, object asyncState);
        
        StopViewApplicationResponse EndStopViewApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetClientConnections", ReplyAction="*")]
        System.IAsyncResult BeginGetClientConnections(GetClientConnectionsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetClientConnectionsResponse EndGetClientConnections(System.IAsyncResult result);
    }
}
