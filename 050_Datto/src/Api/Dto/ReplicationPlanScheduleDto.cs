/*
 * Holds a replication schedule's "type" string.
 */
using Datto.Common;
using Newtonsoft.Json;
using System;

namespace Datto.Api.Dto
{
    public class ReplicationPlanScheduleDto
    {
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
