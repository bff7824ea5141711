namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class IoStat
    {
        [Newtonsoft.Json.JsonProperty("iops", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public Iops Iops { get; set; } = new Iops();

        [Newtonsoft.Json.JsonProperty("ioThroughput", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public IoThroughput IoThroughput { get; set; } = new IoThroughput();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static IoStat FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IoStat>(data);
        }
    }
}
