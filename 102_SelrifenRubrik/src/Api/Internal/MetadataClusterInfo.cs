using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Metadata for the cluster owning the queried objects.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MetadataClusterInfo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("clusterUuid", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ClusterUuid { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("rubrikVersion", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string RubrikVersion { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("schemaVersion", Required = Newtonsoft.Json.Required.Always)]
        public long SchemaVersion { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MetadataClusterInfo FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MetadataClusterInfo>(data);
        }
    }
}
