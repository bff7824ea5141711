
namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Configured Oracle DB properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OracleDbProperties 
    {
        /// <summary>
        /// Oracle SID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sid", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Sid { get; set; }
    
        /// <summary>
        /// Oracle DB name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>
        /// Oracle Home.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleHome", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OracleHome { get; set; }
    
        /// <summary>
        /// Host ID where the DB is running.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }
    
        /// <summary>
        /// Host mount where the DB is running.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostMount", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostMount { get; set; }
    
        /// <summary>
        /// Oracle DB ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dbId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DbId { get; set; }
    
        /// <summary>
        /// Oracle DB unique name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dbUniqueName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DbUniqueName { get; set; }
    
        /// <summary>
        /// Number of channels.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numChannels", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumChannels { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OracleDbProperties FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OracleDbProperties>(data);
        }
    }
}
