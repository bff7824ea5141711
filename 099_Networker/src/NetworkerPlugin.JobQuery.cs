/*
 * Turns job-query output rows into BackupJob records and also lists backup jobs, in-progress jobs
 * and clients. For each row it skips jobs still running, maps the fields and converts epoch
 * seconds to dates. It then adds media-management rows found through saveset IDs in the job
 * messages, turns message lines into classified backup events, applies a data size multiplier and
 * fills byte counts that are still missing. These steps run in a fixed order because
 * ParseJobQueryMMInfo reports through a ref flag whether ByteCount came from media totals, and
 * SetDataSizeMultiplier reads that flag. Shared state includes the CreateBackupJob_JobKey counter
 * and the NsrSituation connection, which is opened only when it is found closed.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DbLinq.Data.Linq;
using DbLinq.Linq;
using DbLinq.Sqlite;
using DbLinq.Vendor;
using Networker;
using Newtonsoft.Json;
using Npgsql;
using Renci.SshNet;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;

namespace Networker
{
    public partial class NetworkerPlugin : SelrifenPlugin, IBackupCollector, IPolicyCollector, ITestConnection, Networker.PolicyDataMining.IPolicyProperties, IMediaInventoryCollector
    {
        /// <summary>
        /// Returns null in two cases: a job that is still active and has no exit code, and an
        /// error-free pseudo_saveset job when the settings ask for failures only or to ignore such
        /// jobs. Every other row yields a populated job.
        /// </summary>
        public BackupJob CreateBackupJobFromJobQueryItem(JobQueryOutput outputItem)
        {
            // A job is skipped only if its state is ACTIVE or SESSION ACTIVE and no exit code is
            // recorded yet, so an active job that already has an exit code is still reported.
            if ((outputItem.Jobstate == "ACTIVE" || outputItem.Jobstate == "SESSION ACTIVE") && !outputItem.Actualexitcode.HasValue)
                return null;

            var level = ParserConstants.GetLevel(outputItem.Level);

            // The key comes from a shared counter that is incremented before it is formatted, so
            // the first job gets "00001"; values above 99999 just print more digits. A missing
            // file count or data size becomes -1 to mark it unknown. The type starts as File and
            // may later be changed to DataDomain by message parsing.
            var job = new BackupJob
            {
                Key = (++CreateBackupJob_JobKey).ToString("00000"),
                Description = string.Format("{0}-{1}",
                        outputItem.Type,
                        outputItem.Jobid.ToString()
                ),
                TargetName = outputItem.Name,
                FileCount = outputItem.FileCount ?? -1,
                ByteCount = outputItem.DataSize ?? -1,
                BytesBackedUp = outputItem.DedupeSentBytes,
                BytesProtected = outputItem.EstimatedBytes,
                LevelName = level.LevelName,
                LevelCode = level.LevelCode,
                CanonicalLevel = level.CanonicalName,
                GroupName = outputItem.GroupName,
                ScheduleName = outputItem.Policyactionname,
                PolicyName = outputItem.Dataprotectionpolicyname,
                CanonicalType = BackupJob.CanonicalTypes.File.ToString(),
                ProprietaryType = BackupJob.CanonicalTypes.File.ToString(),
            };

            // When the job name equals this module name, the saveset name replaces it as the
            // target, with surrounding quotes and backslashes stripped, so "'/db1'" becomes /db1.
            if ("NetWorker Module for Databases and Applications".Equals(outputItem.Name, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(outputItem.Savesetname))
            {
                job.TargetName = outputItem.Savesetname.Trim('\'', '"', '\\');
            }
            // An empty client falls back to the host. An index job with client web01 gets target
            // "index:web01" and takes the host as its client name.
            if (string.IsNullOrEmpty(outputItem.Client))
            {
                job.ClientName = outputItem.Host;
            }
            else if (outputItem.Name == "index")
            {
                job.TargetName = string.Format("{0}:{1}", outputItem.Name, outputItem.Client);
                job.ClientName = outputItem.Host;
            }
            else
            {
                job.ClientName = outputItem.Client;
            }
            // Removes a hyphen followed by eight digits and two word characters, so
            // "RMAN:db-12345678-ab" becomes "RMAN:db" and names that differ only by that suffix
            // end up equal.
            if (job.TargetName.StartsWith("RMAN:"))
            {
                job.TargetName = Regex.Replace(job.TargetName, @"-\d{8}-\w{2}", string.Empty);
            }

            // Start, group and end times are seconds since the Unix epoch in UTC; a value of 60
            // means one minute past the epoch, and the result is then converted with
            // ToSelrifenDate.
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var timeSinceEpoch = TimeSpan.FromSeconds(outputItem.Starttime);
            job.StartDate = epoch.Add(timeSinceEpoch).ToSelrifenDate();

            timeSinceEpoch = TimeSpan.FromSeconds(outputItem.GroupDate);
            job.GroupDate = epoch.Add(timeSinceEpoch).ToSelrifenDate();

            // A duration is set only when an end time is present; it is the difference between the
            // converted end date and the converted start date.
            if (outputItem?.Endtime != 0)
            {
                timeSinceEpoch = TimeSpan.FromSeconds(outputItem.Endtime);
                job.JobDuration = epoch.Add(timeSinceEpoch).ToSelrifenDate() - job.StartDate;
            }

            // Recover jobs and jobs with no group time use the start date as their group date;
            // this must come after the unconditional assignment above.
            if (outputItem.Type == "recover job" || outputItem.GroupDate == 0)
            {
                job.GroupDate = job.StartDate;
            }

            // The order is required. Media info may replace ByteCount and set the flag. Message
            // parsing adds the events that the pseudo_saveset check reads. The multiplier skips
            // ByteCount when the flag is set. PopulateBytesSizes then copies values that are
            // already scaled, so copied values are not multiplied twice.
            bool isByteCountSetWithMMInfo = false;
            ParseJobQueryMMInfo(job, outputItem.JobMessages, ref isByteCountSetWithMMInfo);
            ParseJobQueryMessages(job, outputItem, outputItem.JobMessages);
            SetDataSizeMultiplier(job, isByteCountSetWithMMInfo);
            PopulateBytesSizes(outputItem, job);

            // A pseudo_saveset job is dropped only if neither the job nor any of its events has an
            // error count above zero; a null count counts as zero.
            if (string.Equals(outputItem.Savesetname, "pseudo_saveset", StringComparison.OrdinalIgnoreCase))
            {
                if(PseudoSavesetTargets == PseudoSavesetTargetsValues.ReportFailuresOnly || IgnorePseudoSavesetTargets)
                {
                    if (job.ErrorCount.GetValueOrDefault(0) == 0)
                    {
                        if(job.BackupEvent.All(e => e.ErrorCount.GetValueOrDefault(0) == 0))
                        {
                            return null;
                        }
                    }

                }
            }
            return job;
        }

        /// <summary>
        /// Runs only when the job's ErrorSet is zero. For jobs that are not recover jobs, empty
        /// values fall back down a chain: a zero, null or -1 BytesBackedUp takes ByteCount, and the
        /// same kind of BytesProtected takes BytesBackedUp. With ByteCount 500 and both empty, both
        /// become 500.
        /// </summary>
        private static void PopulateBytesSizes(JobQueryOutput outputItem, BackupJob job)
        {
            if (job.ErrorSet == 0)
            {
                if (job.ByteCount.GetValueOrDefault(0) == 0)
                {
                    // A zero ByteCount becomes -1 only when the source row had no data size at
                    // all.
                    if (outputItem.DataSize == null)
                    {
                        job.ByteCount = -1;
                    }
                }
                if (outputItem.Type != "recover job")
                {
                    if (job.BytesBackedUp.GetValueOrDefault(0L) == 0L || job.BytesBackedUp == -1)
                    {
                        job.BytesBackedUp = job.ByteCount;
                    }
                    if (job.BytesProtected.GetValueOrDefault(0L) == 0L || job.BytesProtected == -1)
                    {
                        job.BytesProtected = job.BytesBackedUp;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the alternate multiplier only if the group list is non-empty, the alternate value
        /// is positive and the job's group is in the list; otherwise it uses DataSizeMultiplier.
        /// Only positive values are scaled, so the -1 and null markers for unknown survive. With
        /// multiplier 1024, a count of 10 becomes 10240.
        /// </summary>
        private static void SetDataSizeMultiplier(BackupJob job, bool isByteCountSetWithMMInfo)
        {
            // Kept only so the log line can show the value before and after scaling.
            long? originalByteCount = job.ByteCount;

            bool useAlerternateMultiplier = JobGroupsAlternateMultiplier.Count > 0 &&
                    DataSizeForAlternateMultiplier > 0 &&
                    !String.IsNullOrEmpty(job.GroupName) && JobGroupsAlternateMultiplier.Contains(job.GroupName);

            int dataSizeMultiplier = useAlerternateMultiplier ? DataSizeForAlternateMultiplier : DataSizeMultiplier;

            // A ByteCount taken from media totals is left unscaled.
            job.ByteCount = isByteCountSetWithMMInfo
                ? job.ByteCount
                : (job.ByteCount > 0 ? job.ByteCount * dataSizeMultiplier : job.ByteCount);

            job.BytesBackedUp = job.BytesBackedUp > 0 ? job.BytesBackedUp * dataSizeMultiplier : job.BytesBackedUp;
            job.BytesProtected = job.BytesProtected > 0 ? job.BytesProtected * dataSizeMultiplier : job.BytesProtected;

            Logger.LogInfo($"JobKey: {job.Key}, useAlerternateMultiplier: {useAlerternateMultiplier}, IsByteCountSetWithMMInfo: {isByteCountSetWithMMInfo}, dataSizeMultiplier: {dataSizeMultiplier}, originalByteCount: {originalByteCount}, byteCount: {job.ByteCount}");
        }

        /// <summary>
        /// Collects saveset IDs from the messages through the regex's named group "savesetid",
        /// trimming each one and skipping empty ones. The flag is reset first, so it stays false
        /// unless media rows replace ByteCount.
        /// </summary>
        private void ParseJobQueryMMInfo(BackupJob job, string jobMessages, ref bool isByteCountSetWithMMInfoRef)
        {

            List<string> savesetIDList = new List<string>();
            isByteCountSetWithMMInfoRef = false;
            var matches = regsavesetid.Matches(jobMessages);
            foreach (Match item in matches)
            {
                string savesetid = item.Groups["savesetid"].Value;
                if (!String.IsNullOrEmpty(savesetid))
                {
                    savesetIDList.Add(savesetid.Trim());
                }
            }

            int mmInfocount = 0;
            // If no IDs are found, no query runs and the job keeps its current values.
            if (savesetIDList.Count > 0)
            {
                // The connection is opened only when it is closed and is left open for later calls
                // such as GetClients.
                if (this.NsrSituation.Connection.State == ConnectionState.Closed)
                {
                    this.NsrSituation.Connection.Open();
                }
                long numberfilesMMinfo = 0;
                long totalsizeMMinfo = 0;

                DateTime minCreateTime = DateTime.MaxValue;
                string minSavesetId = null;
                string minPolicyName = null;

                using (DbCommand cmd = this.NsrSituation.Connection.CreateCommand())
                {
                    // The IDs are quoted and joined with commas for the IN list, so IDs 11 and 22
                    // become '11','22'.
                    string savesetListtring = string.Join(",", savesetIDList.Select(s => "'" + s + "'"));
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = $@"
                        SELECT * FROM nsr_mm_info WHERE
                        save_set_id in ({savesetListtring})
                        ORDER BY group_name, create_time;
                        ";
                    using (var reader = cmd.ExecuteReader())
                    {
                        var mediaInfos = this.NsrSituation.Translate<NSRMMInfo>(reader);
                        foreach (var mediaInfo in mediaInfos)
                        {
                            // A row counts as succeeded when its Flags contain 'v', and as failed
                            // otherwise.
                            string status = mediaInfo.Flags.Contains('v') ? "succeeded" : "failed";
                            // Each row adds a media operation and an MMInfo summary event, and its
                            // file count and size are added to sums taken over every returned row.
                            AddMediaOperation(job, mediaInfo);
                            if (mediaInfo.NumberFiles.HasValue) numberfilesMMinfo += mediaInfo.NumberFiles.Value;
                            if (mediaInfo.TotalSize.HasValue) totalsizeMMinfo += mediaInfo.TotalSize.Value;
                            SaveSetParser.AddSimpleJobEvent(job, string.Format("<MMInfo saveset_id=\"{0}\" clone_id=\"{1}\" size_on_media=\"{2}\" volume=\"{3}\" level=\"{4}\" status=\"{5}\" />", 
                                mediaInfo.SaveSetID, mediaInfo.CloneID.GetValueOrDefault(), mediaInfo.SizeOnMedia, mediaInfo.Volume, mediaInfo.Level, status), long.MaxValue 
                            );
                            mmInfocount++;
                            // Tracks the row with the earliest create time; rows without a create
                            // time are ignored, and on a tie the first row read is kept.
                            if (mediaInfo.CreateTime.HasValue)
                            {
                                if (mediaInfo.CreateTime.Value < minCreateTime)
                                {
                                    minCreateTime = mediaInfo.CreateTime.Value;
                                    minSavesetId = mediaInfo.SaveSetID;
                                    minPolicyName = mediaInfo.PolicyName;
                                }
                            }

                            // The expiration is the earliest retention time across all copies.
                            // A row without a retention time does not affect the expiration.
                            if (mediaInfo.RetentionTime.HasValue && !job.ExpirationDate.HasValue)
                            {
                                job.ExpirationDate = mediaInfo.RetentionTime.Value.ToSelrifenDate();
                            }
                            else if (mediaInfo.RetentionTime.HasValue)
                            {
                                job.ExpirationDate = Math.Min(job.ExpirationDate.Value, mediaInfo.RetentionTime.Value.ToSelrifenDate());
                            }
                        }

                        // Raises the file count to the media sum when the count is unknown, zero
                        // or smaller. A job with 3 files and a media sum of 10 gets 10; a job with
                        // 20 keeps 20.
                        if (numberfilesMMinfo > 0 && (job.FileCount.GetValueOrDefault(0) == 0 || job.FileCount == -1 || job.FileCount < numberfilesMMinfo))
                        {
                            job.FileCount = numberfilesMMinfo;
                        }
                        // Replaces the byte count with the media total when the total is positive
                        // and the count is unknown, zero or a different positive value, and sets
                        // the flag so the total is not multiplied.
                        if (totalsizeMMinfo > 0 && (job.ByteCount.GetValueOrDefault(0) == 0 || job.ByteCount == -1 || (job.ByteCount > 0 && job.ByteCount != totalsizeMMinfo)))
                        {
                            job.ByteCount = totalsizeMMinfo;
                            isByteCountSetWithMMInfoRef = true;
                        }
                        // The policy name from the earliest row only fills a policy name that is
                        // empty.
                        if (!string.IsNullOrWhiteSpace(minPolicyName) && string.IsNullOrWhiteSpace(job.PolicyName))
                        {
                            job.PolicyName = minPolicyName;
                        }
                        // The SSID is appended only when exactly one media row was read, giving
                        // something like "backup-42, SSID: (12345)".
                        if (!string.IsNullOrWhiteSpace(minSavesetId) && mmInfocount <= 1)
                        {
                            job.Description = string.Format("{0}, SSID: ({1})", job.Description ?? "", minSavesetId);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The emp_jobqureyoutput table is populated by the "pseudo_jobsummary" pseudo-saveset. Some messages
        /// written there can have multiple lines, and nothing in the table identifies which messages were originally
        /// several lines. Thus the jobMessages parameter is the concatenation of all messages for the backup in a
        /// single string, which preserves newlines.
        /// </summary>
        public void ParseJobQueryMessages(BackupJob job, JobQueryOutput outputItem, string jobMessages)
        {
            // With no messages, a lost connection adds a network-error event. A nonzero exit code
            // then adds a software-error event and stops; otherwise a single non-error event
            // records the job state. Both events can occur, each with ordinal 1.
            if (string.IsNullOrWhiteSpace(jobMessages))
            {
                if (outputItem.Completionstatus?.Contains("Communication lost") == true)
                {
                    AddBackupEvent(job, 1, ErrorSet.BACKUP_NETWORK_ERROR, 1, outputItem.Completionstatus);
                }


                if (outputItem.Actualexitcode.GetValueOrDefault(0L) != 0)
                {
                    string event_message = $"Job failed with exit code: {outputItem.Actualexitcode} and completion status: {outputItem.Completionstatus}";
                    AddBackupEvent(job, 1, ErrorSet.BACKUP_SOFTWARE_ERROR, 1, event_message);
                    return;
                }
                AddBackupEvent(job, 0, ErrorSet.BACKUP_NOT_AN_ERROR, 1, $"Job {outputItem.Jobid} state is {outputItem.Jobstate}");
                return;
            }

            // The check ignores case, and processing continues after the job is retyped as
            // DataDomain.
            if (jobMessages.ToLower().Contains("data domain"))
            {
                job.CanonicalType = BackupJob.CanonicalTypes.DataDomain.ToString();
                job.ProprietaryType = BackupJob.CanonicalTypes.DataDomain.ToString();
            }

            // The whole text becomes a single event, which is an error if "failed" appears
            // anywhere in it (case-sensitive).
            if (jobMessages.StartsWith("Exited with exit code"))
            {
                if (jobMessages.Contains("failed"))
                {
                    AddBackupEvent(job, 1, ErrorSet.BACKUP_SOFTWARE_ERROR, 1, jobMessages);
                    return;
                }
                AddBackupEvent(job, 0, ErrorSet.BACKUP_NOT_AN_ERROR, 1, jobMessages);
                return;
            }

            // For a successful job, each line becomes a non-error event numbered from 1 with no
            // pattern matching. Trailing whitespace is trimmed first so there is no empty last
            // line.
            if (outputItem.Actualexitcode == 0 && outputItem.Completionstatus?.ToLowerInvariant() == "succeeded")
            {
                var jobMessageLines = jobMessages.TrimEnd().Split('\n');
                int ordinalCount = 1;
                foreach (var jobMsgLine in jobMessageLines)
                {
                    AddBackupEvent(job, 0, ErrorSet.BACKUP_NOT_AN_ERROR, ordinalCount++, jobMsgLine);
                }
                return;
            }

            ParseJobMessage(job, outputItem, jobMessages);
        }

        /// <summary>
        /// Picks one pattern family for the whole text: the savepsm substring first, then the save
        /// regex, then the unformatted regex, otherwise undefined. Each line is tried only against
        /// patterns of that type, and the first match wins, so a line gets at most one error and
        /// one ErrorSet. With three lines where only the second matches, events get ordinals 1 to 3
        /// and errorCount ends at 1.
        /// </summary>
        public static void ParseJobMessage(BackupJob job, JobQueryOutput outputItem, string jobMessages)
        {
            var errorCount = 0;
            var ordinal = 1;
            MessagePatternType patternType = MessagePatternType.undefined;
            if (jobMessages.Contains(savepsmMessagePattern))
            {
                patternType = MessagePatternType.savepsm;
            }
            else if (Regex.IsMatch(jobMessages, saveMessagePattern))
            {
                patternType = MessagePatternType.save;
            }
            else if (Regex.IsMatch(jobMessages, unformattedMessagePattern))
            {
                patternType = MessagePatternType.unformatted;
            }
            var jobMessageLines = jobMessages.TrimEnd().Split('\n');
            var patterns = ErrorPatterns.Where(p => p.Type == patternType).ToList();
            foreach (var jobMessageLine in jobMessageLines)
            {
                var messageErrorCount = 0;
                var messageErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                foreach (var pattern in patterns)
                {
                    if (pattern.Pattern.IsMatch(jobMessageLine))
                    {
                        messageErrorCount += 1;
                        messageErrorSet |= pattern.ErrorSet;
                        break;
                    }
                }
                AddBackupEvent(job, messageErrorCount, messageErrorSet, ordinal++, jobMessageLine);
                errorCount += messageErrorCount;
            }

            // If no line matched but the exit code is nonzero, one software-error event is added
            // after the last line, for example with ordinal 4 after three lines.
            if (errorCount == 0)
            {
                if (outputItem.Actualexitcode.GetValueOrDefault(0L) != 0)
                {
                    string event_message = $"Job failed with exit code: {outputItem.Actualexitcode} and completion status: {outputItem.Completionstatus}";
                    AddBackupEvent(job, 1, ErrorSet.BACKUP_SOFTWARE_ERROR, ordinal++, event_message);
                }
            }
        }

        /// <summary>
        /// Each event uses the job's Key and StartDate, so both must be set before this is called.
        /// The proprietary code defaults to NSR_E101.
        /// </summary>
        private static void AddBackupEvent(BackupJob job, int errorcount, ErrorSet errorset, int ordinal, string message, string errorCode = "NSR_E101")
        {
            var backupEvent = new BackupEvent
            {
                JobKey = job.Key,
                ErrorCount = errorcount,
                ErrorSet = (long)errorset,
                Ordinal = ordinal,
                EventDate = job.StartDate,
                MessageText = message,
                ProprietaryErrorCode = errorCode
            };
            job.BackupEvent.Add(backupEvent);
        }
        /// <summary>
        /// The iterator is lazy: IsItJobQuery chooses the job-query path or GenerateJobs with
        /// CreateBackupJob. The END log is written only if the caller enumerates to the end.
        /// </summary>
        public IEnumerable<BackupJob> GetBackupJobs()
        {
            TimeLogger.LogMemoryUsage("NetworkerPlugin.GetBackupJobs: BEGIN");
            if (IsItJobQuery())
            {
                foreach (var job in GenerateJobsFromJobQueryItem())
                {
                    yield return job;
                }
            }
            else
            {
                foreach (var job in GenerateJobs(CreateBackupJob))
                {
                    yield return job;
                }
            }
            TimeLogger.LogMemoryUsage("NetworkerPlugin.GetBackupJobs: END");
        }

        /// <summary>
        /// The iterator is lazy and the END log appears only after full enumeration.
        /// </summary>
        public IEnumerable<InProgressBackupJob> GetInProgressBackupJobs()
        {
            TimeLogger.LogMemoryUsage("NetworkerPlugin.GetInProgressBackupJobs: BEGIN");
            foreach (var job in GenerateJobs(CreateInProgressBackupJob))
            {
                yield return job;
            }
            TimeLogger.LogMemoryUsage("NetworkerPlugin.GetInProgressBackupJobs: END");
        }

        /// <summary>
        /// Client names are trimmed and blank names are skipped; GetOrAdd keeps the first entry for
        /// each name. A vCenter client whose name has at least 36 characters gets the last 36 as
        /// Vm_Uuid.
        /// </summary>
        public IEnumerable<Client> GetClients()
        {
            ConcurrentDictionary<string, Client> clientsbyName = new ConcurrentDictionary<string, Client>();
            //NsrSituation has the valid cluster names.  Get the results from there first, so the GetOrAdd can handle making sure we don't get extra clients from NsrRepository with incorrect vNode names
            if (NsrSituation != null)
            {
                if (this.NsrSituation.Connection.State == ConnectionState.Closed)
                {
                    this.NsrSituation.Connection.Open();
                }
                using (DbCommand command = this.NsrSituation.Connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = $@"
                        SELECT client_name, is_vcenter_client FROM nsr_mm_info
                        GROUP BY client_name, is_vcenter_client
                    ";
                    using (var jobreader = command.ExecuteReader())
                    {
                        var clientItems = jobreader.Translate<MMClientInfo>();
                        foreach (var infoItem in clientItems)
                        {
                            if (!string.IsNullOrWhiteSpace(infoItem.ClientName))
                            {
                                var clientName = infoItem.ClientName.Trim();
                                clientsbyName.GetOrAdd(clientName, cname => new Client
                                    {
                                        ClientName = clientName,
                                        Vm_Uuid = infoItem.IsVCenterClient && clientName.Length >= 36 ? clientName.Substring(clientName.Length - 36, 36) : null
                                    }
                                );
                            }
                        }
                    }
                }
            }

            // This query sets is_vcenter_client to 0, so clients that appear only here never get a
            // Vm_Uuid.
            using (DbCommand command = NsrRep.Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = @"
                    SELECT client_name, CAST(0 AS bit) AS is_vcenter_client FROM nsr_client_info
                    GROUP BY client_name;
                ";
                using (var jobreader = command.ExecuteReader())
                {
                    var clientItems = jobreader.Translate<MMClientInfo>();
                    foreach (var infoItem in clientItems)
                    {
                        if (!string.IsNullOrWhiteSpace(infoItem.ClientName))
                        {
                            var clientName = infoItem.ClientName.Trim();
                            clientsbyName.GetOrAdd(clientName, cname => new Client
                                {
                                    ClientName = clientName,
                                    Vm_Uuid = infoItem.IsVCenterClient && clientName.Length >= 36 ? clientName.Substring(clientName.Length - 36, 36) : null
                                }
                            );
                        }
                    }
                }
            }
            // Returns the collected clients, and names from nsr_mm_info take precedence over the
            // same names in nsr_client_info.
            return clientsbyName.Values;
        }

        /// <summary>
        /// Sets the job start to the earliest media start and the duration to reach the latest
        /// media end. Operations at 100 lasting 50 and at 120 lasting 100 give start 100 and
        /// duration 120. An operation with a null start or duration fails both comparisons and is
        /// skipped.
        /// </summary>
        private void FixJobStartAndEndTimes(BackupJob job)
        {
            long earliestMediaStart = long.MaxValue;
            long latestMediaEnd = long.MinValue;
            foreach (var mediaOp in job.MediaOps.Values)
            {

                if (mediaOp.StartDate < earliestMediaStart)
                {
                    earliestMediaStart = mediaOp.StartDate.Value;
                }
                if (mediaOp.StartDate + mediaOp.Duration > latestMediaEnd)
                {
                    latestMediaEnd = mediaOp.StartDate.Value + mediaOp.Duration.Value;
                }
            }
            {
                // When no media operation gave a value, the group date and group duration are
                // used; both must then be non-null or .Value throws.
                if (earliestMediaStart == long.MaxValue)
                {
                    earliestMediaStart = job.GroupDate.Value;
                }
                if (latestMediaEnd == long.MinValue)
                {
                    latestMediaEnd = job.GroupDate.Value + job.GroupDuration.Value;
                }
            }

            job.StartDate = earliestMediaStart;
            job.JobDuration = latestMediaEnd - earliestMediaStart;

            // We often see Job events that are "Succeeded".  The way these messagse are handled, the end point of these messages are the
            // end of the job, but we have a job duration that's much smaller (when the data has been moved to tape)
            // We need to adjust those messages' dates to cover the entirety of the job.
            foreach (var jobEvent in job.BackupEvent)
            {
                // An event keeps a real date; a missing date, zero or the min/max sentinel is
                // replaced.
                if (jobEvent.EventDate.HasValue)
                {
                    if (jobEvent.EventDate != 0 && jobEvent.EventDate != DateTime.MinValue.ToSelrifenDate() && jobEvent.EventDate != DateTime.MaxValue.ToSelrifenDate())
                    {
                        continue;
                    }
                }
                // Events with ordinal long.MaxValue move to the job end; all others move to the
                // job start.
                jobEvent.EventDate = jobEvent.Ordinal == long.MaxValue ? job.StartDate + job.JobDuration : job.StartDate;
            }
        }
    }
}
