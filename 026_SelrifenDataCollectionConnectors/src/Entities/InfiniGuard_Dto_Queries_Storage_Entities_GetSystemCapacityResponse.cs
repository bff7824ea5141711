/*
 * Maps the system capacity reply onto SystemCapacity through ApiEnvelope. It gives system-wide
 * virtual and physical totals, free space, space allocated within pools and the reduction ratio.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for system capacity
    /// </summary>
    public sealed class SystemCapacityResponse : ApiEnvelope<SystemCapacity>;

    public sealed class SystemCapacity
    {
        [JsonProperty("free_virtual_space")]
        public long? FreeVirtualSpace { get; set; }
        /// <summary>
        /// Id is read as text here, unlike the numeric ids of pools, datasets and DDE nodes.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("total_physical_capacity")]
        public long? TotalPhysicalCapacity { get; set; }
        [JsonProperty("free_physical_space")]
        public long? FreePhysicalSpace { get; set; }
        [JsonProperty("total_virtual_capacity")]
        public long? TotalVirtualCapacity { get; set; }
        [JsonProperty("allocated_physical_space_within_pools")]
        public long? AllocatedPhysicalSpaceWithinPools { get; set; }
        /// <summary>
        /// The ratio is a double here, as in PoolItem and DatasetItem.
        /// </summary>
        [JsonProperty("data_reduction_ratio")]
        public double? DataReductionRatio { get; set; }
        [JsonProperty("allocated_virtual_space_within_pools")]
        public long? AllocatedVirtualSpaceWithinPools { get; set; }
    }
}
