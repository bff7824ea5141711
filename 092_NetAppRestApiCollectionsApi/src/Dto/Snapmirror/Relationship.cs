/*
 * One replication relationship: source and destination endpoints, policy, state, health and
 * restore flags, and the exported snapshot name.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror;

public class Relationship
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("source")]
    public Endpoint Source { get; set; }

    [JsonProperty("destination")]
    public Endpoint Destination { get; set; }

    [JsonProperty("policy")]
    public Policy Policy { get; set; }

    [JsonProperty("restore")]
    public bool Restore { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }

    [JsonProperty("healthy")]
    public bool Healthy { get; set; }

    [JsonProperty("exported_snapshot")]
    public string ExportedSnapshot { get; set; }

    /// <summary>
    /// Lag time stays the raw string from the API and is not parsed into a TimeSpan the way
    /// transfer durations are.
    /// </summary>
    [JsonProperty("lag_time")]
    public string LagTime { get; set; }


}
