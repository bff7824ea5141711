/*
 * Maps a capacity JSON object onto nullable numbers, so any member missing from the response stays
 * null instead of reading as zero. One value, the used logical capacity, is not stored but derived
 * from the virtual total and free space.
 */
using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    public class Capacity
    {
        [JsonProperty("total_physical_capacity")]
        public long? TotalPhysicalCapacity { get; set; }

        [JsonProperty("free_physical_space")]
        public long? FreePhysicalSpace { get; set; }

        [JsonProperty("total_virtual_capacity")]
        public long? TotalVirtualCapacity { get; set; }

        [JsonProperty("free_virtual_space")]
        public long? FreeVirtualSpace { get; set; }

        [JsonProperty("total_allocated_physical_space")]
        public long? TotalAllocatedPhysicalSpace { get; set; }

        [JsonProperty("allocated_physical_space_within_pools")]
        public long? AllocatedPhysicalSpaceWithinPools { get; set; }

        [JsonProperty("allocated_virtual_space_within_pools")]
        public long? AllocatedVirtualSpaceWithinPools { get; set; }

        [JsonProperty("data_reduction_ratio")]
        public double? DataReductionRatio { get; set; }

        [JsonProperty("dynamic_spare_drive_cost")]
        public long? DynamicSpareDriveCost { get; set; }

        [JsonProperty("used_dynamic_spare_bytes")]
        public long? UsedDynamicSpareBytes { get; set; }

        [JsonProperty("used_dynamic_spare_partitions")]
        public long? UsedDynamicSparePartitions { get; set; }

        [JsonProperty("used_spare_bytes")]
        public long? UsedSpareBytes { get; set; }

        [JsonProperty("used_spare_partitions")]
        public long? UsedSparePartitions { get; set; }

        [JsonProperty("total_spare_bytes")]
        public long? TotalSpareBytes { get; set; }

        [JsonProperty("total_spare_partitions")]
        public long? TotalSparePartitions { get; set; }

        [JsonProperty("allocated_internal_physical_space_within_pools")]
        public long? AllocatedInternalPhysicalSpaceWithinPools { get; set; }

        [JsonProperty("total_disk_usage_within_pools")]
        public long? TotalDiskUsageWithinPools { get; set; }

        [JsonProperty("total_capacity_savings")]
        public long? TotalCapacitySavings { get; set; }

        [JsonProperty("total_thin_capacity_savings")]
        public long? TotalThinCapacitySavings { get; set; }

        [JsonProperty("total_thick_capacity_savings")]
        public long? TotalThickCapacitySavings { get; set; }

        [JsonProperty("effective_capacity_guarantee_program")]
        public bool? EffectiveCapacityGuaranteeProgram { get; set; }

        /// <summary>
        /// The property has no setter, so Json.NET cannot fill it from input. It is always
        /// computed, and it is written out under "used_logical_capacity" when serialized. Example:
        /// a total virtual capacity of 1,000,000 and free virtual space of 250,000 give 750,000. If
        /// either is null, the result is null, and if free exceeds total, the subtraction gives a
        /// negative number.
        /// </summary>
        [JsonProperty("used_logical_capacity")]
        public long? UsedVirtualCapacity
        {
            get
            {
                if (TotalVirtualCapacity != null
                    && FreeVirtualSpace != null)
                    return TotalVirtualCapacity - FreeVirtualSpace;
                return null;
            }
        }


    }
}
