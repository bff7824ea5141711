/*
 * Carries the single required path of a file download request and converts it to and from JSON.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Job configuration for a Managed Volume file download.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeDownloadFileJobConfig
    {
        /// <summary>
        /// ToJson throws while Path is null, and FromJson throws on input without a path key. An
        /// empty string passes both: Path = "" gives {"path":""}.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("path", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Path { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeDownloadFileJobConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeDownloadFileJobConfig>(data);
        }
    }
}
