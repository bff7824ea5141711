/*
 * Appends a BackupEvent to a job's event list, turning the error flag into an error count of 1 or
 * 0 and a missing event date into 0.
 */
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common
{
    internal class EventMessageHelper
    {
        #region Methods
        public static void AddMessage(BackupJob backupJob, string message, long? eventDate,
                                        string errorCodeString, long? errorSet, bool isError)
        {
            // eventDate is unwrapped with GetValueOrDefault, so the stored EventDate is never
            // null.
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate.GetValueOrDefault(), isError ? 1 : 0, errorCodeString, errorSet));
        }

        private static BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode, long? errorSet)
        {
            return new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = errorSet
            };
        }
        #endregion
    }
}
