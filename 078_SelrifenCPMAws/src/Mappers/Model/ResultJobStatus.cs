/*
 * Mirrors the in-progress check: the same six statuses give true and any other value gives false,
 * so for a non-null status the two checks always disagree. Null gives false in both.
 */
using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers.Model
{
    static class ResultJobStatus
    {
        public static bool HasResultStatus(BackupStatuses? status)
        {
            if (status == null) return false;
            switch (status)
            {
                case BackupStatuses.B:
                case BackupStatuses.A:
                case BackupStatuses.F:
                case BackupStatuses.D:
                case BackupStatuses.S:
                case BackupStatuses.M: return true;
                default: return false;
            }
        }
    }
}
