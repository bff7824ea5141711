#pragma warning disable 1591

namespace vRanger.vRangerWCF {
    /// <summary>
    /// Represents an entry in the logical file map that tracks changed blocks.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileMapEntryLine", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.RepositoryS" +
        "ervice")]
    [System.SerializableAttribute()]
    public class FileMapEntryLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ChangeIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DestinationFileUUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long OriginalSizeInBytesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long OutputSizeInBytesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelativeFilePathField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScsiIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceFileField;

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
        public string ChangeID {
            get {
                return this.ChangeIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ChangeIDField, value) != true)) {
                    this.ChangeIDField = value;
                    this.RaisePropertyChanged("ChangeID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DestinationFileUUID {
            get {
                return this.DestinationFileUUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.DestinationFileUUIDField, value) != true)) {
                    this.DestinationFileUUIDField = value;
                    this.RaisePropertyChanged("DestinationFileUUID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OriginalSizeInBytes {
            get {
                return this.OriginalSizeInBytesField;
            }
            set {
                if ((this.OriginalSizeInBytesField.Equals(value) != true)) {
                    this.OriginalSizeInBytesField = value;
                    this.RaisePropertyChanged("OriginalSizeInBytes");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OutputSizeInBytes {
            get {
                return this.OutputSizeInBytesField;
            }
            set {
                if ((this.OutputSizeInBytesField.Equals(value) != true)) {
                    this.OutputSizeInBytesField = value;
                    this.RaisePropertyChanged("OutputSizeInBytes");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeFilePath {
            get {
                return this.RelativeFilePathField;
            }
            set {
                if ((object.ReferenceEquals(this.RelativeFilePathField, value) != true)) {
                    this.RelativeFilePathField = value;
                    this.RaisePropertyChanged("RelativeFilePath");
                }
            }
        }

        /// <summary>
        /// Unique device identifier for disk.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScsiID {
            get {
                return this.ScsiIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ScsiIDField, value) != true)) {
                    this.ScsiIDField = value;
                    this.RaisePropertyChanged("ScsiID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceFile {
            get {
                return this.SourceFileField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceFileField, value) != true)) {
                    this.SourceFileField = value;
                    this.RaisePropertyChanged("SourceFile");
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

namespace vRanger.vRangerWCF {
    /// <summary>
    /// Data for a virtual machine
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineNodeDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
    [System.SerializableAttribute()]
    public class VirtualMachineNodeDTO : vRanger.vRangerWCF.InventoryNodeDTO {

        private vRanger.vRangerWCF.VirtualMachineAdapter[] _adaptersField;

        private string _annotationField;

        private vRanger.vRangerWCF.CBTStates _cbtStateField;

        private string _changeIdField;

        private string[] _configFilesField;

        private vRanger.vRangerWCF.VirtualMachineConnectionStateTypes _connectionStateField;

        private System.Collections.Generic.Dictionary<string, vRanger.vRangerWCF.DatastoreDTO> _datastoresField;

        private vRanger.vRangerWCF.VirtualMachineDisk[] _disksField;

        private string _guestFullNameField;

        private string _guestIDField;

        private bool _isTemplateField;

        private bool _isVssEnabledField;

        private string _logDirectoryField;

        private vRanger.vRangerWCF.FolderNodeDTO _parentFolderNodeDTOField;

        private vRanger.vRangerWCF.HostSystemNodeDTO _parentHostSystemNodeDTOField;

        private vRanger.vRangerWCF.PowerStateTypes _powerStateField;

        private bool _quiesceField;

        private vRanger.vRangerWCF.SnapshotDTO _rootSnapshotDTOField;

        private string _snapshotDirectoryField;

        private string _suspendDirectoryField;

        private string _uuidField;

        private string _versionField;

        private string _vmPathNameField;

        private bool DiskUuidEnabledk__BackingFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.VirtualMachineAdapter[] _adapters {
            get {
                return this._adaptersField;
            }
            set {
                if ((object.ReferenceEquals(this._adaptersField, value) != true)) {
                    this._adaptersField = value;
                    this.RaisePropertyChanged("_adapters");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _annotation {
            get {
                return this._annotationField;
            }
            set {
                if ((object.ReferenceEquals(this._annotationField, value) != true)) {
                    this._annotationField = value;
                    this.RaisePropertyChanged("_annotation");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.CBTStates _cbtState {
            get {
                return this._cbtStateField;
            }
            set {
                if ((this._cbtStateField.Equals(value) != true)) {
                    this._cbtStateField = value;
                    this.RaisePropertyChanged("_cbtState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _changeId {
            get {
                return this._changeIdField;
            }
            set {
                if ((object.ReferenceEquals(this._changeIdField, value) != true)) {
                    this._changeIdField = value;
                    this.RaisePropertyChanged("_changeId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] _configFiles {
            get {
                return this._configFilesField;
            }
            set {
                if ((object.ReferenceEquals(this._configFilesField, value) != true)) {
                    this._configFilesField = value;
                    this.RaisePropertyChanged("_configFiles");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.VirtualMachineConnectionStateTypes _connectionState {
            get {
                return this._connectionStateField;
            }
            set {
                if ((this._connectionStateField.Equals(value) != true)) {
                    this._connectionStateField = value;
                    this.RaisePropertyChanged("_connectionState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Collections.Generic.Dictionary<string, vRanger.vRangerWCF.DatastoreDTO> _datastores {
            get {
                return this._datastoresField;
            }
            set {
                if ((object.ReferenceEquals(this._datastoresField, value) != true)) {
                    this._datastoresField = value;
                    this.RaisePropertyChanged("_datastores");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.VirtualMachineDisk[] _disks {
            get {
                return this._disksField;
            }
            set {
                if ((object.ReferenceEquals(this._disksField, value) != true)) {
                    this._disksField = value;
                    this.RaisePropertyChanged("_disks");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _guestFullName {
            get {
                return this._guestFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this._guestFullNameField, value) != true)) {
                    this._guestFullNameField = value;
                    this.RaisePropertyChanged("_guestFullName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _guestID {
            get {
                return this._guestIDField;
            }
            set {
                if ((object.ReferenceEquals(this._guestIDField, value) != true)) {
                    this._guestIDField = value;
                    this.RaisePropertyChanged("_guestID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _isTemplate {
            get {
                return this._isTemplateField;
            }
            set {
                if ((this._isTemplateField.Equals(value) != true)) {
                    this._isTemplateField = value;
                    this.RaisePropertyChanged("_isTemplate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _isVssEnabled {
            get {
                return this._isVssEnabledField;
            }
            set {
                if ((this._isVssEnabledField.Equals(value) != true)) {
                    this._isVssEnabledField = value;
                    this.RaisePropertyChanged("_isVssEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _logDirectory {
            get {
                return this._logDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this._logDirectoryField, value) != true)) {
                    this._logDirectoryField = value;
                    this.RaisePropertyChanged("_logDirectory");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.FolderNodeDTO _parentFolderNodeDTO {
            get {
                return this._parentFolderNodeDTOField;
            }
            set {
                if ((object.ReferenceEquals(this._parentFolderNodeDTOField, value) != true)) {
                    this._parentFolderNodeDTOField = value;
                    this.RaisePropertyChanged("_parentFolderNodeDTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.HostSystemNodeDTO _parentHostSystemNodeDTO {
            get {
                return this._parentHostSystemNodeDTOField;
            }
            set {
                if ((object.ReferenceEquals(this._parentHostSystemNodeDTOField, value) != true)) {
                    this._parentHostSystemNodeDTOField = value;
                    this.RaisePropertyChanged("_parentHostSystemNodeDTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.PowerStateTypes _powerState {
            get {
                return this._powerStateField;
            }
            set {
                if ((this._powerStateField.Equals(value) != true)) {
                    this._powerStateField = value;
                    this.RaisePropertyChanged("_powerState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _quiesce {
            get {
                return this._quiesceField;
            }
            set {
                if ((this._quiesceField.Equals(value) != true)) {
                    this._quiesceField = value;
                    this.RaisePropertyChanged("_quiesce");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.SnapshotDTO _rootSnapshotDTO {
            get {
                return this._rootSnapshotDTOField;
            }
            set {
                if ((object.ReferenceEquals(this._rootSnapshotDTOField, value) != true)) {
                    this._rootSnapshotDTOField = value;
                    this.RaisePropertyChanged("_rootSnapshotDTO");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _snapshotDirectory {
            get {
                return this._snapshotDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this._snapshotDirectoryField, value) != true)) {
                    this._snapshotDirectoryField = value;
                    this.RaisePropertyChanged("_snapshotDirectory");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _suspendDirectory {
            get {
                return this._suspendDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this._suspendDirectoryField, value) != true)) {
                    this._suspendDirectoryField = value;
                    this.RaisePropertyChanged("_suspendDirectory");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _uuid {
            get {
                return this._uuidField;
            }
            set {
                if ((object.ReferenceEquals(this._uuidField, value) != true)) {
                    this._uuidField = value;
                    this.RaisePropertyChanged("_uuid");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _version {
            get {
                return this._versionField;
            }
            set {
                if ((object.ReferenceEquals(this._versionField, value) != true)) {
                    this._versionField = value;
                    this.RaisePropertyChanged("_version");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _vmPathName {
            get {
                return this._vmPathNameField;
            }
            set {
                if ((object.ReferenceEquals(this._vmPathNameField, value) != true)) {
                    this._vmPathNameField = value;
                    this.RaisePropertyChanged("_vmPathName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<DiskUuidEnabled>k__BackingField", IsRequired=true)]
        public bool DiskUuidEnabledk__BackingField {
            get {
                return this.DiskUuidEnabledk__BackingFieldField;
            }
            set {
                if ((this.DiskUuidEnabledk__BackingFieldField.Equals(value) != true)) {
                    this.DiskUuidEnabledk__BackingFieldField = value;
                    this.RaisePropertyChanged("DiskUuidEnabledk__BackingField");
                }
            }
        }
    }
}

namespace vRanger.vRangerWCF {
    /// <summary>
    /// Tree node for exposure of object types and hiearchy
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InventoryNodeDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.FolderNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.HostSystemNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ResourcePoolNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VirtualMachineNodeDTO))]
    [System.SerializableAttribute()]
    public class InventoryNodeDTO : vRanger.vRangerWCF.VirtualizationDTO {

        private vRanger.vRangerWCF.InventoryNodeDTO[] _childrenField;

        private string _connectionNameField;

        private bool _isDrawnVisibleField;

        private vRanger.vRangerWCF.InventoryNodeDTO _parentField;

        private string _parentVirtualizationObjectRefIDField;

        private int _sortValueField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.InventoryNodeDTO[] _children {
            get {
                return this._childrenField;
            }
            set {
                if ((object.ReferenceEquals(this._childrenField, value) != true)) {
                    this._childrenField = value;
                    this.RaisePropertyChanged("_children");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _connectionName {
            get {
                return this._connectionNameField;
            }
            set {
                if ((object.ReferenceEquals(this._connectionNameField, value) != true)) {
                    this._connectionNameField = value;
                    this.RaisePropertyChanged("_connectionName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool _isDrawnVisible {
            get {
                return this._isDrawnVisibleField;
            }
            set {
                if ((this._isDrawnVisibleField.Equals(value) != true)) {
                    this._isDrawnVisibleField = value;
                    this.RaisePropertyChanged("_isDrawnVisible");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public vRanger.vRangerWCF.InventoryNodeDTO _parent {
            get {
                return this._parentField;
            }
            set {
                if ((object.ReferenceEquals(this._parentField, value) != true)) {
                    this._parentField = value;
                    this.RaisePropertyChanged("_parent");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string _parentVirtualizationObjectRefID {
            get {
                return this._parentVirtualizationObjectRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this._parentVirtualizationObjectRefIDField, value) != true)) {
                    this._parentVirtualizationObjectRefIDField = value;
                    this.RaisePropertyChanged("_parentVirtualizationObjectRefID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int _sortValue {
            get {
                return this._sortValueField;
            }
            set {
                if ((this._sortValueField.Equals(value) != true)) {
                    this._sortValueField = value;
                    this.RaisePropertyChanged("_sortValue");
                }
            }
        }
    }
}

namespace vRanger.vRangerWCF {
    /// <summary>
    /// DTO object that represents a datastore object
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatastoreDTO", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Facade.DTO")]
    [System.SerializableAttribute()]
    public class DatastoreDTO : vRanger.vRangerWCF.VirtualizationDTO {

        private string[] _associatedHostIDsField;

        private string BrowserRefIdk__BackingFieldField;

        private long CapacityInKBk__BackingFieldField;

        private long FreeSpaceInKBk__BackingFieldField;

        private string[] HostSystemVirtualizationObjectRefIDsk__BackingFieldField;

        private bool IsNask__BackingFieldField;

        private bool IsVmfsk__BackingFieldField;

        private string Pathk__BackingFieldField;

        private string URLk__BackingFieldField;

        private string[] VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string[] _associatedHostIDs {
            get {
                return this._associatedHostIDsField;
            }
            set {
                if ((object.ReferenceEquals(this._associatedHostIDsField, value) != true)) {
                    this._associatedHostIDsField = value;
                    this.RaisePropertyChanged("_associatedHostIDs");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<BrowserRefId>k__BackingField", IsRequired=true)]
        public string BrowserRefIdk__BackingField {
            get {
                return this.BrowserRefIdk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.BrowserRefIdk__BackingFieldField, value) != true)) {
                    this.BrowserRefIdk__BackingFieldField = value;
                    this.RaisePropertyChanged("BrowserRefIdk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<CapacityInKB>k__BackingField", IsRequired=true)]
        public long CapacityInKBk__BackingField {
            get {
                return this.CapacityInKBk__BackingFieldField;
            }
            set {
                if ((this.CapacityInKBk__BackingFieldField.Equals(value) != true)) {
                    this.CapacityInKBk__BackingFieldField = value;
                    this.RaisePropertyChanged("CapacityInKBk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<FreeSpaceInKB>k__BackingField", IsRequired=true)]
        public long FreeSpaceInKBk__BackingField {
            get {
                return this.FreeSpaceInKBk__BackingFieldField;
            }
            set {
                if ((this.FreeSpaceInKBk__BackingFieldField.Equals(value) != true)) {
                    this.FreeSpaceInKBk__BackingFieldField = value;
                    this.RaisePropertyChanged("FreeSpaceInKBk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<HostSystemVirtualizationObjectRefIDs>k__BackingField", IsRequired=true)]
        public string[] HostSystemVirtualizationObjectRefIDsk__BackingField {
            get {
                return this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField, value) != true)) {
                    this.HostSystemVirtualizationObjectRefIDsk__BackingFieldField = value;
                    this.RaisePropertyChanged("HostSystemVirtualizationObjectRefIDsk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<IsNas>k__BackingField", IsRequired=true)]
        public bool IsNask__BackingField {
            get {
                return this.IsNask__BackingFieldField;
            }
            set {
                if ((this.IsNask__BackingFieldField.Equals(value) != true)) {
                    this.IsNask__BackingFieldField = value;
                    this.RaisePropertyChanged("IsNask__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<IsVmfs>k__BackingField", IsRequired=true)]
        public bool IsVmfsk__BackingField {
            get {
                return this.IsVmfsk__BackingFieldField;
            }
            set {
                if ((this.IsVmfsk__BackingFieldField.Equals(value) != true)) {
                    this.IsVmfsk__BackingFieldField = value;
                    this.RaisePropertyChanged("IsVmfsk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<Path>k__BackingField", IsRequired=true)]
        public string Pathk__BackingField {
            get {
                return this.Pathk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.Pathk__BackingFieldField, value) != true)) {
                    this.Pathk__BackingFieldField = value;
                    this.RaisePropertyChanged("Pathk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<URL>k__BackingField", IsRequired=true)]
        public string URLk__BackingField {
            get {
                return this.URLk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.URLk__BackingFieldField, value) != true)) {
                    this.URLk__BackingFieldField = value;
                    this.RaisePropertyChanged("URLk__BackingField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="<VirtualMachineVirtualizationObjectRefIDs>k__BackingField", IsRequired=true)]
        public string[] VirtualMachineVirtualizationObjectRefIDsk__BackingField {
            get {
                return this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField, value) != true)) {
                    this.VirtualMachineVirtualizationObjectRefIDsk__BackingFieldField = value;
                    this.RaisePropertyChanged("VirtualMachineVirtualizationObjectRefIDsk__BackingField");
                }
            }
        }
    }
}

#pragma warning restore 1591
