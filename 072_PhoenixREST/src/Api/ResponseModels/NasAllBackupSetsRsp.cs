/*
 * Reads one page of NasBackupSetDto items under "backupsets" and the "nextPageToken" string;
 * BackupSets is created empty, so it is not null when the key is missing.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class NasAllBackupSetsRsp
    {
        [JsonProperty("backupsets")]
        public List<NasBackupSetDto> BackupSets { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }

        public NasAllBackupSetsRsp()
        {
            BackupSets = new List<NasBackupSetDto>();
        }
    }
}
