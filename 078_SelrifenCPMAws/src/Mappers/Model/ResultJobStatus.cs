using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers.Model
{
    /// <summary>
    /// Mirrors the in-progress check: exactly the listed statuses count as results, and null is
    /// false.
    /// </summary>
    static class ResultJobStatus
    {
        public static bool HasResultStatus(BackupStatuses? status)
        {
            if (status == null) return false;
            switch (status)
            {
                case BackupStatuses.SUCCESSFUL:
                case BackupStatuses.PARTIALLY_SUCCESSFUL:
                case BackupStatuses.FAILED:
                case BackupStatuses.PENDING:
                case BackupStatuses.TIMED_OUT:
                case BackupStatuses.CANCELED: return true;
                default: return false;
            }
        }
    }
}
