/*
 * Appends backup events to a job's event list through an informational overload and an error
 * overload, which share one event builder.
 */
using Selrifen.ManagedAPI;
using static PhoenixREST.PhoenixCommon.Constants;

namespace PhoenixREST.Helpers
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Informational event: error count 0, empty proprietary code, ErrorSet.BACKUP_NOT_AN_ERROR.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long? eventDate)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, "", ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Error event: the error count is fixed at 1, and the caller's ErrorSet and proprietary
        /// code are recorded.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long? eventDate, ErrorSet errorSet, string proprietaryErrorCode)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, proprietaryErrorCode, errorSet));
        }

        /// <summary>
        /// The ErrorSet enum is stored as its numeric value through the long cast.
        /// backupJob.BackupEvent must already exist before either caller adds the result.
        /// </summary>
        private static BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long) errorSet,
            };
        }
    }
}
