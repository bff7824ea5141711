
/*
 * Full record of a database mount: the source database, target instance, creation time, state, the
 * recovery point it came from and a links object, plus optional owner and request identifiers.
 * ToJson and FromJson delegate to Newtonsoft.Json with default settings. The nested
 * SourceRecoveryPoint and Links objects are read and written under their own attribute rules. A
 * document missing any Required.Always member makes FromJson throw instead of returning a partial
 * object.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMountDetail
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

        [JsonProperty("creationDate", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset CreationDate { get; set; }

        [JsonProperty("ownerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerId { get; set; }

        [JsonProperty("ownerName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerName { get; set; }

        /// <summary>
        /// StringEnumConverter writes Status as the enum member's name rather than its number. On
        /// reading, a string that matches no Status1 member makes deserialization throw.
        /// </summary>
        [JsonProperty("status", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        [JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public Status1 Status { get; set; }

        /// <summary>
        /// Created up front so a new detail never holds a null recovery point, which
        /// Required.Always would reject when serializing. The point's own members are all optional,
        /// so it may still be empty.
        /// </summary>
        [JsonProperty("sourceRecoveryPoint", Required = Required.Always)]
        [Required]
        public MssqlRecoveryPoint SourceRecoveryPoint { get; set; } = new MssqlRecoveryPoint();

        /// <summary>
        /// MountedDatabaseId is optional while MountedDatabaseName is required, so a mount can
        /// carry a name without an id. The null id is then left out of ToJson output.
        /// </summary>
        [JsonProperty("mountedDatabaseId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MountedDatabaseId { get; set; }

        [JsonProperty("mountedDatabaseName", Required = Required.Always)]
        [Required(AllowEmptyStrings = true)]
        public string MountedDatabaseName { get; set; }

        [JsonProperty("mountRequestId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MountRequestId { get; set; }

        [JsonProperty("unmountRequestId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UnmountRequestId { get; set; }

        /// <summary>
        /// Created up front for the same reason as SourceRecoveryPoint. MssqlMountLinks in turn
        /// creates its two required Link members up front.
        /// </summary>
        [JsonProperty("links", Required = Required.Always)]
        [Required]
        public MssqlMountLinks Links { get; set; } = new MssqlMountLinks();

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMountDetail FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMountDetail>(data);
        }
    }
}
