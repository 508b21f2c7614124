namespace ObraTra.Client.Util.LDWebService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CollectionDesc", Namespace="http://tempuri.org/")]
    public class CollectionDesc : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string bstrCollectionNameField;
        
        private string bstrParametersField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bstrCollectionName {
            get {
                return this.bstrCollectionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.bstrCollectionNameField, value) != true)) {
                    this.bstrCollectionNameField = value;
                    this.RaisePropertyChanged("bstrCollectionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bstrParameters {
            get {
                return this.bstrParametersField;
            }
            set {
                if ((object.ReferenceEquals(this.bstrParametersField, value) != true)) {
                    this.bstrParametersField = value;
                    this.RaisePropertyChanged("bstrParameters");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LiveData", Namespace="http://tempuri.org/")]
    public class LiveData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string GNField;
        
        private string TSField;
        
        private int StField;
        
        private string STxtField;
        
        private System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDI> ItmsField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string GN {
            get {
                return this.GNField;
            }
            set {
                if ((object.ReferenceEquals(this.GNField, value) != true)) {
                    this.GNField = value;
                    this.RaisePropertyChanged("GN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TS {
            get {
                return this.TSField;
            }
            set {
                if ((object.ReferenceEquals(this.TSField, value) != true)) {
                    this.TSField = value;
                    this.RaisePropertyChanged("TS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int St {
            get {
                return this.StField;
            }
            set {
                if ((this.StField.Equals(value) != true)) {
                    this.StField = value;
                    this.RaisePropertyChanged("St");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string STxt {
            get {
                return this.STxtField;
            }
            set {
                if ((object.ReferenceEquals(this.STxtField, value) != true)) {
                    this.STxtField = value;
                    this.RaisePropertyChanged("STxt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDI> Itms {
            get {
                return this.ItmsField;
            }
            set {
                if ((object.ReferenceEquals(this.ItmsField, value) != true)) {
                    this.ItmsField = value;
                    this.RaisePropertyChanged("Itms");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LDI", Namespace="http://tempuri.org/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDIEx>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OperationResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OperationResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ArrayOfString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WriteValueStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WriteValueStatus>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LDIEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDesc>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OR>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDescEx>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDescEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ClientTagData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WRI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WRI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveDataEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.CollectionDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.PI))]
    public class LDI : object, System.ComponentModel.INotifyPropertyChanged {
        
        private object VField;
        
        private string INField;
        
        private int QField;
        
        private int TSField;
        
        private System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI> PBagField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object V {
            get {
                return this.VField;
            }
            set {
                if ((object.ReferenceEquals(this.VField, value) != true)) {
                    this.VField = value;
                    this.RaisePropertyChanged("V");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string IN {
            get {
                return this.INField;
            }
            set {
                if ((object.ReferenceEquals(this.INField, value) != true)) {
                    this.INField = value;
                    this.RaisePropertyChanged("IN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int Q {
            get {
                return this.QField;
            }
            set {
                if ((this.QField.Equals(value) != true)) {
                    this.QField = value;
                    this.RaisePropertyChanged("Q");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int TS {
            get {
                return this.TSField;
            }
            set {
                if ((this.TSField.Equals(value) != true)) {
                    this.TSField = value;
                    this.RaisePropertyChanged("TS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI> PBag {
            get {
                return this.PBagField;
            }
            set {
                if ((object.ReferenceEquals(this.PBagField, value) != true)) {
                    this.PBagField = value;
                    this.RaisePropertyChanged("PBag");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PI", Namespace="http://tempuri.org/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WRI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OperationResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ArrayOfString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WriteValueStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WriteValueStatus>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveDataEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OperationResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.CollectionDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WRI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LDI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDIEx>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LDIEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OR>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDesc>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDescEx>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDescEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ClientTagData))]
    public class PI : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string PNField;
        
        private object VField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PN {
            get {
                return this.PNField;
            }
            set {
                if ((object.ReferenceEquals(this.PNField, value) != true)) {
                    this.PNField = value;
                    this.RaisePropertyChanged("PN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object V {
            get {
                return this.VField;
            }
            set {
                if ((object.ReferenceEquals(this.VField, value) != true)) {
                    this.VField = value;
                    this.RaisePropertyChanged("V");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LiveDataEx", Namespace="http://tempuri.org/")]
    public class LiveDataEx : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string GNField;
        
        private string TSField;
        
        private int StField;
        
        private string STxtField;
        
        private System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDIEx> ItmsField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string GN {
            get {
                return this.GNField;
            }
            set {
                if ((object.ReferenceEquals(this.GNField, value) != true)) {
                    this.GNField = value;
                    this.RaisePropertyChanged("GN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TS {
            get {
                return this.TSField;
            }
            set {
                if ((object.ReferenceEquals(this.TSField, value) != true)) {
                    this.TSField = value;
                    this.RaisePropertyChanged("TS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int St {
            get {
                return this.StField;
            }
            set {
                if ((this.StField.Equals(value) != true)) {
                    this.StField = value;
                    this.RaisePropertyChanged("St");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string STxt {
            get {
                return this.STxtField;
            }
            set {
                if ((object.ReferenceEquals(this.STxtField, value) != true)) {
                    this.STxtField = value;
                    this.RaisePropertyChanged("STxt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDIEx> Itms {
            get {
                return this.ItmsField;
            }
            set {
                if ((object.ReferenceEquals(this.ItmsField, value) != true)) {
                    this.ItmsField = value;
                    this.RaisePropertyChanged("Itms");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LDIEx", Namespace="http://tempuri.org/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OperationResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ClientTagData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WRI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OperationResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.ArrayOfString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDescEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WriteValueStatus>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.WRI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.WriteValueStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.CollectionDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LDI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.PI))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.LiveDataEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.LDIEx>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OR>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.OR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDesc>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ObraTra.Client.Util.LDWebService.DataItemDesc))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.DataItemDescEx>))]
    public class LDIEx : object, System.ComponentModel.INotifyPropertyChanged {
        
        private object VField;
        
        private System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OR> OField;
        
        private int QField;
        
        private int TSField;
        
        private System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI> PBagField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object V {
            get {
                return this.VField;
            }
            set {
                if ((object.ReferenceEquals(this.VField, value) != true)) {
                    this.VField = value;
                    this.RaisePropertyChanged("V");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.OR> O {
            get {
                return this.OField;
            }
            set {
                if ((object.ReferenceEquals(this.OField, value) != true)) {
                    this.OField = value;
                    this.RaisePropertyChanged("O");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int Q {
            get {
                return this.QField;
            }
            set {
                if ((this.QField.Equals(value) != true)) {
                    this.QField = value;
                    this.RaisePropertyChanged("Q");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int TS {
            get {
                return this.TSField;
            }
            set {
                if ((this.TSField.Equals(value) != true)) {
                    this.TSField = value;
                    this.RaisePropertyChanged("TS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public System.Collections.ObjectModel.ObservableCollection<ObraTra.Client.Util.LDWebService.PI> PBag {
            get {
                return this.PBagField;
            }
            set {
                if ((object.ReferenceEquals(this.PBagField, value) != true)) {
                    this.PBagField = value;
                    this.RaisePropertyChanged("PBag");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OR", Namespace="http://tempuri.org/")]
    public class OR : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string IIDField;
        
        private string PIDField;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string IID {
            get {
                return this.IIDField;
            }
            set {
                if ((object.ReferenceEquals(this.IIDField, value) != true)) {
                    this.IIDField = value;
                    this.RaisePropertyChanged("IID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PID {
            get {
                return this.PIDField;
            }
            set {
                if ((object.ReferenceEquals(this.PIDField, value) != true)) {
                    this.PIDField = value;
                    this.RaisePropertyChanged("PID");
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
}
