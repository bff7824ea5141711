namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object is used to manage the global lambda configuration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalLambdaConfig
    {
        /// <summary>
        /// The enableAutomaticFmdUpload flag that controls if automatic FMD upload is
        ///             enabled.
        /// </summary>
        [JsonProperty("enableAutomaticFmdUpload", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableAutomaticFmdUpload { get; set; }
    
        /// <summary>
        /// The uploadFilesystemMetadataJobFrequencyInMinutes flag that is used to
        ///             configure the frequency of upload filesystem metadata jobs.
        /// </summary>
        [JsonProperty("uploadFilesystemMetadataJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UploadFilesystemMetadataJobFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// The lambdaParserServiceLimitInBytes sets the max buffer size limit for lambda
        ///             parser service.
        /// </summary>
        [JsonProperty("lambdaParserServiceLimitInBytes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LambdaParserServiceLimitInBytes { get; set; }
    
        /// <summary>
        /// The amount of memory allocated to each guest vm during analyze snappable.
        /// </summary>
        [JsonProperty("analyzeSnappableUmlGuestMemoryInMb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AnalyzeSnappableUmlGuestMemoryInMb { get; set; }
    
        /// <summary>
        /// The tikaForkParserWorkerMemoryInMb flag that is used to configure how much
        ///             memory to allocate to the tika fork parser worker process in mega byte.
        /// </summary>
        [JsonProperty("tikaForkParserWorkerMemoryInMb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TikaForkParserWorkerMemoryInMb { get; set; }
    
        /// <summary>
        /// The ransomwareAnalysisTimeLimitInSeconds flag that is used to set time limit
        ///             for ransomware analysis.
        /// </summary>
        [JsonProperty("ransomwareAnalysisTimeLimitInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RansomwareAnalysisTimeLimitInSeconds { get; set; }
    
        /// <summary>
        /// The lambdaAnalysisJobRetryLimit flag that is used to configure the number
        ///             of times a lambda job is retried.
        /// </summary>
        [JsonProperty("lambdaAnalysisJobRetryLimit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LambdaAnalysisJobRetryLimit { get; set; }
    
        /// <summary>
        /// The contentAnalysisTimeLimitInSeconds flag that is used to set time limit
        ///             for content analysis.
        /// </summary>
        [JsonProperty("contentAnalysisTimeLimitInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ContentAnalysisTimeLimitInSeconds { get; set; }
    
        /// <summary>
        /// The lambdaPrefixPathInSdScratch flag that is used to configure the lambda
        ///             download path in SD scratch.
        /// </summary>
        [JsonProperty("lambdaPrefixPathInSdScratch", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LambdaPrefixPathInSdScratch { get; set; }
    
        /// <summary>
        /// The enableFmdUploadForAllResources flag that controls if automatic FMD
        ///             upload is enabled for all the resources.
        /// </summary>
        [JsonProperty("enableFmdUploadForAllResources", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableFmdUploadForAllResources { get; set; }
    
        /// <summary>
        /// The defaultDiffFmdUploadPrefix flag controls the prefix path used for
        ///             uploading subsequent Snapshots of NAS Fileset/Share/ManagedVolume
        ///             automatically.
        /// </summary>
        [JsonProperty("defaultDiffFmdUploadPrefix", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultDiffFmdUploadPrefix { get; set; }
    
        /// <summary>
        /// The maxSnapshotsToUploadAutomatically flag controls the maximum no of most
        ///             recent snapshots for which filesystem metadata will be automatically
        ///             uploaded. Setting this configuration to 0 will do an
        ///             upload for no snapshot, while setting it to -1 will disable
        ///             max snapshots limit for automatic uploading.
        /// </summary>
        [JsonProperty("maxSnapshotsToUploadAutomatically", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxSnapshotsToUploadAutomatically { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalLambdaConfig.</returns>
        public static GlobalLambdaConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalLambdaConfig>(data);
        }
    }
}
