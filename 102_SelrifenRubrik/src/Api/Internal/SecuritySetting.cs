using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SecuritySetting 
    {
        [JsonProperty("securityGroupIds", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> SecurityGroupIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static SecuritySetting FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SecuritySetting>(data);
        }
    }
}
