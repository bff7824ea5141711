/*
 * Mines one session into backup job records and writes them into the shared allSessionsBackupJobs
 * dictionary by job Key, where a later write replaces an earlier one. After the session is added
 * to the cache, processing goes on outside Capture mode only if the cache check accepts it. It
 * then parses the session's messages and, unless it is a restore, its job list plus any restart
 * session's jobs. From these it builds session-level and per-job records and gives them events. A
 * session that is not "In Progress" and reaches the end is marked Uncommitted in the cache; early
 * returns skip that mark.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using static DataProtector.Api.RestApi;
using DataProtector.BackupCollection;
using DataProtector.ServerCommandPlugin.Factories;
using DataProtector.ServerCommandPlugin.Models;
using DataProtector.ServerCommandPlugin.Services;
using DataProtector.ServerCommandPlugin.Streams;
using DataProtector.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using KnownErrorMessages = Selrifen.ManagedAPI.ServerCommandLauncher.KnownErrorMessages;

namespace DataProtector.ServerCommandPlugin.Strategies
{
    internal class DataMiningSessionStrategy
    {
        private SessionCacheService _sessionCacheService;
        private readonly Capture _captureMode;
        private readonly Tuple<DateTime, DateTime> _dateRange;
        private readonly CommandStream _commandStream;
        private readonly DataProtectorService _dataProtectorService;
        private ServerCommandResultParser _parser;
        private JobParameters _jobParameters;

        /// <summary>
        /// Raised once for each Execute call that passes the cache check; DataMiningStrategy builds
        /// one instance per attempt, so there it reads 0 or 1.
        /// </summary>
        public int ProcessedSessionsCount { get; private set; }

        public DataMiningSessionStrategy(
            JobParameters jobParameters, 
            CommandStream commandStream, 
            DataProtectorService dataProtectorService,
            SessionCacheService sessionCacheService
        )
        {
            this._captureMode = jobParameters.CaptureMode;
            this._dateRange = new Tuple<DateTime, DateTime>(jobParameters.FromDateUtc, jobParameters.ToDateUtc);
            this.ProcessedSessionsCount = 0;
            this._commandStream = commandStream;
            // One parser serves both the message text and the job list, reading dates with the
            // server's time zone and date format.
            this._parser = new ServerCommandResultParser(BackupUpdateType.BackupLog, jobParameters.ServerTimeZone, jobParameters.DateFormat);
            this._dataProtectorService = dataProtectorService;
            this._sessionCacheService = sessionCacheService;
            this._jobParameters = jobParameters;
        }

        public void Execute(
            SessionData session,
            ConcurrentBag<BackupRestartSession> sessionsWithRestart,
            ConcurrentBag<string> dataListTypes,
            ConcurrentDictionary<string, BackupJob> allSessionsBackupJobs,
            ConcurrentDictionary<string, MediaDeviceData> mediaDevicesDict,
            StatisticsStopwatch statisticsStopwatch
        )
        {
            if (!BackupJobHelper.NeedProcessSession(session))
            {
                return;
            }
            var addSessionToCacheStopwatch = statisticsStopwatch.Start("AddSessionToCacheOps");
            // The session enters the cache before the state check below, so sessions skipped by
            // that check are added too.
            _sessionCacheService.AddSessionToCache(session, _dateRange);
            addSessionToCacheStopwatch.Stop();
            // In Capture mode every session that passed NeedProcessSession is mined; in other
            // modes the cache must accept it.
            if (_captureMode != Capture.Capture && !_sessionCacheService.CheckSessionStateInCache(session, _jobParameters))
            {
                return;
            }
            ProcessedSessionsCount++;

            Logger.LogInfo("Getting session messages for session {0}", session.Name);
            var getSessionMessagesStopwatch = statisticsStopwatch.Start("GetSessionMessagesOps");
            var sessionMessages = _commandStream.GetSessionMessages(session);
            getSessionMessagesStopwatch.Stop();

            // Only Capture mode stops on empty messages; in other modes an empty string goes on to
            // parsing.
            if (string.IsNullOrEmpty(sessionMessages) && _captureMode == Capture.Capture)
            {
                return;
            }

            // The server reports some failures as message text. A known error prefix, matched in
            // any case, is logged and the session is left without its Uncommitted mark.
            if (sessionMessages.StartsWith(KnownErrorMessages.CannotAccessTheFile, StringComparison.InvariantCultureIgnoreCase) ||
                sessionMessages.StartsWith(KnownErrorMessages.FileNameNotFound, StringComparison.InvariantCultureIgnoreCase) ||
                sessionMessages.StartsWith(KnownErrorMessages.WinrsOperationTimeout, StringComparison.InvariantCultureIgnoreCase) ||
                sessionMessages.StartsWith(KnownErrorMessages.InterprocessCommunicationProblem, StringComparison.InvariantCultureIgnoreCase) ||
                sessionMessages.StartsWith(KnownErrorMessages.NoSessionMessagesFound, StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogDomError(
                    "Data Protector Server returned error message: '" + sessionMessages + "' for session " + session.Name);
                return;
            }
            var parseSessionMessagesStopwatch = statisticsStopwatch.Start("ParseSessionMessagesOps");
            var messages = _parser.ParseJobMessages(sessionMessages, session.StartTimeUnix);
            parseSessionMessagesStopwatch.Stop();

            string messageClient = string.Empty;
            string messageTarget = string.Empty;
            string messageBytes = string.Empty;
            
            // These values are used only in the no-jobs branch further down. Restore sessions
            // reach that branch unless they are In Progress, because their job list stays empty.
            if (session.Type == "Restore")
            {
                var getRestoreJobParamsStopwatch = statisticsStopwatch.Start("GetRestoreJobParamsOps");
                _dataProtectorService.GetRestoreJobParamsFromSessionMessages(sessionMessages, ref messageClient, ref messageTarget, ref messageBytes);
                getRestoreJobParamsStopwatch.Stop();
            }

            List<BackupJobData> sessionBackupJobData = new List<BackupJobData>();

            if (session.Type == "Restore")
            {
                sessionBackupJobData = new List<BackupJobData>();
            }
            else
            {
                Logger.LogInfo("Getting backup jobs for session {0}", session.Name);
                var getSessionJobsStopwatch = statisticsStopwatch.Start("GetSessionJobsOps");
                var sessionJobs = _commandStream.GetSessionJobs(session);

                // A missing session returns here, before the cache mark at the end.
                if (sessionJobs.StartsWith(KnownErrorMessages.SessionDoesNotExist, StringComparison.InvariantCultureIgnoreCase))
                {
                    Logger.LogDomError(
                        "Data Protector Server returned error message: '" + KnownErrorMessages.SessionDoesNotExist + "' for session " + session.Name);
                    return;
                }
                getSessionJobsStopwatch.Stop();
                var parseSessionJobsStopwatch = statisticsStopwatch.Start("ParseSessionJobsOps");

                // A null parse result becomes an empty list so the Count checks below hold.
                sessionBackupJobData = _parser.ParseJobData(sessionJobs, session) ?? new List<BackupJobData>();

                // Verify if the session has restart order
                // Replace session data by original session data
                var sessionWithRestart = sessionsWithRestart
                            .FirstOrDefault(x => x.SessionSpecification.Equals(session.Specification, StringComparison.InvariantCultureIgnoreCase) &&
                                                 x.OriginalSessionName.Equals(session.Name, StringComparison.InvariantCultureIgnoreCase));
                // The match is a pair whose original name is this session's name, so this session
                // is the original. Its restart session's jobs are fetched and appended to its own;
                // no match leaves the list unchanged.
                if (sessionWithRestart?.RestartSession != null)
                {
                    var sessionJobsFromRestartSession = _commandStream.GetSessionJobs(sessionWithRestart.RestartSession);
                    var backupJobDataFromRestartSession = _parser.ParseJobData(sessionJobsFromRestartSession, sessionWithRestart.RestartSession);

                    if (backupJobDataFromRestartSession != null && backupJobDataFromRestartSession.Count > 0)
                    {
                        backupJobDataFromRestartSession
                            .ForEach(x =>
                            {
                                // Restart jobs are grouped under the original session's name.
                                x.GroupSession = session.Name;
                                // If the original session parsed no jobs, the restart jobs keep
                                // their own time span.
                                if (sessionBackupJobData.Count > 0)
                                {
                                    // Restart jobs take the span of the original jobs: originals
                                    // running 10:00–10:30 and 10:05–10:40 give every restart job
                                    // start 10:00 and end 10:40, with the latest protection time.
                                    x.StartTimeUtc = sessionBackupJobData.Min(y => y.StartTimeUtc);
                                    x.StartTimeUnix = sessionBackupJobData.Min(y => y.StartTimeUnix);
                                    x.EndTimeUtc = sessionBackupJobData.Max(y => y.EndTimeUtc);
                                    x.EndTimeUnix = sessionBackupJobData.Max(y => y.EndTimeUnix);
                                    x.ProtectionTimeUtc = sessionBackupJobData.Max(y => y.ProtectionTimeUtc);
                                }
                                x.ByteCount = 0; // 0 bCount so it doesn't remove all the byte counts
                                // Each appended restart job carries one error.
                                x.ErrorCount = 1;
                            });
                        sessionBackupJobData.AddRange(backupJobDataFromRestartSession);
                    }
                }

                parseSessionJobsStopwatch.Stop();
            }

            if (sessionBackupJobData.Count > 0)
            {
                var createSessionJobsStopwatch = statisticsStopwatch.Start("CreateSessionJobsOps");
                // Session-level records come from the session, its job data and its messages. The
                // loop below assigns message events to each of them, using the session's distinct
                // client names.
                var sessionJobs = BackupJobHelper.CreateSessionJobs(session, dataListTypes, sessionBackupJobData, sessionMessages);
                createSessionJobsStopwatch.Stop();

                var assignEventsStopwatch = statisticsStopwatch.Start("AssignMessagesToJobsOps");
                var clientNamesList = BackupJobHelper.GetDistinctClientNames(session, sessionBackupJobData, sessionMessages);

                foreach (var selrifenSessionJob in sessionJobs)
                {
                    BackupJobHelper.AssignEventsToBackupJob(
                        selrifenSessionJob,
                        messages,
                        _jobParameters.IgnoreNormalSeverityMessages,
                        clientNamesList);
                }
                assignEventsStopwatch.Stop();

                var getBackupJobsStopwatch = statisticsStopwatch.Start("GetBackupJobsOps");
                // Per-job records are built separately from the same job data, with the media
                // device map and the data list types.
                var backupJobs = BackupJobHelper.GetBackupJobs(sessionBackupJobData, session, mediaDevicesDict, dataListTypes);
                getBackupJobsStopwatch.Stop();

                // The stopwatch from the session-record pass also times this second event pass.
                assignEventsStopwatch.Start();
                BackupJobHelper.AssignEventsToJobs(backupJobs, messages, _jobParameters.IgnoreNormalSeverityMessages);
                assignEventsStopwatch.Stop();

                // In a failed session, records whose ErrorSet is zero get a default event so the
                // failure shows on them. Session records get code "[BR:256]" and job records get
                // "[BR:1]"; First throws if a code is not in the list.
                if (session.Status == "Failed")
                {
                    var parseSessionFailedStopwatch = statisticsStopwatch.Start("ParseSessionFailedOps");

                    foreach (var sessionJob in sessionJobs)
                    {
                        if (sessionJob.ErrorSet == 0)
                        {
                            var eventMessage = EventMessageHelper.SelrifenEventMessages.First(em => em.ErrorCode == "[BR:256]");
                            var sessionEvent = EventMessageHelper.CreateBackupEventFromEventMessage(eventMessage, sessionJob.StartDate);
                            sessionJob.BackupEvent.Add(sessionEvent);
                        }
                    }

                    // This loop runs once for the session, so each backup job whose ErrorSet is
                    // zero gets exactly one such event.
                    foreach (var job in backupJobs)
                    {
                        if (job.ErrorSet == 0)
                        {
                            var eventMessage = EventMessageHelper.SelrifenEventMessages.First(em => em.ErrorCode == "[BR:1]");
                            var obEvent = EventMessageHelper.CreateBackupEventFromEventMessage(eventMessage, job.StartDate);
                            job.BackupEvent.Add(obEvent);
                        }
                    }
                    parseSessionFailedStopwatch.Stop();
                }

                // Every status except "Completed" lands here, including "Failed" and "In
                // Progress".
                if (session.Status != "Completed")
                {
                    var parseUncompletedSessionStopwatch = statisticsStopwatch.Start("ParseUncompletedSessionOps");

                    foreach (var sessionJob in sessionJobs)
                    {
                        // Session records and job records are related by equal client name.
                        var relatedBackupJobs = backupJobs.Where(bj => bj.ClientName == sessionJob.ClientName).ToList();

                        // With more than one job for the client, the session record is stored as
                        // well. With one job, only that job is stored, after its events are
                        // rebuilt below.
                        if (relatedBackupJobs.Count > 1)
                        {
                            allSessionsBackupJobs.AddOrUpdate(sessionJob.Key, sessionJob, (key, oldValue) => sessionJob);
                        }
                        else
                        {
                            // In case a no datasource found, the backup job status will be "Active"
                            // and aggregated session status will be "Unfinished".
                            // In this scenario, the completed status of the session is the one
                            // used, so we need to remove the active status error event.
                            var backupJob = relatedBackupJobs[0];
                            if (backupJob.BackupEvent != null)
                            {
                                foreach (var bEvent in backupJob.BackupEvent.ToList())
                                {
                                    // Only "[BR:1]" events survive, so the marker added for a
                                    // failed session stays; iterating a ToList copy lets Remove
                                    // run inside the loop.
                                    if (!"[BR:1]".Equals(bEvent.ProprietaryErrorCode))
                                    {
                                        backupJob.BackupEvent.Remove(bEvent);
                                    }
                                }
                                // Error counters are zeroed before events are assigned again.
                                backupJob.ErrorCount = 0;
                                backupJob.ErrorSet = 0;
                            }

                            // The reassignment uses the client names of all session records rather
                            // than the list built earlier.
                            clientNamesList = sessionJobs.Select(x => x.ClientName).Distinct().ToList();
                            BackupJobHelper.AssignEventsToBackupJob(backupJob, messages, _jobParameters.IgnoreNormalSeverityMessages, clientNamesList);
                        }

                        relatedBackupJobs.ForEach(relatedJob =>
                        {
                            allSessionsBackupJobs.AddOrUpdate(relatedJob.Key, relatedJob, (key, oldValue) => relatedJob);
                        });
                    }

                    parseUncompletedSessionStopwatch.Stop();
                }
                else
                {
                    // Process sessions that are complete and have jobs for both sides
                    var noArtificialSessionStopwatch = statisticsStopwatch.Start("NoArtificialSessionOps");
                    // For a completed session only the per-job records are stored; the
                    // session-level records are dropped.
                    backupJobs.ForEach(sessionJob =>
                    {
                        allSessionsBackupJobs.AddOrUpdate(sessionJob.Key, sessionJob, (key, oldValue) => sessionJob);
                    });
                    noArtificialSessionStopwatch.Stop();
                }
            }
            else if (session.Status != "In Progress")
            {
                // Process sessions that have no jobs
                var parseSessionsWithNoJobsStopwatch = statisticsStopwatch.Start("ParseSessionsWithNoJobsOps");
                // With no job data, only the first record returned is used.
                List<BackupJob> sessionJob = BackupJobHelper.CreateSessionJobs(session, dataListTypes, sessionBackupJobData, sessionMessages);
                BackupJobHelper.AssignEventsToBackupJob(sessionJob.First(), messages, _jobParameters.IgnoreNormalSeverityMessages);

                if (session.Type == "Restore")
                {
                    sessionJob.First().ClientName = messageClient;
                    sessionJob.First().TargetName = messageTarget;
                    // Text that does not parse leaves 0. The value is read as megabytes, so 25
                    // becomes 25 × 1024 × 1024 = 26,214,400 bytes.
                    long.TryParse(messageBytes, out long messageBytesValue);
                    sessionJob.First().ByteCount = messageBytesValue * 1024L * 1024L;
                }

                // For replication, the client is the text before the first colon after "STARTING
                // replication of", skipping one optional leading word.
                if (session.Type == "Replication" && RegExUtility.GetNamedGroup(sessionMessages, @"STARTING replication of (\w+ )?(?<client>[^:]+):(.+) from session (.+).", out IDictionary<string, string> values, out uint count))
                {
                    sessionJob.First().ClientName = values["client"];
                }

                allSessionsBackupJobs.AddOrUpdate(sessionJob.First().Key, sessionJob.First(), (key, oldValue) => sessionJob.First());
                parseSessionsWithNoJobsStopwatch.Stop();
            }

            // In Progress sessions stay unmarked, as do sessions that left by an early return.
            if (session.Status != "In Progress")
            {
                var sessionsCacheOpsStopwatch = statisticsStopwatch.Start("AddOrUpdateSessionCacheItemOps");
                _sessionCacheService.AddOrUpdateSessionCacheItem(session.Name, SessionState.Uncommitted);
                sessionsCacheOpsStopwatch.Stop();
            }
        }

    }
}
