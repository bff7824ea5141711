/*
 * Turns Veeam backup sessions and their tasks, gathered through PowerShell, into BackupJob records
 * keyed by GUID and InProgressBackupJob records keyed by string, both in dictionaries the caller
 * owns. For a finished session, ProcessCompletedSession chooses between per-task jobs and a
 * session-level job. Each job goes through the same steps: name resolution, the collector's ignore
 * filter, level, error and byte resolution, retention date, restore-point byte fallback, log
 * events and extensions. It is then stored only if its key is new, and its client is registered
 * with the collector. ProcessInProgressSession runs a lighter version of this for running
 * sessions. The only state shared between calls is the collector and three settings fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal sealed class PowerShellBackupJobMapper
    {
        /// <summary>
        /// Values compared with the output of MapTaskStatus. StatusFailed gives ErrorCount 1 and
        /// error set 0x1000. StatusWarning gives ErrorCount 0 and error set 0x10000. Any other
        /// status gives 0 for both.
        /// </summary>
        private const string StatusFailed = "2";
        private const string StatusWarning = "3";

        /// <summary>
        /// Supplies level determination, the client ignore filter, this-server name normalization
        /// and client registration. Every job built here goes through it.
        /// </summary>
        private readonly VeeamPowerShellCollector _collector;
        /// <summary>
        /// Decides whether a session with no tasks still yields a session-level job. That happens
        /// only when the setting equals AllSessions, for both completed and in-progress sessions.
        /// </summary>
        private readonly GalveDex.JobSessionTypes _jobSessionTypes;
        /// <summary>
        /// Used only when a NAS task's path is split into client and target.
        /// </summary>
        private readonly GalveDex.RetainFullNasUNCPaths _retainFullNasUNCPaths;
        /// <summary>
        /// Passed to the error resolver, both for session errors and for the log events attached to
        /// each job.
        /// </summary>
        private readonly GalveDex.WarningMessagesHandling _warningHandling;

        internal PowerShellBackupJobMapper(
            VeeamPowerShellCollector collector,
            GalveDex.JobSessionTypes jobSessionTypes,
            GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths,
            GalveDex.WarningMessagesHandling warningHandling)
        {
            _collector = collector;
            _jobSessionTypes = jobSessionTypes;
            _retainFullNasUNCPaths = retainFullNasUNCPaths;
            _warningHandling = warningHandling;
        }

        /// <summary>
        /// Entry point for a finished session. The caller supplies the tasks, logs and job
        /// settings, and the results land in jobs, where the first job stored for a GUID is kept.
        /// Each task is wrapped so a failing task is logged and skipped without losing the others.
        /// Session-level creation is not wrapped, so its exceptions reach the caller.
        /// </summary>
        internal void ProcessCompletedSession(
            SessionRecord session, List<TaskRecord> tasks, List<LogRecord> sessionLogs,
            string scheduleName, bool scheduleEnabled, bool isEncrypted, string jobId,
            int retainDays, string jobAlgo, JobClassification jobClass, RepoInfo repoInfo,
            string repoTypeDesc, string serverName,
            Dictionary<string, List<RpBytesRecord>> rpBytesByJobId,
            Dictionary<Guid, BackupJob> jobs)
        {
            var sessionStart = session.CreationTime;
            // An EndTime of DateTime.MinValue counts as unset and is replaced by the current UTC
            // time, so the duration runs up to now.
            var sessionEnd = session.EndTime == DateTime.MinValue ? DateTime.UtcNow : session.EndTime;
            // Clamped at zero, so an end before the start gives 0 instead of a negative value.
            // Example: start 10:00:00, end 10:05:00 gives 300000.
            var groupDuration = (long)Math.Max(0, (sessionEnd - sessionStart).TotalMilliseconds);
            Guid sessionGuid;
            // An unparseable session Id gets a new random GUID on each call, so its key cannot
            // match an earlier call's job in AddJobIfMissing.
            if (!Guid.TryParse(session.Id, out sessionGuid))
                sessionGuid = Guid.NewGuid();

            var jobTypeStr = session.JobType.ToString();
            // A null task list is treated like an empty one. The count is passed on as taskCount
            // == 1, so the byte resolver knows when a task is the session's only one.
            var hasTasks = tasks != null && tasks.Count > 0;
            var taskCount = tasks != null ? tasks.Count : 0;

            // Job type 12003 is the only case that always gets a session-level job, whatever the
            // setting and whether or not tasks exist, plus one job per task. The return skips the
            // general path below.
            if (session.JobType == 12003)
            {
                CreateSessionLevelJob(session, sessionGuid, sessionStart, sessionEnd, groupDuration,
                    repoInfo, repoTypeDesc, jobTypeStr, scheduleName, scheduleEnabled,
                    isEncrypted, jobId, retainDays, jobAlgo, jobClass, sessionLogs, serverName,
                    rpBytesByJobId, jobs);

                if (hasTasks)
                {
                    foreach (var task in tasks)
                    {
                        try
                        {
                            CreateTaskJob(task, session, sessionStart, sessionEnd, groupDuration,
                                repoInfo, repoTypeDesc, jobTypeStr, scheduleName, scheduleEnabled,
                                isEncrypted, jobId, retainDays, jobAlgo, jobClass, sessionLogs, serverName,
                                rpBytesByJobId, jobs, taskCount == 1);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogDomWarn("Veeam PS: Error processing task '{0}' - {1}", task.Name, ex.Message);
                        }
                    }
                }
                return;
            }

            // For every other job type, tasks produce only per-task jobs. Without tasks, a
            // session-level job is made only under AllSessions; otherwise the session records
            // nothing.
            if (hasTasks)
            {
                foreach (var task in tasks)
                {
                    try
                    {
                        CreateTaskJob(task, session, sessionStart, sessionEnd, groupDuration,
                            repoInfo, repoTypeDesc, jobTypeStr, scheduleName, scheduleEnabled,
                            isEncrypted, jobId, retainDays, jobAlgo, jobClass, sessionLogs, serverName,
                            rpBytesByJobId, jobs, taskCount == 1);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn("Veeam PS: Error processing task '{0}' - {1}", task.Name, ex.Message);
                    }
                }
            }
            else if ((int)_jobSessionTypes == (int)GalveDex.JobSessionTypes.AllSessions)
            {
                CreateSessionLevelJob(session, sessionGuid, sessionStart, sessionEnd, groupDuration,
                    repoInfo, repoTypeDesc, jobTypeStr, scheduleName, scheduleEnabled,
                    isEncrypted, jobId, retainDays, jobAlgo, jobClass, sessionLogs, serverName,
                    rpBytesByJobId, jobs);
            }
        }

        /// <summary>
        /// Builds one job for the whole session, keyed by the session GUID. Names are resolved and
        /// filtered first, so an ignored client returns before any errors or bytes are computed.
        /// After the build, the order matters: retention, then restore-point fallback, then the NAS
        /// protected-bytes suppression, then log events and extensions. Because suppression comes
        /// after the fallback, a zeroed BytesProtected cannot be refilled.
        /// </summary>
        private void CreateSessionLevelJob(
            SessionRecord session, Guid sessionGuid,
            DateTime sessionStart, DateTime sessionEnd, long groupDuration,
            RepoInfo repoInfo, string repoTypeDesc, string jobTypeStr,
            string scheduleName, bool scheduleEnabled, bool isEncrypted, string jobId,
            int retainDays, string jobAlgo, JobClassification jobClass, List<LogRecord> sessionLogs, string serverName,
            Dictionary<string, List<RpBytesRecord>> rpBytesByJobId,
            Dictionary<Guid, BackupJob> jobs)
        {
            // The session counts as full only when Algorithm equals 1.
            var level = _collector.DetermineLevel(jobTypeStr, session.Algorithm.ToString(), session.Algorithm == 1);
            var mappedResult = PowerShellJobFieldMapper.MapSessionResult(session.Result);
            var resolvedName = ResolveCompletedSessionName(session, serverName);
            // The ignore check uses the name after this-server normalization, along with the flag
            // that step reports.
            if (_collector.ShouldIgnoreClient(resolvedName.ClientName, resolvedName.IsThisServer)) return;
            var clientName = resolvedName.ClientName;
            var resolvedJobError = PowerShellJobErrorResolver.ResolveSessionError(mappedResult, sessionLogs, clientName, _warningHandling);
            // At level "BackupCopy", client "SRV01" becomes "SRV01_copy" and target "SRV01_Copy".
            // Log events, errors and the restore-point lookup still use the unsuffixed clientName.
            var clientNameForGroup = BuildBackupCopyClientName(level, clientName);
            var targetName = BuildBackupCopyTargetName(level, clientName);
            // One value fills both CanonicalType and ProprietaryType.
            var effectiveMediaType = PowerShellWorkloadClassifier.GetEffectiveMediaType(repoTypeDesc, session.JobType, jobClass);
            var resolvedBytes = PowerShellByteResolver.ResolveSessionBytes(session, jobClass, jobAlgo, effectiveMediaType);
            var normalizedScheduleName = VeeamBackupData.NormalizeScheduleNameForReport(scheduleName);

            // Description keeps the raw session Id even when a random GUID replaced it as the key.
            var job = PowerShellSessionJobBuilder.Build(new PowerShellSessionJobBuilder.SessionJobBuildData
            {
                ClientName = clientNameForGroup,
                TargetName = targetName,
                SessionStart = sessionStart,
                GroupDuration = groupDuration,
                GroupName = session.Name,
                Key = sessionGuid.ToString(),
                ScheduleName = normalizedScheduleName,
                ScheduleEnabled = scheduleEnabled,
                LevelName = level,
                CanonicalLevel = _collector.DetermineCanonicalLevel(level),
                CanonicalType = effectiveMediaType,
                ProprietaryType = effectiveMediaType,
                FileCount = session.TotalObjects.GetValueOrDefault(),
                ByteCount = resolvedBytes.ByteCount,
                BytesBackedUp = resolvedBytes.BytesBackedUp,
                BytesProtected = resolvedBytes.BytesProtected,
                ErrorCount = resolvedJobError.ErrorCount,
                ErrorSet = resolvedJobError.ErrorSet,
                Description = session.Id
            });

            ApplyRetentionExpirationDate(job, sessionStart, retainDays);
            // May overwrite the byte fields set by the builder. It needs the built job because the
            // lookup and mode rules inspect it.
            ApplySessionRpFallback(job, session, clientName, jobId, jobClass, sessionStart, sessionEnd, rpBytesByJobId);
            if (PowerShellByteRules.ShouldSuppressFailedNasBackupCopyProtectedBytes(session, jobClass, job))
                job.BytesProtected = 0L;
            PowerShellJobErrorResolver.AddSessionLogEvents(job, sessionEnd, sessionLogs, clientName, _warningHandling);
            PopulateCommonJobExtensions(job, session.Result, isEncrypted, repoInfo, jobTypeStr, session.DedupRatio);
            // If the key already exists, this job is dropped and the earlier one stays.
            AddJobIfMissing(jobs, sessionGuid, job);
            // The client is registered under the suffixed group name, with no VM UUID.
            EnsureSessionClient(session, jobClass, clientNameForGroup);
        }

        /// <summary>
        /// Builds one job per task, keyed by the task GUID. The level counts as full if either the
        /// task is in full mode or the session is an active full. ErrorCount and ErrorSet come from
        /// the task status alone, while the session log events are still attached. isSingleTask
        /// only affects byte resolution.
        /// </summary>
        private void CreateTaskJob(
            TaskRecord task,
            SessionRecord session, DateTime sessionStart, DateTime sessionEnd,
            long groupDuration, RepoInfo repoInfo, string repoTypeDesc, string jobTypeStr,
            string scheduleName, bool scheduleEnabled, bool isEncrypted, string jobId,
            int retainDays, string jobAlgo, JobClassification jobClass, List<LogRecord> sessionLogs, string serverName,
            Dictionary<string, List<RpBytesRecord>> rpBytesByJobId,
            Dictionary<Guid, BackupJob> jobs,
            bool isSingleTask = false)
        {
            var resolvedName = ResolveCompletedTaskNames(task, session, serverName, jobTypeStr);
            if (_collector.ShouldIgnoreClient(resolvedName.ClientName, resolvedName.IsThisServer)) return;

            var clientName = resolvedName.ClientName;
            var targetName = resolvedName.TargetName;
            var isNasJob = resolvedName.IsNasJob;
            string effectiveClientType;
            string effectiveTargetType;
            PowerShellWorkloadClassifier.GetClientTypesForTaskWorkload(session.JobType, jobClass, session.Name, out effectiveClientType, out effectiveTargetType);

            // A missing start or stop time falls back to the session's bounds. For example, a task
            // with no StopTime inherits the session end, which may itself be the current time.
            var taskStart = task.StartTime != DateTime.MinValue ? task.StartTime : sessionStart;
            var taskEnd = task.StopTime != DateTime.MinValue ? task.StopTime : sessionEnd;
            var taskDuration = (long)Math.Max(0, (taskEnd - taskStart).TotalMilliseconds);

            var mediaType = PowerShellWorkloadClassifier.GetEffectiveMediaType(repoTypeDesc, session.JobType, jobClass);
            var level = _collector.DetermineLevel(jobTypeStr, session.Algorithm.ToString(), task.IsFullMode || session.IsActiveFull);
            var mappedResult = PowerShellJobFieldMapper.MapTaskStatus(task.Status);
            var failed = mappedResult == StatusFailed ? 1 : 0;
            // Example: a mapped status of "3" gives failed 0 and errSet 0x10000. A mapped status
            // of "2" gives failed 1 and errSet 0x1000.
            var errSet = mappedResult == StatusFailed ? 0x1000L : mappedResult == StatusWarning ? 0x10000L : 0L;

            Guid taskGuid;
            if (!Guid.TryParse(task.Id, out taskGuid)) taskGuid = Guid.NewGuid();

            var clientNameForGroup = BuildBackupCopyClientName(level, clientName);
            // An empty target falls back to the client name before the backup-copy suffix is
            // added.
            var normalizedTargetName = !string.IsNullOrEmpty(targetName) ? targetName : clientName;
            normalizedTargetName = BuildBackupCopyTargetName(level, normalizedTargetName);
            // For "File Copy" jobs, the leaf of the first non-empty path among ObjectName and Name
            // is added after " - ". This keeps several copied items from one client apart. A null
            // classification fails the check.
            if (string.Equals(jobClass?.TypeToString, "File Copy", StringComparison.OrdinalIgnoreCase))
            {
                var copiedItemLeaf = PowerShellNameNormalizer.ExtractPathLeaf(
                    PowerShellNameNormalizer.FirstNonEmptyPathString(task.ObjectName, task.Name));
                if (!string.IsNullOrEmpty(copiedItemLeaf))
                    normalizedTargetName += " - " + copiedItemLeaf;
            }
            // The same value is used as both group name and policy name.
            var policyGroupName = PowerShellJobFieldMapper.BuildTaskPolicyGroupName(session.Name, clientName, session.JobType);
            var resolvedBytes = PowerShellByteResolver.ResolveTaskBytes(task, session, jobClass, jobAlgo, mediaType, isSingleTask);
            var scheduleNameForRun = VeeamBackupData.NormalizeScheduleNameForReport(scheduleName);

            // FileCount is fixed at 1 per task, unlike session jobs, which use TotalObjects.
            var job = PowerShellTaskJobBuilder.Build(new PowerShellTaskJobBuilder.TaskJobBuildData
            {
                ClientName = clientNameForGroup,
                TargetName = normalizedTargetName,
                GroupName = policyGroupName,
                PolicyName = policyGroupName,
                ScheduleName = scheduleNameForRun, ScheduleEnabled = scheduleEnabled,
                TaskStart = taskStart, TaskDuration = taskDuration, SessionStart = sessionStart, GroupDuration = groupDuration,
                Key = taskGuid.ToString(), LevelName = level, CanonicalLevel = _collector.DetermineCanonicalLevel(level),
                CanonicalType = mediaType, ProprietaryType = mediaType,
                FileCount = 1, ByteCount = resolvedBytes.ByteCount, BytesBackedUp = resolvedBytes.BytesBackedUp, BytesProtected = resolvedBytes.BytesProtected,
                ErrorCount = failed, ErrorSet = errSet, Description = task.Id
            });
            // Retention is counted from the task's own start, not the session start.
            ApplyRetentionExpirationDate(job, taskStart, retainDays);

            RpBytesRecord matchedRp = null;
            // The matched record is returned so the full-promotion rule below can inspect it. It
            // is null when no lookup was tried or nothing matched.
            matchedRp = ApplyTaskRpFallback(job, session, task, clientName, jobId, jobClass, taskStart, taskEnd, rpBytesByJobId);

            // Promotion overwrites LevelName, LevelCode and CanonicalLevel after the build. If
            // "Full" is missing from the level map, LevelCode stays as it was.
            if (PowerShellByteRules.ShouldPromoteEndpointAgentTaskToFullFromRp(session, task, jobClass, matchedRp))
            {
                job.LevelName = "Full";
                job.LevelCode = BackupDataCollector.BackupLevelNameMap.TryGetValue("Full", out var fullLevel)
                    ? fullLevel.LevelCode
                    : job.LevelCode;
                job.CanonicalLevel = _collector.DetermineCanonicalLevel("Full");
            }
            // Session log events are stamped with the task end, not the session end.
            PowerShellJobErrorResolver.AddSessionLogEvents(job, taskEnd, sessionLogs, clientName, _warningHandling);
            // Both errSet constants fit in an int, so the cast keeps their value.
            PowerShellJobFieldMapper.AddReasonEvent(job, taskEnd, task.Reason, failed, (int)errSet);
            // The native status extension shows the task's raw status, whereas session jobs show
            // the session result.
            PopulateCommonJobExtensions(job, task.Status, isEncrypted, repoInfo, jobTypeStr, session.DedupRatio);
            AddJobIfMissing(jobs, taskGuid, job);
            // Task jobs register the client with the task's VM UUID. Session jobs pass null.
            _collector.EnsureClient(clientNameForGroup, effectiveClientType, effectiveTargetType, task.VmUuid);
        }

        /// <summary>
        /// Tries restore points for this client within the session window first. If none match, it
        /// retries with a null client, so any restore point of the job in that window can supply
        /// bytes. The mode is computed without a task.
        /// </summary>
        private void ApplySessionRpFallback(BackupJob job, SessionRecord session, string clientName, string jobId, JobClassification jobClass, DateTime sessionStart, DateTime sessionEnd, Dictionary<string, List<RpBytesRecord>> rpBytesByJobId)
        {
            if (!PowerShellByteRules.ShouldAttemptRpLookup(job, jobId, clientName, jobClass))
                return;

            var matchedRp = PowerShellByteRules.FindRpBytes(rpBytesByJobId, jobId, clientName, sessionStart, sessionEnd, false)
                            ?? PowerShellByteRules.FindRpBytes(rpBytesByJobId, jobId, null, sessionStart, sessionEnd, false);

            ApplyRpFallbackByMode(job, matchedRp, PowerShellByteRules.DetermineRpByteFallbackMode(session, null, jobClass, job));
        }

        /// <summary>
        /// Unlike the session variant, this tries only the client-specific lookup, passes true as
        /// the last lookup flag, and returns the match to the caller.
        /// </summary>
        private RpBytesRecord ApplyTaskRpFallback(BackupJob job, SessionRecord session, TaskRecord task, string clientName, string jobId, JobClassification jobClass, DateTime taskStart, DateTime taskEnd, Dictionary<string, List<RpBytesRecord>> rpBytesByJobId)
        {
            if (!PowerShellByteRules.ShouldAttemptRpLookup(job, jobId, clientName, jobClass))
                return null;

            var matchedRp = PowerShellByteRules.FindRpBytes(rpBytesByJobId, jobId, clientName, taskStart, taskEnd, true);
            ApplyRpFallbackByMode(job, matchedRp, PowerShellByteRules.DetermineRpByteFallbackMode(session, task, jobClass, job));
            return matchedRp;
        }

        /// <summary>
        /// Any mode other than None or ProtectedOnly applies every restore-point byte field through
        /// ApplyRpBytes. The record is passed through even when it is null.
        /// </summary>
        private static void ApplyRpFallbackByMode(BackupJob job, RpBytesRecord rp, PowerShellByteRules.RpByteFallbackMode mode)
        {
            switch (mode)
            {
                case PowerShellByteRules.RpByteFallbackMode.None:
                    break;
                case PowerShellByteRules.RpByteFallbackMode.ProtectedOnly:
                    PowerShellByteRules.ApplyRpProtectedBytesOnly(job, rp);
                    break;
                default:
                    PowerShellByteRules.ApplyRpBytes(job, rp);
                    break;
            }
        }

        /// <summary>
        /// Picks the raw client name for a task. A session name that contains a backslash but is
        /// not a Windows or UNC path wins outright. Otherwise, path-looking task values are blanked
        /// so they can never become the client. The order of preference depends on whether the job
        /// type is listed in JobTypeUsesHostName or the task looks like a path.
        /// </summary>
        private static string BuildTaskRawName(TaskRecord task, SessionRecord session, string serverName, string jobTypeStr)
        {
            var usesHostName = GalveDex.GalveDex.JobTypeUsesHostName.Exists(x => x.Equals(jobTypeStr));
            var taskHostName = PowerShellNameNormalizer.FirstNonEmptyNonPathString(
                task.HostNameCandidate,
                task.ObjectName,
                task.VmDisplayName);
            var taskLooksPath = PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(task.Name) ||
                                PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(task.ObjectName);
            // Example: ObjectName "\\fs\share" looks like a path, so taskLooksPath is true and the
            // object is blanked. With HostNameCandidate and VmDisplayName empty and serverName
            // "BKP01", the host branch returns "BKP01".
            var safeTaskObject = PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(task.ObjectName) ? string.Empty : task.ObjectName;
            var safeTaskVmDisplayName = PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(task.VmDisplayName) ? string.Empty : task.VmDisplayName;
            var safeTaskName = PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(task.Name) ? string.Empty : task.Name;

            if (session.Name.Contains("\\") && !PowerShellNameNormalizer.LooksLikeWindowsOrUncPath(session.Name))
                return session.Name;

            // Host-name branch order: first non-path host candidate, object, VM display name,
            // server name, task name, then session name.
            if (usesHostName || taskLooksPath)
            {
                if (!string.IsNullOrEmpty(taskHostName)) return taskHostName;
                if (!string.IsNullOrEmpty(safeTaskObject)) return safeTaskObject;
                if (!string.IsNullOrEmpty(safeTaskVmDisplayName)) return safeTaskVmDisplayName;
                if (!string.IsNullOrWhiteSpace(serverName)) return serverName;
                if (!string.IsNullOrEmpty(safeTaskName)) return safeTaskName;
                return !string.IsNullOrWhiteSpace(serverName) ? serverName : session.Name;
            }

            // Default order: object, VM display name, task name, then server name or session name.
            // Here the task name ranks above the server name.
            if (!string.IsNullOrEmpty(safeTaskObject)) return safeTaskObject;
            if (!string.IsNullOrEmpty(safeTaskVmDisplayName)) return safeTaskVmDisplayName;
            if (!string.IsNullOrEmpty(safeTaskName)) return safeTaskName;
            return !string.IsNullOrWhiteSpace(serverName) ? serverName : session.Name;
        }

        /// <summary>
        /// Same raw-name choice as completed tasks, but using the session's own job type. It runs
        /// prefix trimming, this-server normalization and final normalization without any NAS or
        /// file-share splitting.
        /// </summary>
        private string ResolveInProgressTaskClientName(TaskRecord task, SessionRecord session, string serverName, out bool isThisServer)
        {
            var resolvedRawName = BuildTaskRawName(task, session, serverName, session.JobType.ToString());
            resolvedRawName = PowerShellNameNormalizer.TrimHierarchicalPathPrefix(resolvedRawName);
            resolvedRawName = _collector.NormalizeThisServerClientName(resolvedRawName, serverName, out isThisServer);
            return PowerShellNameNormalizer.NormalizeClientOrTargetName(resolvedRawName);
        }

        /// <summary>
        /// The session name is used only when it contains a backslash. Otherwise the server name is
        /// used when it is non-blank. Example: "Daily VMs" with server "BKP01" resolves to "BKP01".
        /// </summary>
        private ResolvedSessionName ResolveCompletedSessionName(SessionRecord session, string serverName)
        {
            var rawName = session.Name.Contains("\\")
                ? session.Name
                : (!string.IsNullOrWhiteSpace(serverName) ? serverName : session.Name);
            bool isThisServer;
            var resolvedRawName = PowerShellNameNormalizer.TrimHierarchicalPathPrefix(rawName);
            resolvedRawName = _collector.NormalizeThisServerClientName(resolvedRawName, serverName, out isThisServer);
            resolvedRawName = PowerShellNameNormalizer.NormalizeClientOrTargetName(resolvedRawName);
            return new ResolvedSessionName { ClientName = resolvedRawName, IsThisServer = isThisServer };
        }

        /// <summary>
        /// For NAS jobs, the first non-empty path among the task fields and the raw name is split
        /// into client and target, with null halves falling back to that path. A share target taken
        /// from ObjectName overrides the target when it is non-empty. Other jobs try file-share
        /// format splitting. IsThisServer reflects the client only; the target's flag is discarded.
        /// </summary>
        private ResolvedTaskNames ResolveCompletedTaskNames(TaskRecord task, SessionRecord session, string serverName, string jobTypeStr)
        {
            var rawName = BuildTaskRawName(task, session, serverName, jobTypeStr);
            var clientName = rawName;
            var targetName = rawName;
            var isNasJob = VeeamCollectionUtility.IsNASJob(jobTypeStr);

            if (isNasJob)
            {
                var nasRawName = PowerShellNameNormalizer.FirstNonEmptyPathString(
                    task.ObjectName,
                    task.Name,
                    task.HostNameCandidate,
                    rawName);
                string nasClient;
                string nasTarget;
                if (VeeamCollectionUtility.FixClientTargetForNAS(nasRawName, nasRawName, null, out nasClient, out nasTarget, _retainFullNasUNCPaths))
                {
                    clientName = nasClient ?? nasRawName;
                    targetName = nasTarget ?? nasRawName;
                }

                var safeNasTarget = PowerShellNameNormalizer.ExtractNasShareTarget(task.ObjectName);
                if (!string.IsNullOrEmpty(safeNasTarget))
                    targetName = safeNasTarget;
            }
            else if (VeeamCollectionUtility.FixClientTargetInFileShareFormat(rawName, out var fixedClient, out var fixedTarget))
            {
                clientName = fixedClient ?? rawName;
                targetName = fixedTarget ?? rawName;
            }

            clientName = PowerShellNameNormalizer.TrimHierarchicalPathPrefix(clientName);
            targetName = PowerShellNameNormalizer.TrimHierarchicalPathPrefix(targetName);

            var isCatalystReplication = PowerShellWorkloadClassifier.IsCatalystReplicationSession(session.Name);
            bool clientIsThisServer;
            bool targetIsThisServer;
            clientName = _collector.NormalizeThisServerClientName(clientName, serverName, out clientIsThisServer);
            targetName = _collector.NormalizeThisServerClientName(targetName, serverName, out targetIsThisServer);

            clientName = PowerShellNameNormalizer.NormalizeClientOrTargetName(clientName);
            // Catalyst replication and NAS targets skip final normalization and keep their
            // trimmed, this-server-normalized form.
            if (!isCatalystReplication && !isNasJob)
                targetName = PowerShellNameNormalizer.NormalizeClientOrTargetName(targetName);

            return new ResolvedTaskNames
            {
                ClientName = clientName,
                TargetName = targetName,
                IsNasJob = isNasJob,
                IsThisServer = clientIsThisServer
            };
        }

        private static string BuildBackupCopyClientName(string level, string clientName)
        {
            return level == "BackupCopy"
                ? $"{clientName}_copy"
                : clientName;
        }

        /// <summary>
        /// The suffix here is "_Copy", capitalised, while client names get "_copy".
        /// </summary>
        private static string BuildBackupCopyTargetName(string level, string targetName)
        {
            return level == "BackupCopy"
                ? $"{targetName}_Copy"
                : targetName;
        }

        /// <summary>
        /// A retainDays value of zero or less leaves ExpirationDate unset. Otherwise, a start plus
        /// 14 days gives the expiry.
        /// </summary>
        private static void ApplyRetentionExpirationDate(BackupJob job, DateTime startTime, int retainDays)
        {
            if (retainDays > 0)
                job.ExpirationDate = (startTime.AddDays(retainDays)).ToSelrifenDate();
        }

        /// <summary>
        /// The first writer wins: a later job with the same key is dropped silently, not merged.
        /// </summary>
        private static void AddJobIfMissing(Dictionary<Guid, BackupJob> jobs, Guid key, BackupJob job)
        {
            if (!jobs.ContainsKey(key))
                jobs[key] = job;
        }

        /// <summary>
        /// Unlike task jobs, this uses the non-task classification variant and passes no VM UUID.
        /// </summary>
        private void EnsureSessionClient(SessionRecord session, JobClassification jobClass, string clientName)
        {
            string effectiveClientType;
            string effectiveTargetType;
            PowerShellWorkloadClassifier.GetClientTypesForWorkload(session.JobType, jobClass, session.Name, out effectiveClientType, out effectiveTargetType);
            _collector.EnsureClient(clientName, effectiveClientType, effectiveTargetType, null);
        }

        /// <summary>
        /// Four extensions are always added. Dedup Ratio is added only when the value is positive.
        /// </summary>
        private static void PopulateCommonJobExtensions(BackupJob job, string nativeStatus, bool isEncrypted, RepoInfo repoInfo, string jobTypeStr, int? dedupRatio)
        {
            PowerShellJobFieldMapper.AddJobExtension(job, "Native Status", nativeStatus);
            PowerShellJobFieldMapper.AddJobExtension(job, "Encrypted", isEncrypted ? "Yes" : "No");
            PowerShellJobFieldMapper.AddJobExtension(job, "Immutable", repoInfo.ImmutableEnabled ? "Yes" : "No");
            PowerShellJobFieldMapper.AddJobExtension(job, "Backup Type", jobTypeStr);
            AddOptionalPositiveExtension(job, "Dedup Ratio", dedupRatio);
        }

        /// <summary>
        /// Null, zero and negative values are skipped, so a ratio of 0 never appears.
        /// </summary>
        private static void AddOptionalPositiveExtension(BackupJob job, string key, int? value)
        {
            if (value.HasValue && value.Value > 0)
                PowerShellJobFieldMapper.AddJobExtension(job, key, value.Value.ToString());
        }

        /// <summary>
        /// The target is the repository name, or the client name when the repository has none.
        /// GroupName repeats the key, which is the session GUID.
        /// </summary>
        private static InProgressBackupJob BuildInProgressJob(string name, DateTime start, Guid guid, RepoInfo repo, string repoTypeDesc)
        {
            return new InProgressBackupJob
            {
                ClientName = name,
                TargetName = !string.IsNullOrEmpty(repo.Name) ? repo.Name : name,
                StartDateTime = start.ToSelrifenDate(),
                Key = guid.ToString(),
                GroupName = guid.ToString(),
                CanonicalType = repoTypeDesc,
                ProprietaryType = repoTypeDesc
            };
        }

        /// <summary>
        /// Handles a session that is still running. Without tasks, it records one job, only under
        /// AllSessions, named after the server (or the session when no server name is given) and
        /// keyed by the session GUID. With tasks, it records one job per task, keyed by the task
        /// GUID and grouped under the session GUID. Client types are computed without a
        /// classification. Each task's exceptions are logged and the loop continues.
        /// </summary>
        internal void ProcessInProgressSession(
            SessionRecord session, List<TaskRecord> tasks,
            RepoInfo repoInfo, string repoTypeDesc, string serverName,
            Dictionary<string, InProgressBackupJob> jobs)
        {
            var start = session.CreationTime;
            Guid guid;
            if (!Guid.TryParse(session.Id, out guid))
                guid = Guid.NewGuid();

            if (tasks == null || tasks.Count == 0)
            {
                if ((int)_jobSessionTypes != (int)GalveDex.JobSessionTypes.AllSessions)
                    return;
                // Unlike completed sessions, the session name is used only when the server name is
                // blank. A backslash in it makes no difference.
                var name = !string.IsNullOrWhiteSpace(serverName) ? serverName : session.Name;
                bool isThisServer;
                name = _collector.NormalizeThisServerClientName(name, serverName, out isThisServer);
                name = PowerShellNameNormalizer.NormalizeClientOrTargetName(name);
                if (_collector.ShouldIgnoreClient(name, isThisServer))
                    return;

                var ipj = BuildInProgressJob(name, start, guid, repoInfo, repoTypeDesc);
                var key = ipj.Key ?? guid.ToString();
                if (!jobs.ContainsKey(key)) jobs[key] = ipj;
                string clientType, targetType;
                PowerShellWorkloadClassifier.GetClientTypesForWorkload(session.JobType, null, session.Name, out clientType, out targetType);
                _collector.EnsureClient(name, clientType, targetType, null);
                return;
            }

            foreach (var task in tasks)
            {
                try
                {
                    var taskName = ResolveInProgressTaskClientName(
                        task, session, serverName, out var isThisServer);
                    if (_collector.ShouldIgnoreClient(taskName, isThisServer)) continue;

                    // A task with no start time uses the session creation time.
                    var taskStart = task.StartTime != DateTime.MinValue ? task.StartTime : start;
                    Guid taskGuid;
                    if (!Guid.TryParse(task.Id, out taskGuid)) taskGuid = Guid.NewGuid();

                    var ipj = new InProgressBackupJob
                    {
                        ClientName = taskName,
                        TargetName = !string.IsNullOrEmpty(repoInfo.Name) ? repoInfo.Name : taskName,
                        StartDateTime = taskStart.ToSelrifenDate(),
                        Key = taskGuid.ToString(),
                        GroupName = guid.ToString(),
                        CanonicalType = repoTypeDesc,
                        ProprietaryType = repoTypeDesc
                    };

                    var key = ipj.Key ?? taskGuid.ToString();
                    // The first job for a task GUID is kept. A task with an unparseable Id gets a
                    // new random GUID, so it is never deduplicated.
                    if (!jobs.ContainsKey(key)) jobs[key] = ipj;
                    string clientType, targetType;
                    PowerShellWorkloadClassifier.GetClientTypesForWorkload(session.JobType, null, session.Name, out clientType, out targetType);
                    _collector.EnsureClient(taskName, clientType, targetType, null);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Veeam PS: Error processing in-progress task - {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Results carried from ResolveCompletedTaskNames to CreateTaskJob. IsThisServer describes
        /// the client name only.
        /// </summary>
        private sealed class ResolvedTaskNames
        {
            internal string ClientName { get; set; }
            internal string TargetName { get; set; }
            internal bool IsNasJob { get; set; }
            internal bool IsThisServer { get; set; }
        }

        /// <summary>
        /// Result of ResolveCompletedSessionName, feeding the ignore filter and client name.
        /// </summary>
        private sealed class ResolvedSessionName
        {
            internal string ClientName { get; set; }
            internal bool IsThisServer { get; set; }
        }
    }
}
