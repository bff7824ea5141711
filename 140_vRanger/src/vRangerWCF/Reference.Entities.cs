namespace vRanger.vRangerWCF {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Entity", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.VMEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.HostEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.BackupGroupEntity))]
    public class Entity : Virtualization {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Entity[] ChildEntitiesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EntityType EntityTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginatingConnectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Entity ParentEntityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentVirtualizationObjectRefIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UserVisibleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Entity[] ChildEntities {
            get {
                return this.ChildEntitiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildEntitiesField, value) != true)) {
                    this.ChildEntitiesField = value;
                    this.RaisePropertyChanged("ChildEntities");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityType EntityType {
            get {
                return this.EntityTypeField;
            }
            set {
                if ((this.EntityTypeField.Equals(value) != true)) {
                    this.EntityTypeField = value;
                    this.RaisePropertyChanged("EntityType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OriginatingConnection {
            get {
                return this.OriginatingConnectionField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginatingConnectionField, value) != true)) {
                    this.OriginatingConnectionField = value;
                    this.RaisePropertyChanged("OriginatingConnection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Entity ParentEntity {
            get {
                return this.ParentEntityField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentEntityField, value) != true)) {
                    this.ParentEntityField = value;
                    this.RaisePropertyChanged("ParentEntity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentVirtualizationObjectRefID {
            get {
                return this.ParentVirtualizationObjectRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentVirtualizationObjectRefIDField, value) != true)) {
                    this.ParentVirtualizationObjectRefIDField = value;
                    this.RaisePropertyChanged("ParentVirtualizationObjectRefID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UserVisible {
            get {
                return this.UserVisibleField;
            }
            set {
                if ((this.UserVisibleField.Equals(value) != true)) {
                    this.UserVisibleField = value;
                    this.RaisePropertyChanged("UserVisible");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMEntity", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    public class VMEntity : Entity {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ConfigFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private VMConnectionStates ConnectionStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DiskFilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuestFullNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuestIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsVssEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogDirectoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HostEntity ParentHostSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PowerStates PowerStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool QuiesceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Snapshot RootSnapshotField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SnapshotDirectoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SuspendDirectoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VMConfigNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VMConfigVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VMPathNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ConfigFiles {
            get {
                return this.ConfigFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigFilesField, value) != true)) {
                    this.ConfigFilesField = value;
                    this.RaisePropertyChanged("ConfigFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VMConnectionStates ConnectionState {
            get {
                return this.ConnectionStateField;
            }
            set {
                if ((this.ConnectionStateField.Equals(value) != true)) {
                    this.ConnectionStateField = value;
                    this.RaisePropertyChanged("ConnectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DiskFiles {
            get {
                return this.DiskFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskFilesField, value) != true)) {
                    this.DiskFilesField = value;
                    this.RaisePropertyChanged("DiskFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GuestFullName {
            get {
                return this.GuestFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GuestFullNameField, value) != true)) {
                    this.GuestFullNameField = value;
                    this.RaisePropertyChanged("GuestFullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GuestID {
            get {
                return this.GuestIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GuestIDField, value) != true)) {
                    this.GuestIDField = value;
                    this.RaisePropertyChanged("GuestID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVssEnabled {
            get {
                return this.IsVssEnabledField;
            }
            set {
                if ((this.IsVssEnabledField.Equals(value) != true)) {
                    this.IsVssEnabledField = value;
                    this.RaisePropertyChanged("IsVssEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogDirectory {
            get {
                return this.LogDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.LogDirectoryField, value) != true)) {
                    this.LogDirectoryField = value;
                    this.RaisePropertyChanged("LogDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HostEntity ParentHostSystem {
            get {
                return this.ParentHostSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentHostSystemField, value) != true)) {
                    this.ParentHostSystemField = value;
                    this.RaisePropertyChanged("ParentHostSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PowerStates PowerState {
            get {
                return this.PowerStateField;
            }
            set {
                if ((this.PowerStateField.Equals(value) != true)) {
                    this.PowerStateField = value;
                    this.RaisePropertyChanged("PowerState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Quiesce {
            get {
                return this.QuiesceField;
            }
            set {
                if ((this.QuiesceField.Equals(value) != true)) {
                    this.QuiesceField = value;
                    this.RaisePropertyChanged("Quiesce");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Snapshot RootSnapshot {
            get {
                return this.RootSnapshotField;
            }
            set {
                if ((object.ReferenceEquals(this.RootSnapshotField, value) != true)) {
                    this.RootSnapshotField = value;
                    this.RaisePropertyChanged("RootSnapshot");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SnapshotDirectory {
            get {
                return this.SnapshotDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.SnapshotDirectoryField, value) != true)) {
                    this.SnapshotDirectoryField = value;
                    this.RaisePropertyChanged("SnapshotDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SuspendDirectory {
            get {
                return this.SuspendDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.SuspendDirectoryField, value) != true)) {
                    this.SuspendDirectoryField = value;
                    this.RaisePropertyChanged("SuspendDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UUID {
            get {
                return this.UUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UUIDField, value) != true)) {
                    this.UUIDField = value;
                    this.RaisePropertyChanged("UUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMConfigName {
            get {
                return this.VMConfigNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VMConfigNameField, value) != true)) {
                    this.VMConfigNameField = value;
                    this.RaisePropertyChanged("VMConfigName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMConfigVersion {
            get {
                return this.VMConfigVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VMConfigVersionField, value) != true)) {
                    this.VMConfigVersionField = value;
                    this.RaisePropertyChanged("VMConfigVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMPathName {
            get {
                return this.VMPathNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VMPathNameField, value) != true)) {
                    this.VMPathNameField = value;
                    this.RaisePropertyChanged("VMPathName");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostEntity", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    public class HostEntity : Entity {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HostConnectionStates ConnectionStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomainNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HostConnectionStates HostConnectionStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Net.IPAddress[] IPAddressesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MaintenanceModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumCPUCoresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumCPUPackagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductLineIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Entity ResourcePoolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private VMEntity[] VMCollectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Entity VMFolderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] VirtualMachineVirtualizationObjectRefIDsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HostConnectionStates ConnectionState {
            get {
                return this.ConnectionStateField;
            }
            set {
                if ((this.ConnectionStateField.Equals(value) != true)) {
                    this.ConnectionStateField = value;
                    this.RaisePropertyChanged("ConnectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomainName {
            get {
                return this.DomainNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainNameField, value) != true)) {
                    this.DomainNameField = value;
                    this.RaisePropertyChanged("DomainName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HostConnectionStates HostConnectionState {
            get {
                return this.HostConnectionStateField;
            }
            set {
                if ((this.HostConnectionStateField.Equals(value) != true)) {
                    this.HostConnectionStateField = value;
                    this.RaisePropertyChanged("HostConnectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Net.IPAddress[] IPAddresses {
            get {
                return this.IPAddressesField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressesField, value) != true)) {
                    this.IPAddressesField = value;
                    this.RaisePropertyChanged("IPAddresses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MaintenanceMode {
            get {
                return this.MaintenanceModeField;
            }
            set {
                if ((this.MaintenanceModeField.Equals(value) != true)) {
                    this.MaintenanceModeField = value;
                    this.RaisePropertyChanged("MaintenanceMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumCPUCores {
            get {
                return this.NumCPUCoresField;
            }
            set {
                if ((this.NumCPUCoresField.Equals(value) != true)) {
                    this.NumCPUCoresField = value;
                    this.RaisePropertyChanged("NumCPUCores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumCPUPackages {
            get {
                return this.NumCPUPackagesField;
            }
            set {
                if ((this.NumCPUPackagesField.Equals(value) != true)) {
                    this.NumCPUPackagesField = value;
                    this.RaisePropertyChanged("NumCPUPackages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductLineId {
            get {
                return this.ProductLineIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductLineIdField, value) != true)) {
                    this.ProductLineIdField = value;
                    this.RaisePropertyChanged("ProductLineId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Entity ResourcePool {
            get {
                return this.ResourcePoolField;
            }
            set {
                if ((object.ReferenceEquals(this.ResourcePoolField, value) != true)) {
                    this.ResourcePoolField = value;
                    this.RaisePropertyChanged("ResourcePool");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VMEntity[] VMCollection {
            get {
                return this.VMCollectionField;
            }
            set {
                if ((object.ReferenceEquals(this.VMCollectionField, value) != true)) {
                    this.VMCollectionField = value;
                    this.RaisePropertyChanged("VMCollection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Entity VMFolder {
            get {
                return this.VMFolderField;
            }
            set {
                if ((object.ReferenceEquals(this.VMFolderField, value) != true)) {
                    this.VMFolderField = value;
                    this.RaisePropertyChanged("VMFolder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] VirtualMachineVirtualizationObjectRefIDs {
            get {
                return this.VirtualMachineVirtualizationObjectRefIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineVirtualizationObjectRefIDsField, value) != true)) {
                    this.VirtualMachineVirtualizationObjectRefIDsField = value;
                    this.RaisePropertyChanged("VirtualMachineVirtualizationObjectRefIDs");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupGroupEntity", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    public class BackupGroupEntity : Entity {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BackupGroupMemberEntity[] MembersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BackupGroupMemberEntity[] Members {
            get {
                return this.MembersField;
            }
            set {
                if ((object.ReferenceEquals(this.MembersField, value) != true)) {
                    this.MembersField = value;
                    this.RaisePropertyChanged("Members");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupGroupMemberEntity", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    public class BackupGroupMemberEntity : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvNodeRefIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid InvSrcConnIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NodeNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvNodeRefID {
            get {
                return this.InvNodeRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this.InvNodeRefIDField, value) != true)) {
                    this.InvNodeRefIDField = value;
                    this.RaisePropertyChanged("InvNodeRefID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid InvSrcConnID {
            get {
                return this.InvSrcConnIDField;
            }
            set {
                if ((this.InvSrcConnIDField.Equals(value) != true)) {
                    this.InvSrcConnIDField = value;
                    this.RaisePropertyChanged("InvSrcConnID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NodeName {
            get {
                return this.NodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.NodeNameField, value) != true)) {
                    this.NodeNameField = value;
                    this.RaisePropertyChanged("NodeName");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Datastore", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.InventoryService" +
        "", IsReference=true)]
    public class Datastore : Virtualization {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CapacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FreeSpaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsVmfsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string URLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UUIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Capacity {
            get {
                return this.CapacityField;
            }
            set {
                if ((this.CapacityField.Equals(value) != true)) {
                    this.CapacityField = value;
                    this.RaisePropertyChanged("Capacity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FreeSpace {
            get {
                return this.FreeSpaceField;
            }
            set {
                if ((this.FreeSpaceField.Equals(value) != true)) {
                    this.FreeSpaceField = value;
                    this.RaisePropertyChanged("FreeSpace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNas {
            get {
                return this.IsNasField;
            }
            set {
                if ((this.IsNasField.Equals(value) != true)) {
                    this.IsNasField = value;
                    this.RaisePropertyChanged("IsNas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVmfs {
            get {
                return this.IsVmfsField;
            }
            set {
                if ((this.IsVmfsField.Equals(value) != true)) {
                    this.IsVmfsField = value;
                    this.RaisePropertyChanged("IsVmfs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string URL {
            get {
                return this.URLField;
            }
            set {
                if ((object.ReferenceEquals(this.URLField, value) != true)) {
                    this.URLField = value;
                    this.RaisePropertyChanged("URL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UUID {
            get {
                return this.UUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UUIDField, value) != true)) {
                    this.UUIDField = value;
                    this.RaisePropertyChanged("UUID");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManifestFile", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.RepositoryServic" +
        "e", IsReference=true)]
    public class ManifestFile : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateTimeStampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DedupEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FileMapEntryLine[] FileMapsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid JobIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid JobTaskIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid JobTemplateIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelativePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetentionCounterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SetIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SpaceSavingTechnologyType SpaceSavingTechnologyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ThresholdCounterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualMachineIdentifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vRangerVersionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTimeStamp {
            get {
                return this.DateTimeStampField;
            }
            set {
                if ((this.DateTimeStampField.Equals(value) != true)) {
                    this.DateTimeStampField = value;
                    this.RaisePropertyChanged("DateTimeStamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DedupEnabled {
            get {
                return this.DedupEnabledField;
            }
            set {
                if ((this.DedupEnabledField.Equals(value) != true)) {
                    this.DedupEnabledField = value;
                    this.RaisePropertyChanged("DedupEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FileMapEntryLine[] FileMaps {
            get {
                return this.FileMapsField;
            }
            set {
                if ((object.ReferenceEquals(this.FileMapsField, value) != true)) {
                    this.FileMapsField = value;
                    this.RaisePropertyChanged("FileMaps");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobID {
            get {
                return this.JobIDField;
            }
            set {
                if ((this.JobIDField.Equals(value) != true)) {
                    this.JobIDField = value;
                    this.RaisePropertyChanged("JobID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobTaskID {
            get {
                return this.JobTaskIDField;
            }
            set {
                if ((this.JobTaskIDField.Equals(value) != true)) {
                    this.JobTaskIDField = value;
                    this.RaisePropertyChanged("JobTaskID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid JobTemplateID {
            get {
                return this.JobTemplateIDField;
            }
            set {
                if ((this.JobTemplateIDField.Equals(value) != true)) {
                    this.JobTemplateIDField = value;
                    this.RaisePropertyChanged("JobTemplateID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key {
            get {
                return this.KeyField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyField, value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativePath {
            get {
                return this.RelativePathField;
            }
            set {
                if ((object.ReferenceEquals(this.RelativePathField, value) != true)) {
                    this.RelativePathField = value;
                    this.RaisePropertyChanged("RelativePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetentionCounter {
            get {
                return this.RetentionCounterField;
            }
            set {
                if ((this.RetentionCounterField.Equals(value) != true)) {
                    this.RetentionCounterField = value;
                    this.RaisePropertyChanged("RetentionCounter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SetIndex {
            get {
                return this.SetIndexField;
            }
            set {
                if ((this.SetIndexField.Equals(value) != true)) {
                    this.SetIndexField = value;
                    this.RaisePropertyChanged("SetIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SpaceSavingTechnologyType SpaceSavingTechnologyType {
            get {
                return this.SpaceSavingTechnologyTypeField;
            }
            set {
                if ((this.SpaceSavingTechnologyTypeField.Equals(value) != true)) {
                    this.SpaceSavingTechnologyTypeField = value;
                    this.RaisePropertyChanged("SpaceSavingTechnologyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ThresholdCounter {
            get {
                return this.ThresholdCounterField;
            }
            set {
                if ((this.ThresholdCounterField.Equals(value) != true)) {
                    this.ThresholdCounterField = value;
                    this.RaisePropertyChanged("ThresholdCounter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualMachineIdentifier {
            get {
                return this.VirtualMachineIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineIdentifierField, value) != true)) {
                    this.VirtualMachineIdentifierField = value;
                    this.RaisePropertyChanged("VirtualMachineIdentifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vRangerVersion {
            get {
                return this.vRangerVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.vRangerVersionField, value) != true)) {
                    this.vRangerVersionField = value;
                    this.RaisePropertyChanged("vRangerVersion");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsAddressBook", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common" +
        "", IsReference=true)]
    public class ConfigOptionsAddressBook : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Connection", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.ConnectionServ" +
        "ice", IsReference=true)]
    public class Connection : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ConnectableType ConnectionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SdkPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SshPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConnectableType ConnectionType {
            get {
                return this.ConnectionTypeField;
            }
            set {
                if ((this.ConnectionTypeField.Equals(value) != true)) {
                    this.ConnectionTypeField = value;
                    this.RaisePropertyChanged("ConnectionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host {
            get {
                return this.HostField;
            }
            set {
                if ((object.ReferenceEquals(this.HostField, value) != true)) {
                    this.HostField = value;
                    this.RaisePropertyChanged("Host");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SdkPort {
            get {
                return this.SdkPortField;
            }
            set {
                if ((this.SdkPortField.Equals(value) != true)) {
                    this.SdkPortField = value;
                    this.RaisePropertyChanged("SdkPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SshPort {
            get {
                return this.SshPortField;
            }
            set {
                if ((this.SshPortField.Equals(value) != true)) {
                    this.SshPortField = value;
                    this.RaisePropertyChanged("SshPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User {
            get {
                return this.UserField;
            }
            set {
                if ((object.ReferenceEquals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }
    }
}
