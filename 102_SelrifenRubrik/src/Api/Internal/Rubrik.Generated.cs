namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Hide 'base.ToString()' redundant warning

    /// <summary>Metadata about a folder and its contents.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FolderDetail 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>The folder name.</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>The SLA Domain that the administrator assigned to the folder.</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>The name of the configured SLA Domain.</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        /// <summary>ID of the primary cluster that manages the folder.</summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        /// <summary>The <code>ManagedEntityType</code> of the folder. For information about the acceptable <code>ManagedEntityType</code> values, refer to <a href="https://www.rubrik.com/api" target="_blank">our Pub site.</a>.</summary>
        [Newtonsoft.Json.JsonProperty("folderType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FolderType { get; set; }

        /// <summary>Entities directly contained within the folder.</summary>
        [Newtonsoft.Json.JsonProperty("entities", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedEntitySummary> Entities { get; set; } = new System.Collections.ObjectModel.Collection<ManagedEntitySummary>();

        /// <summary>Entities contained within subfolders of the folder.</summary>
        [Newtonsoft.Json.JsonProperty("descendants", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedEntitySummary> Descendants { get; set; } = new System.Collections.ObjectModel.Collection<ManagedEntitySummary>();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static FolderDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FolderDetail>(data);
        }
    }

    /// <summary>The response to a request to obtain details about the folder hierarchy containing the entity and its children.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FolderHierarchy 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>The Folder name.</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>The <code>ManagedEntityType</code> of the folder. For information about the acceptable <code>ManagedEntityType</code> values, refer to <a href="https://www.rubrik.com/api" target="_blank">our Pub site.</a>.</summary>
        [Newtonsoft.Json.JsonProperty("folderType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FolderType { get; set; }

        /// <summary>The ID of the SLA Domain that the administrator configured on the folder itself.</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>The ID of the primary cluster that manages the folder.</summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PrimaryClusterId { get; set; }

        /// <summary>The SLA Domain that the folder inherited from a parent folder or its parent host, or that the administrator assigned directly to the folder. The value is the ID of the Domain.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        /// <summary>The name of the SLA Domain that a folder inherited from a parent folder or its parent host, or that the administrator assigned directly to the folder.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        /// <summary>The object ID of the source of the SLA domain. If this value is null, then the SLA domain has been explicitly assigned to the fileset, protected remote fileset, vCenter or host.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        /// <summary>The name of the SLA Domain source. If an explict SLA domain assignment has been made, then the name of the assigned fileset, protected remote fileset, vCenter or host.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        /// <summary>Folders contained in the folder.</summary>
        [Newtonsoft.Json.JsonProperty("subFolderHierarchies", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<FolderHierarchy> SubFolderHierarchies { get; set; } = new System.Collections.ObjectModel.Collection<FolderHierarchy>();

        /// <summary>Entities contained in the folder.</summary>
        [Newtonsoft.Json.JsonProperty("otherContent", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedEntitySummary> OtherContent { get; set; } = new System.Collections.ObjectModel.Collection<ManagedEntitySummary>();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static FolderHierarchy FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FolderHierarchy>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GarbageCollectionJobConfig 
    {
        /// <summary>The ID of the Rubrik node that manages the SQLite data set.</summary>
        [Newtonsoft.Json.JsonProperty("nodeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string NodeId { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GarbageCollectionJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GarbageCollectionJobConfig>(data);
        }
    }

    /// <summary>The gateway information.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GatewayInfo 
    {
        /// <summary>The gateway IP address.</summary>
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Address { get; set; }

        /// <summary>The gateway port numbers.</summary>
        [Newtonsoft.Json.JsonProperty("ports", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<int> Ports { get; set; } = new System.Collections.ObjectModel.Collection<int>();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GatewayInfo FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GatewayInfo>(data);
        }
    }

    /// <summary>Specifications for generating a support bundle.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GenerateSupportBundleRequest 
    {
        /// <summary>The ID of an activity event ID.</summary>
        [Newtonsoft.Json.JsonProperty("eventId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EventId { get; set; }

        /// <summary>An array of activity request IDs.</summary>
        [Newtonsoft.Json.JsonProperty("requestIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RequestIds { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GenerateSupportBundleRequest FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GenerateSupportBundleRequest>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GetSnapshotsConfig 
    {
        [Newtonsoft.Json.JsonProperty("afterTime", Required = Newtonsoft.Json.Required.Always)]
        public long AfterTime { get; set; }

        [Newtonsoft.Json.JsonProperty("beforeTime", Required = Newtonsoft.Json.Required.Always)]
        public long BeforeTime { get; set; }

        [Newtonsoft.Json.JsonProperty("maxSnapshotsPerFile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxSnapshotsPerFile { get; set; }

        [Newtonsoft.Json.JsonProperty("objectStorage", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ObjectStorageConfig ObjectStorage { get; set; } = new ObjectStorageConfig();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GetSnapshotsConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GetSnapshotsConfig>(data);
        }
    }

    /// <summary>Glacier specific configuration.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierConfig 
    {
        [Newtonsoft.Json.JsonProperty("retrievalTier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GlacierRetrievalTier? RetrievalTier { get; set; }

        /// <summary>Glacier vault lock specific configuration.</summary>
        [Newtonsoft.Json.JsonProperty("vaultLockPolicy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierVaultLockPolicy VaultLockPolicy { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierConfig>(data);
        }
    }

    /// <summary>Glacier Archival Knowledge Repository (AKR) configuration for the Reader.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierReaderConnectConfig 
    {
        [Newtonsoft.Json.JsonProperty("retrievalTier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GlacierRetrievalTier? RetrievalTier { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierReaderConnectConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierReaderConnectConfig>(data);
        }
    }

    /// <summary>Contains Glacier vault metadata.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierSummary 
    {
        [Newtonsoft.Json.JsonProperty("retrievalTier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GlacierRetrievalTier? RetrievalTier { get; set; }

        /// <summary>Glacier vault lock specific configuration, if issued by the cloud.</summary>
        [Newtonsoft.Json.JsonProperty("vaultLockStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public GlacierVaultLockStatus VaultLockStatus { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierSummary>(data);
        }
    }

    /// <summary>The requested file vault operation.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierVaultLockOperation 
    {
        [Newtonsoft.Json.JsonProperty("operation", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GlacierVaultLockOperationType Operation { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierVaultLockOperation FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierVaultLockOperation>(data);
        }
    }

    /// <summary>Glacier Vault Lock Policy.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierVaultLockPolicy 
    {
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileLockPeriodInDays { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierVaultLockPolicy FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierVaultLockPolicy>(data);
        }
    }

    /// <summary>Glacier Vault Lock Policy Status.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlacierVaultLockStatus 
    {
        /// <summary>The minimum number of days an individual log file must be locked in this vault to meet retention requirements.</summary>
        [Newtonsoft.Json.JsonProperty("fileLockPeriodInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileLockPeriodInDays { get; set; }

        /// <summary>The current state of the vault lock.</summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GlacierVaultLockStatusType Status { get; set; }

        /// <summary>The time the lock on the vault is set to expire.</summary>
        [Newtonsoft.Json.JsonProperty("expiryTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpiryTime { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlacierVaultLockStatus FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlacierVaultLockStatus>(data);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalAtlasConfig 
    {
        [Newtonsoft.Json.JsonProperty("default_snapshot_encoding_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_snapshot_encoding_type { get; set; }

        [Newtonsoft.Json.JsonProperty("default_snapshot_replication_factor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_snapshot_replication_factor { get; set; }

        [Newtonsoft.Json.JsonProperty("default_journal_replication_factor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_journal_replication_factor { get; set; }

        [Newtonsoft.Json.JsonProperty("compacted_patch_dir_replication_factor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Compacted_patch_dir_replication_factor { get; set; }

        [Newtonsoft.Json.JsonProperty("default_journal_media_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_journal_media_type { get; set; }

        [Newtonsoft.Json.JsonProperty("default_scratch_media_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_scratch_media_type { get; set; }

        [Newtonsoft.Json.JsonProperty("brik_failure_tolerance", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Brik_failure_tolerance { get; set; }

        [Newtonsoft.Json.JsonProperty("metadata_scan_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Metadata_scan_enabled { get; set; }

        [Newtonsoft.Json.JsonProperty("maintenance_manager_nthreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Maintenance_manager_nthreads { get; set; }

        [Newtonsoft.Json.JsonProperty("maintenance_manager_weights", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Maintenance_manager_weights { get; set; }

        [Newtonsoft.Json.JsonProperty("drain_node_failure_tolerance", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Drain_node_failure_tolerance { get; set; }

        [Newtonsoft.Json.JsonProperty("use_consistency_all_on_decommission_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Use_consistency_all_on_decommission_enabled { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalAtlasConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalAtlasConfig>(data);
        }
    }

    /// <summary>Contains the status of a global blackout window for a cluster.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalBlackoutWindowStatus 
    {
        /// <summary>Whether the global blackout window is active on the cluster.</summary>
        [Newtonsoft.Json.JsonProperty("isGlobalBlackoutActive", Required = Newtonsoft.Json.Required.Always)]
        public bool IsGlobalBlackoutActive { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalBlackoutWindowStatus FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalBlackoutWindowStatus>(data);
        }
    }
}
