namespace ObraTra.Client.Util.VPAdminWebService {
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtensionDataObject", Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ExtensionDataObject : System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    #region Class Definitions
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tempuri.org/", ItemName="string")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ArrayOfString : System.Collections.ObjectModel.ObservableCollection<string> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GraphicsDisplay", Namespace="http://tempuri.org/")]
    public class GraphicsDisplay : DirectoryElement {
        
        private string AreaNameField;
        
        private bool DeployedField;
        
        private string DisplayURLField;
        
        private bool IsInitialDisplayField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AreaName {
            get {
                return this.AreaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AreaNameField, value) != true)) {
                    this.AreaNameField = value;
                    this.RaisePropertyChanged("AreaName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Deployed {
            get {
                return this.DeployedField;
            }
            set {
                if ((this.DeployedField.Equals(value) != true)) {
                    this.DeployedField = value;
                    this.RaisePropertyChanged("Deployed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DisplayURL {
            get {
                return this.DisplayURLField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayURLField, value) != true)) {
                    this.DisplayURLField = value;
                    this.RaisePropertyChanged("DisplayURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsInitialDisplay {
            get {
                return this.IsInitialDisplayField;
            }
            set {
                if ((this.IsInitialDisplayField.Equals(value) != true)) {
                    this.IsInitialDisplayField = value;
                    this.RaisePropertyChanged("IsInitialDisplay");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HMIServer", Namespace="http://tempuri.org/")]
    public class HMIServer : DirectoryElement {
        
        private string AreaNameField;
        
        private ArrayOfString FailureMessagesField;
        
        private System.Collections.ObjectModel.ObservableCollection<GraphicsDisplay> GraphicsDisplaysField;
        
        private string HostComputerField;
        
        private bool IsOpenField;
        
        private ArrayOfString MacrosField;
        
        private bool SucceededInGettingDisplaysField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AreaName {
            get {
                return this.AreaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AreaNameField, value) != true)) {
                    this.AreaNameField = value;
                    this.RaisePropertyChanged("AreaName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfString FailureMessages {
            get {
                return this.FailureMessagesField;
            }
            set {
                if ((object.ReferenceEquals(this.FailureMessagesField, value) != true)) {
                    this.FailureMessagesField = value;
                    this.RaisePropertyChanged("FailureMessages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<GraphicsDisplay> GraphicsDisplays {
            get {
                return this.GraphicsDisplaysField;
            }
            set {
                if ((object.ReferenceEquals(this.GraphicsDisplaysField, value) != true)) {
                    this.GraphicsDisplaysField = value;
                    this.RaisePropertyChanged("GraphicsDisplays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HostComputer {
            get {
                return this.HostComputerField;
            }
            set {
                if ((object.ReferenceEquals(this.HostComputerField, value) != true)) {
                    this.HostComputerField = value;
                    this.RaisePropertyChanged("HostComputer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsOpen {
            get {
                return this.IsOpenField;
            }
            set {
                if ((this.IsOpenField.Equals(value) != true)) {
                    this.IsOpenField = value;
                    this.RaisePropertyChanged("IsOpen");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfString Macros {
            get {
                return this.MacrosField;
            }
            set {
                if ((object.ReferenceEquals(this.MacrosField, value) != true)) {
                    this.MacrosField = value;
                    this.RaisePropertyChanged("Macros");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool SucceededInGettingDisplays {
            get {
                return this.SucceededInGettingDisplaysField;
            }
            set {
                if ((this.SucceededInGettingDisplaysField.Equals(value) != true)) {
                    this.SucceededInGettingDisplaysField = value;
                    this.RaisePropertyChanged("SucceededInGettingDisplays");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DirectoryElementContainer", Namespace="http://tempuri.org/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FTViewApplication))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Area))]
    public class DirectoryElementContainer : DirectoryElement {
        
        private System.Collections.ObjectModel.ObservableCollection<Area> AreasField;
        
        private System.Collections.ObjectModel.ObservableCollection<HMIServer> HMIServersField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<Area> Areas {
            get {
                return this.AreasField;
            }
            set {
                if ((object.ReferenceEquals(this.AreasField, value) != true)) {
                    this.AreasField = value;
                    this.RaisePropertyChanged("Areas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.ObjectModel.ObservableCollection<HMIServer> HMIServers {
            get {
                return this.HMIServersField;
            }
            set {
                if ((object.ReferenceEquals(this.HMIServersField, value) != true)) {
                    this.HMIServersField = value;
                    this.RaisePropertyChanged("HMIServers");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Area", Namespace="http://tempuri.org/")]
    public class Area : DirectoryElementContainer {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FTViewApplication", Namespace="http://tempuri.org/")]
    public class FTViewApplication : DirectoryElementContainer {
        
        private string StartupMacroField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string StartupMacro {
            get {
                return this.StartupMacroField;
            }
            set {
                if ((object.ReferenceEquals(this.StartupMacroField, value) != true)) {
                    this.StartupMacroField = value;
                    this.RaisePropertyChanged("StartupMacro");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientPublishResult", Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClientPublishResult : System.ComponentModel.INotifyPropertyChanged {
        
        private ExtensionDataObject ExtensionData1Field;
        
        private string DeployURLField;
        
        private string DeploymentStatusField;
        
        private string ErrorReportPathField;
        
        private string FinishPageField;
        
        private int NumberOfErrorField;
        
        private int NumberOfWarningField;
        
        private bool StoppedField;
        
        private bool SucceedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ExtensionData", EmitDefaultValue=false)]
        public ExtensionDataObject ExtensionData1 {
            get {
                return this.ExtensionData1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ExtensionData1Field, value) != true)) {
                    this.ExtensionData1Field = value;
                    this.RaisePropertyChanged("ExtensionData1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string DeployURL {
            get {
                return this.DeployURLField;
            }
            set {
                if ((object.ReferenceEquals(this.DeployURLField, value) != true)) {
                    this.DeployURLField = value;
                    this.RaisePropertyChanged("DeployURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string DeploymentStatus {
            get {
                return this.DeploymentStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.DeploymentStatusField, value) != true)) {
                    this.DeploymentStatusField = value;
                    this.RaisePropertyChanged("DeploymentStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ErrorReportPath {
            get {
                return this.ErrorReportPathField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorReportPathField, value) != true)) {
                    this.ErrorReportPathField = value;
                    this.RaisePropertyChanged("ErrorReportPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string FinishPage {
            get {
                return this.FinishPageField;
            }
            set {
                if ((object.ReferenceEquals(this.FinishPageField, value) != true)) {
                    this.FinishPageField = value;
                    this.RaisePropertyChanged("FinishPage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int NumberOfError {
            get {
                return this.NumberOfErrorField;
            }
            set {
                if ((this.NumberOfErrorField.Equals(value) != true)) {
                    this.NumberOfErrorField = value;
                    this.RaisePropertyChanged("NumberOfError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public int NumberOfWarning {
            get {
                return this.NumberOfWarningField;
            }
            set {
                if ((this.NumberOfWarningField.Equals(value) != true)) {
                    this.NumberOfWarningField = value;
                    this.RaisePropertyChanged("NumberOfWarning");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public bool Stopped {
            get {
                return this.StoppedField;
            }
            set {
                if ((this.StoppedField.Equals(value) != true)) {
                    this.StoppedField = value;
                    this.RaisePropertyChanged("Stopped");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool Succeed {
            get {
                return this.SucceedField;
            }
            set {
                if ((this.SucceedField.Equals(value) != true)) {
                    this.SucceedField = value;
                    this.RaisePropertyChanged("Succeed");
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
    #endregion
}
