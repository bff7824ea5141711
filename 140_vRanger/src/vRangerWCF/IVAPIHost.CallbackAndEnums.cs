namespace vRanger.vRangerWCF {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IVAPIHostCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ClientIdentifier", ReplyAction="http://tempuri.org/IVAPIHost/ClientIdentifierResponse")]
        System.Guid ClientIdentifier();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnRepositoryChanged")]
        void OnRepositoryChanged(RepositoryEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointVMChanged")]
        void OnSavePointVMChanged(SavePointVM e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnConnectionAdded")]
        void OnConnectionAdded(Connection e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnConnectionRemoved")]
        void OnConnectionRemoved(Connection e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnConnectionChanged")]
        void OnConnectionChanged(Connection e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnNoConnections")]
        void OnNoConnections();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryNodeAdded")]
        void OnInventoryNodeAdded(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryNodeRemoved")]
        void OnInventoryNodeRemoved(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryNodeChanged")]
        void OnInventoryNodeChanged(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryNodeMoved")]
        void OnInventoryNodeMoved(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryRefreshBegin")]
        void OnInventoryRefreshBegin();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryRootBeginLoad")]
        void OnInventoryRootBeginLoad(string ConnectionName);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnInventoryRootLoadFailure")]
        void OnInventoryRootLoadFailure(InventoryLoadFailureEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnHostLoadCompleted")]
        void OnHostLoadCompleted();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnBackupGroupAdded")]
        void OnBackupGroupAdded(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnBackupGroupRemoved")]
        void OnBackupGroupRemoved(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnBackupGroupChanged")]
        void OnBackupGroupChanged(Entity e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointAdded")]
        void OnSavePointAdded(SavePoint e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointRemoved")]
        void OnSavePointRemoved(SavePoint e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointChanged")]
        void OnSavePointChanged(SavePoint e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointAddedFailure")]
        void OnSavePointAddedFailure(SavePointExceptionEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointRemovedFailure")]
        void OnSavePointRemovedFailure(SavePointExceptionEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnSavePointChangedFailure")]
        void OnSavePointChangedFailure(SavePointExceptionEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnJobChanged")]
        void OnJobChanged(JobEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnJobTemplateChanged")]
        void OnJobTemplateChanged(JobTemplateEventArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IVAPIHost/OnJobTaskChanged")]
        void OnJobTaskChanged(Task e);
    }

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ImportOptions", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common." +
    "Enumerations")]
public enum ImportOptions {
    
    /// <summary>
    /// ReadWrite
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReadWrite,
    
    /// <summary>
    /// ReadOnly
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReadOnly,
    
    /// <summary>
    /// None
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    None,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="JobActionType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.E" +
    "numerations")]
public enum JobActionType {
    
    /// <summary>
    /// Normal backup/replication/deduplication
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    RunOnSchedule,
    
    /// <summary>
    /// Run Now options s
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    RunNow,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="JobStateType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enu" +
    "merations")]
public enum JobStateType {
    
    /// <summary>
    /// All jobs queued
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Queued,
    
    /// <summary>
    /// At least One job running
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Running,
    
    /// <summary>
    /// All jobs finished
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Completed,
    
    /// <summary>
    /// All jobs finished succesfully but at least one task encountered an exception
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CompletedWithWarning = 4,
    
    /// <summary>
    /// At least one executing job paused
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Paused = 5,
    
    /// <summary>
    /// All jobs
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All = -1,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="JobStatusType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enume" +
    "rations")]
public enum JobStatusType {
    
    /// <summary>
    /// Success
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Success,
    
    /// <summary>
    /// Failed
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Failed,
    
    /// <summary>
    /// Aborted
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Aborted,
    
    /// <summary>
    /// Canceled
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Canceled,
    
    /// <summary>
    /// None
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    None,
    
    /// <summary>
    /// Unknown
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="JobType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.Enume" +
    "rations")]
public enum JobType {
    
    /// <summary>
    /// Backup
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Backup,
    
    /// <summary>
    /// Replication
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Replication,
    
    /// <summary>
    /// Restore
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Restore,
    
    /// <summary>
    /// All
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="NotificationTypes", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Co" +
    "mmon.Enumerations")]
public enum NotificationTypes {
    
    
    /// <summary>
    /// object was added 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Add,
    
    
    /// <summary>
    /// object was edited
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Edit,
    
    
    /// <summary>
    /// object was deleted 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Remove,
    
    
    /// <summary>
    /// object level has changed 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Moved,
    
    
    /// <summary>
    /// object was run i.e. like schedule
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Run,
    
    
    /// <summary>
    /// object has run
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Finished,
    
    
    /// <summary>
    /// Not Used
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NotUsed,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="PowerStateTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Fa" +
    "cade.Enumerations")]
public enum PowerStateTypes {
    
    /// <summary>
    /// The virtual machine is in the poweredOn state.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    PoweredOn,
    
    /// <summary>
    /// The virtual machine is in the poweredOff state.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    PoweredOff,
    
    /// <summary>
    /// The virtual machine is in the suspended state.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Suspended,
    
    /// <summary>
    /// The power state of the virtual machine is unknown.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="PowerStates", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Commo" +
    "n.Enumerations")]
public enum PowerStates {
    
    /// <summary>
    /// VM is turned on
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    On,
    
    /// <summary>
    /// VM is turned off
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Off,
    
    /// <summary>
    /// VM is paused
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Paused,
    
    /// <summary>
    /// The power state of the virtual machine is unknown.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="RecurrenceType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Com" +
    "mon.Enumerations")]
public enum RecurrenceType {
    
    /// <summary>
    /// Daily
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Daily,
    
    /// <summary>
    /// Weekly
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Weekly,
    
    /// <summary>
    /// Monthly
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Monthly,
    
    /// <summary>
    /// Yearly
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Yearly,
    
    /// <summary>
    /// Interval
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Interval,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.FlagsAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="ReplicationFlags", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Com" +
    "mon.Enumerations")]
public enum ReplicationFlags {
    
    /// <summary>
    /// NoFlags
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NoFlags = 0,
    
    /// <summary>
    /// replicateOnlyPowerOn
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReplicatePoweredOnOnly = 1,
    
    /// <summary>
    /// checkDestinationFreeSpace
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CheckDestinationFreeSpace = 2,
    
    /// <summary>
    /// useCompression
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    UseCompression = 4,
    
    /// <summary>
    /// updateNotes
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    UpdateNotes = 8,
    
    /// <summary>
    /// enableGuestQuiescing
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    EnableGuestQuiescing = 16,
    
    /// <summary>
    /// EnableABM
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    EnableABM = 32,
    
    /// <summary>
    /// AllFlags
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AllFlags = 63,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ReplicationTypes", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Co" +
    "mmon.Enumerations")]
public enum ReplicationTypes {
    
    /// <summary>
    /// SnapshotRotation
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    SnapshotRotation,
    
    /// <summary>
    /// Differential
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Differential,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="RepositoryType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
    "on.Enumerations")]
public enum RepositoryType {
    
    /// <summary>
    /// CIFS
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CIFS,
    
    /// <summary>
    /// NFS
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NFS,
    
    /// <summary>
    /// FTP
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    FTP,
    
    /// <summary>
    /// SFTP
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    SFTP,
    
    /// <summary>
    /// CIFSNP
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CIFSNP,
    
    /// <summary>
    /// S3
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    S3,
    
    /// <summary>
    /// ALL
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ALL = 10,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.FlagsAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="RestoreFlags", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Com" +
    "mon.Enumerations")]
public enum RestoreFlags {
    
    /// <summary>
    /// NoFlags
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NoFlags = 0,
    
    /// <summary>
    /// ForceOverwrite
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ForceOverwrite = 1,
    
    /// <summary>
    /// ForcePowerOn
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ForcePowerOn = 2,
    
    /// <summary>
    /// UseFiber
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    UseFiber = 4,
    
    /// <summary>
    /// performNetworkRestoreOnFailure
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    PerformNetworkRestoreOnFailure = 8,
    
    /// <summary>
    /// AllFlags
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AllFlags = 31,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SavePointDeleteStatus", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Servic" +
    "es.Common.Enumerations")]
public enum SavePointDeleteStatus {
    
    /// <summary>
    /// Started
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Started,
    
    /// <summary>
    /// Running
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Running,
    
    /// <summary>
    /// Error
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Error,
    
    /// <summary>
    /// Complete
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Complete,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SavePointType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
    "on.Enumerations")]
public enum SavePointType {
    
    /// <summary>
    /// Native Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NativeSavePoint,
    
    /// <summary>
    /// Manifest Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ManifestSavePoint,
    
    /// <summary>
    /// Legacy Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    LegacySavePoint,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SavePointTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Fac" +
    "ade.Enumerations")]
public enum SavePointTypes {
    
    /// <summary>
    /// Native Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NativeSavePoint,
    
    /// <summary>
    /// Manifest Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ManifestSavePoint,
    
    /// <summary>
    /// Legacy Save Point
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    LegacySavePoint,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ScheduleRangeLimitType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Ser" +
    "vices.Common.Enumerations")]
public enum ScheduleRangeLimitType {
    
    /// <summary>
    /// No Limit
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NoLimit,
    
    /// <summary>
    /// Limit By Number Of Occurrences
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    LimitByNumberOfOccurrences,
    
    /// <summary>
    /// Limit By Date
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    LimitByDate,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ScheduleType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Co" +
    "mmon.Enumerations")]
public enum ScheduleType {
    
    /// <summary>
    /// Explicit
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Explicit,
    
    /// <summary>
    /// Calculated
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Calculated,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SharesLevel", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim40")]
public enum SharesLevel {
    
    /// <summary>
    /// low
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    low,
    
    /// <summary>
    /// normal
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    normal,
    
    /// <summary>
    /// high
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    high,
    
    /// <summary>
    /// custom
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    custom,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SharesLevel", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
public enum SharesLevel1 {
    
    /// <summary>
    /// low
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    low,
    
    /// <summary>
    /// normal
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    normal,
    
    /// <summary>
    /// high
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    high,
    
    /// <summary>
    /// custom
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    custom,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.FlagsAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Name="SnapshotType", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.vRanger.Fac" +
    "ade.Enumerations")]
public enum SnapshotType {
    
    /// <summary>
    /// The snapshot was either not created with vRanger or the vRanger metadata could not be parsed
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown = 1,
    
    /// <summary>
    /// The snapshot was created with Zalvitec third party tools like vSnap
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ThirdParty = 2,
    
    /// <summary>
    /// Running any job/task with vRanger will result in the vRanger snapshot type 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Zalvitec = 4,
    
    /// <summary>
    /// The snapshot was created during a full backup piped through VStor. This is not a native 
    /// VMware API snapshot. Hybrid snapshots have this marked as well.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    BackupFull = 8,
    
    /// <summary>
    /// The snapshot was created during a differential backup piped through VStor. This is not a native 
    /// VMware API snapshot. Hybrid snapshots have this marked as well.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    BackupDifferential = 16,
    
    /// <summary>
    /// The snapshot was created during an incremental backup piped through VStor. This is not a native 
    /// VMware API snapshot. 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    BackupIncremental = 32,
    
    /// <summary>
    /// The snapshot was created during a middle snapshot.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReplicationDifferential = 64,
    
    /// <summary>
    /// The snapshot was created during a replication and has an active/working VMware snapshot
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReplicationHybrid = 128,
    
    /// <summary>
    /// The snapshot was created during a replication or restore test
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ReplicationTest = 256,
    
    /// <summary>
    /// The snapshot was created during a restore poweroff
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Restore = 512,
    
    /// <summary>
    /// All non third party snapshots
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All = 1023,
    
    /// <summary>
    /// All vz snapshots
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AllVz = 1021,
    
    /// <summary>
    /// All non hybrid vz snapshots
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AllVzNonHybrid = 893,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SpaceSavingTechnologyType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API" +
    ".Services.Common.Enumerations")]
public enum SpaceSavingTechnologyType {
    
    /// <summary>
    /// None
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    None,
    
    /// <summary>
    /// Incremental
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Incremental,
    
    /// <summary>
    /// Differential
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Differential,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="SpaceSavingTechnologyTypes", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec" +
    ".vRanger.Facade.Jobs")]
public enum SpaceSavingTechnologyTypes {
    
    /// <summary>
    /// None
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    None,
    
    /// <summary>
    /// Incremental
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Incremental,
    
    /// <summary>
    /// Differential
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Differential,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="TaskStateType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
    "on.Enumerations")]
public enum TaskStateType {
    
    /// <summary>
    /// NotSet
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NotSet,
    
    /// <summary>
    /// Queued
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Queued,
    
    /// <summary>
    /// Running
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Running,
    
    /// <summary>
    /// Completed
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Completed,
    
    /// <summary>
    /// CompletedWithWarning
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CompletedWithWarning,
    
    /// <summary>
    /// Paused
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Paused,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="TaskStatusType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Co" +
    "mmon.Enumerations")]
public enum TaskStatusType {
    
    /// <summary>
    /// All
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All = -1,
    
    /// <summary>
    /// Success
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Success,
    
    /// <summary>
    /// Failed
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Failed,
    
    /// <summary>
    /// Aborted
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Aborted,
    
    /// <summary>
    /// Canceled
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Canceled,
    
    /// <summary>
    /// Unknown
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="TaskType", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common.E" +
    "numerations")]
public enum TaskType {
    
    /// <summary>
    /// Backup
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Backup,
    
    /// <summary>
    /// Restore
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Restore,
    
    /// <summary>
    /// Replication
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Replication,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="VMConnectionStates", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Service" +
    "s.Common.Enumerations")]
public enum VMConnectionStates {
    
    /// <summary>
    /// Connected
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Connected,
    
    /// <summary>
    /// Disconnected
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Disconnected,
    
    /// <summary>
    /// Inaccessible
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Inaccessible,
    
    /// <summary>
    /// Orphaned
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Orphaned,
    
    /// <summary>
    /// Unknown
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
    
    /// <summary>
    /// A non-functioning state
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NotResponding,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="VMDiskTypes", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services." +
    "Common.Enumerations")]
public enum VMDiskTypes {
    
    /// <summary>
    /// PhysicalRDM
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    PhysicalRdm,
    
    /// <summary>
    /// VirtualRDM
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    VirtualRdm,
    
    /// <summary>
    /// Virtual
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Virtual,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="VMVirtualDiskMode", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services" +
    ".Common.Enumerations")]
public enum VMVirtualDiskMode {
    
    /// <summary>
    /// unset
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    unset,
    
    /// <summary>
    /// persistent
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    persistent,
    
    /// <summary>
    /// independent_persistent
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    independent_persistent,
    
    /// <summary>
    /// independent_nonpersistent
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    independent_nonpersistent,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConnectionStateTypes", Namespace="http://schemas.datacontract.org/2004/07/Vizi" +
    "oncore.vRanger.Facade.Enumerations")]
public enum VirtualMachineConnectionStateTypes {
    
    /// <summary>
    /// The virtual machine is being provisioned and not yet ready for use.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Connected,
    
    /// <summary>
    /// vCenter Server is unable to communicate with the host. 
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Disconnected,
    
    /// <summary>
    /// The host is connected, but one or more configuration files cannot be accessed.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Inaccessible,
    
    /// <summary>
    /// The host is connected, but its configuration state cannot be determined by the vCenter Server system. The virtual machine has been recently removed from a host or a host has been removed from a cluster.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Orphaned,
    
    /// <summary>
    /// The connection state of the virtual machine cannot be determined.
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Unknown,
    
    /// <summary>
    /// A non-functioning state
    /// </summary>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    NotResponding,
}
}
