/*
 * Like BackupUpdateType, with a third kind for media inventory updates.
 */
namespace DataProtector
{
    public enum DataProtectorRestBackupUpdateType
    {
        BackupLog = 0,
        InProgressJobs = 1,
        MediaInventory = 2,
    }
}
