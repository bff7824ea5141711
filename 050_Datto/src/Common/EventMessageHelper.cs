/*
 * Builds a BackupEvent from a message, date, error flag, proprietary error code and error set, and
 * appends it to the given job's BackupEvent list.
 */
using Selrifen.ManagedAPI;

namespace Datto.Common
{
     internal class EventMessageHelper
     {
        public static void AddMessage(
            BackupJob backupJob,
            string message,
            long? eventDate,
            string errorCodeString,
            long? errorSet,
            bool isError)
        {
            // A null eventDate becomes 0 rather than null, and the error flag becomes an
            // ErrorCount of 1 or 0.
            backupJob.BackupEvent.Add(CreateBackupEvent(
                message,
                eventDate ?? default(long),
                isError ? 1 : 0,
                errorCodeString,
                errorSet));
        }


        private static BackupEvent CreateBackupEvent (
            string message,
            long? eventDate,
            long? errorCount,
            string proprietaryErrorCode,
            long? errorSet)
        {

            BackupEvent backupEvent = new BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = errorSet
            };

            return backupEvent;
        }
    }
}
