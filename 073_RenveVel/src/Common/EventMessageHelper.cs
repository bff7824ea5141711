/*
 * Builds BackupEvent entries on a BackupJob and gives each one a message code and an error set. A
 * fixed table maps codes to known phrases, and a message that contains one of those phrases gets
 * that code. Otherwise the code comes from a message id, then the error set, then a default.
 * AddMessage records informational events with no error, AddErrorMessage records events that count
 * as one error, and GetErrorSetForPhrase lets callers pick an error set by the same phrase
 * matching.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenveVel.Common
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Lookups test whether a message contains an entry's ErrorText, ignoring case. Entries are
        /// scanned in dictionary enumeration order and the first hit wins.
        /// </summary>
        internal static Dictionary<string, RenveVelProprietaryMessage> RenveVel_MessagesDict = new Dictionary<string, RenveVelProprietaryMessage>()
        {
            {"BOC_UDP0002", new RenveVelProprietaryMessage("The requested operation completed Successfully", ErrorSet.BACKUP_NOT_AN_ERROR) },
            {"BOC_UDP0003", new RenveVelProprietaryMessage("The requested operation completed Partially", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"BOC_UDP0004", new RenveVelProprietaryMessage("The requested operation has Failed", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"BOC_UDP0005", new RenveVelProprietaryMessage("The requested operation was Aborted", ErrorSet.BACKUP_ABORTED_ERROR) },
            {"BOC_UDP0006", new RenveVelProprietaryMessage("Backup failed due to some internal configuration, Please check the logs for more details", ErrorSet.BACKUP_SOFTWARE_ERROR) },

            {"UDP_10027", new RenveVelProprietaryMessage("Unable to reach File",ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"UDP_10036", new RenveVelProprietaryMessage("The network is unavailable.",ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"UDP_10114", new RenveVelProprietaryMessage("Backup job failed.",ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"UDP_15003", new RenveVelProprietaryMessage("The Virtual Standby job failed.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"UDP_20100", new RenveVelProprietaryMessage("Backup job canceled.", ErrorSet.BACKUP_ABORTED_ERROR) },
            {"UDP_20108", new RenveVelProprietaryMessage("Convert Incremental Backup to a Verify Backup. The last shutdown of the system was unexpected or some removable devices are reconnected or volume is formatted or the bitmap files are deleted.", ErrorSet.BACKUP_NOT_AN_ERROR) },
            {"UDP_20109", new RenveVelProprietaryMessage("Converting the first job to a full backup.", ErrorSet.BACKUP_NOT_AN_ERROR) },
            {"UDP_20153", new RenveVelProprietaryMessage("Host-Based VM Backup failed to detect the current snapshot method from inside the VM guest.",ErrorSet.BACKUP_SOFTWARE_ERROR) },
            {"UDP_20173", new RenveVelProprietaryMessage("The system is shutting down.",ErrorSet.BACKUP_ABORTED_ERROR) }
        };

        public class RenveVelProprietaryMessage
        {
            public string ErrorText { get; set; }
            public ErrorSet ErrorSet { get; set; }

            public RenveVelProprietaryMessage(string errText, ErrorSet errSet)
            {
                ErrorText = errText;
                ErrorSet = errSet;
            }
        }

        /// <summary>
        /// Precedence runs: a known phrase in the message, then UDP_&lt;id&gt; for a non-zero id,
        /// then BOC_UDP0001 for any error set other than BACKUP_NOT_AN_ERROR, else BOC_UDP0000. A
        /// null message skips the phrase check, because comparing the null IndexOf result with 0 is
        /// false.
        /// </summary>
        public static string GetErrorCodeByMessage(string message, int proprietaryMessageId = 0, ErrorSet errorSet = ErrorSet.BACKUP_NOT_AN_ERROR)
        {
            //If we find the text, this is a proprietary message
            foreach (KeyValuePair<string, RenveVelProprietaryMessage> entry in RenveVel_MessagesDict)
            {
                if(message?.IndexOf(entry.Value.ErrorText, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    return entry.Key;
                }
            }

            //Use the event type
            if (proprietaryMessageId != 0)
            {
                return $"UDP_{proprietaryMessageId}";
            }

            //Use the generic message
            if (errorSet != ErrorSet.BACKUP_NOT_AN_ERROR)
            {
                return $"BOC_UDP0001";
            }

            //Final fallback
            return $"BOC_UDP0000";
        }

        /// <summary>
        /// Without getMsgCode the code stays BOC_UDP0000. Either way, the event gets error count 0
        /// and BACKUP_NOT_AN_ERROR.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long eventDate, bool getMsgCode = false)
        {
            var proprietaryErrorCode = "BOC_UDP0000";

            if (getMsgCode)
            {
                proprietaryErrorCode = GetErrorCodeByMessage(message);
            }

            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, proprietaryErrorCode, ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Records one error. The message id decides the code only when no known phrase matches,
        /// e.g. the text 'Backup job failed.' with id 5 gives UDP_10114, not UDP_5.
        /// </summary>
        public static void AddErrorMessage(BackupJob backupJob, string message, long eventDate, ErrorSet errorSet, int messageId = 0)
        {
            var proprietaryErrorCode = GetErrorCodeByMessage(message, messageId, errorSet);

            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, proprietaryErrorCode, errorSet));
        }

        /// <summary>
        /// Returns the error set of the first known phrase found in phrase, or the default when
        /// none is found. phrase must be non-null.
        /// </summary>
        public static ErrorSet GetErrorSetForPhrase(string phrase, ErrorSet defaultErrorSet = ErrorSet.BACKUP_GROUP_ERROR)
        {
            foreach (var messageInfo in RenveVel_MessagesDict.Values)
            {
                if (phrase.IndexOf(messageInfo.ErrorText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return messageInfo.ErrorSet;
                }
            }

            return defaultErrorSet;
        }

        /// <summary>
        /// The error set is stored as its numeric value.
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
    }
}
