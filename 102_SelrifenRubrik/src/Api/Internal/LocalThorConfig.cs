namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>Response for get Thor Local Config</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocalThorConfig 
    {
        /// <summary>S3 thread count</summary>
        [Newtonsoft.Json.JsonProperty("s3MaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? S3MaxThreadCountForUpload { get; set; }
        
        /// <summary>Azure thread count</summary>
        [Newtonsoft.Json.JsonProperty("azureMaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureMaxThreadCountForUpload { get; set; }
        
        /// <summary>Google thread count</summary>
        [Newtonsoft.Json.JsonProperty("googleMaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GoogleMaxThreadCountForUpload { get; set; }
        
        /// <summary>NFS thread count</summary>
        [Newtonsoft.Json.JsonProperty("nfsMaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsMaxThreadCountForUpload { get; set; }
        
        /// <summary>Glacier thread count</summary>
        [Newtonsoft.Json.JsonProperty("glacierMaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierMaxThreadCountForUpload { get; set; }
        
        /// <summary>Qstar thread count</summary>
        [Newtonsoft.Json.JsonProperty("qstarMaxThreadCountForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? QstarMaxThreadCountForUpload { get; set; }
        
        /// <summary>Max thread count for multipart resumable upload</summary>
        [Newtonsoft.Json.JsonProperty("maxThreadCountForMultipartResumableUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxThreadCountForMultipartResumableUpload { get; set; }
        
        /// <summary>Max archival service cache size</summary>
        [Newtonsoft.Json.JsonProperty("archivalServiceCacheSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalServiceCacheSize { get; set; }
        
        /// <summary>Max num of convert disk job</summary>
        [Newtonsoft.Json.JsonProperty("maxNumConvertDiskFormatJobs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumConvertDiskFormatJobs { get; set; }
        
        /// <summary>Max num of upload file job</summary>
        [Newtonsoft.Json.JsonProperty("maxNumUploadFileJobs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumUploadFileJobs { get; set; }
        
        /// <summary>Archival bolt image name on AWS</summary>
        [Newtonsoft.Json.JsonProperty("awsBoltImageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AwsBoltImageName { get; set; }
        
        /// <summary>Archival bolt image name on Azure</summary>
        [Newtonsoft.Json.JsonProperty("azureBoltImageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureBoltImageName { get; set; }
        
        /// <summary>Max num of instantiate jobs in memory semaphore shares</summary>
        [Newtonsoft.Json.JsonProperty("instantiateJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InstantiateJobInMemorySemShares { get; set; }
        
        /// <summary>Max num of consolidate patch file jobs</summary>
        [Newtonsoft.Json.JsonProperty("maxNumOfConsolidatePatchFileJobs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumOfConsolidatePatchFileJobs { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalThorConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalThorConfig>(data);
        }
    }
}
