namespace ObraTra.Client.Util.VPAdminWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivationInfo", Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ActivationInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject extensionDataField;
        
        private ObraTra.Client.Util.VPAdminWebService.ArrayOfString activationServersField;
        
        private bool isGraceModeField;
        
        private bool isGracePeriodExpiredField;
        
        private int licensesCurrentlyAcquiredField;
        
        private int licensesCurrentlyInUseField;
        
        private int licensesProposedToGetField;
        
        private int totalNumberAvailableField;
        
        private int totalNumberOfLicenseField;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ExtensionData", EmitDefaultValue=false)]
        public ObraTra.Client.Util.VPAdminWebService.ExtensionDataObject ExtensionData1 {
            get {
                return this.extensionDataField;
            }
            set {
                if ((object.ReferenceEquals(this.extensionDataField, value) != true)) {
                    this.extensionDataField = value;
                    this.RaisePropertyChanged("ExtensionData1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ObraTra.Client.Util.VPAdminWebService.ArrayOfString ActivationServers {
            get {
                return this.activationServersField;
            }
            set {
                if ((object.ReferenceEquals(this.activationServersField, value) != true)) {
                    this.activationServersField = value;
                    this.RaisePropertyChanged("ActivationServers");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public bool IsGraceMode {
            get {
                return this.isGraceModeField;
            }
            set {
                if ((this.isGraceModeField.Equals(value) != true)) {
                    this.isGraceModeField = value;
                    this.RaisePropertyChanged("IsGraceMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsGracePeriodExpired {
            get {
                return this.isGracePeriodExpiredField;
            }
            set {
                if ((this.isGracePeriodExpiredField.Equals(value) != true)) {
                    this.isGracePeriodExpiredField = value;
                    this.RaisePropertyChanged("IsGracePeriodExpired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int LicensesCurrentlyAcquired {
            get {
                return this.licensesCurrentlyAcquiredField;
            }
            set {
                if ((this.licensesCurrentlyAcquiredField.Equals(value) != true)) {
                    this.licensesCurrentlyAcquiredField = value;
                    this.RaisePropertyChanged("LicensesCurrentlyAcquired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int LicensesCurrentlyInUse {
            get {
                return this.licensesCurrentlyInUseField;
            }
            set {
                if ((this.licensesCurrentlyInUseField.Equals(value) != true)) {
                    this.licensesCurrentlyInUseField = value;
                    this.RaisePropertyChanged("LicensesCurrentlyInUse");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public int LicensesProposedToGet {
            get {
                return this.licensesProposedToGetField;
            }
            set {
                if ((this.licensesProposedToGetField.Equals(value) != true)) {
                    this.licensesProposedToGetField = value;
                    this.RaisePropertyChanged("LicensesProposedToGet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public int TotalNumberAvailable {
            get {
                return this.totalNumberAvailableField;
            }
            set {
                if ((this.totalNumberAvailableField.Equals(value) != true)) {
                    this.totalNumberAvailableField = value;
                    this.RaisePropertyChanged("TotalNumberAvailable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int TotalNumberOfLicense {
            get {
                return this.totalNumberOfLicenseField;
            }
            set {
                if ((this.totalNumberOfLicenseField.Equals(value) != true)) {
                    this.totalNumberOfLicenseField = value;
                    this.RaisePropertyChanged("TotalNumberOfLicense");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class BeginSessionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode BeginSessionResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ObraTra.Client.Util.VPAdminWebService.ClientIdentifier sessionOwnersClientIdentifier;
        
        public BeginSessionResponseBody() {
        }
        
        public BeginSessionResponseBody(ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode BeginSessionResult, ObraTra.Client.Util.VPAdminWebService.ClientIdentifier sessionOwnersClientIdentifier) {
            this.BeginSessionResult = BeginSessionResult;
            this.sessionOwnersClientIdentifier = sessionOwnersClientIdentifier;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class EndSessionResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode EndSessionResult;
        
        public EndSessionResponseBody() {
        }
        
        public EndSessionResponseBody(ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode EndSessionResult) {
            this.EndSessionResult = EndSessionResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class PingRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier;
        
        public PingRequestBody() {
        }
        
        public PingRequestBody(ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier) {
            this.clientIdentifier = clientIdentifier;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetNumberOfApplicationsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public ObraTra.Client.Util.VPAdminWebService.Scope scope;
        
        public GetNumberOfApplicationsRequestBody() {
        }
        
        public GetNumberOfApplicationsRequestBody(ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier, ObraTra.Client.Util.VPAdminWebService.Scope scope) {
            this.clientIdentifier = clientIdentifier;
            this.scope = scope;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetNumberOfApplicationsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetNumberOfApplicationsResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int numberOfApps;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string errorMessage;
        
        public GetNumberOfApplicationsResponseBody() {
        }
        
        public GetNumberOfApplicationsResponseBody(ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetNumberOfApplicationsResult, int numberOfApps, string errorMessage) {
            this.GetNumberOfApplicationsResult = GetNumberOfApplicationsResult;
            this.numberOfApps = numberOfApps;
            this.errorMessage = errorMessage;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetApplicationsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public ObraTra.Client.Util.VPAdminWebService.Scope scope;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public ObraTra.Client.Util.VPAdminWebService.TargetPlatform platform;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool ignoreManifest;
        
        public GetApplicationsRequestBody() {
        }
        
        public GetApplicationsRequestBody(ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier, ObraTra.Client.Util.VPAdminWebService.Scope scope, ObraTra.Client.Util.VPAdminWebService.TargetPlatform platform, bool ignoreManifest) {
            this.clientIdentifier = clientIdentifier;
            this.scope = scope;
            this.platform = platform;
            this.ignoreManifest = ignoreManifest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetApplicationsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetApplicationsResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string currentApplication;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FTDServerComputerName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ObraTra.Client.Util.VPAdminWebService.ArrayOfString applicationNames;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public ObraTra.Client.Util.VPAdminWebService.Scope scopeLoaded;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string errorMessage;
        
        public GetApplicationsResponseBody() {
        }
        
        public GetApplicationsResponseBody(ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetApplicationsResult, string currentApplication, string FTDServerComputerName, ObraTra.Client.Util.VPAdminWebService.ArrayOfString applicationNames, ObraTra.Client.Util.VPAdminWebService.Scope scopeLoaded, string errorMessage) {
            this.GetApplicationsResult = GetApplicationsResult;
            this.currentApplication = currentApplication;
            this.FTDServerComputerName = FTDServerComputerName;
            this.applicationNames = applicationNames;
            this.scopeLoaded = scopeLoaded;
            this.errorMessage = errorMessage;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetDisplaysRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string applicationToOpen;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool reloadExistingApplication;
        
        public GetDisplaysRequestBody() {
        }
        
        public GetDisplaysRequestBody(ObraTra.Client.Util.VPAdminWebService.ClientIdentifier clientIdentifier, string applicationToOpen, bool reloadExistingApplication) {
            this.clientIdentifier = clientIdentifier;
            this.applicationToOpen = applicationToOpen;
            this.reloadExistingApplication = reloadExistingApplication;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class GetDisplaysResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetDisplaysResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public ObraTra.Client.Util.VPAdminWebService.FTViewApplication ftViewApplication;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isSelectionRestoredFromManifest;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string strStartupDisplayPath;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool forceRepublish;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string errorMessage;
        
        public GetDisplaysResponseBody() {
        }
        
        public GetDisplaysResponseBody(ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode GetDisplaysResult, ObraTra.Client.Util.VPAdminWebService.FTViewApplication ftViewApplication, bool isSelectionRestoredFromManifest, string strStartupDisplayPath, bool forceRepublish, string errorMessage) {
            this.GetDisplaysResult = GetDisplaysResult;
            this.ftViewApplication = ftViewApplication;
            this.isSelectionRestoredFromManifest = isSelectionRestoredFromManifest;
            this.strStartupDisplayPath = strStartupDisplayPath;
            this.forceRepublish = forceRepublish;
            this.errorMessage = errorMessage;
        }
    }
}
