namespace ObraTra.Client.Util.VPAdminWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigServiceStatusCode", Namespace="http://tempuri.org/")]
    public enum ConfigServiceStatusCode : int {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProgressType", Namespace="http://tempuri.org/")]
    public enum ProgressType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Common = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Manifest = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Analyzing = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Uploading = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UploadingCompleted = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gft2XamlConversionStarted = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gft2XamlConversion = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xaml2RamleConvertion = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewPublish = 9,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Scope", Namespace="http://tempuri.org/")]
    public enum Scope : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Local = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Global = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TargetPlatform", Namespace="http://tempuri.org/")]
    public enum TargetPlatform : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Distributed = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Station = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StandAlone = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MEStandAlone = 3,
    }
}
