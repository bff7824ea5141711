namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RecoverArchivedMetadataResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required=Newtonsoft.Json.Required.Always)]
        public int Status { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("message", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Message { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RecoverArchivedMetadataResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RecoverArchivedMetadataResponse>(data);
        }
    }
}
