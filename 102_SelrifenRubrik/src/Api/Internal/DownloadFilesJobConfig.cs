using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Configuration for a download-files job.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DownloadFilesJobConfig 
    {
        /// <summary>Paths to all files that are to be downloaded.</summary>
        [Newtonsoft.Json.JsonProperty("paths", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> Paths { get; set; } = new System.Collections.ObjectModel.Collection<string>();
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DownloadFilesJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DownloadFilesJobConfig>(data);
        }
    }
}
