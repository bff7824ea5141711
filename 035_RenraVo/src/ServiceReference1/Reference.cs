namespace RenraVo.ServiceReference1 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AwsMeteringStatus", Namespace="http://schemas.datacontract.org/2004/07/Entities.AwsMetering")]
    public partial class AwsMeteringStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ConsecutiveFailuresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenseKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> StartDatetimeField;
        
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
        public System.Nullable<int> ConsecutiveFailures {
            get {
                return this.ConsecutiveFailuresField;
            }
            set {
                if ((this.ConsecutiveFailuresField.Equals(value) != true)) {
                    this.ConsecutiveFailuresField = value;
                    this.RaisePropertyChanged("ConsecutiveFailures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseKey {
            get {
                return this.LicenseKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.LicenseKeyField, value) != true)) {
                    this.LicenseKeyField = value;
                    this.RaisePropertyChanged("LicenseKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDatetime {
            get {
                return this.StartDatetimeField;
            }
            set {
                if ((this.StartDatetimeField.Equals(value) != true)) {
                    this.StartDatetimeField = value;
                    this.RaisePropertyChanged("StartDatetime");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SupportTicket", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public partial class SupportTicket : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IssueDateStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> IssueDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte IssueSeverityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte IssueStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IssueTimeStringField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte IssueTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupportTicketLinkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupportTicketNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupportUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserSidField;
        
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
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileList {
            get {
                return this.FileListField;
            }
            set {
                if ((object.ReferenceEquals(this.FileListField, value) != true)) {
                    this.FileListField = value;
                    this.RaisePropertyChanged("FileList");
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
        public string IssueDateString {
            get {
                return this.IssueDateStringField;
            }
            set {
                if ((object.ReferenceEquals(this.IssueDateStringField, value) != true)) {
                    this.IssueDateStringField = value;
                    this.RaisePropertyChanged("IssueDateString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> IssueDateTime {
            get {
                return this.IssueDateTimeField;
            }
            set {
                if ((this.IssueDateTimeField.Equals(value) != true)) {
                    this.IssueDateTimeField = value;
                    this.RaisePropertyChanged("IssueDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte IssueSeverity {
            get {
                return this.IssueSeverityField;
            }
            set {
                if ((this.IssueSeverityField.Equals(value) != true)) {
                    this.IssueSeverityField = value;
                    this.RaisePropertyChanged("IssueSeverity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte IssueStatus {
            get {
                return this.IssueStatusField;
            }
            set {
                if ((this.IssueStatusField.Equals(value) != true)) {
                    this.IssueStatusField = value;
                    this.RaisePropertyChanged("IssueStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IssueTimeString {
            get {
                return this.IssueTimeStringField;
            }
            set {
                if ((object.ReferenceEquals(this.IssueTimeStringField, value) != true)) {
                    this.IssueTimeStringField = value;
                    this.RaisePropertyChanged("IssueTimeString");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte IssueType {
            get {
                return this.IssueTypeField;
            }
            set {
                if ((this.IssueTypeField.Equals(value) != true)) {
                    this.IssueTypeField = value;
                    this.RaisePropertyChanged("IssueType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Subject {
            get {
                return this.SubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.SubjectField, value) != true)) {
                    this.SubjectField = value;
                    this.RaisePropertyChanged("Subject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupportTicketLink {
            get {
                return this.SupportTicketLinkField;
            }
            set {
                if ((object.ReferenceEquals(this.SupportTicketLinkField, value) != true)) {
                    this.SupportTicketLinkField = value;
                    this.RaisePropertyChanged("SupportTicketLink");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupportTicketNumber {
            get {
                return this.SupportTicketNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.SupportTicketNumberField, value) != true)) {
                    this.SupportTicketNumberField = value;
                    this.RaisePropertyChanged("SupportTicketNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupportUserName {
            get {
                return this.SupportUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SupportUserNameField, value) != true)) {
                    this.SupportUserNameField = value;
                    this.RaisePropertyChanged("SupportUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserSid {
            get {
                return this.UserSidField;
            }
            set {
                if ((object.ReferenceEquals(this.UserSidField, value) != true)) {
                    this.UserSidField = value;
                    this.RaisePropertyChanged("UserSid");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="AdminTagReportEntity", Namespace="http://schemas.datacontract.org/2004/07/Entities.Tag")]
    public partial class AdminTagReportEntity : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RenraVo.ServiceReference1.AdminTagKeyEntity[] tagKeysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private RenraVo.ServiceReference1.AdminTagValueGridEntity[] tagValuesField;
        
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
        public RenraVo.ServiceReference1.AdminTagKeyEntity[] tagKeys {
            get {
                return this.tagKeysField;
            }
            set {
                if ((object.ReferenceEquals(this.tagKeysField, value) != true)) {
                    this.tagKeysField = value;
                    this.RaisePropertyChanged("tagKeys");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RenraVo.ServiceReference1.AdminTagValueGridEntity[] tagValues {
            get {
                return this.tagValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.tagValuesField, value) != true)) {
                    this.tagValuesField = value;
                    this.RaisePropertyChanged("tagValues");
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
