/*
 * Reads one page of SqlServerBackupSetDto items from "backupsets", along with "nextPageToken";
 * BackupSets begins empty, so a reply without the key reads as no sets.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class SqlServerAllBackupSetsRsp
    {
        [JsonProperty("backupsets")]
        public List<SqlServerBackupSetDto> BackupSets { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public SqlServerAllBackupSetsRsp()
        {
            BackupSets = new List<SqlServerBackupSetDto>();
        }
    }
}
