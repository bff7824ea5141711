namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.CodeDom.Compiler;

    [GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalHypervConfig
    {
        [JsonProperty("hypervExportJobTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HypervExportJobTimeoutInSeconds { get; set; }
        
        [JsonProperty("hypervCheckJobProgressRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HypervCheckJobProgressRetries { get; set; }
        
        [JsonProperty("hypervCheckJobProgressDelayInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HypervCheckJobProgressDelayInMs { get; set; }
        
        [JsonProperty("hypervWmiJobProgressRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HypervWmiJobProgressRetries { get; set; }
        
        [JsonProperty("hypervWmiJobProgressDelayInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HypervWmiJobProgressDelayInMs { get; set; }

        [JsonProperty("hypervIngestUseSingleReplica", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HypervIngestUseSingleReplica { get; set; }
        
        [JsonProperty("numParallelHypervRefresh", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NumParallelHypervRefresh { get; set; }
        
        [JsonProperty("numParallelHypervExport", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NumParallelHypervExport { get; set; }
        
        [JsonProperty("exportCleanupDisabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ExportCleanupDisabled { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
        
        public static GlobalHypervConfig FromJson(string data) {
            return JsonConvert.DeserializeObject<GlobalHypervConfig>(data);
        }
    }
}
