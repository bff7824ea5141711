/*
 * Holds only the schedule's type string, read from the "type" key.
 */
using Newtonsoft.Json;

namespace AcronisCyberProtect.Api.Dto
{
    public class ReplicationPlanScheduleDto
    {
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
