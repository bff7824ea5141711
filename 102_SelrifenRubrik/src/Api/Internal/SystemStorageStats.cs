namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SystemStorageStats
    {
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Always)]
        public long Total { get; set; }
        
        [Newtonsoft.Json.JsonProperty("used", Required = Newtonsoft.Json.Required.Always)]
        public long Used { get; set; }
        
        [Newtonsoft.Json.JsonProperty("available", Required = Newtonsoft.Json.Required.Always)]
        public long Available { get; set; }
        
        [Newtonsoft.Json.JsonProperty("snapshot", Required = Newtonsoft.Json.Required.Always)]
        public long Snapshot { get; set; }
        
        [Newtonsoft.Json.JsonProperty("liveMount", Required = Newtonsoft.Json.Required.Always)]
        public long LiveMount { get; set; }
        
        [Newtonsoft.Json.JsonProperty("miscellaneous", Required = Newtonsoft.Json.Required.Always)]
        public long Miscellaneous { get; set; }
        
        [Newtonsoft.Json.JsonProperty("lastUpdateTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastUpdateTime { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static SystemStorageStats FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SystemStorageStats>(data);
        }
    
    }

}
