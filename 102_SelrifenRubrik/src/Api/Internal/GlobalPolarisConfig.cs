namespace Selrifen.Rubrik.Api.Internal {
    #nullable enable


    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalPolarisConfig
    {
        /// <summary>
        /// Number of snapshot infos that we will go in one file
        /// </summary>
        [Newtonsoft.Json.JsonProperty("polarisDefaultNumberOfSnapshotInfosPerFile", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PolarisDefaultNumberOfSnapshotInfosPerFile { get; set; }
    
        /// <summary>
        /// This is the sub-directory to use to for writing Polaris Job Runners state in SD scratch
        /// space.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("polarisPrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? PolarisPrefixPathInSdScratch { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static GlobalPolarisConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalPolarisConfig>(data);
        }
    }
}
