/*
 * Extension methods on backup records that decide whether a record from the local machine is
 * skipped and which canonical backup-level name it reports.
 */
namespace Veeam
{
    using Selrifen.ManagedAPI;
    using System;

    public static class VeeamBackupDataExtensions
    {
        /// <summary>
        /// With Yes, nothing is skipped. Otherwise a record is skipped when flagged as this server,
        /// or when its client is localhost in any letter case or exactly 127.0.0.1. A null client
        /// alone never causes skipping.
        /// </summary>
        public static bool ShouldBeIgnored(this VeeamFetch.VeeamBackupData backupData, YesNoSelection collectingLocalhostJobs)
        {
            if (collectingLocalhostJobs == YesNoSelection.Yes)
            {
                return false;
            }
            else
            {
                if (backupData.IsThisServer)
                {
                    return true;
                }
                if (backupData.Client != null)
                {
                    if (backupData.Client.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                        backupData.Client.Equals("127.0.0.1", StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// A SyntheticFull level maps to entry 1 of BackupLevels when the flag is set; every other
        /// case, SyntheticFull included, looks the Level string up in BackupLevelNameMap.
        /// </summary>
        public static string BackupJobCanonicalName(this VeeamFetch.VeeamBackupData backupData, bool considerSyntheticFullBackupsAsIncremental = false)
        {
            if (backupData.Level == "SyntheticFull")
            {
                if (considerSyntheticFullBackupsAsIncremental)
                {
                    return VeeamFetch.BackupDataCollector.BackupLevels[1].CanonicalName;
                }
                else
                {
                    return VeeamFetch.BackupDataCollector.BackupLevelNameMap[backupData.Level].CanonicalName;
                }
            }
            else
            {
                return VeeamFetch.BackupDataCollector.BackupLevelNameMap[backupData.Level].CanonicalName;
            }
        }
    }
}
