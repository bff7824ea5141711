using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Runway 
    {
        [JsonProperty("days", Required = Required.Always)]
        public long Days { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static Runway FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Runway>(data);
        }
    }
}
