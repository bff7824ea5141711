
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlInstanceSummary
    {
        [Newtonsoft.Json.JsonProperty("logBackupFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }

        [Newtonsoft.Json.JsonProperty("copyOnly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CopyOnly { get; set; }

        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("internalTimestamp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? InternalTimestamp { get; set; }

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        [Newtonsoft.Json.JsonProperty("clusterInstanceAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterInstanceAddress { get; set; }

        [Newtonsoft.Json.JsonProperty("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset? ProtectionDate { get; set; }

        [Newtonsoft.Json.JsonProperty("version", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Version { get; set; }

        [Newtonsoft.Json.JsonProperty("rootProperties", Required = Newtonsoft.Json.Required.DisallowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public MssqlRootProperties RootProperties { get; set; } = new MssqlRootProperties();

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainName { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MssqlInstanceSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MssqlInstanceSummary>(data);
        }
    }
}
