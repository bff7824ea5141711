/*
 * Builds console deep links for backup resources by filling numeric IDs into fixed URL patterns.
 * Each Factory overload checks its DTO and IDs, then formats the matching pattern. The
 * organization ID fills {0}, the siteid segment; the resource ID fills {1}; and for VMware the
 * vCenter ID fills {2}. A null DTO or any non-positive ID yields null.
 */
using PhoenixREST.Api.Dto;
using System;

namespace PhoenixREST.Factories
{
    public class LinkFactory
    {
        /// <summary>
        /// These static readonly patterns can use the constants declared below, because const
        /// values are compile-time literals and their declaration order does not matter. Segment
        /// order differs between patterns: this one and the file-server pattern put siteid before
        /// id, and the others put id first.
        /// </summary>
        private static readonly String OracleDTCResourceUrlPattern = TalronoResourceDomain + "oraclesbt-configured-database-details" + SiteId + ResourceId + BackupTabName;
        /// <summary>
        /// Uses /tab=backups, not the /tabName=backups of the other patterns.
        /// </summary>
        private static readonly String OraclePBSResourceUrlPattern = TalronoResourceDomain + "oraclepbs-backupmount-details" + ResourceId + SiteId + BackupTab;
        private static readonly String SqlServerResourceUrlPattern = TalronoResourceDomain + "mssql-backupset-details" + ResourceId + SiteId + BackupTabName;
        private static readonly String VmWareResourceUrlPattern = TalronoResourceDomain + "vmware-vm-details" + ResourceId + SiteId + vCenterId + BackupTabName;
        private static readonly String NasResourceUrlPattern = TalronoResourceDomain + "nas-backupset-details" + ResourceId + SiteId + BackupTabName;
        private static readonly String FileServerResourceUrlPattern = TalronoResourceDomain + "fs-backupset-details" + SiteId + ResourceId + BackupTabName;

        private const String ResourceId = @"/id={1}";
        private const String SiteId = @"/siteid={0}";
        private const String BackupTabName = @"/tabName=backups";
        private const String BackupTab = @"/tab=backups";
        private const String vCenterId = @"/vcid={2}";
        private const String TalronoResourceDomain = @"https://console.talrono.com/enterpriseworkloads/#op=";

        public static string Factory(OracleBackupJobDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.backupsetID > 0)
            {
                // Example: organizationID 7 and backupsetID 42 give the console base followed by
                // oraclesbt-configured-database-details/siteid=7/id=42/tabName=backups.
                return String.Format(OracleDTCResourceUrlPattern, backupset.organizationID, backupset.backupsetID);
            }

            return null;
        }

        public static string Factory(OracleStoreBackupDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.backupsetID > 0)
            {
                return String.Format(OraclePBSResourceUrlPattern, backupset.organizationID, backupset.backupsetID);
            }

            return null;
        }

        public static string Factory(SqlServerBackupSetDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.backupsetID > 0)
            {
                return String.Format(SqlServerResourceUrlPattern, backupset.organizationID, backupset.backupsetID);
            }

            return null;
        }

        public static string Factory(VmWareBackupSetDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.vCenterID > 0 && backupset.vmID > 0)
            {
                // The VM ID, not a backup-set ID, fills the id segment, and all three IDs must be
                // positive.
                return String.Format(VmWareResourceUrlPattern, backupset.organizationID, backupset.vmID, backupset.vCenterID);
            }

            return null;
        }

        public static string Factory(NasBackupSetDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.backupsetID > 0)
            {
                return String.Format(NasResourceUrlPattern, backupset.organizationID, backupset.backupsetID);
            }

            return null;
        }

        public static string Factory(FileServerBackupSetDto backupset)
        {
            if (backupset != null && backupset.organizationID > 0 && backupset.backupsetID > 0)
            {
                return String.Format(FileServerResourceUrlPattern, backupset.organizationID, backupset.backupsetID);
            }

            return null;
        }
    }
}
