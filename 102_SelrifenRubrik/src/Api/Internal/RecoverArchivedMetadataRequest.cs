namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RecoverArchivedMetadataRequest
    {
        [Newtonsoft.Json.JsonPropertyAttribute("dataLocationId", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string DataLocationId { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RecoverArchivedMetadataRequest FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RecoverArchivedMetadataRequest>(data);
        }
    }
}
