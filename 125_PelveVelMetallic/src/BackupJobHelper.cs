/*
 * Reads comma-separated job report files and turns their rows into BackupJob records for a chosen
 * time window. GetFileType picks the report kind from the file name. ProcessFile finds the section
 * header, loads the next line's column names into a shared name-to-index dictionary, then sends
 * each row to GetBackupJob or GetRestoreJob until a blank line. Both row builders convert
 * server-local times to UTC and drop rows that end outside the window or are still "Running". They
 * do this by returning before Key is set, and ProcessFile skips any job whose key is empty. Status
 * and failure events are attached last through AddBackupEvents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using PelveVelMetallic.Common;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace PelveVelMetallic
{
    public class BackupJobHelper
    {
        /// <summary>
        /// Maps each header name to its column position, ignoring case; every GetBackupJobItem
        /// lookup goes through it. ProcessFile refills it for each file, and entries are only added
        /// or overwritten, never removed.
        /// </summary>
        private readonly Dictionary<string, int> _columnsDict = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Time zone the report's timestamps are written in; row builders use it to convert start
        /// and end times to UTC.
        /// </summary>
        private readonly TimeZoneInfo _serverTimeZone;
        /// <summary>
        /// Window bounds, inclusive at both ends, checked against each job's UTC end time; a job
        /// ending exactly on either bound is kept.
        /// </summary>
        private readonly DateTime _startDate;
        private readonly DateTime _endDate;

        public BackupJobHelper(TimeZoneInfo serverTimeZone, DateTime startDate, DateTime endDate)
        {
            _serverTimeZone = serverTimeZone;
            _startDate = startDate;
            _endDate = endDate;
        }

        /// <summary>
        /// Looks only at the name part of the path with a case-insensitive prefix test, so
        /// "reports/backup_a.csv" gives Backup and "jobs_backup.csv" gives Unknown.
        /// </summary>
        public static Constants.FileType GetFileType(string fileName)
        {
            var fileTypeName = Path.GetFileName(fileName);
            if (fileTypeName.StartsWith("Backup", StringComparison.InvariantCultureIgnoreCase))
            {
                return Constants.FileType.Backup;
            }

            if (fileTypeName.StartsWith("Restore", StringComparison.InvariantCultureIgnoreCase))
            {
                return Constants.FileType.Restore;
            }

            return Constants.FileType.Unknown;
        }

        public List<BackupJob> ProcessFile(string fileName, Constants.FileType fileType)
        {
            Logger.LogDomInfo(string.Format("Processing file {0}", fileName));
            var allLines = File.ReadAllLines(fileName);

            // The section header must fill the whole line; surrounding text or spaces make the
            // lookup fail and the file is rejected.
            var startLine = fileType == Constants.FileType.Backup ? "Job Details" : "Restore Jobs";
            var lineStart = Array.FindIndex(allLines, line => line.Equals(startLine, StringComparison.OrdinalIgnoreCase));
            if (lineStart == -1)
            {
                throw new CollectBackupException(string.Format("Cound not find \"{0}\" line", startLine));
            }

            // The column header row is expected directly under the section title.
            lineStart++;
            var columnNames = allLines[lineStart].Split(',');
            columnNames = RemoveQuotes(columnNames);
            FillColumnsDictionary(columnNames);

            lineStart++;
            var backupJobs = new List<BackupJob>();
            // The file's last line is never read as a row, and the first empty line ends the
            // section before that.
            for (var i = lineStart; i < allLines.Length - 1; i++)
            {
                if (String.IsNullOrEmpty(allLines[i])) break;

                var backupJob = fileType == Constants.FileType.Backup
                    ? GetBackupJob(allLines[i])
                    : GetRestoreJob(allLines[i]);

                // Rows filtered out by the builders come back without a key and are dropped here.
                if (String.IsNullOrEmpty(backupJob.Key)) continue;

                backupJobs.Add(backupJob);
            }

            return backupJobs;
        }

        private void FillColumnsDictionary(string[] columnNames)
        {
            for (var i = 0; i < columnNames.Length; i++)
            {
                _columnsDict[columnNames[i]] = i;
            }
        }

        /// <summary>
        /// Strips every double-quote character, not only the outer ones, so "\"Job ID\"" becomes
        /// "Job ID" and matches the dictionary keys.
        /// </summary>
        private string[] RemoveQuotes(IEnumerable<string> strings)
        {
            var result = new List<string>();
            strings.ForEach(it => result.Add(it.Replace(@"""", "") ));
            return result.ToArray();
        }

        private BackupJob GetRestoreJob(string line)
        {
            var bj = new BackupJob();
            var lineItems = line.Split(',');
            lineItems = RemoveQuotes(lineItems);
            var startDate = ParseDateWithTime(GetBackupJobItem(lineItems, "Start Time"));
            // A missing end time reuses the start time, so such a restore gets a duration of zero.
            var endDate = string.IsNullOrEmpty(GetBackupJobItem(lineItems, "End Time")) ? startDate : 
                ParseDateWithTime(GetBackupJobItem(lineItems, "End Time"));
            // Both dates are converted before the window check so they compare against the UTC
            // window bounds.
            endDate = SelrifenUtils.ConvertTimeToUtc(endDate, _serverTimeZone);
            startDate = SelrifenUtils.ConvertTimeToUtc(startDate, _serverTimeZone);

            if (endDate < _startDate || endDate > _endDate)
            {
                return bj;
            }

            var jobStatus = GetBackupJobItem(lineItems, "Status");
            // Exact, case-sensitive match, so "running" in another case is not skipped here.
            if (jobStatus == "Running")
            {
                return bj;
            }
            
            // Duration is the difference of the two converted dates, so it uses whatever unit
            // ToSelrifenDate returns.
            bj.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - SelrifenUtils.ToSelrifenDate(startDate);
            bj.StartDate = SelrifenUtils.ToSelrifenDate(startDate);
            bj.QueuedDate = bj.StartDate;
            bj.Key = GetBackupJobItem(lineItems, "Job ID");
            bj.Description = bj.Key;
            bj.Comment = string.Format("Internal Backup Id is: {0}", bj.Key);
            var clientPair = GetBackupJobItem(lineItems, "Client/Destination Client");
            // The column holds a "client/destination" pair and only the part before the first
            // slash is kept, e.g. "hostA/hostB" gives "hostA".
            bj.ClientName = clientPair.Split('/')[0];
            bj.TargetName = bj.ClientName;
            // Restores always use the "Restore" level; if Constants.LevelDict lacks that key,
            // GetBackupLevel falls back to code 100, "Other".
            var level = GetBackupLevel("Restore");
            PopulateLevelInfo(bj, level);
            //The same schedule name here is Ok because GroupName and GroupSession are the same
            var storagePolicy = GetBackupJobItem(lineItems, "Storage Policy");
            bj.PolicyName = storagePolicy;
            bj.PolicyType = bj.ScheduleName = storagePolicy;
            bj.GroupName = storagePolicy;
            bj.GroupSession = storagePolicy;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;

            // Size arrives in gigabytes with a dot decimal separator; 1.5 becomes 1.5 × 1024³ =
            // 1610612736 bytes.
            var gbCount = double.Parse(GetBackupJobItem(lineItems, "Size (GB)"), CultureInfo.InvariantCulture);
            bj.ByteCount = (long)(gbCount * 1024 * 1024 * 1024);
            var protectedObjects = GetBackupJobItem(lineItems, "Total Objects (Successful/Skipped/Failed)");
            // Only the first space-separated token is the count, so a value like "120 (118/2/0)"
            // gives 120.
            bj.FileCount = int.Parse(protectedObjects.Split(' ')[0]);

            var backupJobExtension = new BackupJobExtension
            {
                JobKey = bj.Key,
                ColumnName = "Backup Type",
                ColumnValue = "Restore"
            };
            bj.BackupJobExtension.Add(backupJobExtension);

            AddBackupEvents(bj, lineItems, jobStatus);
            return bj;
        }

        private BackupJob GetBackupJob(string line)
        {
            var bj = new BackupJob();
            var lineItems = line.Split(',');
            lineItems = RemoveQuotes(lineItems);

            // Backup rows give no end time, so the end is derived as UTC start plus Duration(mins)
            // and used for the window check.
            var startDate = ParseDateWithTime(GetBackupJobItem(lineItems, "Start Time"));
            startDate = SelrifenUtils.ConvertTimeToUtc(startDate, _serverTimeZone);

            var jobDurationMinutes = int.Parse(GetBackupJobItem(lineItems, "Duration(mins)"));
            var endDate = startDate.AddMinutes(jobDurationMinutes);

            if (endDate < _startDate || endDate > _endDate)
            {
                return bj;
            }

            var jobStatus = GetBackupJobItem(lineItems, "Job status");

            //skip all running jobs.
            if (jobStatus == "Running")
            {
                return bj;
            }

            bj.StartDate = SelrifenUtils.ToSelrifenDate(startDate);
            bj.QueuedDate = bj.StartDate;

            // Optional column; ParseDate maps "Infinite" to DateTime.MaxValue before conversion.
            var retainDataUntil = GetBackupJobItem(lineItems, "Retain Data Until");
            if (!String.IsNullOrEmpty(retainDataUntil))
            {
                bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(ParseDate(retainDataUntil));
            }

            // Job Duration is passed to Selrifen in Milliseconds because a job can sometimes end in less than a minute
            bj.JobDuration = jobDurationMinutes * 60 * 1000;

            // A negative minute count, e.g. -5 giving -300000 ms, is stored as 0; the end date
            // above still used the raw negative value.
            if (bj.JobDuration < 0)
            {
                bj.JobDuration = 0;
            }

            bj.Key = GetBackupJobItem(lineItems, "Job ID");
            bj.Description = bj.Key;
            bj.Comment = string.Format("Internal Backup Id is: {0}", bj.Key);
            // Client comes from the Server column and target from Subclient, unlike restores where
            // both are the same client.
            bj.ClientName = GetBackupJobItem(lineItems, "Server");
            bj.TargetName = GetBackupJobItem(lineItems, "Subclient");
            // The level comes from the "Backup Type" column, while the extension below stores the
            // separate "Type" column under the name "Backup Type".
            var level = GetBackupLevel(GetBackupJobItem(lineItems, "Backup Type"));
            PopulateLevelInfo(bj, level);

            //"n/a" parameters
            bj.CanonicalType = "n/a";
            bj.ProprietaryType = "n/a";

            //The same schedule name here is Ok because GroupName and GroupSession are the same
            var storagePolicy = GetBackupJobItem(lineItems, "Storage Policy");

            bj.PolicyName = storagePolicy;
            bj.PolicyType = "n/a";
            bj.ScheduleName = storagePolicy;
            bj.GroupName = storagePolicy;
            bj.GroupSession = storagePolicy;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.ByteCount = GetByteCount(GetBackupJobItem(lineItems, "Application Size"));
            bj.FileCount = long.Parse(GetBackupJobItem(lineItems, "Protected Objects"));

            // VMInstanceUuid is only set when the row has a value, leaving the job's default
            // otherwise.
            var vmGuid = GetBackupJobItem(lineItems, "VM GUID");
            if (!string.IsNullOrEmpty(vmGuid))
            {
                bj.VMInstanceUuid = vmGuid;
            }

            var backupJobExtension = new BackupJobExtension
            {
                JobKey = bj.Key,
                ColumnName = "Backup Type",
                ColumnValue = GetBackupJobItem(lineItems, "Type")
            };
            bj.BackupJobExtension.Add(backupJobExtension);

            AddBackupEvents(bj, lineItems, jobStatus);
            return bj;
        }

        /// <summary>
        /// Two space-separated tokens, a number with a unit, go to SelrifenUtils.TryParseFileSize
        /// as the whole string. A single token must be a plain integer byte count, e.g. "4096"
        /// gives 4096. Anything else, including a failed parse or "1 2 3", throws
        /// ApplicationException.
        /// </summary>
        private long GetByteCount(string value)
        {
            var values = value.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            long byteCount;

            if (values.Length == 2)
            {
                if (SelrifenUtils.TryParseFileSize(value, out byteCount))
                {
                    return byteCount;
                }
            }
            else if (values.Length == 1)
            {
                if (long.TryParse(value, out byteCount))
                {
                    return byteCount;
                }
            }


            throw new ApplicationException("Could not parse byte count value: " + value);
        }

        /// <summary>
        /// Exactly one event carries the error flag for a failed job. When a failure reason exists,
        /// it gets its own event with 16384 and the status event gets 0. Without a reason, the
        /// status event carries 16384. Jobs that are not failed get a single status event with 0.
        /// </summary>
        private void AddBackupEvents(BackupJob bj, string[] lineItems, string jobStatus)
        {
            if (IsFailedJob(jobStatus))
            {
                var failReason = GetBackupJobItem(lineItems, "Failure Reason");
                
                if (!string.IsNullOrEmpty(failReason))
                {
                    var backupEvent = new BackupEvent();
                    backupEvent.EventDate = bj.StartDate;

                    // The plain comma split breaks a reason containing commas into several items.
                    // If the reason column is not last, every item from it to the end of the row
                    // is joined back with commas.
                    var columnIndex = _columnsDict["Failure Reason"];
                    backupEvent.MessageText = (columnIndex == lineItems.Length - 1) ? lineItems[columnIndex] : GetFailureReasonMessage(lineItems, columnIndex);

                    backupEvent.ErrorCount = 1;
                    backupEvent.ErrorSet = 16384L;
                    bj.BackupEvent.Add(backupEvent);
                }

                var errorSet = string.IsNullOrEmpty(failReason) ? 16384L : 0;
                AddJobStatusMessage(bj, jobStatus, errorSet);
            }
            else
            {
                AddJobStatusMessage(bj, jobStatus, 0);
            }
        }

        /// <summary>
        /// Returns true in case if jobStatus contains Error message
        /// </summary>
        /// <param name="jobStatus">Job status</param>
        /// <param name="pendingReason">Pending reason</param>
        /// <returns></returns>
        public static bool IsFailedJob(string jobStatus, string pendingReason = "")
        {
            // "Completed" counts as failed only when a pending reason is passed; the row builders
            // pass none, so for them plain "Completed" is a success.
            if (String.Equals("Failed", jobStatus, StringComparison.InvariantCultureIgnoreCase) ||
                String.Equals("Killed", jobStatus, StringComparison.InvariantCultureIgnoreCase) ||
                String.Equals("Completed with errors", jobStatus, StringComparison.InvariantCultureIgnoreCase)
                ||
                (String.Equals("Completed", jobStatus, StringComparison.InvariantCultureIgnoreCase) &&
                 !string.IsNullOrEmpty(pendingReason)))
            {
                return true;
            }

            // Any other status mentioning "error" in any case, e.g. "Completed w/ one or more
            // errors", is also treated as failed.
            if (jobStatus.Contains("error", StringComparison.InvariantCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Returns true in case if status is pending
        /// </summary>
        /// <param name="jobStatus">job status</param>
        /// <returns></returns>
        public static bool IsPendingJob(string jobStatus)
        {
            // The three statuses are compared case-insensitively and must match in full.
            if (String.Equals("Delayed", jobStatus, StringComparison.InvariantCultureIgnoreCase)
                || String.Equals("Queued", jobStatus, StringComparison.InvariantCultureIgnoreCase)
                || String.Equals("Waiting", jobStatus, StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }

        private DateTime ParseDateWithTime(string dateString)
        {
            // The text must match exactly, with four-digit year and 24-hour time; any other layout
            // throws FormatException.
            return DateTime.ParseExact(dateString, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private string GetBackupJobItem(string[] lineItems, string columnName)
        {
            // A column absent from the header is reported by name; a row with fewer fields than
            // the header instead fails on the array index.
            if (!_columnsDict.ContainsKey(columnName))
            {
                throw new CollectBackupException(string.Format("Could not get value for column {0}", columnName));
            }

            return lineItems[_columnsDict[columnName]];
        }

        private DateTime ParseDate(string dateString)
        {
            // "Infinite" in any case means no expiry and is returned as DateTime.MaxValue.
            if ("Infinite".Equals(dateString, StringComparison.InvariantCultureIgnoreCase))
            {
                return DateTime.MaxValue;
            }

            return DateTime.ParseExact(dateString, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static string GetFailureReasonMessage(string[] lineItems, int failureReasonColumnIdx)
        {
            var result = "";
            // Joins the reason item and every later item with commas, e.g. "disk full" and "
            // retry" give "disk full, retry".
            for (var i = failureReasonColumnIdx; i < lineItems.Length; i++)
            {
                result += lineItems[i] + ",";
            }

            return result.TrimEnd(',');
        }

        public static void AddJobStatusMessage(BackupJob bj, string jobStatus, long errorSet)
        {
            var backupEvent = new BackupEvent();
            backupEvent.EventDate = bj.StartDate;
            backupEvent.MessageText = string.Format("Job completed with status \"{0}\"", jobStatus);
            // Counts one error only when an error flag is passed, so the count and ErrorSet always
            // agree.
            backupEvent.ErrorCount = errorSet != 0 ? 1 : 0;
            backupEvent.ErrorSet = errorSet;
            bj.BackupEvent.Add(backupEvent);
        }

        public static Level GetBackupLevel(string propLevelName)
        {
            // Unknown level names are kept as the LevelName with code 100 and canonical name
            // "Other", so unrecognised report values still produce a level.
            return Constants.LevelDict.ContainsKey(propLevelName)
                ? Constants.LevelDict[propLevelName]
                : new Level { LevelCode = 100, CanonicalName = "Other", LevelName = propLevelName };
        }

        /// <summary>
        /// Copies the level's code, name and canonical name onto the job.
        /// </summary>
        public static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
    }
}
