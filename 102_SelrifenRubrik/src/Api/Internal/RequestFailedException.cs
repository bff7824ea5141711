using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RequestFailedException 
    {
        [JsonProperty("errorType", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ErrorType { get; set; }
    
        [JsonProperty("message", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message { get; set; }
    
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    
        [JsonProperty("param", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Param { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static RequestFailedException FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RequestFailedException>(data);
        }
    }
}
