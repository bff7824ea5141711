/*
 * One volume record: identity, space usage, owning svm, aggregates, type, state, snapshot policy,
 * efficiency, encryption, snaplock and file usage, all mapped from the API's snake_case keys.
 */
using System;
using Newtonsoft.Json;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes;

public class StorageVolume
{
    [JsonProperty("uuid")]
    public string Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("space")]
    public StorageVolumeSpace Space { get; set; }

    [JsonProperty("svm")]
    public Svm Svm { get; set; }

    /// <summary>
    /// Each entry reuses the full aggregate type, so members the payload omits keep their defaults,
    /// such as InventoryID 1.
    /// </summary>
    [JsonProperty("aggregates")]
    public Aggregates.Aggregate[] Aggregates { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }

    [JsonProperty("snapshot_policy")]
    public SnapshotPolicy Policy { get; set; }

    [JsonProperty("create_time")]
    public DateTime CreateTime { get; set; }

    [JsonProperty("efficiency")] 
    public VolumeEfficiency Efficiency { get; set; }

    [JsonProperty("encryption")]
    public VolumeEncryption Encryption { get; set; }

    [JsonProperty("snaplock")]
    public Snaplock Snaplock { get; set; }

    [JsonProperty("files")]
    public VolumeFiles Files { get; set; }

    /// <summary>
    /// SlotNumber has no initial value and stays 0 unless assigned; InventoryID starts at 1.
    /// </summary>
    public long SlotNumber;
    public long InventoryID = 1;
}
