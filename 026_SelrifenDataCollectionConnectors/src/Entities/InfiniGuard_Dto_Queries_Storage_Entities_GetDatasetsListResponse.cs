/*
 * Describes, for Newtonsoft.Json, the datasets list reply: ApiListEnvelope over DatasetItem. Each
 * item carries identity, pool linkage, snapshot and lock state, and size figures.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for datasets (containers) list, exposing key container/dataset fields
    /// </summary>
    public sealed class DatasetsListResponse : ApiListEnvelope<DatasetItem>;

    /// <summary>
    /// Dataset (container) item
    /// </summary>
    public sealed class DatasetItem
    {
        /// <summary>
        /// Id is not nullable, so a missing key leaves 0 and a JSON null makes deserialization
        /// fail. The other fields are nullable and stay null instead.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("serial")]
        public string Serial { get; set; }

        [JsonProperty("udid")]
        public long? Udid { get; set; }

        [JsonProperty("cg_id")]
        public long? CgId { get; set; }

        [JsonProperty("parent_id")]
        public long? ParentId { get; set; }

        [JsonProperty("pool_id")]
        public long? PoolId { get; set; }

        [JsonProperty("data_snapshot_guid")]
        public string DataSnapshotGuid { get; set; }

        /// <summary>
        /// This is a nullable bool, so an absent or null key gives null, which is distinct from an
        /// explicit false.
        /// </summary>
        [JsonProperty("paths_available")]
        public bool? PathsAvailable { get; set; }

        [JsonProperty("nguid")]
        public string Nguid { get; set; }

        /// <summary>
        /// The expiry is kept as a raw long, and no conversion to a date happens here. This code
        /// does not fix the unit.
        /// </summary>
        [JsonProperty("snapshot_expires_at")]
        public long? SnapshotExpiresAt { get; set; }

        [JsonProperty("snapshot_retention")]
        public int? SnapshotRetention { get; set; }

        [JsonProperty("source_replicated_sg_id")]
        public long? SourceReplicatedSgId { get; set; }

        [JsonProperty("lock_state")]
        public string LockState { get; set; }

        /// <summary>
        /// Like SnapshotExpiresAt, the lock expiry stays a raw long with no date conversion.
        /// </summary>
        [JsonProperty("lock_expires_at")]
        public long? LockExpiresAt { get; set; }

        [JsonProperty("write_protected")]
        public bool? WriteProtected { get; set; }

        [JsonProperty("dataset_type")]
        public string DatasetType { get; set; }

        [JsonProperty("size")]
        public long? Size { get; set; }

        [JsonProperty("virtual_capacity")]
        public long? VirtualCapacity { get; set; }

        [JsonProperty("allocated_physical_space")]
        public long? AllocatedPhysicalSpace { get; set; }

        /// <summary>
        /// The ratio is parsed as a double here, while DdeNodeState.TotalReductionRatio is text, so
        /// the two cannot be compared without conversion.
        /// </summary>
        [JsonProperty("data_reduction_ratio")]
        public double? DataReductionRatio { get; set; }

        [JsonProperty("pool_name")]
        public string PoolName { get; set; }

        [JsonProperty("compression_enabled")]
        public bool? CompressionEnabled { get; set; }

        [JsonProperty("thin_provisioned")]
        public bool? ThinProvisioned { get; set; }

        [JsonProperty("allocated")]
        public long? Allocated { get; set; }

        /// <summary>
        /// The JSON key "provtype" fills ProvisioningType. The attribute, not the property name,
        /// decides which key is read.
        /// </summary>
        [JsonProperty("provtype")]
        public string ProvisioningType { get; set; }

        [JsonProperty("security_style")]
        public string SecurityStyle { get; set; }

        [JsonProperty("tree_allocated")]
        public long? TreeAllocated { get; set; }
    }
}
