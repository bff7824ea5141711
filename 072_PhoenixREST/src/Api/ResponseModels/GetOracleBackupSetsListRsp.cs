/*
 * Reads one page of OracleBackupSetDto items from the "backupsets" key plus the "nextPageToken"
 * value; BackupSets is created empty first, so a reply with no backup sets reads as an empty list.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class GetOracleBackupSetsListRsp
    {
        [JsonProperty("backupsets")]
        public List<OracleBackupSetDto> BackupSets { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public GetOracleBackupSetsListRsp()
        {
            BackupSets = new List<OracleBackupSetDto>();
        }
    }
}
