namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class TimeStat
    {
        [Newtonsoft.Json.JsonProperty("time", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Time { get; set; }
        
        [Newtonsoft.Json.JsonProperty("stat", Required = Newtonsoft.Json.Required.Always)]
        public long Stat { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static TimeStat FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<TimeStat>(data);
        }
    
    }

}
