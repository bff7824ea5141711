namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ReplicationSpec 
    {
        [Newtonsoft.Json.JsonProperty("locationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LocationId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("retentionLimit", Required = Newtonsoft.Json.Required.Always)]
        public long RetentionLimit { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ReplicationSpec FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ReplicationSpec>(data);
        }
    }
}
