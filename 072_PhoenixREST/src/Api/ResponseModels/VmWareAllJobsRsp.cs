/*
 * Reads one page of VmWareAllJobsDto items from "jobs" plus "nextPageToken"; Jobs starts as an
 * empty list for replies that leave the key out.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class VmWareAllJobsRsp
    {
        [JsonProperty("jobs")]
        public List<VmWareAllJobsDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public VmWareAllJobsRsp()
        {
            Jobs = new List<VmWareAllJobsDto>();
        }
    }
}
