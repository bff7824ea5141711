using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Disk information.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DiskInfo 
    {
        /// <summary>Disk ID.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>The status of the disk</summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }

        /// <summary>Indicates if disk encryption is enabled.</summary>
        [Newtonsoft.Json.JsonProperty("isEncrypted", Required = Newtonsoft.Json.Required.Always)]
        public bool IsEncrypted { get; set; }
    
        /// <summary>Type of the disk.</summary>
        [Newtonsoft.Json.JsonProperty("diskType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string DiskType { get; set; }

        /// <summary>UUID of the node containing the disk.</summary>
        [Newtonsoft.Json.JsonProperty("nodeId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NodeId { get; set; }
    
        /// <summary>Total capacity of the disk in bytes. A 64-bit integer.</summary>
        [Newtonsoft.Json.JsonProperty("capacityBytes", Required = Newtonsoft.Json.Required.Always)]
        public long CapacityBytes { get; set; }
    
        /// <summary>Device path.</summary>
        [Newtonsoft.Json.JsonProperty("path", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Path { get; set; }
    
        /// <summary>Amount (in bytes) of unused capacity. A 64-bit int. May be absent.</summary>
        [Newtonsoft.Json.JsonProperty("unallocatedBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UnallocatedBytes { get; set; }

        /// <summary>Amount (in bytes) of usable capacity. A 64-bit int. May be absent.</summary>
        [Newtonsoft.Json.JsonProperty("usableBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? UsableBytes { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static DiskInfo FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DiskInfo>(data);
        }
    }
}
