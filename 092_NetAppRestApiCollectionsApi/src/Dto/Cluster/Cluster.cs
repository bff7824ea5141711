/*
 * Top-level cluster record: its name plus a nested storage object holding block storage and
 * efficiency.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster
{
    public class Cluster
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("storage")]
        public ClusterStorage Storage { get; set; }
    }
}
