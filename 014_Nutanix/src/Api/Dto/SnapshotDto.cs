/*
 * Maps one disaster-recovery snapshot with its VMs, volume groups, size, state and timestamps.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class SnapshotDto
    {
        /// <summary>
        /// GetAllEventsAndAlerts compares this with ProtectionDomainDto.Name, case-sensitively, to
        /// give each event the snapshots of its own domain.
        /// </summary>
        [JsonProperty("protection_domain_name")]
        public string ProtectionDomainName { get; set; }
        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }
        [JsonProperty("snapshot_uuid")]
        public string SnapshotUuid { get; set; }
        [JsonProperty("vms")]
        public List<VmDto> Vms { get; set; }
        [JsonProperty("volume_groups")]
        public List<VolumeGroupDto> VolumeGroups { get; set; }
        [JsonProperty("size_in_bytes")]
        public long SizeInBytes { get; set; }
        [JsonProperty("created_time")]
        public long CreatedTime { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("snapshot_create_time_usecs")]
        public long SnapshotCreateTimeUsecs { get; set; }
        /// <summary>
        /// Nullable, unlike the create time, so a snapshot whose JSON has no expiry value keeps
        /// null here.
        /// </summary>
        [JsonProperty("snapshot_expiry_time_usecs")]
        public long? SnapshotExpiryTimeUsecs { get; set; }
    }
}
