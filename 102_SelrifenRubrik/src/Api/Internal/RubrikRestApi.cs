namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    /// <summary>
    /// Web UI Column name
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Attribute {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Hour")]
        Hour = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Day")]
        Day = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Month")]
        Month = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Quarter")]
        Quarter = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Year")]
        Year = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskStatus")]
        TaskStatus = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskType")]
        TaskType = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Location")]
        Location = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectName")]
        ObjectName = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectType")]
        ObjectType = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ClusterLocation")]
        ClusterLocation = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ComplianceStatus")]
        ComplianceStatus = 12,
    }
    
    /// <summary>
    /// Connection status of the AWS account
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AwsAccountStatus {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Connected")]
        Connected = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Disconnected")]
        Disconnected = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Refreshing")]
        Refreshing = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Deleting")]
        Deleting = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DeletionFailed")]
        DeletionFailed = 4,
    }
    
    /// <summary>
    /// The attribute to sort the list of AWS EC2 instances by
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AwsEc2InstanceListSortAttribute {
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceId")]
        InstanceId = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceName")]
        InstanceName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceType")]
        InstanceType = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"accountName")]
        AccountName = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"region")]
        Region = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"slaAssignment")]
        SlaAssignment = 6,
    }
    
    /// <summary>
    /// Sort attribute for list of volumes of an EC2 instance
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AwsEc2InstanceStorageVolumeListSortAttribute {
        
        [System.Runtime.Serialization.EnumMember(Value = @"VolumePath")]
        VolumePath = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VolumeId")]
        VolumeId = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VolumeSize")]
        VolumeSize = 2,
    }
    
    /// <summary>
    /// The attribute to sort the list of objects by
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AwsObjectListSortAttribute {
        
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"accountName")]
        AccountName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceId")]
        InstanceId = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceName")]
        InstanceName = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"instanceType")]
        InstanceType = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"region")]
        Region = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"slaAssignment")]
        SlaAssignment = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"descendantCountEc2Instance")]
        DescendantCountEc2Instance = 8,
    }
    
    /// <summary>
    /// Source of Azure resource group info
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AzureResourceGroupInfoSource {
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataLocation")]
        DataLocation = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AzureAccountCredentials")]
        AzureAccountCredentials = 1,
    }
    
    /// <summary>
    /// Azure supported environments
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AzureSupportedEnvironment {
        
        [System.Runtime.Serialization.EnumMember(Value = @"AZURE")]
        AZURE = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AZURE_CHINA")]
        AZURE_CHINA = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AZURE_GERMANY")]
        AZURE_GERMANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AZURE_US_GOVERNMENT")]
        AZURE_US_GOVERNMENT = 3,
    }
    
    /// <summary>
    /// Chart Type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ChartType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Donut")]
        Donut = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VerticalBar")]
        VerticalBar = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"HorizontalBar")]
        HorizontalBar = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Line")]
        Line = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedVerticalBar")]
        StackedVerticalBar = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StackedHorizontalBar")]
        StackedHorizontalBar = 5,
    }
    
    /// <summary>
    /// Identifies whether an instance is being sourced from a snapshot or from an image
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CloudInstanceSource {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Snapshot")]
        Snapshot = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Image")]
        Image = 1,
    }
    
    /// <summary>
    /// The attribute to sort the list of Instant Recovery mounts by
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum CloudMountListSortAttribute {
        
        [System.Runtime.Serialization.EnumMember(Value = @"SourceVmName")]
        SourceVmName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LocationName")]
        LocationName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"InstanceType")]
        InstanceType = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CreatedBy")]
        CreatedBy = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Status")]
        Status = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SnapshotTime")]
        SnapshotTime = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CreationTime")]
        CreationTime = 6,
    }
    
    /// <summary>
    /// Cluster Location Type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ClusterLocation {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Local")]
        Local = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Remote")]
        Remote = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ClusterLocation1 {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Local")]
        Local = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Remote")]
        Remote = 1,
    }
    
    /// <summary>
    /// Web UI Column name
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Column {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Hour")]
        Hour = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Day")]
        Day = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Month")]
        Month = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Quarter")]
        Quarter = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Year")]
        Year = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SlaDomain")]
        SlaDomain = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicationTarget")]
        ReplicationTarget = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchivalTarget")]
        ArchivalTarget = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskStatus")]
        TaskStatus = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskType")]
        TaskType = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Location")]
        Location = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectName")]
        ObjectName = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectType")]
        ObjectType = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ClusterLocation")]
        ClusterLocation = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ComplianceStatus")]
        ComplianceStatus = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Organization")]
        Organization = 15,
        
        [System.Runtime.Serialization.EnumMember(Value = @"RecoveryPoint")]
        RecoveryPoint = 16,
        
        [System.Runtime.Serialization.EnumMember(Value = @"RecoveryPointType")]
        RecoveryPointType = 17,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Username")]
        Username = 18,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FailureReason")]
        FailureReason = 19,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SnapshotConsistency")]
        SnapshotConsistency = 20,
        
        [System.Runtime.Serialization.EnumMember(Value = @"QueuedTime")]
        QueuedTime = 21,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StartTime")]
        StartTime = 22,
        
        [System.Runtime.Serialization.EnumMember(Value = @"EndTime")]
        EndTime = 23,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Duration")]
        Duration = 24,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataTransferred")]
        DataTransferred = 25,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDataProtected")]
        LogicalDataProtected = 26,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalObjectSize")]
        LogicalObjectSize = 27,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataStored")]
        DataStored = 28,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NumFilesTransferred")]
        NumFilesTransferred = 29,
        
        [System.Runtime.Serialization.EnumMember(Value = @"EffectiveThroughput")]
        EffectiveThroughput = 30,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DedupRatio")]
        DedupRatio = 31,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDedupRatio")]
        LogicalDedupRatio = 32,
        
        [System.Runtime.Serialization.EnumMember(Value = @"DataReductionPercent")]
        DataReductionPercent = 33,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LogicalDataReductionPercent")]
        LogicalDataReductionPercent = 34,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TaskCount")]
        TaskCount = 35,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SuccessfulTaskCount")]
        SuccessfulTaskCount = 36,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CanceledTaskCount")]
        CanceledTaskCount = 37,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FailedTaskCount")]
        FailedTaskCount = 38,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AverageDuration")]
        AverageDuration = 39,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ObjectCount")]
        ObjectCount = 40,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalLocalStorage")]
        TotalLocalStorage = 41,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalReplicaStorage")]
        TotalReplicaStorage = 42,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalArchiveStorage")]
        TotalArchiveStorage = 43,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LocalStorageGrowth")]
        LocalStorageGrowth = 44,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchiveStorageGrowth")]
        ArchiveStorageGrowth = 45,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicaStorageGrowth")]
        ReplicaStorageGrowth = 46,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ProtectedOn")]
        ProtectedOn = 47,
        
        [System.Runtime.Serialization.EnumMember(Value = @"InComplianceCount")]
        InComplianceCount = 48,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NonComplianceCount")]
        NonComplianceCount = 49,
        
        [System.Runtime.Serialization.EnumMember(Value = @"TotalSnapshots")]
        TotalSnapshots = 50,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MissedSnapshots")]
        MissedSnapshots = 51,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LocalSnapshots")]
        LocalSnapshots = 52,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReplicaSnapshots")]
        ReplicaSnapshots = 53,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ArchiveSnapshots")]
        ArchiveSnapshots = 54,
        
        [System.Runtime.Serialization.EnumMember(Value = @"LastSnapshot")]
        LastSnapshot = 55,
    }
    
    /// <summary>
    /// Compliance status of the object
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ComplianceStatus {
        
        [System.Runtime.Serialization.EnumMember(Value = @"InCompliance")]
        InCompliance = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NonCompliance")]
        NonCompliance = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unprotected")]
        Unprotected = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ConnectionStatus {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Connected")]
        Connected = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Connecting")]
        Connecting = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Disconnected")]
        Disconnected = 2,
    }
    
    /// <summary>
    /// Data location ownership status
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum DataLocationOwnershipStatus {
        
        [System.Runtime.Serialization.EnumMember(Value = @"OwnerActive")]
        OwnerActive = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Paused")]
        Paused = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Reader")]
        Reader = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Deleted")]
        Deleted = 3,
    }
    
    /// <summary>
    /// Data source type of the widget
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum DataSourceType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ProtectionTasks")]
        ProtectionTasks = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"GlobalObject")]
        GlobalObject = 1,
    }
    
    /// <summary>
    /// Event types.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Event_type {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Archive")]
        Archive = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Audit")]
        Audit = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"AuthDomain")]
        AuthDomain = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Backup")]
        Backup = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CloudNativeSource")]
        CloudNativeSource = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Configuration")]
        Configuration = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Diagnostic")]
        Diagnostic = 6,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Instantiate")]
        Instantiate = 7,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Maintenance")]
        Maintenance = 8,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NutanixCluster")]
        NutanixCluster = 9,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Recovery")]
        Recovery = 10,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Replication")]
        Replication = 11,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StorageArray")]
        StorageArray = 12,
        
        [System.Runtime.Serialization.EnumMember(Value = @"System")]
        System = 13,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Vcd")]
        Vcd = 14,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VCenter")]
        VCenter = 15,
    }
    
    /// <summary>
    /// The intended export mode for the vApp export.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Export_mode {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExportToNewVapp")]
        ExportToNewVapp = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExportToTargetVapp")]
        ExportToTargetVapp = 1,
    }
    
    /// <summary>
    /// The intended export mode.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Export_mode2 {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExportToNewVapp")]
        ExportToNewVapp = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExportToTargetVapp")]
        ExportToTargetVapp = 1,
    }
    
    /// <summary>
    /// File system type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum FileSystemType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"NTFS")]
        NTFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ReFS")]
        ReFS = 1,
    }
    
    /// <summary>
    /// The retrieval tier for the Glacier job
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GlacierRetrievalTier {
        
        [System.Runtime.Serialization.EnumMember(Value = @"BulkRetrieval")]
        BulkRetrieval = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"StandardRetrieval")]
        StandardRetrieval = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ExpeditedRetrieval")]
        ExpeditedRetrieval = 2,
    }
    
    /// <summary>
    /// The type of operation for the Glacier vault lock
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GlacierVaultLockOperationType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Complete")]
        Complete = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Abort")]
        Abort = 1,
    }
    
    /// <summary>
    /// Status of the Glacier vault lock
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GlacierVaultLockStatusType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unlocked")]
        Unlocked = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"InProgress")]
        InProgress = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Locked")]
        Locked = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GuestOsType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Linux")]
        Linux = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum GuestOsType1 {
        
        [System.Runtime.Serialization.EnumMember(Value = @"Linux")]
        Linux = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 2,
    }
    
}
