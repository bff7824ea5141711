/*
 * Describes the JSON shape of storage volume records, with space, efficiency, encryption, SnapLock
 * and file counts each in its own nested class that Newtonsoft.Json fills by JsonProperty key. A
 * volume links to its snapshot policy and SVM through the Snapshots namespace types, and to its
 * aggregates through the Aggregate class, so those records bring their own defaults along.
 */
using System;
using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class StorageVolume
    {
        /// <summary>
        /// SlotNumber and InventoryID have no JsonProperty key; unless the JSON has keys of those
        /// names, SlotNumber stays 0 and InventoryID stays 1.
        /// </summary>
        public long SlotNumber;
        [JsonProperty("uuid")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("space")]
        public StorageVolumeSpace Space { get; set; }

        /// <summary>
        /// The qualified name picks the Svm class of the Snapshots namespace rather than the one in
        /// Dto.Common.
        /// </summary>
        [JsonProperty("svm")]
        public Dto.Storage.Volumes.Snapshots.Svm Svm { get; set; }

        [JsonProperty("aggregates")]
        public Aggregate[] Aggregates { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("snapshot_policy")]
        public SnapshotPolicy Policy { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a missing create_time leaves DateTime.MinValue.
        /// </summary>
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

        public long InventoryID = 1;
    }

    public class LogicalSpace
    {
        [JsonProperty("used")]
        public long Used { get; set; }
    }

    public class SpaceSavings
    {
        [JsonProperty("total")]
        public long Total { get; set; }
    }

    public class Snaplock
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("retention")]
        public SnaplockRetention Retention { get; set; }
    }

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

    public class SnaplockRetention
    {
        /// <summary>
        /// Retention bounds stay as raw strings; nothing here parses them.
        /// </summary>
        [JsonProperty("maximum")]
        public string Maximum { get; set; }

        [JsonProperty("minimum")]
        public string Minimum { get; set; }
    }

    public class VolumeEfficiency
    {
        [JsonProperty("space_savings")]
        public SpaceSavings SpaceSavings { get; set; }
    }

    public class VolumeEncryption
    {
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }

    public class VolumeFiles
    {
        [JsonProperty("used")]
        public long Used { get; set; }
    }
}
