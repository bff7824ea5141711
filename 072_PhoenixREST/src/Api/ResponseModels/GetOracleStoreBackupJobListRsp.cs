/*
 * Reads one page of OracleStoreBackupDto items under "jobs", plus "nextPageToken"; Jobs begins as
 * an empty list, so replies that lack the key still give a usable list.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class GetOracleStoreBackupJobListRsp
    {
        [JsonProperty("jobs")]
        public List<OracleStoreBackupDto> Jobs { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]
        public string NextPageToken { get; set; }
        public GetOracleStoreBackupJobListRsp()
        {
            Jobs = new List<OracleStoreBackupDto>();
        }
    }
}
