namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum InstanceClass
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"UserDeployedRubrikOnCloudInstance")]
        UserDeployedRubrikOnCloudInstance = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TransientRubrikOnCloudInstance")]
        TransientRubrikOnCloudInstance = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UserInstantiatedInstance")]
        UserInstantiatedInstance = 2,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum KeyProtection
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"tpm")]
        Tpm = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"kmip")]
        Kmip = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location2
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location3
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location4
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location5
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location6
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ManagedVolumeState
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExportRequested")]
        ExportRequested = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Exporting")]
        Exporting = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Exported")]
        Exported = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UnexportRequested")]
        UnexportRequested = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unexporting")]
        Unexporting = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Destroyed")]
        Destroyed = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ResetRequested")]
        ResetRequested = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Resetting")]
        Resetting = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ResizeRequested")]
        ResizeRequested = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Resizing")]
        Resizing = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SnapshotRequested")]
        SnapshotRequested = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Snapshotting")]
        Snapshotting = 11,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Measure
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Duration")]
        Duration = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataTransferred")]
        DataTransferred = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDataProtected")]
        LogicalDataProtected = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalObjectSize")]
        LogicalObjectSize = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataStored")]
        DataStored = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NumFilesTransferred")]
        NumFilesTransferred = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"EffectiveThroughput")]
        EffectiveThroughput = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DedupRatio")]
        DedupRatio = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDedupRatio")]
        LogicalDedupRatio = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataReductionPercent")]
        DataReductionPercent = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDataReductionPercent")]
        LogicalDataReductionPercent = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskCount")]
        TaskCount = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SuccessfulTaskCount")]
        SuccessfulTaskCount = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CanceledTaskCount")]
        CanceledTaskCount = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FailedTaskCount")]
        FailedTaskCount = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AverageDuration")]
        AverageDuration = 15,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectCount")]
        ObjectCount = 16,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalLocalStorage")]
        TotalLocalStorage = 17,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalReplicaStorage")]
        TotalReplicaStorage = 18,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalArchiveStorage")]
        TotalArchiveStorage = 19,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LocalStorageGrowth")]
        LocalStorageGrowth = 20,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchiveStorageGrowth")]
        ArchiveStorageGrowth = 21,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicaStorageGrowth")]
        ReplicaStorageGrowth = 22,
        
        [System.Runtime.Serialization.EnumMember(Value = @"InComplianceCount")]
        InComplianceCount = 23,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NonComplianceCount")]
        NonComplianceCount = 24,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalSnapshots")]
        TotalSnapshots = 25,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MissedSnapshots")]
        MissedSnapshots = 26,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LocalSnapshots")]
        LocalSnapshots = 27,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicaSnapshots")]
        ReplicaSnapshots = 28,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchiveSnapshots")]
        ArchiveSnapshots = 29,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedTaskCountByStatus")]
        StackedTaskCountByStatus = 30,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedTotalData")]
        StackedTotalData = 31,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedTotalStorage")]
        StackedTotalStorage = 32,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedStorageGrowth")]
        StackedStorageGrowth = 33,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedSnapshotCount")]
        StackedSnapshotCount = 34,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedComplianceCountByStatus")]
        StackedComplianceCountByStatus = 35,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MountProtocol
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"NFS")]
        NFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CIFS")]
        CIFS = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MountStatus
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Available")]
        Available = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Mounting")]
        Mounting = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unmounting")]
        Unmounting = 3,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MountedDbFilter
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"sourceDatabaseName")]
        SourceDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"mountedDatabaseName")]
        MountedDatabaseName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"creationDate")]
        CreationDate = 2,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MssqlDatabaseFileType
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Data")]
        Data = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Log")]
        Log = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Filestream")]
        Filestream = 2,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum NetworkInterfaceType
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Management")]
        Management = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Data")]
        Data = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Service")]
        Service = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Other")]
        Other = 3,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum NetworkThrottleResourceId
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchivalEgress")]
        ArchivalEgress = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicationEgress")]
        ReplicationEgress = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Notification_type
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"AuthDomain")]
        AuthDomain = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Backup")]
        Backup = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Cluster")]
        Cluster = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Configuration")]
        Configuration = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Instantiation")]
        Instantiation = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Recovery")]
        Recovery = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaViolation")]
        SlaViolation = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ProtectionState")]
        ProtectionState = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Hardware")]
        Hardware = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Support")]
        Support = 9,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Notification_type2
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"AuthDomain")]
        AuthDomain = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Backup")]
        Backup = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Cluster")]
        Cluster = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Configuration")]
        Configuration = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Instantiation")]
        Instantiation = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Recovery")]
        Recovery = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaViolation")]
        SlaViolation = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ProtectionState")]
        ProtectionState = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Hardware")]
        Hardware = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Support")]
        Support = 9,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum NutanixSnapshotConsistencyMandate
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Automatic")]
        Automatic = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CrashConsistent")]
        CrashConsistent = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ApplicationConsistent")]
        ApplicationConsistent = 2,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ObjectType
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"AwsAccount")]
        AwsAccount = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ComputeCluster")]
        ComputeCluster = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataCenter")]
        DataCenter = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataStore")]
        DataStore = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Folder")]
        Folder = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervCluster")]
        HypervCluster = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervScvmm")]
        HypervScvmm = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervServer")]
        HypervServer = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LinuxHost")]
        LinuxHost = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlInstance")]
        MssqlInstance = 15,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlStandaloneDatabase")]
        MssqlStandaloneDatabase = 16,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NasHost")]
        NasHost = 17,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NfsHostShare")]
        NfsHostShare = 18,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixCluster")]
        NutanixCluster = 19,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 20,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OracleDatabase")]
        OracleDatabase = 21,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 22,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 23,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SmbHostShare")]
        SmbHostShare = 24,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArray")]
        StorageArray = 25,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolume")]
        StorageArrayVolume = 26,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 27,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Storm")]
        Storm = 28,
        
        [System.Runtime.Serialization.EnumMember(Value = @"vCenter")]
        VCenter = 29,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Vcd")]
        Vcd = 30,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrg")]
        VcdOrg = 31,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrgVdc")]
        VcdOrgVdc = 32,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdVapp")]
        VcdVapp = 33,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdVimServer")]
        VcdVimServer = 34,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 35,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VmwareHost")]
        VmwareHost = 36,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsCluster")]
        WindowsCluster = 37,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 38,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsHost")]
        WindowsHost = 39,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsVolumeGroup")]
        WindowsVolumeGroup = 40,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ObjectType1
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"scvmm")]
        Scvmm = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"host")]
        Host = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 3,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ObjectType2
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ObjectType3
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 1,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ObjectType4
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlDatabase")]
        MssqlDatabase = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 7,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"scvmm")]
        Scvmm = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"hostOrCluster")]
        HostOrCluster = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"cluster")]
        Cluster = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"host")]
        Host = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"vm")]
        Vm = 4,
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Object_type10
    {
        
        [System.Runtime.Serialization.EnumMember(Value = @"AwsAccount")]
        AwsAccount = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ComputeCluster")]
        ComputeCluster = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataCenter")]
        DataCenter = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataStore")]
        DataStore = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Ec2Instance")]
        Ec2Instance = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Folder")]
        Folder = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervCluster")]
        HypervCluster = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervScvmm")]
        HypervScvmm = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervServer")]
        HypervServer = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HypervVirtualMachine")]
        HypervVirtualMachine = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LinuxFileset")]
        LinuxFileset = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LinuxHost")]
        LinuxHost = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ManagedVolume")]
        ManagedVolume = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityDatabase")]
        MssqlAvailabilityDatabase = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlInstance")]
        MssqlInstance = 15,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlStandaloneDatabase")]
        MssqlStandaloneDatabase = 16,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NasHost")]
        NasHost = 17,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NfsHostShare")]
        NfsHostShare = 18,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixCluster")]
        NutanixCluster = 19,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixVirtualMachine")]
        NutanixVirtualMachine = 20,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OracleDatabase")]
        OracleDatabase = 21,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ShareFileset")]
        ShareFileset = 22,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 23,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SmbHostShare")]
        SmbHostShare = 24,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArray")]
        StorageArray = 25,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolume")]
        StorageArrayVolume = 26,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 27,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Storm")]
        Storm = 28,
        
        [System.Runtime.Serialization.EnumMember(Value = @"vCenter")]
        VCenter = 29,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Vcd")]
        Vcd = 30,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrg")]
        VcdOrg = 31,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdOrgVdc")]
        VcdOrgVdc = 32,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdVapp")]
        VcdVapp = 33,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VcdVimServer")]
        VcdVimServer = 34,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VirtualMachine")]
        VirtualMachine = 35,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VmwareHost")]
        VmwareHost = 36,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsCluster")]
        WindowsCluster = 37,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsFileset")]
        WindowsFileset = 38,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsHost")]
        WindowsHost = 39,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsVolumeGroup")]
        WindowsVolumeGroup = 40,
    }
}
