namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RemoveNfsBucketRequest
    {
        [Newtonsoft.Json.JsonPropertyAttribute("locationDefinition", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public NfsLocationDefinition LocationDefinition { get; set; } = new NfsLocationDefinition();
        
        [Newtonsoft.Json.JsonPropertyAttribute("bucketPrefix", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string BucketPrefix { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("olderThanHours", Required=Newtonsoft.Json.Required.Always)]
        public int OlderThanHours { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RemoveNfsBucketRequest FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RemoveNfsBucketRequest>(data);
        }
    }
}
