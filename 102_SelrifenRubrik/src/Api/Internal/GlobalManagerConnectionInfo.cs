namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object represents the connection info between the data store and the
    ///             manager
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalManagerConnectionInfo
    {
        /// <summary>
        /// Whether the agent is connected to the manager or not.
        /// </summary>
        [JsonProperty("isConnected", Required = Required.Always)]
        public bool IsConnected { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalManagerConnectionInfo.</returns>
        public static GlobalManagerConnectionInfo FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalManagerConnectionInfo>(data);
        }
    }
}
