namespace vRanger.vRangerWCF {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConsolePreferences", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineConsolePreferences1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineAffinityInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineAffinityInfo1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResourceAllocationInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class ResourceAllocationInfo1 : DynamicData1 {
        
        private bool expandableReservationFieldField;
        
        private bool expandableReservationFieldSpecifiedField;
        
        private long limitFieldField;
        
        private bool limitFieldSpecifiedField;
        
        private long reservationFieldField;
        
        private bool reservationFieldSpecifiedField;
        
        private SharesInfo1 sharesFieldField;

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
        public SharesInfo1 sharesField {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SharesInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class SharesInfo1 : DynamicData1 {
        
        private SharesLevel1 levelFieldField;
        
        private int sharesFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SharesLevel1 levelField {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostCpuIdInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class HostCpuIdInfo1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfigInfoDatastoreUrlPair", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineConfigInfoDatastoreUrlPair1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDefaultPowerOpInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineDefaultPowerOpInfo1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineFileInfo1 : DynamicData1 {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFlagInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineFlagInfo1 : DynamicData1 {
        
        private bool disableAccelerationFieldField;
        
        private bool disableAccelerationFieldSpecifiedField;
        
        private bool enableLoggingFieldField;
        
        private bool enableLoggingFieldSpecifiedField;
        
        private string htSharingFieldField;
        
        private bool runWithDebugInfoFieldField;
        
        private bool runWithDebugInfoFieldSpecifiedField;
        
        private bool useToeFieldField;
        
        private bool useToeFieldSpecifiedField;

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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualHardware", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualHardware1 : DynamicData1 {
        
        private VirtualDevice1[] deviceFieldField;
        
        private int memoryMBFieldField;
        
        private int numCPUFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDevice1[] deviceField {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDevice", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDevice1 : DynamicData1 {
        
        private VirtualDeviceBackingInfo1 backingFieldField;
        
        private VirtualDeviceConnectInfo1 connectableFieldField;
        
        private int controllerKeyFieldField;
        
        private bool controllerKeyFieldSpecifiedField;
        
        private Description1 deviceInfoFieldField;
        
        private int keyFieldField;
        
        private int unitNumberFieldField;
        
        private bool unitNumberFieldSpecifiedField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDeviceBackingInfo1 backingField {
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
        public VirtualDeviceConnectInfo1 connectableField {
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
        public Description1 deviceInfoField {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceBackingInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDeviceBackingInfo1 : DynamicData1 {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceConnectInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDeviceConnectInfo1 : DynamicData1 {
        
        private bool allowGuestControlFieldField;
        
        private bool connectedFieldField;
        
        private bool startConnectedFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool allowGuestControlField {
            get {
                return this.allowGuestControlFieldField;
            }
            set {
                if ((this.allowGuestControlFieldField.Equals(value) != true)) {
                    this.allowGuestControlFieldField = value;
                    this.RaisePropertyChanged("allowGuestControlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool connectedField {
            get {
                return this.connectedFieldField;
            }
            set {
                if ((this.connectedFieldField.Equals(value) != true)) {
                    this.connectedFieldField = value;
                    this.RaisePropertyChanged("connectedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool startConnectedField {
            get {
                return this.startConnectedFieldField;
            }
            set {
                if ((this.startConnectedFieldField.Equals(value) != true)) {
                    this.startConnectedFieldField = value;
                    this.RaisePropertyChanged("startConnectedField");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Description", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class Description1 : DynamicData1 {
        
        private string labelFieldField;
        
        private string summaryFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string labelField {
            get {
                return this.labelFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.labelFieldField, value) != true)) {
                    this.labelFieldField = value;
                    this.RaisePropertyChanged("labelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string summaryField {
            get {
                return this.summaryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.summaryFieldField, value) != true)) {
                    this.summaryFieldField = value;
                    this.RaisePropertyChanged("summaryField");
                }
            }
        }
    }
}
