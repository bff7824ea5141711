
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlDbSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment SlaAssignment { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.DisallowNull)]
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

        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.DisallowNull)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonProperty("copyOnly", Required = Newtonsoft.Json.Required.DisallowNull)]
        public bool CopyOnly { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.DisallowNull)]
        public int LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupRetentionHours", Required = Newtonsoft.Json.Required.DisallowNull)]
        public int LogBackupRetentionHours { get; set; }

        [Newtonsoft.Json.JsonProperty("isLiveMount", Required = Newtonsoft.Json.Required.DisallowNull)]
        public bool IsLiveMount { get; set; }

        [Newtonsoft.Json.JsonProperty("isLogShippingSecondary", Required = Newtonsoft.Json.Required.DisallowNull)]
        public bool IsLogShippingSecondary { get; set; }

        [Newtonsoft.Json.JsonProperty("recoveryModel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RecoveryModel? RecoveryModel { get; set; }

        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("hasPermissions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasPermissions { get; set; }

        [Newtonsoft.Json.JsonProperty("isInAvailabilityGroup", Required = Newtonsoft.Json.Required.DisallowNull)]
        public bool IsInAvailabilityGroup { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityGroupId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AvailabilityGroupId { get; set; }

        [Newtonsoft.Json.JsonProperty("rootProperties", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();

        [Newtonsoft.Json.JsonProperty("replicas", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<MssqlDbReplica> Replicas { get; set; } = new System.Collections.ObjectModel.Collection<MssqlDbReplica>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MssqlDbSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlDbSummary>(data);
        }
    }
}
