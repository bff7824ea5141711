/*
 * Total space savings of a volume, read from the "total" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class SpaceSavings
    {
        [JsonProperty("total")]
        public long Total { get; set; }
    }
}
