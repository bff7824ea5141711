namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class QstarLocationDefinition
    {
        [Newtonsoft.Json.JsonPropertyAttribute("host", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Host { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("integralVolume", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string IntegralVolume { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("bucket", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Bucket { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("mountProtocol", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MountProtocol MountProtocol { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("nfsVersion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsVersion { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("otherNfsOptions", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherNfsOptions { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("otherCifsOptions", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherCifsOptions { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static QstarLocationDefinition FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<QstarLocationDefinition>(data);
        }
    }
}
