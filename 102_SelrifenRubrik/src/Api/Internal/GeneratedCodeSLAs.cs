namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    /// <summary>
    /// SlaDomainSummary
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SlaDomainSummary 
    {
        /// <summary>
        /// SLA domain ID.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// The Rubrik cluster ID of the cluster on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
        
        /// <summary>
        /// SLA Domain name.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        
        /// <summary>
        /// Local retention limit, in seconds.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("localRetentionLimit", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? LocalRetentionLimit { get; set; }
        
        /// <summary>
        /// Indicates the longest snapshot retention that can be configured without modifying a global threshold.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("maxLocalRetentionLimit", Required = global::Newtonsoft.Json.Required.Always)]
        public long MaxLocalRetentionLimit { get; set; }
        
        /// <summary>
        /// Array of tiered archive details.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("archivalSpecs", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ArchivalSpec> ArchivalSpecs { get; set; }
        
        /// <summary>
        /// Array of replication details. Each is represented as an object for a single, configured replication connection. Multiple replication connections can exist for both local replication and remote replication.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("replicationSpecs", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ReplicationSpec> ReplicationSpecs { get; set; }
        
        /// <summary>
        /// Number of managed databases on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numDbs", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumDbs { get; set; }
        
        /// <summary>
        /// Number of filesets to which the SLA Domain is applied.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numFilesets", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumFilesets { get; set; }
        
        /// <summary>
        /// Number of Hyper-V virtual machines on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numHypervVms", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumHypervVms { get; set; }
        
        /// <summary>
        /// Number of Nutanix virtual machines on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numNutanixVms", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumNutanixVms { get; set; }
        
        /// <summary>
        /// Number of managed volumes to which the SLA Domain is applied.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numManagedVolumes", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumManagedVolumes { get; set; }
        
        /// <summary>
        /// Number of volume groups on a storage array to which the SLA Domain is applied.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numStorageArrayVolumeGroups", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumStorageArrayVolumeGroups { get; set; }
        
        /// <summary>
        /// Number of volume groups on a Microsoft Windows host to which the SLA Domain is applied.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numWindowsVolumeGroups", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumWindowsVolumeGroups { get; set; }
        
        /// <summary>
        /// Number of Linux hosts on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numLinuxHosts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumLinuxHosts { get; set; }
        
        /// <summary>
        /// Number of Network Attached Shares on a storage host to which the SLA Domain is applied.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numShares", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumShares { get; set; }
        
        /// <summary>
        /// Number of Microsoft Windows hosts on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numWindowsHosts", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumWindowsHosts { get; set; }
        
        /// <summary>
        /// Number of virtual machines on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numVms", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumVms { get; set; }
        
        /// <summary>
        /// Number of EC2 instances on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numEc2Instances", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumEc2Instances { get; set; }
        
        /// <summary>
        /// Number of Cloud Director vApps on which the SLA Domain is configured.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("numVcdVapps", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumVcdVapps { get; set; }
        
        /// <summary>
        /// Indicates whether the SLA Domain is the default SLA Domain. The default SLA Domain is applicable for all managed objects within a cluster for which no SLA Domain is explicitly assigned.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isDefault", Required = global::Newtonsoft.Json.Required.Always)]
        public bool IsDefault { get; set; }
        
        /// <summary>
        /// Color in the UI.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("uiColor", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UiColor { get; set; }

        /// <summary>
        /// SLA frequency details.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("frequencies", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<SlaFrequency> Frequencies { get; set; } = new System.Collections.ObjectModel.Collection<SlaFrequency>();
        
        /// <summary>
        /// Backup windows during which Rubrik can run backup jobs.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("allowedBackupWindows", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<BackupWindow> AllowedBackupWindows { get; set; } = new System.Collections.ObjectModel.Collection<BackupWindow>();
        
        /// <summary>
        /// Time after which a full backup can be taken. For SLA Domains that do not have a first full backup window, Rubrik uses the allowed backup window for first full backup.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("firstFullAllowedBackupWindows", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<BackupWindow> FirstFullAllowedBackupWindows { get; set; } = new System.Collections.ObjectModel.Collection<BackupWindow>();
    
        /// <summary>
        /// The three window and frequency collections start empty, not null. An instance built in
        /// code therefore serializes them as [] rather than failing the Required.Always check.
        /// </summary>
        public string ToJson() 
        {
            // Uses the default serializer settings plus the per-property attributes. A property
            // marked Required.Always that holds null makes this call throw. Optional properties
            // that hold null are left out of the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Fails if "id", "primaryClusterId", "name", "maxLocalRetentionLimit", "isDefault",
        /// "frequencies", "allowedBackupWindows" or "firstFullAllowedBackupWindows" is missing or
        /// null. An empty string is still accepted for the string keys.
        /// </summary>
        public static SlaDomainSummary FromJson(string data) 
        {
            // A null argument throws ArgumentNullException. The literal text "null" returns null
            // rather than an object. A missing or null Required.Always key throws
            // JsonSerializationException. The DataAnnotations Required attributes are not applied
            // here, so Validator must be run separately if they matter.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaDomainSummary>(data);
        }
    }

    /// <summary>
    /// ListResponse&lt;SlaDomainSummary&gt;
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SlaDomainSummaryListResponse 
    {
        /// <summary>
        /// Indicates whether there are more instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// A list of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SlaDomainSummary> Data { get; set; }
        
        /// <summary>
        /// The number of instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        /// <summary>
        /// HasMore, Data and Total are all optional. Null values are left out of the output, so an
        /// empty response serializes as {}.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Every field may be absent. Data is then null, not an empty list, and HasMore is null,
        /// not false. Paging code must treat null HasMore as its own case.
        /// </summary>
        public static SlaDomainSummaryListResponse FromJson(string data) 
        {
            // Each element of "data" is read as a SlaDomainSummary, so one item missing a required
            // key makes the whole page throw.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaDomainSummaryListResponse>(data);
        }
    }

    /// <summary>
    /// SLA frequency details.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SlaFrequency 
    {
        /// <summary>
        /// SLA time unit.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("timeUnit", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TimeUnit { get; set; }
        
        /// <summary>
        /// Snapshot frequency in the specified time unit.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("frequency", Required = global::Newtonsoft.Json.Required.Always)]
        public int Frequency { get; set; }
        
        /// <summary>
        /// Retention duration.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("retention", Required = global::Newtonsoft.Json.Required.Always)]
        public int Retention { get; set; }
    
        /// <summary>
        /// All three fields are required. TimeUnit is kept as a free string and is never checked
        /// against a fixed set of units.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SlaFrequency FromJson(string data) 
        {
            // Frequency and Retention are ints, so values outside the Int32 range throw. A JSON
            // null for either one throws as well.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaFrequency>(data);
        }
    }

    /// <summary>
    /// Snappable attributes required to set start time.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SlaStartTimeAttributes 
    {
        /// <summary>
        /// Start minutes.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("minutes", Required = global::Newtonsoft.Json.Required.Always)]
        public int Minutes { get; set; }
        
        /// <summary>
        /// Start hours.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hour", Required = global::Newtonsoft.Json.Required.Always)]
        public int Hour { get; set; }
        
        /// <summary>
        /// Start week day.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("dayOfWeek", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DayOfWeek { get; set; }
    
        /// <summary>
        /// DayOfWeek is left out of the output when it is null. Minutes and Hour are always
        /// written.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SlaStartTimeAttributes FromJson(string data) 
        {
            // Minutes and Hour are required and DayOfWeek is optional. No range is enforced on any
            // of them here.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaStartTimeAttributes>(data);
        }
    }

    /// <summary>
    /// SmtpInstanceDefinition
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SmtpInstanceDefinition 
    {
        /// <summary>
        /// The SMTP host name.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpHostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SmtpHostname { get; set; }
        
        /// <summary>
        /// The SMTP port number.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpPort", Required = global::Newtonsoft.Json.Required.Always)]
        public long SmtpPort { get; set; }
        
        /// <summary>
        /// The SMTP security. (Supported values- NoSecurity, Ssl, StartTls)
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpSecurity", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SmtpSecurity { get; set; }
        
        /// <summary>
        /// The SMTP username.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpUsername", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpUsername { get; set; }
        
        /// <summary>
        /// The SMTP password.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpPassword", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpPassword { get; set; }
        
        /// <summary>
        /// The Email id from which the email notifications are to be sent by the SMTP server.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("fromEmailId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FromEmailId { get; set; }
    
        /// <summary>
        /// SmtpUsername and SmtpPassword are omitted from the text while they are null. When they
        /// are set, they are written into the returned JSON like any other field.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SmtpInstanceDefinition FromJson(string data) 
        {
            // SmtpPort is a long and must be present. SmtpSecurity is read as a plain string, so
            // values outside the listed ones are kept as they arrive.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SmtpInstanceDefinition>(data);
        }
    }

    /// <summary>
    /// SmtpInstanceDetail
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SmtpInstanceDetail 
    {
        /// <summary>
        /// The SMTP ID.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// The SMTP host name.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpHostname", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SmtpHostname { get; set; }
        
        /// <summary>
        /// The SMTP port number.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpPort", Required = global::Newtonsoft.Json.Required.Always)]
        public long SmtpPort { get; set; }
        
        /// <summary>
        /// The SMTP security. (Supported values- NoSecurity, Ssl, StartTls)
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpSecurity", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SmtpSecurity { get; set; }
        
        /// <summary>
        /// The SMTP username.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("smtpUsername", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmtpUsername { get; set; }
        
        /// <summary>
        /// The Email id from which the email notifications are to be sent by the SMTP server.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("fromEmailId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FromEmailId { get; set; }
    
        /// <summary>
        /// Carries the same fields as SmtpInstanceDefinition, minus the password and plus the
        /// required "id".
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SmtpInstanceDetail FromJson(string data) 
        {
            // A payload without "id" throws even when the other SMTP fields are complete.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SmtpInstanceDetail>(data);
        }
    }

    /// <summary>
    /// ListResponse&lt;SmtpInstanceDetail&gt;
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SmtpInstanceDetailListResponse 
    {
        /// <summary>
        /// Indicates whether there are more instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// A list of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SmtpInstanceDetail> Data { get; set; }
        
        /// <summary>
        /// The number of instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        /// <summary>
        /// Null HasMore, Data and Total are left out of the output.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SmtpInstanceDetailListResponse FromJson(string data) 
        {
            // If any element lacks a required SMTP key, the whole list fails to read.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SmtpInstanceDetailListResponse>(data);
        }
    }

    /// <summary>
    /// Snappable
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Snappable 
    {
        /// <summary>
        /// Id of object which it's getting updated.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// Name of object which it's getting updated.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        
        /// <summary>
        /// Id of the SLA configured on the snappable.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
        
        /// <summary>
        /// Name of the SLA configured on the snappable.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
        
        /// <summary>
        /// RubrikInstance Id.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("primaryClusterId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
        
        /// <summary>
        /// Status of the SLA assignment on the snappable. (Note- 'PHYSICAL_LOCATION' is deprecated and will be removed in a future release.)
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("slaAssignment", Required = global::Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public SlaAssignment1 SlaAssignment { get; set; }
        
        /// <summary>
        /// Id of the SLA effective on the snappable.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
        
        /// <summary>
        /// Name of the SLA effective on the snappable.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
        
        /// <summary>
        /// Id of the SLA source from where the configured SLA got inherited.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
        
        /// <summary>
        /// Name of the SLA source from where the configured SLA got inherited.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
        /// <summary>
        /// SlaAssignment is written as its enum member name by StringEnumConverter. Renaming a
        /// member of SlaAssignment1 changes the JSON text produced.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static Snappable FromJson(string data) 
        {
            // "slaAssignment" must hold a name or number that maps to SlaAssignment1, otherwise
            // deserialization throws. The two EffectiveSlaSource fields may be missing and then
            // stay null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Snappable>(data);
        }
    }

    /// <summary>
    /// Storage growth data.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnappableStorageGrowth 
    {
        /// <summary>
        /// The local growth of storage in bytes.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("localGrowth", Required = global::Newtonsoft.Json.Required.Always)]
        public long LocalGrowth { get; set; }
        
        /// <summary>
        /// The replica growth of storage in bytes.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("replicaGrowth", Required = global::Newtonsoft.Json.Required.Always)]
        public long ReplicaGrowth { get; set; }
        
        /// <summary>
        /// The archive growth of storage in bytes.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("archiveGrowth", Required = global::Newtonsoft.Json.Required.Always)]
        public long ArchiveGrowth { get; set; }
    
        /// <summary>
        /// All three growth values are always written, including 0.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnappableStorageGrowth FromJson(string data) 
        {
            // Each growth field is a required long. Negative numbers pass through unchanged.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnappableStorageGrowth>(data);
        }
    }

    /// <summary>
    /// SnapshotDiagnosticInfo
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnapshotDiagnosticInfo 
    {
        /// <summary>
        /// Required.Always makes a missing or null "confCompressionType" throw a
        /// JsonSerializationException when reading. The int is never left at its default of 0
        /// because the key was absent.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("confCompressionType", Required = global::Newtonsoft.Json.Required.Always)]
        public int ConfCompressionType { get; set; }
        
        /// <summary>
        /// An empty array is accepted and yields an empty collection. A missing or null array
        /// throws because the key is Required.Always. Every element must convert to int, so a null
        /// element fails.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("patchCompressionTypes", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<int> PatchCompressionTypes { get; set; } = new System.Collections.ObjectModel.Collection<int>();
        
        /// <summary>
        /// The JSON object's keys become the dictionary keys and its values must be true or false.
        /// The initializer gives an empty dictionary until a payload replaces it. Because the key
        /// is required, a document without "locationIdtoIsFullMap", or with it set to null, fails
        /// instead of keeping that empty dictionary.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("locationIdtoIsFullMap", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.IDictionary<string, bool> LocationIdtoIsFullMap { get; set; } = new System.Collections.Generic.Dictionary<string, bool>();
    
        /// <summary>
        /// The empty-collection initializers mean a new instance serializes [] and {} instead of
        /// throwing for null required members.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnapshotDiagnosticInfo FromJson(string data) 
        {
            // The map keys are kept as the strings given in the payload.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnapshotDiagnosticInfo>(data);
        }
    }

    /// <summary>
    /// SnapshotSearchResponse
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnapshotSearchResponse 
    {
        /// <summary>
        /// The absolute path to the parent directory of the file.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("dir", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Dir { get; set; }
        
        /// <summary>
        /// Base name of the path.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("filename", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Filename { get; set; }
        
        /// <summary>
        /// Size of the file in bytes.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("size", Required = global::Newtonsoft.Json.Required.Always)]
        public long Size { get; set; }
        
        /// <summary>
        /// Last modified time and date.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lastModified", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LastModified { get; set; }
        
        /// <summary>
        /// File modifed flags.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("fileMode", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string FileMode { get; set; }
    
        /// <summary>
        /// LastModified and FileMode stay as raw strings. No date or mode parsing happens in this
        /// class.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnapshotSearchResponse FromJson(string data) 
        {
            // Size must fit in a long. Dir and Filename may be empty strings but not null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnapshotSearchResponse>(data);
        }
    }

    /// <summary>
    /// ListResponse&lt;SnapshotSearchResponse&gt;
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnapshotSearchResponseListResponse 
    {
        /// <summary>
        /// Indicates whether there are more instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// A list of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SnapshotSearchResponse> Data { get; set; }
        
        /// <summary>
        /// The number of instances of the requested resource.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        /// <summary>
        /// Null HasMore, Data and Total are left out of the output.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnapshotSearchResponseListResponse FromJson(string data) 
        {
            // A single result missing "dir", "filename", "size", "lastModified" or "fileMode"
            // fails the whole page.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnapshotSearchResponseListResponse>(data);
        }
    }

    /// <summary>
    /// SnapshotStorageStats
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnapshotStorageStats 
    {
        /// <summary>
        /// All four byte counters below are Required.Always and typed long. A missing counter is a
        /// deserialization error rather than 0, and values above 2^63-1 do not fit.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("logicalBytes", Required = global::Newtonsoft.Json.Required.Always)]
        public long LogicalBytes { get; set; }
        
        [global::Newtonsoft.Json.JsonProperty("ingestedBytes", Required = global::Newtonsoft.Json.Required.Always)]
        public long IngestedBytes { get; set; }
        
        [global::Newtonsoft.Json.JsonProperty("physicalBytes", Required = global::Newtonsoft.Json.Required.Always)]
        public long PhysicalBytes { get; set; }
        
        /// <summary>
        /// Required like the other counters. No relation between these byte values is checked here.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("historicIngestedBytes", Required = global::Newtonsoft.Json.Required.Always)]
        public long HistoricIngestedBytes { get; set; }
    
        /// <summary>
        /// All four counters are written on every call, including 0 values.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnapshotStorageStats FromJson(string data) 
        {
            // Throws if any of the four byte counters is absent or null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnapshotStorageStats>(data);
        }
    }

    /// <summary>
    /// SnmpConfiguration
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnmpConfiguration 
    {
        /// <summary>
        /// Required.Always means a payload without "isEnabled" throws. It is not read as false.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isEnabled", Required = global::Newtonsoft.Json.Required.Always)]
        public bool IsEnabled { get; set; }
        
        /// <summary>
        /// NullValueHandling.Ignore drops this key from ToJson output while it is null. Reading
        /// tolerates the key being absent or null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("communityString", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CommunityString { get; set; }
        
        /// <summary>
        /// Required int, so a port above Int32.MaxValue fails to convert while reading.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("snmpAgentPort", Required = global::Newtonsoft.Json.Required.Always)]
        public int SnmpAgentPort { get; set; }
        
        /// <summary>
        /// The list stays null when the key is absent, because no initializer is given. Callers
        /// must null-check it before enumerating.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("trapReceiverConfigs", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SnmpTrapReceiverConfig> TrapReceiverConfigs { get; set; }
    
        /// <summary>
        /// CommunityString and TrapReceiverConfigs are left out of the output while they are null.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnmpConfiguration FromJson(string data) 
        {
            // Each receiver in "trapReceiverConfigs" needs both "address" and "port", or reading
            // throws.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnmpConfiguration>(data);
        }
    }

    /// <summary>
    /// SnmpTrapReceiverConfig
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SnmpTrapReceiverConfig 
    {
        /// <summary>
        /// The IPv4/IPv6 address.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("address", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Address { get; set; }
        
        /// <summary>
        /// The SNMP port where the trap will be sent.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("port", Required = global::Newtonsoft.Json.Required.Always)]
        public int Port { get; set; }
    
        /// <summary>
        /// Port is always written. Address is required, so a null Address makes this call throw.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SnmpTrapReceiverConfig FromJson(string data) 
        {
            // Address may be an empty string. It is not parsed as an IP address here.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SnmpTrapReceiverConfig>(data);
        }
    }

    /// <summary>
    /// SparkSettableGlobalCrystalConfig
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SparkSettableGlobalCrystalConfig 
    {
        /// <summary>
        /// Nullable so that "not sent" stays distinct from false. Ignore leaves the key out of
        /// ToJson output while it is null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("isEmailNotificationEnabled", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEmailNotificationEnabled { get; set; }
    
        /// <summary>
        /// With the flag unset, the output is {}.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static SparkSettableGlobalCrystalConfig FromJson(string data) 
        {
            // An empty object {} is valid input and leaves IsEmailNotificationEnabled null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SparkSettableGlobalCrystalConfig>(data);
        }
    }

}
