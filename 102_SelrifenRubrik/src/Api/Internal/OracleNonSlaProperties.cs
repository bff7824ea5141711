
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Configured custom Oracle DB archival properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleNonSlaProperties 
    {
        /// <summary>
        /// Frequency to backup the Oracle DB transaction log.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logBackupFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// Duration of time the Oracle DB transaction logs are retained on the Rubrik cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleNonSlaProperties FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleNonSlaProperties>(data);
        }
    }
}
