/*
 * Gathers backup records for one alert state and alert in a dictionary with long keys, the type of
 * AlertAssetStateBackup.BackupId.
 */
using System.Collections.Generic;

namespace Entities
{
    public class AlertStateBackups
    {
        public int AlertStateId { get; set; }
        public int AlertId { get; set; }
        public Dictionary<long,AlertAssetStateBackup> Backups { get; set; }
    }
}
