using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Describes disk capacity.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DiskCapacity 
    {
        /// <summary>Storage available in bytes. A 64-bit integer.</summary>
        [Newtonsoft.Json.JsonProperty("bytes", Required = Newtonsoft.Json.Required.Always)]
        public long Bytes { get; set; }
    
        /// <summary>True if disk encryption status is enabled.</summary>
        [Newtonsoft.Json.JsonProperty("isEncrypted", Required = Newtonsoft.Json.Required.Always)]
        public bool IsEncrypted { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DiskCapacity FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DiskCapacity>(data);
        }
    }
}
