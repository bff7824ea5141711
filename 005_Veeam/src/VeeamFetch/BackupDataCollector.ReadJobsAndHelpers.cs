/*
 * Reads backup job rows from a live database reader or a stored capture, drops rows by job type,
 * turns each kept row into one or more backup records, and files them into the regular or
 * in-progress job collections together with their clients. File-copy records that share a session
 * are folded into one FileCopyJob tally, and AddCopyJobMessages turns such a tally into summary
 * events with renumbered ordinals. GetReader picks between running the SQL command and replaying a
 * capture, based on the capture mode. In capture mode each kept row is also saved. Other helpers
 * build SQL fragments, flush buffered jobs to an incremental repository, map level names and force
 * garbage collection with memory logging.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using GalveDex;
using System.Text.RegularExpressions;
using Capture = Selrifen.Capture.Capture;
using System.Data.Common;
using System.Runtime;
using Npgsql;

namespace Veeam.VeeamFetch
{
    partial class BackupDataCollector
    {
        static string skippingHost = "Skipping host";

        public static bool CheckSuccessfulRetriesToFixSyntheticFullJobs = false;
        public static Dictionary<string, string> SuccessfulRetrySessionsAlgorithm = new Dictionary<string, string>();

        private static HashSet<string> veeamVersions = new HashSet<string>();
        /// <summary>
        /// Reads every row of the reader. A row whose job type passes all four ShouldCollect
        /// filters becomes backup data, and the clients it names go into a local dictionary that is
        /// handed over once, after the loop. With noTaskSessionJobs a row fans out into one record
        /// per client parsed from its log message; otherwise a row yields at most one record.
        /// taskCount grows only for non-file-copy records, while file-copy records update
        /// copyJobDict instead. A null reader does nothing, including the final client hand-off and
        /// cleanup.
        /// </summary>
        private void ReadJobs(DbDataReader reader, TimeZoneInfo timeZone, Dictionary<Guid, FileCopyJob> copyJobDict, ref int taskCount, string tableName, bool noTaskSessionJobs = false) {
            Dictionary<string, Client> clientsCollected = new Dictionary<string, Client>();
            int count = 0;
            // MemoryCleanUp forces a full blocking collection. It runs here, after every 3000 kept
            // rows and once at the end.
            MemoryCleanUp("ReadJobs: Before starting reader");

            if (reader != null)
            {
                while (reader.Read())
                {
                    // The job type is read before anything else, so rows of excluded types are
                    // neither captured, parsed nor counted.
                    string jobType = DataReaderHelper.GetColumn(reader, "job_type");

                    // Retention jobs pass only when _collectBackupRetentionJobs is set, and
                    // checkpoint removal jobs only when their flag is set. Backup upgrade jobs
                    // never pass, and tape jobs always pass.
                    if (ShouldCollectJob(jobType) && ShouldCollectCheckpointRemovalJob(jobType) && ShouldCollectTapeBackupJob(jobType) && ShouldCollectBackupUpgradeJob(jobType))
                    {
                        // Tells ParseClientsFromLogMessage whether the result set carries a
                        // clientName column.
                        bool hasLogColumn = VeeamCollectionUtility.HasColumn(reader, "clientName");

                        // The row is saved before it is parsed, so a capture holds every kept row
                        // even if it later yields no record.
                        if (_captureMode == Capture.Capture)
                        {
                            if (!TrySaveCaptureRow(tableName, reader))
                            {
                                // In capture mode a failed capture stops the run, because a replay
                                // of that capture would be missing rows. The in-progress reader
                                // only logs the same failure and carries on.
                                throw new InvalidOperationException("veeam: Capture failure while reading backup job result set; aborting to avoid continuing on a failed reader.");
                            }
                        }
                        List<VeeamBackupData> backupDataList = new List<VeeamBackupData>();
                        // Built once per row with the collection flags. In the no-task-session
                        // path it is a template that is cloned once for each client.
                        VeeamBackupData backupData = new VeeamBackupData(_collectBackupRetentionJobs, _collectBackupCheckpointRemovalJobs, _translateThisServerToDataCollectionAgentMachineName, _collectingLocalhostJobs);
                        if (noTaskSessionJobs) {
                            var clients = VeeamBackupData.ParseClientsFromLogMessage(reader, hasLogColumn);
                            // If no client can be parsed, the server name is used, so the row
                            // still produces exactly one record.
                            if (clients.Count <= 0) {
                                clients.Add(_serverName);
                            }

                            // Populated once. Every clone inherits these fields and then overrides
                            // Client and Target.
                            backupData.PopulateRegularBackupJobNoTaskSession(reader, timeZone, _serverName, _warningMessagesHandling);

                            foreach (var client in clients) {
                                var newBackupData = backupData.Clone();

                                newBackupData.Client = client;
                                // Target is recomputed per client from the record's level.
                                newBackupData.Target = newBackupData.FixTargetNameForCopyBackup(newBackupData.Level, client);

                                // NAS jobs take their client and target from nas_obj_location.
                                // Other jobs are reshaped only when the UNC setting is DefaultOff
                                // and the client parses as a file share; otherwise the clone keeps
                                // the values set above.
                                if (VeeamCollectionUtility.IsNASJob(jobType))
                                {
                                    string nasObjLocation = DataReaderHelper.GetColumn(reader, "nas_obj_location");
                                    string nasClient, nasTarget;
                                    VeeamCollectionUtility.FixClientTargetForNAS(newBackupData.Client, newBackupData.Target, nasObjLocation, out nasClient, out nasTarget, _retainFullNasUNCPaths);
                                    newBackupData.Target = nasTarget;
                                    newBackupData.Client = nasClient;
                                }
                                else if (_retainFullNasUNCPaths == GalveDex.RetainFullNasUNCPaths.DefaultOff)
                                {
                                    string fixedClient, fixedTarget;
                                    if (VeeamCollectionUtility.FixClientTargetInFileShareFormat(client, out fixedClient, out fixedTarget))
                                    {
                                        newBackupData.Client = fixedClient;
                                        newBackupData.Target = fixedTarget;
                                    }
                                }

                                Logger.LogDebug("Found job client: " + client);

                                // Each clone gets fresh IDs, so clones from one row never share a
                                // SessionID. A file-copy clone from this path is therefore never
                                // found in copyJobDict and always becomes its own entry.
                                newBackupData.SessionID = Guid.NewGuid();
                                newBackupData.ID = Guid.NewGuid();
                                backupDataList.Add(newBackupData);
                            }
                        }
                        else {
                            // The keys of copyJobDict are copied into a new list on every row, so
                            // the populate call sees the sessions collected so far.
                            backupData.PopulateRegularBackupJob(reader, timeZone, productVersion, _serverName, copyJobDict.Keys.ToList(), _retainFullNasUNCPaths, _warningMessagesHandling);

                            // The two skip checks run in order, and the record is kept only if
                            // neither matches. A skipped row still counts toward the 3000-row
                            // cleanup cadence.
                            if (backupData.IsUnfinishedSyntheticFullJob(reader)) {
                                Logger.LogDebug("Skipping job " + backupData.Description + " since it might be a Incremental level job scheduled to be transformed to Synthetic Full.");
                            } else if (backupData.IsFailedSyntheticFullSessionThatWasNotSuccessfullyRetried(reader)) {
                                Logger.LogDebug("Skipping job " + backupData.Description + " since it might be a Synthetic Full job that was not transformed yet due to pending retries.");
                            } else {
                                backupDataList.Add(backupData);
                            }
                        }

                        foreach (var bd in backupDataList)
                        {
                            // The first record seen for a file-copy session adds the backup job
                            // and seeds a FileCopyJob with its error, status and end date. Later
                            // records for the same SessionID only add a message to that tally and
                            // merge their ErrorSet into the stored job, if BackupJobs holds it. No
                            // file-copy record increments taskCount.
                            if (bd.IsFileCopyJob)
                            {
                                if (copyJobDict.ContainsKey(bd.SessionID))
                                {
                                    copyJobDict[bd.SessionID].AddMessage(bd.Error, bd.Status);
                                    if (BackupJobs.ContainsKey(bd.SessionID))
                                    {
                                        var backupJob = BackupJobs[bd.SessionID];
                                        backupJob.ErrorSet = backupJob.ErrorSet | bd.ErrorSet.GetHashCode();
                                    }
                                }
                                else {
                                    AddBackupJob(bd, true, ref clientsCollected);
                                    FileCopyJob exampleJob = new FileCopyJob(bd.Error, bd.Status, bd.EndDatetime);
                                    copyJobDict.Add(bd.SessionID, exampleJob);
                                }
                            }
                            else
                            {
                                // Non-copy records are dumped before they are added, and each one
                                // counts as one task.
                                bd.Dump();
                                AddBackupJob(bd, false, ref clientsCollected);
                                taskCount++;
                            }
                        }
                        count++;
                        // Counts only rows that passed the filters. For example, cleanup runs
                        // after the 3000th and the 6000th kept row, no matter how many rows were
                        // filtered out.
                        if (count % 3000 == 0)
                        {
                            MemoryCleanUp($"{count} jobs processed");
                        }
                    }
                }
                AddClientsCollectedToClientList(clientsCollected);
                MemoryCleanUp("ReadJobs: Finished");
            }

        }

        internal partial class FileCopyJob
        {
            /// <summary>
            /// Outcome tallies for one file-copy session. A status of exactly "0" adds to
            /// SuccessCount, and any other status, null included, adds to FailedCount.
            /// </summary>
            public int FailedCount = 0;
            public int SuccessCount = 0;
            /// <summary>
            /// The check below admits counts 0 through 5, so at most six failure messages are kept
            /// while FailedCount keeps growing.
            /// </summary>
            private int FailureMessageCount = 0;
            private List<string> FailureMessages = new List<string>();
            /// <summary>
            /// Set only by the constructor, so it stays the end date of the first record seen for
            /// the session.
            /// </summary>
            public DateTime EndDate;

            /// <summary>
            /// The first record's outcome is counted right away, so a new tally never starts empty.
            /// </summary>
            public FileCopyJob(string errorMessage, string status, DateTime endDate)
            {
                this.EndDate = endDate;
                AddMessage(errorMessage, status);
            }

            public void AddMessage(string message, string status)
            {
                // Example: the statuses "0", "2", "2" give SuccessCount 1, FailedCount 2 and two
                // stored messages.
                if (status == "0")
                {
                    SuccessCount++;
                    return;
                }
                else if (FailureMessageCount <= 5)
                {
                    FailureMessages.Add(message);
                    FailureMessageCount++;
                }
                FailedCount++;
            }
        }
        /// <summary>
        /// Uses exact, case-sensitive string equality against the GalveDex list. A null job type
        /// matches no non-null entry.
        /// </summary>
        private bool IsRetentionJob(string jobType) {
            return GalveDex.GalveDex.RetentionJobs.Exists(x => x.Equals(jobType));
        }

        private bool IsCheckpointRemovalJob(string jobType) {
            return GalveDex.GalveDex.CheckpointRemovalJobs.Exists(x => x.Equals(jobType));
        }

        private bool IsBackupUpgradeJob(string jobType) {
            return GalveDex.GalveDex.BackupUpgradeJobs.Exists(x => x.Equals(jobType));
        }

        /// <summary>
        /// Job types that are not retention jobs always pass. Retention types pass only when
        /// _collectBackupRetentionJobs is set.
        /// </summary>
        private bool ShouldCollectJob(string jobType) {
            return !IsRetentionJob(jobType) || (IsRetentionJob(jobType) && _collectBackupRetentionJobs);
        }

        /// <summary>
        /// Same pattern as ShouldCollectJob: checkpoint removal types pass only when
        /// _collectBackupCheckpointRemovalJobs is set.
        /// </summary>
        private bool ShouldCollectCheckpointRemovalJob(string jobType) {
            return !IsCheckpointRemovalJob(jobType) || (IsCheckpointRemovalJob(jobType) && IsCheckpointRemovalJob(jobType) && _collectBackupCheckpointRemovalJobs);
        }

        /// <summary>
        /// Tape backup jobs are not filtered by type here.
        /// </summary>
        private bool ShouldCollectTapeBackupJob(string jobType) {
            return true;
        }

        /// <summary>
        /// Backup upgrade jobs are always excluded, and no setting turns them back on.
        /// </summary>
        private bool ShouldCollectBackupUpgradeJob(string jobType) {
            return !IsBackupUpgradeJob(jobType);
        }

        /// <summary>
        /// Rewrites the event list of backupData to summarize a FileCopyJob tally. It updates the
        /// first event, adds one event per stored failure message and a closing summary, renumbers
        /// the remaining events from 1 in EventDate order, and moves any reason event to the end.
        /// First() throws InvalidOperationException on an empty list, so backupData must already
        /// hold at least one event.
        /// </summary>
        private void AddCopyJobMessages(BackupJob backupData, KeyValuePair<Guid, FileCopyJob> job, int maxOrdinal)
        {
            var jobEndTime = job.Value.EndDate;
            // The first event's ErrorCount is overwritten with the failure total for the whole
            // session.
            BackupEvent message = backupData.BackupEvent.First();
            message.ErrorCount = job.Value.FailedCount;
            message.ErrorSet = backupData.ErrorSet;

            // The reason event is the first event whose code starts with either prefix. It is kept
            // out of the sort and appended last.
            BackupEvent reasonEvent = backupData.BackupEvent.Where(x =>
                x.ProprietaryErrorCode.StartsWith("MBOCER") ||
                x.ProprietaryErrorCode.StartsWith("MBOCWR")).FirstOrDefault();
            if (reasonEvent != null)
            {
                reasonEvent.Ordinal += job.Value.GetFailureMessages().Count + 1;
                maxOrdinal--;
            }

            foreach (string backupError in job.Value.GetFailureMessages())
            {
                // Each stored failure message becomes its own event, dated at the session end
                // date.
                message = new BackupEvent();
                if (backupData.BackupEvent.Count == 0) {
                    message.ErrorCount = job.Value.FailedCount >= 0 ? job.Value.FailedCount : 0;
                    message.ProprietaryErrorCode = (message.ErrorCount > 0) ? "MBOCE999" : "MBOC000";
                    message.ErrorSet = backupData.ErrorSet;
                } else {
                    message.ErrorCount = (job.Value.FailedCount >= 0) ? 1 : 0;
                    message.ProprietaryErrorCode = (message.ErrorCount > 0) ? "MBOCE999" : "MBOC000";
                }
                message.EventDate = jobEndTime.ToSelrifenDate();
                message.JobKey = backupData.Key;
                message.MessageText = backupError;
                message.Ordinal = ++maxOrdinal;
                backupData.BackupEvent.Add(message);
            }

            // Closing summary. For example, 3 failures and 10 successes give ErrorCount 3 and the
            // text "File Copy Job complete with 3 failures and 10 successes".
            message = new BackupEvent();
            message.ErrorCount = job.Value.FailedCount >= 0 ? job.Value.FailedCount : 0;
            message.ProprietaryErrorCode = (message.ErrorCount > 0) ? "MBOCE999" : "MBOC000";
            message.ErrorSet = backupData.ErrorSet;
            message.EventDate = jobEndTime.ToSelrifenDate();
            message.JobKey = backupData.Key;
            message.MessageText = String.Format("File Copy Job complete with {0} failures and {1} successes",
                                            job.Value.FailedCount,
                                            job.Value.SuccessCount);
            message.Ordinal = ++maxOrdinal;
            backupData.BackupEvent.Add(message);

            // OrderBy is a stable sort, so events with equal dates keep their insertion order. The
            // new events all share the session end date, so they stay in the order they were
            // added. Ordinals restart at 1 and replace any earlier numbering.
            var orderedEvents = backupData.BackupEvent
                .Where(x => !x.Equals(reasonEvent))
                .OrderBy(be => be.EventDate)
                .ToList();

            long newOrdinal = 0;
            foreach (BackupEvent be in orderedEvents)
            {
                be.Ordinal = ++newOrdinal;
            }

            // The list is cleared and refilled from the sorted copy, so the stored order matches
            // the new ordinals. The job-level ErrorCount is reset to zero.
            backupData.BackupEvent.Clear();
            backupData.ErrorCount = 0;

            // The reason event takes ordinal n+1. If its date is not later than the latest other
            // event, it is moved to that maximum plus 1000; for example, a maximum of 5000 and a
            // reason date of 4000 give 6000. The summary event is always in the sorted list, so
            // Max has at least one value to read.
            if (reasonEvent != null)
            {
                reasonEvent.Ordinal = ++newOrdinal;
                var maxEventDate = orderedEvents.Max(x => x.EventDate);
                if (maxEventDate != null && maxEventDate >= reasonEvent.EventDate)
                {
                    reasonEvent.EventDate = maxEventDate.Value + 1000;
                }

                // The reason event is re-linked to this job before it is appended.
                reasonEvent.BackupJob = backupData;
                orderedEvents.Add(reasonEvent);
            }
            backupData.BackupEvent.AddRange(orderedEvents);
        }

        private class MessageContainer
        {
            public string Message { get; set; }

            public ErrorSet ErrorSet { get; set; }

            public string ErrorCode { get; set; }

            public long Ordinal { get; set; }

            public DateTime UtcDateTime { get; set; }

            public int Count { get; set; }
        }
        /// <summary>
        /// Builds the in-progress query unless in playback, then reads rows through GetReader with
        /// the same type filters as ReadJobs. Each kept row is populated as an in-progress record
        /// and registered, together with its client, through AddInProgressBackupData. The task
        /// count and the client count are logged at the end.
        /// </summary>
        public void CollectInProgressJobs(DbConnection connection, GalveDex.CollectionMethod dbType, DateTime fromDateTime, TimeZoneInfo timeZone, string progress, string sqlBackupCommandFormat)
        {
            Logger.LogInfo("Collecting in-progress backup jobs");
            Logger.LogInfo($"DbType: {dbType}\n");

            DbCommand sqlCommand = null;
            // In playback the command stays null, and GetReader never touches it in that mode.
            if (_captureMode != Capture.Playback)
            {
                // fromDateTime is taken as UTC and converted into the source's time zone before it
                // is written into the query text.
                DateTime zonedFrom = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
                sqlBackupCommandFormat = GetSqlBackupCommandFormat(sqlBackupCommandFormat);

                // The format's {0} gets progress, {1} the date literal from DateTimeToSqlString
                // and {2} the lock hint, which is empty for PostgreSQL.
                string sqlBackupCommand = string.Format(sqlBackupCommandFormat, progress, DateTimeToSqlString(zonedFrom, dbType), GetNoLockValueForBackupDataCollection(dbType));

                sqlCommand = connection.CreateCommand();
                sqlCommand.CommandText = sqlBackupCommand;
                Logger.LogInfo("veeam: Fetching in progress job tasks...\n");
                Logger.LogInfo(sqlCommand.CommandText);
            }

            int taskCount = 0;
            Logger.LogInfo("Reading in progress backup job result set...");
            // The using block disposes the reader. A null reader from a failed playback is
            // skipped.
            using (DbDataReader reader = GetReader(sqlCommand, InProgressJobCaptureTableName))
            {
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        string jobType = DataReaderHelper.GetColumn(reader, "job_type");

                        if (ShouldCollectJob(jobType) && ShouldCollectCheckpointRemovalJob(jobType) && ShouldCollectTapeBackupJob(jobType) && ShouldCollectBackupUpgradeJob(jobType))
                        {
                            // Pass the datareader to the Database Capture utility object writer. pass false for skip last as the datareaders are not enumerables.

                            if (_captureMode == Capture.Capture)
                            {
                                try
                                {
                                    ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(InProgressJobCaptureTableName, reader, false));
                                }
                                catch (Exception ex)
                                {
                                    VeeamCollectionUtility.LogCaptureError(ex);
                                }
                            }

                            VeeamBackupData backupData = new VeeamBackupData(_collectBackupRetentionJobs, _collectBackupCheckpointRemovalJobs, _translateThisServerToDataCollectionAgentMachineName, _collectingLocalhostJobs);
                            // inProgressCopyJobIDs is the same set that AddInProgressBackupData
                            // fills, so later rows see the copy sessions registered by earlier
                            // ones.
                            backupData.PopulateInProgressBackupJob(reader, timeZone, productVersion, _serverName, inProgressCopyJobIDs, _retainFullNasUNCPaths);

                            // A record with a blank client is fanned out per client parsed from
                            // its log message, but only when the log messages are not job-level.
                            // Otherwise, or when no client parses, the row adds nothing; unlike
                            // ReadJobs, there is no fallback to the server name. The clones keep
                            // the template's SessionID, so for a file-copy session only the first
                            // clone becomes a job and the later ones merge into it, though each
                            // clone's client is still registered.
                            if (string.IsNullOrWhiteSpace(backupData.Client))
                            {
                                // Session with no per-task clients: parse the client list from log messages.
                                if (!VeeamBackupData.TryGetIsJobLevelLogMessages(reader))
                                {
                                    var clients = VeeamBackupData.ParseClientsFromLogMessage(reader, false);
                                    foreach (var client in clients)
                                    {
                                        VeeamBackupData newBackupData = backupData.Clone();
                                        newBackupData.Client = client;
                                        taskCount += AddInProgressBackupData(newBackupData);
                                    }
                                }
                            }
                            else
                            {
                                taskCount += AddInProgressBackupData(backupData);
                            }
                        }
                    }
                    Logger.LogInfo("Finished reading backup job result set.");
                }
            }
            Logger.LogInfo("veeam: In progress collected clients = {0}", InProgressBackupJobsClients.Count);
            Logger.LogInfo("veeam: In progress task count = {0}", taskCount);
        }

        /// <summary>
        /// Returns 1 when a new in-progress job is added and 0 when a file-copy record merges into
        /// an existing session. The client is registered in both cases.
        /// </summary>
        private int AddInProgressBackupData(VeeamBackupData backupData)
        {
            int taskCount = 0;
            if (backupData.IsFileCopyJob)
            {
                // In-progress jobs are keyed by the string form of the SessionID.
                if (InProgressBackupJobs.ContainsKey(backupData.SessionID.ToString()))
                {
                    var backupJob = InProgressBackupJobs[backupData.SessionID.ToString()];
                    backupJob.ErrorSet = backupJob.ErrorSet | backupData.ErrorSet.GetHashCode();
                    taskCount = 0;
                }
                else
                {
                    AddInProgressJob(backupData);
                    // Records the session so that later PopulateInProgressBackupJob calls receive
                    // it.
                    inProgressCopyJobIDs.Add(backupData.SessionID);
                    taskCount = 1;
                }
            }
            else
            {
                backupData.Dump();
                AddInProgressJob(backupData);
                taskCount = 1;
            }
            TryAddInProgressJobClient(backupData.Client, backupData.CanonicalClientType, backupData.ProprietaryClientType);

            return taskCount;
        }

        /// <summary>
        /// Removes duplicates case-insensitively by storing lowercased names, while AddClient
        /// receives the original casing. For example, "HostA" followed by "hosta" adds once and
        /// returns false the second time. Blank or null names are rejected.
        /// </summary>
        private bool TryAddInProgressJobClient(string clientName, string canonicalType, string proprietaryType)
        {
            if (!string.IsNullOrWhiteSpace(clientName) && !InProgressBackupJobsClients.Contains(clientName.ToLower()))
            {
                InProgressBackupJobsClients.Add(clientName.ToLower());
                AddClient(clientName, canonicalType, proprietaryType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats the time as yyyy-MM-dd HH:mm:ss. SQL Server gets CONVERT with style 120, which
        /// parses that exact layout, and other database types get a plain quoted literal.
        /// </summary>
        private string DateTimeToSqlString(DateTime dateTime, GalveDex.CollectionMethod databaseType)
        {
            string dateTimeString = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            if (databaseType == GalveDex.CollectionMethod.SQLServer)
            {
                return $"CONVERT(DATETIME, '{dateTimeString}', 120)";
            }
            else
            {
                return $"'{dateTimeString}'";
            }
        }

        /// <summary>
        /// When the plugin setting COLLECT_LOG_MESSAGES_DIRECTLY_FROM_JOBS is false, two exact-text
        /// substitutions are made: the job_level_log_messages flag changes from 1 to 0, and
        /// bts.log_xml becomes js.log_xml. Text that does not match exactly is left unchanged.
        /// </summary>
        private string GetSqlBackupCommandFormat(string sqlBackupCommandFormat)
        {
            if (veeamEntry.veeamPlugin.COLLECT_LOG_MESSAGES_DIRECTLY_FROM_JOBS == false)
            {
                sqlBackupCommandFormat = sqlBackupCommandFormat.Replace(",1 AS job_level_log_messages", ",0 AS job_level_log_messages");
                sqlBackupCommandFormat = sqlBackupCommandFormat.Replace("bts.log_xml", "js.log_xml"); // for postgree database
            }

            return sqlBackupCommandFormat;
        }

        /// <summary>
        /// Outside playback, the command is executed, with _commandTimeOut applied unless it is -1,
        /// which keeps the provider's default. In playback the stored capture table is read under
        /// the original identity; any error is logged and null is returned, which callers treat as
        /// no rows.
        /// </summary>
        private DbDataReader GetReader(DbCommand sqlCommand, string captureTableName)
        {
            if (_captureMode != Capture.Playback)
            {
                if (_commandTimeOut != -1)
                {
                    sqlCommand.CommandTimeout = _commandTimeOut;
                }
                return sqlCommand.ExecuteReader();
            }
            else
            {
                DbDataReader reader = null;
                try
                {
                    ImpersonationUtils.RunAsOriginalIdentity(() => reader = _dbCaptureUtil.GetCaptureFromDb(captureTableName, false));
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Playback mode error: {ex.Message}");
                }
                return reader;
            }
        }

        /// <summary>
        /// The result fills the {2} slot of the query format. PostgreSQL always gets an empty hint,
        /// and other database types get "WITH (NOLOCK)" unless no-lock queries are disabled.
        /// </summary>
        private string GetNoLockValueForBackupDataCollection(GalveDex.CollectionMethod dbType)
        {
            if (dbType == GalveDex.CollectionMethod.PostgreSQL)
            {
                return string.Empty;
            }

            return _noLockQueries == NoLockQueries.Disabled ? string.Empty : "WITH (NOLOCK)";
        }

        /// <summary>
        /// "default" or any text that is not an integer yields -1, meaning no override in
        /// GetReader. For example, "30" yields 30.
        /// </summary>
        private int GetCommandTimeOut(string commandTimeOut)
        {
            int timeOut = -1;
            int parsedTimeOut;
            if (commandTimeOut != "default" && int.TryParse(commandTimeOut, out parsedTimeOut))
            {
                timeOut = parsedTimeOut;
            }
            return timeOut;
        }

        /// <summary>
        /// Saves the current row under the original identity and turns any exception into a logged
        /// false, leaving the caller to decide whether to stop.
        /// </summary>
        private bool TrySaveCaptureRow(string tableName, DbDataReader reader)
        {
            try
            {
                ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(tableName, reader, false));
                return true;
            }
            catch (Exception ex)
            {
                VeeamCollectionUtility.LogCaptureError(ex);
                return false;
            }
        }

        // Submits the buffered regular backup jobs to the repository and clears the buffer
        // so that large datasets do not have to be held in memory until the end.
        private void FlushRegularBackupJobsToRepository()
        {
            // Does nothing when there is no incremental repository or the buffer is empty.
            if (_incrementalSubmitRepository == null || BackupJobs.Count == 0)
            {
                return;
            }

            int countToFlush = BackupJobs.Count;
            Logger.LogInfo("veeam: Flushing {0} regular backup job(s) to repository...", countToFlush);
            MemoryCleanUp("FlushRegularBackupJobsToRepository: before submit");

            ImpersonationUtils.RunAsOriginalIdentity(() =>
                _incrementalSubmitRepository.SubmitBackupJobs(BackupJobs.Values, true, false));

            // After the submit, the lowercased client name of each flushed job is kept in
            // _protectedClientNames, because the jobs themselves are about to be dropped.
            foreach (var job in BackupJobs.Values)
            {
                if (!string.IsNullOrEmpty(job.ClientName))
                    _protectedClientNames.Add(job.ClientName.ToLower());
            }
            _incrementalSubmittedJobCount += countToFlush;
            // WarningJobsZeroByteCount is cleared too, since ValidateWarningJobsWithZeroByteCount
            // looks its keys up in BackupJobs, which was just emptied.
            BackupJobs.Clear();
            WarningJobsZeroByteCount.Clear();

            MemoryCleanUp("FlushRegularBackupJobsToRepository: after clear");
            Logger.LogInfo("veeam: Incrementally submitted {0} job(s); running total = {1}.",
                countToFlush, _incrementalSubmittedJobCount);
        }
        /// <summary>
        /// For each warning entry whose job is still buffered, the job's ByteCount is set to 1 if
        /// any buffered job in the recorded group has ByteCount above zero. The group check scans
        /// all of BackupJobs once per entry.
        /// </summary>
        private void ValidateWarningJobsWithZeroByteCount()
        {
            foreach (var item in WarningJobsZeroByteCount)
            {
                if (BackupJobs.ContainsKey(item.Key) && BackupJobs[item.Key] != null)
                {
                    string groupName = item.Value;
                    var jobsWithTheGroup = BackupJobs.Values.Where(x => x.GroupName == groupName && x.ByteCount > 0).ToList();

                    //At least one of fileCopy job from the group complete successfully with some data to be copied
                    if (jobsWithTheGroup != null && jobsWithTheGroup.Count() > 0)
                    {
                        BackupJobs[item.Key].ByteCount = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty values add nothing. The value is cut to 200 characters first and then has
        /// each whitespace run collapsed to one space with trailing space trimmed, so the stored
        /// text can be shorter than 200. For example, "a\n\n  b   " becomes "a b".
        /// </summary>
        private void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
        {
            if (!string.IsNullOrEmpty(columnValue))
            {
                string columnValueText = columnValue.Substring(0, Math.Min(columnValue.Length, 200));
                columnValueText = Regex.Replace(columnValueText, @"\s+", " ").TrimEnd();
                var jobExt = new BackupJobExtension
                {
                    JobKey = job.Key,
                    ColumnName = columnName,
                    ColumnValue = columnValueText
                };
                job.BackupJobExtension.Add(jobExt);
            }
        }

        /// <summary>
        /// Only Full, Incremental and Differential carry real codes (0, 1 and 2); every other level
        /// uses -1. Several levels share a canonical name, such as Copy and BackupCopy mapping to
        /// "Copy".
        /// </summary>
        public static readonly List<Level> BackupLevels = new List<Level> {

                            new Level{ LevelCode=0, LevelName="Full", CanonicalName="Full" },
                            new Level{ LevelCode=1, LevelName="Incremental", CanonicalName="Incremental" },
                            new Level{ LevelCode=2, LevelName="Differential", CanonicalName="Differential" },
                            new Level{ LevelCode=-1, LevelName="Unknown", CanonicalName="Unknown" },
                            new Level{ LevelCode=-1, LevelName="Restore", CanonicalName="Restore" },
                            new Level{ LevelCode=-1, LevelName="Replication", CanonicalName="Replication Write" },
                            new Level{ LevelCode=-1, LevelName="Copy", CanonicalName="Copy" },
                            new Level{ LevelCode=-1, LevelName="SyntheticFull", CanonicalName="Synthetic Full" },
                            new Level{ LevelCode=-1, LevelName="BackupCopy", CanonicalName="Copy" },
                            new Level{ LevelCode=-1, LevelName="ArchiveBackup", CanonicalName="Archival" },
                            new Level{ LevelCode=-1, LevelName="TransactionLog", CanonicalName="Transaction Log" },
                            new Level{ LevelCode=-1, LevelName="FullDatabase", CanonicalName="Full" },
                            new Level{ LevelCode=-1, LevelName="JobEnable", CanonicalName="Maintenance" },
                            new Level{ LevelCode=-1, LevelName="JobDisable", CanonicalName="Maintenance" },
                            new Level{ LevelCode=-1, LevelName="ArchiveFreezing", CanonicalName="Archival" },
                            new Level{ LevelCode=-1, LevelName="Health Check", CanonicalName="Verify" },
                            new Level{ LevelCode=-1, LevelName="BackupConfigurationJob", CanonicalName="Maintenance" },
                        };

        /// <summary>
        /// The values are positional indexes into BackupLevels, so reordering that list would
        /// silently point keys at the wrong levels. Each key equals the LevelName at its index, and
        /// lookups are case-sensitive.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level> {
                            { "Unknown", BackupLevels[3]},
                            { "Full", BackupLevels[0]},
                            { "Differential", BackupLevels[2]},
                            { "Incremental", BackupLevels[1]},
                            { "Restore", BackupLevels[4]},
                            { "Replication", BackupLevels[5]},
                            { "Copy", BackupLevels[6]},
                            { "SyntheticFull", BackupLevels[7]},
                            { "BackupCopy", BackupLevels[8]},
                            { "ArchiveBackup", BackupLevels[9]},
                            { "TransactionLog", BackupLevels[10]},
                            { "FullDatabase", BackupLevels[11]},
                            { "JobEnable", BackupLevels[12]},
                            { "JobDisable", BackupLevels[13]},
                            { "ArchiveFreezing", BackupLevels[14]},
                            { "Health Check", BackupLevels[15]},
                            { "BackupConfigurationJob", BackupLevels[16]}
                        };

        /// <summary>
        /// Wraps a message and the current heap size in a banner of blank and starred lines.
        /// </summary>
        private void ReportMemoryUsage(string message)
        {
            Logger.LogInfo("");
            Logger.LogInfo("*****");
            Logger.LogInfo(message);
            ReportMemoryUsage();
            Logger.LogInfo("*****");
            Logger.LogInfo("");
        }

        private void ReportMemoryUsage()
        {
            // GetTotalMemory(false) reads the heap size without forcing a collection.
            Logger.LogInfo("Memory used :       {0:N0}", GC.GetTotalMemory(false));
        }

        /// <summary>
        /// GetTotalMemory(true) forces a collection before it measures, so the "before" figure is
        /// already taken after one collection. The Collect, WaitForPendingFinalizers, Collect
        /// sequence then also reclaims objects released by finalizers. The whole sequence blocks
        /// the calling thread.
        /// </summary>
        private void MemoryCleanUp(string message)
        {
            Logger.LogInfo("");
            Logger.LogInfo("*****");
            Logger.LogInfo(message);

            Logger.LogInfo("Memory used before memory clean up:   {0:N0}", GC.GetTotalMemory(true));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Logger.LogInfo("Memory used after memory clean up:   {0:N0}", GC.GetTotalMemory(true));

            Logger.LogInfo("*****");
            Logger.LogInfo("");
        }
    }
}
