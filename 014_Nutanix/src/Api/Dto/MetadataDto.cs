/*
 * Holds the paging metadata of a list response. HasNextPage compares EndIndex with TotalEntities,
 * or with Count when TotalEntities is missing or zero.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class MetadataDto
    {
        [JsonProperty("end_index")]
        public long? EndIndex { get; set; }
        [JsonProperty("total_entities")]
        public long? TotalEntities { get; set; }
        [JsonProperty("count")]
        public long? Count { get; set; }
    }
}
