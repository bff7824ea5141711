namespace CmdbClientMapping.ServiceReference1 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SLAProfile", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class SLAProfile : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServiceReference1.SlaProfileRule[] RulesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> archivecycleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> archivefrequencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int errormaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool frequencyenabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> frequencyincludesweekendsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> fullonceamonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> fulloneoccurrencewrtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> maxarchivespercycleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> maxbytesperjobField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> maxdayssincebackupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> maxdayssincefullField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> maxoperationalretentiondaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> minarchiveretentiondaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> minoperationalretentiondaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> onceamonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> oneoccurrencewrtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte onlyconsiderlastattemptField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid slaprofile_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int slaprofile_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string slaprofiledescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string slaprofilenameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int timezone_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> windowendhourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> windowincludesweekendsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> windowstarthourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> zerobytefullissuccessField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ServiceReference1.SlaProfileRule[] Rules {
            get {
                return this.RulesField;
            }
            set {
                if ((object.ReferenceEquals(this.RulesField, value) != true)) {
                    this.RulesField = value;
                    this.RaisePropertyChanged("Rules");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> archivecycle {
            get {
                return this.archivecycleField;
            }
            set {
                if ((this.archivecycleField.Equals(value) != true)) {
                    this.archivecycleField = value;
                    this.RaisePropertyChanged("archivecycle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> archivefrequency {
            get {
                return this.archivefrequencyField;
            }
            set {
                if ((this.archivefrequencyField.Equals(value) != true)) {
                    this.archivefrequencyField = value;
                    this.RaisePropertyChanged("archivefrequency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int errormask {
            get {
                return this.errormaskField;
            }
            set {
                if ((this.errormaskField.Equals(value) != true)) {
                    this.errormaskField = value;
                    this.RaisePropertyChanged("errormask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool frequencyenabled {
            get {
                return this.frequencyenabledField;
            }
            set {
                if ((this.frequencyenabledField.Equals(value) != true)) {
                    this.frequencyenabledField = value;
                    this.RaisePropertyChanged("frequencyenabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> frequencyincludesweekends {
            get {
                return this.frequencyincludesweekendsField;
            }
            set {
                if ((this.frequencyincludesweekendsField.Equals(value) != true)) {
                    this.frequencyincludesweekendsField = value;
                    this.RaisePropertyChanged("frequencyincludesweekends");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> fullonceamonth {
            get {
                return this.fullonceamonthField;
            }
            set {
                if ((this.fullonceamonthField.Equals(value) != true)) {
                    this.fullonceamonthField = value;
                    this.RaisePropertyChanged("fullonceamonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> fulloneoccurrencewrt {
            get {
                return this.fulloneoccurrencewrtField;
            }
            set {
                if ((this.fulloneoccurrencewrtField.Equals(value) != true)) {
                    this.fulloneoccurrencewrtField = value;
                    this.RaisePropertyChanged("fulloneoccurrencewrt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> maxarchivespercycle {
            get {
                return this.maxarchivespercycleField;
            }
            set {
                if ((this.maxarchivespercycleField.Equals(value) != true)) {
                    this.maxarchivespercycleField = value;
                    this.RaisePropertyChanged("maxarchivespercycle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> maxbytesperjob {
            get {
                return this.maxbytesperjobField;
            }
            set {
                if ((this.maxbytesperjobField.Equals(value) != true)) {
                    this.maxbytesperjobField = value;
                    this.RaisePropertyChanged("maxbytesperjob");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> maxdayssincebackup {
            get {
                return this.maxdayssincebackupField;
            }
            set {
                if ((this.maxdayssincebackupField.Equals(value) != true)) {
                    this.maxdayssincebackupField = value;
                    this.RaisePropertyChanged("maxdayssincebackup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> maxdayssincefull {
            get {
                return this.maxdayssincefullField;
            }
            set {
                if ((this.maxdayssincefullField.Equals(value) != true)) {
                    this.maxdayssincefullField = value;
                    this.RaisePropertyChanged("maxdayssincefull");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> maxoperationalretentiondays {
            get {
                return this.maxoperationalretentiondaysField;
            }
            set {
                if ((this.maxoperationalretentiondaysField.Equals(value) != true)) {
                    this.maxoperationalretentiondaysField = value;
                    this.RaisePropertyChanged("maxoperationalretentiondays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> minarchiveretentiondays {
            get {
                return this.minarchiveretentiondaysField;
            }
            set {
                if ((this.minarchiveretentiondaysField.Equals(value) != true)) {
                    this.minarchiveretentiondaysField = value;
                    this.RaisePropertyChanged("minarchiveretentiondays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> minoperationalretentiondays {
            get {
                return this.minoperationalretentiondaysField;
            }
            set {
                if ((this.minoperationalretentiondaysField.Equals(value) != true)) {
                    this.minoperationalretentiondaysField = value;
                    this.RaisePropertyChanged("minoperationalretentiondays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> onceamonth {
            get {
                return this.onceamonthField;
            }
            set {
                if ((this.onceamonthField.Equals(value) != true)) {
                    this.onceamonthField = value;
                    this.RaisePropertyChanged("onceamonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> oneoccurrencewrt {
            get {
                return this.oneoccurrencewrtField;
            }
            set {
                if ((this.oneoccurrencewrtField.Equals(value) != true)) {
                    this.oneoccurrencewrtField = value;
                    this.RaisePropertyChanged("oneoccurrencewrt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte onlyconsiderlastattempt {
            get {
                return this.onlyconsiderlastattemptField;
            }
            set {
                if ((this.onlyconsiderlastattemptField.Equals(value) != true)) {
                    this.onlyconsiderlastattemptField = value;
                    this.RaisePropertyChanged("onlyconsiderlastattempt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid slaprofile_guid {
            get {
                return this.slaprofile_guidField;
            }
            set {
                if ((this.slaprofile_guidField.Equals(value) != true)) {
                    this.slaprofile_guidField = value;
                    this.RaisePropertyChanged("slaprofile_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int slaprofile_id {
            get {
                return this.slaprofile_idField;
            }
            set {
                if ((this.slaprofile_idField.Equals(value) != true)) {
                    this.slaprofile_idField = value;
                    this.RaisePropertyChanged("slaprofile_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string slaprofiledesc {
            get {
                return this.slaprofiledescField;
            }
            set {
                if ((object.ReferenceEquals(this.slaprofiledescField, value) != true)) {
                    this.slaprofiledescField = value;
                    this.RaisePropertyChanged("slaprofiledesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string slaprofilename {
            get {
                return this.slaprofilenameField;
            }
            set {
                if ((object.ReferenceEquals(this.slaprofilenameField, value) != true)) {
                    this.slaprofilenameField = value;
                    this.RaisePropertyChanged("slaprofilename");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timezone_id {
            get {
                return this.timezone_idField;
            }
            set {
                if ((this.timezone_idField.Equals(value) != true)) {
                    this.timezone_idField = value;
                    this.RaisePropertyChanged("timezone_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> windowendhour {
            get {
                return this.windowendhourField;
            }
            set {
                if ((this.windowendhourField.Equals(value) != true)) {
                    this.windowendhourField = value;
                    this.RaisePropertyChanged("windowendhour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> windowincludesweekends {
            get {
                return this.windowincludesweekendsField;
            }
            set {
                if ((this.windowincludesweekendsField.Equals(value) != true)) {
                    this.windowincludesweekendsField = value;
                    this.RaisePropertyChanged("windowincludesweekends");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> windowstarthour {
            get {
                return this.windowstarthourField;
            }
            set {
                if ((this.windowstarthourField.Equals(value) != true)) {
                    this.windowstarthourField = value;
                    this.RaisePropertyChanged("windowstarthour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> zerobytefullissuccess {
            get {
                return this.zerobytefullissuccessField;
            }
            set {
                if ((this.zerobytefullissuccessField.Equals(value) != true)) {
                    this.zerobytefullissuccessField = value;
                    this.RaisePropertyChanged("zerobytefullissuccess");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SlaProfileRule", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class SlaProfileRule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServiceReference1.SlaAttemptType AttemptTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServiceReference1.SlaCalcType CalcTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DaysMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LevelsMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WeekStartDayField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ServiceReference1.SlaAttemptType AttemptType {
            get {
                return this.AttemptTypeField;
            }
            set {
                if ((this.AttemptTypeField.Equals(value) != true)) {
                    this.AttemptTypeField = value;
                    this.RaisePropertyChanged("AttemptType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ServiceReference1.SlaCalcType CalcType {
            get {
                return this.CalcTypeField;
            }
            set {
                if ((this.CalcTypeField.Equals(value) != true)) {
                    this.CalcTypeField = value;
                    this.RaisePropertyChanged("CalcType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysMask {
            get {
                return this.DaysMaskField;
            }
            set {
                if ((this.DaysMaskField.Equals(value) != true)) {
                    this.DaysMaskField = value;
                    this.RaisePropertyChanged("DaysMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LevelsMask {
            get {
                return this.LevelsMaskField;
            }
            set {
                if ((this.LevelsMaskField.Equals(value) != true)) {
                    this.LevelsMaskField = value;
                    this.RaisePropertyChanged("LevelsMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WeekStartDay {
            get {
                return this.WeekStartDayField;
            }
            set {
                if ((this.WeekStartDayField.Equals(value) != true)) {
                    this.WeekStartDayField = value;
                    this.RaisePropertyChanged("WeekStartDay");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Client", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class Client : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FqZoneNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> LastJobDatetimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PriceListIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PriceListNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ServerIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SlaProfileIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SlaProfileNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FqZoneName {
            get {
                return this.FqZoneNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FqZoneNameField, value) != true)) {
                    this.FqZoneNameField = value;
                    this.RaisePropertyChanged("FqZoneName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastJobDatetime {
            get {
                return this.LastJobDatetimeField;
            }
            set {
                if ((this.LastJobDatetimeField.Equals(value) != true)) {
                    this.LastJobDatetimeField = value;
                    this.RaisePropertyChanged("LastJobDatetime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PriceListId {
            get {
                return this.PriceListIdField;
            }
            set {
                if ((this.PriceListIdField.Equals(value) != true)) {
                    this.PriceListIdField = value;
                    this.RaisePropertyChanged("PriceListId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PriceListName {
            get {
                return this.PriceListNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PriceListNameField, value) != true)) {
                    this.PriceListNameField = value;
                    this.RaisePropertyChanged("PriceListName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Server {
            get {
                return this.ServerField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerField, value) != true)) {
                    this.ServerField = value;
                    this.RaisePropertyChanged("Server");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServerId {
            get {
                return this.ServerIdField;
            }
            set {
                if ((this.ServerIdField.Equals(value) != true)) {
                    this.ServerIdField = value;
                    this.RaisePropertyChanged("ServerId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SlaProfileId {
            get {
                return this.SlaProfileIdField;
            }
            set {
                if ((this.SlaProfileIdField.Equals(value) != true)) {
                    this.SlaProfileIdField = value;
                    this.RaisePropertyChanged("SlaProfileId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SlaProfileName {
            get {
                return this.SlaProfileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SlaProfileNameField, value) != true)) {
                    this.SlaProfileNameField = value;
                    this.RaisePropertyChanged("SlaProfileName");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientListSerialized", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class ClientListSerialized : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Clients {
            get {
                return this.ClientsField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientsField, value) != true)) {
                    this.ClientsField = value;
                    this.RaisePropertyChanged("Clients");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportData", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class ReportData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BarStyleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheAnnotationCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheRowCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheSlaprofileCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Data.DataSet DataSetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> FromDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TimeZoneIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToDateTimeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BarStyle {
            get {
                return this.BarStyleField;
            }
            set {
                if ((object.ReferenceEquals(this.BarStyleField, value) != true)) {
                    this.BarStyleField = value;
                    this.RaisePropertyChanged("BarStyle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheAnnotationCount {
            get {
                return this.CacheAnnotationCountField;
            }
            set {
                if ((this.CacheAnnotationCountField.Equals(value) != true)) {
                    this.CacheAnnotationCountField = value;
                    this.RaisePropertyChanged("CacheAnnotationCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheRowCount {
            get {
                return this.CacheRowCountField;
            }
            set {
                if ((this.CacheRowCountField.Equals(value) != true)) {
                    this.CacheRowCountField = value;
                    this.RaisePropertyChanged("CacheRowCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheSlaprofileCount {
            get {
                return this.CacheSlaprofileCountField;
            }
            set {
                if ((this.CacheSlaprofileCountField.Equals(value) != true)) {
                    this.CacheSlaprofileCountField = value;
                    this.RaisePropertyChanged("CacheSlaprofileCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Data.DataSet DataSet {
            get {
                return this.DataSetField;
            }
            set {
                if ((object.ReferenceEquals(this.DataSetField, value) != true)) {
                    this.DataSetField = value;
                    this.RaisePropertyChanged("DataSet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FromDateTime {
            get {
                return this.FromDateTimeField;
            }
            set {
                if ((this.FromDateTimeField.Equals(value) != true)) {
                    this.FromDateTimeField = value;
                    this.RaisePropertyChanged("FromDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TimeZoneId {
            get {
                return this.TimeZoneIdField;
            }
            set {
                if ((this.TimeZoneIdField.Equals(value) != true)) {
                    this.TimeZoneIdField = value;
                    this.RaisePropertyChanged("TimeZoneId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToDateTime {
            get {
                return this.ToDateTimeField;
            }
            set {
                if ((this.ToDateTimeField.Equals(value) != true)) {
                    this.ToDateTimeField = value;
                    this.RaisePropertyChanged("ToDateTime");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportGroups", Namespace="http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    [System.SerializableAttribute()]
    public partial class ReportGroups : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheAnnotationCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheRowCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CacheSlaprofileCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] GroupNamesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheAnnotationCount {
            get {
                return this.CacheAnnotationCountField;
            }
            set {
                if ((this.CacheAnnotationCountField.Equals(value) != true)) {
                    this.CacheAnnotationCountField = value;
                    this.RaisePropertyChanged("CacheAnnotationCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheRowCount {
            get {
                return this.CacheRowCountField;
            }
            set {
                if ((this.CacheRowCountField.Equals(value) != true)) {
                    this.CacheRowCountField = value;
                    this.RaisePropertyChanged("CacheRowCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CacheSlaprofileCount {
            get {
                return this.CacheSlaprofileCountField;
            }
            set {
                if ((this.CacheSlaprofileCountField.Equals(value) != true)) {
                    this.CacheSlaprofileCountField = value;
                    this.RaisePropertyChanged("CacheSlaprofileCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] GroupNames {
            get {
                return this.GroupNamesField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupNamesField, value) != true)) {
                    this.GroupNamesField = value;
                    this.RaisePropertyChanged("GroupNames");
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
