/*
 * Holds optional volume-group settings (nullable ints, nullable booleans and one string) and
 * converts them to and from JSON with Newtonsoft.Json. Every key is optional on read and left out
 * on write when its property is null; no value is validated here.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalVolumeGroupConfig 
    {
        /// <summary>
        /// Retry count with no bound check; 0 and negatives are written unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("volumeGroupSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VolumeGroupSnapshotJobRetries { get; set; }

        /// <summary>
        /// Three-state flag: null omits the key, while false is written explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("shouldEnableWindowsVolumeGroups", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldEnableWindowsVolumeGroups { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("volumeGroupIngestUseSingleReplica", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? VolumeGroupIngestUseSingleReplica { get; set; }

        /// <summary>
        /// Poll frequency in milliseconds held in an int. It is independent of the parallel-ingest
        /// limit below.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("volumeGroupIngestStatusPollFreqInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VolumeGroupIngestStatusPollFreqInMs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("volumeGroupMaxParallelIngest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VolumeGroupMaxParallelIngest { get; set; }

        /// <summary>
        /// Stored as plain text. Nothing here checks that it is a valid path, and an empty string
        /// is still written.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("defaultBaseMountPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultBaseMountPath { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("enableVolumeGroupIncremental", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableVolumeGroupIncremental { get; set; }

        /// <summary>
        /// Timeout in milliseconds; an int caps it at about 24.8 days.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("sdfsServiceSocketTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SdfsServiceSocketTimeoutInMs { get; set; }

        /// <summary>
        /// Returns compact JSON containing only the non-null properties; an object with nothing set
        /// yields {}.
        /// </summary>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <summary>
        /// A JSON null returns a null reference; missing keys stay null on the returned object.
        /// </summary>
        public static GlobalVolumeGroupConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalVolumeGroupConfig>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
