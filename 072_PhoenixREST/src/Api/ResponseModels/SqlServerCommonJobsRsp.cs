/*
 * Reads one page of SqlServerJobDto items, with a JSON key written "Jobs" with a capital J unlike
 * the other job lists, plus "nextPageToken"; Jobs starts as an empty list.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class SqlServerCommonJobsRsp
    {
        [JsonProperty("Jobs")]
        public List<SqlServerJobDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public SqlServerCommonJobsRsp()
        {
            Jobs = new List<SqlServerJobDto>();
        }
    }
}
