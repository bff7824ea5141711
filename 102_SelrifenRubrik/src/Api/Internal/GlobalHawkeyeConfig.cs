namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.CodeDom.Compiler;

    [GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalHawkeyeConfig
    {
        [JsonProperty("indexSnappableJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableJobFrequencyInMinutes { get; set; }
        
        [JsonProperty("indexMaxDirectoriesToDelete", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexMaxDirectoriesToDelete { get; set; }
        
        [JsonProperty("indexSnappableJobMaxSnapshotsPerRun", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableJobMaxSnapshotsPerRun { get; set; }
        
        [JsonProperty("indexSnappableJobMaxSnapshotsWithIndexPerRun", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableJobMaxSnapshotsWithIndexPerRun { get; set; }
        
        [JsonProperty("indexSnappableJobMaxAttemptsPerSnapshot", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableJobMaxAttemptsPerSnapshot { get; set; }
        
        [JsonProperty("indexSnappableJobUseUML", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IndexSnappableJobUseUML { get; set; }
        
        [JsonProperty("indexSnappableUmlGuestMemoryInMb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableUmlGuestMemoryInMb { get; set; }
        
        [JsonProperty("indexSnappableThrottleDelayInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IndexSnappableThrottleDelayInMs { get; set; }
        
        [JsonProperty("indexSnappableEnablePatchCache", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IndexSnappableEnablePatchCache { get; set; }
        
        [JsonProperty("analyzeSnappableJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AnalyzeSnappableJobFrequencyInMinutes { get; set; }
        
        [JsonProperty("incompressibleFileTypes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IncompressibleFileTypes { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
        
        public static GlobalHawkeyeConfig FromJson(string data) {
            return JsonConvert.DeserializeObject<GlobalHawkeyeConfig>(data);
        }
    }
}
