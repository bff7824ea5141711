/*
 * Builds a BackupEvent from a message, date, error code and error set, and appends it to the given
 * backup job's event list, marking the event as one error or none.
 */
using Selrifen.ManagedAPI;

namespace Nutanix.Common
{
    internal class EventMessageHelper
    {
        /// <summary>
        /// Add Backup Event
        /// </summary>
        /// <param name="backupJob"></param>
        /// <param name="message"></param>
        /// <param name="eventDate"></param>
        /// <param name="errorCodeString"></param>
        /// <param name="errorSet"></param>
        /// <param name="isError"></param>
        public static void AddMessage(
            BackupJob backupJob,
            string message,
            long? eventDate,
            string errorCodeString,
            long? errorSet,
            bool isError)
        {
            // A null eventDate is stored as 0 through GetValueOrDefault, and isError maps to
            // ErrorCount 1 or 0; backupJob must not be null because its BackupEvent list is used
            // directly.
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate.GetValueOrDefault(), isError ? 1 : 0, errorCodeString, errorSet));
        }

        /// <summary>
        /// Copies each argument onto the new event unchanged.
        /// </summary>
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
    }
}
