/*
 * Describes, for Newtonsoft.Json, the shape of a DDE nodes reply: the envelope holds a list of
 * DdeNodeItem, and each item nests a DdeNodeState with its health, lifecycle, disk capacity and
 * data reduction figures.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for DDE Nodes, exposing key DDE instance/health fields
    /// </summary>
    public sealed class DdeNodesResponse : ApiEnvelope<List<DdeNodeItem>>;

    /// <summary>
    /// DDE Node item
    /// </summary>
    public sealed class DdeNodeItem
    {
        /// <summary>
        /// Id is not nullable, so a missing "id" key leaves 0 and a JSON null makes deserialization
        /// fail. The nullable fields below simply stay null in those cases.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("node_id")]
        public int? NodeId { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("location")]
        public int? Location { get; set; }

        [JsonProperty("dde_instance_version")]
        public string DdeInstanceVersion { get; set; }

        [JsonProperty("state_snapshots_allocated")]
        public long? StateSnapshotsAllocated { get; set; }

        [JsonProperty("state_snapshots_count")]
        public long? StateSnapshotsCount { get; set; }

        /// <summary>
        /// This nested object stays null when the "state" key is absent, so code reading Health or
        /// any capacity field must check it first.
        /// </summary>
        [JsonProperty("state")]
        public DdeNodeState State { get; set; }
    }

    public sealed class DdeNodeState
    {
        [JsonProperty("health")]
        public string Health { get; set; }

        [JsonProperty("lifecycle")]
        public string Lifecycle { get; set; }

        [JsonProperty("total_disk_capacity")]
        public long? TotalDiskCapacity { get; set; }

        [JsonProperty("used_disk_capacity")]
        public long? UsedDiskCapacity { get; set; }

        [JsonProperty("available_disk_capacity")]
        public long? AvailableDiskCapacity { get; set; }

        [JsonProperty("available_disk_capacity_free_space")]
        public long? AvailableDiskCapacityFreeSpace { get; set; }

        [JsonProperty("data_size_before_reduction")]
        public long? DataSizeBeforeReduction { get; set; }

        [JsonProperty("data_size_after_reduction")]
        public long? DataSizeAfterReduction { get; set; }

        /// <summary>
        /// The ratio is kept as raw text from the reply, and nothing here parses it into a number.
        /// </summary>
        [JsonProperty("total_reduction_ratio")]
        public string TotalReductionRatio { get; set; }
    }
}
