
/*
 * Models one log-shipping relationship as JSON and converts between the object and its JSON text
 * through Newtonsoft.Json with default settings. ToJson and FromJson are the only entry points. On
 * reading, a Required.Always member that is missing or null makes deserialization throw a
 * JsonSerializationException. Optional members simply stay null when absent.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlLogShippingSummary
    {
        /// <summary>
        /// Required.Always makes id mandatory in both directions: a null Id fails serialization,
        /// and JSON without id fails deserialization. The data-annotation attribute still accepts
        /// an empty string.
        /// </summary>
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("lastAppliedPoint", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastAppliedPoint { get; set; }

        [JsonProperty("location", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Location { get; set; }

        [JsonProperty("primaryDatabaseId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string PrimaryDatabaseId { get; set; }

        [JsonProperty("primaryDatabaseName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string PrimaryDatabaseName { get; set; }

        [JsonProperty("secondaryDatabaseName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SecondaryDatabaseName { get; set; }

        [JsonProperty("secondaryDatabaseId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SecondaryDatabaseId { get; set; }

        [JsonProperty("state", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        /// <summary>
        /// Like the other nullable members here, a null value is left out of ToJson output because
        /// of NullValueHandling.Ignore, rather than being written as null.
        /// </summary>
        [JsonProperty("lagTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? LagTime { get; set; }

        /// <summary>
        /// The initializer gives a freshly constructed summary a non-null Status, which
        /// Required.Always would otherwise reject when serializing.
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        [Required]
        public MssqlLogShippingStatusInfo Status { get; set; } = new MssqlLogShippingStatusInfo();

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlLogShippingSummary FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlLogShippingSummary>(data);
        }
    }
}
