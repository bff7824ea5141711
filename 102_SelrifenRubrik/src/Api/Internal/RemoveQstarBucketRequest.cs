namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RemoveQstarBucketRequest 
    {
        [Newtonsoft.Json.JsonProperty("bucketPrefix", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string BucketPrefix { get; set; }
        
        [Newtonsoft.Json.JsonProperty("olderThanHours", Required = Newtonsoft.Json.Required.Always)]
        public int OlderThanHours { get; set; }
        
        [Newtonsoft.Json.JsonProperty("locationDefinition", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public QstarLocationDefinitionWithCredential LocationDefinition { get; set; } = new QstarLocationDefinitionWithCredential();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static RemoveQstarBucketRequest FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RemoveQstarBucketRequest>(data);
        }
    }
}
