/*
 * Reads one page of OracleStoreBackupSetDto items from "backupsets" together with "nextPageToken";
 * since the constructor creates BackupSets, an omitted key leaves an empty list instead of null.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class GetOracleStoreBackupSetsListRsp
    {
        [JsonProperty("backupsets")]
        public List<OracleStoreBackupSetDto> BackupSets { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public GetOracleStoreBackupSetsListRsp()
        {
            BackupSets = new List<OracleStoreBackupSetDto>();
        }
    }
}
