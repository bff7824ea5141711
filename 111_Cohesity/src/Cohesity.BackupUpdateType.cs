/*
 * Two internal update kinds, implicitly numbered 0 and 1; the default value is BackupLog.
 */
namespace Cohesity
{
    internal enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs
    }
}
