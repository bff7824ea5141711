/*
 * Tells a backup-log update apart from an in-progress-jobs update.
 */
namespace DataProtector.BackupCollection
{
    public enum BackupUpdateType
    {
        BackupLog = 0,
        InProgressJobs = 1,
    }
}
