namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VmConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VmConfigInfo : DynamicData {
        
        private string[] eulaFieldField;
        
        private bool installBootRequiredFieldField;
        
        private int installBootStopDelayFieldField;
        
        private VAppIPAssignmentInfo ipAssignmentFieldField;
        
        private string[] ovfEnvironmentTransportFieldField;
        
        private VAppOvfSectionInfo[] ovfSectionFieldField;
        
        private VAppProductInfo[] productFieldField;
        
        private VAppPropertyInfo[] propertyFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] eulaField {
            get {
                return this.eulaFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.eulaFieldField, value) != true)) {
                    this.eulaFieldField = value;
                    this.RaisePropertyChanged("eulaField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool installBootRequiredField {
            get {
                return this.installBootRequiredFieldField;
            }
            set {
                if ((this.installBootRequiredFieldField.Equals(value) != true)) {
                    this.installBootRequiredFieldField = value;
                    this.RaisePropertyChanged("installBootRequiredField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int installBootStopDelayField {
            get {
                return this.installBootStopDelayFieldField;
            }
            set {
                if ((this.installBootStopDelayFieldField.Equals(value) != true)) {
                    this.installBootStopDelayFieldField = value;
                    this.RaisePropertyChanged("installBootStopDelayField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VAppIPAssignmentInfo ipAssignmentField {
            get {
                return this.ipAssignmentFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ipAssignmentFieldField, value) != true)) {
                    this.ipAssignmentFieldField = value;
                    this.RaisePropertyChanged("ipAssignmentField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] ovfEnvironmentTransportField {
            get {
                return this.ovfEnvironmentTransportFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ovfEnvironmentTransportFieldField, value) != true)) {
                    this.ovfEnvironmentTransportFieldField = value;
                    this.RaisePropertyChanged("ovfEnvironmentTransportField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VAppOvfSectionInfo[] ovfSectionField {
            get {
                return this.ovfSectionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ovfSectionFieldField, value) != true)) {
                    this.ovfSectionFieldField = value;
                    this.RaisePropertyChanged("ovfSectionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VAppProductInfo[] productField {
            get {
                return this.productFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.productFieldField, value) != true)) {
                    this.productFieldField = value;
                    this.RaisePropertyChanged("productField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VAppPropertyInfo[] propertyField {
            get {
                return this.propertyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.propertyFieldField, value) != true)) {
                    this.propertyFieldField = value;
                    this.RaisePropertyChanged("propertyField");
                }
            }
        }
    }
}
