namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbSummary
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
        
        [Newtonsoft.Json.JsonPropertyAttribute("rootProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();
        
        [Newtonsoft.Json.JsonPropertyAttribute("replicas", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<MssqlDbReplica> Replicas { get; set; } = new System.Collections.ObjectModel.Collection<MssqlDbReplica>();
        
        [Newtonsoft.Json.JsonPropertyAttribute("isInAvailabilityGroup", Required = Newtonsoft.Json.Required.Always)]
        public bool IsInAvailabilityGroup { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("availabilityGroupId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailabilityGroupId { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbSummary>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbUpdate
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxDataStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataStreams { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PreBackupScript { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MssqlScriptDetail PostBackupScript { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbUpdate FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbUpdate>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbUpdateId
    {
        [Newtonsoft.Json.JsonPropertyAttribute("databaseId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatabaseId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("updateProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public MssqlDbUpdate UpdateProperties { get; set; } = new MssqlDbUpdate();
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlDbUpdateId FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbUpdateId>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlHierarchyObjectDescendantCount
    {
        [Newtonsoft.Json.JsonPropertyAttribute("MssqlAvailabilityDatabase", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlAvailabilityDatabase { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlHierarchyObjectDescendantCount FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlHierarchyObjectDescendantCount>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlHierarchyObjectSummary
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
        
        [Newtonsoft.Json.JsonPropertyAttribute("infraPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slaPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> SlaPath { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("descendantCount", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public MssqlHierarchyObjectDescendantCount DescendantCount { get; set; } = new MssqlHierarchyObjectDescendantCount();
        
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("objectType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ObjectType2 ObjectType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("replicaCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicaCount { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlHierarchyObjectSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlHierarchyObjectSummary>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlHierarchyObjectSummaryListResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlHierarchyObjectSummary> Data { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlHierarchyObjectSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlHierarchyObjectSummaryListResponse>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlInstanceSummary
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("internalTimestamp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? InternalTimestamp { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("clusterInstanceAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterInstanceAddress { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? ProtectionDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("rootProperties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();
        
        [Newtonsoft.Json.JsonPropertyAttribute("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Version { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainName { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlInstanceSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlInstanceSummary>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlInstanceSummaryListResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MssqlInstanceSummary> Data { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlInstanceSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlInstanceSummaryListResponse>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlNonSlaProperties
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlNonSlaProperties FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlNonSlaProperties>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRestoreEstimateResult
    {
        [Newtonsoft.Json.JsonPropertyAttribute("bytesFromCloud", Required = Newtonsoft.Json.Required.Always)]
        public long BytesFromCloud { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRestoreEstimateResult FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlRestoreEstimateResult>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRestoreFile
    {
        [Newtonsoft.Json.JsonPropertyAttribute("logicalName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LogicalName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("originalPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OriginalPath { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("originalName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OriginalName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fileType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MssqlDatabaseFileType FileType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fileId", Required = Newtonsoft.Json.Required.Always)]
        public long FileId { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRestoreFile FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlRestoreFile>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlRootProperties
    {
        [Newtonsoft.Json.JsonPropertyAttribute("rootType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RootType RootType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("rootId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RootId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("rootName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string RootName { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlRootProperties FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlRootProperties>(data);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlScriptDetail
    {
        [Newtonsoft.Json.JsonPropertyAttribute("scriptPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ScriptPath { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("timeoutMs", Required = Newtonsoft.Json.Required.Always)]
        public long TimeoutMs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("scriptErrorAction", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ScriptErrorAction ScriptErrorAction { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static MssqlScriptDetail FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlScriptDetail>(data);
        }
    }
}
