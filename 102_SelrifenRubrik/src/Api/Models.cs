namespace Selrifen.Rubrik.Api
{
	using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbDetail
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment SlaAssignment { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        [Newtonsoft.Json.JsonProperty("instanceId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InstanceId { get; set; }

        [Newtonsoft.Json.JsonProperty("instanceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InstanceName { get; set; }

        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonProperty("copyOnly", Required = Newtonsoft.Json.Required.Always)]
        public bool CopyOnly { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public int LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupRetentionHours", Required = Newtonsoft.Json.Required.Always)]
        public int LogBackupRetentionHours { get; set; }

        [Newtonsoft.Json.JsonProperty("isLiveMount", Required = Newtonsoft.Json.Required.Always)]
        public bool IsLiveMount { get; set; }

        [Newtonsoft.Json.JsonProperty("isLogShippingSecondary", Required = Newtonsoft.Json.Required.Always)]
        public bool IsLogShippingSecondary { get; set; }

        [Newtonsoft.Json.JsonProperty("recoveryModel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryModel? RecoveryModel { get; set; }

        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("hasPermissions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasPermissions { get; set; }

        [Newtonsoft.Json.JsonProperty("isInAvailabilityGroup", Required = Newtonsoft.Json.Required.Always)]
        public bool IsInAvailabilityGroup { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityGroupId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailabilityGroupId { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int SnapshotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("isLocal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsLocal { get; set; }

        [Newtonsoft.Json.JsonProperty("isStandby", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsStandby { get; set; }

        [Newtonsoft.Json.JsonProperty("latestRecoveryPoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? LatestRecoveryPoint { get; set; }

        [Newtonsoft.Json.JsonProperty("oldestRecoveryPoint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? OldestRecoveryPoint { get; set; }

        [Newtonsoft.Json.JsonProperty("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? ProtectionDate { get; set; }

        [Newtonsoft.Json.JsonProperty("recoveryForkGuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RecoveryForkGuid { get; set; }

        [Newtonsoft.Json.JsonProperty("maxDataStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataStreams { get; set; }

        [Newtonsoft.Json.JsonProperty("localStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LocalStorage { get; set; }

        [Newtonsoft.Json.JsonProperty("archiveStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ArchiveStorage { get; set; }

        [Newtonsoft.Json.JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PreBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PostBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("rootProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();

        [Newtonsoft.Json.JsonProperty("replicas", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<MssqlDbReplica> Replicas { get; set; } = new System.Collections.ObjectModel.Collection<MssqlDbReplica>();

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbDetail>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbFileExportPath
    {
        [Newtonsoft.Json.JsonProperty("logicalName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LogicalName { get; set; }

        [Newtonsoft.Json.JsonProperty("exportPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ExportPath { get; set; }

        [Newtonsoft.Json.JsonProperty("newLogicalName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NewLogicalName { get; set; }

        [Newtonsoft.Json.JsonProperty("newFilename", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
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

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbReplica
    {
        [Newtonsoft.Json.JsonProperty("instanceId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceId { get; set; }

        [Newtonsoft.Json.JsonProperty("instanceName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceName { get; set; }

        [Newtonsoft.Json.JsonProperty("recoveryModel", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryModel1 RecoveryModel { get; set; }

        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("hasPermissions", Required = Newtonsoft.Json.Required.Always)]
        public bool HasPermissions { get; set; }

        [Newtonsoft.Json.JsonProperty("isStandby", Required = Newtonsoft.Json.Required.Always)]
        public bool IsStandby { get; set; }

        [Newtonsoft.Json.JsonProperty("recoveryForkGuid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RecoveryForkGuid { get; set; }

        [Newtonsoft.Json.JsonProperty("isArchived", Required = Newtonsoft.Json.Required.Always)]
        public bool IsArchived { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlDbReplicaAvailabilityInfo AvailabilityInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("rootProperties", Required = Newtonsoft.Json.Required.Always)]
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

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbReplicaAvailabilityInfo
    {
        [Newtonsoft.Json.JsonProperty("role", Required = Newtonsoft.Json.Required.Always)]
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

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbSnapshotDetail
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }

        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }

        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }

        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        [Newtonsoft.Json.JsonProperty("config", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Config { get; set; }

        [Newtonsoft.Json.JsonProperty("isCorrupt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsCorrupt { get; set; }

        [Newtonsoft.Json.JsonProperty("database", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlDbSummary Database { get; set; }

        [Newtonsoft.Json.JsonProperty("canLiveMount", Required = Newtonsoft.Json.Required.Always)]
        public bool CanLiveMount { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbSnapshotDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbSnapshotDetail>(data);
        }

        internal bool IsSnapshotCompleted() 
        {
            switch (CloudState)
            {
                case 4:
                    return false;
                default:
                    return true;
            }
        }

        internal string GetBackupJobDescription()
        {
            return "Backup: " + Database?.Name + " (" + Id + ")";
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbSnapshotSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }

        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }

        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }

        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.Always)]
        public bool IsOnDemandSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }

        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }

        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }

        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }

        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }

        [Newtonsoft.Json.JsonProperty("databaseName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatabaseName { get; set; }

        [Newtonsoft.Json.JsonProperty("canLiveMount", Required = Newtonsoft.Json.Required.Always)]
        public bool CanLiveMount { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbSnapshotSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbSnapshotSummary>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbSnapshotSummaryListResponse
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlDbSnapshotSummary> Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbSnapshotSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbSnapshotSummaryListResponse>(data);
        }
    }
}
