/*
 * Snapshot policy reference: uuid mapped to Id, plus its name.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

public class SnapshotPolicy
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }
}
