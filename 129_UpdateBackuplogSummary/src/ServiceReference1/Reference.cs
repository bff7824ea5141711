namespace UpdateBackuplogSummary.ServiceReference1 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CmdbPartialClient", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class CmdbPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CmdbPartialClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CmdbPartialClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CmdbPartialClientNickNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ManuallyMappedField;
        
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
        public int CmdbPartialClientId {
            get {
                return this.CmdbPartialClientIdField;
            }
            set {
                if ((this.CmdbPartialClientIdField.Equals(value) != true)) {
                    this.CmdbPartialClientIdField = value;
                    this.RaisePropertyChanged("CmdbPartialClientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CmdbPartialClientName {
            get {
                return this.CmdbPartialClientNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CmdbPartialClientNameField, value) != true)) {
                    this.CmdbPartialClientNameField = value;
                    this.RaisePropertyChanged("CmdbPartialClientName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CmdbPartialClientNickName {
            get {
                return this.CmdbPartialClientNickNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CmdbPartialClientNickNameField, value) != true)) {
                    this.CmdbPartialClientNickNameField = value;
                    this.RaisePropertyChanged("CmdbPartialClientNickName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ManuallyMapped {
            get {
                return this.ManuallyMappedField;
            }
            set {
                if ((this.ManuallyMappedField.Equals(value) != true)) {
                    this.ManuallyMappedField = value;
                    this.RaisePropertyChanged("ManuallyMapped");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelrifenPartialClient", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class SelrifenPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SelrifenPartialClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SelrifenPartialClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ManuallyMappedField;
        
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
        public int SelrifenPartialClientId {
            get {
                return this.SelrifenPartialClientIdField;
            }
            set {
                if ((this.SelrifenPartialClientIdField.Equals(value) != true)) {
                    this.SelrifenPartialClientIdField = value;
                    this.RaisePropertyChanged("SelrifenPartialClientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelrifenPartialClientName {
            get {
                return this.SelrifenPartialClientNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SelrifenPartialClientNameField, value) != true)) {
                    this.SelrifenPartialClientNameField = value;
                    this.RaisePropertyChanged("SelrifenPartialClientName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ManuallyMapped {
            get {
                return this.ManuallyMappedField;
            }
            set {
                if ((this.ManuallyMappedField.Equals(value) != true)) {
                    this.ManuallyMappedField = value;
                    this.RaisePropertyChanged("ManuallyMapped");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SNOWInstanceApiConnection", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class SNOWInstanceApiConnection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string APIURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DefaultImpactField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DefaultUrgencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> FailureThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HyperlinkSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> InstanceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastCheckDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SchemaURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TypeIntegrationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserSysIdField;
        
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
        public string APIURL {
            get {
                return this.APIURLField;
            }
            set {
                if ((object.ReferenceEquals(this.APIURLField, value) != true)) {
                    this.APIURLField = value;
                    this.RaisePropertyChanged("APIURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DefaultImpact {
            get {
                return this.DefaultImpactField;
            }
            set {
                if ((this.DefaultImpactField.Equals(value) != true)) {
                    this.DefaultImpactField = value;
                    this.RaisePropertyChanged("DefaultImpact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DefaultUrgency {
            get {
                return this.DefaultUrgencyField;
            }
            set {
                if ((this.DefaultUrgencyField.Equals(value) != true)) {
                    this.DefaultUrgencyField = value;
                    this.RaisePropertyChanged("DefaultUrgency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> FailureThreshold {
            get {
                return this.FailureThresholdField;
            }
            set {
                if ((this.FailureThresholdField.Equals(value) != true)) {
                    this.FailureThresholdField = value;
                    this.RaisePropertyChanged("FailureThreshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HyperlinkSystem {
            get {
                return this.HyperlinkSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.HyperlinkSystemField, value) != true)) {
                    this.HyperlinkSystemField = value;
                    this.RaisePropertyChanged("HyperlinkSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> InstanceId {
            get {
                return this.InstanceIdField;
            }
            set {
                if ((this.InstanceIdField.Equals(value) != true)) {
                    this.InstanceIdField = value;
                    this.RaisePropertyChanged("InstanceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceName {
            get {
                return this.InstanceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceNameField, value) != true)) {
                    this.InstanceNameField = value;
                    this.RaisePropertyChanged("InstanceName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceStatus {
            get {
                return this.InstanceStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceStatusField, value) != true)) {
                    this.InstanceStatusField = value;
                    this.RaisePropertyChanged("InstanceStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastCheckDateTime {
            get {
                return this.LastCheckDateTimeField;
            }
            set {
                if ((this.LastCheckDateTimeField.Equals(value) != true)) {
                    this.LastCheckDateTimeField = value;
                    this.RaisePropertyChanged("LastCheckDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchemaURL {
            get {
                return this.SchemaURLField;
            }
            set {
                if ((object.ReferenceEquals(this.SchemaURLField, value) != true)) {
                    this.SchemaURLField = value;
                    this.RaisePropertyChanged("SchemaURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TypeIntegration {
            get {
                return this.TypeIntegrationField;
            }
            set {
                if ((this.TypeIntegrationField.Equals(value) != true)) {
                    this.TypeIntegrationField = value;
                    this.RaisePropertyChanged("TypeIntegration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserSysId {
            get {
                return this.UserSysIdField;
            }
            set {
                if ((object.ReferenceEquals(this.UserSysIdField, value) != true)) {
                    this.UserSysIdField = value;
                    this.RaisePropertyChanged("UserSysId");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TypeIntegrationTicketingSystem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class TypeIntegrationTicketingSystem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Description_TicketingsystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> Typeintegration_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Typeintegration_nameField;
        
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
        public string Description_Ticketingsystem {
            get {
                return this.Description_TicketingsystemField;
            }
            set {
                if ((object.ReferenceEquals(this.Description_TicketingsystemField, value) != true)) {
                    this.Description_TicketingsystemField = value;
                    this.RaisePropertyChanged("Description_Ticketingsystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Typeintegration_id {
            get {
                return this.Typeintegration_idField;
            }
            set {
                if ((this.Typeintegration_idField.Equals(value) != true)) {
                    this.Typeintegration_idField = value;
                    this.RaisePropertyChanged("Typeintegration_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Typeintegration_name {
            get {
                return this.Typeintegration_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.Typeintegration_nameField, value) != true)) {
                    this.Typeintegration_nameField = value;
                    this.RaisePropertyChanged("Typeintegration_name");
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
