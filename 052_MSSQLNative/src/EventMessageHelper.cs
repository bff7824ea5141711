/*
 * Appends events to a backup job's event list through two overloads that share one builder: a
 * plain message gets error count zero, an empty proprietary code and the not-an-error set, while
 * an error message gets count one, a caller-chosen set and an optional code.
 */
namespace MSSQLNative
{
    public class EventMessageHelper
    {
        public static void AddMessage(Selrifen.ManagedAPI.BackupJob backupJob, string message, long eventDate)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, "", Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// The proprietary code defaults to an empty string when omitted.
        /// </summary>
        public static void AddMessage(Selrifen.ManagedAPI.BackupJob backupJob, string message, long eventDate, Selrifen.ManagedAPI.ErrorSet errorSet, string proprietaryErrorCode = "")
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message,eventDate,1, proprietaryErrorCode, errorSet));
        }

        /// <summary>
        /// The error set enum is stored as its long value.
        /// </summary>
        private static Selrifen.ManagedAPI.BackupEvent CreateBackupEvent(string message, long eventDate, long errorCount, string proprietaryErrorCode, Selrifen.ManagedAPI.ErrorSet errorSet)
        {
            return new Selrifen.ManagedAPI.BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };
        }
    }
}
