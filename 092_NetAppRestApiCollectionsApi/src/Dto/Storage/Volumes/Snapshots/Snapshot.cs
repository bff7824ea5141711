/*
 * One snapshot record with its owning svm and volume, state, size, and creation and expiry times.
 */
using System;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

public class Snapshot
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("svm")]
    public Svm Svm { get; set; }

    [JsonProperty("volume")]
    public StorageVolume Volume { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }

    [JsonProperty("size")]
    public long Size { get; set; }

    /// <summary>
    /// CreateTime is non-nullable, so a missing key leaves DateTime.MinValue, while ExpiryTime
    /// accepts a JSON null.
    /// </summary>
    [JsonProperty("create_time")]
    public DateTime CreateTime { get; set; }

    [JsonProperty("expiry_time")]
    public DateTime? ExpiryTime { get; set; }

    /// <summary>
    /// FileCount and InventoryID have no JSON key attribute; InventoryID starts at 1.
    /// </summary>
    public long FileCount { get; set; }
    public long InventoryID = 1;
}
