namespace Selrifen.Rubrik.Api.Internal {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetAdaptiveThrottlingSettings
    {
        [Newtonsoft.Json.JsonProperty("hostIoLatencyThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HostIoLatencyThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("cpuUtilizationThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CpuUtilizationThreshold { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetAdaptiveThrottlingSettings FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetAdaptiveThrottlingSettings>(data);
        }

    }
}
