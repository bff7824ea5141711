namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ToolsConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class ToolsConfigInfo : DynamicData {
        
        private bool afterPowerOnFieldField;
        
        private bool afterPowerOnFieldSpecifiedField;
        
        private bool afterResumeFieldField;
        
        private bool afterResumeFieldSpecifiedField;
        
        private bool beforeGuestRebootFieldField;
        
        private bool beforeGuestRebootFieldSpecifiedField;
        
        private bool beforeGuestShutdownFieldField;
        
        private bool beforeGuestShutdownFieldSpecifiedField;
        
        private bool beforeGuestStandbyFieldField;
        
        private bool beforeGuestStandbyFieldSpecifiedField;
        
        private string pendingCustomizationFieldField;
        
        private bool syncTimeWithHostFieldField;
        
        private bool syncTimeWithHostFieldSpecifiedField;
        
        private string toolsUpgradePolicyFieldField;
        
        private int toolsVersionFieldField;
        
        private bool toolsVersionFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnField {
            get {
                return this.afterPowerOnFieldField;
            }
            set {
                if ((this.afterPowerOnFieldField.Equals(value) != true)) {
                    this.afterPowerOnFieldField = value;
                    this.RaisePropertyChanged("afterPowerOnField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnFieldSpecified {
            get {
                return this.afterPowerOnFieldSpecifiedField;
            }
            set {
                if ((this.afterPowerOnFieldSpecifiedField.Equals(value) != true)) {
                    this.afterPowerOnFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterPowerOnFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeField {
            get {
                return this.afterResumeFieldField;
            }
            set {
                if ((this.afterResumeFieldField.Equals(value) != true)) {
                    this.afterResumeFieldField = value;
                    this.RaisePropertyChanged("afterResumeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeFieldSpecified {
            get {
                return this.afterResumeFieldSpecifiedField;
            }
            set {
                if ((this.afterResumeFieldSpecifiedField.Equals(value) != true)) {
                    this.afterResumeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterResumeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootField {
            get {
                return this.beforeGuestRebootFieldField;
            }
            set {
                if ((this.beforeGuestRebootFieldField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldField = value;
                    this.RaisePropertyChanged("beforeGuestRebootField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootFieldSpecified {
            get {
                return this.beforeGuestRebootFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestRebootFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestRebootFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownField {
            get {
                return this.beforeGuestShutdownFieldField;
            }
            set {
                if ((this.beforeGuestShutdownFieldField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownFieldSpecified {
            get {
                return this.beforeGuestShutdownFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestShutdownFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyField {
            get {
                return this.beforeGuestStandbyFieldField;
            }
            set {
                if ((this.beforeGuestStandbyFieldField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyFieldSpecified {
            get {
                return this.beforeGuestStandbyFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestStandbyFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string pendingCustomizationField {
            get {
                return this.pendingCustomizationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.pendingCustomizationFieldField, value) != true)) {
                    this.pendingCustomizationFieldField = value;
                    this.RaisePropertyChanged("pendingCustomizationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool syncTimeWithHostField {
            get {
                return this.syncTimeWithHostFieldField;
            }
            set {
                if ((this.syncTimeWithHostFieldField.Equals(value) != true)) {
                    this.syncTimeWithHostFieldField = value;
                    this.RaisePropertyChanged("syncTimeWithHostField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool syncTimeWithHostFieldSpecified {
            get {
                return this.syncTimeWithHostFieldSpecifiedField;
            }
            set {
                if ((this.syncTimeWithHostFieldSpecifiedField.Equals(value) != true)) {
                    this.syncTimeWithHostFieldSpecifiedField = value;
                    this.RaisePropertyChanged("syncTimeWithHostFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string toolsUpgradePolicyField {
            get {
                return this.toolsUpgradePolicyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.toolsUpgradePolicyFieldField, value) != true)) {
                    this.toolsUpgradePolicyFieldField = value;
                    this.RaisePropertyChanged("toolsUpgradePolicyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int toolsVersionField {
            get {
                return this.toolsVersionFieldField;
            }
            set {
                if ((this.toolsVersionFieldField.Equals(value) != true)) {
                    this.toolsVersionFieldField = value;
                    this.RaisePropertyChanged("toolsVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool toolsVersionFieldSpecified {
            get {
                return this.toolsVersionFieldSpecifiedField;
            }
            set {
                if ((this.toolsVersionFieldSpecifiedField.Equals(value) != true)) {
                    this.toolsVersionFieldSpecifiedField = value;
                    this.RaisePropertyChanged("toolsVersionFieldSpecified");
                }
            }
        }
    }
}
