using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Response from querying the metadata database by composite IDs.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MetadataQueryByIdsResponse
    {
        [Newtonsoft.Json.JsonPropertyAttribute("clusterInfo", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public MetadataClusterInfo ClusterInfo { get; set; } = new MetadataClusterInfo();

        [Newtonsoft.Json.JsonPropertyAttribute("queryResults", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<MetadataQueryResult> QueryResults { get; set; } = new System.Collections.ObjectModel.Collection<MetadataQueryResult>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static MetadataQueryByIdsResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<MetadataQueryByIdsResponse>(data);
        }
    }
}
