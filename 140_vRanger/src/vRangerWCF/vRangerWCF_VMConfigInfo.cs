namespace vRanger.vRangerWCF
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DynamicData", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineBootOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConsolePreferences))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineAffinityInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResourceAllocationInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SharesInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostCpuIdInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConfigInfoDatastoreUrlPair))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineDefaultPowerOpInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineFileInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineFlagInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FaultToleranceConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualHardware))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDevice))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDeviceBackingInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDeviceConnectInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Description))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineNetworkShaperInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ToolsConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VmConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAppIPAssignmentInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAppOvfSectionInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAppProductInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAppPropertyInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConfigInfo))]
    public class DynamicData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private DynamicProperty[] dynamicPropertyFieldField;
        
        private string dynamicTypeFieldField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public DynamicProperty[] dynamicPropertyField {
            get {
                return this.dynamicPropertyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.dynamicPropertyFieldField, value) != true)) {
                    this.dynamicPropertyFieldField = value;
                    this.RaisePropertyChanged("dynamicPropertyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string dynamicTypeField {
            get {
                return this.dynamicTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.dynamicTypeFieldField, value) != true)) {
                    this.dynamicTypeFieldField = value;
                    this.RaisePropertyChanged("dynamicTypeField");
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
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualMachineConfigInfo : DynamicData {
        
        private string alternateGuestNameFieldField;
        
        private string annotationFieldField;
        
        private VirtualMachineBootOptions bootOptionsFieldField;
        
        private bool changeTrackingEnabledFieldField;
        
        private bool changeTrackingEnabledFieldSpecifiedField;
        
        private string changeVersionFieldField;
        
        private VirtualMachineConsolePreferences consolePreferencesFieldField;
        
        private VirtualMachineAffinityInfo cpuAffinityFieldField;
        
        private ResourceAllocationInfo cpuAllocationFieldField;
        
        private HostCpuIdInfo[] cpuFeatureMaskFieldField;
        
        private bool cpuHotAddEnabledFieldField;
        
        private bool cpuHotAddEnabledFieldSpecifiedField;
        
        private bool cpuHotRemoveEnabledFieldField;
        
        private bool cpuHotRemoveEnabledFieldSpecifiedField;
        
        private VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrlFieldField;
        
        private VirtualMachineDefaultPowerOpInfo defaultPowerOpsFieldField;
        
        private OptionValue[] extraConfigFieldField;
        
        private VirtualMachineFileInfo filesFieldField;
        
        private VirtualMachineFlagInfo flagsFieldField;
        
        private FaultToleranceConfigInfo ftInfoFieldField;
        
        private string guestFullNameFieldField;
        
        private string guestIdFieldField;
        
        private VirtualHardware hardwareFieldField;
        
        private long hotPlugMemoryIncrementSizeFieldField;
        
        private bool hotPlugMemoryIncrementSizeFieldSpecifiedField;
        
        private long hotPlugMemoryLimitFieldField;
        
        private bool hotPlugMemoryLimitFieldSpecifiedField;
        
        private string instanceUuidFieldField;
        
        private string locationIdFieldField;
        
        private VirtualMachineAffinityInfo memoryAffinityFieldField;
        
        private ResourceAllocationInfo memoryAllocationFieldField;
        
        private bool memoryHotAddEnabledFieldField;
        
        private bool memoryHotAddEnabledFieldSpecifiedField;
        
        private System.DateTime modifiedFieldField;
        
        private string nameFieldField;
        
        private VirtualMachineNetworkShaperInfo networkShaperFieldField;
        
        private short npivDesiredNodeWwnsFieldField;
        
        private bool npivDesiredNodeWwnsFieldSpecifiedField;
        
        private short npivDesiredPortWwnsFieldField;
        
        private bool npivDesiredPortWwnsFieldSpecifiedField;
        
        private long[] npivNodeWorldWideNameFieldField;
        
        private bool npivOnNonRdmDisksFieldField;
        
        private bool npivOnNonRdmDisksFieldSpecifiedField;
        
        private long[] npivPortWorldWideNameFieldField;
        
        private bool npivTemporaryDisabledFieldField;
        
        private bool npivTemporaryDisabledFieldSpecifiedField;
        
        private string npivWorldWideNameTypeFieldField;
        
        private string swapPlacementFieldField;
        
        private bool templateFieldField;
        
        private ToolsConfigInfo toolsFieldField;
        
        private string uuidFieldField;
        
        private VmConfigInfo vAppConfigFieldField;
        
        private bool vAssertsEnabledFieldField;
        
        private bool vAssertsEnabledFieldSpecifiedField;
        
        private string versionFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string alternateGuestNameField {
            get {
                return this.alternateGuestNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.alternateGuestNameFieldField, value) != true)) {
                    this.alternateGuestNameFieldField = value;
                    this.RaisePropertyChanged("alternateGuestNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string annotationField {
            get {
                return this.annotationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.annotationFieldField, value) != true)) {
                    this.annotationFieldField = value;
                    this.RaisePropertyChanged("annotationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineBootOptions bootOptionsField {
            get {
                return this.bootOptionsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.bootOptionsFieldField, value) != true)) {
                    this.bootOptionsFieldField = value;
                    this.RaisePropertyChanged("bootOptionsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool changeTrackingEnabledField {
            get {
                return this.changeTrackingEnabledFieldField;
            }
            set {
                if ((this.changeTrackingEnabledFieldField.Equals(value) != true)) {
                    this.changeTrackingEnabledFieldField = value;
                    this.RaisePropertyChanged("changeTrackingEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool changeTrackingEnabledFieldSpecified {
            get {
                return this.changeTrackingEnabledFieldSpecifiedField;
            }
            set {
                if ((this.changeTrackingEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.changeTrackingEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("changeTrackingEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string changeVersionField {
            get {
                return this.changeVersionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.changeVersionFieldField, value) != true)) {
                    this.changeVersionFieldField = value;
                    this.RaisePropertyChanged("changeVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineConsolePreferences consolePreferencesField {
            get {
                return this.consolePreferencesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.consolePreferencesFieldField, value) != true)) {
                    this.consolePreferencesFieldField = value;
                    this.RaisePropertyChanged("consolePreferencesField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineAffinityInfo cpuAffinityField {
            get {
                return this.cpuAffinityFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuAffinityFieldField, value) != true)) {
                    this.cpuAffinityFieldField = value;
                    this.RaisePropertyChanged("cpuAffinityField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ResourceAllocationInfo cpuAllocationField {
            get {
                return this.cpuAllocationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuAllocationFieldField, value) != true)) {
                    this.cpuAllocationFieldField = value;
                    this.RaisePropertyChanged("cpuAllocationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public HostCpuIdInfo[] cpuFeatureMaskField {
            get {
                return this.cpuFeatureMaskFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuFeatureMaskFieldField, value) != true)) {
                    this.cpuFeatureMaskFieldField = value;
                    this.RaisePropertyChanged("cpuFeatureMaskField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool cpuHotAddEnabledField {
            get {
                return this.cpuHotAddEnabledFieldField;
            }
            set {
                if ((this.cpuHotAddEnabledFieldField.Equals(value) != true)) {
                    this.cpuHotAddEnabledFieldField = value;
                    this.RaisePropertyChanged("cpuHotAddEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool cpuHotAddEnabledFieldSpecified {
            get {
                return this.cpuHotAddEnabledFieldSpecifiedField;
            }
            set {
                if ((this.cpuHotAddEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.cpuHotAddEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("cpuHotAddEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool cpuHotRemoveEnabledField {
            get {
                return this.cpuHotRemoveEnabledFieldField;
            }
            set {
                if ((this.cpuHotRemoveEnabledFieldField.Equals(value) != true)) {
                    this.cpuHotRemoveEnabledFieldField = value;
                    this.RaisePropertyChanged("cpuHotRemoveEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool cpuHotRemoveEnabledFieldSpecified {
            get {
                return this.cpuHotRemoveEnabledFieldSpecifiedField;
            }
            set {
                if ((this.cpuHotRemoveEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.cpuHotRemoveEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("cpuHotRemoveEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrlField {
            get {
                return this.datastoreUrlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.datastoreUrlFieldField, value) != true)) {
                    this.datastoreUrlFieldField = value;
                    this.RaisePropertyChanged("datastoreUrlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineDefaultPowerOpInfo defaultPowerOpsField {
            get {
                return this.defaultPowerOpsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultPowerOpsFieldField, value) != true)) {
                    this.defaultPowerOpsFieldField = value;
                    this.RaisePropertyChanged("defaultPowerOpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public OptionValue[] extraConfigField {
            get {
                return this.extraConfigFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.extraConfigFieldField, value) != true)) {
                    this.extraConfigFieldField = value;
                    this.RaisePropertyChanged("extraConfigField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineFileInfo filesField {
            get {
                return this.filesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.filesFieldField, value) != true)) {
                    this.filesFieldField = value;
                    this.RaisePropertyChanged("filesField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineFlagInfo flagsField {
            get {
                return this.flagsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.flagsFieldField, value) != true)) {
                    this.flagsFieldField = value;
                    this.RaisePropertyChanged("flagsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public FaultToleranceConfigInfo ftInfoField {
            get {
                return this.ftInfoFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ftInfoFieldField, value) != true)) {
                    this.ftInfoFieldField = value;
                    this.RaisePropertyChanged("ftInfoField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string guestFullNameField {
            get {
                return this.guestFullNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.guestFullNameFieldField, value) != true)) {
                    this.guestFullNameFieldField = value;
                    this.RaisePropertyChanged("guestFullNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string guestIdField {
            get {
                return this.guestIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.guestIdFieldField, value) != true)) {
                    this.guestIdFieldField = value;
                    this.RaisePropertyChanged("guestIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualHardware hardwareField {
            get {
                return this.hardwareFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.hardwareFieldField, value) != true)) {
                    this.hardwareFieldField = value;
                    this.RaisePropertyChanged("hardwareField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long hotPlugMemoryIncrementSizeField {
            get {
                return this.hotPlugMemoryIncrementSizeFieldField;
            }
            set {
                if ((this.hotPlugMemoryIncrementSizeFieldField.Equals(value) != true)) {
                    this.hotPlugMemoryIncrementSizeFieldField = value;
                    this.RaisePropertyChanged("hotPlugMemoryIncrementSizeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool hotPlugMemoryIncrementSizeFieldSpecified {
            get {
                return this.hotPlugMemoryIncrementSizeFieldSpecifiedField;
            }
            set {
                if ((this.hotPlugMemoryIncrementSizeFieldSpecifiedField.Equals(value) != true)) {
                    this.hotPlugMemoryIncrementSizeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("hotPlugMemoryIncrementSizeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long hotPlugMemoryLimitField {
            get {
                return this.hotPlugMemoryLimitFieldField;
            }
            set {
                if ((this.hotPlugMemoryLimitFieldField.Equals(value) != true)) {
                    this.hotPlugMemoryLimitFieldField = value;
                    this.RaisePropertyChanged("hotPlugMemoryLimitField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool hotPlugMemoryLimitFieldSpecified {
            get {
                return this.hotPlugMemoryLimitFieldSpecifiedField;
            }
            set {
                if ((this.hotPlugMemoryLimitFieldSpecifiedField.Equals(value) != true)) {
                    this.hotPlugMemoryLimitFieldSpecifiedField = value;
                    this.RaisePropertyChanged("hotPlugMemoryLimitFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string instanceUuidField {
            get {
                return this.instanceUuidFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.instanceUuidFieldField, value) != true)) {
                    this.instanceUuidFieldField = value;
                    this.RaisePropertyChanged("instanceUuidField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string locationIdField {
            get {
                return this.locationIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.locationIdFieldField, value) != true)) {
                    this.locationIdFieldField = value;
                    this.RaisePropertyChanged("locationIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualMachineAffinityInfo memoryAffinityField {
            get {
                return this.memoryAffinityFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.memoryAffinityFieldField, value) != true)) {
                    this.memoryAffinityFieldField = value;
                    this.RaisePropertyChanged("memoryAffinityField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ResourceAllocationInfo memoryAllocationField {
            get {
                return this.memoryAllocationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.memoryAllocationFieldField, value) != true)) {
                    this.memoryAllocationFieldField = value;
                    this.RaisePropertyChanged("memoryAllocationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool memoryHotAddEnabledField {
            get {
                return this.memoryHotAddEnabledFieldField;
            }
            set {
                if ((this.memoryHotAddEnabledFieldField.Equals(value) != true)) {
                    this.memoryHotAddEnabledFieldField = value;
                    this.RaisePropertyChanged("memoryHotAddEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool memoryHotAddEnabledFieldSpecified {
            get {
                return this.memoryHotAddEnabledFieldSpecifiedField;
            }
            set {
                if ((this.memoryHotAddEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.memoryHotAddEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("memoryHotAddEnabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime modifiedField {
            get {
                return this.modifiedFieldField;
            }
            set {
                if ((this.modifiedFieldField.Equals(value) != true)) {
                    this.modifiedFieldField = value;
                    this.RaisePropertyChanged("modifiedField");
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
        public VirtualMachineNetworkShaperInfo networkShaperField {
            get {
                return this.networkShaperFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.networkShaperFieldField, value) != true)) {
                    this.networkShaperFieldField = value;
                    this.RaisePropertyChanged("networkShaperField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short npivDesiredNodeWwnsField {
            get {
                return this.npivDesiredNodeWwnsFieldField;
            }
            set {
                if ((this.npivDesiredNodeWwnsFieldField.Equals(value) != true)) {
                    this.npivDesiredNodeWwnsFieldField = value;
                    this.RaisePropertyChanged("npivDesiredNodeWwnsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivDesiredNodeWwnsFieldSpecified {
            get {
                return this.npivDesiredNodeWwnsFieldSpecifiedField;
            }
            set {
                if ((this.npivDesiredNodeWwnsFieldSpecifiedField.Equals(value) != true)) {
                    this.npivDesiredNodeWwnsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("npivDesiredNodeWwnsFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short npivDesiredPortWwnsField {
            get {
                return this.npivDesiredPortWwnsFieldField;
            }
            set {
                if ((this.npivDesiredPortWwnsFieldField.Equals(value) != true)) {
                    this.npivDesiredPortWwnsFieldField = value;
                    this.RaisePropertyChanged("npivDesiredPortWwnsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivDesiredPortWwnsFieldSpecified {
            get {
                return this.npivDesiredPortWwnsFieldSpecifiedField;
            }
            set {
                if ((this.npivDesiredPortWwnsFieldSpecifiedField.Equals(value) != true)) {
                    this.npivDesiredPortWwnsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("npivDesiredPortWwnsFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long[] npivNodeWorldWideNameField {
            get {
                return this.npivNodeWorldWideNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.npivNodeWorldWideNameFieldField, value) != true)) {
                    this.npivNodeWorldWideNameFieldField = value;
                    this.RaisePropertyChanged("npivNodeWorldWideNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivOnNonRdmDisksField {
            get {
                return this.npivOnNonRdmDisksFieldField;
            }
            set {
                if ((this.npivOnNonRdmDisksFieldField.Equals(value) != true)) {
                    this.npivOnNonRdmDisksFieldField = value;
                    this.RaisePropertyChanged("npivOnNonRdmDisksField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivOnNonRdmDisksFieldSpecified {
            get {
                return this.npivOnNonRdmDisksFieldSpecifiedField;
            }
            set {
                if ((this.npivOnNonRdmDisksFieldSpecifiedField.Equals(value) != true)) {
                    this.npivOnNonRdmDisksFieldSpecifiedField = value;
                    this.RaisePropertyChanged("npivOnNonRdmDisksFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long[] npivPortWorldWideNameField {
            get {
                return this.npivPortWorldWideNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.npivPortWorldWideNameFieldField, value) != true)) {
                    this.npivPortWorldWideNameFieldField = value;
                    this.RaisePropertyChanged("npivPortWorldWideNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivTemporaryDisabledField {
            get {
                return this.npivTemporaryDisabledFieldField;
            }
            set {
                if ((this.npivTemporaryDisabledFieldField.Equals(value) != true)) {
                    this.npivTemporaryDisabledFieldField = value;
                    this.RaisePropertyChanged("npivTemporaryDisabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool npivTemporaryDisabledFieldSpecified {
            get {
                return this.npivTemporaryDisabledFieldSpecifiedField;
            }
            set {
                if ((this.npivTemporaryDisabledFieldSpecifiedField.Equals(value) != true)) {
                    this.npivTemporaryDisabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("npivTemporaryDisabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string npivWorldWideNameTypeField {
            get {
                return this.npivWorldWideNameTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.npivWorldWideNameTypeFieldField, value) != true)) {
                    this.npivWorldWideNameTypeFieldField = value;
                    this.RaisePropertyChanged("npivWorldWideNameTypeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string swapPlacementField {
            get {
                return this.swapPlacementFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.swapPlacementFieldField, value) != true)) {
                    this.swapPlacementFieldField = value;
                    this.RaisePropertyChanged("swapPlacementField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool templateField {
            get {
                return this.templateFieldField;
            }
            set {
                if ((this.templateFieldField.Equals(value) != true)) {
                    this.templateFieldField = value;
                    this.RaisePropertyChanged("templateField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ToolsConfigInfo toolsField {
            get {
                return this.toolsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.toolsFieldField, value) != true)) {
                    this.toolsFieldField = value;
                    this.RaisePropertyChanged("toolsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string uuidField {
            get {
                return this.uuidFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.uuidFieldField, value) != true)) {
                    this.uuidFieldField = value;
                    this.RaisePropertyChanged("uuidField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VmConfigInfo vAppConfigField {
            get {
                return this.vAppConfigFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vAppConfigFieldField, value) != true)) {
                    this.vAppConfigFieldField = value;
                    this.RaisePropertyChanged("vAppConfigField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool vAssertsEnabledField {
            get {
                return this.vAssertsEnabledFieldField;
            }
            set {
                if ((this.vAssertsEnabledFieldField.Equals(value) != true)) {
                    this.vAssertsEnabledFieldField = value;
                    this.RaisePropertyChanged("vAssertsEnabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool vAssertsEnabledFieldSpecified {
            get {
                return this.vAssertsEnabledFieldSpecifiedField;
            }
            set {
                if ((this.vAssertsEnabledFieldSpecifiedField.Equals(value) != true)) {
                    this.vAssertsEnabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("vAssertsEnabledFieldSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineBootOptions", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
    public class VirtualMachineBootOptions : DynamicData {
        
        private long bootDelayFieldField;
        
        private bool bootDelayFieldSpecifiedField;
        
        private bool enterBIOSSetupFieldField;
        
        private bool enterBIOSSetupFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long bootDelayField {
            get {
                return this.bootDelayFieldField;
            }
            set {
                if ((this.bootDelayFieldField.Equals(value) != true)) {
                    this.bootDelayFieldField = value;
                    this.RaisePropertyChanged("bootDelayField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool bootDelayFieldSpecified {
            get {
                return this.bootDelayFieldSpecifiedField;
            }
            set {
                if ((this.bootDelayFieldSpecifiedField.Equals(value) != true)) {
                    this.bootDelayFieldSpecifiedField = value;
                    this.RaisePropertyChanged("bootDelayFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterBIOSSetupField {
            get {
                return this.enterBIOSSetupFieldField;
            }
            set {
                if ((this.enterBIOSSetupFieldField.Equals(value) != true)) {
                    this.enterBIOSSetupFieldField = value;
                    this.RaisePropertyChanged("enterBIOSSetupField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterBIOSSetupFieldSpecified {
            get {
                return this.enterBIOSSetupFieldSpecifiedField;
            }
            set {
                if ((this.enterBIOSSetupFieldSpecifiedField.Equals(value) != true)) {
                    this.enterBIOSSetupFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enterBIOSSetupFieldSpecified");
                }
            }
        }
    }
}
