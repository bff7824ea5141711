using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RestoreFilesJobConfig 
    {
        [JsonProperty("restoreConfig", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<RestorePathPair> RestoreConfig { get; set; } = new System.Collections.ObjectModel.Collection<RestorePathPair>();
    
        [JsonProperty("domainName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DomainName { get; set; }
    
        [JsonProperty("username", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }
    
        [JsonProperty("password", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Password { get; set; }
    
        [JsonProperty("shouldSaveCredentials", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShouldSaveCredentials { get; set; }
    
        [JsonProperty("ignoreErrors", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IgnoreErrors { get; set; } = false;
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static RestoreFilesJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RestoreFilesJobConfig>(data);
        }
    }
}
