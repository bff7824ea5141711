/*
 * Turns one finished backup result into a single BackupEvent on the job. The result is a success
 * event when bkpResult is listed in Constants.resultOK. Otherwise it is a failure event whose
 * text, code and ErrorSet come from Constants.SynoMappingErrorCodes, or from a generic fallback
 * when the code is not mapped.
 */
using Selrifen.ManagedAPI;
using System;
using System.Linq;

namespace SynoHyperBackup.Helpers
{
    public class EventMessageHelper
    {
        /// <summary>
        /// Success events carry error count 0 and failures carry 1; both use the job's StartDate as
        /// the event date, or 0 when it is null. For example, an errCode of 7 that is missing from
        /// the map gives code BOC_SHB0002 with BACKUP_FILE_IO_ERROR, and the text is the fallback
        /// text followed by errMessage.
        /// </summary>
        public static void AddMessageLogs(BackupJob backupJob, string bkpResult, int errCode, string errMessage)
        {
            if (Constants.resultOK.Contains(bkpResult))
            {
                backupJob.BackupEvent.Add(CreateBackupEvent("Backup task finished successfully.", backupJob.StartDate ?? 0, 0, "BOC_SHB0001", ErrorSet.BACKUP_NOT_AN_ERROR));
            }
            else
            {
                string messageText;
                SynoHyperBackupProprietaryMessage synoError = MappError(errCode);
                if (synoError != null)
                {
                    messageText = $"Code {errCode}: {synoError.ErrorText} {errMessage}";
                }
                else
                {
                    synoError = new SynoHyperBackupProprietaryMessage("BOC_SHB0002", $"Synology error {errCode}. No message found.", ErrorSet.BACKUP_FILE_IO_ERROR);
                    messageText = $"{synoError.ErrorText} {errMessage}";
                }

                //Add message
                backupJob.BackupEvent.Add(CreateBackupEvent(messageText, backupJob.StartDate ?? 0, 1, synoError.Selrifen_Code, synoError.ErrorSet));
            }
        }

        private static BackupEvent CreateBackupEvent(string message, long eventDate, long errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };
        }

        /// <summary>
        /// Code 0 yields null even if the map holds an entry for it, so failures with code 0 take
        /// the fallback message.
        /// </summary>
        private static SynoHyperBackupProprietaryMessage MappError(int error)
        {
            if (error == 0 || !Constants.SynoMappingErrorCodes.ContainsKey(error))
            {
                return null;
            }
            return Constants.SynoMappingErrorCodes[error];
        }

        /// <summary>
        /// Pairs the product-side code with its text and ErrorSet; CreateBackupEvent stores the
        /// ErrorSet as a long.
        /// </summary>
        public class SynoHyperBackupProprietaryMessage
        {
            public string Selrifen_Code { get; set; }
            public string ErrorText { get; set; }
            public ErrorSet ErrorSet { get; set; }

            public SynoHyperBackupProprietaryMessage(string selrifen_Code, string errText, ErrorSet errSet)
            {
                this.Selrifen_Code = selrifen_Code;
                this.ErrorText = errText;
                this.ErrorSet = errSet;
            }
        }
    }
}
