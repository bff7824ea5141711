/*
 * Collects backup sessions and jobs from a Data Protector server. Data comes either live through a
 * command launcher, which can also save each response to capture files, or from files captured
 * earlier. CollectBackupData is the main path: it sets up the launcher, capture utility and
 * session cache, then reads the server version, media devices and data list types. It fetches and
 * parses sessions, runs a consecutive-failures strategy and then a data-mining strategy that fills
 * a shared job dictionary. Finally it updates the session cache and can submit the jobs to the
 * repository. CollectInProgressJobsData is a lighter path for running and scheduled jobs. Every
 * Get* helper picks launcher or file by capture mode, so InitCaptureParams must run first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DataProtector.ServerCommandPlugin.Models;
using DataProtector.ServerCommandPlugin.Services;
using DataProtector.ServerCommandPlugin.Strategies;
using DataProtector.Utils;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Instances come only from GetInstance, and each holds one server's connection settings and
    /// one UTC date window.
    /// </summary>
    internal class HpBackupDataCollector
    {
        private readonly string _serverCommandPath;
        private readonly string _winRmPort;
        private readonly Capture _captureMode;
        private readonly Repository _repository;
        private readonly string _serverName;
        private readonly string _userName;
        private readonly string _password;
        private readonly string _privateKey;
        private DateTime _fromDateUtc;
        private readonly DateTime _toDateUtc;
        private readonly TimeZoneInfo _serverTimeZone;
        private readonly bool _persistToDatabase;
        /// <summary>
        /// Created by InitCaptureParams only when the mode is not Playback, and by TestConnection,
        /// so it stays null during playback.
        /// </summary>
        private HpServerCommandLauncher _commandLauncher;
        /// <summary>
        /// Created only when the mode is not None. In None mode the Get* helpers never reach it,
        /// because their save branches need Capture and their read branches need Playback.
        /// </summary>
        private BackupCaptureUtility _captureUtility;
        /// <summary>
        /// Opened by CollectBackupData and disposed in its finally block. CollectInProgressJobsData
        /// never opens it.
        /// </summary>
        private SessionCache _sessionCache;
        private readonly CollectionStatus _dataCollectionStatus;
        private readonly bool _ignoreNormalSeverityMessages;
        /// <summary>
        /// 0 when the duration is ignored, otherwise the hours looked up from
        /// MaxBackupDurationHoursDict, with 168 as the fallback. GetSessionDataFromServer moves the
        /// start of the query this many hours earlier.
        /// </summary>
        private readonly int _maxBackupDurationHours;
        private readonly bool _ignoreMaxBackupDuration;
        private readonly bool _isFirstChunkOfBackupCollection;
        private readonly BackupUpdateType _backupUpdateType;
        private readonly int _inProgressDaysForward;

        /// <summary>
        /// Replaced by the result of the consecutive-failures strategy, then passed to the
        /// data-mining strategy.
        /// </summary>
        private ConcurrentBag<BackupRestartSession> _sessionsWithRestart = new ConcurrentBag<BackupRestartSession>();

        // Values are days x 24 (hours)
        private readonly ConcurrentDictionary<string, int> MaxBackupDurationHoursDict = new ConcurrentDictionary<string, int>(new Dictionary<string, int>
        {
            {"Default: 3 days", 72 },
            {"Default: 7 days", 168 },
            {"2 days", 48 },
            {"2.5 days", 60 },
            {"3 days", 72 },
            {"3.5 days", 84 },
            {"4 days", 96 },
            {"5 days", 120 },
            {"6 days", 144 },
            {"7 days", 168 },
            {"10 days", 240 },
            {"30 days", 720 }
        });
        /// <summary>
        /// Chosen by SetRawCapturePath and shared by the launcher, capture utility and session
        /// cache as their base path.
        /// </summary>
        private string _rawCapturePath;
        private DataDateFormat _dateFormat;

        /// <summary>
        /// Only forwards to the private constructor, so every setting is fixed when the instance is
        /// built.
        /// </summary>
        public static HpBackupDataCollector GetInstance(BackupUpdateType backupUpdateType, Repository repository, string serverName,
            string userName, string password, string privateKey, Capture captureMode, string playbackPath,
            string defaultCapturePath, string serverCommandPath, string winRmPort, DateTime fromDate, DateTime toDate, TimeZoneInfo serverTimeZone,
            bool persistToDatabase, string maxBackupDuration, bool ignoreMaxBackupDuration, bool ignoreNormalSeverityMessages,
            string inProgressDaysForward, bool isFirstChunkOfBackupCollection, DataDateFormat dateFormat)
        {
            return new HpBackupDataCollector(backupUpdateType, repository, serverName, userName, password, privateKey,
                captureMode, playbackPath, defaultCapturePath, serverCommandPath, winRmPort, fromDate, toDate, serverTimeZone,
                persistToDatabase, maxBackupDuration, ignoreMaxBackupDuration, ignoreNormalSeverityMessages,
                inProgressDaysForward, isFirstChunkOfBackupCollection, dateFormat);
        }

        private HpBackupDataCollector(BackupUpdateType backupUpdateType, Repository repository, string serverName, string userName,
            string password, string privateKey, Capture captureMode, string playbackPath, string defaultCapturePath,
            string serverCommandPath, string winRmPort, DateTime fromDate, DateTime toDate, TimeZoneInfo serverTimeZone,
            bool persistToDatabase, string maxBackupDuration, bool ignoreMaxBackupDuration,
            bool ignoreNormalSeverityMessages, string inProgressDaysForward,
            bool isFirstChunkOfBackupCollection, DataDateFormat dateFormat)
        {
            _repository = repository;
            _captureMode = captureMode;
            _serverName = serverName;
            _userName = userName;
            _password = password;
            _privateKey = privateKey;
            SetRawCapturePath(playbackPath, defaultCapturePath);
            _serverCommandPath = serverCommandPath;
            _winRmPort = winRmPort;
            _fromDateUtc = fromDate;
            _toDateUtc = toDate;
            _serverTimeZone = serverTimeZone;
            _persistToDatabase = persistToDatabase;
            _ignoreNormalSeverityMessages = ignoreNormalSeverityMessages;
            _backupUpdateType = backupUpdateType;
            _isFirstChunkOfBackupCollection = isFirstChunkOfBackupCollection;
            _dateFormat = dateFormat;
            _ignoreMaxBackupDuration = ignoreMaxBackupDuration;
            // A known label maps to its hours, for example "2.5 days" gives 60. Ignoring the limit
            // gives 0 whatever the label. An unknown label such as "15 days" falls back to 168.
            if (!_ignoreMaxBackupDuration && MaxBackupDurationHoursDict.ContainsKey(maxBackupDuration))
            {
                _maxBackupDurationHours = MaxBackupDurationHoursDict[maxBackupDuration];
            }
            else if (_ignoreMaxBackupDuration)
            {
                _maxBackupDurationHours = 0;
            }
            else
            {   // fallback for 7 days
                _maxBackupDurationHours = 168;
            }
            // TryParse sets the field to 0 on failure before it is overwritten with 3. For example
            // "abc" gives 3 and "5" gives 5.
            if (!int.TryParse(inProgressDaysForward, out _inProgressDaysForward))
            {
                Logger.LogDomWarn("Could not parse property 'in progress days forward', setting it to default value (3)");
                _inProgressDaysForward = 3;
            }
            // The same status object is returned from every exit of both collection methods.
            _dataCollectionStatus = new CollectionStatus();
        }

        private void SetRawCapturePath(string playbackPathFromUI, string defaultCapturePath)
        {
            // A blank value or "default" in any letter case selects the default path. For example
            // "DEFAULT" gives defaultCapturePath, while "C:\cap" is used as given.
            if (string.IsNullOrWhiteSpace(playbackPathFromUI) ||
                string.Compare(playbackPathFromUI, "default", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _rawCapturePath = defaultCapturePath;
            }
            else
            {
                _rawCapturePath = playbackPathFromUI;
            }
        }

        // Entry point for Data mining execution
        internal CollectionStatus CollectBackupData()
        {
            // Each stopwatch times one phase, and only the overall one is started here. A phase
            // that is skipped, such as the database step when persistence is off, reports
            // 00:00:00.00.
            Stopwatch fullOperationStopwatch = new Stopwatch()
                , sessionListDataSW = new Stopwatch()
                , parseSessionListDataSW = new Stopwatch()
                , consecutiveFailuresSw = new Stopwatch()
                , fetchSessionCacheSW = new Stopwatch()
                , dataMiningJobsSw = new Stopwatch()
                , databasePersistSw = new Stopwatch()
                ;
            fullOperationStopwatch.Start();

            try
            {
                var markCompletedId = "SelrifenMarkCompleted-05948E08-FBBE-448d-855D-1F87602DB572";
                // A server name ending with this marker, compared case-insensitively, switches to
                // mark-completed mode.
                var markCompleted = _serverName.EndsWith(markCompletedId, StringComparison.InvariantCultureIgnoreCase);

                // In that mode the server is not contacted. The session cache is opened as a
                // post-commit call, its uncommitted entries are marked committed, and the method
                // returns. The finally block still disposes the cache.
                if (markCompleted)
                {
                    _sessionCache = SessionCache.GetInstance(_rawCapturePath, true);
                    _sessionCache.Initialize();
                    _sessionCache.SetUncommittedAsCommitted();
                    return _dataCollectionStatus;
                }

                // Order matters: the launcher and capture utility must exist before any Get* call,
                // and the session cache must be open before SessionCacheService wraps it.
                InitCaptureParams();
                InitSessionCache();
                // The parser is always set up for BackupLog parsing here, while _backupUpdateType
                // still drives the session date range and goes into the job parameters.
                ServerCommandResultParser serverCommandResultParser = new ServerCommandResultParser(backupUpdateType: BackupUpdateType.BackupLog,
                    serverTimeZone: _serverTimeZone, dateFormat: _dateFormat);
                // Throws when the version cannot be parsed, which ends the run through the catch
                // block below.
                GetServerVersion(serverCommandResultParser);
                var mediaDevicesDict = GetMediaDevicesDict(serverCommandResultParser);
                var dataListTypes = GetDataListTypes(serverCommandResultParser);    //Data list Type: Backup | Application

                if (_ignoreMaxBackupDuration)
                {
                    Logger.LogDomWarn("Max Backup Duration is being ignored. Collecting jobs starting for exact date range with no extra days being collected for long running jobs. This setting should be used during manual backfill collections only.");
                }
                List<SessionData> sessionList;
                if (_captureMode != Capture.Playback)
                {
                    Logger.LogInfo("Getting session data for UTC date range: from {0}, to {1}", _fromDateUtc, _toDateUtc);

                    sessionListDataSW.Start();
                    var sessionListData = GetSessionDataFromServer();
                    sessionListDataSW.Stop();

                    // When the server reports no matching sessions, the run returns early. No
                    // strategies run, nothing is persisted and the session cache is not updated.
                    if (sessionListData.StartsWith(ServerCommandLauncher.KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.LogDomWarn($"Data Protector Server returned message: {ServerCommandLauncher.KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound}");
                        return _dataCollectionStatus;
                    }

                    parseSessionListDataSW.Start();
                    sessionList = serverCommandResultParser.ParseSessionData(sessionListData);
                    parseSessionListDataSW.Stop();
                }
                else
                {
                    Logger.LogInfo("Getting session data from capture");
                    sessionList = new List<SessionData>();
                    var sessionData = GetSessionDataFromCapture();
                    // Every capture file is parsed in file-name order.
                    foreach (var sd in sessionData)
                    {
                        sessionList.AddRange(serverCommandResultParser.ParseSessionData(sd));
                    }
                    if (sessionList.Any())
                    {
                        // A session that appears in several capture files is kept once. DistinctBy
                        // keeps the first occurrence, which comes from the earliest file name.
                        sessionList = sessionList.DistinctBy(x => x.Name).ToList();
                    }
                }

                consecutiveFailuresSw.Start();
                var sessionCacheService = new SessionCacheService(_sessionCache);
                // The same parameters go to both strategies.
                var parameters = new JobParameters
                {
                    BackupUpdateType = _backupUpdateType,
                    CaptureMode = _captureMode,
                    RawCapturePath = _rawCapturePath,
                    ServerCommandPath = _serverCommandPath,
                    WinRmPort = _winRmPort,
                    ServerName = _serverName,
                    UserName = _userName,
                    Password = _password,
                    PrivateKey = _privateKey,
                    FromDateUtc = _fromDateUtc,
                    ToDateUtc = _toDateUtc,
                    IsFirstChunkOfBackupCollection = _isFirstChunkOfBackupCollection,
                    ServerTimeZone = _serverTimeZone,
                    DateFormat = _dateFormat,
                    IgnoreNormalSeverityMessages = _ignoreNormalSeverityMessages
                };
                var strategy = new ConsecutivesFailuresStrategy(_captureMode, sessionCacheService);

                // The returned sessions with restarts are kept in the field and then handed to the
                // data-mining step through its context.
                _sessionsWithRestart = strategy.Execute(sessionList, parameters);
                consecutiveFailuresSw.Stop();

                // Collector session with restart data
                var allSessionsBackupJobs = new ConcurrentDictionary<string, BackupJob>();
                var stopwatch = new StatisticsStopwatch();

                dataMiningJobsSw.Start();
                var sessionDataCollectionStrategy = new DataMiningStrategy(sessionCacheService);
                sessionDataCollectionStrategy.Execute(parameters, new CollectBackupContext
                {
                    AllSessionsBackupJobs = allSessionsBackupJobs,
                    DataListTypes = dataListTypes,
                    MediaDevicesDict = mediaDevicesDict,
                    SessionList = sessionList,
                    SessionsWithRestart = _sessionsWithRestart,
                    StatisticsStopwatch = stopwatch
                });

                dataMiningJobsSw.Stop();

                fetchSessionCacheSW.Start();
                // Runs whether or not persistence is on, so session cache state moves forward even
                // on runs that do not write jobs.
                sessionCacheService.UpdateDbCache();
                fetchSessionCacheSW.Stop();

                if (_persistToDatabase)
                {
                    databasePersistSw.Start();
                    // Jobs are submitted first, then the computed latest completion date is set
                    // for the requested UTC range.
                    _repository.SubmitBackupJobs(allSessionsBackupJobs.Values);
                    _repository.SetComputedLatestCompletionDate(_fromDateUtc, _toDateUtc, null);

                    databasePersistSw.Stop();
                }

                // Stopped before logging, so the reported totals leave out the logging itself.
                fullOperationStopwatch.Stop();

                Logger.LogInfo("");
                Logger.LogInfo($"--- Collection statistics : --- {GetStopWatchTimeString(fullOperationStopwatch.Elapsed)}");
                Logger.LogInfo($"Job count: {allSessionsBackupJobs.Count}");
                Logger.LogInfo($"Message count: {allSessionsBackupJobs.Values.SelectMany(bj => bj.BackupEvent).Count()}");
                Logger.LogInfo("");

                Logger.LogInfo($"Total time: {GetStopWatchTimeString(fullOperationStopwatch.Elapsed)}");
                Logger.LogInfo($"Persist Data Mining Session Ops: {GetStopWatchTimeString(dataMiningJobsSw.Elapsed)}");
                Logger.LogInfo($"Getting Session List data time: {GetStopWatchTimeString(sessionListDataSW.Elapsed)}");
                Logger.LogInfo($"Parsing Session List data time: {GetStopWatchTimeString(parseSessionListDataSW.Elapsed)}");
                Logger.LogInfo($"Parse Consecutive Failures: {GetStopWatchTimeString(consecutiveFailuresSw.Elapsed)}");
                Logger.LogInfo($"Persist Session Cache Ops: {GetStopWatchTimeString(fetchSessionCacheSW.Elapsed)}");
                Logger.LogInfo($"Persist To Database Ops: {GetStopWatchTimeString(databasePersistSw.Elapsed)}");

                // Per-step timings gathered by the data-mining strategy through the shared
                // StatisticsStopwatch.
                stopwatch.Statistics().ForEach(t => Logger.LogInfo(t));

                if (_ignoreMaxBackupDuration)
                {
                    Logger.LogDomWarn("Max Backup Duration is being ignored. Collecting jobs starting for exact date range with no extra days being collected for long running jobs. This setting should be used during manual backfill collections only.");
                }
            }
            catch (Exception ex)
            {
                // The full stack trace goes only to the log. The rethrown CollectBackupException
                // carries just the original message.
                Logger.LogError(ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                throw new CollectBackupException("Error found while getting backup data:'" + ex.Message + "'");
            }
            finally
            {
                // Runs on every exit, including early returns and mark-completed mode. The null
                // check covers failures that happen before InitSessionCache.
                _sessionCache?.Dispose();
            }

            return _dataCollectionStatus;
        }

        //  Utility method to display stop watch time interval as a string
        private string GetStopWatchTimeString(TimeSpan ts)
        {
            // Shows hours, minutes, seconds and hundredths, with Milliseconds / 10 giving the
            // hundredths. For example 1 h 2 min 3.456 s prints "01:02:03.45". Hours leaves out
            // whole days, so a 26-hour span prints "02".
            return $"{ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}.{ts.Milliseconds / 10:00}";
        }

        /// <summary>
        /// Parses the raw version text, logs it and stores it when persistence is on. A null parse
        /// result throws ApplicationException with the raw response included.
        /// </summary>
        private void GetServerVersion(ServerCommandResultParser parser)
        {
            var response = GetServerVersion();
            ServerVersionInfo serverVersionInfo = parser.ParseServerVersion(response);
            if (serverVersionInfo != null)
            {
                Logger.LogDomInfo("Server version is {0}", serverVersionInfo.ToString());
                if (_persistToDatabase)
                {
                    _repository.SetServerVersion(serverVersionInfo.ToString());
                }
            }
            else
            {
                throw new ApplicationException($"Could not parse server version string:\n{response}");
            }
        }

        /// <summary>
        /// The parsed devices are copied into a concurrent dictionary that reaches the data-mining
        /// strategy through its context.
        /// </summary>
        private ConcurrentDictionary<string, MediaDeviceData> GetMediaDevicesDict(ServerCommandResultParser parser)
        {
            var mediaDeviceList = GetMediaDevices();
            return new ConcurrentDictionary<string, MediaDeviceData>(parser.ParseMediaDevicesData(mediaDeviceList));
        }

        private ConcurrentBag<string> GetDataListTypes(ServerCommandResultParser parser)
        {
            //Data list Type: Backup | Application
            var data = GetDataListTypes();
            // Parsed data list type names, also passed to the data-mining strategy.
            return new ConcurrentBag<string>(parser.ParseDataListTypesData(data));
        }

        /// <summary>
        /// Gathers jobs still running and jobs scheduled ahead. Unlike CollectBackupData it does
        /// not open the session cache, run the strategies or remove duplicate sessions found in
        /// capture files.
        /// </summary>
        internal CollectionStatus CollectInProgressJobsData()
        {
            InitCaptureParams();
            List<InProgressBackupJob> backupJobList = new List<InProgressBackupJob>();

            // Unlike CollectBackupData, this parser is set up for InProgressJobs parsing.
            ServerCommandResultParser parser = new ServerCommandResultParser(BackupUpdateType.InProgressJobs, _serverTimeZone, _dateFormat);
            GetServerVersion(parser);
            List<SessionData> sessionList;
            if (_captureMode != Capture.Playback)
            {
                Logger.LogInfo("Getting session data for UTC date range: from {0}, to {1}", _fromDateUtc, _toDateUtc);
                var response = GetSessionDataFromServer();
                if (response.StartsWith(ServerCommandLauncher.KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound, StringComparison.InvariantCultureIgnoreCase))
                {
                    Logger.LogDomWarn($"Data Protector Server returned message: {ServerCommandLauncher.KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound}");
                    return _dataCollectionStatus;
                }
                sessionList = parser.ParseSessionData(response);
            }
            else
            {
                Logger.LogInfo("Getting session data from capture");

                sessionList = new List<SessionData>();
                var data = GetSessionDataFromCapture();
                foreach (var d in data)
                {
                    sessionList.AddRange(parser.ParseSessionData(d));
                }
            }

            var fromDateSelrifenDate = _fromDateUtc.ToSelrifenDate();
            // A session is kept when BackupJobHelper accepts its type and it is either "In
            // Progress" or started after the from date. StartTimeUnix is multiplied by 1000 before
            // the comparison. A finished session that started before the from date is dropped.
            sessionList = sessionList.Where(session => BackupJobHelper.NeedProcessSessionByType(session) && (session.Status == "In Progress" || ((session.StartTimeUnix * 1000) > fromDateSelrifenDate))).ToList();

            foreach (var session in sessionList)
            {
                Logger.LogInfo("Getting in progress backup jobs for session {0}", session.Name);
                List<BackupJobData> backups;
                // Restore sessions skip the job query, but the session still goes to
                // GetInProgressBackupJobs with an empty job list.
                if (session.Type == "Restore")
                {
                    backups = new List<BackupJobData>();
                }
                else
                {
                    var sessionJobData = GetSessionJobs(session);
                    backups = parser.ParseJobData(sessionJobData, session);
                }
                backupJobList.AddRange(BackupJobHelper.GetInProgressBackupJobs(backups, session));
            }

            Logger.LogInfo("Getting scheduled (future) backup jobs");
            // Scheduled specifications cover _inProgressDaysForward days ahead, which is 3 when
            // the setting could not be parsed.
            var scheduledData = GetScheduledBackupSpecifications(_inProgressDaysForward);
            var scheduledList = parser.ParseScheduledBackupSpecificationsData(scheduledData);
            var dataListsData = GetDataListsData();
            // Receives the scheduled list alongside the raw data list output, and its return value
            // is not used.
            parser.ParseDataListsData(dataListsData, scheduledList);

            backupJobList.AddRange(BackupJobHelper.GetScheduledBackupJobs(scheduledList));

            // Without persistence the collected jobs are discarded and only the status is
            // returned.
            if (_persistToDatabase)
            {
                _repository.SubmitInProgressBackupJobs(backupJobList);
            }
            return _dataCollectionStatus;
        }

        private void InitSessionCache()
        {
            // Opened as a normal call, unlike the post-commit open used in mark-completed mode.
            _sessionCache = SessionCache.GetInstance(_rawCapturePath, isPostCommitCall: false);
            _sessionCache.Initialize();
        }

        private void InitCaptureParams()
        {
            // Mode combinations: None creates only the launcher, Capture creates both the launcher
            // and the capture utility, and Playback creates only the capture utility.
            if (_captureMode != Capture.Playback)
            {
                _commandLauncher = new HpServerCommandLauncher(_rawCapturePath, _serverCommandPath, _winRmPort, _serverName, _userName, _password, _privateKey);
            }
            if (_captureMode != Capture.None)
            {
                // The capture utility is given the from date and the first-chunk flag as well as
                // the path and mode.
                _captureUtility = new BackupCaptureUtility(_backupUpdateType, _rawCapturePath, _captureMode, _fromDateUtc, _isFirstChunkOfBackupCollection);
                _captureUtility.Init();
            }
        }

        // Backup Sessions are backups runs. For each backup session we have BackupSession events (Start/End of backup session) 
        // and each Session may have sub-events for Jobs (BackupJob)
        private string GetSessionDataFromServer()
        {
            // Collect extra days from prior to report to catch data for sessions that started beforehand but are long running
            DateTime serverStartDateTime;
            DateTime serverEndDateTime;

            // For BackupLog the start is the from date moved back by _maxBackupDurationHours,
            // converted to server time and truncated to midnight. With 72 hours and a from time of
            // 10:00, the query starts at 00:00 three days earlier.
            if (_backupUpdateType == BackupUpdateType.BackupLog)
            {
                var utcToServerStartDateTime = TimeZoneInfo.ConvertTimeFromUtc(_fromDateUtc.AddHours(-_maxBackupDurationHours), _serverTimeZone);
                serverStartDateTime = utcToServerStartDateTime.Date;

                var utcToEndDateTime = TimeZoneInfo.ConvertTimeFromUtc(_toDateUtc, _serverTimeZone);
                // The end is rounded up to the next server midnight unless it already falls on
                // one. For example 15:30 becomes 00:00 the next day, while 00:00 stays as it is.
                serverEndDateTime = (utcToEndDateTime != utcToEndDateTime.Date) ? utcToEndDateTime.AddDays(1).Date : utcToEndDateTime.Date;
            }
            else
            {
                var utcToServerStartDateTime = TimeZoneInfo.ConvertTimeFromUtc(_fromDateUtc.AddHours(-_maxBackupDurationHours), _serverTimeZone);
                serverStartDateTime = utcToServerStartDateTime.Date;

                // Other update types ignore _toDateUtc and query up to tomorrow's midnight in
                // server time, counted from the current moment.
                serverEndDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _serverTimeZone).AddDays(1).Date;
            }

            var xmlOutput = _commandLauncher.RunGetSessionsCmd(serverStartDateTime, serverEndDateTime);
            if (_captureMode == Capture.Capture)
            {
                // Each session response is saved without an existence check, unlike the
                // single-file helpers below, so every chunk leaves its own file for playback.
                _captureUtility.SaveToFile(CaptureFileType.Sessions, xmlOutput);
            }
            return xmlOutput;
        }

        private IEnumerable<string> GetSessionDataFromCapture()
        {
            var fileList = _captureUtility.GetSessionFileNames();

            // Files are read lazily, one per iteration, sorted by name.
            foreach (var fileName in fileList.OrderBy(fileName => fileName))
            {
                var replay = _captureUtility.ReadFile(fileName);
                yield return replay;
            }
        }

        /// <summary>
        /// Job data is stored per session, with the session name distinguishing the capture files.
        /// </summary>
        private string GetSessionJobs(SessionData session)
        {
            string jobData;
            if (_captureMode != Capture.Playback)
            {
                jobData = _commandLauncher.RunGetJobDataCmd(session);
                if (_captureMode == Capture.Capture)
                {
                    _captureUtility.SaveToFile(CaptureFileType.SessionBackupJobs, jobData, session.Name);
                }
            }
            else
            {
                jobData = _captureUtility.ReadFile(CaptureFileType.SessionBackupJobs, session.Name);
            }

            return jobData;
        }

        private string GetServerVersion()
        {
            var serverVersion = string.Empty;
            if (_captureMode != Capture.Playback)
            {
                serverVersion = _commandLauncher.RunGetServerVersionCmd();
                // Saved only when no file exists yet, so across chunks the first captured response
                // is kept.
                if (_captureMode == Capture.Capture && !File.Exists(_captureUtility.GetFilePath(CaptureFileType.ServerVersion)))
                {
                    _captureUtility.SaveToFile(CaptureFileType.ServerVersion, serverVersion);
                }
            }
            else
            {
                // Playback reads the file at the same path that capture mode writes to.
                serverVersion = _captureUtility.ReadFile(_captureUtility.GetFilePath(CaptureFileType.ServerVersion));
            }

            return serverVersion;
        }

        private string GetMediaDevices()
        {
            var mediaDevicesXml = string.Empty;

            if (_captureMode != Capture.Playback)
            {
                // Same pattern as GetServerVersion: live query, save once in Capture mode, read
                // the saved file in Playback.
                mediaDevicesXml = _commandLauncher.RunGetDevicesCmd();
                if (_captureMode == Capture.Capture && !File.Exists(_captureUtility.GetFilePath(CaptureFileType.MediaDevices)))
                {
                    _captureUtility.SaveToFile(CaptureFileType.MediaDevices, mediaDevicesXml);
                }
            }
            else
            {
                mediaDevicesXml = _captureUtility.ReadFile(_captureUtility.GetFilePath(CaptureFileType.MediaDevices));
            }
            return mediaDevicesXml;
        }

        private string GetDataListTypes()
        {
            //Data list Type: Backup | Application
            var dataListTypes = string.Empty;

            if (_captureMode != Capture.Playback)
            {
                // Same capture and playback pattern, with its own capture file type.
                dataListTypes = _commandLauncher.RunDataListTypesCmd();
                if (_captureMode == Capture.Capture && !File.Exists(_captureUtility.GetFilePath(CaptureFileType.DataListTypes)))
                {
                    _captureUtility.SaveToFile(CaptureFileType.DataListTypes, dataListTypes);
                }
            }
            else
            {
                dataListTypes = _captureUtility.ReadFile(_captureUtility.GetFilePath(CaptureFileType.DataListTypes));
            }
            return dataListTypes;
        }

        private string GetScheduledBackupSpecifications(int days)
        {
            var scheduleData = string.Empty;

            // In Playback the days argument is not used. The saved file reflects whatever day
            // count was used when it was captured.
            if (_captureMode != Capture.Playback)
            {
                scheduleData = _commandLauncher.RunGetScheduledBackupSpecificationsCmd(days);
                if (_captureMode == Capture.Capture && !File.Exists(_captureUtility.GetFilePath(CaptureFileType.ScheduledBackupSpecifications)))
                {
                    _captureUtility.SaveToFile(CaptureFileType.ScheduledBackupSpecifications, scheduleData);
                }
            }
            else
            {
                scheduleData = _captureUtility.ReadFile(_captureUtility.GetFilePath(CaptureFileType.ScheduledBackupSpecifications));
            }
            return scheduleData;
        }

        private string GetDataListsData()
        {
            var dataListData = string.Empty;

            if (_captureMode != Capture.Playback)
            {
                // Same pattern. The raw output is later handed to ParseDataListsData together with
                // the scheduled list.
                dataListData = _commandLauncher.RunGetDataListsDataCmd();
                if (_captureMode == Capture.Capture && !File.Exists(_captureUtility.GetFilePath(CaptureFileType.DataLists)))
                {
                    _captureUtility.SaveToFile(CaptureFileType.DataLists, dataListData);
                }
            }
            else
            {
                dataListData = _captureUtility.ReadFile(_captureUtility.GetFilePath(CaptureFileType.DataLists));
            }
            return dataListData;
        }

        /// <summary>
        /// Always builds its own live launcher, whatever the capture mode. Success means a
        /// non-empty version string. Any exception becomes errorMessage, and the method returns
        /// false.
        /// </summary>
        public bool TestConnection(out string errorMessage)
        {
            bool result = false;
            errorMessage = null;
            try
            {
                Logger.LogInfo("hpdp: Testing backup connection");

                _commandLauncher = new HpServerCommandLauncher(_rawCapturePath, _serverCommandPath, _winRmPort, _serverName, _userName, _password, _privateKey);
                result = !string.IsNullOrEmpty(_commandLauncher.RunGetServerVersionCmd());
            }
            catch (Exception exc)
            {
                Logger.LogDomError(exc.Message);
                errorMessage = string.Format("Error found while accessing backup data:'{0}'", exc.Message);
            }
            return result;
        }
    }
}
