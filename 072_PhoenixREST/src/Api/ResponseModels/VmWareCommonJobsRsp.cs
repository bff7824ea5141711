/*
 * Reads one page of VmWareJobDto items under "jobs", along with "nextPageToken"; the constructor
 * makes Jobs an empty list, so it is not null when the key is absent.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class VmWareCommonJobsRsp
    {
        [JsonProperty("jobs")]
        public List<VmWareJobDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken { get; set; }

        public VmWareCommonJobsRsp()
        {
            Jobs = new List<VmWareJobDto>();
        }

    }
}
