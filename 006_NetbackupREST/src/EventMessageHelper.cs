/*
 * Turns backup log lines and status codes into BackupEvent entries on a BackupJob. For database
 * policies, it also works out the job's TargetName from the logs. AddErrorMessageByStatusCode
 * looks up a code in a shared static dictionary. AddTryLogs records each log line as an event,
 * either flagged or plain, and pattern-matches the lines for a database name and SQL instance.
 * Every path ends in CreateBackupEvent, which builds one event and leaves adding it to the job to
 * the caller.
 */
namespace NetbackupREST
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Selrifen.ManagedAPI;
    using Netbackup;
    using Netbackup.Util;

    public partial class EventMessageHelper
    {
        /// <summary>
        /// Shared lookup from status code to message text and error set; it must be assigned before
        /// AddErrorMessageByStatusCode runs.
        /// </summary>
        internal static Dictionary<long, NetbackupProprietaryMessage> NetbackupProprietaryMessagesDict;

        public static void AddErrorMessageByStatusCode(BackupJob backupJob, long statusCode, long eventDate)
        {
            // An unknown code still yields an event counted as one error, with the code kept as
            // text, but it is classed BACKUP_NOT_AN_ERROR and a warning is logged.
            if (!NetbackupProprietaryMessagesDict.ContainsKey(statusCode))
            {
                string message = $"Message with status code {statusCode} was not found in plug-in's message database";
                AddMessage(backupJob, message, statusCode.ToString(), eventDate, ErrorSet.BACKUP_NOT_AN_ERROR);

                Logger.LogWarn(message);
                return;
            }

            NetbackupProprietaryMessage msg = NetbackupProprietaryMessagesDict[statusCode];

            backupJob.BackupEvent.Add(CreateBackupEvent(msg.ErrorText, eventDate, 1, statusCode.ToString(), msg.ErrorSet));
        }

        private static bool IsDBBackup(string policyType)
        {
            // The key must exist in DBPatterns and also be exactly "ORACLE" or "MS-SQL-SERVER"
            // (case-sensitive), so other keys in DBPatterns never count as database backups.
            return !string.IsNullOrEmpty(policyType) &&
                   Constants.DBPatterns.ContainsKey(policyType) &&
                   (policyType.Equals("ORACLE") || policyType.Equals("MS-SQL-SERVER"));
        }

        public static void AddTryLogs(BackupJob backupJob, List<string> log, long eventDate, bool targetReplaced)
        {
            // Keeps the caller's original flag, because the targetReplaced parameter is reassigned
            // below to record a name found in the logs; that local change is not returned to the
            // caller.
            bool isTargetReplaced = targetReplaced;

            var dbCounter = 0;
            var dbName = string.Empty;
            var dbInstance = string.Empty;

            if (log != null)
            {
                foreach (var message in log)
                {
                    if (CustomErrorMessageMetadata.TryGetCustomErrorMetadata(message, out var metadata))
                    {
                        SetCustomizedErrorMessagetoPartial(backupJob, message, eventDate, metadata);
                    }
                    else
                    {
                        backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, "", ErrorSet.BACKUP_NOT_AN_ERROR));
                    }

                    // The database name is searched for only while the caller has not already
                    // replaced the target.
                    if (!isTargetReplaced && IsDBBackup(backupJob.PolicyType) &&
                        Constants.DBPatterns.TryGetValue(backupJob.PolicyType, out var dbRegexes) &&
                        dbRegexes != null && dbRegexes.Any())
                    {
                        // Once one message yields a name, later messages are not searched. Within
                        // that message every matching regex overwrites dbName and bumps dbCounter,
                        // so the last match wins and dbCounter can exceed 1.
                        if (string.IsNullOrEmpty(dbName))
                        {
                            foreach (var regex in dbRegexes)
                            {
                               var match = regex.Match(message);
                               if (match?.Success == true && !string.IsNullOrEmpty(match.Groups[1].Value))
                               {
                                    targetReplaced = true;

                                    dbName = match.Groups[1].Value;
                                    dbCounter++;
                               }
                            }
                        }

                        if (backupJob.PolicyType.Equals("MS-SQL-SERVER") && string.IsNullOrEmpty(dbInstance))
                        {
                            var match = Constants.SQLINSTANCERegexForMsg.Match(message);
                            // A failed match gives an empty group value, so dbInstance stays empty
                            // and the next message is tried.
                            dbInstance = match?.Groups[1]?.Value ?? string.Empty;

                            if (match != null && match.Success && !string.IsNullOrEmpty(dbInstance))
                            {
                                dbInstance = $"{dbInstance}\\";
                            }
                        }
                    }
                }
            }

            // Example: instance "INST" and name "Sales" give the target "INST\Sales".
            if (!isTargetReplaced && targetReplaced && !string.IsNullOrEmpty(dbName))
            {
                backupJob.TargetName = $"{dbInstance}{dbName}";

                // When more than one pattern matched for MS-SQL, only the instance is kept, with
                // every backslash removed, e.g. "INST".
                if (backupJob.PolicyType.Equals("MS-SQL-SERVER") && dbCounter > 1)
                {
                    backupJob.TargetName = $"{dbInstance.Replace("\\", string.Empty)}";
                }
            }

            // Fallback for MS-SQL when no name came from the logs and the caller had not replaced
            // the target: it reparses the existing TargetName instead.
            if (!targetReplaced && IsDBBackup(backupJob.PolicyType) && backupJob.PolicyType.Equals("MS-SQL-SERVER"))
            {
                try
                {
                    if (Constants.DBPatterns.TryGetValue(backupJob.PolicyType, out var dbRegexes) &&
                        dbRegexes != null && dbRegexes.Any())
                    {
                        foreach (var regex in dbRegexes)
                        {
                            // Each matching regex rebuilds TargetName as "group1\group2", and
                            // later regexes run against that rebuilt value. A null TargetName
                            // makes Match throw, which is caught and logged below.
                            var match = regex.Match(backupJob.TargetName);
                            if (match?.Success == true && 
                                !string.IsNullOrEmpty(match.Groups[1].Value) && !string.IsNullOrEmpty(match.Groups[2].Value))
                            {
                                dbInstance = $"{match.Groups[1].Value}\\";
                                dbName = match.Groups[2].Value;

                                backupJob.TargetName = $"{dbInstance}{dbName}";
                            }
                        }
                    }
                } catch (Exception ex)
                {
                    Logger.LogError("Error trying to get database for SQL Job", ex);
                }
            }
        }

        private static void SetCustomizedErrorMessagetoPartial(BackupJob backupJob, string message, long eventDate, CustomErrorMessageMetadata errorMetadata)
        {
            // Any custom-matched line marks the whole job with one error and sets its error set. A
            // later custom line overwrites the error set.
            backupJob.ErrorCount = 1;
            if (errorMetadata != null)
            {
                backupJob.ErrorSet = (long)errorMetadata.ErrorSet;
                backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, errorMetadata.ErrorCode.ToString(), errorMetadata.ErrorSet));
            }
            else
            {
                backupJob.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, "0", ErrorSet.BACKUP_NOT_AN_ERROR));
            }
        }

        /// <summary>
        /// Informational event: zero errors and no proprietary code.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, long eventDate)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, "", ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Unlike the overload above, this one counts the event as one error.
        /// </summary>
        public static void AddMessage(BackupJob backupJob, string message, string errorCode, long eventDate, ErrorSet errorSet)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 1, errorCode, errorSet));
        }

        private static BackupEvent CreateBackupEvent(string message, long eventDate, long errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            // The ErrorSet enum is stored on the event as its long value.
            var backupEvent = new BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };

            return backupEvent;
        }
    }
}
