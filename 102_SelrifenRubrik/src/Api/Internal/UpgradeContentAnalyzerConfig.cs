namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UpgradeContentAnalyzerConfig
    {
        [Newtonsoft.Json.JsonProperty("objectName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectName { get; set; }
        
        [Newtonsoft.Json.JsonProperty("sha1Digest", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Sha1Digest { get; set; }
        
        [Newtonsoft.Json.JsonProperty("objectStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ObjectStorageConfig ObjectStorage { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UpgradeContentAnalyzerConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UpgradeContentAnalyzerConfig>(data);
        }
    
    }

}
