/*
 * Maps a snapshot listing from JSON with Newtonsoft.Json. SnapshotsResponse carries a reported
 * total, a resume string and a page of Snapshot records, each describing one snapshot's name,
 * path, timing, size, state and target.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class SnapshotsResponse
{
    /// <summary>
    /// Taken as reported; nothing here checks it against Snapshots.Count.
    /// </summary>
    [JsonProperty("total")]
    public int Total { get; set; }
    
    [JsonProperty("resume")]
    public string Resume { get; set; } = string.Empty;
    
    [JsonProperty("snapshots")]
    public List<Snapshot> Snapshots { get; set; } = [];
}

public class Snapshot
{
    /// <summary>
    /// Created is non-nullable and reads 0 when absent, while Expires and TargetId stay null when
    /// missing.
    /// </summary>
    [JsonProperty("created")]
    public long Created { get; set; }

    [JsonProperty("expires")]
    public long? Expires { get; set; }

    [JsonProperty("has_locks")]
    public bool HasLocks { get; set; }

    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; } = string.Empty;

    [JsonProperty("path")]
    public string Path { get; set; } = string.Empty;

    /// <summary>
    /// Both percentage fields are non-nullable doubles, so a missing key reads as 0 rather than
    /// null.
    /// </summary>
    [JsonProperty("pct_filesystem")]
    public double PctFilesystem { get; set; }

    [JsonProperty("pct_reserve")]
    public double PctReserve { get; set; }

    [JsonProperty("schedule")]
    public string Schedule { get; set; } = string.Empty;

    [JsonProperty("shadow_bytes")]
    public long ShadowBytes { get; set; }

    [JsonProperty("size")]
    public double Size { get; set; }

    [JsonProperty("state")]
    public string State { get; set; } = string.Empty;

    [JsonProperty("target_id")]
    public long? TargetId { get; set; }

    [JsonProperty("target_name")]
    public string TargetName { get; set; } = string.Empty;
}
