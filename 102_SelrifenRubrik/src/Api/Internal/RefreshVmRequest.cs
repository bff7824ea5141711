namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RefreshVmRequest
    {
        [Newtonsoft.Json.JsonPropertyAttribute("vmMoid", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string VmMoid { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RefreshVmRequest FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RefreshVmRequest>(data);
        }
    }
}
