namespace Selrifen.Rubrik.Api
{
    using System = global::System;
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location
    {
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Location3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"all")]
        All = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"local")]
        Local = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MssqlDatabaseFileType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Data")]
        Data = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Log")]
        Log = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Filestream")]
        Filestream = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MssqlLogShippingListSortAttribute
    {
        [System.Runtime.Serialization.EnumMember(Value = @"secondaryDatabaseName")]
        SecondaryDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"primaryDatabaseName")]
        PrimaryDatabaseName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"lastAppliedPoint")]
        LastAppliedPoint = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"location")]
        Location = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MssqlLogShippingOkState
    {
        [System.Runtime.Serialization.EnumMember(Value = @"RESTORING")]
        RESTORING = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"STANDBY")]
        STANDBY = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum MssqlLogShippingStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"OK")]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Broken")]
        Broken = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Initializing")]
        Initializing = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Stale")]
        Stale = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum OperatingSystemType2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Operating_system_type3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UnixLike")]
        UnixLike = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Windows")]
        Windows = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Phase
    {
        [System.Runtime.Serialization.EnumMember(Value = @"PreBackup")]
        PreBackup = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"PostSnap")]
        PostSnap = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"PostBackup")]
        PostBackup = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RecoveryModel
    {
        [System.Runtime.Serialization.EnumMember(Value = @"SIMPLE")]
        SIMPLE = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FULL")]
        FULL = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BULK_LOGGED")]
        BULK_LOGGED = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RecoveryModel1
    {
        [System.Runtime.Serialization.EnumMember(Value = @"SIMPLE")]
        SIMPLE = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FULL")]
        FULL = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BULK_LOGGED")]
        BULK_LOGGED = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RefreshableObjectConnectionStatusType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Disconnected")]
        Disconnected = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Refreshing")]
        Refreshing = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Connected")]
        Connected = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BadlyConfigured")]
        BadlyConfigured = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Deleting")]
        Deleting = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Remote")]
        Remote = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Role
    {
        [System.Runtime.Serialization.EnumMember(Value = @"PRIMARY")]
        PRIMARY = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SECONDARY")]
        SECONDARY = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"RESOLVING")]
        RESOLVING = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RootType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Host")]
        Host = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WindowsCluster")]
        WindowsCluster = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ScriptErrorAction
    {
        [System.Runtime.Serialization.EnumMember(Value = @"abort")]
        Abort = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"continue")]
        Continue = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ShareType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"NFS")]
        NFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SMB")]
        SMB = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type
    {
        [System.Runtime.Serialization.EnumMember(Value = @"NFS")]
        NFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SMB")]
        SMB = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"NFS")]
        NFS = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SMB")]
        SMB = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ANY")]
        ANY = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NONE")]
        NONE = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SlaAssignment
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Derived")]
        Derived = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unassigned")]
        Unassigned = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SlaAssignment1
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Derived")]
        Derived = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unassigned")]
        Unassigned = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Derived")]
        Derived = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unassigned")]
        Unassigned = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment14
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Derived")]
        Derived = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unassigned")]
        Unassigned = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment5
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Derived")]
        Derived = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Direct")]
        Direct = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Unassigned")]
        Unassigned = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SnapshotConsistencyMandate
    {
        [System.Runtime.Serialization.EnumMember(Value = @"UNKNOWN")]
        UNKNOWN = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"INCONSISTENT")]
        INCONSISTENT = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CRASH_CONSISTENT")]
        CRASH_CONSISTENT = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"FILE_SYSTEM_CONSISTENT")]
        FILE_SYSTEM_CONSISTENT = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"VSS_CONSISTENT")]
        VSS_CONSISTENT = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"APP_CONSISTENT")]
        APP_CONSISTENT = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SortOrder
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"hostName")]
        HostName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"templateId")]
        TemplateId = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"includes")]
        Includes = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"excludes")]
        Excludes = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"exceptions")]
        Exceptions = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by1
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"hostCount")]
        HostCount = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"includes")]
        Includes = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"excludes")]
        Excludes = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"exceptions")]
        Exceptions = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"shareType")]
        ShareType = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by10
    {
        [System.Runtime.Serialization.EnumMember(Value = @"sourceDatabaseName")]
        SourceDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"sourceRecoveryPoint")]
        SourceRecoveryPoint = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"mountedDatabaseName")]
        MountedDatabaseName = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"creationDate")]
        CreationDate = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by11
    {
        [System.Runtime.Serialization.EnumMember(Value = @"secondaryDatabaseName")]
        SecondaryDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"primaryDatabaseName")]
        PrimaryDatabaseName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"lastAppliedPoint")]
        LastAppliedPoint = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"location")]
        Location = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by12
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by13
    {
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"moid")]
        Moid = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"folderPath")]
        FolderPath = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"infraPath")]
        InfraPath = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"hostname")]
        Hostname = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"sourceDatabaseName")]
        SourceDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"sourceRecoveryPoint")]
        SourceRecoveryPoint = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"mountedDatabaseName")]
        MountedDatabaseName = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"creationDate")]
        CreationDate = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by4
    {
        [System.Runtime.Serialization.EnumMember(Value = @"secondaryDatabaseName")]
        SecondaryDatabaseName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"primaryDatabaseName")]
        PrimaryDatabaseName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"lastAppliedPoint")]
        LastAppliedPoint = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"location")]
        Location = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by46
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by5
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by6
    {
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"moid")]
        Moid = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"folderPath")]
        FolderPath = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"infraPath")]
        InfraPath = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by7
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"hostName")]
        HostName = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"templateId")]
        TemplateId = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"effectiveSlaDomainName")]
        EffectiveSlaDomainName = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"includes")]
        Includes = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"excludes")]
        Excludes = 5,
        
        [System.Runtime.Serialization.EnumMember(Value = @"exceptions")]
        Exceptions = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by8
    {
        [System.Runtime.Serialization.EnumMember(Value = @"name")]
        Name = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"hostCount")]
        HostCount = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"includes")]
        Includes = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"excludes")]
        Excludes = 3,
        
        [System.Runtime.Serialization.EnumMember(Value = @"exceptions")]
        Exceptions = 4,
        
        [System.Runtime.Serialization.EnumMember(Value = @"shareType")]
        ShareType = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_by9
    {
        [System.Runtime.Serialization.EnumMember(Value = @"hostname")]
        Hostname = 0,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order1
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order27
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order4
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order5
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order6
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort_order7
    {
        [System.Runtime.Serialization.EnumMember(Value = @"asc")]
        Asc = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"desc")]
        Desc = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Status1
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
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Status2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"OK")]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Broken")]
        Broken = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Initializing")]
        Initializing = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Stale")]
        Stale = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Status3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"OK")]
        OK = 0,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Broken")]
        Broken = 1,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Initializing")]
        Initializing = 2,
        
        [System.Runtime.Serialization.EnumMember(Value = @"Stale")]
        Stale = 3,
    }
}
