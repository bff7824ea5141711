/*
 * Reads one page of HyperVAllJobsDto items from "jobs", each arriving with its nested objects
 * already created, plus "nextPageToken"; Jobs itself also starts as an empty list.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class HyperVAllJobsRsp
    {
        [JsonProperty("jobs")]

        public List<HyperVAllJobsDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }
        public HyperVAllJobsRsp()
        {
            Jobs = new List<HyperVAllJobsDto>();
        }
    }
}
