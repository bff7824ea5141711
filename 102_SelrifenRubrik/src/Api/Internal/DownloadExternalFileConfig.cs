using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Configuration for downloading external file.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DownloadExternalFileConfig 
    {
        /// <summary>The object name of the file to be downloaded from the object storage.</summary>
        [Newtonsoft.Json.JsonProperty("objectName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectName { get; set; }
    
        /// <summary>The destination path on the node to store the downloaded file.</summary>
        [Newtonsoft.Json.JsonProperty("destination", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Destination { get; set; }
    
        /// <summary>Expected SHA 1 of the file. If set, job verifies the SHA 1 at the end of the download.</summary>
        [Newtonsoft.Json.JsonProperty("sha1Digest", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Sha1Digest { get; set; }

        /// <summary>Information about the object storage. If absent, defaults to launching an aws lookup to search for the bucket.</summary>
        [Newtonsoft.Json.JsonProperty("objectStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ObjectStorageConfig ObjectStorage { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DownloadExternalFileConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DownloadExternalFileConfig>(data);
        }
    }
}
