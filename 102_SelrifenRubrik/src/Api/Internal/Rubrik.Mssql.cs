#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings
    
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlAdaptiveThrottlingSettings
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hostIoLatencyThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HostIoLatencyThreshold { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("cpuUtilizationThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CpuUtilizationThreshold { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlAdaptiveThrottlingSettings FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlAdaptiveThrottlingSettings>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlAvailabilityGroupSummary
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlAvailabilityGroupSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlAvailabilityGroupSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlAvailabilityGroupSummaryListResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlAvailabilityGroupSummary> Data { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlAvailabilityGroupSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlAvailabilityGroupSummaryListResponse>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlAvailabilityGroupUpdate
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlAvailabilityGroupUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlAvailabilityGroupUpdate>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbDefaults
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long LogBackupFrequencyInSeconds { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbDefaults FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbDefaults>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbDetail
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("rootProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("instanceId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InstanceId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("instanceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InstanceName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Always)]
        public bool CopyOnly { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public int LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("logBackupRetentionHours", Required = Newtonsoft.Json.Required.Always)]
        public int LogBackupRetentionHours { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isLiveMount", Required = Newtonsoft.Json.Required.Always)]
        public bool IsLiveMount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isLogShippingSecondary", Required = Newtonsoft.Json.Required.Always)]
        public bool IsLogShippingSecondary { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("recoveryModel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryModel? RecoveryModel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("state", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("hasPermissions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isInAvailabilityGroup", Required = Newtonsoft.Json.Required.Always)]
        public bool IsInAvailabilityGroup { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("availabilityGroupId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailabilityGroupId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("snapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int SnapshotCount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isLocal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLocal { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isStandby", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsStandby { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("replicas", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<MssqlDbReplica> Replicas { get; set; } = new System.Collections.ObjectModel.Collection<MssqlDbReplica>();

        [Newtonsoft.Json.JsonPropertyAttribute("latestRecoveryPoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? LatestRecoveryPoint { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("oldestRecoveryPoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? OldestRecoveryPoint { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? ProtectionDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("recoveryForkGuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RecoveryForkGuid { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("maxDataStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataStreams { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("localStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LocalStorage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("archiveStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ArchiveStorage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PreBackupScript { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PostBackupScript { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbDetail>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbFileExportPath
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logicalName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LogicalName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("exportPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPath { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("newLogicalName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NewLogicalName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("newFilename", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NewFilename { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbFileExportPath FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbFileExportPath>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbReplica
    {
        [Newtonsoft.Json.JsonPropertyAttribute("instanceId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("instanceName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("recoveryModel", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryModel1 RecoveryModel { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("state", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("hasPermissions", Required = Newtonsoft.Json.Required.Always)]
        public bool HasPermissions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isStandby", Required = Newtonsoft.Json.Required.Always)]
        public bool IsStandby { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("recoveryForkGuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RecoveryForkGuid { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isArchived", Required = Newtonsoft.Json.Required.Always)]
        public bool IsArchived { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("availabilityInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlDbReplicaAvailabilityInfo AvailabilityInfo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("rootProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbReplica FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbReplica>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbReplicaAvailabilityInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("role", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Role Role { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbReplicaAvailabilityInfo FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbReplicaAvailabilityInfo>(data);
        }
    }
}
