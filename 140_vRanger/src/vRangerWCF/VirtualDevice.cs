namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDevice", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualDevice : DynamicData {
        
        private VirtualDeviceBackingInfo backingFieldField;
        
        private VirtualDeviceConnectInfo connectableFieldField;
        
        private int controllerKeyFieldField;
        
        private bool controllerKeyFieldSpecifiedField;
        
        private Description deviceInfoFieldField;
        
        private int keyFieldField;
        
        private int unitNumberFieldField;
        
        private bool unitNumberFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDeviceBackingInfo backingField {
            get {
                return this.backingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.backingFieldField, value) != true)) {
                    this.backingFieldField = value;
                    this.RaisePropertyChanged("backingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDeviceConnectInfo connectableField {
            get {
                return this.connectableFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.connectableFieldField, value) != true)) {
                    this.connectableFieldField = value;
                    this.RaisePropertyChanged("connectableField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int controllerKeyField {
            get {
                return this.controllerKeyFieldField;
            }
            set {
                if ((this.controllerKeyFieldField.Equals(value) != true)) {
                    this.controllerKeyFieldField = value;
                    this.RaisePropertyChanged("controllerKeyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool controllerKeyFieldSpecified {
            get {
                return this.controllerKeyFieldSpecifiedField;
            }
            set {
                if ((this.controllerKeyFieldSpecifiedField.Equals(value) != true)) {
                    this.controllerKeyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("controllerKeyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Description deviceInfoField {
            get {
                return this.deviceInfoFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.deviceInfoFieldField, value) != true)) {
                    this.deviceInfoFieldField = value;
                    this.RaisePropertyChanged("deviceInfoField");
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
        public int unitNumberField {
            get {
                return this.unitNumberFieldField;
            }
            set {
                if ((this.unitNumberFieldField.Equals(value) != true)) {
                    this.unitNumberFieldField = value;
                    this.RaisePropertyChanged("unitNumberField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool unitNumberFieldSpecified {
            get {
                return this.unitNumberFieldSpecifiedField;
            }
            set {
                if ((this.unitNumberFieldSpecifiedField.Equals(value) != true)) {
                    this.unitNumberFieldSpecifiedField = value;
                    this.RaisePropertyChanged("unitNumberFieldSpecified");
                }
            }
        }
    }
}
