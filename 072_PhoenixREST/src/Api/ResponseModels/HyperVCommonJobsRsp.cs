/*
 * Reads one page of HyperVJobDto items from "jobs", along with "nextPageToken"; the constructor
 * sets Jobs to an empty list, so a missing key reads as no jobs.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class HyperVCommonJobsRsp
    {
        [JsonProperty("jobs")]
        public List<HyperVJobDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken { get; set; }
        public HyperVCommonJobsRsp()
        {
            Jobs = new List<HyperVJobDto>();
        }
    }
}
