/*
 * Numeric session kinds from the REST models, 0 to 19; Backup and Restore share 0 and 1 with
 * SessionType, but here Copy is 16 and Consolidation 17, not 2 and 4.
 */
namespace DataProtector.RestPlugin.Models
{
    public enum SessionTypeEnum
    {
        Backup = 0,
        Restore = 1,
        DatabaseQuery = 2,
        MediaManagement = 3,
        Backuppreview = 4,
        Restorepreview = 5,
        Test = 6,
        BARsessionBackup = 7,
        BARsessionRestore = 8,
        Mediamanagementdaemon = 9,
        Purge = 10,
        Restart = 11,
        Adminsession = 12,
        AdminUDP = 13,
        Adminpurge = 14,
        BackupDiskonly = 15,
        Copy = 16,
        Consolidation = 17,
        Keymanagementdaemon = 18,
        Objectverification = 19,
    }
}
