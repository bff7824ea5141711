/*
 * Describes, for Newtonsoft.Json, the pools list reply: ApiListEnvelope over PoolItem. Each pool
 * holds its name, id, virtual and physical capacity and free space, counts, state and reduction
 * ratio.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for pools list, exposing key capacity fields.
    /// </summary>
    public sealed class PoolsListResponse : ApiListEnvelope<PoolItem>;

    /// <summary>
    /// Pool item with its capacity and state properties
    /// </summary>
    public sealed class PoolItem
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Id is an int here, while DatasetItem and DdeNodeItem use long. It is not nullable, so a
        /// JSON null makes deserialization fail and a missing key leaves 0.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// The C# names differ from the JSON keys: "virtual_capacity" and "physical_capacity" fill
        /// TotalVirtualCapacity and TotalPhysicalCapacity.
        /// </summary>
        [JsonProperty("virtual_capacity")]
        public long? TotalVirtualCapacity { get; set; }

        [JsonProperty("physical_capacity")]
        public long? TotalPhysicalCapacity { get; set; }

        [JsonProperty("free_virtual_space")]
        public long? FreeVirtualSpace { get; set; }

        [JsonProperty("free_physical_space")]
        public long? FreePhysicalSpace { get; set; }

        [JsonProperty("allocated_physical_space")]
        public long? AllocatedPhysicalSpace { get; set; }

        [JsonProperty("total_allocated_virtual_space")]
        public long? TotalAllocatedVirtualSpace { get; set; }

        [JsonProperty("datasets_total")]
        public long? DatasetsTotal { get; set; }

        [JsonProperty("media_type")]
        public string MediaType { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("entities_count")]
        public int? EntitiesCount { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("data_reduction_ratio")]
        public double? DataReductionRatio { get; set; }
    }
}
