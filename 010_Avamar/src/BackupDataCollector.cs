/*
 * Collects backup clients and backup jobs for a time window from a data source, then reshapes the
 * job list in a fixed order: session ids get a policy suffix and become job keys, duplicate jobs
 * within a session are dropped and repeated keys numbered, replication-destination jobs are
 * optionally dropped, fields are normalized through lookup maps, and a backup-type extension is
 * attached. While normalizing, each job also produces backup events in the collector's Events list
 * and can push LatestCompletionDate forward. Clients and Events are appended to on every
 * CollectBackupData call and never cleared, and GetClients and GetBackupEvents return array copies
 * of them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Selrifen.ManagedAPI;

namespace Avamar
{
    internal class BackupDataCollector
    {
        #region Attributes

        /// <summary>
        /// Matched case-insensitively against a job's LevelName to pick out jobs that
        /// RemoveReplicationDestinationJobs drops.
        /// </summary>
        private const string ReplicationDestinationJobType = "Replication Destination";

        private BackupDataSource DataSource { get; set; }

        private System.DateTime StartTime { get; set; }

        private System.DateTime EndTime { get; set; }

        private TimeZoneInfo TimeZone { get; set; }

        private List<Client> Clients { get; set; }

        private List<BackupEvent> Events { get; set; }

        private int NumberOfDuplicates { get; set; }

        private int NumberOfModifiedJobSession { get; set; }

        /// <summary>
        /// Seeded from the window start in the constructor and raised only when a kept job ends
        /// later, so it never falls below the start time.
        /// </summary>
        public long LatestCompletionDate { get; private set; }

        /// <summary>
        /// When true, RemoveReplicationDestinationJobs returns at once and these jobs stay in the
        /// result.
        /// </summary>
        public bool ReportReplicationDestinationJobs { get; set; }

        #endregion

        public BackupDataCollector(BackupDataSource backupDataSource, DateTime startDateTime, DateTime endDateTime, TimeZoneInfo aTimeZone, bool reportReplicationDestinationJobs)
        {
            this.DataSource = backupDataSource;
            this.StartTime = startDateTime;
            this.EndTime = endDateTime;
            this.TimeZone = aTimeZone;
            this.Clients = new List<Client>();
            this.Events = new List<BackupEvent>();
            this.LatestCompletionDate = startDateTime.ToSelrifenDate();
            NumberOfDuplicates = 0;
            this.ReportReplicationDestinationJobs = reportReplicationDestinationJobs;
        }

        #region Public Helpers
        /// <summary>
        /// ToArray copies the list, so callers can't add or remove entries in the collector's own
        /// list.
        /// </summary>
        public Client[] GetClients()
        {
            return Clients.ToArray();
        }

        public BackupEvent[] GetBackupEvents()
        {
            return Events.ToArray();
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Step order matters: UpdateJobSessions sets JobSession, Key and Description, which
        /// RemoveDuplicateJob groups and compares on, and UpdateBackupJobs runs only after
        /// filtering, so events and LatestCompletionDate come only from kept jobs. A null or empty
        /// job list yields an empty array.
        /// </summary>
        public BackupJob[] CollectBackupData()
        {
            Logger.LogInfo("Collecting BackupData ...");

            Logger.LogInfo("{0}Fetching clients...{0}", Environment.NewLine);
            // Appended rather than replaced, so a second call adds the clients again.
            Clients.AddRange(DataSource.GetBackupClients());

            Logger.LogInfo("{0}Fetching backup jobs...{0}", Environment.NewLine);
            List<AvamarBackupJob> backupJobs = DataSource.GetBackupJobs(StartTime, EndTime);

            Logger.LogInfo("{0}Updating backup job based on business logic...{0}", Environment.NewLine);
            this.UpdateJobSessions(backupJobs);
            this.RemoveDuplicateJob(backupJobs);
            this.RemoveReplicationDestinationJobs(backupJobs);
            this.UpdateBackupJobs(backupJobs);
            this.UpdateBackupTypeExtensionField(backupJobs);

            Logger.LogInfo("Modified session count:'{0}'", NumberOfModifiedJobSession);

            Logger.LogInfo("Finished collecting backup data result set.");

            if (null == backupJobs || backupJobs.Count == 0)
            {
                return new BackupJob[0];
            }

            BackupJob[] backupJobList = backupJobs.ToArray();
            return backupJobList;
        }

        /// <summary>
        /// A null list is skipped, and each job is fixed in place.
        /// </summary>
        private void UpdateJobSessions(List<AvamarBackupJob> backupJobs)
        {
            if (null != backupJobs)
            {
                foreach (AvamarBackupJob job in backupJobs)
                {
                    FixJobSessionId(job);
                }
            }
        }

        /// <summary>
        /// Key and Description both take the final session id, so later duplicate checks that
        /// compare Description compare this session value.
        /// </summary>
        private void UpdateJobKey(AvamarBackupJob job)
        {
            if (null != job)
            {
                job.Key = job.Description = job.JobSession;
            }
        }

        /// <summary>
        /// Appends the text after the first '#' in GroupName to the session id, e.g. session "1234"
        /// with group "Daily#Gold" becomes "1234.Gold", and "a#b#c" adds "b#c". Without a '#' the
        /// session stays as it is, but the key is still set.
        /// </summary>
        private void FixJobSessionId(AvamarBackupJob job)
        {
            // sometimes job sessionId is same but GroupName(Policy Name) is different.
            // because Avamar internally manages job with sessionId, Selrifen use job described in table 5.2 as business rule
            // session_id + "." + Policy Name --5.2
            if (null != job)
            {
                if (!string.IsNullOrEmpty(job.GroupName))
                {
                    int index = job.GroupName.IndexOf("#");
                    if (index > -1)
                    {
                        string oldsessionId = job.JobSession;
                        job.JobSession = string.Format("{0}.{1}", job.JobSession, job.GroupName.Substring(index + 1));
                        Logger.LogInfo("Fix Job Session Id, from {0} to {1}", oldsessionId, job.JobSession);
                    }
                }
                UpdateJobKey(job);
            }
        }

        /// <summary>
        /// Returns true when any job already kept in the same session matches on client, target,
        /// description and group (all ignoring case) and on start time. A null list or job is never
        /// a duplicate.
        /// </summary>
        private bool IsDuplicateJob(List<AvamarBackupJob> jobsWithSameSession, AvamarBackupJob jobToCheck)
        {
            if (null == jobsWithSameSession || null == jobToCheck)
            {
                return false;
            }

            foreach (AvamarBackupJob job in jobsWithSameSession)
            {
                if (0 == string.Compare(job.ClientName, jobToCheck.ClientName, true)
                    && 0 == string.Compare(job.TargetName, jobToCheck.TargetName, true)
                    && 0 == string.Compare(job.Description, jobToCheck.Description, true)
                    && 0 == string.Compare(job.GroupName, jobToCheck.GroupName, true)
                    && AvamarUtility.CompareNullableDateTime(job.Started, jobToCheck.Started))
                {
                    return true;
                }
            }
            return false;
        }

        private void LogDuplicateJob(AvamarBackupJob job)
        {
            if (null == job)
            {
                return;
            }

            Logger.LogInfo("Found duplicate job:");
            Logger.LogInfo(string.Format("time:{0}", job.Started.ToString()));
            Logger.LogInfo(string.Format("client:{0}", job.ClientName));
            Logger.LogInfo(string.Format("target:{0}", job.TargetName));
            Logger.LogInfo(string.Format("description:{0}", job.Description));
            Logger.LogInfo(string.Format("group:{0}", job.GroupName));
            Logger.LogInfo(string.Empty);
        }

        /// <summary>
        /// Walks the list from the end so RemoveAt(i) shifts only items already visited. Jobs are
        /// bucketed by JobSession so each one is compared only with kept jobs of its own session.
        /// Kept jobs sharing a key are numbered: with three non-duplicate jobs keyed "77.Gold", the
        /// last one in the list keeps "77.Gold", the middle one becomes "77.Gold.2" and the first
        /// "77.Gold.3".
        /// </summary>
        private void RemoveDuplicateJob(List<AvamarBackupJob> backupJobs)
        {
            if (null == backupJobs)
            {
                return;
            }

            Logger.LogInfo("Removing duplicated jobs. Total jobs before:" + backupJobs.Count.ToString());
            // remove dupicated job, use sid as filter to fast performance. there are duplicated jobs with same session session id in avamar
            IDictionary<string, List<AvamarBackupJob>> sessionJobs = new Dictionary<string, List<AvamarBackupJob>>();
            IDictionary<string, int> jobKeyCount = new Dictionary<string, int>();

            for (int i = backupJobs.Count() - 1; i >= 0; i--)
            {
                AvamarBackupJob backupJob = backupJobs[i];
                bool duplicatedJobRemoved = false;

                // Captured before the key is added, so the first job seen with a key keeps it
                // unchanged and only later ones are renamed.
                bool jobKeyFound = jobKeyCount.ContainsKey(backupJob.Key);
                if (!jobKeyFound)
                {
                    jobKeyCount.Add(backupJob.Key, 1);
                }

                if (!sessionJobs.ContainsKey(backupJob.JobSession))
                {
                    sessionJobs.Add(backupJob.JobSession, new List<AvamarBackupJob>());
                    sessionJobs[backupJob.JobSession].Add(backupJob);
                }
                else
                {
                    if (IsDuplicateJob(sessionJobs[backupJob.JobSession], backupJob))
                    {
                        Logger.LogInfo("Removing job key '{0}'", backupJob.Key);
                        backupJobs.RemoveAt(i);
                        LogDuplicateJob(backupJob);
                        duplicatedJobRemoved = true;
                    }
                    else
                    {
                        sessionJobs[backupJob.JobSession].Add(backupJob);
                    }
                }

                // A removed duplicate doesn't bump the counter, so numbering has no gaps from
                // dropped jobs.
                if (jobKeyFound && !duplicatedJobRemoved)
                {
                    jobKeyCount[backupJob.Key] += 1;
                    string oldKey = backupJob.Key;
                    // The lookup still uses the old key here, so it reads the counter just
                    // incremented.
                    backupJob.Key = string.Format("{0}.{1}", backupJob.Key, jobKeyCount[backupJob.Key]);
                    Logger.LogInfo("Fixing job key from '{0}', to '{1}'", oldKey, backupJob.Key);
                }
            }
            Logger.LogInfo("Removing duplicated jobs. Total jobs after:" + backupJobs.Count.ToString());
        }

        private bool IsReplicationDestinationJob(string jobType)
        {
            return jobType.Equals(ReplicationDestinationJobType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches are gathered first and removed afterwards, because removing from a List inside
        /// its foreach would throw.
        /// </summary>
        private void RemoveReplicationDestinationJobs(List<AvamarBackupJob> backupJobs)
        {
            if (null == backupJobs || ReportReplicationDestinationJobs)
            {
                return;
            }

            Logger.LogInfo("Removing Replication Destination jobs. Total jobs before:" + backupJobs.Count.ToString());

            var backupJobsToRemove = new List<AvamarBackupJob>();
            foreach (AvamarBackupJob job in backupJobs)
            {
                if (IsReplicationDestinationJob(job.LevelName))
                {
                    backupJobsToRemove.Add(job);
                }
            }
            backupJobs.RemoveAll((j) => backupJobsToRemove.Contains(j));

            Logger.LogInfo("Removed Replication Destination Jobs. Total jobs after:" + backupJobs.Count.ToString());
        }

        /// <summary>
        /// A ref argument needs a variable of the parameter's exact type, so each job is first
        /// assigned to a local of the base type BackupJob.
        /// </summary>
        private void UpdateBackupTypeExtensionField(List<AvamarBackupJob> backupJobs)
        {
            if (null != backupJobs)
            {
                Logger.LogInfo("Updating backup type extension field.");

                foreach (AvamarBackupJob backupJob in backupJobs)
                {
                    BackupJob job = backupJob;
                    CommonPluginHelper.AddJobExtension(ref job, "Backup Type", backupJob.BackupType);
                }
            }
        }

        /// <summary>
        /// Normalizes each kept job in place, fills derived fields, records its events, and tracks
        /// the latest end date.
        /// </summary>
        private void UpdateBackupJobs(List<AvamarBackupJob> backupJobs)
        {
            if (null != backupJobs)
            {
                Logger.LogInfo("Updating backup jobs.");

                foreach (AvamarBackupJob backupJob in backupJobs)
                {
                    // To fix the problem that Selrifen DB default 0 char to NULL.
                    backupJob.FileCount = backupJob.FileCount ?? 0; // long

                    // Selrifen addes a mechanism to caculate LevelCode based on CanonicalLevel.
                    LookupCode levelType = ActivityTypeMap.GetInstance().GetActivityType(backupJob.LevelName);
                    // Both fields stay null when the level name has no entry in the activity map.
                    backupJob.LevelCode = (null != levelType) ? levelType.Code : null;
                    backupJob.CanonicalLevel = (levelType != null) ? levelType.Description : null;

                    // Selrifen starts to caculate ErrorSet Based on proprietary error code
                    LookupStatusErrorCode lsec = StatusErrorCodeMap.GetInstance().GetStatusErrorCode(backupJob.StatusCode);
                    // ErrorCount becomes 1 for a nonzero ErrorSet and 0 otherwise; UpdateErrorCode
                    // may later reset ErrorSet, but ErrorCount keeps this value.
                    backupJob.ErrorSet = (long)lsec.Code.Value;
                    backupJob.ErrorCount = backupJob.ErrorSet != 0 ? 1 : 0;
                    
                    // Null-conditional calls leave a date null when its source DateTime is null.
                    backupJob.StartDate = backupJob.Started?.ToSelrifenDate();

                    long? endDate = backupJob.Completed?.ToSelrifenDate();
                    backupJob.EndDate = endDate;

                    backupJob.QueuedDate = backupJob.Scheduled?.ToSelrifenDate();
                    backupJob.GroupDate = backupJob.QueuedDate;
                    // Null stays null through the multiplication and then becomes 0; otherwise the
                    // value is scaled by 1000, e.g. 1700000000 becomes 1700000000000.
                    backupJob.ExpirationDate = (backupJob.ExpirationDate * 1000) ?? 0;

                    // Lifted arithmetic gives null when either date is null, e.g. end 5000 and
                    // start 2000 give 3000.
                    backupJob.JobDuration = endDate - backupJob.StartDate;
                    backupJob.GroupDuration = endDate - backupJob.QueuedDate;

                    if (String.IsNullOrEmpty(backupJob.TargetName))
                    {
                        backupJob.TargetName = "unknown";
                    }

                    // Stores BytesModifiedNotSent as text, "-1" when it is missing.
                    backupJob.GroupSession = backupJob.BytesModifiedNotSent.GetValueOrDefault(-1).ToString();
                    backupJob.GroupID = null;

                    // Must follow the ErrorSet lookup because it can override it, and must precede
                    // AddBackupEvents, which reads ErrorSet and ProprietaryErrorCode.
                    this.UpdateErrorCode(backupJob);

                    // Missing byte counts become -1, and the derived totals below are copied after
                    // this so they carry -1 as well.
                    backupJob.BytesScanned = backupJob.BytesScanned.GetValueOrDefault(-1);
                    backupJob.BytesNew = backupJob.BytesNew.GetValueOrDefault(-1);
                    backupJob.BytesModified = backupJob.BytesModified.GetValueOrDefault(-1);
                    backupJob.BytesModifiedSent = backupJob.BytesModifiedSent.GetValueOrDefault(-1);
                    backupJob.BytesModifiedNotSent = backupJob.BytesModifiedNotSent.GetValueOrDefault(-1);
                    backupJob.ByteCount = backupJob.BytesModifiedSent.GetValueOrDefault(-1);
                    backupJob.BytesBackedUp = backupJob.BytesNew.GetValueOrDefault(-1);
                    backupJob.BytesProtected = backupJob.BytesScanned.GetValueOrDefault(-1);

                    AddBackupEvents(backupJob);

                    // Only completed jobs can move the latest completion date.
                    if (endDate.HasValue && endDate.Value > LatestCompletionDate)
                    {
                        LatestCompletionDate = endDate.Value;
                    }
                }
            }
        }

        /// <summary>
        /// A job with status "30005" and an error code other than "0" gets ErrorSet 0 and a
        /// combined code, e.g. "30005" with "12" gives "30005_12"; any other job uses its status
        /// code alone.
        /// </summary>
        private void UpdateErrorCode(AvamarBackupJob job)
        {
            if (null != job)
            {
                // MRS job have sub jobs, once a subjob failed, MRS job failed. MRS job use mcs status code as error codes.
                // In source data, mrs job always use 30005 as statusCode, use mcs code as ErrorCode.
                // In Selrifen, we combine StatusCode and ErrorCode together to support customer trust
                if ("30005" == job.StatusCode && "0" != job.ErrorCode)
                {
                    job.ErrorSet = 0;
                    job.ProprietaryErrorCode = string.Format("{0}_{1}", job.StatusCode, job.ErrorCode);
                }
                else
                {
                    job.ProprietaryErrorCode = job.StatusCode;
                }
            }
        }

        /// <summary>
        /// Adds up to three events under the job's key and start date: the status event with
        /// ordinal 10, an error-code event with ordinal 9 when ErrorCode isn't "0" (a null code
        /// counts as not "0"), and a byte-field summary with ordinal 2.
        /// </summary>
        private void AddBackupEvents(AvamarBackupJob job)
        {
            if (null != job)
            {
                LookupStatusErrorCode lsec = StatusErrorCodeMap.GetInstance().GetStatusErrorCode(job.StatusCode);
                // Uses ErrorSet, ErrorCount and ProprietaryErrorCode as already adjusted by
                // UpdateBackupJobs and UpdateErrorCode.
                this.AddToBackupEvent(job.Key, job.StartDate, job.ErrorSet, job.ErrorCount, 10, lsec.Description, job.ProprietaryErrorCode);

                if ("0" != job.ErrorCode)
                {
                    LookupStatusErrorCode lsecErrorCode = StatusErrorCodeMap.GetInstance().GetStatusErrorCode(job.ErrorCode);
                    // This event always counts one error, with its error set taken from the lookup
                    // for ErrorCode.
                    this.AddToBackupEvent(job.Key, job.StartDate, (long)lsecErrorCode.Code.Value, 1, 9, lsecErrorCode.Description, job.ErrorCode);
                }

                // Output Avamar JobSession byte Fields for debugging and verification.
                string logMessage = string.Format("Avamar DB byte fields: " +
                " bytes_scanned: {0} bytes_new: " +
                " {1} bytes_modified: {2} " +
                "bytes_modified_sent: {3} " +
                "bytes_modified_not_sent: {4}",
                job.BytesScanned.ToString(), job.BytesNew.ToString(), job.BytesModified.ToString(),
                job.BytesModifiedSent.ToString(), job.BytesModifiedNotSent.ToString());
                // The byte fields were already defaulted, so a missing count appears here as -1,
                // and the event carries the fixed code "av_bytes" with no errors.
                this.AddToBackupEvent(job.Key, job.StartDate, 0, 0, 2, logMessage, "av_bytes");
            }
        }

        /// <summary>
        /// Builds one event from the given values and appends it to Events, which GetBackupEvents
        /// exposes.
        /// </summary>
        private void AddToBackupEvent(string key, long? eventDate, long? errorSet, long? errorCount, long? ordinal, string messageText, string proprietaryErrorCode)
        {
            BackupEvent backupEvent = new BackupEvent()
            {
                JobKey = key,
                EventDate = eventDate,
                ErrorSet = errorSet,
                ErrorCount = errorCount,
                Ordinal = ordinal,
                MessageText = messageText,
                ProprietaryErrorCode = proprietaryErrorCode
            };
            if (null != backupEvent)
            {
                this.Events.Add(backupEvent);
            }
        }
        #endregion

    }

    /// <summary>
    /// Adds to BackupJob the raw timestamps, status and error codes, and byte counters that the
    /// collector turns into the base job's date, duration, error and byte fields.
    /// </summary>
    public class AvamarBackupJob : BackupJob
    {
        /// <summary>
        /// Becomes StartDate; a null value leaves StartDate and JobDuration null.
        /// </summary>
        public DateTime? Started { get; set; }

        /// <summary>
        /// Becomes QueuedDate and GroupDate, and feeds GroupDuration.
        /// </summary>
        public DateTime? Scheduled { get; set; }

        /// <summary>
        /// Becomes EndDate, and only a non-null value can raise LatestCompletionDate.
        /// </summary>
        public DateTime? Completed { get; set; }

        /// <summary>
        /// Completed in the product's date form (milliseconds since 1970), null while not completed.
        /// </summary>
        public long? EndDate { get; set; }

        // JobSession Extended Attributes
        public string StatusCode { get; set; }

        /// <summary>
        /// "0" means there is no separate error code: no extra error event is added and the status
        /// code is used alone.
        /// </summary>
        public string ErrorCode { get; set; }

        // These represent byte fields from JobSessionData, some are useful to agree with MCCLI api,
        // so they are added as fields to the AvamarBackupJob class.

        public long? BytesModifiedSent { get; set; }

        /// <summary>
        /// Also copied as text into GroupSession.
        /// </summary>
        public long? BytesModifiedNotSent { get; set; }

        public long? BytesScanned { get; set; }

        public long? BytesNew { get; set; }

        public long? BytesModified { get; set; }

        // Storage for Proprietary Error Code
        public string ProprietaryErrorCode { get; set; }

        /// <summary>
        /// Attached to the job as the "Backup Type" extension.
        /// </summary>
        public string BackupType { get; set; }
    }
}
