/*
 * Reads one page of FileServerBackupSetDto items from "backupsets" along with "nextPageToken";
 * because the constructor creates an empty list, an absent "backupsets" key gives zero items
 * instead of null.
 */
using Newtonsoft.Json;
using PhoenixREST.Api.Dto;
using System.Collections.Generic;
namespace PhoenixREST.Api.ResponseModels
{
    public class FileServerAllBackupSetsRsp
    {
        [JsonProperty("backupsets")]
        public List<FileServerBackupSetDto> BackupSets { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("nextPageToken")]

        public string NextPageToken { get; set; }
        public FileServerAllBackupSetsRsp()
        {
            BackupSets = new List<FileServerBackupSetDto>();
        }
    }
}
