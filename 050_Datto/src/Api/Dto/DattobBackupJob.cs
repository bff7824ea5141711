/*
 * One backup job: timestamp string, nested backup status and a Client property without JSON
 * attribute.
 */
using Newtonsoft.Json;

namespace Datto.Api.Dto
{
    public class DattobBackupJob
    {
        [JsonProperty("timestamp")]
        public string TimeStamp { get; set; }
        [JsonProperty("backup")]
        public DattoBackupStatus BackupStatus { get; set; }

        public DattoClient Client { get; set; }
    }
}
