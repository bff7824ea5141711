/*
 * Svm reference by name, the type used by volume, snapshot and endpoint records.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

public class Svm
{
    [JsonProperty("name")]
    public string Name { get; set; }
}
