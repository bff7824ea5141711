/*
 * Turns a session's status and log records into error data for the backup job. ResolveSessionError
 * reduces the logs to at most one error, and only for failed ("2") or warning ("3") statuses.
 * AddSessionLogEvents turns each log with text into a BackupEvent appended to the job. Both build
 * message text and map statuses through PowerShellJobFieldMapper. Both classify each message with
 * VeeamJobMessage.GetInstance, passing a job-level VeeamBackupData.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Veeam.MessageHandler;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal static class PowerShellJobErrorResolver
    {
        /// <summary>
        /// Status codes are compared as strings, so they must match exactly.
        /// </summary>
        private const string StatusFailed = "2";
        private const string StatusWarning = "3";

        internal static SessionErrorResolution ResolveSessionError(
            string statusStr,
            List<LogRecord> sessionLogs,
            string clientName,
            GalveDex.WarningMessagesHandling warningHandling)
        {
            var result = new SessionErrorResolution
            {
                ErrorCount = 0,
                ErrorSet = 0L
            };

            var isFailed = statusStr == StatusFailed;
            var isWarning = statusStr == StatusWarning;
            // Any other status, including null, gives zero errors without reading the logs.
            if (!isFailed && !isWarning)
            {
                return result;
            }

            var backupData = BuildJobLevelBackupData(clientName);
            VeeamJobMessage bestMessage = null;
            if (sessionLogs != null)
            {
                foreach (var log in sessionLogs)
                {
                    var messageStatus = PowerShellJobFieldMapper.MapLogStatusToMessageStatus(log.Status);
                    // Succeeded logs are skipped before classification and never become the chosen
                    // error.
                    if (messageStatus == "ESucceeded")
                    {
                        continue;
                    }

                    var messageText = PowerShellJobFieldMapper.BuildLogMessage(log);
                    if (string.IsNullOrEmpty(messageText))
                    {
                        continue;
                    }

                    var msg = VeeamJobMessage.GetInstance(messageStatus, messageText, backupData, warningHandling);
                    // Messages the classifier rates as not an error are skipped even under a
                    // warning or failed status.
                    if (msg.ErrorSet == Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR)
                    {
                        continue;
                    }

                    if (bestMessage == null)
                    {
                        bestMessage = msg;
                        continue;
                    }

                    // Ranking: a failed message beats a non-failed one, and at the same level the
                    // higher numeric ErrorSet wins. On a tie the earlier message stays.
                    var currentIsFailed = messageStatus == "EFailed";
                    var bestIsFailed = bestMessage.ErrorLevel == "EFailed";
                    if (currentIsFailed && !bestIsFailed)
                    {
                        bestMessage = msg;
                    }
                    else if (currentIsFailed == bestIsFailed && (long)msg.ErrorSet > (long)bestMessage.ErrorSet)
                    {
                        bestMessage = msg;
                    }
                }
            }

            if (bestMessage != null)
            {
                result.ErrorCount = 1;
                result.ErrorSet = (long)bestMessage.ErrorSet;
                return result;
            }

            // A failed session with no qualifying log still reports one unknown error. A warning
            // session with none reports zero.
            if (isFailed)
            {
                result.ErrorCount = 1;
                result.ErrorSet = (long)ErrorSet.BACKUP_UNKNOWN_ERROR;
                return result;
            }

            return result;
        }

        internal static void AddSessionLogEvents(
            BackupJob job,
            System.DateTime jobEndTime,
            List<LogRecord> records,
            string clientName,
            GalveDex.WarningMessagesHandling warningHandling)
        {
            if (records == null || records.Count == 0)
            {
                return;
            }

            var backupData = BuildJobLevelBackupData(clientName);
            // Ordinals continue from the events already on the job. With 3 existing events, new
            // ones get 4, 5 and so on.
            long logEventOrdinal = job.BackupEvent.Count;
            foreach (var log in records)
            {
                var messageText = PowerShellJobFieldMapper.BuildLogMessage(log);
                if (string.IsNullOrEmpty(messageText))
                {
                    continue;
                }

                // A log without a time (MinValue) is dated at the job end time.
                var messageTime = log.Time > System.DateTime.MinValue ? log.Time : jobEndTime;
                var messageStatus = PowerShellJobFieldMapper.MapLogStatusToMessageStatus(log.Status);
                var msg = VeeamJobMessage.GetInstance(messageStatus, messageText, backupData, warningHandling);
                // Every log with text is recorded. ErrorCount is 1 only when the classifier rates
                // it as an error.
                var errorCount = msg.ErrorSet != Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR ? 1 : 0;
                // A message without its own error code gets the fixed code "MBOC000".
                var proprietaryCode = string.IsNullOrEmpty(msg.ErrorCode) ? "MBOC000" : msg.ErrorCode;
                var backupEvent = new BackupEvent
                {
                    JobKey = job.Key,
                    MessageText = messageText,
                    EventDate = SelrifenUtils.ToSelrifenDate(messageTime),
                    ErrorCount = errorCount,
                    ErrorSet = (long)msg.ErrorSet,
                    ProprietaryErrorCode = proprietaryCode,
                    Ordinal = ++logEventOrdinal
                };
                backupEvent.BackupJob = job;
                job.BackupEvent.Add(backupEvent);
            }
        }

        /// <summary>
        /// A null client becomes empty. The job-level flag is passed to the classifier with every
        /// message.
        /// </summary>
        private static VeeamBackupData BuildJobLevelBackupData(string clientName)
        {
            var backupData = new VeeamBackupData();
            backupData.Client = clientName ?? string.Empty;
            backupData.IsJobLevelLogMessages = true;
            return backupData;
        }

        internal sealed class SessionErrorResolution
        {
            internal int ErrorCount { get; set; }
            internal long ErrorSet { get; set; }
        }
    }
}
