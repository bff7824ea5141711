/*
 * Appends a BackupEvent carrying a message to a BackupJob's event list.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace ElbeTo.Helpers
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Records a message without an error: error count 0, the BACKUP_UNKNOWN_ERROR set, and the
        /// date passed through even when null.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long? eventDate)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(
                message: message,
                eventDate: eventDate,
                errorCount: 0,
                proprietaryErrorCode: "",
                errorSet: ErrorSet.BACKUP_UNKNOWN_ERROR
                ));
        }
        /// <summary>
        /// Records an error: error count 1 with the given error set; a null date is stored as 0.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long? eventDate, ErrorSet errorSet)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(
                message: message,
                eventDate: eventDate.GetValueOrDefault(),
                errorCount: 1,
                proprietaryErrorCode: "",
                errorSet: errorSet
                ));
        }
        /// <summary>
        /// The ErrorSet enum is stored as its numeric value.
        /// </summary>
        private static BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long?)errorSet,
            };
        }

    }
}
