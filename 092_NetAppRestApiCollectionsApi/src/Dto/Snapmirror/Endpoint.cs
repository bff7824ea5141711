/*
 * A relationship endpoint: its path and an Svm typed from the Snapshots namespace rather than
 * Dto.Common.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror;

public class Endpoint
{
    [JsonProperty("path")]
    public string Path { get; set; }

    [JsonProperty("svm")]
    public RestApiCollections.Api.Dto.Storage.Volumes.Snapshots.Svm Svm { get; set; }

}
