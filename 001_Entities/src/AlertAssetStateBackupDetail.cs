/*
 * Carries the display details of one backup: its id, plus its server, client, target, level and
 * job time as text, and two string dictionaries for backup data and custom fields.
 */
using System.Collections.Generic;

namespace Entities
{
    public class AlertAssetStateBackupDetail
    {
        public long BackupId { get; set; }

        public string ServerName { get; set; }

        public string ClientName { get; set; }

        public string TargetName { get; set; }

        public string LevelName { get; set; }

        public string JobDateTime { get; set; }

        public Dictionary<string,string> BackupData { get; set; }

        public Dictionary<string, string> JsonCustomFields { get; set; }

        /// <summary>
        /// Builds six labelled lines, each ending in Environment.NewLine. JobDateTime is used as
        /// given, and a null name shows as empty text because string concatenation treats null as
        /// empty. BackupData and JsonCustomFields are left out. For BackupId 42 the first line ends
        /// in "42 " before its newline.
        /// </summary>
        public string GetBackupDescription()
        {
            return
                "Backup Id in Selrifen: " + this.BackupId.ToString() + " " + System.Environment.NewLine +
                "Backup Job DateTime: " + this.JobDateTime + " " + System.Environment.NewLine +
                "Server: " + this.ServerName + System.Environment.NewLine +
                "Client: " + this.ClientName + System.Environment.NewLine +
                "Target: " + this.TargetName + System.Environment.NewLine +
                "Level: " + this.LevelName + System.Environment.NewLine;
        }
    }
}
