namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object is used to represent the I/O priority configuration per job type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalJobIoPriorityConfig
    {
        /// <summary>
        /// The MOUNT_SNAPSHOT I/O Priority.
        /// </summary>
        [JsonProperty("MOUNT_SNAPSHOT", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MOUNT_SNAPSHOT { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalJobIoPriorityConfig.</returns>
        public static GlobalJobIoPriorityConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalJobIoPriorityConfig>(data);
        }
    }
}
