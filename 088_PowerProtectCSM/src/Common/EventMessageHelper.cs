/*
 * Turns backup messages into BackupEvent entries on a BackupJob and tags each one with a
 * proprietary error code found by matching the message text against a fixed table.
 * GetErrorCodeByMessage scans the table for an entry whose text occurs in the message and falls
 * back to BOC_CSM0001. AddMessage records informational events and AddErrorMessage records error
 * events, both through CreateBackupEvent. These methods never read the table's ErrorSet values; an
 * event's ErrorSet is either fixed or supplied by the caller.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PowerProtectCSM.Common
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Pairs a known message fragment with a category; only ErrorText is used for matching
        /// here.
        /// </summary>
        public class PowerProtectCSMProprietaryMessage
        {
            public string ErrorText { get; set; }
            public ErrorSet ErrorSet { get; set; }

            public PowerProtectCSMProprietaryMessage(string errText, ErrorSet errSet)
            {
                ErrorText = errText;
                ErrorSet = errSet;
            }
        }

        /// <summary>
        /// Lookup table from proprietary code to message text. Codes BOC_CSM0000 and BOC_CSM0001
        /// are not in it; the methods below use them only as defaults.
        /// </summary>
        internal static Dictionary<string, PowerProtectCSMProprietaryMessage> PowerProtectCSM_MessagesDict = new Dictionary<string, PowerProtectCSMProprietaryMessage>()
        {
            { "BOC_CSM0002" , new PowerProtectCSMProprietaryMessage("The requested operation completed Successfully", ErrorSet.BACKUP_NOT_AN_ERROR) },
            { "BOC_CSM0003" , new PowerProtectCSMProprietaryMessage("The requested operation completed Partially", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0004" , new PowerProtectCSMProprietaryMessage("The requested operation has Failed", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0005" , new PowerProtectCSMProprietaryMessage("The requested operation was Aborted", ErrorSet.BACKUP_NOT_AN_ERROR) },
            { "BOC_CSM0006" , new PowerProtectCSMProprietaryMessage("Backup failed due to some internal configuration, Please check the logs for more details", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0007" , new PowerProtectCSMProprietaryMessage("storage account is not configured for region", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0008" , new PowerProtectCSMProprietaryMessage("No blobs found in container", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0009" , new PowerProtectCSMProprietaryMessage("cannot find storage account", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0010" , new PowerProtectCSMProprietaryMessage("Error: Disks are not restored to the VM - possible reasons could be: the source disk(s) of the snapshot do not contain partitions, or partitions do not contain file system, or restored disk(s) are not visible to the operating system of the VM or Windows OS failed to initialize restored disk(s). Error code: 3006", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_CSM0011" , new PowerProtectCSMProprietaryMessage("Error: Run command extension execution is in progress. Please wait for completion before invoking a run command. Error code: 4031", ErrorSet.BACKUP_SOFTWARE_ERROR) }
        };

        #region Message/Error Code extraction
        /// <summary>
        /// Matching tests whether the whole ErrorText occurs anywhere in the message, ignoring
        /// case. For example, "Job 5: the requested operation has FAILED" returns BOC_CSM0004. When
        /// texts overlap, the first entry enumerated wins.
        /// </summary>
        public static string GetErrorCodeByMessage(string message)
        {
            foreach (var item in PowerProtectCSM_MessagesDict)
            {
                // For a null message the ?. yields a null int, and null >= 0 is false, so no entry
                // matches.
                if (message?.IndexOf(item.Value.ErrorText, System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    return item.Key;
                }
            }

            // Returned when nothing matches, including for null or empty messages.
            return "BOC_CSM0001";
        }

        /// <summary>
        /// Null messages are still recorded here. The code is BOC_CSM0000 unless lookup is
        /// requested, and the event always has an error count of 0 and ErrorSet.BACKUP_NOT_AN_ERROR.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long eventDate, bool getMsgCode = false)
        {
            string errorCode = "BOC_CSM0000";
            // With lookup on, a null message gets BOC_CSM0001 because no entry can match it.
            if (getMsgCode) errorCode = GetErrorCodeByMessage(message);
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, errorCode, ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Null messages are dropped. The error count is always 1, and errorSet comes from the
        /// caller (unknown when it gives none), not from the matched entry.
        /// </summary>
        public static void AddErrorMessage(BackupJob backupJob, string message, long eventDate, ErrorSet errorSet = ErrorSet.BACKUP_UNKNOWN_ERROR)
        {
            if (message == null)
                return;

            string errorCode = GetErrorCodeByMessage(message);
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, errorCode, errorSet));
        }

        /// <summary>
        /// The ErrorSet is stored as its numeric enum value, cast to long.
        /// </summary>
        private static BackupEvent CreateBackupEvent(string message, long eventDate, long errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };
        }

        #endregion
    }
}
