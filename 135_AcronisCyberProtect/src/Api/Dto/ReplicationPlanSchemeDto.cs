/*
 * Wraps the schedule object, which is bound from a capitalized "Schedule" key.
 */
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ReplicationPlanSchemeDto
    {
        [JsonProperty("Schedule")]
        public ReplicationPlanScheduleDto Schedule { get; set; }
    }
}
