/*
 * Holds the Activities list read from JSON. The list starts empty rather than null, so JobsCount
 * works before data is assigned.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AcronisCyberProtect.Api.Dto
{
    public class AcronisJobsDto
    {
        [JsonProperty("Activities")]
        public List<ActivityDto> Activities { get; set; }

        public AcronisJobsDto()
        {
            Activities = new List<ActivityDto>();
        }
        
        public int JobsCount => Activities.Count;
    }
}
