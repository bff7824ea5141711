
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmwareAdaptiveThrottlingSettings 
    {

        [Newtonsoft.Json.JsonProperty("ioLatencyThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IoLatencyThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("datastoreIoLatencyThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DatastoreIoLatencyThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("cpuUtilizationThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CpuUtilizationThreshold { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VmwareAdaptiveThrottlingSettings FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VmwareAdaptiveThrottlingSettings>(data);
        }
    
    }

    #pragma warning restore 108
}
