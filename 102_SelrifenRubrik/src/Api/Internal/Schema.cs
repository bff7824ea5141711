namespace Selrifen.Rubrik.Api.Internal {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RefreshableObjectConnectionStatusType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Disconnected")]
        Disconnected = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Refreshing")]
        Refreshing = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Connected")]
        Connected = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "BadlyConfigured")]
        BadlyConfigured = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Deleting")]
        Deleting = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Remote")]
        Remote = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RegistrationRequirement
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RegistrationRequired")]
        RegistrationRequired = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RegistrationNotRequired")]
        RegistrationNotRequired = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SuggestRegistration")]
        SuggestRegistration = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SuggestRegistrationAllowFailure")]
        SuggestRegistrationAllowFailure = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportSnapshotConsistency
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Inconsistent")]
        Inconsistent = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CrashConsistent")]
        CrashConsistent = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "FileSystemConsistent")]
        FileSystemConsistent = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VssConsistent")]
        VssConsistent = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "AppConsistent")]
        AppConsistent = 4,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportSubscriptionStatus
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Active")]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Suspended")]
        Suspended = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unknown")]
        Unknown = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportTemplate
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksDetails")]
        ProtectionTasksDetails = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksSummary")]
        ProtectionTasksSummary = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SystemCapacity")]
        SystemCapacity = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SlaComplianceSummary")]
        SlaComplianceSummary = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportTemplateName
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CapacityOverTime")]
        CapacityOverTime = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ObjectProtectionSummary")]
        ObjectProtectionSummary = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksDetails")]
        ProtectionTasksDetails = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksSummary")]
        ProtectionTasksSummary = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RecoveryTasksDetails")]
        RecoveryTasksDetails = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SlaComplianceSummary")]
        SlaComplianceSummary = 5,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SystemCapacity")]
        SystemCapacity = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Canned")]
        Canned = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Custom")]
        Custom = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportUpdateStatus
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Updating")]
        Updating = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Ready")]
        Ready = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Report_template
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CapacityOverTime")]
        CapacityOverTime = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ObjectProtectionSummary")]
        ObjectProtectionSummary = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksDetails")]
        ProtectionTasksDetails = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksSummary")]
        ProtectionTasksSummary = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RecoveryTasksDetails")]
        RecoveryTasksDetails = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SlaComplianceSummary")]
        SlaComplianceSummary = 5,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SystemCapacity")]
        SystemCapacity = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Report_template3
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CapacityOverTime")]
        CapacityOverTime = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ObjectProtectionSummary")]
        ObjectProtectionSummary = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksDetails")]
        ProtectionTasksDetails = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ProtectionTasksSummary")]
        ProtectionTasksSummary = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RecoveryTasksDetails")]
        RecoveryTasksDetails = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SlaComplianceSummary")]
        SlaComplianceSummary = 5,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SystemCapacity")]
        SystemCapacity = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Report_type
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Canned")]
        Canned = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Custom")]
        Custom = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Report_type2
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Canned")]
        Canned = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Custom")]
        Custom = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportableObjectType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Ec2Instance")]
        Ec2Instance = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "HypervVirtualMachine")]
        HypervVirtualMachine = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LinuxFileset")]
        LinuxFileset = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ManagedVolume")]
        ManagedVolume = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Mssql")]
        Mssql = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NutanixVirtualMachine")]
        NutanixVirtualMachine = 5,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "OracleDatabase")]
        OracleDatabase = 6,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ShareFileset")]
        ShareFileset = 7,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "StorageArrayVolumeGroup")]
        StorageArrayVolumeGroup = 8,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VcdVapp")]
        VcdVapp = 9,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VmwareVirtualMachine")]
        VmwareVirtualMachine = 10,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WindowsFileset")]
        WindowsFileset = 11,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WindowsVolumeGroup")]
        WindowsVolumeGroup = 12,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ReportableTaskType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Backup")]
        Backup = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LogBackup")]
        LogBackup = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Replication")]
        Replication = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LogReplication")]
        LogReplication = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Archival")]
        Archival = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LogArchival")]
        LogArchival = 5,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LogShipping")]
        LogShipping = 6,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "LiveMount")]
        LiveMount = 7,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "InstantRecovery")]
        InstantRecovery = 8,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Export")]
        Export = 9,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Restore")]
        Restore = 10,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "DownloadFile")]
        DownloadFile = 11,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RestoreFile")]
        RestoreFile = 12,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Resource_id
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ArchivalEgress")]
        ArchivalEgress = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ReplicationEgress")]
        ReplicationEgress = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Resource_id2
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ArchivalEgress")]
        ArchivalEgress = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ReplicationEgress")]
        ReplicationEgress = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Role
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "PRIMARY")]
        PRIMARY = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SECONDARY")]
        SECONDARY = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "RESOLVING")]
        RESOLVING = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum RootType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Host")]
        Host = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "WindowsCluster")]
        WindowsCluster = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "MssqlAvailabilityGroup")]
        MssqlAvailabilityGroup = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ScriptErrorAction
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "abort")]
        Abort = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "continue")]
        Continue = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SearchProperty
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "name")]
        Name = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "location")]
        Location = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "slaDomain")]
        SlaDomain = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ShareType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ANY")]
        ANY = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NONE")]
        NONE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type2
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type3
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type7
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "ANY")]
        ANY = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NONE")]
        NONE = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Share_type8
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "NFS")]
        NFS = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "SMB")]
        SMB = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SlaAssignment
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SlaAssignment1
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment10
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment11
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment12
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment13
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment15
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment16
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment17
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment18
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment19
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment2
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment20
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment21
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment3
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment33
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment4
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment5
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment6
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment7
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment8
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sla_assignment9
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Derived")]
        Derived = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Direct")]
        Direct = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "Unassigned")]
        Unassigned = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SnapshotConsistencyMandate
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "UNKNOWN")]
        UNKNOWN = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "INCONSISTENT")]
        INCONSISTENT = 1,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "CRASH_CONSISTENT")]
        CRASH_CONSISTENT = 2,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "FILE_SYSTEM_CONSISTENT")]
        FILE_SYSTEM_CONSISTENT = 3,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "VSS_CONSISTENT")]
        VSS_CONSISTENT = 4,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "APP_CONSISTENT")]
        APP_CONSISTENT = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SnapshotLocation
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "all")]
        All = 0,
        [System.Runtime.Serialization.EnumMemberAttribute(Value = "local")]
        Local = 1,
    }
}
