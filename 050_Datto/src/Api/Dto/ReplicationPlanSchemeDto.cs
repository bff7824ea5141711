/*
 * Holds the "Schedule" object of a replication plan's scheme.
 */
using Datto.Common;
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class ReplicationPlanSchemeDto
    {
        [JsonProperty("Schedule")]
        public ReplicationPlanScheduleDto Schedule { get; set; }
    }
}
