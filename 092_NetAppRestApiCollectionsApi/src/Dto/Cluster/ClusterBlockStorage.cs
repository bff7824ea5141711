/*
 * Cluster-wide block storage totals for size, available and used, each a long that stays 0 when
 * its key is absent.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster
{
    public class ClusterBlockStorage
    {
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("available")]
        public long Available { get; set; }

        [JsonProperty("used")]
        public long Used { get; set; }
    }
}
