namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SocksServer", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class SocksServer : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int dcfu_pingIntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int dusIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string hostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int portField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int dcfu_pingInterval {
            get {
                return this.dcfu_pingIntervalField;
            }
            set {
                if ((this.dcfu_pingIntervalField.Equals(value) != true)) {
                    this.dcfu_pingIntervalField = value;
                    this.RaisePropertyChanged("dcfu_pingInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int dusId {
            get {
                return this.dusIdField;
            }
            set {
                if ((this.dusIdField.Equals(value) != true)) {
                    this.dusIdField = value;
                    this.RaisePropertyChanged("dusId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string host {
            get {
                return this.hostField;
            }
            set {
                if ((object.ReferenceEquals(this.hostField, value) != true)) {
                    this.hostField = value;
                    this.RaisePropertyChanged("host");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int port {
            get {
                return this.portField;
            }
            set {
                if ((this.portField.Equals(value) != true)) {
                    this.portField = value;
                    this.RaisePropertyChanged("port");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmployeeID", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class EmployeeID : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string otherNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                if ((object.ReferenceEquals(this.emailField, value) != true)) {
                    this.emailField = value;
                    this.RaisePropertyChanged("email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string otherName {
            get {
                return this.otherNameField;
            }
            set {
                if ((object.ReferenceEquals(this.otherNameField, value) != true)) {
                    this.otherNameField = value;
                    this.RaisePropertyChanged("otherName");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AwsMeteringStatus", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class AwsMeteringStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int consecutiveFailuresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int currQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> endDatetimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string messageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> requestIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int statusField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int consecutiveFailures {
            get {
                return this.consecutiveFailuresField;
            }
            set {
                if ((this.consecutiveFailuresField.Equals(value) != true)) {
                    this.consecutiveFailuresField = value;
                    this.RaisePropertyChanged("consecutiveFailures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int currQuantity {
            get {
                return this.currQuantityField;
            }
            set {
                if ((this.currQuantityField.Equals(value) != true)) {
                    this.currQuantityField = value;
                    this.RaisePropertyChanged("currQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> endDatetime {
            get {
                return this.endDatetimeField;
            }
            set {
                if ((this.endDatetimeField.Equals(value) != true)) {
                    this.endDatetimeField = value;
                    this.RaisePropertyChanged("endDatetime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                if ((object.ReferenceEquals(this.messageField, value) != true)) {
                    this.messageField = value;
                    this.RaisePropertyChanged("message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> requestId {
            get {
                return this.requestIdField;
            }
            set {
                if ((this.requestIdField.Equals(value) != true)) {
                    this.requestIdField = value;
                    this.RaisePropertyChanged("requestId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int status {
            get {
                return this.statusField;
            }
            set {
                if ((this.statusField.Equals(value) != true)) {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EAzureProvisioningType", Namespace="http://AppServer.TelraRo.com")]
    public enum EAzureProvisioningType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ECODE_AZ_PROVISIONIG_ONLY = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ECODE_AZ_ARCHIVED_ONLY = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ECODE_AZ_PROVISIONING_AND_ARCHIVED = 2,
    }
}


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EWhereBuildType", Namespace="http://AppServer.TelraRo.com")]
    public enum EWhereBuildType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ECODE_WBT_AND = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ECODE_WBT_OR = 1,
    }
}


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BucketStorageUsedRequest", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class BucketStorageUsedRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string archiveTierIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string bucketIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string endDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string serviceUsageScopeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string startDateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string archiveTierId {
            get {
                return this.archiveTierIdField;
            }
            set {
                if ((object.ReferenceEquals(this.archiveTierIdField, value) != true)) {
                    this.archiveTierIdField = value;
                    this.RaisePropertyChanged("archiveTierId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bucketId {
            get {
                return this.bucketIdField;
            }
            set {
                if ((object.ReferenceEquals(this.bucketIdField, value) != true)) {
                    this.bucketIdField = value;
                    this.RaisePropertyChanged("bucketId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string endDate {
            get {
                return this.endDateField;
            }
            set {
                if ((object.ReferenceEquals(this.endDateField, value) != true)) {
                    this.endDateField = value;
                    this.RaisePropertyChanged("endDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serviceUsageScope {
            get {
                return this.serviceUsageScopeField;
            }
            set {
                if ((object.ReferenceEquals(this.serviceUsageScopeField, value) != true)) {
                    this.serviceUsageScopeField = value;
                    this.RaisePropertyChanged("serviceUsageScope");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string startDate {
            get {
                return this.startDateField;
            }
            set {
                if ((object.ReferenceEquals(this.startDateField, value) != true)) {
                    this.startDateField = value;
                    this.RaisePropertyChanged("startDate");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesforceAccountUsersInfo", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class SalesforceAccountUsersInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contractNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string domainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] resultListField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string contractNumber {
            get {
                return this.contractNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.contractNumberField, value) != true)) {
                    this.contractNumberField = value;
                    this.RaisePropertyChanged("contractNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string domain {
            get {
                return this.domainField;
            }
            set {
                if ((object.ReferenceEquals(this.domainField, value) != true)) {
                    this.domainField = value;
                    this.RaisePropertyChanged("domain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object[] resultList {
            get {
                return this.resultListField;
            }
            set {
                if ((object.ReferenceEquals(this.resultListField, value) != true)) {
                    this.resultListField = value;
                    this.RaisePropertyChanged("resultList");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupportTicket", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class SupportTicket : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SupportAttachmentItem[] attachmentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contactEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contactNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contactPhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> contractNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> severityIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ticketTypeIdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SupportAttachmentItem[] attachments {
            get {
                return this.attachmentsField;
            }
            set {
                if ((object.ReferenceEquals(this.attachmentsField, value) != true)) {
                    this.attachmentsField = value;
                    this.RaisePropertyChanged("attachments");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string contactEmail {
            get {
                return this.contactEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.contactEmailField, value) != true)) {
                    this.contactEmailField = value;
                    this.RaisePropertyChanged("contactEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string contactName {
            get {
                return this.contactNameField;
            }
            set {
                if ((object.ReferenceEquals(this.contactNameField, value) != true)) {
                    this.contactNameField = value;
                    this.RaisePropertyChanged("contactName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string contactPhone {
            get {
                return this.contactPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.contactPhoneField, value) != true)) {
                    this.contactPhoneField = value;
                    this.RaisePropertyChanged("contactPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> contractNumber {
            get {
                return this.contractNumberField;
            }
            set {
                if ((this.contractNumberField.Equals(value) != true)) {
                    this.contractNumberField = value;
                    this.RaisePropertyChanged("contractNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.descriptionField, value) != true)) {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> severityId {
            get {
                return this.severityIdField;
            }
            set {
                if ((this.severityIdField.Equals(value) != true)) {
                    this.severityIdField = value;
                    this.RaisePropertyChanged("severityId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ticketTypeId {
            get {
                return this.ticketTypeIdField;
            }
            set {
                if ((this.ticketTypeIdField.Equals(value) != true)) {
                    this.ticketTypeIdField = value;
                    this.RaisePropertyChanged("ticketTypeId");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupportAttachmentItem", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class SupportAttachmentItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string chunkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fileNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string chunk {
            get {
                return this.chunkField;
            }
            set {
                if ((object.ReferenceEquals(this.chunkField, value) != true)) {
                    this.chunkField = value;
                    this.RaisePropertyChanged("chunk");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.fileNameField, value) != true)) {
                    this.fileNameField = value;
                    this.RaisePropertyChanged("fileName");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupportTicketAttachment", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class SupportTicketAttachment : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int fileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.fileNameField, value) != true)) {
                    this.fileNameField = value;
                    this.RaisePropertyChanged("fileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int fileSize {
            get {
                return this.fileSizeField;
            }
            set {
                if ((this.fileSizeField.Equals(value) != true)) {
                    this.fileSizeField = value;
                    this.RaisePropertyChanged("fileSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdminTagReportEntity", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class AdminTagReportEntity : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Tag[] autoTagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Tag[] manualTagsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Tag[] autoTags {
            get {
                return this.autoTagsField;
            }
            set {
                if ((object.ReferenceEquals(this.autoTagsField, value) != true)) {
                    this.autoTagsField = value;
                    this.RaisePropertyChanged("autoTags");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Tag[] manualTags {
            get {
                return this.manualTagsField;
            }
            set {
                if ((object.ReferenceEquals(this.manualTagsField, value) != true)) {
                    this.manualTagsField = value;
                    this.RaisePropertyChanged("manualTags");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Tag", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class Tag : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool autoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string colorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> firstDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> lastDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool userChangableMultivalueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool auto {
            get {
                return this.autoField;
            }
            set {
                if ((this.autoField.Equals(value) != true)) {
                    this.autoField = value;
                    this.RaisePropertyChanged("auto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string color {
            get {
                return this.colorField;
            }
            set {
                if ((object.ReferenceEquals(this.colorField, value) != true)) {
                    this.colorField = value;
                    this.RaisePropertyChanged("color");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> firstDate {
            get {
                return this.firstDateField;
            }
            set {
                if ((this.firstDateField.Equals(value) != true)) {
                    this.firstDateField = value;
                    this.RaisePropertyChanged("firstDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> lastDate {
            get {
                return this.lastDateField;
            }
            set {
                if ((this.lastDateField.Equals(value) != true)) {
                    this.lastDateField = value;
                    this.RaisePropertyChanged("lastDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool userChangableMultivalue {
            get {
                return this.userChangableMultivalueField;
            }
            set {
                if ((this.userChangableMultivalueField.Equals(value) != true)) {
                    this.userChangableMultivalueField = value;
                    this.RaisePropertyChanged("userChangableMultivalue");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuditLogChange", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class AuditLogChange : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string changeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fieldNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string change {
            get {
                return this.changeField;
            }
            set {
                if ((object.ReferenceEquals(this.changeField, value) != true)) {
                    this.changeField = value;
                    this.RaisePropertyChanged("change");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string fieldName {
            get {
                return this.fieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldNameField, value) != true)) {
                    this.fieldNameField = value;
                    this.RaisePropertyChanged("fieldName");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupLog", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class BackupLog : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> actualAvStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int availableMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int availablePercentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> backupStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int backupTimeSeconds1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int backupTimeSeconds2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string barcodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string bucketNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string clientField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long clientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> commStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int degradeCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int dupCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double elapsedTimeSecondsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> errCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] errorCodesArrayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> expirationMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int expirationPercentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> failuresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long failuresMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long failuresSizeofField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long filesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> fullBackupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int hardwareCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<long> idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ipAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isEncryptedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string lastErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string lastWarningField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> actualAvStartTime {
            get {
                return this.actualAvStartTimeField;
            }
            set {
                if ((this.actualAvStartTimeField.Equals(value) != true)) {
                    this.actualAvStartTimeField = value;
                    this.RaisePropertyChanged("actualAvStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int availableMb {
            get {
                return this.availableMbField;
            }
            set {
                if ((this.availableMbField.Equals(value) != true)) {
                    this.availableMbField = value;
                    this.RaisePropertyChanged("availableMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int availablePercent {
            get {
                return this.availablePercentField;
            }
            set {
                if ((this.availablePercentField.Equals(value) != true)) {
                    this.availablePercentField = value;
                    this.RaisePropertyChanged("availablePercent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> backupStartTime {
            get {
                return this.backupStartTimeField;
            }
            set {
                if ((this.backupStartTimeField.Equals(value) != true)) {
                    this.backupStartTimeField = value;
                    this.RaisePropertyChanged("backupStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int backupTimeSeconds1 {
            get {
                return this.backupTimeSeconds1Field;
            }
            set {
                if ((this.backupTimeSeconds1Field.Equals(value) != true)) {
                    this.backupTimeSeconds1Field = value;
                    this.RaisePropertyChanged("backupTimeSeconds1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int backupTimeSeconds2 {
            get {
                return this.backupTimeSeconds2Field;
            }
            set {
                if ((this.backupTimeSeconds2Field.Equals(value) != true)) {
                    this.backupTimeSeconds2Field = value;
                    this.RaisePropertyChanged("backupTimeSeconds2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string barcode {
            get {
                return this.barcodeField;
            }
            set {
                if ((object.ReferenceEquals(this.barcodeField, value) != true)) {
                    this.barcodeField = value;
                    this.RaisePropertyChanged("barcode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string bucketName {
            get {
                return this.bucketNameField;
            }
            set {
                if ((object.ReferenceEquals(this.bucketNameField, value) != true)) {
                    this.bucketNameField = value;
                    this.RaisePropertyChanged("bucketName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string client {
            get {
                return this.clientField;
            }
            set {
                if ((object.ReferenceEquals(this.clientField, value) != true)) {
                    this.clientField = value;
                    this.RaisePropertyChanged("client");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long clientId {
            get {
                return this.clientIdField;
            }
            set {
                if ((this.clientIdField.Equals(value) != true)) {
                    this.clientIdField = value;
                    this.RaisePropertyChanged("clientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> commStartTime {
            get {
                return this.commStartTimeField;
            }
            set {
                if ((this.commStartTimeField.Equals(value) != true)) {
                    this.commStartTimeField = value;
                    this.RaisePropertyChanged("commStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int degradeCount {
            get {
                return this.degradeCountField;
            }
            set {
                if ((this.degradeCountField.Equals(value) != true)) {
                    this.degradeCountField = value;
                    this.RaisePropertyChanged("degradeCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int dupCount {
            get {
                return this.dupCountField;
            }
            set {
                if ((this.dupCountField.Equals(value) != true)) {
                    this.dupCountField = value;
                    this.RaisePropertyChanged("dupCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double elapsedTimeSeconds {
            get {
                return this.elapsedTimeSecondsField;
            }
            set {
                if ((this.elapsedTimeSecondsField.Equals(value) != true)) {
                    this.elapsedTimeSecondsField = value;
                    this.RaisePropertyChanged("elapsedTimeSeconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> errCode {
            get {
                return this.errCodeField;
            }
            set {
                if ((this.errCodeField.Equals(value) != true)) {
                    this.errCodeField = value;
                    this.RaisePropertyChanged("errCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object[] errorCodesArray {
            get {
                return this.errorCodesArrayField;
            }
            set {
                if ((object.ReferenceEquals(this.errorCodesArrayField, value) != true)) {
                    this.errorCodesArrayField = value;
                    this.RaisePropertyChanged("errorCodesArray");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> expirationMb {
            get {
                return this.expirationMbField;
            }
            set {
                if ((this.expirationMbField.Equals(value) != true)) {
                    this.expirationMbField = value;
                    this.RaisePropertyChanged("expirationMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int expirationPercent {
            get {
                return this.expirationPercentField;
            }
            set {
                if ((this.expirationPercentField.Equals(value) != true)) {
                    this.expirationPercentField = value;
                    this.RaisePropertyChanged("expirationPercent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> failures {
            get {
                return this.failuresField;
            }
            set {
                if ((this.failuresField.Equals(value) != true)) {
                    this.failuresField = value;
                    this.RaisePropertyChanged("failures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long failuresMb {
            get {
                return this.failuresMbField;
            }
            set {
                if ((this.failuresMbField.Equals(value) != true)) {
                    this.failuresMbField = value;
                    this.RaisePropertyChanged("failuresMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long failuresSizeof {
            get {
                return this.failuresSizeofField;
            }
            set {
                if ((this.failuresSizeofField.Equals(value) != true)) {
                    this.failuresSizeofField = value;
                    this.RaisePropertyChanged("failuresSizeof");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long files {
            get {
                return this.filesField;
            }
            set {
                if ((this.filesField.Equals(value) != true)) {
                    this.filesField = value;
                    this.RaisePropertyChanged("files");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<bool> fullBackup {
            get {
                return this.fullBackupField;
            }
            set {
                if ((this.fullBackupField.Equals(value) != true)) {
                    this.fullBackupField = value;
                    this.RaisePropertyChanged("fullBackup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int hardwareCount {
            get {
                return this.hardwareCountField;
            }
            set {
                if ((this.hardwareCountField.Equals(value) != true)) {
                    this.hardwareCountField = value;
                    this.RaisePropertyChanged("hardwareCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<long> id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ipAddressField, value) != true)) {
                    this.ipAddressField = value;
                    this.RaisePropertyChanged("ipAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isEncrypted {
            get {
                return this.isEncryptedField;
            }
            set {
                if ((this.isEncryptedField.Equals(value) != true)) {
                    this.isEncryptedField = value;
                    this.RaisePropertyChanged("isEncrypted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string lastError {
            get {
                return this.lastErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.lastErrorField, value) != true)) {
                    this.lastErrorField = value;
                    this.RaisePropertyChanged("lastError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string lastWarning {
            get {
                return this.lastWarningField;
            }
            set {
                if ((object.ReferenceEquals(this.lastWarningField, value) != true)) {
                    this.lastWarningField = value;
                    this.RaisePropertyChanged("lastWarning");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileStatusArrayOf_string_items", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class FileStatusArrayOf_string_items : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] itemField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Name="string")]
        public string[] Item {
            get {
                return this.itemField;
            }
            set {
                if ((object.ReferenceEquals(this.itemField, value) != true)) {
                    this.itemField = value;
                    this.RaisePropertyChanged("Item");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MediaUsage", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class MediaUsage : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mediaNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int numVolumesField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string mediaName {
            get {
                return this.mediaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaNameField, value) != true)) {
                    this.mediaNameField = value;
                    this.RaisePropertyChanged("mediaName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int numVolumes {
            get {
                return this.numVolumesField;
            }
            set {
                if ((this.numVolumesField.Equals(value) != true)) {
                    this.numVolumesField = value;
                    this.RaisePropertyChanged("numVolumes");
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


namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupRunDetails", Namespace="http://AppServer.TelraRo.com")]
    [System.SerializableAttribute()]
    public partial class BackupRunDetails : RunAIServices.ServiceReference1.BackupLog {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] fileStatusArrayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string generationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MediaUsage[] mediaUsageArrayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mediaUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int messagesCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string programField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string serverField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string severityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string succeededMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long successMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long successSizeofField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double throughputMbPerHrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long totalMbReadField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long totalMbSentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long totalMbWrittenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int unexpiredMbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> useFromTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> useUntilTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double workflowTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int warningCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public new System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public object[] fileStatusArray {
            get {
                return this.fileStatusArrayField;
            }
            set {
                if ((object.ReferenceEquals(this.fileStatusArrayField, value) != true)) {
                    this.fileStatusArrayField = value;
                    this.RaisePropertyChanged("fileStatusArray");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string generation {
            get {
                return this.generationField;
            }
            set {
                if ((object.ReferenceEquals(this.generationField, value) != true)) {
                    this.generationField = value;
                    this.RaisePropertyChanged("generation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MediaUsage[] mediaUsageArray {
            get {
                return this.mediaUsageArrayField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaUsageArrayField, value) != true)) {
                    this.mediaUsageArrayField = value;
                    this.RaisePropertyChanged("mediaUsageArray");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string mediaUsed {
            get {
                return this.mediaUsedField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaUsedField, value) != true)) {
                    this.mediaUsedField = value;
                    this.RaisePropertyChanged("mediaUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int messagesCount {
            get {
                return this.messagesCountField;
            }
            set {
                if ((this.messagesCountField.Equals(value) != true)) {
                    this.messagesCountField = value;
                    this.RaisePropertyChanged("messagesCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string program {
            get {
                return this.programField;
            }
            set {
                if ((object.ReferenceEquals(this.programField, value) != true)) {
                    this.programField = value;
                    this.RaisePropertyChanged("program");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string server {
            get {
                return this.serverField;
            }
            set {
                if ((object.ReferenceEquals(this.serverField, value) != true)) {
                    this.serverField = value;
                    this.RaisePropertyChanged("server");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string severity {
            get {
                return this.severityField;
            }
            set {
                if ((object.ReferenceEquals(this.severityField, value) != true)) {
                    this.severityField = value;
                    this.RaisePropertyChanged("severity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                if ((object.ReferenceEquals(this.sourceField, value) != true)) {
                    this.sourceField = value;
                    this.RaisePropertyChanged("source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string succeededMb {
            get {
                return this.succeededMbField;
            }
            set {
                if ((object.ReferenceEquals(this.succeededMbField, value) != true)) {
                    this.succeededMbField = value;
                    this.RaisePropertyChanged("succeededMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long successMb {
            get {
                return this.successMbField;
            }
            set {
                if ((this.successMbField.Equals(value) != true)) {
                    this.successMbField = value;
                    this.RaisePropertyChanged("successMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long successSizeof {
            get {
                return this.successSizeofField;
            }
            set {
                if ((this.successSizeofField.Equals(value) != true)) {
                    this.successSizeofField = value;
                    this.RaisePropertyChanged("successSizeof");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double throughputMbPerHr {
            get {
                return this.throughputMbPerHrField;
            }
            set {
                if ((this.throughputMbPerHrField.Equals(value) != true)) {
                    this.throughputMbPerHrField = value;
                    this.RaisePropertyChanged("throughputMbPerHr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long totalMbRead {
            get {
                return this.totalMbReadField;
            }
            set {
                if ((this.totalMbReadField.Equals(value) != true)) {
                    this.totalMbReadField = value;
                    this.RaisePropertyChanged("totalMbRead");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long totalMbSent {
            get {
                return this.totalMbSentField;
            }
            set {
                if ((this.totalMbSentField.Equals(value) != true)) {
                    this.totalMbSentField = value;
                    this.RaisePropertyChanged("totalMbSent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public long totalMbWritten {
            get {
                return this.totalMbWrittenField;
            }
            set {
                if ((this.totalMbWrittenField.Equals(value) != true)) {
                    this.totalMbWrittenField = value;
                    this.RaisePropertyChanged("totalMbWritten");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int unexpiredMb {
            get {
                return this.unexpiredMbField;
            }
            set {
                if ((this.unexpiredMbField.Equals(value) != true)) {
                    this.unexpiredMbField = value;
                    this.RaisePropertyChanged("unexpiredMb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> useFromTime {
            get {
                return this.useFromTimeField;
            }
            set {
                if ((this.useFromTimeField.Equals(value) != true)) {
                    this.useFromTimeField = value;
                    this.RaisePropertyChanged("useFromTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> useUntilTime {
            get {
                return this.useUntilTimeField;
            }
            set {
                if ((this.useUntilTimeField.Equals(value) != true)) {
                    this.useUntilTimeField = value;
                    this.RaisePropertyChanged("useUntilTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double workflowTime {
            get {
                return this.workflowTimeField;
            }
            set {
                if ((this.workflowTimeField.Equals(value) != true)) {
                    this.workflowTimeField = value;
                    this.RaisePropertyChanged("workflowTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int warningCount {
            get {
                return this.warningCountField;
            }
            set {
                if ((this.warningCountField.Equals(value) != true)) {
                    this.warningCountField = value;
                    this.RaisePropertyChanged("warningCount");
                }
            }
        }
    }
}


namespace RunAIServices.ServiceReference1 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Server1Client : System.ServiceModel.ClientBase<RunAIServices.ServiceReference1.Server1>, RunAIServices.ServiceReference1.Server1 {
        
        public Server1Client() {
        }
        
        public Server1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Server1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Server1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Common.Enums.EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds) {
            return base.Channel.AssignV54SavedReportToQualifier(qualifierId, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignV54SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds) {
            return base.Channel.AssignV54SavedReportToQualifierAsync(qualifierId, savedReportIds);
        }
        
        public Common.Enums.EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds) {
            return base.Channel.AssignV20SavedReportToQualifier(qualifierId, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignV20SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds) {
            return base.Channel.AssignV20SavedReportToQualifierAsync(qualifierId, savedReportIds);
        }
        
        public int LaunchDbMaintenancePruning(int requestId) {
            return base.Channel.LaunchDbMaintenancePruning(requestId);
        }
        
        public System.Threading.Tasks.Task<int> LaunchDbMaintenancePruningAsync(int requestId) {
            return base.Channel.LaunchDbMaintenancePruningAsync(requestId);
        }
        
        public int UpdateBackuplogSummary(int requestId) {
            return base.Channel.UpdateBackuplogSummary(requestId);
        }
        
        public System.Threading.Tasks.Task<int> UpdateBackuplogSummaryAsync(int requestId) {
            return base.Channel.UpdateBackuplogSummaryAsync(requestId);
        }
        
        public Common.Enums.ERunMetricsResult LaunchSelteNor(int requestId) {
            return base.Channel.LaunchSelteNor(requestId);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.ERunMetricsResult> LaunchSelteNorAsync(int requestId) {
            return base.Channel.LaunchSelteNorAsync(requestId);
        }
        
        public Common.Enums.ERunMetricsResult LaunchBackupProductStatisticsRollup(int requestId) {
            return base.Channel.LaunchBackupProductStatisticsRollup(requestId);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.ERunMetricsResult> LaunchBackupProductStatisticsRollupAsync(int requestId) {
            return base.Channel.LaunchBackupProductStatisticsRollupAsync(requestId);
        }
        
        public int LaunchCmdbClientMapping(int requestId) {
            return base.Channel.LaunchCmdbClientMapping(requestId);
        }
        
        public System.Threading.Tasks.Task<int> LaunchCmdbClientMappingAsync(int requestId) {
            return base.Channel.LaunchCmdbClientMappingAsync(requestId);
        }
        
        public CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id) {
            return base.Channel.GetCurrentMappedCmdbClients(client_id);
        }
        
        public System.Threading.Tasks.Task<CmdbPartialClient[]> GetCurrentMappedCmdbClientsAsync(int client_id) {
            return base.Channel.GetCurrentMappedCmdbClientsAsync(client_id);
        }
        
        public SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id) {
            return base.Channel.GetCurrentMappedSelrifenClients(cmdb_client_id);
        }
        
        public System.Threading.Tasks.Task<SelrifenPartialClient[]> GetCurrentMappedSelrifenClientsAsync(int cmdb_client_id) {
            return base.Channel.GetCurrentMappedSelrifenClientsAsync(cmdb_client_id);
        }
        
        public CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id) {
            return base.Channel.GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(client_id);
        }
        
        public System.Threading.Tasks.Task<CmdbPartialClient[]> GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(int client_id) {
            return base.Channel.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(client_id);
        }
        
        public SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id) {
            return base.Channel.GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(client_id);
        }
        
        public System.Threading.Tasks.Task<SelrifenPartialClient[]> GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(int client_id) {
            return base.Channel.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(client_id);
        }
        
        public void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId) {
            base.Channel.SetCmdbToSelrifenClientMapping(clientIds, clientId);
        }
        
        public System.Threading.Tasks.Task SetCmdbToSelrifenClientMappingAsync(int[] clientIds, int clientId) {
            return base.Channel.SetCmdbToSelrifenClientMappingAsync(clientIds, clientId);
        }
        
        public void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId) {
            base.Channel.SetSelrifenToCmdbClientMapping(clientIds, clientId);
        }
        
        public System.Threading.Tasks.Task SetSelrifenToCmdbClientMappingAsync(int[] clientIds, int clientId) {
            return base.Channel.SetSelrifenToCmdbClientMappingAsync(clientIds, clientId);
        }
        
        public void IgnoreClientMappings(int[] clientIds, string reportGuid) {
            base.Channel.IgnoreClientMappings(clientIds, reportGuid);
        }
        
        public System.Threading.Tasks.Task IgnoreClientMappingsAsync(int[] clientIds, string reportGuid) {
            return base.Channel.IgnoreClientMappingsAsync(clientIds, reportGuid);
        }
        
        public void RestoreClientMappings(int[] clientIds, string reportGuid) {
            base.Channel.RestoreClientMappings(clientIds, reportGuid);
        }
        
        public System.Threading.Tasks.Task RestoreClientMappingsAsync(int[] clientIds, string reportGuid) {
            return base.Channel.RestoreClientMappingsAsync(clientIds, reportGuid);
        }
        
        public bool CanRequestFeedback(string userSId) {
            return base.Channel.CanRequestFeedback(userSId);
        }
        
        public System.Threading.Tasks.Task<bool> CanRequestFeedbackAsync(string userSId) {
            return base.Channel.CanRequestFeedbackAsync(userSId);
        }
        
        public void UserDismissedFeedback(string userSId, bool delayNextPrompt) {
            base.Channel.UserDismissedFeedback(userSId, delayNextPrompt);
        }
        
        public System.Threading.Tasks.Task UserDismissedFeedbackAsync(string userSId, bool delayNextPrompt) {
            return base.Channel.UserDismissedFeedbackAsync(userSId, delayNextPrompt);
        }
        
        public void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt) {
            base.Channel.UserProvidedFeedback(userSId, score, feedback, delayNextPrompt);
        }
        
        public System.Threading.Tasks.Task UserProvidedFeedbackAsync(string userSId, int score, string feedback, bool delayNextPrompt) {
            return base.Channel.UserProvidedFeedbackAsync(userSId, score, feedback, delayNextPrompt);
        }
        
        public void LogHelpButtonClick(string currentReport) {
            base.Channel.LogHelpButtonClick(currentReport);
        }
        
        public System.Threading.Tasks.Task LogHelpButtonClickAsync(string currentReport) {
            return base.Channel.LogHelpButtonClickAsync(currentReport);
        }
        
        public string TestTicketingConnection(TicketingInstanceApiConnection SnowInstance) {
            return base.Channel.TestTicketingConnection(SnowInstance);
        }
        
        public System.Threading.Tasks.Task<string> TestTicketingConnectionAsync(TicketingInstanceApiConnection SnowInstance) {
            return base.Channel.TestTicketingConnectionAsync(SnowInstance);
        }
        
        public string TestCreateIncident(TicketingInstanceApiConnection SnowInstance) {
            return base.Channel.TestCreateIncident(SnowInstance);
        }
        
        public System.Threading.Tasks.Task<string> TestCreateIncidentAsync(TicketingInstanceApiConnection SnowInstance) {
            return base.Channel.TestCreateIncidentAsync(SnowInstance);
        }
        
        public string TestCreateIncidentFromStaticFields(TicketingInstanceApiConnection SnowInstance, TicketingIncidentCustomField[] staticCustomFields) {
            return base.Channel.TestCreateIncidentFromStaticFields(SnowInstance, staticCustomFields);
        }
        
        public System.Threading.Tasks.Task<string> TestCreateIncidentFromStaticFieldsAsync(TicketingInstanceApiConnection SnowInstance, TicketingIncidentCustomField[] staticCustomFields) {
            return base.Channel.TestCreateIncidentFromStaticFieldsAsync(SnowInstance, staticCustomFields);
        }
        
        public void PullAllIncidentUpdateInfo(int instanceId) {
            base.Channel.PullAllIncidentUpdateInfo(instanceId);
        }
        
        public System.Threading.Tasks.Task PullAllIncidentUpdateInfoAsync(int instanceId) {
            return base.Channel.PullAllIncidentUpdateInfoAsync(instanceId);
        }
        
        public TicketingInstanceApiConnection[] GetAllActiveTicketingInstances() {
            return base.Channel.GetAllActiveTicketingInstances();
        }
        
        public System.Threading.Tasks.Task<TicketingInstanceApiConnection[]> GetAllActiveTicketingInstancesAsync() {
            return base.Channel.GetAllActiveTicketingInstancesAsync();
        }
        
        public TicketingInstanceApiConnection GetTicketingInstanceById(int instanceId) {
            return base.Channel.GetTicketingInstanceById(instanceId);
        }
        
        public System.Threading.Tasks.Task<TicketingInstanceApiConnection> GetTicketingInstanceByIdAsync(int instanceId) {
            return base.Channel.GetTicketingInstanceByIdAsync(instanceId);
        }
        
        public TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id) {
            return base.Channel.GetTypeIntegrationTicketingSystemById(typeIntegration_id);
        }
        
        public System.Threading.Tasks.Task<TypeIntegrationTicketingSystem> GetTypeIntegrationTicketingSystemByIdAsync(int typeIntegration_id) {
            return base.Channel.GetTypeIntegrationTicketingSystemByIdAsync(typeIntegration_id);
        }
        
        public TypeIntegrationTicketingSystem[] GetListTypeIntegrationTicketingSystem() {
            return base.Channel.GetListTypeIntegrationTicketingSystem();
        }
        
        public System.Threading.Tasks.Task<TypeIntegrationTicketingSystem[]> GetListTypeIntegrationTicketingSystemAsync() {
            return base.Channel.GetListTypeIntegrationTicketingSystemAsync();
        }
        
        public int AddTicketingInstance(TicketingInstanceApiConnection instance) {
            return base.Channel.AddTicketingInstance(instance);
        }
        
        public System.Threading.Tasks.Task<int> AddTicketingInstanceAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.AddTicketingInstanceAsync(instance);
        }
        
        public int UpdateTicketingInstance(TicketingInstanceApiConnection instance) {
            return base.Channel.UpdateTicketingInstance(instance);
        }
        
        public System.Threading.Tasks.Task<int> UpdateTicketingInstanceAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.UpdateTicketingInstanceAsync(instance);
        }
        
        public void DeleteTicketingInstances(int[] ids) {
            base.Channel.DeleteTicketingInstances(ids);
        }
        
        public System.Threading.Tasks.Task DeleteTicketingInstancesAsync(int[] ids) {
            return base.Channel.DeleteTicketingInstancesAsync(ids);
        }
        
        public TicketingIncidentCustomField[] GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig) {
            return base.Channel.GetCustomIncidentFieldsForAlertConfig(alertConfig);
        }
        
        public System.Threading.Tasks.Task<TicketingIncidentCustomField[]> GetCustomIncidentFieldsForAlertConfigAsync(AlertConfig alertConfig) {
            return base.Channel.GetCustomIncidentFieldsForAlertConfigAsync(alertConfig);
        }
        
        public void UmpSetCustomFieldAssignmentsByAlertConfig(TicketingIncidentCustomField[] customFields, int alertconfigId) {
            base.Channel.UmpSetCustomFieldAssignmentsByAlertConfig(customFields, alertconfigId);
        }
        
        public System.Threading.Tasks.Task UmpSetCustomFieldAssignmentsByAlertConfigAsync(TicketingIncidentCustomField[] customFields, int alertconfigId) {
            return base.Channel.UmpSetCustomFieldAssignmentsByAlertConfigAsync(customFields, alertconfigId);
        }
        
        public TicketingTableFieldLabelName[] GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentFieldsForInstance(instance);
        }
        
        public System.Threading.Tasks.Task<TicketingTableFieldLabelName[]> GetIncidentFieldsForInstanceAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentFieldsForInstanceAsync(instance);
        }
        
        public IncidentImpact[] GetIncidentImpacts(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentImpacts(instance);
        }
        
        public System.Threading.Tasks.Task<IncidentImpact[]> GetIncidentImpactsAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentImpactsAsync(instance);
        }
        
        public IncidentUrgency[] GetIncidentUrgencies(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentUrgencies(instance);
        }
        
        public System.Threading.Tasks.Task<IncidentUrgency[]> GetIncidentUrgenciesAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentUrgenciesAsync(instance);
        }
        
        public IncidentState[] GetIncidentStates(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentStates(instance);
        }
        
        public System.Threading.Tasks.Task<IncidentState[]> GetIncidentStatesAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentStatesAsync(instance);
        }
        
        public IncidentResolutionCode[] GetIncidentResolutionCodes(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentResolutionCodes(instance);
        }
        
        public System.Threading.Tasks.Task<IncidentResolutionCode[]> GetIncidentResolutionCodesAsync(TicketingInstanceApiConnection instance) {
            return base.Channel.GetIncidentResolutionCodesAsync(instance);
        }
        
        public int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error) {
            return base.Channel.LaunchRenraVoForExe(commandtype, taskType, serverName, engineName, ms, requestId, error);
        }
        
        public System.Threading.Tasks.Task<int> LaunchRenraVoForExeAsync(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error) {
            return base.Channel.LaunchRenraVoForExeAsync(commandtype, taskType, serverName, engineName, ms, requestId, error);
        }
        
        public System.IO.Stream GetSelectedDebugFiles(string[] debugFiles) {
            return base.Channel.GetSelectedDebugFiles(debugFiles);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetSelectedDebugFilesAsync(string[] debugFiles) {
            return base.Channel.GetSelectedDebugFilesAsync(debugFiles);
        }
        
        public string GetConfigParamForSupport(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForSupport(name, isEncrypted, hostnodeId);
        }
        
        public System.Threading.Tasks.Task<string> GetConfigParamForSupportAsync(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForSupportAsync(name, isEncrypted, hostnodeId);
        }
        
        public Common.Enums.EDBResult DisableAwsMeterSchedule() {
            return base.Channel.DisableAwsMeterSchedule();
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DisableAwsMeterScheduleAsync() {
            return base.Channel.DisableAwsMeterScheduleAsync();
        }
        
        public AwsMeteringStatus GetLastestAwsMeteringStatus() {
            return base.Channel.GetLastestAwsMeteringStatus();
        }
        
        public System.Threading.Tasks.Task<AwsMeteringStatus> GetLastestAwsMeteringStatusAsync() {
            return base.Channel.GetLastestAwsMeteringStatusAsync();
        }
        
        public int GetLicenseUsage() {
            return base.Channel.GetLicenseUsage();
        }
        
        public System.Threading.Tasks.Task<int> GetLicenseUsageAsync() {
            return base.Channel.GetLicenseUsageAsync();
        }
        
        public Common.Enums.EDBResult AddAwsMeteringStatus(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey) {
            return base.Channel.AddAwsMeteringStatus(startDatetime, startDatetimeLocal, requestId, status, message, consecutiveFailures, meteredKey);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddAwsMeteringStatusAsync(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey) {
            return base.Channel.AddAwsMeteringStatusAsync(startDatetime, startDatetimeLocal, requestId, status, message, consecutiveFailures, meteredKey);
        }
        
        public bool ScheduleAwsMeteringRequest() {
            return base.Channel.ScheduleAwsMeteringRequest();
        }
        
        public System.Threading.Tasks.Task<bool> ScheduleAwsMeteringRequestAsync() {
            return base.Channel.ScheduleAwsMeteringRequestAsync();
        }
        
        public int LaunchVmClientMapping(int requestId) {
            return base.Channel.LaunchVmClientMapping(requestId);
        }
        
        public System.Threading.Tasks.Task<int> LaunchVmClientMappingAsync(int requestId) {
            return base.Channel.LaunchVmClientMappingAsync(requestId);
        }
        
        public Common.Enums.EDBResult DisableAzureMeterSchedule() {
            return base.Channel.DisableAzureMeterSchedule();
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DisableAzureMeterScheduleAsync() {
            return base.Channel.DisableAzureMeterScheduleAsync();
        }
        
        public SalesforceAccountUsersInfo GetAccountUsersInfo() {
            return base.Channel.GetAccountUsersInfo();
        }
        
        public System.Threading.Tasks.Task<SalesforceAccountUsersInfo> GetAccountUsersInfoAsync() {
            return base.Channel.GetAccountUsersInfoAsync();
        }
        
        public int SaveSupportTicket(SupportTicket supportTicket) {
            return base.Channel.SaveSupportTicket(supportTicket);
        }
        
        public System.Threading.Tasks.Task<int> SaveSupportTicketAsync(SupportTicket supportTicket) {
            return base.Channel.SaveSupportTicketAsync(supportTicket);
        }
        
        public void CreateCaseInSalesforce(int supportTicketId) {
            base.Channel.CreateCaseInSalesforce(supportTicketId);
        }
        
        public System.Threading.Tasks.Task CreateCaseInSalesforceAsync(int supportTicketId) {
            return base.Channel.CreateCaseInSalesforceAsync(supportTicketId);
        }
        
        public void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId) {
            base.Channel.UploadSupportTicketAttachmentsToSalesforce(supportTicketId);
        }
        
        public System.Threading.Tasks.Task UploadSupportTicketAttachmentsToSalesforceAsync(int supportTicketId) {
            return base.Channel.UploadSupportTicketAttachmentsToSalesforceAsync(supportTicketId);
        }
        
        public void CreateCaseInSalesforceFromEmail(int supportTicketId) {
            base.Channel.CreateCaseInSalesforceFromEmail(supportTicketId);
        }
        
        public System.Threading.Tasks.Task CreateCaseInSalesforceFromEmailAsync(int supportTicketId) {
            return base.Channel.CreateCaseInSalesforceFromEmailAsync(supportTicketId);
        }
        
        public SupportTicket GetSupportTicketById(int supportTicketId) {
            return base.Channel.GetSupportTicketById(supportTicketId);
        }
        
        public System.Threading.Tasks.Task<SupportTicket> GetSupportTicketByIdAsync(int supportTicketId) {
            return base.Channel.GetSupportTicketByIdAsync(supportTicketId);
        }
        
        public AdminTagReportEntity GetAdminTagReport() {
            return base.Channel.GetAdminTagReport();
        }
        
        public System.Threading.Tasks.Task<AdminTagReportEntity> GetAdminTagReportAsync() {
            return base.Channel.GetAdminTagReportAsync();
        }
        
        public Tag GetTagById(long id) {
            return base.Channel.GetTagById(id);
        }
        
        public System.Threading.Tasks.Task<Tag> GetTagByIdAsync(long id) {
            return base.Channel.GetTagByIdAsync(id);
        }
        
        public Tag GetTagByKey(string key) {
            return base.Channel.GetTagByKey(key);
        }
        
        public System.Threading.Tasks.Task<Tag> GetTagByKeyAsync(string key) {
            return base.Channel.GetTagByKeyAsync(key);
        }
        
        public void AddManualTag(Tag tag) {
            base.Channel.AddManualTag(tag);
        }
        
        public System.Threading.Tasks.Task AddManualTagAsync(Tag tag) {
            return base.Channel.AddManualTagAsync(tag);
        }
        
        public void DeleteTags(int[] tagsToDelete) {
            base.Channel.DeleteTags(tagsToDelete);
        }
        
        public System.Threading.Tasks.Task DeleteTagsAsync(int[] tagsToDelete) {
            return base.Channel.DeleteTagsAsync(tagsToDelete);
        }
        
        public void UpdateTagZoning(Tag tag) {
            base.Channel.UpdateTagZoning(tag);
        }
        
        public System.Threading.Tasks.Task UpdateTagZoningAsync(Tag tag) {
            return base.Channel.UpdateTagZoningAsync(tag);
        }
        
        public void AddAuditLogEntry(Common.Enums.EAuditLogActionType actionType, Common.Enums.EAuditLogEntityType entityType, System.Nullable<int> entityId, AuditLogChange[] auditLogChanges) {
            base.Channel.AddAuditLogEntry(actionType, entityType, entityId, auditLogChanges);
        }
        
        public System.Threading.Tasks.Task AddAuditLogEntryAsync(Common.Enums.EAuditLogActionType actionType, Common.Enums.EAuditLogEntityType entityType, System.Nullable<int> entityId, AuditLogChange[] auditLogChanges) {
            return base.Channel.AddAuditLogEntryAsync(actionType, entityType, entityId, auditLogChanges);
        }
        
        public void MLSaveUserFeedbacks(UserFeedbackEntity[] feedbacks, string type) {
            base.Channel.MLSaveUserFeedbacks(feedbacks, type);
        }
        
        public System.Threading.Tasks.Task MLSaveUserFeedbacksAsync(UserFeedbackEntity[] feedbacks, string type) {
            return base.Channel.MLSaveUserFeedbacksAsync(feedbacks, type);
        }
        
        public void MLSaveUserFeedback(System.DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type) {
            base.Channel.MLSaveUserFeedback(JobLocalDatetime, TargetId, LevelId, BackupPolicyId, ConfidenceLevel, type);
        }
        
        public System.Threading.Tasks.Task MLSaveUserFeedbackAsync(System.DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type) {
            return base.Channel.MLSaveUserFeedbackAsync(JobLocalDatetime, TargetId, LevelId, BackupPolicyId, ConfidenceLevel, type);
        }
        
        public void MLUpdateMissedBackupPrediction(long predictionId, System.DateTime feedbackDate) {
            base.Channel.MLUpdateMissedBackupPrediction(predictionId, feedbackDate);
        }
        
        public System.Threading.Tasks.Task MLUpdateMissedBackupPredictionAsync(long predictionId, System.DateTime feedbackDate) {
            return base.Channel.MLUpdateMissedBackupPredictionAsync(predictionId, feedbackDate);
        }
        
        public void AITrainingModels(int requestId, string serviceName) {
            base.Channel.AITrainingModels(requestId, serviceName);
        }
        
        public System.Threading.Tasks.Task AITrainingModelsAsync(int requestId, string serviceName) {
            return base.Channel.AITrainingModelsAsync(requestId, serviceName);
        }
        
        public void AIPredictions(int requestId, string serviceName) {
            base.Channel.AIPredictions(requestId, serviceName);
        }
        
        public System.Threading.Tasks.Task AIPredictionsAsync(int requestId, string serviceName) {
            return base.Channel.AIPredictionsAsync(requestId, serviceName);
        }
        
        public Common.Enums.EDBResult AddSocksServer(SocksServer socksServer) {
            return base.Channel.AddSocksServer(socksServer);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddSocksServerAsync(SocksServer socksServer) {
            return base.Channel.AddSocksServerAsync(socksServer);
        }
        
        public Common.Enums.EDBResult UpdateSocksServer(SocksServer socksServer) {
            return base.Channel.UpdateSocksServer(socksServer);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateSocksServerAsync(SocksServer socksServer) {
            return base.Channel.UpdateSocksServerAsync(socksServer);
        }
        
        public SocksServer GetSocksServerById(int id) {
            return base.Channel.GetSocksServerById(id);
        }
        
        public System.Threading.Tasks.Task<SocksServer> GetSocksServerByIdAsync(int id) {
            return base.Channel.GetSocksServerByIdAsync(id);
        }
        
        public SocksServer[] GetSocksServerList() {
            return base.Channel.GetSocksServerList();
        }
        
        public System.Threading.Tasks.Task<SocksServer[]> GetSocksServerListAsync() {
            return base.Channel.GetSocksServerListAsync();
        }
        
        public void DeleteSocksServers(int[] id) {
            base.Channel.DeleteSocksServers(id);
        }
        
        public System.Threading.Tasks.Task DeleteSocksServersAsync(int[] id) {
            return base.Channel.DeleteSocksServersAsync(id);
        }
        
        public Common.Enums.EDBResult AddSocksRule(SocksRule socksRule) {
            return base.Channel.AddSocksRule(socksRule);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddSocksRuleAsync(SocksRule socksRule) {
            return base.Channel.AddSocksRuleAsync(socksRule);
        }
        
        public Common.Enums.EDBResult UpdateSocksRule(SocksRule socksRule) {
            return base.Channel.UpdateSocksRule(socksRule);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateSocksRuleAsync(SocksRule socksRule) {
            return base.Channel.UpdateSocksRuleAsync(socksRule);
        }
        
        public SocksRule GetSocksRuleById(int id) {
            return base.Channel.GetSocksRuleById(id);
        }
        
        public System.Threading.Tasks.Task<SocksRule> GetSocksRuleByIdAsync(int id) {
            return base.Channel.GetSocksRuleByIdAsync(id);
        }
        
        public void DeleteSocksRules(int[] ids) {
            base.Channel.DeleteSocksRules(ids);
        }
        
        public System.Threading.Tasks.Task DeleteSocksRulesAsync(int[] ids) {
            return base.Channel.DeleteSocksRulesAsync(ids);
        }
        
        public Common.Enums.EDBResult AddSocksRuleGroup(SocksRuleGroup socksRuleGroup) {
            return base.Channel.AddSocksRuleGroup(socksRuleGroup);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup) {
            return base.Channel.AddSocksRuleGroupAsync(socksRuleGroup);
        }
        
        public Common.Enums.EDBResult UpdateSocksRuleGroup(SocksRuleGroup socksRuleGroup) {
            return base.Channel.UpdateSocksRuleGroup(socksRuleGroup);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup) {
            return base.Channel.UpdateSocksRuleGroupAsync(socksRuleGroup);
        }
        
        public SocksRuleGroup[] GetSocksRuleGroupList() {
            return base.Channel.GetSocksRuleGroupList();
        }
        
        public System.Threading.Tasks.Task<SocksRuleGroup[]> GetSocksRuleGroupListAsync() {
            return base.Channel.GetSocksRuleGroupListAsync();
        }
        
        public SocksRuleGroup GetSocksRuleGroupById(int id) {
            return base.Channel.GetSocksRuleGroupById(id);
        }
        
        public System.Threading.Tasks.Task<SocksRuleGroup> GetSocksRuleGroupByIdAsync(int id) {
            return base.Channel.GetSocksRuleGroupByIdAsync(id);
        }
        
        public void DeleteSocksRuleGroups(int[] ids) {
            base.Channel.DeleteSocksRuleGroups(ids);
        }
        
        public System.Threading.Tasks.Task DeleteSocksRuleGroupsAsync(int[] ids) {
            return base.Channel.DeleteSocksRuleGroupsAsync(ids);
        }
        
        public void ApplyAllSocksRules() {
            base.Channel.ApplyAllSocksRules();
        }
        
        public System.Threading.Tasks.Task ApplyAllSocksRulesAsync() {
            return base.Channel.ApplyAllSocksRulesAsync();
        }
        
        public EmailBloc GetEmailBlocById(int id) {
            return base.Channel.GetEmailBlocById(id);
        }
        
        public System.Threading.Tasks.Task<EmailBloc> GetEmailBlocByIdAsync(int id) {
            return base.Channel.GetEmailBlocByIdAsync(id);
        }
        
        public EmailBloc[] GetEmailBlocsList() {
            return base.Channel.GetEmailBlocsList();
        }
        
        public System.Threading.Tasks.Task<EmailBloc[]> GetEmailBlocsListAsync() {
            return base.Channel.GetEmailBlocsListAsync();
        }
        
        public Common.Enums.EDBResult SaveEmailBloc(EmailBloc email) {
            return base.Channel.SaveEmailBloc(email);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SaveEmailBlocAsync(EmailBloc email) {
            return base.Channel.SaveEmailBlocAsync(email);
        }
        
        public void DeleteEmailBlocs(int[] ids) {
            base.Channel.DeleteEmailBlocs(ids);
        }
        
        public System.Threading.Tasks.Task DeleteEmailBlocsAsync(int[] ids) {
            return base.Channel.DeleteEmailBlocsAsync(ids);
        }
        
        public Rule GetRuleById(int id) {
            return base.Channel.GetRuleById(id);
        }
        
        public System.Threading.Tasks.Task<Rule> GetRuleByIdAsync(int id) {
            return base.Channel.GetRuleByIdAsync(id);
        }
        
        public Rule[] GetRulesByGroupId(int groupId) {
            return base.Channel.GetRulesByGroupId(groupId);
        }
        
        public System.Threading.Tasks.Task<Rule[]> GetRulesByGroupIdAsync(int groupId) {
            return base.Channel.GetRulesByGroupIdAsync(groupId);
        }
        
        public int AddRuleRawWithCriteria(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId) {
            return base.Channel.AddRuleRawWithCriteria(tenant, criteriaXML, zoneCriteriaXML, ZoneID, serverId);
        }
        
        public System.Threading.Tasks.Task<int> AddRuleRawWithCriteriaAsync(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId) {
            return base.Channel.AddRuleRawWithCriteriaAsync(tenant, criteriaXML, zoneCriteriaXML, ZoneID, serverId);
        }
        
        public System.Collections.Generic.Dictionary<string, object> AddRule(Rule rule) {
            return base.Channel.AddRule(rule);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, object>> AddRuleAsync(Rule rule) {
            return base.Channel.AddRuleAsync(rule);
        }
        
        public Common.Enums.EDBResult UpdateRule(Rule rule) {
            return base.Channel.UpdateRule(rule);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateRuleAsync(Rule rule) {
            return base.Channel.UpdateRuleAsync(rule);
        }
        
        public void DeleteRules(int[] ruleIds) {
            base.Channel.DeleteRules(ruleIds);
        }
        
        public System.Threading.Tasks.Task DeleteRulesAsync(int[] ruleIds) {
            return base.Channel.DeleteRulesAsync(ruleIds);
        }
        
        public bool MoveUpRule(int[] ruleIds) {
            return base.Channel.MoveUpRule(ruleIds);
        }
        
        public System.Threading.Tasks.Task<bool> MoveUpRuleAsync(int[] ruleIds) {
            return base.Channel.MoveUpRuleAsync(ruleIds);
        }
        
        public bool MoveDownRule(int[] ruleIds) {
            return base.Channel.MoveDownRule(ruleIds);
        }
        
        public System.Threading.Tasks.Task<bool> MoveDownRuleAsync(int[] ruleIds) {
            return base.Channel.MoveDownRuleAsync(ruleIds);
        }
        
        public void MoveToRule(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId) {
            base.Channel.MoveToRule(ruleIds, positionEnum, innerSelfRuleId, selGroupId);
        }
        
        public System.Threading.Tasks.Task MoveToRuleAsync(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId) {
            return base.Channel.MoveToRuleAsync(ruleIds, positionEnum, innerSelfRuleId, selGroupId);
        }
        
        public void GenerateSearchClientPattern(int ruleId) {
            base.Channel.GenerateSearchClientPattern(ruleId);
        }
        
        public System.Threading.Tasks.Task GenerateSearchClientPatternAsync(int ruleId) {
            return base.Channel.GenerateSearchClientPatternAsync(ruleId);
        }
        
        public void ApplyRules(string action) {
            base.Channel.ApplyRules(action);
        }
        
        public System.Threading.Tasks.Task ApplyRulesAsync(string action) {
            return base.Channel.ApplyRulesAsync(action);
        }
        
        public void ApplyRulesOnClients(string action, int[] clientIds) {
            base.Channel.ApplyRulesOnClients(action, clientIds);
        }
        
        public System.Threading.Tasks.Task ApplyRulesOnClientsAsync(string action, int[] clientIds) {
            return base.Channel.ApplyRulesOnClientsAsync(action, clientIds);
        }
        
        public int LaunchRulesForExe(string commandtype, int requestId) {
            return base.Channel.LaunchRulesForExe(commandtype, requestId);
        }
        
        public System.Threading.Tasks.Task<int> LaunchRulesForExeAsync(string commandtype, int requestId) {
            return base.Channel.LaunchRulesForExeAsync(commandtype, requestId);
        }
        
        public void RunScheduledActionNow(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name) {
            base.Channel.RunScheduledActionNow(lastRequestId, commandType, commandtype_id, opType, serviceCode, schedulegroup_id, dcs_name);
        }
        
        public System.Threading.Tasks.Task RunScheduledActionNowAsync(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name) {
            return base.Channel.RunScheduledActionNowAsync(lastRequestId, commandType, commandtype_id, opType, serviceCode, schedulegroup_id, dcs_name);
        }
        
        public RuleGroup[] GetRuleGroups() {
            return base.Channel.GetRuleGroups();
        }
        
        public System.Threading.Tasks.Task<RuleGroup[]> GetRuleGroupsAsync() {
            return base.Channel.GetRuleGroupsAsync();
        }
        
        public Common.Enums.EDBResult AddRuleGroup(RuleGroup ruleGroup) {
            return base.Channel.AddRuleGroup(ruleGroup);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddRuleGroupAsync(RuleGroup ruleGroup) {
            return base.Channel.AddRuleGroupAsync(ruleGroup);
        }
        
        public Common.Enums.EDBResult UpdateRuleGroup(RuleGroup ruleGroup) {
            return base.Channel.UpdateRuleGroup(ruleGroup);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateRuleGroupAsync(RuleGroup ruleGroup) {
            return base.Channel.UpdateRuleGroupAsync(ruleGroup);
        }
        
        public void DeleteRuleGroup(int[] groupIds) {
            base.Channel.DeleteRuleGroup(groupIds);
        }
        
        public System.Threading.Tasks.Task DeleteRuleGroupAsync(int[] groupIds) {
            return base.Channel.DeleteRuleGroupAsync(groupIds);
        }
        
        public RuleGroup[] GetRuleGroupsByIds(int[] groupIds) {
            return base.Channel.GetRuleGroupsByIds(groupIds);
        }
        
        public System.Threading.Tasks.Task<RuleGroup[]> GetRuleGroupsByIdsAsync(int[] groupIds) {
            return base.Channel.GetRuleGroupsByIdsAsync(groupIds);
        }
        
        public RuleGroup GetRuleGroupByEval(int evalOrder) {
            return base.Channel.GetRuleGroupByEval(evalOrder);
        }
        
        public System.Threading.Tasks.Task<RuleGroup> GetRuleGroupByEvalAsync(int evalOrder) {
            return base.Channel.GetRuleGroupByEvalAsync(evalOrder);
        }
        
        public void MoveUpRuleGroup(int[] groupIds) {
            base.Channel.MoveUpRuleGroup(groupIds);
        }
        
        public System.Threading.Tasks.Task MoveUpRuleGroupAsync(int[] groupIds) {
            return base.Channel.MoveUpRuleGroupAsync(groupIds);
        }
        
        public void MoveDownRuleGroup(int[] groupIds) {
            base.Channel.MoveDownRuleGroup(groupIds);
        }
        
        public System.Threading.Tasks.Task MoveDownRuleGroupAsync(int[] groupIds) {
            return base.Channel.MoveDownRuleGroupAsync(groupIds);
        }
        
        public void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId) {
            base.Channel.MoveToRuleGroup(groupToMoveId, positionEnum, posRefRuleId);
        }
        
        public System.Threading.Tasks.Task MoveToRuleGroupAsync(int groupToMoveId, int positionEnum, int posRefRuleId) {
            return base.Channel.MoveToRuleGroupAsync(groupToMoveId, positionEnum, posRefRuleId);
        }
        
        public int GetMaxZQueryCriteriaId() {
            return base.Channel.GetMaxZQueryCriteriaId();
        }
        
        public System.Threading.Tasks.Task<int> GetMaxZQueryCriteriaIdAsync() {
            return base.Channel.GetMaxZQueryCriteriaIdAsync();
        }
        
        public int AddZQueryCriteria(ZQueryCriteria[] zqcs) {
            return base.Channel.AddZQueryCriteria(zqcs);
        }
        
        public System.Threading.Tasks.Task<int> AddZQueryCriteriaAsync(ZQueryCriteria[] zqcs) {
            return base.Channel.AddZQueryCriteriaAsync(zqcs);
        }
        
        public ZQueryCriteria[] GetZQueryCriteriaSetById(int zqcsId) {
            return base.Channel.GetZQueryCriteriaSetById(zqcsId);
        }
        
        public System.Threading.Tasks.Task<ZQueryCriteria[]> GetZQueryCriteriaSetByIdAsync(int zqcsId) {
            return base.Channel.GetZQueryCriteriaSetByIdAsync(zqcsId);
        }
        
        public void DeleteZQueryCriteriaSet(int zqcsId) {
            base.Channel.DeleteZQueryCriteriaSet(zqcsId);
        }
        
        public System.Threading.Tasks.Task DeleteZQueryCriteriaSetAsync(int zqcsId) {
            return base.Channel.DeleteZQueryCriteriaSetAsync(zqcsId);
        }
        
        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleCriteria(int id) {
            return base.Channel.GetRuleCriteria(id);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetRuleCriteriaAsync(int id) {
            return base.Channel.GetRuleCriteriaAsync(id);
        }
        
        public int AddRuleCriteria(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.AddRuleCriteria(criteria);
        }
        
        public System.Threading.Tasks.Task<int> AddRuleCriteriaAsync(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.AddRuleCriteriaAsync(criteria);
        }
        
        public void UpdateRuleCriteria(int id, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            base.Channel.UpdateRuleCriteria(id, criteria);
        }
        
        public System.Threading.Tasks.Task UpdateRuleCriteriaAsync(int id, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.UpdateRuleCriteriaAsync(id, criteria);
        }
        
        public void DeleteRuleCriteria(int id) {
            base.Channel.DeleteRuleCriteria(id);
        }
        
        public System.Threading.Tasks.Task DeleteRuleCriteriaAsync(int id) {
            return base.Channel.DeleteRuleCriteriaAsync(id);
        }
        
        public string CriteriaToXML(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.CriteriaToXML(criteria);
        }
        
        public System.Threading.Tasks.Task<string> CriteriaToXMLAsync(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.CriteriaToXMLAsync(criteria);
        }
        
        public RuleZone[] GetRuleZones(int ruleId) {
            return base.Channel.GetRuleZones(ruleId);
        }
        
        public System.Threading.Tasks.Task<RuleZone[]> GetRuleZonesAsync(int ruleId) {
            return base.Channel.GetRuleZonesAsync(ruleId);
        }
        
        public void AddRuleZones(RuleZone[] ruleZones) {
            base.Channel.AddRuleZones(ruleZones);
        }
        
        public System.Threading.Tasks.Task AddRuleZonesAsync(RuleZone[] ruleZones) {
            return base.Channel.AddRuleZonesAsync(ruleZones);
        }
        
        public void DeleteRuleZones(int ruleId) {
            base.Channel.DeleteRuleZones(ruleId);
        }
        
        public System.Threading.Tasks.Task DeleteRuleZonesAsync(int ruleId) {
            return base.Channel.DeleteRuleZonesAsync(ruleId);
        }
        
        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleZoneCriteria(int ruleId) {
            return base.Channel.GetRuleZoneCriteria(ruleId);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetRuleZoneCriteriaAsync(int ruleId) {
            return base.Channel.GetRuleZoneCriteriaAsync(ruleId);
        }
        
        public void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            base.Channel.AddRuleZoneCriteria(ruleId, criteria);
        }
        
        public System.Threading.Tasks.Task AddRuleZoneCriteriaAsync(int ruleId, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.AddRuleZoneCriteriaAsync(ruleId, criteria);
        }
        
        public void DeleteRuleZoneCriteria(int ruleId) {
            base.Channel.DeleteRuleZoneCriteria(ruleId);
        }
        
        public System.Threading.Tasks.Task DeleteRuleZoneCriteriaAsync(int ruleId) {
            return base.Channel.DeleteRuleZoneCriteriaAsync(ruleId);
        }
        
        public Owner[] GetOwners() {
            return base.Channel.GetOwners();
        }
        
        public System.Threading.Tasks.Task<Owner[]> GetOwnersAsync() {
            return base.Channel.GetOwnersAsync();
        }
        
        public Owner GetOwnerById(int id) {
            return base.Channel.GetOwnerById(id);
        }
        
        public System.Threading.Tasks.Task<Owner> GetOwnerByIdAsync(int id) {
            return base.Channel.GetOwnerByIdAsync(id);
        }
        
        public Common.Enums.EDBResult AddNonDomainUser(ZUserEntity nonDomainUser) {
            return base.Channel.AddNonDomainUser(nonDomainUser);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddNonDomainUserAsync(ZUserEntity nonDomainUser) {
            return base.Channel.AddNonDomainUserAsync(nonDomainUser);
        }
        
        public ZUserInfo FindNonDomainUser(string userName) {
            return base.Channel.FindNonDomainUser(userName);
        }
        
        public System.Threading.Tasks.Task<ZUserInfo> FindNonDomainUserAsync(string userName) {
            return base.Channel.FindNonDomainUserAsync(userName);
        }
        
        public ZUserInfo FindNonDomainUserByUserId(int user_id) {
            return base.Channel.FindNonDomainUserByUserId(user_id);
        }
        
        public System.Threading.Tasks.Task<ZUserInfo> FindNonDomainUserByUserIdAsync(int user_id) {
            return base.Channel.FindNonDomainUserByUserIdAsync(user_id);
        }
        
        public void UpdateNonDomainUser(ZUserEntity nonDomainUser) {
            base.Channel.UpdateNonDomainUser(nonDomainUser);
        }
        
        public System.Threading.Tasks.Task UpdateNonDomainUserAsync(ZUserEntity nonDomainUser) {
            return base.Channel.UpdateNonDomainUserAsync(nonDomainUser);
        }
        
        public void DeleteNonDomainUser(int userId, string userName) {
            base.Channel.DeleteNonDomainUser(userId, userName);
        }
        
        public System.Threading.Tasks.Task DeleteNonDomainUserAsync(int userId, string userName) {
            return base.Channel.DeleteNonDomainUserAsync(userId, userName);
        }
        
        public Common.Enums.EDBResult DeleteNonDomainUsers(int[] userIds) {
            return base.Channel.DeleteNonDomainUsers(userIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteNonDomainUsersAsync(int[] userIds) {
            return base.Channel.DeleteNonDomainUsersAsync(userIds);
        }
        
        public int LoginNonDomainUser(string userName, string password) {
            return base.Channel.LoginNonDomainUser(userName, password);
        }
        
        public System.Threading.Tasks.Task<int> LoginNonDomainUserAsync(string userName, string password) {
            return base.Channel.LoginNonDomainUserAsync(userName, password);
        }
        
        public Common.Enums.EDBResult AssignUsersToRole(int roleId, int[] userIds) {
            return base.Channel.AssignUsersToRole(roleId, userIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignUsersToRoleAsync(int roleId, int[] userIds) {
            return base.Channel.AssignUsersToRoleAsync(roleId, userIds);
        }
        
        public Common.Enums.EDBResult UnassignUsersFromRole(int roleId, int[] userIds) {
            return base.Channel.UnassignUsersFromRole(roleId, userIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UnassignUsersFromRoleAsync(int roleId, int[] userIds) {
            return base.Channel.UnassignUsersFromRoleAsync(roleId, userIds);
        }
        
        public Common.Enums.EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds) {
            return base.Channel.UpdateZUserZoneAssignment(user_id, zonesIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateZUserZoneAssignmentAsync(int user_id, int[] zonesIds) {
            return base.Channel.UpdateZUserZoneAssignmentAsync(user_id, zonesIds);
        }
        
        public ZRoleEntity[] GetZRoles() {
            return base.Channel.GetZRoles();
        }
        
        public System.Threading.Tasks.Task<ZRoleEntity[]> GetZRolesAsync() {
            return base.Channel.GetZRolesAsync();
        }
        
        public ZRoleEntity[] GetZRolesAssignedToUser(int userId) {
            return base.Channel.GetZRolesAssignedToUser(userId);
        }
        
        public System.Threading.Tasks.Task<ZRoleEntity[]> GetZRolesAssignedToUserAsync(int userId) {
            return base.Channel.GetZRolesAssignedToUserAsync(userId);
        }
        
        public Common.Enums.EDBResult AddZRole(ZRoleEntity zRole) {
            return base.Channel.AddZRole(zRole);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddZRoleAsync(ZRoleEntity zRole) {
            return base.Channel.AddZRoleAsync(zRole);
        }
        
        public Common.Enums.EDBResult UpdateZRole(ZRoleEntity zRole) {
            return base.Channel.UpdateZRole(zRole);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateZRoleAsync(ZRoleEntity zRole) {
            return base.Channel.UpdateZRoleAsync(zRole);
        }
        
        public Common.Enums.EDBResult DeleteZRole(int[] roleIds) {
            return base.Channel.DeleteZRole(roleIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteZRoleAsync(int[] roleIds) {
            return base.Channel.DeleteZRoleAsync(roleIds);
        }
        
        public Common.Enums.EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds) {
            return base.Channel.AssignReportSetsToRoles(roleIds, reportSetIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignReportSetsToRolesAsync(int[] roleIds, int[] reportSetIds) {
            return base.Channel.AssignReportSetsToRolesAsync(roleIds, reportSetIds);
        }
        
        public Common.Enums.EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds) {
            return base.Channel.UnassignReportSetsFromRoles(roleIds, reportSetIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UnassignReportSetsFromRolesAsync(int[] roleIds, int[] reportSetIds) {
            return base.Channel.UnassignReportSetsFromRolesAsync(roleIds, reportSetIds);
        }
        
        public ZReportSetEntity[] GetZReportSets() {
            return base.Channel.GetZReportSets();
        }
        
        public System.Threading.Tasks.Task<ZReportSetEntity[]> GetZReportSetsAsync() {
            return base.Channel.GetZReportSetsAsync();
        }
        
        public ZReportSetEntity[] GetZReportSetsAssignedToRole(int roleId) {
            return base.Channel.GetZReportSetsAssignedToRole(roleId);
        }
        
        public System.Threading.Tasks.Task<ZReportSetEntity[]> GetZReportSetsAssignedToRoleAsync(int roleId) {
            return base.Channel.GetZReportSetsAssignedToRoleAsync(roleId);
        }
        
        public Common.Enums.EDBResult AddZReportSet(ZReportSetEntity zReportSet) {
            return base.Channel.AddZReportSet(zReportSet);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddZReportSetAsync(ZReportSetEntity zReportSet) {
            return base.Channel.AddZReportSetAsync(zReportSet);
        }
        
        public Common.Enums.EDBResult UpdateZReportSet(ZReportSetEntity zReportSet) {
            return base.Channel.UpdateZReportSet(zReportSet);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateZReportSetAsync(ZReportSetEntity zReportSet) {
            return base.Channel.UpdateZReportSetAsync(zReportSet);
        }
        
        public Common.Enums.EDBResult DeleteZReportSet(int[] reportSetIds) {
            return base.Channel.DeleteZReportSet(reportSetIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteZReportSetAsync(int[] reportSetIds) {
            return base.Channel.DeleteZReportSetAsync(reportSetIds);
        }
        
        public Common.Enums.EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignSavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.AssignSavedReportsToReportSetsAsync(reportSetIds, savedReportIds);
        }
        
        public Common.Enums.EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.AssignV54SavedReportsToReportSets(reportSetIds, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignV54SavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.AssignV54SavedReportsToReportSetsAsync(reportSetIds, savedReportIds);
        }
        
        public Common.Enums.EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UnassignSavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.UnassignSavedReportsFromReportSetsAsync(reportSetIds, savedReportIds);
        }
        
        public Common.Enums.EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.UnassignV54SavedReportsFromReportSets(reportSetIds, savedReportIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UnassignV54SavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            return base.Channel.UnassignV54SavedReportsFromReportSetsAsync(reportSetIds, savedReportIds);
        }
        
        public void AddorUpdateAllZoneType(ZoneType type, Zone[] zonesToInsert, Zone[] zonesToUpdate, int[] zonesToDelete) {
            base.Channel.AddorUpdateAllZoneType(type, zonesToInsert, zonesToUpdate, zonesToDelete);
        }
        
        public System.Threading.Tasks.Task AddorUpdateAllZoneTypeAsync(ZoneType type, Zone[] zonesToInsert, Zone[] zonesToUpdate, int[] zonesToDelete) {
            return base.Channel.AddorUpdateAllZoneTypeAsync(type, zonesToInsert, zonesToUpdate, zonesToDelete);
        }
        
        public void UpdateZoneType(ZoneType type) {
            base.Channel.UpdateZoneType(type);
        }
        
        public System.Threading.Tasks.Task UpdateZoneTypeAsync(ZoneType type) {
            return base.Channel.UpdateZoneTypeAsync(type);
        }
        
        public void DeleteZoneType(int id) {
            base.Channel.DeleteZoneType(id);
        }
        
        public System.Threading.Tasks.Task DeleteZoneTypeAsync(int id) {
            return base.Channel.DeleteZoneTypeAsync(id);
        }
        
        public Zone[] GetZonesByParent(int parentId) {
            return base.Channel.GetZonesByParent(parentId);
        }
        
        public System.Threading.Tasks.Task<Zone[]> GetZonesByParentAsync(int parentId) {
            return base.Channel.GetZonesByParentAsync(parentId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddZoneResponse RunAIServices.ServiceReference1.Server1.AddZone(AddZoneRequest request) {
            return base.Channel.AddZone(request);
        }
        
        public Common.Enums.EDBResult AddZone(ref Zone type) {
            AddZoneRequest inValue = new AddZoneRequest();
            inValue.type = type;
            AddZoneResponse retVal = ((RunAIServices.ServiceReference1.Server1)(this)).AddZone(inValue);
            type = retVal.type;
            return retVal.AddZoneResult;
        }
        
        public System.Threading.Tasks.Task<AddZoneResponse> AddZoneAsync(AddZoneRequest request) {
            return base.Channel.AddZoneAsync(request);
        }
        
        public void AddZonesRules(int productId, string serverName, string[] tenants) {
            base.Channel.AddZonesRules(productId, serverName, tenants);
        }
        
        public System.Threading.Tasks.Task AddZonesRulesAsync(int productId, string serverName, string[] tenants) {
            return base.Channel.AddZonesRulesAsync(productId, serverName, tenants);
        }
        
        public System.Collections.Generic.Dictionary<string, int> AddZones(int serverId, string[] tenants) {
            return base.Channel.AddZones(serverId, tenants);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, int>> AddZonesAsync(int serverId, string[] tenants) {
            return base.Channel.AddZonesAsync(serverId, tenants);
        }
        
        public string[] GetTenants(int serverId) {
            return base.Channel.GetTenants(serverId);
        }
        
        public System.Threading.Tasks.Task<string[]> GetTenantsAsync(int serverId) {
            return base.Channel.GetTenantsAsync(serverId);
        }
        
        public void UpdateZone(Zone zone) {
            base.Channel.UpdateZone(zone);
        }
        
        public System.Threading.Tasks.Task UpdateZoneAsync(Zone zone) {
            return base.Channel.UpdateZoneAsync(zone);
        }
        
        public void DeleteZone(int id) {
            base.Channel.DeleteZone(id);
        }
        
        public System.Threading.Tasks.Task DeleteZoneAsync(int id) {
            return base.Channel.DeleteZoneAsync(id);
        }
        
        public Zone[] SearchZones(string filter, int zoneTypeID) {
            return base.Channel.SearchZones(filter, zoneTypeID);
        }
        
        public System.Threading.Tasks.Task<Zone[]> SearchZonesAsync(string filter, int zoneTypeID) {
            return base.Channel.SearchZonesAsync(filter, zoneTypeID);
        }
        
        public void SetZoneEnforcementLevel(string level) {
            base.Channel.SetZoneEnforcementLevel(level);
        }
        
        public System.Threading.Tasks.Task SetZoneEnforcementLevelAsync(string level) {
            return base.Channel.SetZoneEnforcementLevelAsync(level);
        }
        
        public string GetZoneEnforcementLevel() {
            return base.Channel.GetZoneEnforcementLevel();
        }
        
        public System.Threading.Tasks.Task<string> GetZoneEnforcementLevelAsync() {
            return base.Channel.GetZoneEnforcementLevelAsync();
        }
        
        public void AddSLAProfile(SLAProfile slaProfile) {
            base.Channel.AddSLAProfile(slaProfile);
        }
        
        public System.Threading.Tasks.Task AddSLAProfileAsync(SLAProfile slaProfile) {
            return base.Channel.AddSLAProfileAsync(slaProfile);
        }
        
        public SLAProfile GetSLAProfileById(int id) {
            return base.Channel.GetSLAProfileById(id);
        }
        
        public System.Threading.Tasks.Task<SLAProfile> GetSLAProfileByIdAsync(int id) {
            return base.Channel.GetSLAProfileByIdAsync(id);
        }
        
        public SLAProfile GetSLAProfileByName(string strName) {
            return base.Channel.GetSLAProfileByName(strName);
        }
        
        public System.Threading.Tasks.Task<SLAProfile> GetSLAProfileByNameAsync(string strName) {
            return base.Channel.GetSLAProfileByNameAsync(strName);
        }
        
        public SLAProfile[] GetAllSLAProfiles() {
            return base.Channel.GetAllSLAProfiles();
        }
        
        public System.Threading.Tasks.Task<SLAProfile[]> GetAllSLAProfilesAsync() {
            return base.Channel.GetAllSLAProfilesAsync();
        }
        
        public SLAProfile[] GetNonArchivedSLAProfiles(string filter) {
            return base.Channel.GetNonArchivedSLAProfiles(filter);
        }
        
        public System.Threading.Tasks.Task<SLAProfile[]> GetNonArchivedSLAProfilesAsync(string filter) {
            return base.Channel.GetNonArchivedSLAProfilesAsync(filter);
        }
        
        public void UpdateSLAProfile(SLAProfile slaProfile) {
            base.Channel.UpdateSLAProfile(slaProfile);
        }
        
        public System.Threading.Tasks.Task UpdateSLAProfileAsync(SLAProfile slaProfile) {
            return base.Channel.UpdateSLAProfileAsync(slaProfile);
        }
        
        public void ArchiveSLAProfile(int id) {
            base.Channel.ArchiveSLAProfile(id);
        }
        
        public System.Threading.Tasks.Task ArchiveSLAProfileAsync(int id) {
            return base.Channel.ArchiveSLAProfileAsync(id);
        }
        
        public void RunSLACalculation() {
            base.Channel.RunSLACalculation();
        }
        
        public System.Threading.Tasks.Task RunSLACalculationAsync() {
            return base.Channel.RunSLACalculationAsync();
        }
        
        public void PruneSlaDetails(System.DateTime pruneDate) {
            base.Channel.PruneSlaDetails(pruneDate);
        }
        
        public System.Threading.Tasks.Task PruneSlaDetailsAsync(System.DateTime pruneDate) {
            return base.Channel.PruneSlaDetailsAsync(pruneDate);
        }
        
        public int GetBackupDayOffsetHour() {
            return base.Channel.GetBackupDayOffsetHour();
        }
        
        public System.Threading.Tasks.Task<int> GetBackupDayOffsetHourAsync() {
            return base.Channel.GetBackupDayOffsetHourAsync();
        }
        
        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour) {
            base.Channel.SetBackupDayOffsetHour(nBackupDayOffsetHour);
        }
        
        public System.Threading.Tasks.Task SetBackupDayOffsetHourAsync(int nBackupDayOffsetHour) {
            return base.Channel.SetBackupDayOffsetHourAsync(nBackupDayOffsetHour);
        }
        
        public Client[] GetAssignedClientsBySLAProfile(int id) {
            return base.Channel.GetAssignedClientsBySLAProfile(id);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetAssignedClientsBySLAProfileAsync(int id) {
            return base.Channel.GetAssignedClientsBySLAProfileAsync(id);
        }
        
        public TargetWithIgnoreDate[] GetTargetsByClientIds(int[] clientIds) {
            return base.Channel.GetTargetsByClientIds(clientIds);
        }
        
        public System.Threading.Tasks.Task<TargetWithIgnoreDate[]> GetTargetsByClientIdsAsync(int[] clientIds) {
            return base.Channel.GetTargetsByClientIdsAsync(clientIds);
        }
        
        public Common.Enums.EDBResult SaveIgnoreDateForTargets(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate) {
            return base.Channel.SaveIgnoreDateForTargets(targetIds, ignoreUntilDate);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SaveIgnoreDateForTargetsAsync(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate) {
            return base.Channel.SaveIgnoreDateForTargetsAsync(targetIds, ignoreUntilDate);
        }
        
        public TargetRenamingRule[] GetTargetRenamingRules(int[] clientIds) {
            return base.Channel.GetTargetRenamingRules(clientIds);
        }
        
        public System.Threading.Tasks.Task<TargetRenamingRule[]> GetTargetRenamingRulesAsync(int[] clientIds) {
            return base.Channel.GetTargetRenamingRulesAsync(clientIds);
        }
        
        public void SetTargetRenamingRules(TargetRenamingRule[] rules) {
            base.Channel.SetTargetRenamingRules(rules);
        }
        
        public System.Threading.Tasks.Task SetTargetRenamingRulesAsync(TargetRenamingRule[] rules) {
            return base.Channel.SetTargetRenamingRulesAsync(rules);
        }
        
        public Client[] GetClientsByZoneType(string typeName) {
            return base.Channel.GetClientsByZoneType(typeName);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsByZoneTypeAsync(string typeName) {
            return base.Channel.GetClientsByZoneTypeAsync(typeName);
        }
        
        public ClientListSerialized GetClientsByFqZone(string fqZone) {
            return base.Channel.GetClientsByFqZone(fqZone);
        }
        
        public System.Threading.Tasks.Task<ClientListSerialized> GetClientsByFqZoneAsync(string fqZone) {
            return base.Channel.GetClientsByFqZoneAsync(fqZone);
        }
        
        public Client GetClientById(int id) {
            return base.Channel.GetClientById(id);
        }
        
        public System.Threading.Tasks.Task<Client> GetClientByIdAsync(int id) {
            return base.Channel.GetClientByIdAsync(id);
        }
        
        public Client[] GetClientsByClientNames(string[] clientNames) {
            return base.Channel.GetClientsByClientNames(clientNames);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsByClientNamesAsync(string[] clientNames) {
            return base.Channel.GetClientsByClientNamesAsync(clientNames);
        }
        
        public Client[] GetClientsByClientIds(string[] clientIds) {
            return base.Channel.GetClientsByClientIds(clientIds);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsByClientIdsAsync(string[] clientIds) {
            return base.Channel.GetClientsByClientIdsAsync(clientIds);
        }
        
        public Client[] GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID) {
            return base.Channel.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsByNamePatternAndZoneAsync(string namePattern, int zoneID, int zoneTypeID) {
            return base.Channel.GetClientsByNamePatternAndZoneAsync(namePattern, zoneID, zoneTypeID);
        }
        
        public Client[] GetClientsByPriceListId(int priceListId) {
            return base.Channel.GetClientsByPriceListId(priceListId);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsByPriceListIdAsync(int priceListId) {
            return base.Channel.GetClientsByPriceListIdAsync(priceListId);
        }
        
        public Client[] GetClientsNotAssignedToPriceLists(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToPriceLists(clientNamePattern);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsNotAssignedToPriceListsAsync(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToPriceListsAsync(clientNamePattern);
        }
        
        public Client[] GetClientsNotAssignedToSLA(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToSLA(clientNamePattern);
        }
        
        public System.Threading.Tasks.Task<Client[]> GetClientsNotAssignedToSLAAsync(string clientNamePattern) {
            return base.Channel.GetClientsNotAssignedToSLAAsync(clientNamePattern);
        }
        
        public ClientZone[] GetZonesAssignedToClients(int[] clientIds) {
            return base.Channel.GetZonesAssignedToClients(clientIds);
        }
        
        public System.Threading.Tasks.Task<ClientZone[]> GetZonesAssignedToClientsAsync(int[] clientIds) {
            return base.Channel.GetZonesAssignedToClientsAsync(clientIds);
        }
        
        public System.Collections.Generic.Dictionary<string, AssignedItem[]> GetItemsAssignedToClients(int[] clientIds) {
            return base.Channel.GetItemsAssignedToClients(clientIds);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, AssignedItem[]>> GetItemsAssignedToClientsAsync(int[] clientIds) {
            return base.Channel.GetItemsAssignedToClientsAsync(clientIds);
        }
        
        public void SaveItemsAssignedToClients(int[] clientIds, System.Collections.Generic.Dictionary<string, AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, AssignedItem[]> unassignedItems) {
            base.Channel.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems);
        }
        
        public System.Threading.Tasks.Task SaveItemsAssignedToClientsAsync(int[] clientIds, System.Collections.Generic.Dictionary<string, AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, AssignedItem[]> unassignedItems) {
            return base.Channel.SaveItemsAssignedToClientsAsync(clientIds, assignedItems, unassignedItems);
        }
        
        public void SetClientIgnores(ClientIgnore[] ignores) {
            base.Channel.SetClientIgnores(ignores);
        }
        
        public System.Threading.Tasks.Task SetClientIgnoresAsync(ClientIgnore[] ignores) {
            return base.Channel.SetClientIgnoresAsync(ignores);
        }
        
        public ClientIgnore[] GetIgnoredClientRanges(int[] clientIds) {
            return base.Channel.GetIgnoredClientRanges(clientIds);
        }
        
        public System.Threading.Tasks.Task<ClientIgnore[]> GetIgnoredClientRangesAsync(int[] clientIds) {
            return base.Channel.GetIgnoredClientRangesAsync(clientIds);
        }
        
        public System.Guid AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds) {
            return base.Channel.AddAnnotation(annt, clientIds, backupIds);
        }
        
        public System.Threading.Tasks.Task<System.Guid> AddAnnotationAsync(Annotation annt, int[] clientIds, long[] backupIds) {
            return base.Channel.AddAnnotationAsync(annt, clientIds, backupIds);
        }
        
        public Annotation GetAnnotationById(int annId) {
            return base.Channel.GetAnnotationById(annId);
        }
        
        public System.Threading.Tasks.Task<Annotation> GetAnnotationByIdAsync(int annId) {
            return base.Channel.GetAnnotationByIdAsync(annId);
        }
        
        public void DeleteAnnotation(int annId) {
            base.Channel.DeleteAnnotation(annId);
        }
        
        public System.Threading.Tasks.Task DeleteAnnotationAsync(int annId) {
            return base.Channel.DeleteAnnotationAsync(annId);
        }
        
        public Annotation[] GetAnnotationsByClientIdAndDateRange(int[] clientIds, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId) {
            return base.Channel.GetAnnotationsByClientIdAndDateRange(clientIds, dateFrom, dateTo, timeZoneId);
        }
        
        public System.Threading.Tasks.Task<Annotation[]> GetAnnotationsByClientIdAndDateRangeAsync(int[] clientIds, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId) {
            return base.Channel.GetAnnotationsByClientIdAndDateRangeAsync(clientIds, dateFrom, dateTo, timeZoneId);
        }
        
        public PriceList[] GetAllPriceLists(string filter) {
            return base.Channel.GetAllPriceLists(filter);
        }
        
        public System.Threading.Tasks.Task<PriceList[]> GetAllPriceListsAsync(string filter) {
            return base.Channel.GetAllPriceListsAsync(filter);
        }
        
        public PriceList GetPriceListById(int priceListId) {
            return base.Channel.GetPriceListById(priceListId);
        }
        
        public System.Threading.Tasks.Task<PriceList> GetPriceListByIdAsync(int priceListId) {
            return base.Channel.GetPriceListByIdAsync(priceListId);
        }
        
        public Common.Enums.EDBResult SavePriceList(PriceList pl) {
            return base.Channel.SavePriceList(pl);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SavePriceListAsync(PriceList pl) {
            return base.Channel.SavePriceListAsync(pl);
        }
        
        public Common.Enums.EDBResult DeletePriceList(int priceListId) {
            return base.Channel.DeletePriceList(priceListId);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeletePriceListAsync(int priceListId) {
            return base.Channel.DeletePriceListAsync(priceListId);
        }
        
        public bool IsPriceListAssigned(int[] priceListIds) {
            return base.Channel.IsPriceListAssigned(priceListIds);
        }
        
        public System.Threading.Tasks.Task<bool> IsPriceListAssignedAsync(int[] priceListIds) {
            return base.Channel.IsPriceListAssignedAsync(priceListIds);
        }
        
        public string[] GetVersions() {
            return base.Channel.GetVersions();
        }
        
        public System.Threading.Tasks.Task<string[]> GetVersionsAsync() {
            return base.Channel.GetVersionsAsync();
        }
        
        public string GetDatabaseBuildLabelString() {
            return base.Channel.GetDatabaseBuildLabelString();
        }
        
        public System.Threading.Tasks.Task<string> GetDatabaseBuildLabelStringAsync() {
            return base.Channel.GetDatabaseBuildLabelStringAsync();
        }
        
        public License[] GetProductLicenses() {
            return base.Channel.GetProductLicenses();
        }
        
        public System.Threading.Tasks.Task<License[]> GetProductLicensesAsync() {
            return base.Channel.GetProductLicensesAsync();
        }
        
        public bool IsLicensed() {
            return base.Channel.IsLicensed();
        }
        
        public System.Threading.Tasks.Task<bool> IsLicensedAsync() {
            return base.Channel.IsLicensedAsync();
        }
        
        public bool IsSecurityModuleLicensed() {
            return base.Channel.IsSecurityModuleLicensed();
        }
        
        public System.Threading.Tasks.Task<bool> IsSecurityModuleLicensedAsync() {
            return base.Channel.IsSecurityModuleLicensedAsync();
        }
        
        public bool IsStorageModuleLicensed() {
            return base.Channel.IsStorageModuleLicensed();
        }
        
        public System.Threading.Tasks.Task<bool> IsStorageModuleLicensedAsync() {
            return base.Channel.IsStorageModuleLicensedAsync();
        }
        
        public bool IsLicensedWithNonProductKey() {
            return base.Channel.IsLicensedWithNonProductKey();
        }
        
        public System.Threading.Tasks.Task<bool> IsLicensedWithNonProductKeyAsync() {
            return base.Channel.IsLicensedWithNonProductKeyAsync();
        }
        
        public Common.Enums.EDBResult AddProductKey(string key) {
            return base.Channel.AddProductKey(key);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddProductKeyAsync(string key) {
            return base.Channel.AddProductKeyAsync(key);
        }
        
        public void DeleteProductKey(string key) {
            base.Channel.DeleteProductKey(key);
        }
        
        public System.Threading.Tasks.Task DeleteProductKeyAsync(string key) {
            return base.Channel.DeleteProductKeyAsync(key);
        }
        
        public void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections) {
            base.Channel.SaveSQLServerSettings(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }
        
        public System.Threading.Tasks.Task SaveSQLServerSettingsAsync(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections) {
            return base.Channel.SaveSQLServerSettingsAsync(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }
        
        public string GetSQLServerSettings() {
            return base.Channel.GetSQLServerSettings();
        }
        
        public System.Threading.Tasks.Task<string> GetSQLServerSettingsAsync() {
            return base.Channel.GetSQLServerSettingsAsync();
        }
        
        public string GetConfigParam(string name, bool isEncrypted) {
            return base.Channel.GetConfigParam(name, isEncrypted);
        }
        
        public System.Threading.Tasks.Task<string> GetConfigParamAsync(string name, bool isEncrypted) {
            return base.Channel.GetConfigParamAsync(name, isEncrypted);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetConfigParams(string[] paramNames, bool isEncrypted) {
            return base.Channel.GetConfigParams(paramNames, isEncrypted);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetConfigParamsAsync(string[] paramNames, bool isEncrypted) {
            return base.Channel.GetConfigParamsAsync(paramNames, isEncrypted);
        }
        
        public string[] QueryValue(string request, string parms) {
            return base.Channel.QueryValue(request, parms);
        }
        
        public System.Threading.Tasks.Task<string[]> QueryValueAsync(string request, string parms) {
            return base.Channel.QueryValueAsync(request, parms);
        }
        
        public string GetConfigParamForHost(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForHost(name, isEncrypted, hostnodeId);
        }
        
        public System.Threading.Tasks.Task<string> GetConfigParamForHostAsync(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForHostAsync(name, isEncrypted, hostnodeId);
        }
        
        public void UpdateConfigParam(string name, string value, bool isEncrypted) {
            base.Channel.UpdateConfigParam(name, value, isEncrypted);
        }
        
        public System.Threading.Tasks.Task UpdateConfigParamAsync(string name, string value, bool isEncrypted) {
            return base.Channel.UpdateConfigParamAsync(name, value, isEncrypted);
        }
        
        public void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId) {
            base.Channel.UpdateConfigParamForHost(name, value, isEncrypted, hostnodeId);
        }
        
        public System.Threading.Tasks.Task UpdateConfigParamForHostAsync(string name, string value, bool isEncrypted, int hostnodeId) {
            return base.Channel.UpdateConfigParamForHostAsync(name, value, isEncrypted, hostnodeId);
        }
        
        public int GetInUseLicenseCount() {
            return base.Channel.GetInUseLicenseCount();
        }
        
        public System.Threading.Tasks.Task<int> GetInUseLicenseCountAsync() {
            return base.Channel.GetInUseLicenseCountAsync();
        }
        
        public void UpdateCurrentLicenseUsageCount() {
            base.Channel.UpdateCurrentLicenseUsageCount();
        }
        
        public System.Threading.Tasks.Task UpdateCurrentLicenseUsageCountAsync() {
            return base.Channel.UpdateCurrentLicenseUsageCountAsync();
        }
        
        public void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody) {
            base.Channel.EmailLicenseAndUsageRollup(filetypes, addresses, includeCriteria, includeReportDescription, subject, messageBody);
        }
        
        public System.Threading.Tasks.Task EmailLicenseAndUsageRollupAsync(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody) {
            return base.Channel.EmailLicenseAndUsageRollupAsync(filetypes, addresses, includeCriteria, includeReportDescription, subject, messageBody);
        }
        
        public Common.Enums.ERunMetricsResult EmailLicenseAndUsageRollupNoAddress(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription) {
            return base.Channel.EmailLicenseAndUsageRollupNoAddress(requestId, filetypes, includeCriteria, includeReportDescription);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.ERunMetricsResult> EmailLicenseAndUsageRollupNoAddressAsync(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription) {
            return base.Channel.EmailLicenseAndUsageRollupNoAddressAsync(requestId, filetypes, includeCriteria, includeReportDescription);
        }
        
        public System.IO.Stream ExportLicenseAndUsageRollup(string filetypes) {
            return base.Channel.ExportLicenseAndUsageRollup(filetypes);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ExportLicenseAndUsageRollupAsync(string filetypes) {
            return base.Channel.ExportLicenseAndUsageRollupAsync(filetypes);
        }
        
        public CallbackInfo GetCallbackInfo(System.Guid guid) {
            return base.Channel.GetCallbackInfo(guid);
        }
        
        public System.Threading.Tasks.Task<CallbackInfo> GetCallbackInfoAsync(System.Guid guid) {
            return base.Channel.GetCallbackInfoAsync(guid);
        }
        
        public void CancelCallback(System.Guid operationGuid) {
            base.Channel.CancelCallback(operationGuid);
        }
        
        public System.Threading.Tasks.Task CancelCallbackAsync(System.Guid operationGuid) {
            return base.Channel.CancelCallbackAsync(operationGuid);
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, string> GetDisallowedReports(int userGroup) {
            return base.Channel.GetDisallowedReports(userGroup);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<System.Guid, string>> GetDisallowedReportsAsync(int userGroup) {
            return base.Channel.GetDisallowedReportsAsync(userGroup);
        }
        
        public void SetDisallowedReports(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports) {
            base.Channel.SetDisallowedReports(userGroup, disallowedReports);
        }
        
        public System.Threading.Tasks.Task SetDisallowedReportsAsync(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports) {
            return base.Channel.SetDisallowedReportsAsync(userGroup, disallowedReports);
        }
        
        public string SetEncryptionKey(string encryptionKey) {
            return base.Channel.SetEncryptionKey(encryptionKey);
        }
        
        public System.Threading.Tasks.Task<string> SetEncryptionKeyAsync(string encryptionKey) {
            return base.Channel.SetEncryptionKeyAsync(encryptionKey);
        }
        
        public string GetEncryptionKey(string defaultEncryptionKey) {
            return base.Channel.GetEncryptionKey(defaultEncryptionKey);
        }
        
        public System.Threading.Tasks.Task<string> GetEncryptionKeyAsync(string defaultEncryptionKey) {
            return base.Channel.GetEncryptionKeyAsync(defaultEncryptionKey);
        }
        
        public ResponseDefault SharepointApiBLLValidateLogin(LoginDTO dto) {
            return base.Channel.SharepointApiBLLValidateLogin(dto);
        }
        
        public System.Threading.Tasks.Task<ResponseDefault> SharepointApiBLLValidateLoginAsync(LoginDTO dto) {
            return base.Channel.SharepointApiBLLValidateLoginAsync(dto);
        }
        
        public SiteDTO[] SharepointApiBLLGetSites(LoginDTO dto) {
            return base.Channel.SharepointApiBLLGetSites(dto);
        }
        
        public System.Threading.Tasks.Task<SiteDTO[]> SharepointApiBLLGetSitesAsync(LoginDTO dto) {
            return base.Channel.SharepointApiBLLGetSitesAsync(dto);
        }
        
        public DriverDTO[] SharepointApiBLLGetDrivers(LoginDTO dto, string siteId) {
            return base.Channel.SharepointApiBLLGetDrivers(dto, siteId);
        }
        
        public System.Threading.Tasks.Task<DriverDTO[]> SharepointApiBLLGetDriversAsync(LoginDTO dto, string siteId) {
            return base.Channel.SharepointApiBLLGetDriversAsync(dto, siteId);
        }
        
        public ItemDTO[] SharepointApiBLLGetDriverFolders(LoginDTO dto, string driverId, string folderPath) {
            return base.Channel.SharepointApiBLLGetDriverFolders(dto, driverId, folderPath);
        }
        
        public System.Threading.Tasks.Task<ItemDTO[]> SharepointApiBLLGetDriverFoldersAsync(LoginDTO dto, string driverId, string folderPath) {
            return base.Channel.SharepointApiBLLGetDriverFoldersAsync(dto, driverId, folderPath);
        }
        
        public FolderLinkResponse SharepointApiBLLGetFolderLink(LoginDTO dto, string driverId, string folderPath) {
            return base.Channel.SharepointApiBLLGetFolderLink(dto, driverId, folderPath);
        }
        
        public System.Threading.Tasks.Task<FolderLinkResponse> SharepointApiBLLGetFolderLinkAsync(LoginDTO dto, string driverId, string folderPath) {
            return base.Channel.SharepointApiBLLGetFolderLinkAsync(dto, driverId, folderPath);
        }
        
        public void UpdateV54SavedReports(SavedReport[] savedReports) {
            base.Channel.UpdateV54SavedReports(savedReports);
        }
        
        public System.Threading.Tasks.Task UpdateV54SavedReportsAsync(SavedReport[] savedReports) {
            return base.Channel.UpdateV54SavedReportsAsync(savedReports);
        }
        
        public void UpdateSavedReports(SavedReportRaw[] savedReportsRaw) {
            base.Channel.UpdateSavedReports(savedReportsRaw);
        }
        
        public System.Threading.Tasks.Task UpdateSavedReportsAsync(SavedReportRaw[] savedReportsRaw) {
            return base.Channel.UpdateSavedReportsAsync(savedReportsRaw);
        }
        
        public CachedReport[] GetCachedReportInstances(int savedreport_id) {
            return base.Channel.GetCachedReportInstances(savedreport_id);
        }
        
        public System.Threading.Tasks.Task<CachedReport[]> GetCachedReportInstancesAsync(int savedreport_id) {
            return base.Channel.GetCachedReportInstancesAsync(savedreport_id);
        }
        
        public SavedReport GetSavedReportById(int savedreport_id) {
            return base.Channel.GetSavedReportById(savedreport_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetSavedReportByIdAsync(int savedreport_id) {
            return base.Channel.GetSavedReportByIdAsync(savedreport_id);
        }
        
        public SavedReport GetSavedReportByCommandObjectId(int commandobject_id) {
            return base.Channel.GetSavedReportByCommandObjectId(commandobject_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetSavedReportByCommandObjectIdAsync(int commandobject_id) {
            return base.Channel.GetSavedReportByCommandObjectIdAsync(commandobject_id);
        }
        
        public SavedReportRaw GetSavedReportRawById(int savedreport_id) {
            return base.Channel.GetSavedReportRawById(savedreport_id);
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw> GetSavedReportRawByIdAsync(int savedreport_id) {
            return base.Channel.GetSavedReportRawByIdAsync(savedreport_id);
        }
        
        public Common.Enums.EDBResult DeleteSavedReports(int[] savedreport_ids) {
            return base.Channel.DeleteSavedReports(savedreport_ids);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteSavedReportsAsync(int[] savedreport_ids) {
            return base.Channel.DeleteSavedReportsAsync(savedreport_ids);
        }
        
        public SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id) {
            return base.Channel.GetSavedReportByName(savedreport_name, derivedreport_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetSavedReportByNameAsync(string savedreport_name, int derivedreport_id) {
            return base.Channel.GetSavedReportByNameAsync(savedreport_name, derivedreport_id);
        }
        
        public SavedReport GetSavedReportByGuid(System.Guid savedreport_guid) {
            return base.Channel.GetSavedReportByGuid(savedreport_guid);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetSavedReportByGuidAsync(System.Guid savedreport_guid) {
            return base.Channel.GetSavedReportByGuidAsync(savedreport_guid);
        }
        
        public SavedReport GetDefaultSavedReportByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetDefaultSavedReportByTypeGUIDAsync(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultSavedReportByTypeGUIDAsync(reportderivedtype_guid);
        }
        
        public SavedReport GetDefaultTemplateByDerivedTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultTemplateByDerivedTypeGUID(reportderivedtype_guid);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetDefaultTemplateByDerivedTypeGUIDAsync(System.Guid reportderivedtype_guid) {
            return base.Channel.GetDefaultTemplateByDerivedTypeGUIDAsync(reportderivedtype_guid);
        }
        
        public SavedReport GetLastSavedReportByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetLastSavedReportByTypeGUID(reportderivedtype_guid);
        }
        
        public System.Threading.Tasks.Task<SavedReport> GetLastSavedReportByTypeGUIDAsync(System.Guid reportderivedtype_guid) {
            return base.Channel.GetLastSavedReportByTypeGUIDAsync(reportderivedtype_guid);
        }
        
        public SavedReportRaw[] GetSavedReportsByType(int reportderivedtype_id) {
            return base.Channel.GetSavedReportsByType(reportderivedtype_id);
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw[]> GetSavedReportsByTypeAsync(int reportderivedtype_id) {
            return base.Channel.GetSavedReportsByTypeAsync(reportderivedtype_id);
        }
        
        public SavedReportRaw[] GetSavedReportsByTypeGUID(System.Guid reportderivedtype_guid) {
            return base.Channel.GetSavedReportsByTypeGUID(reportderivedtype_guid);
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw[]> GetSavedReportsByTypeGUIDAsync(System.Guid reportderivedtype_guid) {
            return base.Channel.GetSavedReportsByTypeGUIDAsync(reportderivedtype_guid);
        }
        
        public System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult> SaveReport(SavedReport newReport, bool overwrite) {
            return base.Channel.SaveReport(newReport, overwrite);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult>> SaveReportAsync(SavedReport newReport, bool overwrite) {
            return base.Channel.SaveReportAsync(newReport, overwrite);
        }
        
        public Common.Enums.EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription) {
            return base.Channel.RenameSavedReport(savedReportId, newReportName, newDescription);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> RenameSavedReportAsync(int savedReportId, string newReportName, string newDescription) {
            return base.Channel.RenameSavedReportAsync(savedReportId, newReportName, newDescription);
        }
        
        public void SetGlobalReportAsDefault(int savedReportId) {
            base.Channel.SetGlobalReportAsDefault(savedReportId);
        }
        
        public System.Threading.Tasks.Task SetGlobalReportAsDefaultAsync(int savedReportId) {
            return base.Channel.SetGlobalReportAsDefaultAsync(savedReportId);
        }
        
        public void SetPrivateReportAsDefault(int savedReportId) {
            base.Channel.SetPrivateReportAsDefault(savedReportId);
        }
        
        public System.Threading.Tasks.Task SetPrivateReportAsDefaultAsync(int savedReportId) {
            return base.Channel.SetPrivateReportAsDefaultAsync(savedReportId);
        }
        
        public PruneSettings GetPruningSettings() {
            return base.Channel.GetPruningSettings();
        }
        
        public System.Threading.Tasks.Task<PruneSettings> GetPruningSettingsAsync() {
            return base.Channel.GetPruningSettingsAsync();
        }
        
        public AdminCustomSqlSettings GetAdminCustomSqlSettings() {
            return base.Channel.GetAdminCustomSqlSettings();
        }
        
        public System.Threading.Tasks.Task<AdminCustomSqlSettings> GetAdminCustomSqlSettingsAsync() {
            return base.Channel.GetAdminCustomSqlSettingsAsync();
        }
        
        public DataCollectorSettings[] GetDataCollectorZParams() {
            return base.Channel.GetDataCollectorZParams();
        }
        
        public System.Threading.Tasks.Task<DataCollectorSettings[]> GetDataCollectorZParamsAsync() {
            return base.Channel.GetDataCollectorZParamsAsync();
        }
        
        public SlaSettings GetSlaZParams() {
            return base.Channel.GetSlaZParams();
        }
        
        public System.Threading.Tasks.Task<SlaSettings> GetSlaZParamsAsync() {
            return base.Channel.GetSlaZParamsAsync();
        }
        
        public int GetDataCollectorUpdateMinutesBeforeTimeout() {
            return base.Channel.GetDataCollectorUpdateMinutesBeforeTimeout();
        }
        
        public System.Threading.Tasks.Task<int> GetDataCollectorUpdateMinutesBeforeTimeoutAsync() {
            return base.Channel.GetDataCollectorUpdateMinutesBeforeTimeoutAsync();
        }
        
        public int GetDataCollectorMaxChunkSize() {
            return base.Channel.GetDataCollectorMaxChunkSize();
        }
        
        public System.Threading.Tasks.Task<int> GetDataCollectorMaxChunkSizeAsync() {
            return base.Channel.GetDataCollectorMaxChunkSizeAsync();
        }
        
        public string GetAppServerLogPath() {
            return base.Channel.GetAppServerLogPath();
        }
        
        public System.Threading.Tasks.Task<string> GetAppServerLogPathAsync() {
            return base.Channel.GetAppServerLogPathAsync();
        }
        
        public string GetAppServerLogLevel() {
            return base.Channel.GetAppServerLogLevel();
        }
        
        public System.Threading.Tasks.Task<string> GetAppServerLogLevelAsync() {
            return base.Channel.GetAppServerLogLevelAsync();
        }
        
        public void SetDataCollectorZParams(DataCollectorSettings[] settings) {
            base.Channel.SetDataCollectorZParams(settings);
        }
        
        public System.Threading.Tasks.Task SetDataCollectorZParamsAsync(DataCollectorSettings[] settings) {
            return base.Channel.SetDataCollectorZParamsAsync(settings);
        }
        
        public void SetSlaZParams(SlaSettings settings) {
            base.Channel.SetSlaZParams(settings);
        }
        
        public System.Threading.Tasks.Task SetSlaZParamsAsync(SlaSettings settings) {
            return base.Channel.SetSlaZParamsAsync(settings);
        }
        
        public void SetDataCollectorUpdateMinutesBeforeTimeout(int minutesBeforeTimeout) {
            base.Channel.SetDataCollectorUpdateMinutesBeforeTimeout(minutesBeforeTimeout);
        }
        
        public System.Threading.Tasks.Task SetDataCollectorUpdateMinutesBeforeTimeoutAsync(int minutesBeforeTimeout) {
            return base.Channel.SetDataCollectorUpdateMinutesBeforeTimeoutAsync(minutesBeforeTimeout);
        }
        
        public void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt) {
            base.Channel.SetDataCollectorMaxChunkSizeHours(maxChunkValueInt);
        }
        
        public System.Threading.Tasks.Task SetDataCollectorMaxChunkSizeHoursAsync(int maxChunkValueInt) {
            return base.Channel.SetDataCollectorMaxChunkSizeHoursAsync(maxChunkValueInt);
        }
        
        public string SetAppServerLogPath(string newLogPath) {
            return base.Channel.SetAppServerLogPath(newLogPath);
        }
        
        public System.Threading.Tasks.Task<string> SetAppServerLogPathAsync(string newLogPath) {
            return base.Channel.SetAppServerLogPathAsync(newLogPath);
        }
        
        public string SetAppServerLogLevel(string newLogLevel) {
            return base.Channel.SetAppServerLogLevel(newLogLevel);
        }
        
        public System.Threading.Tasks.Task<string> SetAppServerLogLevelAsync(string newLogLevel) {
            return base.Channel.SetAppServerLogLevelAsync(newLogLevel);
        }
        
        public void SetPruningSettings(PruneSettings rps) {
            base.Channel.SetPruningSettings(rps);
        }
        
        public System.Threading.Tasks.Task SetPruningSettingsAsync(PruneSettings rps) {
            return base.Channel.SetPruningSettingsAsync(rps);
        }
        
        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName) {
            base.Channel.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
        }
        
        public System.Threading.Tasks.Task AddSavedReportCacheEntryAsync(int savedreport_id, string cacheFileName) {
            return base.Channel.AddSavedReportCacheEntryAsync(savedreport_id, cacheFileName);
        }
        
        public SharedReportRaw[] GetSharedReports() {
            return base.Channel.GetSharedReports();
        }
        
        public System.Threading.Tasks.Task<SharedReportRaw[]> GetSharedReportsAsync() {
            return base.Channel.GetSharedReportsAsync();
        }
        
        public System.Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboard(viewName, messageBody, fileTypes, includeReportURL, addresses);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailDashboardAsync(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboardAsync(viewName, messageBody, fileTypes, includeReportURL, addresses);
        }
        
        public System.Guid MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboardInfo(dashboardInfo, fileTypes, includeReportURL, addresses);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailDashboardInfoAsync(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses) {
            return base.Channel.MailDashboardInfoAsync(dashboardInfo, fileTypes, includeReportURL, addresses);
        }
        
        public System.Guid MailDashboardInfoDetailed(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees) {
            return base.Channel.MailDashboardInfoDetailed(dashboardInfo, subject, messageBody, fileTypes, includeReportURL, addressees);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailDashboardInfoDetailedAsync(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees) {
            return base.Channel.MailDashboardInfoDetailedAsync(dashboardInfo, subject, messageBody, fileTypes, includeReportURL, addressees);
        }
        
        public DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName) {
            return base.Channel.GetDashboardEmailingSchedule(viewName);
        }
        
        public System.Threading.Tasks.Task<DashboardEmailingSchedule> GetDashboardEmailingScheduleAsync(string viewName) {
            return base.Channel.GetDashboardEmailingScheduleAsync(viewName);
        }
        
        public void SetDashboardEmailingSchedule(DashboardEmailingSchedule reportEmailingSchedule) {
            base.Channel.SetDashboardEmailingSchedule(reportEmailingSchedule);
        }
        
        public System.Threading.Tasks.Task SetDashboardEmailingScheduleAsync(DashboardEmailingSchedule reportEmailingSchedule) {
            return base.Channel.SetDashboardEmailingScheduleAsync(reportEmailingSchedule);
        }
        
        public void MailReport(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            base.Channel.MailReport(reportGUID, criteria, fileTypes, includeCriteria, includeReportDescription, savedReportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Threading.Tasks.Task MailReportAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailReportAsync(reportGUID, criteria, fileTypes, includeCriteria, includeReportDescription, savedReportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
        }
        
        public void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret) {
            base.Channel.MailTestEmailMessage(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, requireSSL, startTLS, sendAnon, toAddress, authType, tenantId, clientId, clientSecret);
        }
        
        public System.Threading.Tasks.Task MailTestEmailMessageAsync(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret) {
            return base.Channel.MailTestEmailMessageAsync(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, requireSSL, startTLS, sendAnon, toAddress, authType, tenantId, clientId, clientSecret);
        }
        
        public System.Guid MailReportDetailed(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailReportDetailed(reportGUID, criteria, reportName, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailReportDetailedAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailReportDetailedAsync(reportGUID, criteria, reportName, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Guid MailReportDetailedWithDetails(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, System.Guid reportDetailGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses) {
            return base.Channel.MailReportDetailedWithDetails(reportGUID, criteria, reportName, reportDetailGuid, criteriaDetail, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addresses);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailReportDetailedWithDetailsAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, System.Guid reportDetailGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses) {
            return base.Channel.MailReportDetailedWithDetailsAsync(reportGUID, criteria, reportName, reportDetailGuid, criteriaDetail, subject, messageBody, fileTypes, includeCriteria, includeReportDescription, reportDescription, includeReportURL, zipFilesWhenSizeOver, addresses);
        }
        
        public System.Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportUrl, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailSavedReport(savedReportId, mailedReportName, fileTypes, includeReportUrl, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailSavedReportAsync(int savedReportId, string mailedReportName, string fileTypes, bool includeReportUrl, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailSavedReportAsync(savedReportId, mailedReportName, fileTypes, includeReportUrl, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportUrl, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailSavedReportWithSubject(savedReportId, mailedReportName, subject, messageBody, fileTypes, includeReportUrl, zipFilesWhenSizeOver, addressees);
        }
        
        public System.Threading.Tasks.Task<System.Guid> MailSavedReportWithSubjectAsync(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportUrl, EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            return base.Channel.MailSavedReportWithSubjectAsync(savedReportId, mailedReportName, subject, messageBody, fileTypes, includeReportUrl, zipFilesWhenSizeOver, addressees);
        }
        
        public string MailScheduledObject(int commandObjectId, int requestId) {
            return base.Channel.MailScheduledObject(commandObjectId, requestId);
        }
        
        public System.Threading.Tasks.Task<string> MailScheduledObjectAsync(int commandObjectId, int requestId) {
            return base.Channel.MailScheduledObjectAsync(commandObjectId, requestId);
        }
        
        public string EncryptPassword(string password) {
            return base.Channel.EncryptPassword(password);
        }
        
        public System.Threading.Tasks.Task<string> EncryptPasswordAsync(string password) {
            return base.Channel.EncryptPasswordAsync(password);
        }
        
        public Common.Enums.EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule) {
            return base.Channel.SetEmailingSchedule(emailingSchedule);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SetEmailingScheduleAsync(EmailingSchedule emailingSchedule) {
            return base.Channel.SetEmailingScheduleAsync(emailingSchedule);
        }
        
        public EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId) {
            return base.Channel.GetEmailingSchedule(emailedObjectCommandObjectId);
        }
        
        public System.Threading.Tasks.Task<EmailingSchedule> GetEmailingScheduleAsync(int emailedObjectCommandObjectId) {
            return base.Channel.GetEmailingScheduleAsync(emailedObjectCommandObjectId);
        }
        
        public EmailingSchedule[] GetDashboardEmailingScheduleList(int commandObjectId) {
            return base.Channel.GetDashboardEmailingScheduleList(commandObjectId);
        }
        
        public System.Threading.Tasks.Task<EmailingSchedule[]> GetDashboardEmailingScheduleListAsync(int commandObjectId) {
            return base.Channel.GetDashboardEmailingScheduleListAsync(commandObjectId);
        }
        
        public EmailingSchedule[] GetEmailingScheduleDetails(int commandObjectId) {
            return base.Channel.GetEmailingScheduleDetails(commandObjectId);
        }
        
        public System.Threading.Tasks.Task<EmailingSchedule[]> GetEmailingScheduleDetailsAsync(int commandObjectId) {
            return base.Channel.GetEmailingScheduleDetailsAsync(commandObjectId);
        }
        
        public EmailingSchedule[] GetEmailingScheduleList(int reportDerivedTypeId) {
            return base.Channel.GetEmailingScheduleList(reportDerivedTypeId);
        }
        
        public System.Threading.Tasks.Task<EmailingSchedule[]> GetEmailingScheduleListAsync(int reportDerivedTypeId) {
            return base.Channel.GetEmailingScheduleListAsync(reportDerivedTypeId);
        }
        
        public void DeleteEmailingSchedule(int commandObjectId) {
            base.Channel.DeleteEmailingSchedule(commandObjectId);
        }
        
        public System.Threading.Tasks.Task DeleteEmailingScheduleAsync(int commandObjectId) {
            return base.Channel.DeleteEmailingScheduleAsync(commandObjectId);
        }
        
        public void RunScheduledReport(int commandObjectId) {
            base.Channel.RunScheduledReport(commandObjectId);
        }
        
        public System.Threading.Tasks.Task RunScheduledReportAsync(int commandObjectId) {
            return base.Channel.RunScheduledReportAsync(commandObjectId);
        }
        
        public void UpdateDefaultUNCPathForSchedule(string uncPath) {
            base.Channel.UpdateDefaultUNCPathForSchedule(uncPath);
        }
        
        public System.Threading.Tasks.Task UpdateDefaultUNCPathForScheduleAsync(string uncPath) {
            return base.Channel.UpdateDefaultUNCPathForScheduleAsync(uncPath);
        }
        
        public string ExportScheduleObject(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObject(scheduleCommandObjectId, requestId);
        }
        
        public System.Threading.Tasks.Task<string> ExportScheduleObjectAsync(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObjectAsync(scheduleCommandObjectId, requestId);
        }
        
        public string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObjectAltaVex(scheduleCommandObjectId, requestId);
        }
        
        public System.Threading.Tasks.Task<string> ExportScheduleObjectAltaVexAsync(int scheduleCommandObjectId, System.Nullable<int> requestId) {
            return base.Channel.ExportScheduleObjectAltaVexAsync(scheduleCommandObjectId, requestId);
        }
        
        public EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled) {
            return base.Channel.GetConfigurationProvider(exportEnabled, exportProviderEnabled);
        }
        
        public System.Threading.Tasks.Task<EnumExportProviderConfiguration> GetConfigurationProviderAsync(bool exportEnabled, bool exportProviderEnabled) {
            return base.Channel.GetConfigurationProviderAsync(exportEnabled, exportProviderEnabled);
        }
        
        public string ExportSavedReportAltaVex(int savedReportId, int sharedReportId, Common.Enums.EAltaVexExportType exportType, System.Nullable<int> requestId) {
            return base.Channel.ExportSavedReportAltaVex(savedReportId, sharedReportId, exportType, requestId);
        }
        
        public System.Threading.Tasks.Task<string> ExportSavedReportAltaVexAsync(int savedReportId, int sharedReportId, Common.Enums.EAltaVexExportType exportType, System.Nullable<int> requestId) {
            return base.Channel.ExportSavedReportAltaVexAsync(savedReportId, sharedReportId, exportType, requestId);
        }
        
        public string ExportSavedReportDetailsAltaVex(int savedReportId, int sharedReportId, int detailPage, string detailData, Common.Enums.EAltaVexExportType exportType, System.Nullable<int> requestId) {
            return base.Channel.ExportSavedReportDetailsAltaVex(savedReportId, sharedReportId, detailPage, detailData, exportType, requestId);
        }
        
        public System.Threading.Tasks.Task<string> ExportSavedReportDetailsAltaVexAsync(int savedReportId, int sharedReportId, int detailPage, string detailData, Common.Enums.EAltaVexExportType exportType, System.Nullable<int> requestId) {
            return base.Channel.ExportSavedReportDetailsAltaVexAsync(savedReportId, sharedReportId, detailPage, detailData, exportType, requestId);
        }
        
        public AdditionalInfoExportReport GetAdditionalInfoExportReport(SavedReport sr, bool loadReportData) {
            return base.Channel.GetAdditionalInfoExportReport(sr, loadReportData);
        }
        
        public System.Threading.Tasks.Task<AdditionalInfoExportReport> GetAdditionalInfoExportReportAsync(SavedReport sr, bool loadReportData) {
            return base.Channel.GetAdditionalInfoExportReportAsync(sr, loadReportData);
        }
        
        public string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportSingleReport(savedReportId, savedReportName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public System.Threading.Tasks.Task<string> UNCExportSingleReportAsync(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportSingleReportAsync(savedReportId, savedReportName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportDashboard(dashboardViewName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public System.Threading.Tasks.Task<string> UNCExportDashboardAsync(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            return base.Channel.UNCExportDashboardAsync(dashboardViewName, fileTypes, uncpath, saveOption, requestId);
        }
        
        public string TestExport(string uncpath, string domain, string username, string password) {
            return base.Channel.TestExport(uncpath, domain, username, password);
        }
        
        public System.Threading.Tasks.Task<string> TestExportAsync(string uncpath, string domain, string username, string password) {
            return base.Channel.TestExportAsync(uncpath, domain, username, password);
        }
        
        public bool IsUncPathLoginConfigured() {
            return base.Channel.IsUncPathLoginConfigured();
        }
        
        public System.Threading.Tasks.Task<bool> IsUncPathLoginConfiguredAsync() {
            return base.Channel.IsUncPathLoginConfiguredAsync();
        }
        
        public Dashboard GetDashboardByName(string name) {
            return base.Channel.GetDashboardByName(name);
        }
        
        public System.Threading.Tasks.Task<Dashboard> GetDashboardByNameAsync(string name) {
            return base.Channel.GetDashboardByNameAsync(name);
        }
        
        public CustomReportTypeRaw[] GetCustomReportTypesList() {
            return base.Channel.GetCustomReportTypesList();
        }
        
        public System.Threading.Tasks.Task<CustomReportTypeRaw[]> GetCustomReportTypesListAsync() {
            return base.Channel.GetCustomReportTypesListAsync();
        }
        
        public CustomReportType GetCustomReportTypeById(int customreporttype_id) {
            return base.Channel.GetCustomReportTypeById(customreporttype_id);
        }
        
        public System.Threading.Tasks.Task<CustomReportType> GetCustomReportTypeByIdAsync(int customreporttype_id) {
            return base.Channel.GetCustomReportTypeByIdAsync(customreporttype_id);
        }
        
        public Common.Enums.EDBResult DeleteCustomReportTypes(int[] customreporttype_ids) {
            return base.Channel.DeleteCustomReportTypes(customreporttype_ids);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteCustomReportTypesAsync(int[] customreporttype_ids) {
            return base.Channel.DeleteCustomReportTypesAsync(customreporttype_ids);
        }
        
        public System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult> SaveCustomReportType(CustomReportType newReport, bool overwrite) {
            return base.Channel.SaveCustomReportType(newReport, overwrite);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult>> SaveCustomReportTypeAsync(CustomReportType newReport, bool overwrite) {
            return base.Channel.SaveCustomReportTypeAsync(newReport, overwrite);
        }
        
        public int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, System.Nullable<int> accessSettings) {
            return base.Channel.ReAssignSaveReportsOwner(saveReportIds, webUserId, accessSettings);
        }
        
        public System.Threading.Tasks.Task<int> ReAssignSaveReportsOwnerAsync(int[] saveReportIds, int webUserId, System.Nullable<int> accessSettings) {
            return base.Channel.ReAssignSaveReportsOwnerAsync(saveReportIds, webUserId, accessSettings);
        }
        
        public UserEntity[] GetUserList() {
            return base.Channel.GetUserList();
        }
        
        public System.Threading.Tasks.Task<UserEntity[]> GetUserListAsync() {
            return base.Channel.GetUserListAsync();
        }
        
        public string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, Common.ColumnInfo[] columnList, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria) {
            return base.Channel.PopulateDynamicColumns(sharedMetadataXml, viewState, groupBy, columnList, reportCriteria);
        }
        
        public System.Threading.Tasks.Task<string> PopulateDynamicColumnsAsync(string sharedMetadataXml, string viewState, string groupBy, Common.ColumnInfo[] columnList, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria) {
            return base.Channel.PopulateDynamicColumnsAsync(sharedMetadataXml, viewState, groupBy, columnList, reportCriteria);
        }
        
        public LookupItem[] GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> scopingCriteria) {
            return base.Channel.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria);
        }
        
        public System.Threading.Tasks.Task<LookupItem[]> GetCriteriaLookupItemsAsync(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> scopingCriteria) {
            return base.Channel.GetCriteriaLookupItemsAsync(criteriaName, qualifier, filter, scopingCriteria);
        }
        
        public string[] GetCriteriaQualifiers(string qualifierProcName) {
            return base.Channel.GetCriteriaQualifiers(qualifierProcName);
        }
        
        public System.Threading.Tasks.Task<string[]> GetCriteriaQualifiersAsync(string qualifierProcName) {
            return base.Channel.GetCriteriaQualifiersAsync(qualifierProcName);
        }
        
        public ZoneType[] GetZoneTypes() {
            return base.Channel.GetZoneTypes();
        }
        
        public System.Threading.Tasks.Task<ZoneType[]> GetZoneTypesAsync() {
            return base.Channel.GetZoneTypesAsync();
        }
        
        public ZoneType GetZoneTypeById(int id) {
            return base.Channel.GetZoneTypeById(id);
        }
        
        public System.Threading.Tasks.Task<ZoneType> GetZoneTypeByIdAsync(int id) {
            return base.Channel.GetZoneTypeByIdAsync(id);
        }
        
        public ZoneType GetZoneTypeByName(string name) {
            return base.Channel.GetZoneTypeByName(name);
        }
        
        public System.Threading.Tasks.Task<ZoneType> GetZoneTypeByNameAsync(string name) {
            return base.Channel.GetZoneTypeByNameAsync(name);
        }
        
        public Zone GetZoneById(int id) {
            return base.Channel.GetZoneById(id);
        }
        
        public System.Threading.Tasks.Task<Zone> GetZoneByIdAsync(int id) {
            return base.Channel.GetZoneByIdAsync(id);
        }
        
        public Zone GetZoneByName(string fqName) {
            return base.Channel.GetZoneByName(fqName);
        }
        
        public System.Threading.Tasks.Task<Zone> GetZoneByNameAsync(string fqName) {
            return base.Channel.GetZoneByNameAsync(fqName);
        }
        
        public Zone[] GetZonesByRuleId(int id) {
            return base.Channel.GetZonesByRuleId(id);
        }
        
        public System.Threading.Tasks.Task<Zone[]> GetZonesByRuleIdAsync(int id) {
            return base.Channel.GetZonesByRuleIdAsync(id);
        }
        
        public Zone[] GetZonesByZoneType(int typeId, bool immediateChildrenOnly) {
            return base.Channel.GetZonesByZoneType(typeId, immediateChildrenOnly);
        }
        
        public System.Threading.Tasks.Task<Zone[]> GetZonesByZoneTypeAsync(int typeId, bool immediateChildrenOnly) {
            return base.Channel.GetZonesByZoneTypeAsync(typeId, immediateChildrenOnly);
        }
        
        public System.Collections.Generic.Dictionary<string, int> GetClientCountZonesByZoneType(int typeId) {
            return base.Channel.GetClientCountZonesByZoneType(typeId);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, int>> GetClientCountZonesByZoneTypeAsync(int typeId) {
            return base.Channel.GetClientCountZonesByZoneTypeAsync(typeId);
        }
        
        public void AddZoneType(ZoneType type) {
            base.Channel.AddZoneType(type);
        }
        
        public System.Threading.Tasks.Task AddZoneTypeAsync(ZoneType type) {
            return base.Channel.AddZoneTypeAsync(type);
        }
        
        public void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo) {
            base.Channel.CopyZonesBetweenUsers(UserSidFrom, UserSidTo);
        }
        
        public System.Threading.Tasks.Task CopyZonesBetweenUsersAsync(string UserSidFrom, string UserSidTo) {
            return base.Channel.CopyZonesBetweenUsersAsync(UserSidFrom, UserSidTo);
        }
        
        public void RemoveUsers(string currentUserSid, string action, string groupName, string[] sids) {
            base.Channel.RemoveUsers(currentUserSid, action, groupName, sids);
        }
        
        public System.Threading.Tasks.Task RemoveUsersAsync(string currentUserSid, string action, string groupName, string[] sids) {
            return base.Channel.RemoveUsersAsync(currentUserSid, action, groupName, sids);
        }
        
        public UserInfo[] FindUsers(string filter, string userName, string password) {
            return base.Channel.FindUsers(filter, userName, password);
        }
        
        public System.Threading.Tasks.Task<UserInfo[]> FindUsersAsync(string filter, string userName, string password) {
            return base.Channel.FindUsersAsync(filter, userName, password);
        }
        
        public Common.Enums.ERole GetMostPrivilegedRoleForCurrentUser() {
            return base.Channel.GetMostPrivilegedRoleForCurrentUser();
        }
        
        public System.Threading.Tasks.Task<Common.Enums.ERole> GetMostPrivilegedRoleForCurrentUserAsync() {
            return base.Channel.GetMostPrivilegedRoleForCurrentUserAsync();
        }
        
        public bool GetDarkModeFlagForCurrentUser() {
            return base.Channel.GetDarkModeFlagForCurrentUser();
        }
        
        public System.Threading.Tasks.Task<bool> GetDarkModeFlagForCurrentUserAsync() {
            return base.Channel.GetDarkModeFlagForCurrentUserAsync();
        }
        
        public void UpdateDarkModeFlagForCurrentUser(bool darkMode) {
            base.Channel.UpdateDarkModeFlagForCurrentUser(darkMode);
        }
        
        public System.Threading.Tasks.Task UpdateDarkModeFlagForCurrentUserAsync(bool darkMode) {
            return base.Channel.UpdateDarkModeFlagForCurrentUserAsync(darkMode);
        }
        
        public UserInfo[] GetUsersBySIDS(string[] sids) {
            return base.Channel.GetUsersBySIDS(sids);
        }
        
        public System.Threading.Tasks.Task<UserInfo[]> GetUsersBySIDSAsync(string[] sids) {
            return base.Channel.GetUsersBySIDSAsync(sids);
        }
        
        public UserInfo GetUserBySidNoCache(string sid) {
            return base.Channel.GetUserBySidNoCache(sid);
        }
        
        public System.Threading.Tasks.Task<UserInfo> GetUserBySidNoCacheAsync(string sid) {
            return base.Channel.GetUserBySidNoCacheAsync(sid);
        }
        
        public void UpdateUserZoneAssignment(string sid, int[] zonesIds, Common.Enums.EUserZoneAssignmentType assignmentType, bool removeExistingAssignments) {
            base.Channel.UpdateUserZoneAssignment(sid, zonesIds, assignmentType, removeExistingAssignments);
        }
        
        public System.Threading.Tasks.Task UpdateUserZoneAssignmentAsync(string sid, int[] zonesIds, Common.Enums.EUserZoneAssignmentType assignmentType, bool removeExistingAssignments) {
            return base.Channel.UpdateUserZoneAssignmentAsync(sid, zonesIds, assignmentType, removeExistingAssignments);
        }
        
        public string GetUserEmailFromActiveDirectory(string username, string sid) {
            return base.Channel.GetUserEmailFromActiveDirectory(username, sid);
        }
        
        public System.Threading.Tasks.Task<string> GetUserEmailFromActiveDirectoryAsync(string username, string sid) {
            return base.Channel.GetUserEmailFromActiveDirectoryAsync(username, sid);
        }
        
        public CommandType GetCommandTypeByName(string name) {
            return base.Channel.GetCommandTypeByName(name);
        }
        
        public System.Threading.Tasks.Task<CommandType> GetCommandTypeByNameAsync(string name) {
            return base.Channel.GetCommandTypeByNameAsync(name);
        }
        
        public Activity[] GetActivitiesByRequestId(int requestId) {
            return base.Channel.GetActivitiesByRequestId(requestId);
        }
        
        public System.Threading.Tasks.Task<Activity[]> GetActivitiesByRequestIdAsync(int requestId) {
            return base.Channel.GetActivitiesByRequestIdAsync(requestId);
        }
        
        public Request[] GetRequestsByServerIdAndCommandType(int serverId, string commandType) {
            return base.Channel.GetRequestsByServerIdAndCommandType(serverId, commandType);
        }
        
        public System.Threading.Tasks.Task<Request[]> GetRequestsByServerIdAndCommandTypeAsync(int serverId, string commandType) {
            return base.Channel.GetRequestsByServerIdAndCommandTypeAsync(serverId, commandType);
        }
        
        public Request GetRequestById(int requestId) {
            return base.Channel.GetRequestById(requestId);
        }
        
        public System.Threading.Tasks.Task<Request> GetRequestByIdAsync(int requestId) {
            return base.Channel.GetRequestByIdAsync(requestId);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetFieldsWithDisplayNames(string typename) {
            return base.Channel.GetFieldsWithDisplayNames(typename);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetFieldsWithDisplayNamesAsync(string typename) {
            return base.Channel.GetFieldsWithDisplayNamesAsync(typename);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetUserErrorCategories() {
            return base.Channel.GetUserErrorCategories();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, string>> GetUserErrorCategoriesAsync() {
            return base.Channel.GetUserErrorCategoriesAsync();
        }
        
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]> GetUserErrorMappings() {
            return base.Channel.GetUserErrorMappings();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]>> GetUserErrorMappingsAsync() {
            return base.Channel.GetUserErrorMappingsAsync();
        }
        
        public void UpdateUserErrorCategory(int categoryId, string categoryName) {
            base.Channel.UpdateUserErrorCategory(categoryId, categoryName);
        }
        
        public System.Threading.Tasks.Task UpdateUserErrorCategoryAsync(int categoryId, string categoryName) {
            return base.Channel.UpdateUserErrorCategoryAsync(categoryId, categoryName);
        }
        
        public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode) {
            base.Channel.DeleteUserErrorMapping(categoryId, productId, errorCode);
        }
        
        public System.Threading.Tasks.Task DeleteUserErrorMappingAsync(int categoryId, int productId, string errorCode) {
            return base.Channel.DeleteUserErrorMappingAsync(categoryId, productId, errorCode);
        }
        
        public void UpdateUserErrorMapping(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode) {
            base.Channel.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode);
        }
        
        public System.Threading.Tasks.Task UpdateUserErrorMappingAsync(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode) {
            return base.Channel.UpdateUserErrorMappingAsync(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetAllActiveImages() {
            return base.Channel.GetAllActiveImages();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetAllActiveImagesAsync() {
            return base.Channel.GetAllActiveImagesAsync();
        }
        
        public string GetImage(string name, bool factoryDefault) {
            return base.Channel.GetImage(name, factoryDefault);
        }
        
        public System.Threading.Tasks.Task<string> GetImageAsync(string name, bool factoryDefault) {
            return base.Channel.GetImageAsync(name, factoryDefault);
        }
        
        public void SetImage(string name, string base64File) {
            base.Channel.SetImage(name, base64File);
        }
        
        public System.Threading.Tasks.Task SetImageAsync(string name, string base64File) {
            return base.Channel.SetImageAsync(name, base64File);
        }
        
        public string[] GetTicketTemplateFiles() {
            return base.Channel.GetTicketTemplateFiles();
        }
        
        public System.Threading.Tasks.Task<string[]> GetTicketTemplateFilesAsync() {
            return base.Channel.GetTicketTemplateFilesAsync();
        }
        
        public string LoadTemplateFileText(string fileName) {
            return base.Channel.LoadTemplateFileText(fileName);
        }
        
        public System.Threading.Tasks.Task<string> LoadTemplateFileTextAsync(string fileName) {
            return base.Channel.LoadTemplateFileTextAsync(fileName);
        }
        
        public System.Collections.Generic.KeyValuePair<string, string>[] GetTextKeysAndDefaults(string fileText) {
            return base.Channel.GetTextKeysAndDefaults(fileText);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<string, string>[]> GetTextKeysAndDefaultsAsync(string fileText) {
            return base.Channel.GetTextKeysAndDefaultsAsync(fileText);
        }
        
        public string GetTemplateFileName(AlertConfig config) {
            return base.Channel.GetTemplateFileName(config);
        }
        
        public System.Threading.Tasks.Task<string> GetTemplateFileNameAsync(AlertConfig config) {
            return base.Channel.GetTemplateFileNameAsync(config);
        }
        
        public AlertConfig SetTemplateFileName(AlertConfig config, string fileName) {
            return base.Channel.SetTemplateFileName(config, fileName);
        }
        
        public System.Threading.Tasks.Task<AlertConfig> SetTemplateFileNameAsync(AlertConfig config, string fileName) {
            return base.Channel.SetTemplateFileNameAsync(config, fileName);
        }
        
        public System.Collections.Generic.KeyValuePair<string, string>[] GetTemplateUserStrings(AlertConfig config) {
            return base.Channel.GetTemplateUserStrings(config);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<string, string>[]> GetTemplateUserStringsAsync(AlertConfig config) {
            return base.Channel.GetTemplateUserStringsAsync(config);
        }
        
        public AlertConfig SetTemplateUserStrings(AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings) {
            return base.Channel.SetTemplateUserStrings(config, userStrings);
        }
        
        public System.Threading.Tasks.Task<AlertConfig> SetTemplateUserStringsAsync(AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings) {
            return base.Channel.SetTemplateUserStringsAsync(config, userStrings);
        }
        
        public AlertConfigType[] GetAlertConfigTypes() {
            return base.Channel.GetAlertConfigTypes();
        }
        
        public System.Threading.Tasks.Task<AlertConfigType[]> GetAlertConfigTypesAsync() {
            return base.Channel.GetAlertConfigTypesAsync();
        }
        
        public int AddAlertConfig(AlertConfig config) {
            return base.Channel.AddAlertConfig(config);
        }
        
        public System.Threading.Tasks.Task<int> AddAlertConfigAsync(AlertConfig config) {
            return base.Channel.AddAlertConfigAsync(config);
        }
        
        public AlertConfig UpdateAlertConfig(AlertConfig config) {
            return base.Channel.UpdateAlertConfig(config);
        }
        
        public System.Threading.Tasks.Task<AlertConfig> UpdateAlertConfigAsync(AlertConfig config) {
            return base.Channel.UpdateAlertConfigAsync(config);
        }
        
        public AlertOutcomeType[] GetAlertOutcomeTypes() {
            return base.Channel.GetAlertOutcomeTypes();
        }
        
        public System.Threading.Tasks.Task<AlertOutcomeType[]> GetAlertOutcomeTypesAsync() {
            return base.Channel.GetAlertOutcomeTypesAsync();
        }
        
        public AlertConfig GetAlertConfigById(int alertconfig_id) {
            return base.Channel.GetAlertConfigById(alertconfig_id);
        }
        
        public System.Threading.Tasks.Task<AlertConfig> GetAlertConfigByIdAsync(int alertconfig_id) {
            return base.Channel.GetAlertConfigByIdAsync(alertconfig_id);
        }
        
        public AlertConfig[] GetAlertDataForAllAlerts() {
            return base.Channel.GetAlertDataForAllAlerts();
        }
        
        public System.Threading.Tasks.Task<AlertConfig[]> GetAlertDataForAllAlertsAsync() {
            return base.Channel.GetAlertDataForAllAlertsAsync();
        }
        
        public int DeleteAlertConfigById(int alertconfig_id) {
            return base.Channel.DeleteAlertConfigById(alertconfig_id);
        }
        
        public System.Threading.Tasks.Task<int> DeleteAlertConfigByIdAsync(int alertconfig_id) {
            return base.Channel.DeleteAlertConfigByIdAsync(alertconfig_id);
        }
        
        public Alert[] GetFiredAlertsByConfigId(int alertconfig_id) {
            return base.Channel.GetFiredAlertsByConfigId(alertconfig_id);
        }
        
        public System.Threading.Tasks.Task<Alert[]> GetFiredAlertsByConfigIdAsync(int alertconfig_id) {
            return base.Channel.GetFiredAlertsByConfigIdAsync(alertconfig_id);
        }
        
        public Alert[] GetFiredAlerts() {
            return base.Channel.GetFiredAlerts();
        }
        
        public System.Threading.Tasks.Task<Alert[]> GetFiredAlertsAsync() {
            return base.Channel.GetFiredAlertsAsync();
        }
        
        public Alert AddAlert(Alert alert) {
            return base.Channel.AddAlert(alert);
        }
        
        public System.Threading.Tasks.Task<Alert> AddAlertAsync(Alert alert) {
            return base.Channel.AddAlertAsync(alert);
        }
        
        public void LaunchAlertCalculation(int requestId, string commandtype) {
            base.Channel.LaunchAlertCalculation(requestId, commandtype);
        }
        
        public System.Threading.Tasks.Task LaunchAlertCalculationAsync(int requestId, string commandtype) {
            return base.Channel.LaunchAlertCalculationAsync(requestId, commandtype);
        }
        
        public void SetCustomViewForReporting(string customView) {
            base.Channel.SetCustomViewForReporting(customView);
        }
        
        public System.Threading.Tasks.Task SetCustomViewForReportingAsync(string customView) {
            return base.Channel.SetCustomViewForReportingAsync(customView);
        }
        
        public DashboardCustomization[] GetDashboardCustomizationList(string sid, string rolename) {
            return base.Channel.GetDashboardCustomizationList(sid, rolename);
        }
        
        public System.Threading.Tasks.Task<DashboardCustomization[]> GetDashboardCustomizationListAsync(string sid, string rolename) {
            return base.Channel.GetDashboardCustomizationListAsync(sid, rolename);
        }
        
        public DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition(string sid, string rolename) {
            return base.Channel.GetAllDashboardsCustomizationWithDefaultDefinition(sid, rolename);
        }
        
        public System.Threading.Tasks.Task<DashboardListResponse> GetAllDashboardsCustomizationWithDefaultDefinitionAsync(string sid, string rolename) {
            return base.Channel.GetAllDashboardsCustomizationWithDefaultDefinitionAsync(sid, rolename);
        }
        
        public DashboardDTO GetDashboardCustomizationDTO(string sid, string role, int id) {
            return base.Channel.GetDashboardCustomizationDTO(sid, role, id);
        }
        
        public System.Threading.Tasks.Task<DashboardDTO> GetDashboardCustomizationDTOAsync(string sid, string role, int id) {
            return base.Channel.GetDashboardCustomizationDTOAsync(sid, role, id);
        }
        
        public DashboardCustomizationDefault[] GetDashboardCustomizationDefault() {
            return base.Channel.GetDashboardCustomizationDefault();
        }
        
        public System.Threading.Tasks.Task<DashboardCustomizationDefault[]> GetDashboardCustomizationDefaultAsync() {
            return base.Channel.GetDashboardCustomizationDefaultAsync();
        }
        
        public ResponseDefault RemoveDashboardCustomization(int id) {
            return base.Channel.RemoveDashboardCustomization(id);
        }
        
        public System.Threading.Tasks.Task<ResponseDefault> RemoveDashboardCustomizationAsync(int id) {
            return base.Channel.RemoveDashboardCustomizationAsync(id);
        }
        
        public SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO) {
            return base.Channel.SetDashboardCustomization(dashboardDTO);
        }
        
        public System.Threading.Tasks.Task<SetDashboardCustomizationResponse> SetDashboardCustomizationAsync(DashboardDTO dashboardDTO) {
            return base.Channel.SetDashboardCustomizationAsync(dashboardDTO);
        }
        
        public ReportTypeDTO[] GetDashboardCustomizationsReportTypesWithSavedReportsRelated(string sid, string rolename, int idDashboard) {
            return base.Channel.GetDashboardCustomizationsReportTypesWithSavedReportsRelated(sid, rolename, idDashboard);
        }
        
        public System.Threading.Tasks.Task<ReportTypeDTO[]> GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(string sid, string rolename, int idDashboard) {
            return base.Channel.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(sid, rolename, idDashboard);
        }
        
        public bool IsReportTabularType(System.Guid reportGuid) {
            return base.Channel.IsReportTabularType(reportGuid);
        }
        
        public System.Threading.Tasks.Task<bool> IsReportTabularTypeAsync(System.Guid reportGuid) {
            return base.Channel.IsReportTabularTypeAsync(reportGuid);
        }
        
        public Report[] GetReportListByReportTypeId(int reportTypeId) {
            return base.Channel.GetReportListByReportTypeId(reportTypeId);
        }
        
        public System.Threading.Tasks.Task<Report[]> GetReportListByReportTypeIdAsync(int reportTypeId) {
            return base.Channel.GetReportListByReportTypeIdAsync(reportTypeId);
        }
        
        public Report[] GetReportListByDashboardName(string name) {
            return base.Channel.GetReportListByDashboardName(name);
        }
        
        public System.Threading.Tasks.Task<Report[]> GetReportListByDashboardNameAsync(string name) {
            return base.Channel.GetReportListByDashboardNameAsync(name);
        }
        
        public Report[] GetReportDerivedTypes() {
            return base.Channel.GetReportDerivedTypes();
        }
        
        public System.Threading.Tasks.Task<Report[]> GetReportDerivedTypesAsync() {
            return base.Channel.GetReportDerivedTypesAsync();
        }
        
        public Report GetReportByGUID(System.Guid reportGUID) {
            return base.Channel.GetReportByGUID(reportGUID);
        }
        
        public System.Threading.Tasks.Task<Report> GetReportByGUIDAsync(System.Guid reportGUID) {
            return base.Channel.GetReportByGUIDAsync(reportGUID);
        }
        
        public Report GetReportById(int reportId) {
            return base.Channel.GetReportById(reportId);
        }
        
        public System.Threading.Tasks.Task<Report> GetReportByIdAsync(int reportId) {
            return base.Channel.GetReportByIdAsync(reportId);
        }
        
        public ReportBaseType[] GetAllReportBaseTypes() {
            return base.Channel.GetAllReportBaseTypes();
        }
        
        public System.Threading.Tasks.Task<ReportBaseType[]> GetAllReportBaseTypesAsync() {
            return base.Channel.GetAllReportBaseTypesAsync();
        }
        
        public ReportBaseType GetReportBaseTypeById(int reportBaseTypeId) {
            return base.Channel.GetReportBaseTypeById(reportBaseTypeId);
        }
        
        public System.Threading.Tasks.Task<ReportBaseType> GetReportBaseTypeByIdAsync(int reportBaseTypeId) {
            return base.Channel.GetReportBaseTypeByIdAsync(reportBaseTypeId);
        }
        
        public ReportBaseType GetReportBaseTypeByGUID(System.Guid reportGUID) {
            return base.Channel.GetReportBaseTypeByGUID(reportGUID);
        }
        
        public System.Threading.Tasks.Task<ReportBaseType> GetReportBaseTypeByGUIDAsync(System.Guid reportGUID) {
            return base.Channel.GetReportBaseTypeByGUIDAsync(reportGUID);
        }
        
        public System.Collections.Generic.Dictionary<int, string> GetErrorSets() {
            return base.Channel.GetErrorSets();
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, string>> GetErrorSetsAsync() {
            return base.Channel.GetErrorSetsAsync();
        }
        
        public ReportData GetReportData(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportData(reportGUID, criteria);
        }
        
        public System.Threading.Tasks.Task<ReportData> GetReportDataAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportDataAsync(reportGUID, criteria);
        }
        
        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportCriteriaDates(reportGUID, criteria);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetReportCriteriaDatesAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportCriteriaDatesAsync(reportGUID, criteria);
        }
        
        public System.Data.DataSet TransformBarDataSet(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.TransformBarDataSet(unprocessedData, reportGUID, criteria);
        }
        
        public System.Threading.Tasks.Task<System.Data.DataSet> TransformBarDataSetAsync(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.TransformBarDataSetAsync(unprocessedData, reportGUID, criteria);
        }
        
        public ReportGroups GetReportGroups(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportGroups(reportGUID, criteria);
        }
        
        public System.Threading.Tasks.Task<ReportGroups> GetReportGroupsAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.GetReportGroupsAsync(reportGUID, criteria);
        }
        
        public int[] GetReportAnnotations(System.Guid cacheGuid) {
            return base.Channel.GetReportAnnotations(cacheGuid);
        }
        
        public System.Threading.Tasks.Task<int[]> GetReportAnnotationsAsync(System.Guid cacheGuid) {
            return base.Channel.GetReportAnnotationsAsync(cacheGuid);
        }
        
        public string[] GetReportSlaImpacts(System.Guid cacheGuid) {
            return base.Channel.GetReportSlaImpacts(cacheGuid);
        }
        
        public System.Threading.Tasks.Task<string[]> GetReportSlaImpactsAsync(System.Guid cacheGuid) {
            return base.Channel.GetReportSlaImpactsAsync(cacheGuid);
        }
        
        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> ProcessCriteria(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.ProcessCriteria(reportGuid, criteria);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> ProcessCriteriaAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria) {
            return base.Channel.ProcessCriteriaAsync(reportGuid, criteria);
        }
        
        public string GetDashboardCustomizationReportData(SavedReport savedReport) {
            return base.Channel.GetDashboardCustomizationReportData(savedReport);
        }
        
        public System.Threading.Tasks.Task<string> GetDashboardCustomizationReportDataAsync(SavedReport savedReport) {
            return base.Channel.GetDashboardCustomizationReportDataAsync(savedReport);
        }
        
        public ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request) {
            return base.Channel.ScheduleDashboard(request);
        }
        
        public System.Threading.Tasks.Task<ResponseDefault> ScheduleDashboardAsync(DashboardScheduleRequestDTO request) {
            return base.Channel.ScheduleDashboardAsync(request);
        }
        
        public bool IsGoogleChromeInstalledOnTheServer() {
            return base.Channel.IsGoogleChromeInstalledOnTheServer();
        }
        
        public System.Threading.Tasks.Task<bool> IsGoogleChromeInstalledOnTheServerAsync() {
            return base.Channel.IsGoogleChromeInstalledOnTheServerAsync();
        }
        
        public DashboardScheduleRequestDTO GetScheduleInformation(int idDashboard, string sid) {
            return base.Channel.GetScheduleInformation(idDashboard, sid);
        }
        
        public System.Threading.Tasks.Task<DashboardScheduleRequestDTO> GetScheduleInformationAsync(int idDashboard, string sid) {
            return base.Channel.GetScheduleInformationAsync(idDashboard, sid);
        }
        
        public void RemoveDashboardToSchedule(int idDashboard, string sid) {
            base.Channel.RemoveDashboardToSchedule(idDashboard, sid);
        }
        
        public System.Threading.Tasks.Task RemoveDashboardToScheduleAsync(int idDashboard, string sid) {
            return base.Channel.RemoveDashboardToScheduleAsync(idDashboard, sid);
        }
        
        public string GetHighChartsData(SavedReport savedReport) {
            return base.Channel.GetHighChartsData(savedReport);
        }
        
        public System.Threading.Tasks.Task<string> GetHighChartsDataAsync(SavedReport savedReport) {
            return base.Channel.GetHighChartsDataAsync(savedReport);
        }
        
        public void AddSavedReportToFavorites(int savedReportId) {
            base.Channel.AddSavedReportToFavorites(savedReportId);
        }
        
        public System.Threading.Tasks.Task AddSavedReportToFavoritesAsync(int savedReportId) {
            return base.Channel.AddSavedReportToFavoritesAsync(savedReportId);
        }
        
        public void RemoveSavedReportFromFavorites(int savedReportId) {
            base.Channel.RemoveSavedReportFromFavorites(savedReportId);
        }
        
        public System.Threading.Tasks.Task RemoveSavedReportFromFavoritesAsync(int savedReportId) {
            return base.Channel.RemoveSavedReportFromFavoritesAsync(savedReportId);
        }
        
        public bool IsSavedReportFavorite(int savedReportId) {
            return base.Channel.IsSavedReportFavorite(savedReportId);
        }
        
        public System.Threading.Tasks.Task<bool> IsSavedReportFavoriteAsync(int savedReportId) {
            return base.Channel.IsSavedReportFavoriteAsync(savedReportId);
        }
        
        public FavoriteSavedReportDto[] GetAllFavoritesSavedReports() {
            return base.Channel.GetAllFavoritesSavedReports();
        }
        
        public System.Threading.Tasks.Task<FavoriteSavedReportDto[]> GetAllFavoritesSavedReportsAsync() {
            return base.Channel.GetAllFavoritesSavedReportsAsync();
        }
        
        public SavedReportRaw[] GetAllCustomTabularSavedReports() {
            return base.Channel.GetAllCustomTabularSavedReports();
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw[]> GetAllCustomTabularSavedReportsAsync() {
            return base.Channel.GetAllCustomTabularSavedReportsAsync();
        }
        
        public SavedReportRaw[] GetAllSavedReports() {
            return base.Channel.GetAllSavedReports();
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw[]> GetAllSavedReportsAsync() {
            return base.Channel.GetAllSavedReportsAsync();
        }
        
        public SavedReportRaw[] GetAllPublicSavedReports() {
            return base.Channel.GetAllPublicSavedReports();
        }
        
        public System.Threading.Tasks.Task<SavedReportRaw[]> GetAllPublicSavedReportsAsync() {
            return base.Channel.GetAllPublicSavedReportsAsync();
        }
        
        public SavedReport[] GetAllV54SavedReports() {
            return base.Channel.GetAllV54SavedReports();
        }
        
        public System.Threading.Tasks.Task<SavedReport[]> GetAllV54SavedReportsAsync() {
            return base.Channel.GetAllV54SavedReportsAsync();
        }
        
        public SavedReport[] GetAllSavedReportsForZUser(int user_id) {
            return base.Channel.GetAllSavedReportsForZUser(user_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport[]> GetAllSavedReportsForZUserAsync(int user_id) {
            return base.Channel.GetAllSavedReportsForZUserAsync(user_id);
        }
        
        public ReportSet[] GetAllReportSetsForZUser(int user_id) {
            return base.Channel.GetAllReportSetsForZUser(user_id);
        }
        
        public System.Threading.Tasks.Task<ReportSet[]> GetAllReportSetsForZUserAsync(int user_id) {
            return base.Channel.GetAllReportSetsForZUserAsync(user_id);
        }
        
        public ReportSet GetReportSetById(int reportset_id) {
            return base.Channel.GetReportSetById(reportset_id);
        }
        
        public System.Threading.Tasks.Task<ReportSet> GetReportSetByIdAsync(int reportset_id) {
            return base.Channel.GetReportSetByIdAsync(reportset_id);
        }
        
        public SavedReport[] GetAllSavedReportsByReportSetId(int reportset_id) {
            return base.Channel.GetAllSavedReportsByReportSetId(reportset_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport[]> GetAllSavedReportsByReportSetIdAsync(int reportset_id) {
            return base.Channel.GetAllSavedReportsByReportSetIdAsync(reportset_id);
        }
        
        public SavedReport[] GetAllV54SavedReportsByReportSetId(int reportset_id) {
            return base.Channel.GetAllV54SavedReportsByReportSetId(reportset_id);
        }
        
        public System.Threading.Tasks.Task<SavedReport[]> GetAllV54SavedReportsByReportSetIdAsync(int reportset_id) {
            return base.Channel.GetAllV54SavedReportsByReportSetIdAsync(reportset_id);
        }
        
        public Common.Enums.EDBResult RunServerUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunServerUpdate(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> RunServerUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunServerUpdateAsync(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
        }
        
        public int RunUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunUpdate(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
        }
        
        public System.Threading.Tasks.Task<int> RunUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunUpdateAsync(nServerUID, commandType, fromDate, toDate, timeoutInSeconds);
        }
        
        public System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunMultipleServerUpdates(commandType, serverIds, fromDate, toDate, timeoutInSeconds);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult>> RunMultipleServerUpdatesAsync(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            return base.Channel.RunMultipleServerUpdatesAsync(commandType, serverIds, fromDate, toDate, timeoutInSeconds);
        }
        
        public System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult> CollectLogCapture(string commandType, int[] serverIds) {
            return base.Channel.CollectLogCapture(commandType, serverIds);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult>> CollectLogCaptureAsync(string commandType, int[] serverIds) {
            return base.Channel.CollectLogCaptureAsync(commandType, serverIds);
        }
        
        public string GetXMLServerPropertiesByServerId(int serverId) {
            return base.Channel.GetXMLServerPropertiesByServerId(serverId);
        }
        
        public System.Threading.Tasks.Task<string> GetXMLServerPropertiesByServerIdAsync(int serverId) {
            return base.Channel.GetXMLServerPropertiesByServerIdAsync(serverId);
        }
        
        public Common.Enums.EDBResult DeleteServers(int[] serverIds) {
            return base.Channel.DeleteServers(serverIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteServersAsync(int[] serverIds) {
            return base.Channel.DeleteServersAsync(serverIds);
        }
        
        public int[] TestServerConnection(int[] serverIds) {
            return base.Channel.TestServerConnection(serverIds);
        }
        
        public System.Threading.Tasks.Task<int[]> TestServerConnectionAsync(int[] serverIds) {
            return base.Channel.TestServerConnectionAsync(serverIds);
        }
        
        public string[] GetDuplicateServerNamesFromDB(int productId, string[] serverNames) {
            return base.Channel.GetDuplicateServerNamesFromDB(productId, serverNames);
        }
        
        public System.Threading.Tasks.Task<string[]> GetDuplicateServerNamesFromDBAsync(int productId, string[] serverNames) {
            return base.Channel.GetDuplicateServerNamesFromDBAsync(productId, serverNames);
        }
        
        public Server[] AddServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, Server[] servers) {
            return base.Channel.AddServers(serverPropTable, servers);
        }
        
        public System.Threading.Tasks.Task<Server[]> AddServersAsync(System.Collections.Generic.Dictionary<object, object> serverPropTable, Server[] servers) {
            return base.Channel.AddServersAsync(serverPropTable, servers);
        }
        
        public string[] BulkAddServers(string csvContent) {
            return base.Channel.BulkAddServers(csvContent);
        }
        
        public System.Threading.Tasks.Task<string[]> BulkAddServersAsync(string csvContent) {
            return base.Channel.BulkAddServersAsync(csvContent);
        }
        
        public string[] BulkAddServersCsvFile(string csvContent, bool preview) {
            return base.Channel.BulkAddServersCsvFile(csvContent, preview);
        }
        
        public System.Threading.Tasks.Task<string[]> BulkAddServersCsvFileAsync(string csvContent, bool preview) {
            return base.Channel.BulkAddServersCsvFileAsync(csvContent, preview);
        }
        
        public string[] BatchAddRDCS(string csvContent) {
            return base.Channel.BatchAddRDCS(csvContent);
        }
        
        public System.Threading.Tasks.Task<string[]> BatchAddRDCSAsync(string csvContent) {
            return base.Channel.BatchAddRDCSAsync(csvContent);
        }
        
        public string BuildCSVTemplateForBulkAddServers(string backupProductName, System.Nullable<int> dusId) {
            return base.Channel.BuildCSVTemplateForBulkAddServers(backupProductName, dusId);
        }
        
        public System.Threading.Tasks.Task<string> BuildCSVTemplateForBulkAddServersAsync(string backupProductName, System.Nullable<int> dusId) {
            return base.Channel.BuildCSVTemplateForBulkAddServersAsync(backupProductName, dusId);
        }
        
        public Common.Enums.EDBResult EditServers(System.Collections.Generic.Dictionary<object, object> serverPropTable, int[] servers) {
            return base.Channel.EditServers(serverPropTable, servers);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> EditServersAsync(System.Collections.Generic.Dictionary<object, object> serverPropTable, int[] servers) {
            return base.Channel.EditServersAsync(serverPropTable, servers);
        }
        
        public System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>> CheckServerConnectionStatus(int[] requestIds) {
            return base.Channel.CheckServerConnectionStatus(requestIds);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>>> CheckServerConnectionStatusAsync(int[] requestIds) {
            return base.Channel.CheckServerConnectionStatusAsync(requestIds);
        }
        
        public Server GetServerById(int serverId) {
            return base.Channel.GetServerById(serverId);
        }
        
        public System.Threading.Tasks.Task<Server> GetServerByIdAsync(int serverId) {
            return base.Channel.GetServerByIdAsync(serverId);
        }
        
        public Server[] GetServersByIds(int[] serverIds) {
            return base.Channel.GetServersByIds(serverIds);
        }
        
        public System.Threading.Tasks.Task<Server[]> GetServersByIdsAsync(int[] serverIds) {
            return base.Channel.GetServersByIdsAsync(serverIds);
        }
        
        public System.Collections.Generic.Dictionary<object, object> GetServerPropertiesByServerIds(int[] list) {
            return base.Channel.GetServerPropertiesByServerIds(list);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<object, object>> GetServerPropertiesByServerIdsAsync(int[] list) {
            return base.Channel.GetServerPropertiesByServerIdsAsync(list);
        }
        
        public BackupServerZoningAssignment[] GetBackupServerZoneAssignments(int[] serverIds) {
            return base.Channel.GetBackupServerZoneAssignments(serverIds);
        }
        
        public System.Threading.Tasks.Task<BackupServerZoningAssignment[]> GetBackupServerZoneAssignmentsAsync(int[] serverIds) {
            return base.Channel.GetBackupServerZoneAssignmentsAsync(serverIds);
        }
        
        public Common.Enums.EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment) {
            return base.Channel.SetBackupServerZoneAssignments(zoningAssignment);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SetBackupServerZoneAssignmentsAsync(BackupServerZoningAssignment[] zoningAssignment) {
            return base.Channel.SetBackupServerZoneAssignmentsAsync(zoningAssignment);
        }
        
        public void DecommissionServer(int[] serverIds) {
            base.Channel.DecommissionServer(serverIds);
        }
        
        public System.Threading.Tasks.Task DecommissionServerAsync(int[] serverIds) {
            return base.Channel.DecommissionServerAsync(serverIds);
        }
        
        public ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesList() {
            return base.Channel.GetServerWithScheduleGroupPropertiesList();
        }
        
        public System.Threading.Tasks.Task<ServerWithScheduleGroupProperties[]> GetServerWithScheduleGroupPropertiesListAsync() {
            return base.Channel.GetServerWithScheduleGroupPropertiesListAsync();
        }
        
        public string[] GetUpdateTypesSupportedByServer(int serverId) {
            return base.Channel.GetUpdateTypesSupportedByServer(serverId);
        }
        
        public System.Threading.Tasks.Task<string[]> GetUpdateTypesSupportedByServerAsync(int serverId) {
            return base.Channel.GetUpdateTypesSupportedByServerAsync(serverId);
        }
        
        public Server[] GetServerList() {
            return base.Channel.GetServerList();
        }
        
        public System.Threading.Tasks.Task<Server[]> GetServerListAsync() {
            return base.Channel.GetServerListAsync();
        }
        
        public Common.Enums.EDBResult SetEffectiveDDDate(serverPolicyPair[] serverPolicyPairs, System.DateTime date) {
            return base.Channel.SetEffectiveDDDate(serverPolicyPairs, date);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> SetEffectiveDDDateAsync(serverPolicyPair[] serverPolicyPairs, System.DateTime date) {
            return base.Channel.SetEffectiveDDDateAsync(serverPolicyPairs, date);
        }
        
        public string GetReportCriteriaHTMLString(int criteriaId) {
            return base.Channel.GetReportCriteriaHTMLString(criteriaId);
        }
        
        public System.Threading.Tasks.Task<string> GetReportCriteriaHTMLStringAsync(int criteriaId) {
            return base.Channel.GetReportCriteriaHTMLStringAsync(criteriaId);
        }
        
        public void SetReportDataCriteriaSavedReport(int savedreportId, System.Guid reportGuid, System.Guid operationGuid) {
            base.Channel.SetReportDataCriteriaSavedReport(savedreportId, reportGuid, operationGuid);
        }
        
        public System.Threading.Tasks.Task SetReportDataCriteriaSavedReportAsync(int savedreportId, System.Guid reportGuid, System.Guid operationGuid) {
            return base.Channel.SetReportDataCriteriaSavedReportAsync(savedreportId, reportGuid, operationGuid);
        }
        
        public ServerView[] GetServerViewList() {
            return base.Channel.GetServerViewList();
        }
        
        public System.Threading.Tasks.Task<ServerView[]> GetServerViewListAsync() {
            return base.Channel.GetServerViewListAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddServerGroupResponse RunAIServices.ServiceReference1.Server1.AddServerGroup(AddServerGroupRequest request) {
            return base.Channel.AddServerGroup(request);
        }
        
        public Common.Enums.EDBResult AddServerGroup(ref ServerGroup type) {
            AddServerGroupRequest inValue = new AddServerGroupRequest();
            inValue.type = type;
            AddServerGroupResponse retVal = ((RunAIServices.ServiceReference1.Server1)(this)).AddServerGroup(inValue);
            type = retVal.type;
            return retVal.AddServerGroupResult;
        }
        
        public System.Threading.Tasks.Task<AddServerGroupResponse> AddServerGroupAsync(AddServerGroupRequest request) {
            return base.Channel.AddServerGroupAsync(request);
        }
        
        public void UpdateServerGroup(ServerGroup servergroup) {
            base.Channel.UpdateServerGroup(servergroup);
        }
        
        public System.Threading.Tasks.Task UpdateServerGroupAsync(ServerGroup servergroup) {
            return base.Channel.UpdateServerGroupAsync(servergroup);
        }
        
        public void DeleteServerGroups(int[] groupIds) {
            base.Channel.DeleteServerGroups(groupIds);
        }
        
        public System.Threading.Tasks.Task DeleteServerGroupsAsync(int[] groupIds) {
            return base.Channel.DeleteServerGroupsAsync(groupIds);
        }
        
        public ServerGroup[] GetServerGroupsByIds(int[] groupIds) {
            return base.Channel.GetServerGroupsByIds(groupIds);
        }
        
        public System.Threading.Tasks.Task<ServerGroup[]> GetServerGroupsByIdsAsync(int[] groupIds) {
            return base.Channel.GetServerGroupsByIdsAsync(groupIds);
        }
        
        public ServerGroup[] GetServerGroupList() {
            return base.Channel.GetServerGroupList();
        }
        
        public System.Threading.Tasks.Task<ServerGroup[]> GetServerGroupListAsync() {
            return base.Channel.GetServerGroupListAsync();
        }
        
        public ClientView[] GetClientViewList(int serverId) {
            return base.Channel.GetClientViewList(serverId);
        }
        
        public System.Threading.Tasks.Task<ClientView[]> GetClientViewListAsync(int serverId) {
            return base.Channel.GetClientViewListAsync(serverId);
        }
        
        public DashboardSettings DashboardSettingsRead() {
            return base.Channel.DashboardSettingsRead();
        }
        
        public System.Threading.Tasks.Task<DashboardSettings> DashboardSettingsReadAsync() {
            return base.Channel.DashboardSettingsReadAsync();
        }
        
        public void DashboardSettingsUpdate(DashboardSettings settings) {
            base.Channel.DashboardSettingsUpdate(settings);
        }
        
        public System.Threading.Tasks.Task DashboardSettingsUpdateAsync(DashboardSettings settings) {
            return base.Channel.DashboardSettingsUpdateAsync(settings);
        }
        
        public ExportUNCPathSettings ExportUNCPathSettingsRead() {
            return base.Channel.ExportUNCPathSettingsRead();
        }
        
        public System.Threading.Tasks.Task<ExportUNCPathSettings> ExportUNCPathSettingsReadAsync() {
            return base.Channel.ExportUNCPathSettingsReadAsync();
        }
        
        public void ExportUNCPathSettingsUpdate(ExportUNCPathSettings settings) {
            base.Channel.ExportUNCPathSettingsUpdate(settings);
        }
        
        public System.Threading.Tasks.Task ExportUNCPathSettingsUpdateAsync(ExportUNCPathSettings settings) {
            return base.Channel.ExportUNCPathSettingsUpdateAsync(settings);
        }
        
        public ExportProviderPathSettings ExportProviderPathSettingsRead() {
            return base.Channel.ExportProviderPathSettingsRead();
        }
        
        public System.Threading.Tasks.Task<ExportProviderPathSettings> ExportProviderPathSettingsReadAsync() {
            return base.Channel.ExportProviderPathSettingsReadAsync();
        }
        
        public void ExportProviderPathSettingsUpdate(ExportProviderPathSettings settings) {
            base.Channel.ExportProviderPathSettingsUpdate(settings);
        }
        
        public System.Threading.Tasks.Task ExportProviderPathSettingsUpdateAsync(ExportProviderPathSettings settings) {
            return base.Channel.ExportProviderPathSettingsUpdateAsync(settings);
        }
        
        public ResponseDefault ExportProviderPathSettingsTest(ExportProviderPathSettings settings) {
            return base.Channel.ExportProviderPathSettingsTest(settings);
        }
        
        public System.Threading.Tasks.Task<ResponseDefault> ExportProviderPathSettingsTestAsync(ExportProviderPathSettings settings) {
            return base.Channel.ExportProviderPathSettingsTestAsync(settings);
        }
        
        public DatabaseOperation[] GetDatabaseOperationList(string commandType, Common.Enums.EStatusCode statusCode, Common.Enums.ESchedulingStatus isScheduled) {
            return base.Channel.GetDatabaseOperationList(commandType, statusCode, isScheduled);
        }
        
        public System.Threading.Tasks.Task<DatabaseOperation[]> GetDatabaseOperationListAsync(string commandType, Common.Enums.EStatusCode statusCode, Common.Enums.ESchedulingStatus isScheduled) {
            return base.Channel.GetDatabaseOperationListAsync(commandType, statusCode, isScheduled);
        }
        
        public void CancelRequest(int[] requestIds) {
            base.Channel.CancelRequest(requestIds);
        }
        
        public System.Threading.Tasks.Task CancelRequestAsync(int[] requestIds) {
            return base.Channel.CancelRequestAsync(requestIds);
        }
        
        public BackupProduct[] GetBackupProductList() {
            return base.Channel.GetBackupProductList();
        }
        
        public System.Threading.Tasks.Task<BackupProduct[]> GetBackupProductListAsync() {
            return base.Channel.GetBackupProductListAsync();
        }
        
        public BackupProduct GetBackupProductById(int productId) {
            return base.Channel.GetBackupProductById(productId);
        }
        
        public System.Threading.Tasks.Task<BackupProduct> GetBackupProductByIdAsync(int productId) {
            return base.Channel.GetBackupProductByIdAsync(productId);
        }
        
        public BackupProduct GetBackupProductByServerId(int serverId) {
            return base.Channel.GetBackupProductByServerId(serverId);
        }
        
        public System.Threading.Tasks.Task<BackupProduct> GetBackupProductByServerIdAsync(int serverId) {
            return base.Channel.GetBackupProductByServerIdAsync(serverId);
        }
        
        public string[] GetServerUpdateTypesByProductId(int productId) {
            return base.Channel.GetServerUpdateTypesByProductId(productId);
        }
        
        public System.Threading.Tasks.Task<string[]> GetServerUpdateTypesByProductIdAsync(int productId) {
            return base.Channel.GetServerUpdateTypesByProductIdAsync(productId);
        }
        
        public BackupProduct[] GetBackupProductsByServerIds(int[] list) {
            return base.Channel.GetBackupProductsByServerIds(list);
        }
        
        public System.Threading.Tasks.Task<BackupProduct[]> GetBackupProductsByServerIdsAsync(int[] list) {
            return base.Channel.GetBackupProductsByServerIdsAsync(list);
        }
        
        public string GetXMLPropertiesDefinitionByProductId(int productId) {
            return base.Channel.GetXMLPropertiesDefinitionByProductId(productId);
        }
        
        public System.Threading.Tasks.Task<string> GetXMLPropertiesDefinitionByProductIdAsync(int productId) {
            return base.Channel.GetXMLPropertiesDefinitionByProductIdAsync(productId);
        }
        
        public string[] GetAllPossibleTypesOfUpdate() {
            return base.Channel.GetAllPossibleTypesOfUpdate();
        }
        
        public System.Threading.Tasks.Task<string[]> GetAllPossibleTypesOfUpdateAsync() {
            return base.Channel.GetAllPossibleTypesOfUpdateAsync();
        }
        
        public DUS[] GetDUSList() {
            return base.Channel.GetDUSList();
        }
        
        public System.Threading.Tasks.Task<DUS[]> GetDUSListAsync() {
            return base.Channel.GetDUSListAsync();
        }
        
        public DUS[] GetDUSListForProducts(int[] productIds) {
            return base.Channel.GetDUSListForProducts(productIds);
        }
        
        public System.Threading.Tasks.Task<DUS[]> GetDUSListForProductsAsync(int[] productIds) {
            return base.Channel.GetDUSListForProductsAsync(productIds);
        }
        
        public DUS GetDUSByServerId(int serverId) {
            return base.Channel.GetDUSByServerId(serverId);
        }
        
        public System.Threading.Tasks.Task<DUS> GetDUSByServerIdAsync(int serverId) {
            return base.Channel.GetDUSByServerIdAsync(serverId);
        }
        
        public Common.Enums.EDBResult AddDUSRDC(DUS dusRDC) {
            return base.Channel.AddDUSRDC(dusRDC);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AddDUSRDCAsync(DUS dusRDC) {
            return base.Channel.AddDUSRDCAsync(dusRDC);
        }
        
        public Common.Enums.EDBResult UpdateDUSRDC(DUS dusRDC) {
            return base.Channel.UpdateDUSRDC(dusRDC);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> UpdateDUSRDCAsync(DUS dusRDC) {
            return base.Channel.UpdateDUSRDCAsync(dusRDC);
        }
        
        public DUS GetDUSByHostId(int hostId) {
            return base.Channel.GetDUSByHostId(hostId);
        }
        
        public System.Threading.Tasks.Task<DUS> GetDUSByHostIdAsync(int hostId) {
            return base.Channel.GetDUSByHostIdAsync(hostId);
        }
        
        public Common.Enums.EDBResult ToggleDUSRDC(bool enable, int[] hostIds) {
            return base.Channel.ToggleDUSRDC(enable, hostIds);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> ToggleDUSRDCAsync(bool enable, int[] hostIds) {
            return base.Channel.ToggleDUSRDCAsync(enable, hostIds);
        }
        
        public Common.Enums.EDBResult PushNotificationPackage(int hostNodeId, int packageId, System.DateTime startDatetime) {
            return base.Channel.PushNotificationPackage(hostNodeId, packageId, startDatetime);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> PushNotificationPackageAsync(int hostNodeId, int packageId, System.DateTime startDatetime) {
            return base.Channel.PushNotificationPackageAsync(hostNodeId, packageId, startDatetime);
        }
        
        public Common.Enums.EDBResult CancelPackage(int packageId, int destinationHostNodeId) {
            return base.Channel.CancelPackage(packageId, destinationHostNodeId);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> CancelPackageAsync(int packageId, int destinationHostNodeId) {
            return base.Channel.CancelPackageAsync(packageId, destinationHostNodeId);
        }
        
        public Common.Enums.EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, Common.Enums.ERemoteDcsActionType remoteDcsOperation, string userSid) {
            return base.Channel.PushChangeRdcsStatusNotification(destinationHostNodeId, remoteDcsOperation, userSid);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> PushChangeRdcsStatusNotificationAsync(int destinationHostNodeId, Common.Enums.ERemoteDcsActionType remoteDcsOperation, string userSid) {
            return base.Channel.PushChangeRdcsStatusNotificationAsync(destinationHostNodeId, remoteDcsOperation, userSid);
        }
        
        public Package GetLatestDcfuRdcPackage() {
            return base.Channel.GetLatestDcfuRdcPackage();
        }
        
        public System.Threading.Tasks.Task<Package> GetLatestDcfuRdcPackageAsync() {
            return base.Channel.GetLatestDcfuRdcPackageAsync();
        }
        
        public Package[] GetRdcUpgradePackageList() {
            return base.Channel.GetRdcUpgradePackageList();
        }
        
        public System.Threading.Tasks.Task<Package[]> GetRdcUpgradePackageListAsync() {
            return base.Channel.GetRdcUpgradePackageListAsync();
        }
        
        public DcfuExchangePackage[] GetDcfuExchangePackagesList() {
            return base.Channel.GetDcfuExchangePackagesList();
        }
        
        public System.Threading.Tasks.Task<DcfuExchangePackage[]> GetDcfuExchangePackagesListAsync() {
            return base.Channel.GetDcfuExchangePackagesListAsync();
        }
        
        public ServerSchedule[] GetServerSchedule(int serverId, string commandType) {
            return base.Channel.GetServerSchedule(serverId, commandType);
        }
        
        public System.Threading.Tasks.Task<ServerSchedule[]> GetServerScheduleAsync(int serverId, string commandType) {
            return base.Channel.GetServerScheduleAsync(serverId, commandType);
        }
        
        public ServerSchedule[] GetServerSchedulesByServerIds(string commandType, int[] serverIds) {
            return base.Channel.GetServerSchedulesByServerIds(commandType, serverIds);
        }
        
        public System.Threading.Tasks.Task<ServerSchedule[]> GetServerSchedulesByServerIdsAsync(string commandType, int[] serverIds) {
            return base.Channel.GetServerSchedulesByServerIdsAsync(commandType, serverIds);
        }
        
        public ScheduleGroup GetScheduleGroupById(int groupId) {
            return base.Channel.GetScheduleGroupById(groupId);
        }
        
        public System.Threading.Tasks.Task<ScheduleGroup> GetScheduleGroupByIdAsync(int groupId) {
            return base.Channel.GetScheduleGroupByIdAsync(groupId);
        }
        
        public ScheduleGroup GetScheduleGroupByName(string scheduleName) {
            return base.Channel.GetScheduleGroupByName(scheduleName);
        }
        
        public System.Threading.Tasks.Task<ScheduleGroup> GetScheduleGroupByNameAsync(string scheduleName) {
            return base.Channel.GetScheduleGroupByNameAsync(scheduleName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveScheduleGroupResponse RunAIServices.ServiceReference1.Server1.SaveScheduleGroup(SaveScheduleGroupRequest request) {
            return base.Channel.SaveScheduleGroup(request);
        }
        
        public Common.Enums.EDBResult SaveScheduleGroup(ref ScheduleGroup sg) {
            SaveScheduleGroupRequest inValue = new SaveScheduleGroupRequest();
            inValue.sg = sg;
            SaveScheduleGroupResponse retVal = ((RunAIServices.ServiceReference1.Server1)(this)).SaveScheduleGroup(inValue);
            sg = retVal.sg;
            return retVal.SaveScheduleGroupResult;
        }
        
        public System.Threading.Tasks.Task<SaveScheduleGroupResponse> SaveScheduleGroupAsync(SaveScheduleGroupRequest request) {
            return base.Channel.SaveScheduleGroupAsync(request);
        }
        
        public Common.Enums.EDBResult DeleteScheduleGroup(int groupId) {
            return base.Channel.DeleteScheduleGroup(groupId);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> DeleteScheduleGroupAsync(int groupId) {
            return base.Channel.DeleteScheduleGroupAsync(groupId);
        }
        
        public ScheduleGroupView[] GetScheduleGroupViewList(Common.Enums.EScheduleGroupType type) {
            return base.Channel.GetScheduleGroupViewList(type);
        }
        
        public System.Threading.Tasks.Task<ScheduleGroupView[]> GetScheduleGroupViewListAsync(Common.Enums.EScheduleGroupType type) {
            return base.Channel.GetScheduleGroupViewListAsync(type);
        }
        
        public ScheduleGroupForDisplay[] GetScheduleGroupList(Common.Enums.EScheduleGroupType type, bool showUnscheduled) {
            return base.Channel.GetScheduleGroupList(type, showUnscheduled);
        }
        
        public System.Threading.Tasks.Task<ScheduleGroupForDisplay[]> GetScheduleGroupListAsync(Common.Enums.EScheduleGroupType type, bool showUnscheduled) {
            return base.Channel.GetScheduleGroupListAsync(type, showUnscheduled);
        }
        
        public Common.Enums.EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers) {
            return base.Channel.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
        }
        
        public System.Threading.Tasks.Task<Common.Enums.EDBResult> AssignScheduleGroupToMultipleServersAsync(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers) {
            return base.Channel.AssignScheduleGroupToMultipleServersAsync(scheduleGroupId, servers);
        }
        
        public int[] GetDatabaseMaintenanceScheduleIds() {
            return base.Channel.GetDatabaseMaintenanceScheduleIds();
        }
        
        public System.Threading.Tasks.Task<int[]> GetDatabaseMaintenanceScheduleIdsAsync() {
            return base.Channel.GetDatabaseMaintenanceScheduleIdsAsync();
        }
        
        public Common.PauseResumeScheduleResult PauseResumeAllSchedules() {
            return base.Channel.PauseResumeAllSchedules();
        }
        
        public System.Threading.Tasks.Task<Common.PauseResumeScheduleResult> PauseResumeAllSchedulesAsync() {
            return base.Channel.PauseResumeAllSchedulesAsync();
        }
        
        public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId) {
            return base.Channel.GetTimeZoneInfoById(timezoneId);
        }
        
        public System.Threading.Tasks.Task<System.TimeZoneInfo> GetTimeZoneInfoByIdAsync(int timezoneId) {
            return base.Channel.GetTimeZoneInfoByIdAsync(timezoneId);
        }
        
        public TimeZone[] GetTimeZoneList() {
            return base.Channel.GetTimeZoneList();
        }
        
        public System.Threading.Tasks.Task<TimeZone[]> GetTimeZoneListAsync() {
            return base.Channel.GetTimeZoneListAsync();
        }
        
        public TimeZone[] GetTimeZoneListWithParam(bool getLogicalTimeZones) {
            return base.Channel.GetTimeZoneListWithParam(getLogicalTimeZones);
        }
        
        public System.Threading.Tasks.Task<TimeZone[]> GetTimeZoneListWithParamAsync(bool getLogicalTimeZones) {
            return base.Channel.GetTimeZoneListWithParamAsync(getLogicalTimeZones);
        }
        
        public TimeZone GetTimeZoneByServerId(int serverId) {
            return base.Channel.GetTimeZoneByServerId(serverId);
        }
        
        public System.Threading.Tasks.Task<TimeZone> GetTimeZoneByServerIdAsync(int serverId) {
            return base.Channel.GetTimeZoneByServerIdAsync(serverId);
        }
        
        public void SetDashboardCustomizationSettings(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings) {
            base.Channel.SetDashboardCustomizationSettings(settings, dmlist, applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
        }
        
        public System.Threading.Tasks.Task SetDashboardCustomizationSettingsAsync(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings) {
            return base.Channel.SetDashboardCustomizationSettingsAsync(settings, dmlist, applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
        }
        
        public ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid) {
            return base.Channel.SendEmailWithPdfInBase64Format(to, subject, messageBody, pdfFileName, pdfBase64, imageBase64, idDashboard, sid);
        }
        
        public System.Threading.Tasks.Task<ResponseDefault> SendEmailWithPdfInBase64FormatAsync(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid) {
            return base.Channel.SendEmailWithPdfInBase64FormatAsync(to, subject, messageBody, pdfFileName, pdfBase64, imageBase64, idDashboard, sid);
        }
        
        public string GetUIXMLMetadata() {
            return base.Channel.GetUIXMLMetadata();
        }
        
        public System.Threading.Tasks.Task<string> GetUIXMLMetadataAsync() {
            return base.Channel.GetUIXMLMetadataAsync();
        }
        
        public bool IsAdmin() {
            return base.Channel.IsAdmin();
        }
        
        public System.Threading.Tasks.Task<bool> IsAdminAsync() {
            return base.Channel.IsAdminAsync();
        }
        
        public GroupInfo[] GetAllGroups() {
            return base.Channel.GetAllGroups();
        }
        
        public System.Threading.Tasks.Task<GroupInfo[]> GetAllGroupsAsync() {
            return base.Channel.GetAllGroupsAsync();
        }
        
        public UserInfo[] GetUsersByGroupName(string groupName) {
            return base.Channel.GetUsersByGroupName(groupName);
        }
        
        public System.Threading.Tasks.Task<UserInfo[]> GetUsersByGroupNameAsync(string groupName) {
            return base.Channel.GetUsersByGroupNameAsync(groupName);
        }
        
        public void AddUsers(string groupName, UserInfo[] users) {
            base.Channel.AddUsers(groupName, users);
        }
        
        public System.Threading.Tasks.Task AddUsersAsync(string groupName, UserInfo[] users) {
            return base.Channel.AddUsersAsync(groupName, users);
        }
    }
}
