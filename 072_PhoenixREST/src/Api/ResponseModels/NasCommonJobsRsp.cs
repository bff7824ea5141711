/*
 * Reads one page of NasJobDto items under "jobs", with "nextPageToken"; initialising Jobs as an
 * empty list keeps it from being null when the payload lacks the key.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class NasCommonJobsRsp
    {
        [JsonProperty("jobs")]
        public List<NasJobDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken { get; set; }

        public NasCommonJobsRsp()
        {
            Jobs = new List<NasJobDto>();
        }
    }
}
