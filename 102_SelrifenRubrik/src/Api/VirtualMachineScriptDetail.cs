
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineScriptDetail 
    {
        [Newtonsoft.Json.JsonProperty("scriptPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ScriptPath { get; set; }
    
        [Newtonsoft.Json.JsonProperty("timeoutMs", Required = Newtonsoft.Json.Required.Always)]
        public long TimeoutMs { get; set; }
    
        [Newtonsoft.Json.JsonProperty("failureHandling", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ScriptErrorAction FailureHandling { get; set; }
    
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineScriptDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualMachineScriptDetail>(data);
        }
    
    }
}
