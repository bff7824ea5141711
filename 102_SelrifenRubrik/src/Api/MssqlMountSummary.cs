
/*
 * A shorter form of the mount record. It carries the same identifying, ownership, state and source
 * recovery point members as MssqlMountDetail, but no request ids or links, and converts to and
 * from JSON with Newtonsoft.Json defaults. Missing Required.Always members make FromJson throw,
 * while optional ones stay null.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMountSummary
    {
        [JsonProperty("id", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        [JsonProperty("sourceDatabaseId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SourceDatabaseId { get; set; }

        [JsonProperty("sourceDatabaseName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string SourceDatabaseName { get; set; }

        [JsonProperty("targetInstanceId", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TargetInstanceId { get; set; }

        [JsonProperty("targetRootName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string TargetRootName { get; set; }

        /// <summary>
        /// Required.Always demands creationDate on input. An unset value on a new object is written
        /// as DateTimeOffset.MinValue.
        /// </summary>
        [JsonProperty("creationDate", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset CreationDate { get; set; }

        [JsonProperty("ownerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerId { get; set; }

        [JsonProperty("ownerName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerName { get; set; }

        /// <summary>
        /// Uses the same Status1 enum as MssqlMountDetail, so both forms read and write the same
        /// state names. StringEnumConverter writes the name rather than the numeric value.
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public Status1 Status { get; set; }

        /// <summary>
        /// The initializer means this is never null on a new summary, which keeps serialization of
        /// a fresh object clear of Required.Always's null check. It may still hold neither an LSN
        /// point nor a timestamp.
        /// </summary>
        [JsonProperty("sourceRecoveryPoint", Required = Required.Always)]
        [Required]
        public MssqlRecoveryPoint SourceRecoveryPoint { get; set; } = new MssqlRecoveryPoint();

        [JsonProperty("mountedDatabaseId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MountedDatabaseId { get; set; }

        [JsonProperty("mountedDatabaseName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string MountedDatabaseName { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMountSummary FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMountSummary>(data);
        }
    }
}
