/*
 * Maps one volume entry from JSON: identity, state, layout, aggregates, efficiency, NAS, snapshot,
 * quota, space, replication, analytics and file count settings, plus Metric and Links shared with
 * other entities. Nested objects stay null when absent, so code reading deep paths such as Space
 * or Efficiency.SpaceSavings must check each level. CreateTime is parsed into a DateTime by the
 * serializer, unlike the string times in VolumeEfficiency, and keeps the DateTime default when
 * absent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class VolumeStorageRecord
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("create_time")]
    public DateTime CreateTime { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("state")]
    public string State { get; set; }
    [JsonProperty("style")]
    public string Style { get; set; }
    /// <summary>
    /// Non-nullable bools here read false when the key is absent, so false and missing look the
    /// same.
    /// </summary>
    [JsonProperty("is_svm_root")]
    public bool IsSvmRoot { get; set; }
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("aggregates")]
    public List<Aggregate> Aggregates { get; set; }
    [JsonProperty("encryption")]
    public Encryption Encryption { get; set; }
    [JsonProperty("clone")]
    public Clone Clone { get; set; }
    /// <summary>
    /// Uses the volume-specific VolumeEfficiency, not the Efficiency savings type used by
    /// aggregates.
    /// </summary>
    [JsonProperty("efficiency")]
    public VolumeEfficiency Efficiency { get; set; }
    [JsonProperty("nas")]
    public Nas Nas { get; set; }
    [JsonProperty("snapshot_locking_enabled")]
    public bool SnapshotLockingEnabled { get; set; }
    [JsonProperty("snaplock")]
    public Snaplock Snaplock { get; set; }
    [JsonProperty("snapshot_policy")]
    public SnapshotPolicy SnapshotPolicy { get; set; }
    [JsonProperty("svm")]
    public Svm Svm { get; set; }
    [JsonProperty("quota")]
    public Quota Quota { get; set; }
    [JsonProperty("flexcache_endpoint_type")]
    public string FlexcacheEndpointType { get; set; }
    [JsonProperty("is_object_store")]
    public bool IsObjectStore { get; set; }
    [JsonProperty("space")]
    public VolumeSpace Space { get; set; }
    [JsonProperty("guarantee")]
    public Guarantee Guarantee { get; set; }
    [JsonProperty("snapmirror")]
    public Snapmirror Snapmirror { get; set; }
    [JsonProperty("metric")]
    public Metric Metric { get; set; }
    [JsonProperty("analytics")]
    public Analytics Analytics { get; set; }
    [JsonProperty("activity_tracking")]
    public ActivityTracking ActivityTracking { get; set; }
    [JsonProperty("anti_ransomware")]
    public AntiRansomware AntiRansomware { get; set; }
    [JsonProperty("files")]
    public Files Files { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}

/// <summary>
/// Nullable counts, so an absent maximum or used value stays null instead of 0.
/// </summary>
public class Files
{
    [JsonProperty("maximum")]
    public long? Maximum { get; set; }
    [JsonProperty("used")]
    public long? Used { get; set; }
}
