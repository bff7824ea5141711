
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Details of the Oracle Database snapshot.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleDbSnapshotSummary 
    {
        /// <summary>
        /// Snapshot ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>
        /// Date of the snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("date", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Date { get; set; }
    
        /// <summary>
        /// Expiration date.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ExpirationDate { get; set; }
    
        /// <summary>
        /// Object type the snapshot was retrieved from
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceObjectType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceObjectType { get; set; }
    
        /// <summary>
        /// True if the snapshot is on demand, false if it's a scheduled snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isOnDemandSnapshot", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool IsOnDemandSnapshot { get; set; }
    
        /// <summary>
        /// Cloud state determined by the age of a snapshot:  - `0` represents a local snapshot.  - `1` represents a warm cloud snapshot.  - `2` represents a cold cloud snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cloudState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CloudState { get; set; }
    
        /// <summary>
        /// Consistency level of the Oracle DB. Either crash consistent or application consistent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("consistencyLevel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsistencyLevel { get; set; }
    
        /// <summary>
        /// Indexing state of the snapshot.  - `0` represents an unindexed snapshot.  - `1` represents a snapshot being indexed.  - `2` represents an indexed snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("indexState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? IndexState { get; set; }
    
        /// <summary>
        /// List of archival location identifiers on which the snapshot exists.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalLocationIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ArchivalLocationIds { get; set; }
    
        [Newtonsoft.Json.JsonProperty("replicationLocationIds", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ReplicationLocationIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        /// <summary>
        /// SLA ID to which the snapshot belongs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaId { get; set; }
    
        /// <summary>
        /// SLA name to which the snapshot belongs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SlaName { get; set; }
    
        /// <summary>
        /// Database name for the snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("databaseName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DatabaseName { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleDbSnapshotSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleDbSnapshotSummary>(data);
        }
    }
}
