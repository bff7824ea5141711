
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// A page of mounts of Oracle DBs.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleMountSummaryListResponse 
    {
        /// <summary>
        /// True if this is not the last page of data, false otherwise.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>
        /// Versioned object representing an Oracle DB mount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<OracleMountSummary> Data { get; set; }
    
        /// <summary>
        /// Total number of Oracle mounts in this page.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleMountSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleMountSummaryListResponse>(data);
        }
    }
}
