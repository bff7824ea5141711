/*
 * Turns one activity series node into a timeline of BackupEvent entries appended to a BackupJob.
 * AddBackupEventsFromActivityItems drives the flow: a start entry, one entry per activity item
 * sorted by its status into error, warning or plain, a summary error or warning taken from the
 * node's last status when no item was an error, any cause texts, and a finish entry. Error and
 * warning entries get a code from the node's cause code or from matching their text against the
 * shared static table, with fixed fallback codes otherwise.
 */
using Selrifen.ManagedAPI;
using RubrikSecurityCloud.Dto;
using System;
using System.Collections.Generic;

namespace RubrikSecurityCloud.Common
{
    /// <summary>
    /// This class contains static helper methods to process event messages
    /// </summary>
    public class EventMessageHelper
    {
        /// <summary>
        /// Maps codes to text fragments; GetCodeByMessage returns the key of the first entry, in
        /// enumeration order, whose fragment appears anywhere in a message, ignoring case. Only the
        /// key is used by that lookup, and short fragments such as "timed out" match any message
        /// containing them.
        /// </summary>
        internal static Dictionary<string, RubrikSecurityCloudProprietaryMessage> RubrikSecurityCloud_MessagesDict = new Dictionary<string, RubrikSecurityCloudProprietaryMessage>
        {
            { "RSC0003", new RubrikSecurityCloudProprietaryMessage("The requested operation completed Successfully", ErrorSet.BACKUP_NOT_AN_ERROR) },
            { "RSC0004", new RubrikSecurityCloudProprietaryMessage("The requested operation completed Partially", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "RSC0005", new RubrikSecurityCloudProprietaryMessage("The requested operation has Failed", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "RSC0006", new RubrikSecurityCloudProprietaryMessage("The requested operation was Aborted", ErrorSet.BACKUP_GROUP_ERROR) },
            { "RSC0007", new RubrikSecurityCloudProprietaryMessage("Backup failed due to some internal configuration, Please check the logs for more details", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "RSC0010", new RubrikSecurityCloudProprietaryMessage("Cannot find SqlServerWriter in VSS writer list", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "RSC0011", new RubrikSecurityCloudProprietaryMessage("Connection to Rubrik Backup Service", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0012", new RubrikSecurityCloudProprietaryMessage("timed out", ErrorSet.BACKUP_TIMEOUT_ERROR) },
            { "RSC0013", new RubrikSecurityCloudProprietaryMessage("Cannot complete network connection to the specified Rubrik Backup Service in a timely fashion", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0014", new RubrikSecurityCloudProprietaryMessage("A data classification policy is assigned to the database", ErrorSet.BACKUP_UNKNOWN_ERROR) },
            { "RSC0015", new RubrikSecurityCloudProprietaryMessage("Canceled backup of Fileset", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0016", new RubrikSecurityCloudProprietaryMessage("Canceled backup of Microsoft SQL Server Database", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0017", new RubrikSecurityCloudProprietaryMessage("Canceled backup of Volume Group", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0018", new RubrikSecurityCloudProprietaryMessage("Canceled syncing externally triggered data backups", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0019", new RubrikSecurityCloudProprietaryMessage("Failed backup of Fileset", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0020", new RubrikSecurityCloudProprietaryMessage("Failed backup of Microsoft SQL Server Database", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0021", new RubrikSecurityCloudProprietaryMessage("Failed backup of Volume Group", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0022", new RubrikSecurityCloudProprietaryMessage("Failed backup of vSphere VM", ErrorSet.BACKUP_SOFTWARE_ERROR) },
            { "RSC0023", new RubrikSecurityCloudProprietaryMessage("Failed on demand backup of Fileset", ErrorSet.BACKUP_SOFTWARE_ERROR) },
        };

        /// <summary>
        /// This class is used to represent the error text and ErrorSet
        /// </summary>
        public class RubrikSecurityCloudProprietaryMessage
        {
            /// <summary>
            /// Fragment searched for inside event messages, not compared for equality.
            /// </summary>
            public string ErrorText { get; set; }
            public ErrorSet ErrorSet { get; set; }

            public RubrikSecurityCloudProprietaryMessage(string errText, ErrorSet errSet)
            {
                this.ErrorText = errText;
                this.ErrorSet = errSet;
            }
        }

        /// <summary>
        /// Does nothing when either argument is null. Entries are added in time-line order: start,
        /// items, summary status, cause texts, finish, so a node with two successful items and a
        /// "Failure" last status yields start, two plain entries, one error entry and the finish
        /// entry.
        /// </summary>
        public static void AddBackupEventsFromActivityItems(BackupJob backupJob, ActivitySeriesNode node)
        {
            if (backupJob == null || node == null)
            {
                return;
            }

            // A missing start time becomes DateTime.MinValue, and this value also stands in for
            // any item whose time cannot be read.
            long start = SelrifenUtils.ToSelrifenDate(node.StartTime ?? DateTime.MinValue);
            AddMessage(backupJob, $"{node.LastActivityType ?? "Backup"} - Started at {(node.StartTime ?? DateTime.MinValue).ToString("O")}", start);

            // Set when any item is an error, so ApplyStatusBasedErrors skips its summary and the
            // job does not count the same failure twice.
            bool hasErrorRecords = false;
            if (node.ActivityConnection?.Nodes != null)
            {
                foreach (var activityItem in node.ActivityConnection.Nodes)
                {
                    long eventDate = TryGetEventDate(activityItem, start);
                    // For example type "Backup", status "Failure" and message "disk full" give
                    // "Backup - Failure - disk full".
                    string eventMessage = $"{activityItem.Type ?? "Event"} - {activityItem.Status ?? "Unknown"} - {activityItem.Message ?? string.Empty}";

                    // The error test runs first, so a status containing both "FAIL" and "WARN" is
                    // recorded as an error.
                    if (IsErrorStatus(activityItem.Status))
                    {
                        hasErrorRecords = true;
                        // The cause code fills the fallbackCode parameter here, so the message is
                        // matched against the table first and the cause code is used only when
                        // nothing matches; if the cause code is null too, the entry carries a null
                        // code.
                        AddErrorMessage(backupJob, eventMessage, eventDate, ErrorSet.BACKUP_SOFTWARE_ERROR, node.CauseErrorCode);
                    }
                    else if (IsWarningStatus(activityItem.Status))
                    {
                        // Here the cause code fills the errorCode parameter, so it takes
                        // precedence and the table lookup with "RSC0002" runs only when it is
                        // blank.
                        AddWarningMessage(backupJob, eventMessage, eventDate, ErrorSet.BACKUP_NOT_AN_ERROR, node.CauseErrorCode);
                    }
                    else
                    {
                        AddMessage(backupJob, eventMessage, eventDate);
                    }
                }
            }

            // The end time falls back from LastUpdated to LastEventAddedAt to StartTime and
            // finally DateTime.MinValue.
            long end = SelrifenUtils.ToSelrifenDate(node.LastUpdated ?? node.LastEventAddedAt ?? node.StartTime ?? DateTime.MinValue);
            // Must run after the item loop so hasErrorRecords is final.
            ApplyStatusBasedErrors(backupJob, node, hasErrorRecords, end);

            // Each non-blank cause field becomes a plain entry at the end time, placed before the
            // finish entry.
            if (!string.IsNullOrWhiteSpace(node.CauseErrorMessage))
            {
                AddMessage(backupJob, $"Cause error message: {node.CauseErrorMessage}", end);
            }
            if (!string.IsNullOrWhiteSpace(node.CauseErrorReason))
            {
                AddMessage(backupJob, $"Cause error reason: {node.CauseErrorReason}", end);
            }
            if (!string.IsNullOrWhiteSpace(node.CauseErrorRemedy))
            {
                AddMessage(backupJob, $"Cause error remedy: {node.CauseErrorRemedy}", end);
            }

            AddMessage(backupJob, $"{node.LastActivityType ?? "Backup"} - Finished at {(node.LastUpdated ?? node.LastEventAddedAt ?? node.StartTime ?? DateTime.MinValue).ToString("O")}", end);
        }

        /// <summary>
        /// Blank or unparseable times fall back to the node start; DateTime.TryParse reads the text
        /// with the current culture, and ToUniversalTime treats a time parsed without zone
        /// information as local.
        /// </summary>
        private static long TryGetEventDate(ActivityItem item, long fallbackDate)
        {
            if (string.IsNullOrWhiteSpace(item?.Time))
            {
                return fallbackDate;
            }

            if (!DateTime.TryParse(item.Time, out DateTime parsed))
            {
                return fallbackDate;
            }
           return SelrifenUtils.ToSelrifenDate(parsed.ToUniversalTime());
        }

        /// <summary>
        /// Substring test ignoring case, so "Failure", "FAILED", "Canceled" and "Aborted" all
        /// count; null or blank status is never an error.
        /// </summary>
        private static bool IsErrorStatus(string status)
        {
            if (string.IsNullOrWhiteSpace(status))
            {
                return false;
            }

            return status.IndexOf("FAIL", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   status.IndexOf("CANCEL", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   status.IndexOf("ABORT", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool IsWarningStatus(string status)
        {
            if (string.IsNullOrWhiteSpace(status))
            {
                return false;
            }

            return status.IndexOf("WARN", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Adds at most one entry at the end time, and only when no item was an error and the last
        /// status is not blank.
        /// </summary>
        private static void ApplyStatusBasedErrors(
            BackupJob backupJob,
            ActivitySeriesNode node,
            bool hasErrorRecords,
            long end)
        {
            if (hasErrorRecords)
            {
                return;
            }

            string status = node.LastActivityStatus;
            if (string.IsNullOrWhiteSpace(status))
            {
                return;
            }

            // Narrower than IsErrorStatus: a last status of "Failed" or "Aborted" contains neither
            // "FAILURE" nor "CANCELED", so it produces no summary error.
            bool isFailedOrCanceled = status.IndexOf("FAILURE", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                      status.IndexOf("CANCELED", StringComparison.OrdinalIgnoreCase) >= 0;
            bool isWarning = status.IndexOf("WARN", StringComparison.OrdinalIgnoreCase) >= 0;

            if (isFailedOrCanceled)
            {
                // With a blank cause code this text matches the table's "RSC0005" entry.
                AddErrorMessage(
                    backupJob,
                    "The requested operation has Failed",
                    end,
                    ErrorSet.BACKUP_SOFTWARE_ERROR,
                    errorCode: node.CauseErrorCode);
                return;
            }

            if (isWarning)
            {
                // With a blank cause code this text matches the table's "RSC0004" entry.
                AddWarningMessage(
                    backupJob,
                    "The requested operation completed Partially",
                    end,
                    ErrorSet.BACKUP_NOT_AN_ERROR,
                    node.CauseErrorCode);
            }
        }

        /// <summary>
        /// A null message makes the null-conditional comparison false for every entry, so the
        /// fallback code is returned.
        /// </summary>
        private static string GetCodeByMessage(string message, string fallbackCode)
        {
            foreach (var item in RubrikSecurityCloud_MessagesDict)
            {
                if (message?.IndexOf(item.Value.ErrorText, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    return item.Key;
                }
            }

            return fallbackCode;
        }

        private static void AddMessage(BackupJob backupJob, string message, long eventDate)
        {
            // Plain entries always carry RSC0000 and ErrorSet.BACKUP_NOT_AN_ERROR, with no error count.
            backupJob.BackupEvent.Add(CreateBackupEvent(
                message,
                eventDate,
                errorCount: 0,
                proprietaryErrorCode: "RSC0000",
                errorSet: ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// A null message adds nothing. Errors count one each; a non-blank errorCode is kept as
        /// given, otherwise the table lookup runs with fallbackCode, "RSC0001" by default.
        /// </summary>
        private static void AddErrorMessage(
            BackupJob backupJob,
            string message,
            long eventDate,
            ErrorSet errorSet,
            string fallbackCode = "RSC0001",
            string errorCode = null)
        {
            if (message == null)
            {
                return;
            }

            // Check if event has specific Error Code Set from the API
            if (string.IsNullOrWhiteSpace(errorCode))
            {
                // Identify Proprietary event from message text
                errorCode = GetCodeByMessage(message, fallbackCode);
            }

            backupJob.BackupEvent.Add(CreateBackupEvent(
                message,
                eventDate,
                errorCount: 1,
                proprietaryErrorCode: errorCode,
                errorSet: errorSet));
        }

        /// <summary>
        /// Same code rules as AddErrorMessage but with "RSC0002" as fallback and an error count of
        /// zero, so warnings never raise the job's error total.
        /// </summary>
        private static void AddWarningMessage(
            BackupJob backupJob,
            string message,
            long eventDate,
            ErrorSet errorSet,
            string errorCode = null)
        {
            if (message == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(errorCode))
            {
                errorCode = GetCodeByMessage(message, "RSC0002");
            }

            backupJob.BackupEvent.Add(CreateBackupEvent(
                message,
                eventDate,
                errorCount: 0,
                proprietaryErrorCode: errorCode,
                errorSet: errorSet));
        }

        /// <summary>
        /// ErrorSet is stored as its numeric value cast to long.
        /// </summary>
        private static BackupEvent CreateBackupEvent(
                    string message,
                    long eventDate,
                    long errorCount,
                    string proprietaryErrorCode,
                    ErrorSet errorSet)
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
