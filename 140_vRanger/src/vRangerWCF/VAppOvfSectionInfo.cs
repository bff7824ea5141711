namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VAppOvfSectionInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VAppOvfSectionInfo : DynamicData {
        
        private bool atEnvelopeLevelFieldField;
        
        private bool atEnvelopeLevelFieldSpecifiedField;
        
        private string contentsFieldField;
        
        private int keyFieldField;
        
        private bool keyFieldSpecifiedField;
        
        private string namespaceFieldField;
        
        private string typeFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool atEnvelopeLevelField {
            get {
                return this.atEnvelopeLevelFieldField;
            }
            set {
                if ((this.atEnvelopeLevelFieldField.Equals(value) != true)) {
                    this.atEnvelopeLevelFieldField = value;
                    this.RaisePropertyChanged("atEnvelopeLevelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool atEnvelopeLevelFieldSpecified {
            get {
                return this.atEnvelopeLevelFieldSpecifiedField;
            }
            set {
                if ((this.atEnvelopeLevelFieldSpecifiedField.Equals(value) != true)) {
                    this.atEnvelopeLevelFieldSpecifiedField = value;
                    this.RaisePropertyChanged("atEnvelopeLevelFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string contentsField {
            get {
                return this.contentsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.contentsFieldField, value) != true)) {
                    this.contentsFieldField = value;
                    this.RaisePropertyChanged("contentsField");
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
        public bool keyFieldSpecified {
            get {
                return this.keyFieldSpecifiedField;
            }
            set {
                if ((this.keyFieldSpecifiedField.Equals(value) != true)) {
                    this.keyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("keyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string namespaceField {
            get {
                return this.namespaceFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.namespaceFieldField, value) != true)) {
                    this.namespaceFieldField = value;
                    this.RaisePropertyChanged("namespaceField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string typeField {
            get {
                return this.typeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.typeFieldField, value) != true)) {
                    this.typeFieldField = value;
                    this.RaisePropertyChanged("typeField");
                }
            }
        }
    }
}
