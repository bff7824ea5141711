/*
 * Maps one schedule of a snapshot policy: its uuid as Id and its name.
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
