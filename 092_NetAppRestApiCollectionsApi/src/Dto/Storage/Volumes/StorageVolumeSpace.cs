/*
 * Volume space figures: size, available and used as longs, plus logical usage nested under
 * "logical_space", which is null when absent.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes;

public class StorageVolumeSpace
{
    [JsonProperty("size")]
    public long Size { get; set; }

    [JsonProperty("available")]
    public long Available { get; set; }

    [JsonProperty("used")]
    public long Used { get; set; }

    [JsonProperty("logical_space")]
    public LogicalSpace LogicalSpace { get; set; }
}
