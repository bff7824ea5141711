/*
 * Adds the Backup_day key, as a Common Date, to a backup job.
 */
using Common;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class MissedBackupJob : BackupJob
    {
        [JsonProperty("Backup_day")]
        public Date BackupDay { get; set; }
    }
}
