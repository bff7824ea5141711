/*
 * Maps one schedule entry of a protection domain, listed in ProtectionDomainDto.CronSchedules,
 * with its id, type, every_nth count and user start time.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class CronScheduleDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("every_nth")]
        public int EveryNth { get; set; }
        [JsonProperty("user_start_time_in_usecs")]
        public long UserStartTimeInUsecs { get; set; }
    }
}
