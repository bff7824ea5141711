/*
 * Turns PPDM status codes and message texts into BackupEvent entries appended to a BackupJob. A
 * static table keyed by proprietary code holds each code's message text and ErrorSet. Lookups
 * either go by code, or find a code by searching a message for one of the table texts. Every Add
 * method funnels through CreateBackupEvent: informational events get error count 0, error events
 * get 1. The table is the only shared state, and these methods only read it.
 */
using Selrifen.ManagedAPI;
using PowerProtectDM.Api.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PowerProtectDM.Mappers
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Keys are the proprietary codes written to events, and values supply the text used by
        /// GetErrorCodeByMessage and the ErrorSet used for classification. The BOC_PPDM codes in
        /// Const are not keys here, so they fall back to BACKUP_UNKNOWN_ERROR when looked up.
        /// </summary>
        internal static Dictionary<string, PowerProtectDMProprietaryMessage> PowerProtectDMMessagesDict = new Dictionary<string, PowerProtectDMProprietaryMessage>()
        {
            { "BOC_PPDM0002", new PowerProtectDMProprietaryMessage("The requested operation completed Successfully", ErrorSet.BACKUP_NOT_AN_ERROR) },
            { "BOC_PPDM0003", new PowerProtectDMProprietaryMessage("The requested operation Completed With Exceptions", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0004", new PowerProtectDMProprietaryMessage("The requested operation was Failed", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0005", new PowerProtectDMProprietaryMessage("The requested operation was Cancelled", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0006", new PowerProtectDMProprietaryMessage("The requested operation was Skipped", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0007", new PowerProtectDMProprietaryMessage("The requested operation was Unknown", ErrorSet.BACKUP_UNKNOWN_ERROR) },

            { "BOC_PPDM0009", new PowerProtectDMProprietaryMessage("Backup failed due to some internal configuration, Please check the logs for more details", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0011", new PowerProtectDMProprietaryMessage("Review the error message for a resolution. If there is no resolution, and the issue persists, contact Dell Customer Support", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "BOC_PPDM0012", new PowerProtectDMProprietaryMessage("Failed to perform operation on asset", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0013", new PowerProtectDMProprietaryMessage("For CIFS, check the share credentials.For NFS, verify that the share can be mounted.For NFS, verify that the NAS protection engine has access to the share.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0014", new PowerProtectDMProprietaryMessage("Unable to mount the share path", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "BOC_PPDM0015", new PowerProtectDMProprietaryMessage("Ensure that the activity windows defined in the protection policy schedule are sufficient to accommodate the job", ErrorSet.BACKUP_SOFTWARE_ERROR) },

            { "ABA0002", new PowerProtectDMProprietaryMessage("The protection policy backup was unsuccessful because of an agent issue.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABN0008", new PowerProtectDMProprietaryMessage("The backup job for this NAS asset cannot be completed because an error occurred during the operation.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABNA0016", new PowerProtectDMProprietaryMessage("PowerProtect Data Manager cannot mount a share on the defined path.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABO0005", new PowerProtectDMProprietaryMessage("The backup request is unsuccessful because the entered username and password of the Oracle database are incorrect.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABO0022", new PowerProtectDMProprietaryMessage("The backup request is unsuccessful because of an SBT error.", ErrorSet.BACKUP_NETWORK_ERROR) },
            { "ABF0003", new PowerProtectDMProprietaryMessage("The backup for this asset cannot be completed because the assets specified in the backup command are invalid.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABV0006", new PowerProtectDMProprietaryMessage("Protection of this virtual machine by the VM Direct engine cannot be completed because the backup was unsuccessful.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "ABV0009", new PowerProtectDMProprietaryMessage("The VM Direct engine cannot complete the backup of this virtual machine because the protection storage operation was unsuccessful.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "AERR0005", new PowerProtectDMProprietaryMessage("Task (and Job) was skipped because it was overdue before being able to be executed.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "AERR0016", new PowerProtectDMProprietaryMessage("This protection job is canceled because there is no Full backup eligible as the base of log backup to be created by this job.", ErrorSet.BACKUP_SOFTWARE_ERROR) },

        };

        /// <summary>
        /// Null, empty or unknown codes fall back to ErrorSet.BACKUP_UNKNOWN_ERROR.
        /// </summary>
        public static ErrorSet GetErrorSetByStatusCode(string statusCode)
        {
            // The empty check must come first, because Dictionary.ContainsKey throws on a null
            // key. For example, "ABO0022" passes and yields BACKUP_NETWORK_ERROR, while "XYZ" or
            // "" yields BACKUP_UNKNOWN_ERROR.
            if (string.IsNullOrEmpty(statusCode) || !PowerProtectDMMessagesDict.ContainsKey(statusCode))
            {
                return ErrorSet.BACKUP_UNKNOWN_ERROR;
            }
            return PowerProtectDMMessagesDict[statusCode].ErrorSet;
        }


        /// <summary>
        /// Returns the key of the first table entry whose ErrorText occurs anywhere in message. The
        /// message must not be null, since Contains is called on it.
        /// </summary>
        public static string GetErrorCodeByMessage(string message)
        {
            // Entries are tried in the dictionary's enumeration order, and the first hit wins.
            foreach (var pMessageKeyValue in PowerProtectDMMessagesDict)
            {
                // Matching is an ordinal, case-sensitive substring test. A message such as "Error:
                // Unable to mount the share path /data" returns "BOC_PPDM0014", while the same
                // text in lower case matches nothing.
                if (message.Contains(pMessageKeyValue.Value.ErrorText))
                {
                    return pMessageKeyValue.Key;
                }
            }
            return Const.PPDM_ERRORMSGCODE;
        }

        /// <summary>
        /// Records an error event with count 1 under the caller's statusCode. The stored text is
        /// messageError, not the table's ErrorText, and a null messageError is stored as an empty
        /// string.
        /// </summary>
        public static void AddErrorMessageByStatusCode(BackupJob backupJob, string statusCode, long eventDate, string messageError)
        {
            // Unknown codes are still recorded with their own code as the proprietary code, but
            // with ErrorSet.BACKUP_UNKNOWN_ERROR; a null statusCode throws at ContainsKey.
            if (!PowerProtectDMMessagesDict.ContainsKey(statusCode))
            {
                backupJob.BackupEvent.Add(CreateBackupEvent(messageError ?? "", eventDate, 1, statusCode.ToString(), ErrorSet.BACKUP_UNKNOWN_ERROR));
                return;
            }
            // For a known code only the ErrorSet is taken from the table; the message text still
            // comes from the caller.
            var message = PowerProtectDMMessagesDict[statusCode];
            backupJob.BackupEvent.Add(CreateBackupEvent(messageError ?? "", eventDate, 1, statusCode.ToString(), message.ErrorSet));
        }

        /// <summary>
        /// Informational events carry an error count of 0 and ErrorSet.BACKUP_NOT_AN_ERROR; by default they use
        /// the standard message code.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long eventDate, bool getMsgCode = false)
        {
            // Without getMsgCode every informational event shares BOC_PPDM0000.
            var msgCode = Const.PPDM_STANDARDMSGCODE;
            if (getMsgCode)
            {
                // Text lookup can return BOC_PPDM0001 or an error code such as BOC_PPDM0004. The
                // event still keeps ErrorSet BACKUP_NOT_AN_ERROR and count 0.
                msgCode = GetErrorCodeByMessage(message);
            }
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, msgCode, ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// The ErrorSet comes from the caller, not from the table entry that matched. So a message
        /// matching "ABO0022" is stored with whatever errorSet was passed, not necessarily
        /// BACKUP_NETWORK_ERROR.
        /// </summary>
        public static void AddErrorMessage(BackupJob backupJob, string message, long eventDate, ErrorSet errorSet)
        {
            // Falls back to BOC_PPDM0001 when the message contains no table text.
            string msgCode = GetErrorCodeByMessage(message);
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, msgCode, errorSet));
        }

        /// <summary>
        /// Builds the event shared by all Add methods; the ErrorSet enum is stored as its numeric
        /// long value.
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
