/*
 * Gives job configuration policies the same local-machine filtering and canonical level naming as
 * backup records, through two extension methods.
 */
namespace Veeam
{
    using Selrifen.ManagedAPI;
    using Selrifen.ManagedAPI.Extensions;
    using System;

    internal static class VeeamFetchJobConfigurationPolicyExtensions
    {
        /// <summary>
        /// Returns false whenever collecting local jobs is Yes; otherwise returns true for this
        /// server, for a client equal to localhost ignoring case, or for the exact text 127.0.0.1.
        /// </summary>
        public static bool ShouldBeIgnored(this VeeamFetch.VeeamFetchJobConfigurationPolicy backupData, YesNoSelection collectingLocalhostJobs)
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
        /// Unlike the backup-record overload, the synthetic-full flag has no default here, so each
        /// caller must state it. With it set, SyntheticFull becomes the name at BackupLevels index
        /// 1; otherwise the Level text is the lookup key.
        /// </summary>
        public static string BackupJobCanonicalName(this VeeamFetch.VeeamFetchJobConfigurationPolicy backupData, bool considerSyntheticFullBackupsAsIncremental)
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
