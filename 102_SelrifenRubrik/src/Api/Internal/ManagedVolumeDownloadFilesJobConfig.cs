/*
 * Carries the required list of paths for a multi-file download request and converts it to and from
 * JSON.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Job configuration for Managed Volume file data downloads
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeDownloadFilesJobConfig
    {
        /// <summary>
        /// Starts as an empty collection so a new instance serializes to {"paths":[]} instead of
        /// throwing. Setting it to null makes ToJson throw, and input lacking paths fails in
        /// FromJson.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paths", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> Paths { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeDownloadFilesJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeDownloadFilesJobConfig>(data);
        }
    }
}
