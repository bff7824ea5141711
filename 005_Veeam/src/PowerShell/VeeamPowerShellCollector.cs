using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    /// <summary>
    /// The PowerShell path of the Veeam plugin: runs the Veeam.Backup.PowerShell scripts in a pwsh session
    /// (or replays a capture of their output), parses the pipe-separated records and maps sessions and
    /// tasks to backup jobs, in-progress jobs, restore points and clients; the policy scripts likewise give
    /// the job records the policy collection reads.
    /// </summary>
    internal sealed class VeeamPowerShellCollector
    {
        private const string DefaultPwshPath = "pwsh";
        private const string DefaultModulePath = @"C:\Program Files\Veeam\Backup and Replication\Console\Veeam.Backup.PowerShell\Veeam.Backup.PowerShell.psd1";

        private readonly string _host;
        private readonly string _username;
        private readonly string _password;
        private readonly bool _includeSyntheticFullAsIncremental;
        private readonly string _pwshPath;
        private readonly string _modulePath;
        private readonly string _logDirPath;
        private readonly GalveDex.WarningMessagesHandling _warningHandling;
        private readonly GalveDex.JobSessionTypes _jobSessionTypes;
        private readonly GalveDex.RetainFullNasUNCPaths _retainFullNasUNCPaths;
        private readonly bool _translateThisServerToDataCollectionAgentMachineName;
        private readonly YesNoSelection _collectingLocalhostJobs;
        private readonly GalveDex.GalveDex.BkpConfigJobsYesNoSelection _collectBackupConfigurationJobs;
        private readonly bool _skipBackupRetentionJobs;
        private readonly bool _skipBackupCheckpointRemovalJobs;
        private readonly GalveDex.PowerShellRestorePointCollectionMode _restorePointMode;
        private readonly bool _extendedDebugLogging;
        private readonly PowerShellExecutionPolicy _executionPolicy;
        private readonly PowerShellCaptureGateway _captureGateway;
        private readonly PowerShellRawParser _parser;
        private readonly VeeamBackupData _levelRules;
        private readonly Dictionary<string, Client> _clientsByName = new Dictionary<string, Client>(StringComparer.OrdinalIgnoreCase);
        private readonly List<RestorePoint> _restorePoints = new List<RestorePoint>();

        /// <summary>The server version the last collection reported.</summary>
        public string ProductVersion { get; private set; }

        /// <summary>Every client a collected job or policy names, once each.</summary>
        public List<Client> Clients { get; } = new List<Client>();

        /// <param name="quietMode">True when extended PowerShell debug logging is off.</param>
        internal VeeamPowerShellCollector(
            string host,
            string username,
            string password,
            bool includeSyntheticFullAsIncremental,
            string pwshPath,
            string modulePath,
            string logDirPath,
            GalveDex.WarningMessagesHandling warningHandling,
            GalveDex.JobSessionTypes jobSessionTypes,
            GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths,
            bool translateThisServerToDataCollectionAgentMachineName,
            YesNoSelection collectingLocalhostJobs,
            GalveDex.GalveDex.BkpConfigJobsYesNoSelection collectBackupConfigurationJobs,
            bool skipBackupRetentionJobs,
            bool skipBackupCheckpointRemovalJobs,
            GalveDex.PowerShellRestorePointCollectionMode restorePointMode,
            bool quietMode,
            PowerShellExecutionPolicy executionPolicy,
            Capture captureMode,
            string captureDirectory,
            string captureName)
        {
            _host = host;
            _username = username;
            _password = password;
            _includeSyntheticFullAsIncremental = includeSyntheticFullAsIncremental;
            ResolvePaths(pwshPath, modulePath, out _pwshPath, out _modulePath);
            _logDirPath = logDirPath;
            _warningHandling = warningHandling;
            _jobSessionTypes = jobSessionTypes;
            _retainFullNasUNCPaths = retainFullNasUNCPaths;
            _translateThisServerToDataCollectionAgentMachineName = translateThisServerToDataCollectionAgentMachineName;
            _collectingLocalhostJobs = collectingLocalhostJobs;
            _collectBackupConfigurationJobs = collectBackupConfigurationJobs;
            _skipBackupRetentionJobs = skipBackupRetentionJobs;
            _skipBackupCheckpointRemovalJobs = skipBackupCheckpointRemovalJobs;
            _restorePointMode = restorePointMode;
            _extendedDebugLogging = !quietMode;
            _executionPolicy = executionPolicy ?? new PowerShellExecutionPolicy(3, 15);
            _captureGateway = new PowerShellCaptureGateway(captureMode, captureDirectory, captureName ?? PowerShellCaptureGateway.DefaultCaptureName);
            _parser = new PowerShellRawParser(this);
            _levelRules = new VeeamBackupData(!skipBackupRetentionJobs, !skipBackupCheckpointRemovalJobs, translateThisServerToDataCollectionAgentMachineName, collectingLocalhostJobs);
        }

        /// <summary>
        /// Blank or "default" (either path) means the default: pwsh on the PATH, and the module of a default
        /// console installation.
        /// </summary>
        internal static void ResolvePaths(string pwshPath, string modulePath, out string resolvedPwshPath, out string resolvedModulePath)
        {
            resolvedPwshPath = IsDefault(pwshPath) ? DefaultPwshPath : pwshPath.Trim();
            resolvedModulePath = IsDefault(modulePath) ? DefaultModulePath : modulePath.Trim();
        }

        private static bool IsDefault(string value) =>
            string.IsNullOrWhiteSpace(value) || string.Equals(value.Trim(), "default", StringComparison.OrdinalIgnoreCase);

        /// <summary>Throws when the module file (or folder) the paths resolve to is not there.</summary>
        internal static void ValidateModuleAvailable(string pwshPath, string modulePath)
        {
            ResolvePaths(pwshPath, modulePath, out _, out string module);
            if (!File.Exists(module) && !Directory.Exists(module))
            {
                throw new ApplicationException("Veeam.Backup.PowerShell module not found at '" + module + "'. Please verify the Veeam module path server property.");
            }
        }

        /// <summary>Connects and reads the server version; any failure throws.</summary>
        internal void TestConnection()
        {
            var output = new StringBuilder();
            RunSession((exec, sb) =>
            {
                exec.AppendOutput(sb, exec.Send("version", PowerShellScriptBuilder.BuildVersionScript("V"), true));
            }, null, output);

            ProductVersion = _parser.ParseRawOutput(output.ToString(), false).ProductVersion;
            Logger.LogDomInfo("veeam PS: connected to {0}, version {1}.", _host, ProductVersion);
        }

        /// <summary>The finished sessions of the window, one job a task (or a session without tasks).</summary>
        internal Dictionary<Guid, BackupJob> CollectBackupJobs(DateTime startDate, DateTime endDate, TimeZoneInfo timeZone)
        {
            var jobs = new Dictionary<Guid, BackupJob>();
            string output = CollectSessions(startDate, endDate, false);
            ParseOutputCore(output, _host, startDate, endDate, false, jobs, null);
            return jobs;
        }

        /// <summary>The sessions running now.</summary>
        internal Dictionary<string, InProgressBackupJob> CollectInProgressJobs(DateTime startDate, TimeZoneInfo timeZone)
        {
            var jobs = new Dictionary<string, InProgressBackupJob>();
            DateTime now = DateTime.UtcNow;
            string output = CollectSessions(startDate, now, true);
            ParseOutputCore(output, _host, startDate, now, true, null, jobs);
            return jobs;
        }

        internal List<RestorePoint> GetRestorePoints() => _restorePoints;

        /// <summary>The job records (schedule and options XML, client, target) of the server's policies.</summary>
        internal PowerShellPolicyCollectionResult CollectPolicyData()
        {
            var output = new StringBuilder();
            RunSession((exec, sb) =>
            {
                exec.AppendOutput(sb, exec.Send("policy.collect", PowerShellPolicyScriptBuilder.BuildCollectScript(), false));
            }, "policy.", output, PowerShellPolicyScriptBuilder.BuildHelperFunctions());

            PowerShellPolicyParsedOutput parsed = new PowerShellPolicyRawParser().Parse(output.ToString());
            foreach (string error in parsed.Errors)
            {
                Logger.LogDomWarn("Veeam PS policy script error: {0}", error);
            }

            ProductVersion = parsed.ProductVersion;
            var records = parsed.Records.Select(ToJobRecord).Where(r => r != null);
            return new PowerShellPolicyCollectionResult(parsed.ProductVersion, new PowerShellPolicyNormalizer(this, _host).Normalize(records));
        }

        /// <summary>A policy record as the job row the database path reads from BJobs.</summary>
        private static VeeamBackupData ToJobRecord(PowerShellPolicyRecord record)
        {
            Guid jobId = Guid.Empty;
            if (!string.IsNullOrEmpty(record.PolicyId) && !Guid.TryParse(record.PolicyId, out jobId))
            {
                Logger.LogWarn("veeam PS: Schedule policy: skipping record with invalid job id '{0}'", record.PolicyId);
                return null;
            }

            return new VeeamBackupData(false, false, false, YesNoSelection.No)
            {
                Description = string.IsNullOrEmpty(record.PolicyDescription) ? record.PolicyName : record.PolicyDescription,
                PolicyName = record.PolicyName,
                SessionID = jobId,
                Client = record.ClientName,
                Target = record.TargetName,
                ScheduleXml = record.ScheduleXml,
                ScheduleEnabled = record.ScheduleEnabled,
                OptionsXml = record.OptionsXml,
                BackupPolicyTag = record.BackupPolicyTag
            };
        }

        /// <summary>Runs the version, jobs and sessions phases (and the restore point ones the mode asks for).</summary>
        private string CollectSessions(DateTime startDate, DateTime endDate, bool inProgressOnly)
        {
            var output = new StringBuilder();
            var environment = new Dictionary<string, string>
            {
                ["VEEAM_START"] = DateTime.SpecifyKind(startDate, DateTimeKind.Utc).ToString("o"),
                ["VEEAM_END"] = DateTime.SpecifyKind(endDate, DateTimeKind.Utc).ToString("o"),
                ["VEEAM_EXTENDED_DEBUG"] = _extendedDebugLogging ? "1" : "0"
            };

            RunSession((exec, sb) =>
            {
                exec.AppendOutput(sb, exec.Send("version", PowerShellScriptBuilder.BuildVersionScript("V"), false));
                exec.AppendOutput(sb, exec.Send("jobs", PowerShellScriptBuilder.BuildJobsInit(_extendedDebugLogging), false));
                exec.AppendOutput(sb, exec.Send("sessions", PowerShellScriptBuilder.BuildSessionsScript(
                    inProgressOnly,
                    _jobSessionTypes == GalveDex.JobSessionTypes.AllSessions,
                    _extendedDebugLogging,
                    PowerShellCollectorConstants.AllJobTypeNames,
                    PowerShellCollectorConstants.AlwaysScanSessionTypes,
                    PowerShellCollectorConstants.ReplicaJobTypeNames,
                    PowerShellCollectorConstants.CopyJobTypeNames), false));

                if (!inProgressOnly && _restorePointMode != GalveDex.PowerShellRestorePointCollectionMode.None)
                {
                    PowerShellParsedOutput sofar = _parser.ParseRawOutput(sb.ToString(), false);
                    exec.AppendOutput(sb, exec.Send("rp.seed", PowerShellScriptBuilder.BuildRpLookupSeedScript(
                        sofar.JobIdMap.Values, sofar.JobIdMap.Keys.Where(n => n.Contains("\\")), sofar.JobIdMap.Keys.Where(n => !n.Contains("\\"))), false));
                    exec.AppendOutput(sb, exec.Send("rp.bytes", PowerShellScriptBuilder.BuildRpBytesScript(), false));
                }
            }, null, output, null, environment);

            return output.ToString();
        }

        /// <summary>
        /// One session: the helper functions, the module import and the connect, then the data phases.
        /// In playback every phase is answered from the capture and no process starts; live, bootstrap
        /// failures the execution policy accepts are retried in a new process.
        /// </summary>
        private void RunSession(Action<PowerShellExecutionService, StringBuilder> dataPhases, string phasePrefix, StringBuilder output,
            string helperFunctions = null, IDictionary<string, string> extraEnvironment = null)
        {
            string prefix = phasePrefix ?? string.Empty;
            Action<PsSession, StringBuilder> run = (session, sb) =>
            {
                var exec = new PowerShellExecutionService((phase, script, throwOnError) => session.Send(phase, script, throwOnError), _captureGateway);
                exec.Send(prefix + "init.helpers", helperFunctions ?? PowerShellScriptBuilder.BuildHelperFunctions(), true);
                exec.Send(prefix + "import", "Import-Module '" + _modulePath.Replace("'", "''") + "' -ErrorAction Stop", true);
                exec.Send(prefix + "connect", PowerShellScriptBuilder.BuildConnectScript(), true);
                dataPhases(exec, sb);
            };

            if (_captureGateway.IsPlayback)
            {
                run(null, output);
                return;
            }

            var environment = new Dictionary<string, string>
            {
                ["VEEAM_SERVER"] = _host ?? string.Empty,
                ["VEEAM_USER"] = _username ?? string.Empty,
                ["VEEAM_PASS"] = _password ?? string.Empty,
                ["VEEAM_CONSOLE_PATH"] = PowerShellProcessRunner.DerivConsolePath(_modulePath)
            };
            if (extraEnvironment != null)
            {
                foreach (var pair in extraEnvironment)
                {
                    environment[pair.Key] = pair.Value;
                }
            }

            Exception lastException = null;
            for (int attempt = 0; attempt <= _executionPolicy.RetryCount; attempt++)
            {
                try
                {
                    using (var session = new PsSession(_pwshPath, environment))
                    {
                        var attemptOutput = new StringBuilder();
                        run(session, attemptOutput);
                        output.Clear();
                        output.Append(attemptOutput.ToString());
                        return;
                    }
                }
                catch (Exception ex) when (_executionPolicy.ShouldRetryBootstrapPhase(ex, attempt, out string phase))
                {
                    lastException = ex;
                    Logger.LogInfo("veeam PS: phase '{0}' failed on attempt {1}/{2}; retrying after {3} s. Error: {4}",
                        phase, attempt + 1, _executionPolicy.RetryCount + 1, _executionPolicy.RetryDelayMs / 1000, ex.Message);
                    if (_executionPolicy.RetryDelayMs > 0)
                    {
                        Thread.Sleep(_executionPolicy.RetryDelayMs);
                    }
                }
            }

            ExceptionDispatchInfo.Capture(lastException).Throw();
        }

        /// <summary>
        /// Parses the scripts' output and maps each session of the window: finished ones into jobs (and,
        /// when the restore point mode asks for them, restore points), running ones into in-progress jobs.
        /// </summary>
        internal void ParseOutputCore(string output, string serverName, DateTime startDate, DateTime endDate, bool inProgressOnly,
            Dictionary<Guid, BackupJob> jobs, Dictionary<string, InProgressBackupJob> ipJobs)
        {
            PowerShellParsedOutput parsed = _parser.ParseRawOutput(output ?? string.Empty, _extendedDebugLogging);
            if (!string.IsNullOrWhiteSpace(parsed.ProductVersion))
            {
                ProductVersion = parsed.ProductVersion;
            }

            var jobRepoMap = new Dictionary<string, RepoInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in parsed.JobToRepoId)
            {
                if (parsed.RepoById.TryGetValue(pair.Value, out RepoInfo repo))
                {
                    jobRepoMap[pair.Key] = repo;
                }
            }

            var mapper = new PowerShellBackupJobMapper(this, _jobSessionTypes, _retainFullNasUNCPaths, _warningHandling);
            foreach (SessionRecord session in parsed.Sessions)
            {
                List<TaskRecord> tasks = parsed.TasksBySession.TryGetValue(session.Id ?? string.Empty, out var t) ? t : new List<TaskRecord>();
                RepoInfo repoInfo = PowerShellRepositoryResolver.ResolveSessionRepositoryInfo(session, jobRepoMap, parsed.RepoById);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobClassificationMap, session.Name, out JobClassification jobClass);
                string repoTypeDesc = PowerShellWorkloadClassifier.GetEffectiveMediaType(
                    VeeamCanonicalInfo.GetRepositoryTypeDescription(repoInfo.TypeCode), session.JobType, jobClass);
                bool running = session.EndTime == DateTime.MinValue || string.Equals(session.State, "Working", StringComparison.OrdinalIgnoreCase);

                if (inProgressOnly)
                {
                    if (running && ipJobs != null)
                    {
                        var before = new HashSet<string>(ipJobs.Keys);
                        mapper.ProcessInProgressSession(session, tasks, repoInfo, repoTypeDesc, serverName, ipJobs);
                        // The mapper gives names, times and the repository; the level (which the
                        // repository keys its level table by), policy and state come from the session.
                        foreach (var pair in ipJobs.Where(p => !before.Contains(p.Key)))
                        {
                            CompleteInProgressJob(pair.Value, session);
                        }
                    }
                    continue;
                }

                // Finished sessions whose end falls in the window.
                if (running || jobs == null || session.EndTime < startDate || session.EndTime > endDate)
                {
                    continue;
                }

                List<LogRecord> logs = parsed.LogsBySession.TryGetValue(session.Id ?? string.Empty, out var l) ? l : new List<LogRecord>();
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobScheduleMap, session.Name, out string scheduleName);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobScheduleEnabledMap, session.Name, out bool scheduleEnabled);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobEncryptedMap, session.Name, out bool isEncrypted);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobIdMap, session.Name, out string jobId);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobRetainDaysMap, session.Name, out int retainDays);
                PowerShellRepositoryResolver.TryGetJobMapValueBySessionName(parsed.JobAlgoMap, session.Name, out string jobAlgo);

                mapper.ProcessCompletedSession(session, tasks, logs, scheduleName, scheduleEnabled, isEncrypted, jobId, retainDays, jobAlgo,
                    jobClass, repoInfo, repoTypeDesc, serverName, parsed.RpBytesByJobId, jobs);

                if (_restorePointMode == GalveDex.PowerShellRestorePointCollectionMode.All && !string.IsNullOrEmpty(jobId)
                    && parsed.RpBytesByJobId.TryGetValue(jobId, out List<RpBytesRecord> points))
                {
                    AddRestorePoints(session.Name, repoInfo, repoTypeDesc, retainDays, points);
                }
            }
        }

        /// <summary>
        /// Fills what the in-progress mapper leaves unset: the level by the session's job type and
        /// algorithm (as for finished sessions), the job name as policy, and the session state
        /// ("Running" while Veeam reports it Working, as the database path reports it).
        /// </summary>
        private void CompleteInProgressJob(InProgressBackupJob job, SessionRecord session)
        {
            if (string.IsNullOrEmpty(job.ProprietaryLevel))
            {
                string level = DetermineLevel(session.JobType.ToString(), session.Algorithm.ToString(), session.Algorithm == 1 || session.IsActiveFull);
                job.ProprietaryLevel = level ?? "Unknown";
                job.CanonicalLevel = DetermineCanonicalLevel(job.ProprietaryLevel);
                job.LevelCode = BackupDataCollector.BackupLevelNameMap.TryGetValue(job.ProprietaryLevel, out Level mapped)
                    ? mapped.LevelCode
                    : BackupDataCollector.BackupLevelNameMap["Unknown"].LevelCode;
            }
            if (string.IsNullOrEmpty(job.PolicyName))
            {
                job.PolicyName = session.Name;
            }
            if (string.IsNullOrEmpty(job.Status))
            {
                job.Status = string.Equals(session.State, "Working", StringComparison.OrdinalIgnoreCase) || session.EndTime == DateTime.MinValue
                    ? "Running"
                    : session.State;
            }
        }

        /// <summary>One restore point a point of the job's backup, once each (by job and creation time).</summary>
        private void AddRestorePoints(string jobName, RepoInfo repoInfo, string mediaType, int retainDays, List<RpBytesRecord> points)
        {
            foreach (RpBytesRecord point in points)
            {
                string id = point.JobId + "|" + point.Name + "|" + point.CreationTime.ToString("o");
                if (_restorePoints.Any(p => p.ID == id))
                {
                    continue;
                }

                _restorePoints.Add(new RestorePoint
                {
                    ClientName = NormalizeThisServerClientName(point.Name, _host, out _),
                    GroupName = jobName,
                    Repository = repoInfo.Name,
                    Folder = repoInfo.Path,
                    FileName = string.Empty,
                    DataSize = point.DataSize,
                    BackupSize = point.BackupSize,
                    CreationTime = point.CreationTime.ToSelrifenDate(),
                    RetentionPeriod = retainDays > 0 ? retainDays + " days" : string.Empty,
                    ID = id,
                    MediaType = mediaType
                });
            }
        }

        /// <summary>The level of a session or task, by the same rules as the database path (job type, algorithm, full).</summary>
        internal string DetermineLevel(string jobType, string sessionAlgorithm, bool isFullBackup)
        {
            string level = _levelRules.JobTypeToLevel(jobType, sessionAlgorithm, isFullBackup);
            return level == "SyntheticFull" && _includeSyntheticFullAsIncremental ? "Incremental" : level;
        }

        internal string DetermineCanonicalLevel(string level)
        {
            return level != null && BackupDataCollector.BackupLevelNameMap.TryGetValue(level, out Level mapped)
                ? mapped.CanonicalName
                : BackupDataCollector.BackupLevelNameMap["Unknown"].CanonicalName;
        }

        /// <summary>
        /// "This server" (or no name) is the backup server itself: reported as the collecting machine's name
        /// when so configured, else as the server's name.
        /// </summary>
        internal string NormalizeThisServerClientName(string name, string serverName, out bool isThisServer)
        {
            isThisServer = string.IsNullOrWhiteSpace(name) || string.Equals(name.Trim(), "This server", StringComparison.OrdinalIgnoreCase);
            if (!isThisServer)
            {
                return name;
            }

            return _translateThisServerToDataCollectionAgentMachineName ? Environment.MachineName : serverName;
        }

        /// <summary>Jobs of the backup server itself or of localhost are left out unless localhost jobs are collected.</summary>
        internal bool ShouldIgnoreClient(string name, bool isThisServer)
        {
            if (_collectingLocalhostJobs == YesNoSelection.Yes)
            {
                return false;
            }

            return isThisServer
                || string.Equals(name, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "127.0.0.1", StringComparison.Ordinal);
        }

        /// <summary>Adds the client once; a later, more specific client type replaces a generic one.</summary>
        internal void EnsureClient(string name, string canonicalClientType, string proprietaryClientType, string vmUuid)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            if (_clientsByName.TryGetValue(name, out Client existing))
            {
                if (PowerShellWorkloadClassifier.ShouldOverrideClientType(existing.CanonicalClientType, canonicalClientType))
                {
                    existing.CanonicalClientType = canonicalClientType;
                    existing.ProprietaryClientType = proprietaryClientType;
                }
                if (string.IsNullOrEmpty(existing.Vm_Uuid) && !string.IsNullOrEmpty(vmUuid))
                {
                    existing.Vm_Uuid = vmUuid;
                }
                return;
            }

            var client = new Client
            {
                ClientName = name,
                CanonicalClientType = string.IsNullOrEmpty(canonicalClientType) ? GalveDex.GalveDex.ClientTypeDefault : canonicalClientType,
                ProprietaryClientType = string.IsNullOrEmpty(proprietaryClientType) ? GalveDex.GalveDex.ClientTypeDefault : proprietaryClientType,
                Vm_Uuid = vmUuid
            };
            _clientsByName[name] = client;
            Clients.Add(client);
        }
    }
}
