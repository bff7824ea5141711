/*
 * Reports whether a backup status counts as still in progress. Null and the six listed statuses
 * give false, and every other value, including any not listed, gives true.
 */
using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers.Model
{
    static class InProgressJobStatus
    {
        public static bool HasProgressStatus(BackupStatuses? status)
        {
            if (status == null) return false;
            switch (status)
            {
                case BackupStatuses.B:
                case BackupStatuses.A:
                case BackupStatuses.F:
                case BackupStatuses.D:
                case BackupStatuses.S:
                case BackupStatuses.M: return false;
                default: return true;
            }
        }
    }
}
