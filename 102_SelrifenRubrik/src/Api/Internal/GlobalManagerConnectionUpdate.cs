namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object is used to update the connection info between the data store and
    ///             the manager
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalManagerConnectionUpdate
    {
        /// <summary>
        /// The authentication token between the agent and the manager.
        /// </summary>
        [JsonProperty("authToken", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AuthToken { get; set; }
    
        /// <summary>
        /// Flag to indicate whether agent should restart or not.
        /// </summary>
        [JsonProperty("restartAgent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? RestartAgent { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalManagerConnectionUpdate.</returns>
        public static GlobalManagerConnectionUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalManagerConnectionUpdate>(data);
        }
    }
}
