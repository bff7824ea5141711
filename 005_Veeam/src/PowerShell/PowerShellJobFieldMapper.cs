/*
 * Converts PowerShell session, task and log values into the status codes, log text, events and
 * extension rows stored on a BackupJob. Task and session statuses are trimmed and matched without
 * regard to case. Empty or unknown values fall back to the warning code "3". The event and
 * extension helpers append to the job's own collections.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    internal static class PowerShellJobFieldMapper
    {
        // ── Private constants ──
        private const string StatusFailed     = "2";
        private const string StatusWarning    = "3";
        private const string StatusInProgress = "5";

        // Log status string → message status
        internal static string MapLogStatusToMessageStatus(string logStatus)
        {
            // Log statuses are trimmed but matched case-sensitively, so null, empty or any other
            // text, including "efailed", counts as success.
            if (string.IsNullOrEmpty(logStatus)) return "ESucceeded";
            switch (logStatus.Trim())
            {
                case "EFailed":  return "EFailed";
                case "EWarning": return "EWarning";
                default:         return "ESucceeded";
            }
        }

        // Combine Title + Description into a single log line
        internal static string BuildLogMessage(LogRecord rec)
        {
            // Returns null rather than an empty string when both parts are empty; Title "Copy"
            // with Description "done" gives "Copy: done".
            if (string.IsNullOrEmpty(rec.Title) && string.IsNullOrEmpty(rec.Description)) return null;
            if (string.IsNullOrEmpty(rec.Description)) return rec.Title;
            if (string.IsNullOrEmpty(rec.Title))       return rec.Description;
            return rec.Title + ": " + rec.Description;
        }

        internal static void AddReasonEvent(BackupJob job, DateTime jobEndTime, string reason, int errorCount, int errorSet)
        {
            // Blank or whitespace-only reasons add no event.
            if (string.IsNullOrWhiteSpace(reason)) return;
            // The ordinal continues from the highest existing one, with a null maximum counted as
            // 0: ordinals 1 and 4 give 5, and an empty list gives 1.
            long nextOrdinal = (job.BackupEvent.Count > 0
                ? job.BackupEvent.Max(e => e.Ordinal).GetValueOrDefault() : 0L) + 1;
            var evt = new BackupEvent {
                JobKey            = job.Key,
                MessageText       = reason,
                EventDate         = SelrifenUtils.ToSelrifenDate(jobEndTime),
                ErrorCount        = (long)errorCount,
                ErrorSet          = (long)errorSet,
                ProprietaryErrorCode = "MBOC000",
                Ordinal           = nextOrdinal
            };
            // The event is linked both ways, with its back-reference set and itself added to the
            // job's list.
            evt.BackupJob = job;
            job.BackupEvent.Add(evt);
        }

        internal static void AddJobExtension(BackupJob job,
            string columnName, string columnValue)
        {
            // Null or empty values add no extension row.
            if (string.IsNullOrEmpty(columnValue)) return;
            // Truncate to the database column's 200 char limit.
            // Object settings strings can be very long.
            string truncated = columnValue.Substring(0, Math.Min(columnValue.Length, 200));
            job.BackupJobExtension.Add(new BackupJobExtension {
                JobKey      = job.Key,
                ColumnName  = columnName,
                ColumnValue = truncated
            });
        }

        internal static string BuildTaskPolicyGroupName(string sessionName,
            string clientName, int jobType)
        {
            string sn = sessionName ?? string.Empty;
            // A null session name becomes "", and a blank client name leaves the name unchanged.
            if (string.IsNullOrWhiteSpace(sn) || string.IsNullOrWhiteSpace(clientName))
                return sn;

            int effectiveClientTypeId = PowerShellWorkloadClassifier.InferClientTypeId(jobType);
            // Only jobs whose inferred client type id is 6 get the client suffix.
            if (effectiveClientTypeId != 6)
                return sn;

            // Prevents repeating the client: "Nightly - SQL01" with client "sql01" is returned as
            // is, while "Nightly" becomes "Nightly - SQL01".
            if (sn.IndexOf(clientName, StringComparison.OrdinalIgnoreCase) >= 0)
                return sn;

            return sn + " - " + clientName;
        }

        internal static string MapTaskStatus(string psStatus)
        {
            if (string.IsNullOrEmpty(psStatus)) return StatusWarning;
            // "Pending" maps to "6" and "Success" to "0", so the two mappers share codes 0, 2, 3
            // and 5.
            switch (psStatus.Trim().ToLowerInvariant())
            {
                case "success": return "0";
                case "failed":  return StatusFailed;
                case "warning": return StatusWarning;
                case "inprogress": return StatusInProgress;
                case "pending": return "6";
                default:        return StatusWarning;
            }
        }

        internal static string MapSessionResult(string psResult)
        {
            if (string.IsNullOrEmpty(psResult)) return StatusWarning;
            switch (psResult.Trim().ToLowerInvariant())
            {
                case "success": return "0";
                case "failed":  return StatusFailed;
                case "warning": return StatusWarning;
                // A session result of "none" is treated as still in progress, code "5".
                case "none":    return StatusInProgress;
                default:        return StatusWarning;
            }
        }
    }
}
