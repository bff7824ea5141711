
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Configured Oracle DB Update Request.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleDbUpdate 
    {
        /// <summary>
        /// Frequency at which Oracle DB transaction logs are backed up.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logBackupFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// Duration of time Oracle DB transaction logs are retained on the Rubrik cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logRetentionHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogRetentionHours { get; set; }
    
        /// <summary>
        /// SLA domain the Oracle DB is assigned to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }
    
        /// <summary>
        /// New name of the Oracle DB.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        /// <summary>
        /// Number of channels.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numChannels", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumChannels { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleDbUpdate FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleDbUpdate>(data);
        }
    }
}
