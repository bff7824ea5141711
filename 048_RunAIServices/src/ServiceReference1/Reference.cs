namespace RunAIServices.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CmdbPartialClient", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public partial class CmdbPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelrifenPartialClient", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public partial class SelrifenPartialClient : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SelrifenPartialClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SelrifenPartialClientNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LatestActivityField;
        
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
        public System.DateTime LatestActivity {
            get {
                return this.LatestActivityField;
            }
            set {
                if ((this.LatestActivityField.Equals(value) != true)) {
                    this.LatestActivityField = value;
                    this.RaisePropertyChanged("LatestActivity");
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
}
