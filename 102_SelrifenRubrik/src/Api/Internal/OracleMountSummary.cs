
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// An Oracle DB mount.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleMountSummary 
    {
        /// <summary>
        /// Mount ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>
        /// Snapshot ID of the source database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceDatabaseId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SourceDatabaseId { get; set; }
    
        /// <summary>
        /// Name of the source database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceDatabaseName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SourceDatabaseName { get; set; }
    
        /// <summary>
        /// The ID of the host that the Oracle DB is mounted on.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        /// <summary>
        /// Creation date of the request.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("creationDate", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset CreationDate { get; set; }
    
        /// <summary>
        /// Owner ID of the Oracle DB mount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ownerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OwnerId { get; set; }
    
        /// <summary>
        /// Owner name of the Oracle DB mount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ownerName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OwnerName { get; set; }
    
        /// <summary>
        /// Current status of the Oracle DB database.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MountStatus Status { get; set; }
    
        /// <summary>
        /// Database ID the snapshot is attached to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mountedDatabaseId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MountedDatabaseId { get; set; }
    
        /// <summary>
        /// Mounted database name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mountedDatabaseName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MountedDatabaseName { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleMountSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleMountSummary>(data);
        }
    }
}
