/*
 * Links an alert state id to a backup id, held as a long, and that backup's status text, each
 * under a FieldName attribute.
 */
using Common;

namespace Entities
{
    public class AlertAssetStateBackup
    {
        [FieldName("aasb_id")]
        public int AasbId { get; set; }

        [FieldName("alertstate_id")]
        public int AlertStateId { get; set; }

        [FieldName("backup_id")]
        public long BackupId { get; set; }

        [FieldName("backupstatus")]
        public string BackupStatus { get; set; }
    }
}
