/*
 * Reads one page of SqlServerAllJobsDto items from "jobs", each with its nested objects already
 * created, plus "nextPageToken"; Jobs itself also starts as an empty list.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class SqlServerAllJobsRsp
    {
        [JsonProperty("jobs")]
        public List<SqlServerAllJobsDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public SqlServerAllJobsRsp()
        {
            Jobs = new List<SqlServerAllJobsDto>();
        }
    }
}
