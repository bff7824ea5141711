namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UpdateMountConfig
    {
        [Newtonsoft.Json.JsonProperty("powerStatus", Required = Newtonsoft.Json.Required.Always)]
        public bool PowerStatus { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UpdateMountConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateMountConfig>(data);
        }
    
    }

}
