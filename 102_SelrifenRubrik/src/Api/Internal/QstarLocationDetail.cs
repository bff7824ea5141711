namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class QstarLocationDetail
    {
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("availableSpace", Required=Newtonsoft.Json.Required.Always)]
        public long AvailableSpace { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("readerLocationSummary", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReaderLocationSummary ReaderLocationSummary { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("definition", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public QstarLocationDefinition Definition { get; set; } = new QstarLocationDefinition();
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static QstarLocationDetail FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<QstarLocationDetail>(data);
        }
    }
}
