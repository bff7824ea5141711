namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineNetworkShaperInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualMachineNetworkShaperInfo : DynamicData {
        
        private long averageBpsFieldField;
        
        private bool averageBpsFieldSpecifiedField;
        
        private long burstSizeFieldField;
        
        private bool burstSizeFieldSpecifiedField;
        
        private bool enabledFieldField;
        
        private bool enabledFieldSpecifiedField;
        
        private long peakBpsFieldField;
        
        private bool peakBpsFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long averageBpsField {
            get {
                return this.averageBpsFieldField;
            }
            set {
                if ((this.averageBpsFieldField.Equals(value) != true)) {
                    this.averageBpsFieldField = value;
                    this.RaisePropertyChanged("averageBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool averageBpsFieldSpecified {
            get {
                return this.averageBpsFieldSpecifiedField;
            }
            set {
                if ((this.averageBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.averageBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("averageBpsFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long burstSizeField {
            get {
                return this.burstSizeFieldField;
            }
            set {
                if ((this.burstSizeFieldField.Equals(value) != true)) {
                    this.burstSizeFieldField = value;
                    this.RaisePropertyChanged("burstSizeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool burstSizeFieldSpecified {
            get {
                return this.burstSizeFieldSpecifiedField;
            }
            set {
                if ((this.burstSizeFieldSpecifiedField.Equals(value) != true)) {
                    this.burstSizeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("burstSizeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledField {
            get {
                return this.enabledFieldField;
            }
            set {
                if ((this.enabledFieldField.Equals(value) != true)) {
                    this.enabledFieldField = value;
                    this.RaisePropertyChanged("enabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledFieldSpecified {
            get {
                return this.enabledFieldSpecifiedField;
            }
            set {
                if ((this.enabledFieldSpecifiedField.Equals(value) != true)) {
                    this.enabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long peakBpsField {
            get {
                return this.peakBpsFieldField;
            }
            set {
                if ((this.peakBpsFieldField.Equals(value) != true)) {
                    this.peakBpsFieldField = value;
                    this.RaisePropertyChanged("peakBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool peakBpsFieldSpecified {
            get {
                return this.peakBpsFieldSpecifiedField;
            }
            set {
                if ((this.peakBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.peakBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("peakBpsFieldSpecified");
                }
            }
        }
    }
}
