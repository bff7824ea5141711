namespace Selrifen.Rubrik.Api
{
    using System = global::System;

    /// <summary>
    /// Set of thresholds to be checked to adaptively throttle a VMWare vmknbd backups.
    /// VMWare thresholds
    /// - IO Latency
    /// - Datastore IO Latency
    /// - CPU Utilization
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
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
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static VmwareAdaptiveThrottlingSettings FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VmwareAdaptiveThrottlingSettings>(data);
        }
    }
}
