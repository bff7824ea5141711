namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConsolePreferences", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineConsolePreferences : DynamicData {
        
        private bool closeOnPowerOffOrSuspendFieldField;
        
        private bool closeOnPowerOffOrSuspendFieldSpecifiedField;
        
        private bool enterFullScreenOnPowerOnFieldField;
        
        private bool enterFullScreenOnPowerOnFieldSpecifiedField;
        
        private bool powerOnWhenOpenedFieldField;
        
        private bool powerOnWhenOpenedFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool closeOnPowerOffOrSuspendField {
            get {
                return this.closeOnPowerOffOrSuspendFieldField;
            }
            set {
                if ((this.closeOnPowerOffOrSuspendFieldField.Equals(value) != true)) {
                    this.closeOnPowerOffOrSuspendFieldField = value;
                    this.RaisePropertyChanged("closeOnPowerOffOrSuspendField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool closeOnPowerOffOrSuspendFieldSpecified {
            get {
                return this.closeOnPowerOffOrSuspendFieldSpecifiedField;
            }
            set {
                if ((this.closeOnPowerOffOrSuspendFieldSpecifiedField.Equals(value) != true)) {
                    this.closeOnPowerOffOrSuspendFieldSpecifiedField = value;
                    this.RaisePropertyChanged("closeOnPowerOffOrSuspendFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterFullScreenOnPowerOnField {
            get {
                return this.enterFullScreenOnPowerOnFieldField;
            }
            set {
                if ((this.enterFullScreenOnPowerOnFieldField.Equals(value) != true)) {
                    this.enterFullScreenOnPowerOnFieldField = value;
                    this.RaisePropertyChanged("enterFullScreenOnPowerOnField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterFullScreenOnPowerOnFieldSpecified {
            get {
                return this.enterFullScreenOnPowerOnFieldSpecifiedField;
            }
            set {
                if ((this.enterFullScreenOnPowerOnFieldSpecifiedField.Equals(value) != true)) {
                    this.enterFullScreenOnPowerOnFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enterFullScreenOnPowerOnFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool powerOnWhenOpenedField {
            get {
                return this.powerOnWhenOpenedFieldField;
            }
            set {
                if ((this.powerOnWhenOpenedFieldField.Equals(value) != true)) {
                    this.powerOnWhenOpenedFieldField = value;
                    this.RaisePropertyChanged("powerOnWhenOpenedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool powerOnWhenOpenedFieldSpecified {
            get {
                return this.powerOnWhenOpenedFieldSpecifiedField;
            }
            set {
                if ((this.powerOnWhenOpenedFieldSpecifiedField.Equals(value) != true)) {
                    this.powerOnWhenOpenedFieldSpecifiedField = value;
                    this.RaisePropertyChanged("powerOnWhenOpenedFieldSpecified");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineAffinityInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineAffinityInfo : DynamicData {
        
        private int[] affinitySetFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int[] affinitySetField {
            get {
                return this.affinitySetFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.affinitySetFieldField, value) != true)) {
                    this.affinitySetFieldField = value;
                    this.RaisePropertyChanged("affinitySetField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResourceAllocationInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class ResourceAllocationInfo : DynamicData {
        
        private bool expandableReservationFieldField;
        
        private bool expandableReservationFieldSpecifiedField;
        
        private long limitFieldField;
        
        private bool limitFieldSpecifiedField;
        
        private long overheadLimitFieldField;
        
        private bool overheadLimitFieldSpecifiedField;
        
        private long reservationFieldField;
        
        private bool reservationFieldSpecifiedField;
        
        private SharesInfo sharesFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool expandableReservationField {
            get {
                return this.expandableReservationFieldField;
            }
            set {
                if ((this.expandableReservationFieldField.Equals(value) != true)) {
                    this.expandableReservationFieldField = value;
                    this.RaisePropertyChanged("expandableReservationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool expandableReservationFieldSpecified {
            get {
                return this.expandableReservationFieldSpecifiedField;
            }
            set {
                if ((this.expandableReservationFieldSpecifiedField.Equals(value) != true)) {
                    this.expandableReservationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("expandableReservationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long limitField {
            get {
                return this.limitFieldField;
            }
            set {
                if ((this.limitFieldField.Equals(value) != true)) {
                    this.limitFieldField = value;
                    this.RaisePropertyChanged("limitField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool limitFieldSpecified {
            get {
                return this.limitFieldSpecifiedField;
            }
            set {
                if ((this.limitFieldSpecifiedField.Equals(value) != true)) {
                    this.limitFieldSpecifiedField = value;
                    this.RaisePropertyChanged("limitFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long overheadLimitField {
            get {
                return this.overheadLimitFieldField;
            }
            set {
                if ((this.overheadLimitFieldField.Equals(value) != true)) {
                    this.overheadLimitFieldField = value;
                    this.RaisePropertyChanged("overheadLimitField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool overheadLimitFieldSpecified {
            get {
                return this.overheadLimitFieldSpecifiedField;
            }
            set {
                if ((this.overheadLimitFieldSpecifiedField.Equals(value) != true)) {
                    this.overheadLimitFieldSpecifiedField = value;
                    this.RaisePropertyChanged("overheadLimitFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long reservationField {
            get {
                return this.reservationFieldField;
            }
            set {
                if ((this.reservationFieldField.Equals(value) != true)) {
                    this.reservationFieldField = value;
                    this.RaisePropertyChanged("reservationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool reservationFieldSpecified {
            get {
                return this.reservationFieldSpecifiedField;
            }
            set {
                if ((this.reservationFieldSpecifiedField.Equals(value) != true)) {
                    this.reservationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("reservationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SharesInfo sharesField {
            get {
                return this.sharesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.sharesFieldField, value) != true)) {
                    this.sharesFieldField = value;
                    this.RaisePropertyChanged("sharesField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SharesInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class SharesInfo : DynamicData {
        
        private SharesLevel levelFieldField;
        
        private int sharesFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SharesLevel levelField {
            get {
                return this.levelFieldField;
            }
            set {
                if ((this.levelFieldField.Equals(value) != true)) {
                    this.levelFieldField = value;
                    this.RaisePropertyChanged("levelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int sharesField {
            get {
                return this.sharesFieldField;
            }
            set {
                if ((this.sharesFieldField.Equals(value) != true)) {
                    this.sharesFieldField = value;
                    this.RaisePropertyChanged("sharesField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostCpuIdInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class HostCpuIdInfo : DynamicData {
        
        private string eaxFieldField;
        
        private string ebxFieldField;
        
        private string ecxFieldField;
        
        private string edxFieldField;
        
        private int levelFieldField;
        
        private string vendorFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string eaxField {
            get {
                return this.eaxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.eaxFieldField, value) != true)) {
                    this.eaxFieldField = value;
                    this.RaisePropertyChanged("eaxField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ebxField {
            get {
                return this.ebxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ebxFieldField, value) != true)) {
                    this.ebxFieldField = value;
                    this.RaisePropertyChanged("ebxField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ecxField {
            get {
                return this.ecxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ecxFieldField, value) != true)) {
                    this.ecxFieldField = value;
                    this.RaisePropertyChanged("ecxField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string edxField {
            get {
                return this.edxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.edxFieldField, value) != true)) {
                    this.edxFieldField = value;
                    this.RaisePropertyChanged("edxField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int levelField {
            get {
                return this.levelFieldField;
            }
            set {
                if ((this.levelFieldField.Equals(value) != true)) {
                    this.levelFieldField = value;
                    this.RaisePropertyChanged("levelField");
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfigInfoDatastoreUrlPair", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineConfigInfoDatastoreUrlPair : DynamicData {
        
        private string nameFieldField;
        
        private string urlFieldField;
        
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
        public string urlField {
            get {
                return this.urlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.urlFieldField, value) != true)) {
                    this.urlFieldField = value;
                    this.RaisePropertyChanged("urlField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDefaultPowerOpInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineDefaultPowerOpInfo : DynamicData {
        
        private string defaultPowerOffTypeFieldField;
        
        private string defaultResetTypeFieldField;
        
        private string defaultSuspendTypeFieldField;
        
        private string powerOffTypeFieldField;
        
        private string resetTypeFieldField;
        
        private string standbyActionFieldField;
        
        private string suspendTypeFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultPowerOffTypeField {
            get {
                return this.defaultPowerOffTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultPowerOffTypeFieldField, value) != true)) {
                    this.defaultPowerOffTypeFieldField = value;
                    this.RaisePropertyChanged("defaultPowerOffTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultResetTypeField {
            get {
                return this.defaultResetTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultResetTypeFieldField, value) != true)) {
                    this.defaultResetTypeFieldField = value;
                    this.RaisePropertyChanged("defaultResetTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultSuspendTypeField {
            get {
                return this.defaultSuspendTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultSuspendTypeFieldField, value) != true)) {
                    this.defaultSuspendTypeFieldField = value;
                    this.RaisePropertyChanged("defaultSuspendTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string powerOffTypeField {
            get {
                return this.powerOffTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.powerOffTypeFieldField, value) != true)) {
                    this.powerOffTypeFieldField = value;
                    this.RaisePropertyChanged("powerOffTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string resetTypeField {
            get {
                return this.resetTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.resetTypeFieldField, value) != true)) {
                    this.resetTypeFieldField = value;
                    this.RaisePropertyChanged("resetTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string standbyActionField {
            get {
                return this.standbyActionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.standbyActionFieldField, value) != true)) {
                    this.standbyActionFieldField = value;
                    this.RaisePropertyChanged("standbyActionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string suspendTypeField {
            get {
                return this.suspendTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.suspendTypeFieldField, value) != true)) {
                    this.suspendTypeFieldField = value;
                    this.RaisePropertyChanged("suspendTypeField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineFileInfo : DynamicData {
        
        private string logDirectoryFieldField;
        
        private string snapshotDirectoryFieldField;
        
        private string suspendDirectoryFieldField;
        
        private string vmPathNameFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string logDirectoryField {
            get {
                return this.logDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.logDirectoryFieldField, value) != true)) {
                    this.logDirectoryFieldField = value;
                    this.RaisePropertyChanged("logDirectoryField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string snapshotDirectoryField {
            get {
                return this.snapshotDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.snapshotDirectoryFieldField, value) != true)) {
                    this.snapshotDirectoryFieldField = value;
                    this.RaisePropertyChanged("snapshotDirectoryField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string suspendDirectoryField {
            get {
                return this.suspendDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.suspendDirectoryFieldField, value) != true)) {
                    this.suspendDirectoryFieldField = value;
                    this.RaisePropertyChanged("suspendDirectoryField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vmPathNameField {
            get {
                return this.vmPathNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vmPathNameFieldField, value) != true)) {
                    this.vmPathNameFieldField = value;
                    this.RaisePropertyChanged("vmPathNameField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFlagInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualMachineFlagInfo : DynamicData {
        
        private bool disableAccelerationFieldField;
        
        private bool disableAccelerationFieldSpecifiedField;
        
        private bool diskUuidEnabledFieldField;
        
        private bool diskUuidEnabledFieldSpecifiedField;
        
        private bool enableLoggingFieldField;
        
        private bool enableLoggingFieldSpecifiedField;
        
        private string htSharingFieldField;
        
        private string monitorTypeFieldField;
        
        private bool recordReplayEnabledFieldField;
        
        private bool recordReplayEnabledFieldSpecifiedField;
        
        private bool runWithDebugInfoFieldField;
        
        private bool runWithDebugInfoFieldSpecifiedField;
        
        private bool snapshotDisabledFieldField;
        
        private bool snapshotDisabledFieldSpecifiedField;
        
        private bool snapshotLockedFieldField;
        
        private bool snapshotLockedFieldSpecifiedField;
        
        private string snapshotPowerOffBehaviorFieldField;
        
        private bool useToeFieldField;
        
        private bool useToeFieldSpecifiedField;
        
        private string virtualExecUsageFieldField;
        
        private string virtualMmuUsageFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool disableAccelerationField {
            get {
                return this.disableAccelerationFieldField;
            }
            set {
                if ((this.disableAccelerationFieldField.Equals(value) != true)) {
                    this.disableAccelerationFieldField = value;
                    this.RaisePropertyChanged("disableAccelerationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool disableAccelerationFieldSpecified {
            get {
                return this.disableAccelerationFieldSpecifiedField;
            }
            set {
                if ((this.disableAccelerationFieldSpecifiedField.Equals(value) != true)) {
                    this.disableAccelerationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("disableAccelerationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool diskUuidEnabledField {
            get {
                return this.diskUuidEnabledFieldField;
            }
            set {
                if ((this.diskUuidEnabledFieldField.Equals(value) != true)) {
                    this.diskUuidEnabledFieldField = value;
                    this.RaisePropertyChanged("diskUuidEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool diskUuidEnabledFieldSpecified {
            get {
                return this.diskUuidEnabledFieldSpecifiedField;
            }
            set {
                if ((this.diskUuidEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.diskUuidEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("diskUuidEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enableLoggingField {
            get {
                return this.enableLoggingFieldField;
            }
            set {
                if ((this.enableLoggingFieldField.Equals(value) != true)) {
                    this.enableLoggingFieldField = value;
                    this.RaisePropertyChanged("enableLoggingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enableLoggingFieldSpecified {
            get {
                return this.enableLoggingFieldSpecifiedField;
            }
            set {
                if ((this.enableLoggingFieldSpecifiedField.Equals(value) != true)) {
                    this.enableLoggingFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enableLoggingFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string htSharingField {
            get {
                return this.htSharingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.htSharingFieldField, value) != true)) {
                    this.htSharingFieldField = value;
                    this.RaisePropertyChanged("htSharingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string monitorTypeField {
            get {
                return this.monitorTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.monitorTypeFieldField, value) != true)) {
                    this.monitorTypeFieldField = value;
                    this.RaisePropertyChanged("monitorTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool recordReplayEnabledField {
            get {
                return this.recordReplayEnabledFieldField;
            }
            set {
                if ((this.recordReplayEnabledFieldField.Equals(value) != true)) {
                    this.recordReplayEnabledFieldField = value;
                    this.RaisePropertyChanged("recordReplayEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool recordReplayEnabledFieldSpecified {
            get {
                return this.recordReplayEnabledFieldSpecifiedField;
            }
            set {
                if ((this.recordReplayEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.recordReplayEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("recordReplayEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool runWithDebugInfoField {
            get {
                return this.runWithDebugInfoFieldField;
            }
            set {
                if ((this.runWithDebugInfoFieldField.Equals(value) != true)) {
                    this.runWithDebugInfoFieldField = value;
                    this.RaisePropertyChanged("runWithDebugInfoField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool runWithDebugInfoFieldSpecified {
            get {
                return this.runWithDebugInfoFieldSpecifiedField;
            }
            set {
                if ((this.runWithDebugInfoFieldSpecifiedField.Equals(value) != true)) {
                    this.runWithDebugInfoFieldSpecifiedField = value;
                    this.RaisePropertyChanged("runWithDebugInfoFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool snapshotDisabledField {
            get {
                return this.snapshotDisabledFieldField;
            }
            set {
                if ((this.snapshotDisabledFieldField.Equals(value) != true)) {
                    this.snapshotDisabledFieldField = value;
                    this.RaisePropertyChanged("snapshotDisabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool snapshotDisabledFieldSpecified {
            get {
                return this.snapshotDisabledFieldSpecifiedField;
            }
            set {
                if ((this.snapshotDisabledFieldSpecifiedField.Equals(value) != true)) {
                    this.snapshotDisabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("snapshotDisabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool snapshotLockedField {
            get {
                return this.snapshotLockedFieldField;
            }
            set {
                if ((this.snapshotLockedFieldField.Equals(value) != true)) {
                    this.snapshotLockedFieldField = value;
                    this.RaisePropertyChanged("snapshotLockedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool snapshotLockedFieldSpecified {
            get {
                return this.snapshotLockedFieldSpecifiedField;
            }
            set {
                if ((this.snapshotLockedFieldSpecifiedField.Equals(value) != true)) {
                    this.snapshotLockedFieldSpecifiedField = value;
                    this.RaisePropertyChanged("snapshotLockedFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string snapshotPowerOffBehaviorField {
            get {
                return this.snapshotPowerOffBehaviorFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.snapshotPowerOffBehaviorFieldField, value) != true)) {
                    this.snapshotPowerOffBehaviorFieldField = value;
                    this.RaisePropertyChanged("snapshotPowerOffBehaviorField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool useToeField {
            get {
                return this.useToeFieldField;
            }
            set {
                if ((this.useToeFieldField.Equals(value) != true)) {
                    this.useToeFieldField = value;
                    this.RaisePropertyChanged("useToeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool useToeFieldSpecified {
            get {
                return this.useToeFieldSpecifiedField;
            }
            set {
                if ((this.useToeFieldSpecifiedField.Equals(value) != true)) {
                    this.useToeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("useToeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string virtualExecUsageField {
            get {
                return this.virtualExecUsageFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.virtualExecUsageFieldField, value) != true)) {
                    this.virtualExecUsageFieldField = value;
                    this.RaisePropertyChanged("virtualExecUsageField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string virtualMmuUsageField {
            get {
                return this.virtualMmuUsageFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.virtualMmuUsageFieldField, value) != true)) {
                    this.virtualMmuUsageFieldField = value;
                    this.RaisePropertyChanged("virtualMmuUsageField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultToleranceConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class FaultToleranceConfigInfo : DynamicData {
        
        private string[] configPathsFieldField;
        
        private string[] instanceUuidsFieldField;
        
        private int roleFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] configPathsField {
            get {
                return this.configPathsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.configPathsFieldField, value) != true)) {
                    this.configPathsFieldField = value;
                    this.RaisePropertyChanged("configPathsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] instanceUuidsField {
            get {
                return this.instanceUuidsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.instanceUuidsFieldField, value) != true)) {
                    this.instanceUuidsFieldField = value;
                    this.RaisePropertyChanged("instanceUuidsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int roleField {
            get {
                return this.roleFieldField;
            }
            set {
                if ((this.roleFieldField.Equals(value) != true)) {
                    this.roleFieldField = value;
                    this.RaisePropertyChanged("roleField");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualHardware", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.SerializableAttribute()]
    public partial class VirtualHardware : DynamicData {
        
        private VirtualDevice[] deviceFieldField;
        
        private int memoryMBFieldField;
        
        private int numCPUFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDevice[] deviceField {
            get {
                return this.deviceFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.deviceFieldField, value) != true)) {
                    this.deviceFieldField = value;
                    this.RaisePropertyChanged("deviceField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int memoryMBField {
            get {
                return this.memoryMBFieldField;
            }
            set {
                if ((this.memoryMBFieldField.Equals(value) != true)) {
                    this.memoryMBFieldField = value;
                    this.RaisePropertyChanged("memoryMBField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int numCPUField {
            get {
                return this.numCPUFieldField;
            }
            set {
                if ((this.numCPUFieldField.Equals(value) != true)) {
                    this.numCPUFieldField = value;
                    this.RaisePropertyChanged("numCPUField");
                }
            }
        }
    }
}
