/*
 * Job outcome states; BackupJobSummaryDto.GetJobBackupStatus yields only Success or Error among
 * them.
 */
namespace PelveVel.RestApi.Common {
    public enum BackupStatus {
        Success,
        Error,
        Warning,
        Unknown,
        Running,
        Pending,
        SuccessIP,
        FailedIP,
        Queued,
        Waiting
    }
}
