/*
 * Maps one protection domain with its VMs, volume groups and cron schedules.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class ProtectionDomainDto
    {
        /// <summary>
        /// The client puts this name unescaped into the events and alerts URLs. It also matches it
        /// exactly against SnapshotDto.ProtectionDomainName.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("active")]
        public bool Active { get; set; }
        [JsonProperty("annotations")]
        public List<string> Annotations { get; set; }
        [JsonProperty("vms")]
        public List<VmDto> Vms { get; set; }
        [JsonProperty("volume_groups")]
        public List<VolumeGroupDto> VolumeGroups { get; set; }
        [JsonProperty("cron_schedules")]
        public List<CronScheduleDto> CronSchedules { get; set; }
    }
}
