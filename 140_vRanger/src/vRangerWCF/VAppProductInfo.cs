namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VAppProductInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VAppProductInfo : DynamicData {
        
        private string appUrlFieldField;
        
        private string classIdFieldField;
        
        private string fullVersionFieldField;
        
        private string instanceIdFieldField;
        
        private int keyFieldField;
        
        private string nameFieldField;
        
        private string productUrlFieldField;
        
        private string vendorFieldField;
        
        private string vendorUrlFieldField;
        
        private string versionFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string appUrlField {
            get {
                return this.appUrlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.appUrlFieldField, value) != true)) {
                    this.appUrlFieldField = value;
                    this.RaisePropertyChanged("appUrlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string classIdField {
            get {
                return this.classIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.classIdFieldField, value) != true)) {
                    this.classIdFieldField = value;
                    this.RaisePropertyChanged("classIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string fullVersionField {
            get {
                return this.fullVersionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.fullVersionFieldField, value) != true)) {
                    this.fullVersionFieldField = value;
                    this.RaisePropertyChanged("fullVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string instanceIdField {
            get {
                return this.instanceIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.instanceIdFieldField, value) != true)) {
                    this.instanceIdFieldField = value;
                    this.RaisePropertyChanged("instanceIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int keyField {
            get {
                return this.keyFieldField;
            }
            set {
                if ((this.keyFieldField.Equals(value) != true)) {
                    this.keyFieldField = value;
                    this.RaisePropertyChanged("keyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string nameField {
            get {
                return this.nameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.nameFieldField, value) != true)) {
                    this.nameFieldField = value;
                    this.RaisePropertyChanged("nameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string productUrlField {
            get {
                return this.productUrlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.productUrlFieldField, value) != true)) {
                    this.productUrlFieldField = value;
                    this.RaisePropertyChanged("productUrlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vendorField {
            get {
                return this.vendorFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vendorFieldField, value) != true)) {
                    this.vendorFieldField = value;
                    this.RaisePropertyChanged("vendorField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vendorUrlField {
            get {
                return this.vendorUrlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vendorUrlFieldField, value) != true)) {
                    this.vendorUrlFieldField = value;
                    this.RaisePropertyChanged("vendorUrlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string versionField {
            get {
                return this.versionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.versionFieldField, value) != true)) {
                    this.versionFieldField = value;
                    this.RaisePropertyChanged("versionField");
                }
            }
        }
    }
}
