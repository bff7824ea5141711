using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ResourceLambdaConfiguration 
    {
        [JsonProperty("resourceId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ResourceId { get; set; }
    
        [JsonProperty("enabled", Required = Required.Always)]
        public bool Enabled { get; set; }
    
        [JsonProperty("lastAnalyzedSnapshotId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LastAnalyzedSnapshotId { get; set; }
    
        [JsonProperty("lastJobId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LastJobId { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ResourceLambdaConfiguration FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ResourceLambdaConfiguration>(data);
        }
    }
}
