/*
 * Schedule reference with uuid mapped to Id and a name; same shape as the snapshot policy.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots
{
    public class StoragePolicySchedule
    {
        [JsonProperty("uuid")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
