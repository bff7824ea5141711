namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReplaceNodeConfig 
    {
        [Newtonsoft.Json.JsonProperty("newNodeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string NewNodeId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("oldNodeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OldNodeId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("preserveHdds", Required = Newtonsoft.Json.Required.Always)]
        public bool PreserveHdds { get; set; }
        
        [Newtonsoft.Json.JsonProperty("ipmiPassword", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IpmiPassword { get; set; }
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ReplaceNodeConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ReplaceNodeConfig>(data);
        }
    }
}
