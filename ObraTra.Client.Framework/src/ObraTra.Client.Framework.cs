namespace ObraTra.Client.Framework {
    
    
    public delegate void GetLocalMessageAsyncCompletedCallback(CallStatus callStatus, ObraTra.Client.Framework.ObraTraStringService.SSSC? statusCode, object objClientInfo, string strLocalMessage, int nTriggerReturned);

    public interface IAnimate : ObraTra.Client.API.ITagValueUpdateSubscriber, IRamlResourceItem, System.IComparable<IAnimate> {
        
        bool IsTagValueValid {
            get;
            set;
        }
        
        bool IsTransformAnimation {
            get;
        }
        
        int ApplyAnimationOrder {
            get;
        }
        
        void ApplyAnimation();
    }

    public interface IAnimationTagValueRange {
        
        void SetTagMinValue(double value);
        
        void SetTagMaxValue(double value);
        
        bool IsTagMinValid {
            get;
            set;
        }
        
        bool IsTagMaxValid {
            get;
            set;
        }
        
        ObraTra.Client.Framework.AnimateUtils.MinMaxEnumType MinMaxType {
            get;
            set;
        }
    }

    public interface IBehaviorInputFieldColors {
        
        System.Windows.Media.SolidColorBrush NotSelectedTextColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush NotSelectedFillColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush SelectedTextColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush SelectedFillColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush InErrorNotSelectedTextColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush InErrorNotSelectedFillColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush InErrorSelectedTextColor {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush InErrorSelectedFillColor {
            get;
            set;
        }
    }

    public interface IBehaviorInteractiveObject {
        
        System.Windows.Media.SolidColorBrush FocusHighlightColor {
            get;
            set;
        }
        
        bool DisableFocusHighlight {
            get;
            set;
        }
        
        bool HighlightWhenCursorPassesOver {
            get;
            set;
        }
        
        System.Windows.Media.SolidColorBrush InteractiveHighlightColor {
            get;
            set;
        }
    }

    public interface ICompoundControl {
        
        System.Windows.Controls.UIElementCollection Children {
            get;
        }
        
        System.Windows.Rect Bounds {
            get;
        }
        
        bool IsGroup {
            get;
        }
        
        System.Windows.Media.Brush Fill {
            get;
        }
        
        System.Windows.Media.Brush Stroke {
            get;
        }
        
        void ApplyWireframe(bool isWireframe, ObraTra.Client.Framework.Display display);
    }

    public interface IDisplayManagerHost {
        
        ObraTra.Client.Framework.DisplayManager DisplayManager {
            get;
        }
    }

    public interface IGracePeriod {
        
        void SetGracePeriod(bool isGracePeriod);
    }

    public interface IRamlClickable {
        
        event System.Windows.RoutedEventHandler Click;
    }

    public interface IRamlResourceItem {
        
        void InitializeRamlResource(ObraTra.Client.Framework.DisplaySettings displaySettings, System.Windows.FrameworkElement parent);
    }

    public delegate void LicensingExceptionEventHandler(ObraTra.Client.Framework.DisplayManager sender, System.Exception ex);

    public enum LicensingStatusCode {
        
        Success = 0,
        
        WindowsServiceNotAvailable = 14,
        
        LicenseSessionOrClientIDIsNullOrEmpty = 22,
        
        LicenseAllInUse = 23,
        
        LicenseAlreadyAssignedForThisSessionAndClientID = 24,
        
        ApplicationNotRunning = 29,
        
        LoginRequired = 30,
    }

    public delegate void MacroEventHandler(ObraTra.Client.Framework.MacroProcessor sender);

    public delegate void MacroExceptionEventHandler(ObraTra.Client.Framework.MacroProcessor sender, System.Exception ex);

    public enum ParameterSubstitutionResult {
        
        NoSubstitutionNeeded = 0,
        
        SubstitutionSuccessfull = 1,
        
        ParameterFileNeedsToBeDownloaded = 2,
        
        ParameterDownloadFailed = 3,
    }

    public delegate void ProcessExecuteCompleted();

    public delegate void ProcessMacroCompleted();

    internal enum VPCommandStatus {
        
        NotStarted = 0,
        
        InProgress = 1,
        
        Completed = 2,
        
        Failed = 3,
    }

    public enum VPCommandType {
        
        Ignore = 0,
        
        Display = 1,
        
        Abort = 2,
        
        Macro = 3,
        
        Invalid = 4,
        
        Comment = 5,
        
        RequiresSubstitution = 6,
        
        Execute = 7,
    }

    public interface IWireframe {
        
        void EnableWireframe(ObraTra.Client.Framework.WireframeSource wireframeSource);
        
        void DisableWireframe(ObraTra.Client.Framework.WireframeSource wireframeSource);
        
        bool IsWireframed();
    }

    public enum WireframeSource {
        
        ObjectAnimationWireframe = 0,
        
        GroupAnimationWireframe = 1,
        
        ObjectConnectionWireframe = 2,
    }

    public interface IStringValueUpdateMultiStateSubscriber {
        
        void OnValueChanged(string strPropertyName, long nState, string strNewValue);
    }

    public interface IStringValueUpdateSingleStateSubscriber {
        
        void OnValueChanged(string strPropertyName, string strNewValue);
    }

    public interface IStringServiceProxy {
        
        void EMV_SubscribeImmediateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, object objClientInfo);
        
        void EMV_SubscribeDeferredAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Framework.ObraTraStringService.SID> displayStringIDs, object objClientInfo);
        
        void EMV_UpdateAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strParameters, System.DateTime currentClientDateTime, object objClientInfo);
        
        void SetWebRequestCommandTimeout(int nWebRequestCommandTimeout);
        
        void ParseParameter(long nLocaleID, string strDisplayPath, string strParameters, ObraTra.Client.Framework.Display display);
        
        event EMV_SubscribeImmediateAsyncCompletedCallback EMV_SubscribeImmediateAsyncCompletedEvent;
        
        event EMV_ParseParameterAsyncCompletedCallback EMV_ParseParameterAsyncCompletedEvent;
        
        event EMV_SubscribeDeferredAsyncCompletedCallback EMV_SubscribeDeferredAsyncCompletedEvent;
        
        event EMV_UpdateAsyncCompletedCallback EMV_UpdateAsyncCompletedEvent;
        
        void GetLocalMessageAsync(string strClientCultureName, long nLocaleID, string strDisplayPath, string strDisplayID, string strObjectName, string strLocalMessagesFileRelativePath, int nTrigger, object objClientInfo);
        
        event ObraTra.Client.Framework.GetLocalMessageAsyncCompletedCallback GetLocalMessageAsyncCompletedEvent;
    }
}

namespace ObraTra.Client.Framework.ObraTraStringService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SSSC", Namespace="http://tempuri.org/")]
    public enum SSSC {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LocalMessageNotFound = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LocalMessagesFileCurrentlyBeingLoaded = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StringsFileNotFound = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StringsFileAccessDenied = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StringsFileInvalidContent = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AreaPathNotFoundInStringsFile = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DefaultLocaleIDNotFoundInStringsFile = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LocaleIDNotFoundInStringsFile = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StringInformationNotFound = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParametersList = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParametersFile = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ParametersFileCannotBeRead = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsServiceNotAvailable = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebServiceNotAvailable = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StringsConnectionFileCannotBeProcessed = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailedToConnectToLiveDataPoolService = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveDataPoolDefineCollectionFailed = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveDataPoolStartCollectionFailed = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveDataPoolStopCollectionFailed = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveDataPoolAddDataItemsToCollectionFailed = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveDataPoolGetDataFailed = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ManifestNotFound = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ErrorProcessingManifest = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommandNotSupported = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HHMIServerUnavailable = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommandExecutionRequestFailed = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneOrMoreCommandsFailedToExecute = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommandMissingParameters = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncompatibleCommandString = 29,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SC", Namespace="http://tempuri.org/")]
    public enum SC {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DisplayStringIDNotFound = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Overflow = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDateTimeFormat = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataItemNotFound = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataItemValueIsInvalidType = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataItemBadQuality = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FailedToAddTagsToCollection = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ObraTraStringService.ObraTraStringServiceSoap")]
    public interface ObraTraStringServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EMV_SubscribeImmediate", ReplyAction="*")]
        System.IAsyncResult BeginEMV_SubscribeImmediate(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeImmediateResponse EndEMV_SubscribeImmediate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EMV_SubscribeDeferred", ReplyAction="*")]
        System.IAsyncResult BeginEMV_SubscribeDeferred(ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.EMV_SubscribeDeferredResponse EndEMV_SubscribeDeferred(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EMV_ParseParameter", ReplyAction="*")]
        System.IAsyncResult BeginEMV_ParseParameter(ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.EMV_ParseParameterResponse EndEMV_ParseParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/EMV_Update", ReplyAction="*")]
        System.IAsyncResult BeginEMV_Update(ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.EMV_UpdateResponse EndEMV_Update(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetLocalMessage", ReplyAction="*")]
        System.IAsyncResult BeginGetLocalMessage(ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.GetLocalMessageResponse EndGetLocalMessage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/Execute", ReplyAction="*")]
        System.IAsyncResult BeginExecute(ObraTra.Client.Framework.ObraTraStringService.ExecuteRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.ExecuteResponse EndExecute(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DataBrowseDirectoryUrl", ReplyAction="*")]
        System.IAsyncResult BeginDataBrowseDirectoryUrl(ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraStringService.DataBrowseDirectoryUrlResponse EndDataBrowseDirectoryUrl(System.IAsyncResult result);
    }
}

namespace ObraTra.Client.Framework.ObraTraPingService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigServiceStatusCode", Namespace="http://tempuri.org/")]
    public enum ConfigServiceStatusCode {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToLoadApplication = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownScopeValue = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownApplicationName = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplicationHasNotLoaded = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnableToOpenApplication = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DisplaysHaveNotLoaded = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InitialDisplayNotProvided = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishNotStart = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishInProgress = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishErrorProgressStop = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishErrorProgressContinue = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PublishCompleted = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EventListNotAvailable = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WindowsServiceNotAvailable = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebServiceNotAvailable = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionIsCurrentlyInUseByAnotherClient = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionIsNotInUse = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionIsAlreadyActive = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionHasBeenRenewed = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackgroundUpdateCouldNotBeCancelled = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BackgroundUpdateCurrentlyInProgress = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenseSessionOrClientIDIsNullOrEmpty = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenseAllInUse = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LicenseAlreadyAssignedForThisSessionAndClientID = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoRunningViewApplication = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientIPAddressNotAvailable = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoLicensesAllocatedForThisClientComputer = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebServerProtectionFailed = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplicationNotRunning = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LoginRequired = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotImplemented = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoManifestForApplication = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SecuredObjectNotFound = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAuthorized = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionHasExpired = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionNotFound = 36,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ObraTraPingService.ObraTraAdminPingWebServiceSoap")]
    public interface ObraTraAdminPingWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetCurrentStatus", ReplyAction="*")]
        System.IAsyncResult BeginGetCurrentStatus(ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraPingService.GetCurrentStatusResponse EndGetCurrentStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ResetSessionTimeout", ReplyAction="*")]
        System.IAsyncResult BeginResetSessionTimeout(ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutRequest request, System.AsyncCallback callback, object asyncState);
        
        ObraTra.Client.Framework.ObraTraPingService.ResetSessionTimeoutResponse EndResetSessionTimeout(System.IAsyncResult result);
    }
}
