/*
 * Collects backup job records from a backup server's SQL database, or replays them from saved
 * capture tables, and turns them into BackupJob objects keyed by job key, together with the Client
 * list that goes with them. CollectBackupJobs is the entry point: it reads the product version,
 * picks a query set by major version, then loads clients, restore points, merge-scheduled jobs and
 * either agent or regular jobs, in that order. Job rows go through BackupData into AddBackupJob,
 * which groups them by session id and client name; restore point rows only lend their sizes to the
 * merge pass. Sessions holding several clients get per-client children plus a parent job spanning
 * them all; the merge path builds that parent only when no child matched a restore point. In
 * Capture mode the rows read are also saved, and in Playback mode no connection is opened and
 * every read comes from a named capture table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Selrifen.ManagedAPI;
using VeeamSPC.Utils;
using C = VeeamSPC.Utils.CollectorUtility;
using Capture = Selrifen.Capture.Capture;

namespace VeeamSPC
{
    /// <summary>
    /// Instance fields keep all collected jobs and clients between calls, and only the merge
    /// dictionaries are cleared. A second CollectBackupJobs on the same instance therefore adds to
    /// what the first one left.
    /// </summary>
    class BackupDataCollector
    {
        #region Properties

        /// <summary>
        /// Set by CollectBackupJobs and handed to every BackupData populate call; the query methods
        /// use it only through those calls.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Starts as Version5, so any server whose major version parses below 6 keeps the Version5
        /// queries. A failed parse yields 0 and counts as below 6. CollectBackupJobs raises it to
        /// Version6 or Version7, and CollectClients may set it to Legacy.
        /// </summary>
        private ProductVersion _version = VeeamSPC.ProductVersion.Version5;
        /// <summary>
        /// Stored four hours earlier than the caller's start (see CollectBackupJobs). Every query
        /// treats it as UTC and either converts it into _timeZone or formats it unconverted.
        /// </summary>
        private DateTime _fromDateTime;
        private DateTime _toDateTime;
        /// <summary>
        /// Target zone for ConvertTimeFromUtc on the window bounds; it is also passed to every
        /// BackupData populate call.
        /// </summary>
        private TimeZoneInfo _timeZone;
        /// <summary>
        /// None runs live queries only. Capture runs them and also saves rows. Playback opens no
        /// connection and reads the saved tables instead.
        /// </summary>
        private Capture _captureMode;
        /// <summary>
        /// Every capture read and write goes through this one instance. Tables are addressed by the
        /// name constants declared in the collecting methods: version, client, restorepoint,
        /// regularjob, regularjobformerge and agentjob.
        /// </summary>
        private DbCaptureUtil _dbCaptureUtil;
        /// <summary>
        /// Running maximum of start plus duration over the jobs that AddBackupJob creates. Repeat
        /// rows and rows dropped by the client filter do not move it. It stays DateTime.MinValue
        /// when nothing is added.
        /// </summary>
        private DateTime _latestCompletionDate = DateTime.MinValue;
        /// <summary>
        /// Company filter built by the constructor; an empty map means no filter. Keys ignore case,
        /// so "Alpha,ALPHA" keeps one entry whose key stays the first spelling "Alpha". Assigning
        /// through an equal key updates only the value, and the SQL filter uses the key.
        /// </summary>
        private Dictionary<string, string> companies = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Suffix for the synthetic parent job's name and target. CloneBackupJob combines it into
        /// PolicyName + "-parent".
        /// </summary>
        private const string NoClient = "parent";
        /// <summary>
        /// These are positions in BackupLevels, not level codes. Each must equal the index of its
        /// entry in that list, so inserting or reordering entries there means renumbering these.
        /// The codes themselves are in Level.LevelCode, where only Full, Incremental and
        /// Differential are non-negative.
        /// </summary>
        private const int LevelFull = 0;
        private const int LevelIncremental = 1;
        private const int LevelDifferential = 2;
        private const int LevelUnknown = 3;
        private const int LevelRestore = 4;
        private const int LevelReplication = 5;
        private const int LevelCopy = 6;
        private const int LevelSyntheticFull = 7;
        private const int LevelBackupCopy = 8;
        private const int LevelArchiveBackup = 9;
        private const int LevelTransactionLog = 10;
        private const int LevelFullDatabase = 11;
        private const int LevelJobEnable = 12;
        private const int LevelJobDisable = 13;
        private const int LevelArchiveFreezing = 14;
        private const int LevelHealtCheck = 15;
        private const int LevelBackupConfigurationJob = 16;
        #endregion

        #region Constructor

        /// <summary>
        /// Companies is a comma-separated list used as split, without trimming. "A, B" stores " B"
        /// with its leading space, and that space also goes into the SQL IN list. In that case a
        /// client of company "B" no longer matches the filter.
        /// </summary>
        public BackupDataCollector(Capture captureMode, string captureDirectory, string dbName, string Companies)
        {
            _captureMode = captureMode;
            
            // The capture utility is only created when capture is on. Every path that reads or
            // writes a capture depends on this, so Capture.None must never reach those calls.
            if(_captureMode != Capture.None) {
                _dbCaptureUtil = DbCaptureUtil.Get(captureDirectory, dbName, captureMode);
            }

            if (!string.IsNullOrWhiteSpace(Companies))
            {
                foreach (var item in Companies.Split(','))
                {
                    // Names are stored as dictionary keys so duplicates collapse. The lookup
                    // ignores case, like the _clients map.
                    companies[item] = item;
                }
            }
            
        }


        #endregion

        #region BackupData members
        
        /// <summary>
        /// Final result, keyed by BackupJob.Key. The merge pass fills it first, then
        /// CollectBackupJobs adds the rest. A later write under the same key replaces the earlier
        /// job.
        /// </summary>
        private readonly Dictionary<string, BackupJob> _allBackupJobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Jobs grouped by session id, then by client name. One session with many clients becomes
        /// one outer entry with many inner ones, which CollectBackupJobs later splits into children
        /// and a parent.
        /// </summary>
        private Dictionary<string, Dictionary<string, BackupJob>> _backupJobs = new Dictionary<string, Dictionary<string, BackupJob>>();
        /// <summary>
        /// Same shape as _backupJobs, but filled by the merge-scheduled query and emptied at the
        /// end of CollectRegularBackupJobsForMerge.
        /// </summary>
        private Dictionary<string, Dictionary<string, BackupJob>> _backupJobsForMerge = new Dictionary<string, Dictionary<string, BackupJob>>();
        /// <summary>
        /// Keyed by object name, short date and policy name. CollectRestorePointsForMerge fills it
        /// and CollectRegularBackupJobsForMerge reads and then clears it, so the two must run in
        /// that order.
        /// </summary>
        private readonly Dictionary<string, RestorePointData> _restorePoints = new Dictionary<string, RestorePointData>();
        /// <summary>
        /// Maps client name to company to Client. The outer map ignores case, so a job's
        /// original-case ClientName finds entries stored under the lowercased name. An outer entry
        /// holding more than one company marks an ambiguous name, and that name gets a company
        /// suffix in both jobs and clients.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Client>> _clients = new Dictionary<string, Dictionary<string, Client>>(StringComparer.InvariantCultureIgnoreCase);
        
        /// <summary>
        /// Static, so it is shared by every instance in the process. A version string saved to
        /// capture by one run is not saved again by a later run in the same process.
        /// </summary>
        private static ArrayList VeeamVersions = new ArrayList();
        /// <summary>
        /// Column name read both from the live version query and from the "version" capture table.
        /// </summary>
        private const string VeeamProductVersionColumn = "VeeamProductVersion";

        /// <summary>
        /// Turns one BackupData row into a BackupJob at backupJobs[SessionId][Client]. If that slot
        /// is already filled, the row becomes an extra event for the existing job instead.
        /// </summary>
        private void AddBackupJob(BackupData backupData, ref Dictionary<string, Dictionary<string, BackupJob>> backupJobs)
        {
            // A second row for the same session and client never makes a new job. It can only add
            // one event carrying either its error text or its process details.
            if (backupJobs.ContainsKey(backupData.SessionId) && backupJobs[backupData.SessionId].ContainsKey(backupData.Client))//may be a repeat failure message for the client
            {
                if (string.IsNullOrEmpty(backupData.Error) &&
                    string.IsNullOrEmpty(backupData.ProcessDetails))//we get BackupJob from SessionID, Client    
                {
                    return;//nothing to add about this job
                }
                var be = new BackupEvent();
                var backupJob = backupJobs[backupData.SessionId][backupData.Client];

                // Max over nullable ordinals returns null for an empty event list, so the base of
                // 1 applies and the new event gets 2. If events are already numbered up to 3, the
                // new event gets 4.
                var maxOrdinal = backupJob.BackupEvent.Max(be1 => be1.Ordinal);
                var ordinal = 1;
                if (maxOrdinal != null)
                {
                    ordinal = (int)maxOrdinal;
                }
                if (!String.IsNullOrEmpty(backupData.Error))
                {
                    // Negative error counts are clamped to 0.
                    be.ErrorCount = backupData.ErrorCount >= 0 ? backupData.ErrorCount : 0;
                    be.ErrorSet = backupData.ErrorSet.GetHashCode();
                    be.ProprietaryErrorCode = backupData.ProprietaryError;
                    be.MessageText = backupData.Error;
                    
                }
                else
                {
                    be.ErrorCount = 0;
                    be.ErrorSet = 0;
                    // Process-detail events carry zero counts and the fixed code MBOC000, the same
                    // code that non-first messages of a new job get below.
                    be.ProprietaryErrorCode = "MBOC000";
                    be.MessageText = backupData.ProcessDetails;
                }
                // The event is dated at the row's completion: start plus JobDuration seconds.
                be.EventDate = (backupData.StartDateTime.AddSeconds(backupData.JobDuration)).ToSelrifenDate();
                be.JobKey = backupData.SessionId.ToString();
                be.Ordinal = ++ordinal;
                be.BackupJob = backupJob;
                
                return;
            }
            // The client filter applies only outside Playback, and only once CollectClients has
            // stored at least one client. A row whose client is unknown, or known only under
            // another company, is dropped silently. ToLower matches the lowercased inner company
            // keys written by ProcessClientData.
            if (_captureMode != Capture.Playback && _clients != null && _clients.Any())
            {
                if (!_clients.ContainsKey(backupData.Client.ToLower()) || !_clients[backupData.Client.ToLower()].ContainsKey(backupData.CompanyName.ToLower()))
                {
                    return;
                }
            }
            // BackupLevelNameMap throws KeyNotFoundException for any Level text outside its 17
            // keys, so a new level name must be added there first. Durations go from seconds to
            // milliseconds: seconds times TicksPerSecond (10,000,000) divided by
            // TicksPerMillisecond (10,000), so 90 s becomes 90,000. GroupSession carries the
            // company name, which later name suffixes use.
            var backupJ = new BackupJob
                              {
                                  LevelCode = BackupLevelNameMap[backupData.Level].LevelCode,
                                  LevelName = backupData.Level,
                                  CanonicalLevel = BackupLevelNameMap[backupData.Level].CanonicalName,
                                  ClientName = backupData.Client,
                                  TargetName = backupData.Target,
                                  StartDate = backupData.StartDateTime.ToSelrifenDate(),
                                  JobDuration = backupData.JobDuration * TimeSpan.TicksPerSecond/TimeSpan.TicksPerMillisecond,
                                  Description = backupData.Description,
                                  FileCount = backupData.FileCount,
                                  GroupDate = backupData.GroupDatetime.ToSelrifenDate(),
                                  GroupDuration = backupData.GroupDuration * TimeSpan.TicksPerSecond / TimeSpan.TicksPerMillisecond,
                                  GroupName = backupData.GroupId,
                                  Key = backupData.SessionId.ToString(),
                                  GroupSession = backupData.CompanyName,
                                  PolicyName = backupData.PolicyName,
                                  ScheduleName = backupData.ScheduleName,
                                  ProprietaryType = backupData.ProprietaryType,
                                  CanonicalType = backupData.CanonicalType,
                                  ByteCount = backupData.ByteCount,
                                  BytesBackedUp = backupData.BytesBackedup,
                                  BytesProtected = backupData.BytesProtected
                              };
            // A ratio of 0 leaves BytesPostDedup unset. For example, ByteCount 1,000 with dedup
            // ratio 4 gives 250, and compression ratio 2 then gives BytesCompressed 125.
            // Compression is applied only to a positive post-dedup value.
            if (backupData.DeduplicationRatio > 0)
            {
                backupJ.BytesPostDedup = backupJ.ByteCount/backupData.DeduplicationRatio;
            }
            if (backupJ.BytesPostDedup > 0 && backupData.CompressionRatio > 0)
            {
                backupJ.BytesCompressed = backupJ.BytesPostDedup/backupData.CompressionRatio;
            }

            // Error lines come before log lines. Both are split on '\n' only, so text with "\r\n"
            // endings keeps a trailing '\r' on each message.
            var errorMessages = new List<string>();

            if (!string.IsNullOrEmpty(backupData.Error))
            {
                errorMessages.AddRange(backupData.Error.Split('\n'));
            }
            if (!string.IsNullOrEmpty(backupData.LogMessages))
            {
                errorMessages.AddRange(backupData.LogMessages.Split('\n'));
            }
            int count = 0;
            List<BackupEvent> backupEvents = new List<BackupEvent>();
            // Empty pieces are skipped without advancing count. Only the first kept message
            // carries the row's error count, error set and proprietary code; the rest get zeros
            // and MBOC000. Error "a\nb" with log text "c\n" yields messages a, b and c, ordinals 1
            // to 3, with the counts on a.
            foreach (var message in errorMessages)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    count++;
                    var be = new BackupEvent();
                    if (count == 1)
                    {
                        be.ErrorCount = backupData.ErrorCount >= 0 ? backupData.ErrorCount : 0;
                        be.ErrorSet = backupData.ErrorSet.GetHashCode();
                        be.ProprietaryErrorCode = backupData.ProprietaryError;

                    }
                    else
                    {
                        be.ErrorCount = 0;
                        be.ErrorSet = 0;
                        be.ProprietaryErrorCode = "MBOC000";
                    }
                    be.EventDate = (backupData.StartDateTime.AddSeconds(backupData.JobDuration)).ToSelrifenDate();
                    be.JobKey = backupJ.Key;
                    be.MessageText = message;
                    be.Ordinal = count;
                    backupEvents.Add(be);
                }
            }
            // Every event here has the same EventDate, and OrderBy is a stable sort, so message
            // order is kept. The ordinals are then renumbered from 1 and each event is linked to
            // the new job.
            var orderedEvents = backupEvents.OrderBy(be => be.EventDate).ToList();
            long eventOrdinal = 0;
            foreach (var orderedEvent in orderedEvents)
            {
                orderedEvent.Ordinal = ++eventOrdinal;
                orderedEvent.BackupJob = backupJ;
            }
            // A later row for the same session and client is caught by the first branch, so the
            // assignment below only fills an empty slot.
            if (!backupJobs.ContainsKey(backupData.SessionId)) backupJobs.Add(backupData.SessionId, new Dictionary<string, BackupJob>());
            
            backupJobs[backupData.SessionId][backupJ.ClientName] = backupJ;
            var completieonDate= backupData.StartDateTime.AddSeconds(backupData.JobDuration);
            if (completieonDate > _latestCompletionDate) _latestCompletionDate = completieonDate;
        }

        #endregion
        
        /// <summary>
        /// Get the date of the latest completion of a backup.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            // Meaningful only after CollectBackupJobs has run.
            return _latestCompletionDate;
        }

        /// <summary>
        /// Flattens _clients. A name held by more than one company is emitted once per company with
        /// "_" + Contact appended, so "srv01" under companies A and B becomes "srv01_A" and
        /// "srv01_B". The suffix is written into the stored Client objects themselves. It matches
        /// the "_" + GroupSession suffix that CollectBackupJobs gives jobs.
        /// </summary>
        public List<Client> GetClients()
        {
            var clients = new List<Client>();
            foreach (var value in _clients.Values)
            {
                //add clients that have an ambiguity in their client name to a different collection
                //so we can modify them
                if (value.Count > 1)
                {
                    foreach (var value2 in value.Values)
                    {
                        value2.ClientName = value2.ClientName + "_" + value2.Contact;
                        clients.Add(value2);
                    }
                    continue;
                }
                clients.AddRange(value.Values);    
            }
            return clients;
        }

        public string GetVeeamProductVersion(SQLUtils connection)
        {
            SqlCommand sqlCommand = null;
            DbDataReader dataReader = null;
            const string versionCaptureTableName = "version";

            string _productVersion = "0.0.0.0";

            // Playback folds each saved row into the maximum and returns before connection is
            // touched, which is why connection may be null here.
            if (_captureMode == Capture.Playback)
            {
                dataReader = _dbCaptureUtil.GetCaptureFromDb(versionCaptureTableName, false);
                
                while (dataReader.Read())
                {
                    string col = VeeamProductVersionColumn;
                    //check if we need to use the master column
                    for (int i = 0; i < dataReader.FieldCount; i++)
                    {
                        if (dataReader.GetName(i) == col) break;//exists, not need to use the master
                        if (dataReader.GetName(i) == VeeamProductVersionColumn)
                        {
                            col = VeeamProductVersionColumn ;//we need to use the master column
                            break;
                        }
                    }

                    _productVersion = GetHigherProductVersion(_productVersion, dataReader[dataReader.GetOrdinal(col)].ToString());
                }
                dataReader.Close();
                return _productVersion;
            }

            sqlCommand = connection.CreateCommand();
            sqlCommand.CommandText = @"
                SELECT DISTINCT VeeamProductVersion
                  FROM VeeamBR.VeeamProductVersion WITH (NOLOCK)";
            Logger.LogInfo("VeeamSPC: Fetching version...");
            Logger.LogInfo(sqlCommand.CommandText);
            dataReader = sqlCommand.ExecuteReader();
            while (dataReader.Read())
            {
                var tmp = dataReader[dataReader.GetOrdinal(VeeamProductVersionColumn)].ToString();
                // Only versions not yet in the static list are saved to capture, so the capture
                // table gets one row per new version text seen in this process.
                if (!VeeamVersions.Contains(tmp))
                {
                    VeeamVersions.Add(tmp);
                    if (_captureMode == Capture.Capture)
                    {
                        ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(versionCaptureTableName, dataReader, false));
                    }
                }
                // The maximum is taken over every row, whether its version was seen before or not.
                _productVersion = GetHigherProductVersion(_productVersion, tmp);
            }

            dataReader.Close();
            return _productVersion;

        }

        /// <summary>
        /// Entry point, and the call order below matters. The version must be known before any
        /// query is chosen. Clients come next because AddBackupJob filters on them and name
        /// suffixes count them. Restore points must be loaded before the merge pass, which reads
        /// and then clears them.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupJobs(SqlTransportParameters parameters, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone, string serverName)
        {
            _serverName = serverName;
            // Only the start moves, four hours earlier, so rows up to four hours older than the
            // requested start also fall inside every query window. The end stays as given.
            _fromDateTime = fromDateTime.AddHours(-4);
            _toDateTime = toDateTime;
            _timeZone = timeZone;
            Logger.LogDomInfo("Collecting backup jobs...");

            SQLUtils connection = null;
            // No connection is opened in Playback. Every later use of connection sits behind a
            // non-Playback check, and GetReader ignores the command in Playback.
            if (_captureMode != Capture.Playback)
            {
                connection = new SqlTransport(parameters).GetDatabaseConnection(true, Plugin.DefaultConnectionTimeoutInSeconds);
            }

            ProductVersion = GetVeeamProductVersion(connection);
            Logger.LogDomInfo("VeeamSPC: Server version is " + ProductVersion);

            int majorVersion;
            // This takes the text before the first dot; a failed parse leaves 0. An empty version
            // string would throw on [0]. Major 6 and major 7 and above switch versions here.
            int.TryParse(ProductVersion.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[0], out majorVersion);
            if (majorVersion >= 7)
            {
                _version = VeeamSPC.ProductVersion.Version7;
            }
            else if (majorVersion == 6)
            {
                _version = VeeamSPC.ProductVersion.Version6;
            }

            // CollectClients may switch _version to Legacy when its query fails. That changes the
            // queries every later step picks.
            CollectClients(connection);
            CollectRestorePointsForMerge(connection);
            CollectRegularBackupJobsForMerge(connection);
            // Version6 and Version7 read jobs only from the agent query, besides the merge pass.
            // Other versions, Legacy included, use the regular task query, which also runs an
            // agent-task query unless the version is Legacy.
            if (_version == VeeamSPC.ProductVersion.Version6 || _version == VeeamSPC.ProductVersion.Version7)
            {
                CollectAgentBackupJobs(connection);
            }
            else
            {
                CollectRegularBackupJobs(connection);
            }

            // Splits each session collected in _backupJobs. A session with one client is kept
            // whole. A session with several clients becomes per-client children plus one synthetic
            // parent covering them all.
            foreach (var job in _backupJobs.Values)
            {
                if (job.Count == 1)
                {
                    foreach (var backupJob in job.Values)
                    {
                        // A job whose BackupEvent list is empty gets a default success event dated
                        // at its end (StartDate + JobDuration).
                        if (backupJob.BackupEvent.Count == 0)
                        {
                            var be = CreateBackupEvent(backupJob.StartDate + backupJob.JobDuration);
                            backupJob.BackupEvent.Add(be);
                        }
                        // A client name known under more than one company is made unique with its
                        // company (GroupSession). For example, "srv01" becomes "srv01_A", matching
                        // what GetClients reports.
                        if (_clients.ContainsKey(backupJob.ClientName) && _clients[backupJob.ClientName].Count > 1)
                        {
                            backupJob.ClientName = backupJob.ClientName + "_" + backupJob.GroupSession;
                        }
                        _allBackupJobs[backupJob.Key] = backupJob;
                    }
                    continue;
                }
                // jobStart starts at long.MaxValue and jobEnd at 0, so the first child replaces
                // both.
                BackupJob combinedJob = null;
                long jobStart = long.MaxValue;
                long jobEnd = 0;
                foreach (var backupJob in job.Values)
                {
                    // The parent is cloned from the first child in dictionary order, before that
                    // child's name, key and sizes are changed. It therefore inherits the first
                    // child's level, policy and byte counts.
                    if (combinedJob == null) combinedJob = CloneBackupJob(backupJob);
                    // The suffix has to come before the key is extended, so that the key contains
                    // the suffixed name.
                    if (_clients.ContainsKey(backupJob.ClientName) && _clients[backupJob.ClientName].Count > 1)
                    {
                        backupJob.ClientName = backupJob.ClientName + "_" + backupJob.GroupSession;
                    }
                    // Appending the client name gives each child of a session its own key in
                    // _allBackupJobs instead of the shared session key.
                    backupJob.Key = backupJob.Key + backupJob.ClientName;
                    // Sizes are cleared on children. The parent clone was made first and keeps the
                    // first child's ByteCount and BytesBackedUp.
                    backupJob.ByteCount = null;
                    backupJob.BytesBackedUp = null;
                    backupJob.BytesProtected = null;
                    if (backupJob.StartDate < jobStart)
                    {
                        // StartDate and JobDuration are in the units of ToSelrifenDate and
                        // milliseconds. For example, children spanning 100–160 and 120–200 give a
                        // parent start of 100 and a duration of 100.
                        jobStart = (long)backupJob.StartDate;
                    }
                    var end = (long)backupJob.StartDate + (long)backupJob.JobDuration;
                    if (end > jobEnd)
                    {
                        jobEnd = end;
                    }
                    // Existing events are re-pointed to the extended key. A default event made
                    // here has no JobKey, because CreateBackupEvent leaves it unset.
                    if (backupJob.BackupEvent.Count == 0)
                    {
                        var be = CreateBackupEvent(backupJob.StartDate + backupJob.JobDuration);
                        backupJob.BackupEvent.Add(be);
                    }
                    else
                    {
                        foreach (var be in backupJob.BackupEvent)
                        {
                            be.JobKey = backupJob.Key;
                        }
                    }
                    _allBackupJobs[backupJob.Key] = backupJob;
                }
                // The parent spans from the earliest child start to the latest child end, and its
                // group date and duration take the same span.
                combinedJob.StartDate = jobStart;
                combinedJob.JobDuration = jobEnd - jobStart;
                combinedJob.GroupDate = combinedJob.StartDate;
                combinedJob.GroupDuration = combinedJob.JobDuration;
                var combinedEvent = CreateBackupEvent(combinedJob.StartDate + combinedJob.JobDuration);
                combinedJob.BackupEvent.Add(combinedEvent);
                // The parent is registered as a client of proprietary type 1 under its company, so
                // GetClients reports it alongside real clients.
                var client = new Client();
                client.ClientName = combinedJob.ClientName;
                client.Contact = combinedJob.GroupSession;
                client.ProprietaryClientType = CollectorUtility.GetProprietaryClientType(1);
                client.CanonicalClientType = CollectorUtility.GetCanonicalClientType(1);
                if (!_clients.ContainsKey(client.ClientName)) _clients[client.ClientName] = new Dictionary<string, Client>();
                _clients[client.ClientName][client.Contact] = client;
                // This check runs after the parent is registered. The suffix is therefore added
                // only when the same parent name already exists under another company, such as a
                // policy name shared by two companies.
                if (_clients.ContainsKey(combinedJob.ClientName) && _clients[combinedJob.ClientName].Count > 1)
                {
                    combinedJob.ClientName = combinedJob.ClientName + "_" + combinedJob.GroupSession;
                }
                _allBackupJobs[combinedJob.Key] = combinedJob;
            }
            // Returns the dictionary field itself, not a copy.
            return _allBackupJobs;
        }

        /// <summary>
        /// Builds the parent of a multi-client session from one child. Name and target become
        /// PolicyName + "-parent", and the key gets that name appended, so key "S1" with policy
        /// "Nightly" gives "S1Nightly-parent". Dates are copied here, and callers then overwrite
        /// them with the span of all children.
        /// </summary>
        private BackupJob CloneBackupJob(BackupJob job)
        {
            var parentName = job.PolicyName + "-" + NoClient;
            return new BackupJob
                       {
                           LevelCode = job.LevelCode,
                           LevelName = job.LevelName,
                           CanonicalLevel = job.CanonicalLevel,
                           ClientName = parentName,
                           TargetName = parentName,
                           StartDate = job.StartDate,
                           JobDuration = job.JobDuration,
                           Description = job.Description,
                           FileCount = job.FileCount,
                           GroupDate = job.GroupDate,
                           GroupDuration = job.GroupDuration,
                           GroupName = job.GroupName,
                           Key = job.Key + parentName,
                           GroupSession = job.GroupSession,
                           PolicyName = job.PolicyName,
                           ScheduleName = job.ScheduleName,
                           ProprietaryType = job.ProprietaryType,
                           CanonicalType = job.CanonicalType,
                           ByteCount = job.ByteCount,
                           BytesBackedUp = job.BytesBackedUp
                       };
        }

        private string GetSqlCommandText()
        {
            if (string.IsNullOrWhiteSpace(ProductVersion))
            {
                throw new Exception(
                    "VeeamSPC: Could not detect product version from backup server and product version is not set in server properties");
            }
            Logger.LogInfo("VeeamSPC: Server version before fetching clients is " + ProductVersion);
            
            var pos = ProductVersion.IndexOf(".");
            double tmpProductVersionParsed = 0.0;
            if (pos > 0)
            {
                pos = ProductVersion.IndexOf(".",pos+1);
                double.TryParse(ProductVersion.Substring(0, pos), out tmpProductVersionParsed);
            } 
            Logger.LogInfo("VeeamSPC: Server version after parsing: {0}", tmpProductVersionParsed);            
            return @"
                        SELECT DISTINCT VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)                        
                        UNION
                        SELECT DISTINCT a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.AgentID
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";

        }

        #region Get Backups Methods

        
        /// <summary>
        /// Builds an extra WHERE term for the company filter, doubling single quotes so each name
        /// stays one SQL string literal. Companies A and O'B with column "org.Name" give AND
        /// org.Name IN ('A','O''B'). With no filter it returns empty text, so callers place it
        /// after a complete condition, such as WHERE 1=1.
        /// </summary>
        public string GetCompaniesAsSqlInParameter(string sqlInColumn)
        {
            if (companies != null && companies.Any())
            {
                var companyNames = string.Join(",", companies.Select(y => "'" + y.Key.Replace("'", "''") + "'"));
                return "AND "+ sqlInColumn + " IN (" + companyNames+ ")";                
            }
            return string.Empty;
        }        

        /// <summary>
        /// Highest version string found by GetVeeamProductVersion. It is set on each
        /// CollectBackupJobs call and passed to every BackupData populate call.
        /// </summary>
        public string ProductVersion { get; private set; }

        /// <summary>
        /// Fetches clients from Veeam
        /// </summary>
        private void CollectClients(SQLUtils connection)
        {
            SqlCommand sqlCommand = null;
            const string clientCaptureTableName = "client";

            // The client query depends on _version. Version5 and Version6 return a
            // proprietary_client_type column, and Version7 also applies the company filter in SQL.
            // The default query omits the type, so GetClientDataFromSQLReader falls back to 1.
            if (_captureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();
                switch (_version)
                {
                    case VeeamSPC.ProductVersion.Version5:
                        sqlCommand.CommandText = @"
                        SELECT DISTINCT VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)                        
                        UNION
                        SELECT DISTINCT a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.AgentID
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";
                        break;
                    case VeeamSPC.ProductVersion.Version6:
                        sqlCommand.CommandText = @"
                        SELECT DISTINCT VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        OrganizationName AS CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT DISTINCT a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Organization c WITH (NOLOCK) ON c.ID = pc.OrganizationID";
                        break;
                    case VeeamSPC.ProductVersion.Version7:
                        sqlCommand.CommandText = $@"
                        SELECT distinct VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        OrganizationName AS CompanyName,
                        1 AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT distinct a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        org.[Name] AS CompanyName,
                        pc.[EndpointSourceType] AS [proprietary_client_type]
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Organization org WITH (NOLOCK) ON org.ID = pc.OrganizationID
                        WHERE 1=1
                        {GetCompaniesAsSqlInParameter("org.Name")}";
                        break;
                    default:
                        sqlCommand.CommandText = @"
                        SELECT distinct VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT distinct a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";
                        break;
                }
                Logger.LogInfo("VeeamSPC: Fetching clients...");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            DbDataReader dataReader = null;

            try
            {
                dataReader = GetReader(sqlCommand, clientCaptureTableName);
            }
            catch
            {
                //if exception, we might be backing up a SPC version 5 server, try legacy query
                sqlCommand.CommandText = @"
                        SELECT distinct VmInstanceUid AS instance_uid,
                        VmName AS [name],
                        VmHierarchyFullRef AS hierarchy_ref,
                        CompanyName
                        FROM VeeamBR.ProtectedVm WITH (NOLOCK)
                        UNION
                        SELECT distinct a.AgentID AS instance_uid,
                        a.[Name] AS [name],
                        a.[Version] AS hierarchy_ref,
                        c.[Name] AS CompanyName
                        FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                        LEFT JOIN VeeamBR.Agent a WITH (NOLOCK) ON a.AgentID = pc.SourceVacAgentId
                        LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company";
                Logger.LogInfo(sqlCommand.CommandText);
                dataReader = GetReader(sqlCommand, clientCaptureTableName);
                // Setting Legacy here makes CollectRegularBackupJobs use the Vbr-prefixed task
                // tables and skip its agent-task part. It also sends the merge and restore point
                // queries to their default branches.
                _version = VeeamSPC.ProductVersion.Legacy;
            }
            while (dataReader.Read())
            {
                // Each row is saved to capture under the original identity, through
                // ImpersonationUtils, before it is turned into a client.
                if (_captureMode == Capture.Capture)
                {
                    ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(clientCaptureTableName, dataReader));
                }

                // Each row becomes a ClientData and then, subject to the company filter, a Client
                // entry in _clients.
                var clientData = GetClientDataFromSQLReader(dataReader);
                ProcessClientData(ref clientData);

            }
            dataReader.Close();


        }

        /// <summary>
        /// Collects completed session tasks. Restore Point tasks are also considered tasks.
        /// </summary>
        private void CollectRegularBackupJobs(SQLUtils connection)
        {
            if (_version == VeeamSPC.ProductVersion.Version6 || _version == VeeamSPC.ProductVersion.Version7)
            {
                // SPC 6.5+ version doesn't save 'backup policy instance' needed to restore data here. It became available in Restore Point Collection
                return;
            }
            // These two task queries use the bounds converted from UTC into _timeZone. The
            // agent-task query further down formats the UTC bounds unconverted.
            DateTime fd = TimeZoneInfo.ConvertTimeFromUtc(this._fromDateTime, this._timeZone);
            DateTime td = TimeZoneInfo.ConvertTimeFromUtc(this._toDateTime, this._timeZone);

            SqlCommand sqlCommand = null;

            if (_captureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();

                // Version5 reads JobSessionTask, JobSession and Job, and Legacy reads the
                // Vbr-prefixed tables. Both exclude Daily and Monthly schedules, which the merge
                // pass collects for these versions, so no task lands in both passes.
                if (_version == VeeamSPC.ProductVersion.Version5) { 
                    sqlCommand.CommandText = $@"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.JobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.JobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{DateTimeToSqlString(td)}'
                  AND js.result >= 0
                  AND j.schedule_type != 'Daily' AND j.schedule_type != 'Monthly'";
                } else
                {
                    sqlCommand.CommandText = $@"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{DateTimeToSqlString(td)}'
                  AND js.result >= 0
                  AND j.schedule_type != 'Daily' AND j.schedule_type != 'Monthly'";
                }
                Logger.LogInfo("VeeamSPC: Fetching job tasks...");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            const string captureTableName = "regularjob";
            var reader = GetReader(sqlCommand, captureTableName);
            // Tracks file-copy sessions as session id to client to tally. ReadJobs fills it, and
            // the loop below turns each tally into extra events on the matching job.
            var copyJobDict = new Dictionary<string, Dictionary<string, FileCopyJob>>();
            ReadJobs(reader, ref _backupJobs, copyJobDict, captureTableName);
            // For each tallied session and client still present in _backupJobs, the kept failure
            // messages and a summary are appended as events numbered after the job's highest
            // ordinal.
            foreach (var fileCopyJob in copyJobDict)
            {
                if (_backupJobs.ContainsKey(fileCopyJob.Key))
                {
                    var jobs = _backupJobs[fileCopyJob.Key];
                    foreach (var copyJob in fileCopyJob.Value)
                    {
                        if (jobs.ContainsKey(copyJob.Key))
                        {
                            var job = jobs[copyJob.Key];
                            // Same numbering rule as in AddBackupJob. A job with no events gives a
                            // base of 1, so AddCopyJobMessages numbers its events from 2. A
                            // highest ordinal of 3 gives 4, 5 and so on.
                            var maxOrdinal = job.BackupEvent.Max(be => be.Ordinal);
                            var ordinal = 1;
                            if (maxOrdinal != null)
                            {
                                ordinal = (int) maxOrdinal;
                            }
                            AddCopyJobMessages(job, copyJob.Value, ordinal);   
                        }
                    }
                }
            }

            #region ConvertedAgentTask Collector

            // The agent-task query is skipped for Legacy.
            if (_version == VeeamSPC.ProductVersion.Legacy)
            {
                return;
            }
            // restrict time window for agent tasks to session times only. we don't want unnecesary data like deleted restore points or not expiration happened in given period
            if (_captureMode != Capture.Playback)
            {
                // The command object from the task query is reused; in Playback it stays null and
                // GetReader ignores it. DurationTicks are 100-ns units, so dividing by 10,000,000
                // gives seconds: 36,000,000,000 ticks is 3,600 s. Rows need an agent with a last
                // restore point date and a creation-plus-duration time inside the UTC window.
                sqlCommand.CommandText = $@"
                  SELECT distinct rp.RestorePointUid AS id
                      ,rp.BackupedItems
                      ,DATEADD(SECOND, -rp.DurationTicks/10000000, rp.CreationDateUtc) AS BackupDateUtc
                      ,rp.CreationDateUtc AS CompletionTimeUtc
                      ,rp.DurationTicks / 10000000 AS Duration
                      ,rp.RestorePointSize AS BackupSize
                      ,rp.SessionState AS [status]
                      ,rp.SessionNote
                      ,rp.DeletionDate
                      ,a.[Name] AS [object_name]
                      ,0 AS backup_mode
                      ,0 AS job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,c.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.Agent a WITH (NOLOCK)
                  LEFT JOIN VeeamBR.VawRestorePoints rp WITH (NOLOCK)  ON rp.AgentId = a.AgentID
                  LEFT JOIN VeeamBR.[Backup] b WITH (NOLOCK)  ON b.job_uid = rp.JobUid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = b.server_id
                  LEFT JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON pc.AgentID = rp.AgentId
                  LEFT JOIN VeeamBR.Company c WITH (NOLOCK) ON c.ID = pc.Company
                  WHERE a.VawLastRestorPointDate IS NOT NULL
                  AND DATEADD(SECOND, rp.DurationTicks/10000000, rp.CreationDateUtc) >= '{DateTimeToSqlString(_fromDateTime)}' AND DATEADD(SECOND, rp.DurationTicks/10000000, rp.CreationDateUtc) <= '{DateTimeToSqlString(_toDateTime)}'";
            }

            const string agentJobCaptureTableName = "agentjob";
            reader = GetReader(sqlCommand, agentJobCaptureTableName);
            // Shares copyJobDict with the task query, so agent rows receive the file-copy session
            // ids already tallied.
            ReadAgentJobs(reader, ref _backupJobs, copyJobDict, agentJobCaptureTableName);

            #endregion
        }

        /// <summary>
        /// Loads agent backup sessions for Version6 and Version7 straight into _backupJobs through
        /// ReadAgentJobs. Both query variants compare against the UTC bounds unconverted, with no
        /// time zone conversion.
        /// </summary>
        private void CollectAgentBackupJobs(SQLUtils connection)
        {
            var fromDateTime = TimeZoneInfo.ConvertTimeFromUtc(this._fromDateTime, this._timeZone);
            var toDateTime = TimeZoneInfo.ConvertTimeFromUtc(this._toDateTime, this._timeZone);

            SqlCommand sqlCommand = null;
            var copyjobs = new Dictionary<string, Dictionary<string, FileCopyJob>>();
            if (_captureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();

                // Version7 rebuilds one row per endpoint session from property rows. The first CTE
                // keeps six named properties of sessions created in the window, and the second
                // folds them into one row per entity with MAX(CASE ...). The id joins the job,
                // endpoint and session ids.
                if (_version == VeeamSPC.ProductVersion.Version7)
                {
                    var queryVeeam73 = @"
                    -- Common Table Expression (CTE) to pivot properties
                     ;WITH PivotedProperties AS (
                         SELECT 
                             oepv.EntityId,
                             oetp.EntityTypePropertySystemName,
                             oepv.Value
                         FROM 
                             VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
                         INNER JOIN 
                             VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
                             ON sessions.EntityId = oepv.EntityId
                         INNER JOIN 
                             VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
                             ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
                         WHERE 
                             oepv.IsDeleted = 0 
                             AND sessions.TimeCreated >= '{0}'
                             AND sessions.TimeCreated <= '{1}'
                             AND oetp.EntityTypePropertySystemName IN (
                                 'Veeam.Entity.Property.EndpointJobSession.StartTimeUtc',
                                 'Veeam.Entity.Property.EndpointJobSession.EndTimeUtc',
                                 'Veeam.Entity.Property.EndpointJobSession.Duration',
                                 'Veeam.Entity.Property.EndpointJobSession.Result',
                                 'Veeam.Entity.Property.EndpointJobSession.FailureMessage',
                                 'Veeam.Entity.Property.EndpointJobSession.BackedUpSize'
                             )
                     ),
                     Pivoted AS (
                         SELECT 
                             EntityId,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.StartTimeUtc' 
                                     THEN TRY_CAST(REPLACE(LEFT(Value, 19), 'T', ' ') AS DATETIME) 
                                 END
                             ) AS BackupDateUtc,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.EndTimeUtc' 
                                     THEN TRY_CAST(REPLACE(LEFT(Value, 19), 'T', ' ') AS DATETIME) 
                                 END
                             ) AS CompletionTimeUtc,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.Duration' 
                                     THEN DATEDIFF(
                                             SECOND, 
                                             '00:00:00', 
                                             TRY_CAST(LEFT(Value, 8) AS TIME)
                                             ) 
                                 END
                             ) AS Duration,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.FailureMessage' 
                                     THEN Value 
                                 END
                             ) AS SessionNote,		                   
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.Result' 
                                     THEN Value 
                                 END
                             ) AS Result,
                             MAX(
                                 CASE 
                                     WHEN EntityTypePropertySystemName = 'Veeam.Entity.Property.EndpointJobSession.BackedUpSize' 
                                     THEN TRY_CAST(Value AS BIGINT)
                                 END
                             ) AS BackedUpSize                           
                         FROM 
                             PivotedProperties WITH (NOLOCK) 
                         GROUP BY 
                             EntityId
                     )
                     SELECT DISTINCT
                         CONCAT(cpj.InstanceUid, '_', cpj.SourceEndpointUid, '_', sessions.EntityId) AS id,
                         pc.EndpointUid AS AgentID,
                         pc.EndpointName AS [object_name],
                         COALESCE(sv.Name, vbra.Name) AS [host_name],
                         sv.[type],
                         cpj.BackupSource AS BackupedItems,
                         CASE WHEN Result = 'Success' THEN 0 ELSE 2 END AS [status],
                         p.SessionNote AS SessionNote,
                         cpj.BackupPolicyId AS retention_policy,
                         p.BackupDateUtc,
                         p.CompletionTimeUtc,
                         p.Duration,
                         ISNULL(vrp.BackupSize, 0) AS BackupSize,
                         ISNULL(p.BackedUpSize, 0) AS BackedUpSize,
                         ISNULL(vrp.CompressionRatio, 0) AS CompressionRatio,
                         ISNULL(vrp.DeduplicationRatio, 0) AS DeduplicationRatio,
                         cpj.BackupMode AS backup_mode,
                         cpj.EndpointSourceType AS SourceType,
                         COALESCE(b.[name], cpj.JobName) AS name,
                         COALESCE(b.JobType, 4000) AS job_type,
                         COALESCE(b.[name], cpj.JobName) AS policyName,
                         COALESCE(b.[name], cpj.JobName) AS scheduleName,
                         o.[Name] AS CompanyName,
                         pc.[Local],
                         pc.Cloud,
                         vrp.IsIncremental AS IsIncremental
                     FROM 
                         VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                     INNER JOIN 
                         VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) 
                         ON (pc.VacManagedAgentId = cpj.AgentId 
                         OR pc.SourceVacAgentId = cpj.AgentId) 
                         AND pc.SourceEndpointUid = cpj.SourceEndpointUid
                     LEFT JOIN 
                         VeeamBR.VbrBackup b WITH (NOLOCK) 
                         ON b.name = cpj.JobName
                     LEFT JOIN 
                         VeeamBR.VbrServer sv WITH (NOLOCK) 
                         ON b.ServerId = sv.Id
                     INNER JOIN 
                         VeeamBR.Organization o WITH (NOLOCK) 
                         ON o.ID = cpj.OrganizationID
                     INNER JOIN 
                         VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
                         ON cpj.AgentId = sessions.AgentId
                      LEFT JOIN
	                    VeeamBR.Agent vbra WITH (NOLOCK) 
		                    ON vbra.AgentID = sessions.AgentId
                     INNER JOIN 
                         Pivoted p WITH (NOLOCK) 
                         ON p.EntityId = sessions.EntityId
                     LEFT JOIN 
                         VeeamBR.VbrRestorePoint vrp WITH (NOLOCK)
                         ON vrp.BackupUid = b.InstanceUid
                         AND vrp.BackupDateUtc >= p.BackupDateUtc 
                         AND vrp.BackupDateUtc <= p.CompletionTimeUtc
                     WHERE
                         p.BackupDateUtc IS NOT NULL
                         AND p.BackupDateUtc >= '{0}'
                         AND p.BackupDateUtc <= '{1}'
                         {2}
                     ORDER BY 
                        p.BackupDateUtc;
                ";

                    // string.Format fills {0}, {1} and {2} with the UTC bounds and the company
                    // filter, so any literal brace added to this query must be doubled. Timestamps
                    // keep their first 19 characters with 'T' swapped for a space before the cast.
                    // Durations read the first 8 characters as a TIME, so "01:02:03" becomes 3,723
                    // seconds. Any Result other than 'Success' maps to status 2.
                    sqlCommand.CommandText = string.Format(queryVeeam73, DateTimeToSqlString(this._fromDateTime), DateTimeToSqlString(this._toDateTime), GetCompaniesAsSqlInParameter("o.Name"));
                } else
                {
                    // For Version6, three sources are unioned, each limited to the UTC window.
                    // They are active agent restore points, last job runs with LastJobResult above
                    // 0, and undeleted restore points of the protecting jobs' backups. UNION drops
                    // rows that are identical in every column.
                    sqlCommand.CommandText = $@"
                    SELECT distinct vrp.RestorePointUid AS id
                      ,a.AgentID AS AgentID
                      ,a.[Name] AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,vrp.BackupSource AS BackupedItems
                      ,0 AS [status]
                      ,'' AS SessionNote
                      ,j.retention_policy
                      ,vrp.BackupDateUtc
                      ,vrp.CreationTimeUtc AS CompletionTimeUtc
                      ,DATEDIFF(ss, vrp.BackupDateUtc, vrp.CreationTimeUtc) AS Duration
                      ,vrp.BackupSize
                      ,0 AS CompressionRatio
                      ,0 AS DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,0 AS [Local]
                      ,0 AS Cloud
                  FROM VeeamBR.Agent a WITH (NOLOCK)
                  JOIN VeeamBR.VbrAgentRestorePointActive vrp WITH (NOLOCK) ON vrp.AgentID = a.ID
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vrp.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = a.Location
                  WHERE vrp.BackupDateUtc >= '{DateTimeToSqlString(_fromDateTime)}' AND vrp.BackupDateUtc <= '{DateTimeToSqlString(_toDateTime)}'
                  UNION
                  SELECT distinct cpj.InstanceUid AS id
                      ,pc.EndpointUid AS AgentID
                      ,pc.EndpointName AS [object_name]
                      ,NULL AS [host_name]
                      ,NULL AS [type]
                      ,cpj.BackupSource AS BackupedItems
                      ,cpj.LastJobResult AS [status]
                      ,cpj.LastJobRunNote AS SessionNote
                      ,cpj.BackupPolicyId AS retention_policy
                      ,cpj.LastJobRunDateUtc AS BackupDateUtc
                      ,cpj.LastJobRunDateUtc AS CompletionTimeUtc
                      ,0 AS Duration
                      ,cpj.BackupSizeBytes AS BackupSize
                      ,0 AS CompressionRatio
                      ,0 AS DeduplicationRatio
                      ,0 AS usn
                      ,cpj.BackupMode AS backup_mode
                      ,cpj.EndpointSourceType AS SourceType
                      ,b.[name]
                      ,b.job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                  JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                  JOIN VeeamBR.VbrBackup b WITH (NOLOCK) ON b.name = cpj.JobName
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = cpj.OrganizationID
                  WHERE cpj.LastJobResult > 0
                  AND cpj.LastJobRunDateUtc >= '{DateTimeToSqlString(_fromDateTime)}' AND cpj.LastJobRunDateUtc <= '{DateTimeToSqlString(_toDateTime)}'
                  UNION
                  SELECT distinct vrp.InstanceUid AS id
                      ,pc.EndpointUid AS AgentID
                      ,pc.EndpointName AS [object_name]
                      ,NULL AS [host_name]
                      ,NULL AS [type]
                      ,cpj.BackupSource AS BackupedItems
                      ,0 AS [status]
                      ,'' AS SessionNote
                      ,cpj.BackupPolicyId AS retention_policy
                      ,vrp.BackupDateUtc
                      ,vrp.BackupDateUtc AS CompletionTimeUtc
                      ,0 AS Duration
                      ,vrp.BackupSize
                      ,vrp.CompressionRatio
                      ,vrp.DeduplicationRatio
                      ,vrp.usn
                      ,cpj.BackupMode AS backup_mode
                      ,cpj.EndpointSourceType AS SourceType
                      ,b.[name]
                      ,b.job_type
                      ,b.[name] AS policyName
                      ,b.[name] AS scheduleName
                      ,o.[Name] AS CompanyName
                      ,pc.[Local]
                      ,pc.Cloud
                  FROM VeeamBR.ProtectedComputers pc WITH (NOLOCK)
                  JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                  JOIN VeeamBR.VbrBackup b WITH (NOLOCK) ON b.name = cpj.JobName
                  JOIN VeeamBR.VbrRestorePoint vrp WITH (NOLOCK) ON vrp.BackupUid = b.instance_uid
                  JOIN VeeamBR.Organization o WITH (NOLOCK) ON o.ID = cpj.OrganizationID
                  WHERE vrp.BackupDateUtc >= '{DateTimeToSqlString(_fromDateTime)}' AND vrp.BackupDateUtc <= '{DateTimeToSqlString(_toDateTime)}'
                  AND vrp.DeletionDate IS NULL
                ";
                }

                Logger.LogInfo("VeeamSPC: Fetching agent backup jobs...");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            const string agentJobCaptureTableName = "agentjob";
            var reader = GetReader(sqlCommand, agentJobCaptureTableName);

            ReadAgentJobs(reader, ref _backupJobs, copyjobs, agentJobCaptureTableName);
        }
        
        
        /// <summary>
        /// Default success event for a job with no messages. JobKey and Ordinal are left unset, and
        /// the caller adds the event to the job's BackupEvent list.
        /// </summary>
        private BackupEvent CreateBackupEvent(long? eventDate)
        {
            return new BackupEvent()
                       {
                           EventDate = eventDate,
                           MessageText = "Request completed successfully.",
                           ErrorCount = 0,
                           ErrorSet = 0
                       };
        }
        /// <summary>
        /// Collects session tasks(for merging) according to the start/end dates.
        /// </summary>
        private void CollectRegularBackupJobsForMerge(SQLUtils connection)
        {
            // Uses the same local-time bounds as the regular task query.
            var fd = TimeZoneInfo.ConvertTimeFromUtc(this._fromDateTime, this._timeZone);
            var td = TimeZoneInfo.ConvertTimeFromUtc(this._toDateTime, this._timeZone);

            SqlCommand sqlCommand = null;

            if (_captureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();

                // Version5 and the default branch keep only Daily and Monthly schedules. Version6
                // and Version7 take every schedule, and Version7 also applies the company filter
                // in SQL.
                switch (_version)
                {
                    case VeeamSPC.ProductVersion.Version5:
                        sqlCommand.CommandText = $@"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.JobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.JobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{DateTimeToSqlString(td)}'
                  AND js.result >= 0
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";
                        break;
                    case VeeamSPC.ProductVersion.Version6:
                        sqlCommand.CommandText = $@"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,vm.OrganizationName AS CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{DateTimeToSqlString(td)}'
                  AND js.result >= 0";
                        break;
                    case VeeamSPC.ProductVersion.Version7:
                        // The transferred size needs two property lookups. The entity whose
                        // SystemName value is 'BackupSessionTask:' plus the task uid is found
                        // first, then its Transferred value is cast to BIGINT, with 0 when
                        // missing. Object names fall back from the protected VM to the VM restore
                        // point.
                        sqlCommand.CommandText = $@"
                      SELECT distinct jst.InstanceUid AS id
	                    ,js.InstanceUid AS session_id
	                    ,jst.RecordDatetime
	                    ,jst.VmUid
	                    ,COALESCE(vm.VmName,vmrp.VmName) AS [object_name]
	                    ,bs.[name] AS [host_name]
	                    ,bs.[type]
	                    ,jst.[status]
	                    ,js.SessionAlgorithm AS session_algorithm
	                    ,cpj.LastJobRunNote AS failure_message
	                    ,jst.StartTime AS start_time
	                    ,jst.duration
	                    ,ISNULL(cpj.BackupSizeBytes, 0) AS backedup_size
	                    ,CAST(ISNULL(transfSize.Value, 0) AS BIGINT) AS transferred_size
	                    ,j.usn
	                    ,cpj.BackupMode as backup_mode
	                    ,j.SourceType
	                    ,j.[name]
	                    ,js.JobType AS job_type
	                    ,'' as job_details
	                    ,j.[name] AS policyName
	                    ,j.[name] AS scheduleName
	                    ,org.Name AS CompanyName
                    FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                    JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id = jst.JobSessionId
                    JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.JobId
                    LEFT JOIN (
	                    (SELECT 
		                    oepv.EntityId,
		                    oepv.Value
	                    FROM 
		                    VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
		                    ON sessions.EntityId = oepv.EntityId
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
		                    ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
	                    WHERE oetp.EntityTypePropertySystemName = 'Veeam.Entity.Property.SystemName')
                    ) AS objectEntity
                    ON 'BackupSessionTask:' + CAST(jst.InstanceUid AS nvarchar(36)) = objectEntity.Value
                    LEFT JOIN (
	                    (SELECT 
		                    oepv.EntityId,
		                    oepv.Value
	                    FROM 
		                    VeeamBP.ObjectEntity sessions WITH (NOLOCK) 
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityPropertyValue oepv WITH (NOLOCK)  
		                    ON sessions.EntityId = oepv.EntityId
	                    INNER JOIN 
		                    VeeamBP.ObjectEntityTypeProperty oetp WITH (NOLOCK)   
		                    ON oepv.EntityTypePropertyId = oetp.EntityTypePropertyId
	                    WHERE oetp.EntityTypePropertySystemName = 'Veeam.Entity.Property.BackupSessionTask.Transferred')
                    ) AS transfSize
                    ON transfSize.EntityId = objectEntity.EntityId
                    LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.VmUid
                    LEFT JOIN VeeamBR.VbrVmRestorePoint vmrp WITH (NOLOCK) ON vmrp.VmUid = jst.VmUid
                    LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.ServerId
                    LEFT JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.AgentId = bs.AgentGuid
                    LEFT JOIN VeeamBR.Agent ag WITH (NOLOCK) ON bs.AgentId = ag.ID
                    LEFT JOIN VeeamBR.VbrServer sv WITH (NOLOCK) ON ag.ID = sv.AgentID
                    LEFT JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON ag.AgentID = COALESCE(pc.SourceVacAgentId, pc.VacManagedAgentId)
                    LEFT JOIN VeeamBR.Organization org  WITH (NOLOCK) ON org.ID = COALESCE(vm.OrganizationID, pc.OrganizationID)
                    WHERE DATEADD(SECOND,js.duration, js.StartTime) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.StartTime) <= '{DateTimeToSqlString(td)}'
                    {  GetCompaniesAsSqlInParameter("org.Name")}
	                AND js.result >= 0";
                        break;
                    default:
                        sqlCommand.CommandText = $@"
                    SELECT distinct jst.instance_uid AS id
                      ,js.instance_uid AS session_id
                      ,jst.record_datetime
                      ,jst.vm_uid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,jst.[status]
                      ,js.session_algorithm
                      ,jst.failure_message
                      ,jst.start_time
                      ,jst.duration
                      ,js.backedup_size
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,js.job_type
                      ,js.job_details
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.VbrJobSessionTask jst WITH (NOLOCK)
                  JOIN VeeamBR.VbrJobSession js WITH (NOLOCK) ON js.id= jst.job_session_id
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.id = js.job_id
                  LEFT JOIN VeeamBR.ProtectedVm vm WITH (NOLOCK) ON vm.VmInstanceUid = jst.vm_uid
                  LEFT JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE DATEADD(SECOND,js.duration, js.start_time) >= '{DateTimeToSqlString(fd)}' AND DATEADD(SECOND,js.duration, js.start_time) <= '{DateTimeToSqlString(td)}'
                  AND js.result >= 0
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";
                        break;
                }
                Logger.LogInfo("VeeamSPC: Fetching job tasks for merge...");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            const string captureTableName = "regularjobformerge";
            var reader = GetReader(sqlCommand, captureTableName);
            var copyJobDict = new Dictionary<string, Dictionary<string, FileCopyJob>>();
            // Fills _backupJobsForMerge, not _backupJobs, so these jobs skip the split in
            // CollectBackupJobs and are settled in this method.
            ReadJobs(reader, ref _backupJobsForMerge, copyJobDict, captureTableName);
            foreach (var fileCopyJob in copyJobDict)
            {
                if (_backupJobsForMerge.ContainsKey(fileCopyJob.Key))
                {
                    var jobs = _backupJobsForMerge[fileCopyJob.Key];
                    foreach (var copyJob in fileCopyJob.Value)
                    {
                        if (jobs.ContainsKey(copyJob.Key))
                        {
                            var job = jobs[copyJob.Key];
                            var maxOrdinal = job.BackupEvent.Max(be => be.Ordinal);
                            var ordinal = 1;
                            if (maxOrdinal != null)
                            {
                                ordinal = (int)maxOrdinal;
                            }
                            AddCopyJobMessages(job, copyJob.Value, ordinal);
                        }
                    }
                }
            }
            // Settles each merge session. The lookup key is client name + Description + policy
            // name, while CollectRestorePointsForMerge keys by object name + short date + policy
            // name. A hit therefore needs Description to equal that short date text for the same
            // object and policy.
            foreach (var job in _backupJobsForMerge.Values)
            {
                if (job.Count == 1)
                {
                    foreach (var backupJob in job.Values)
                    {
                        // Single-client case: on a restore point hit, the job takes the restore
                        // point's sizes and is stored whole under its own key.
                        var key = backupJob.ClientName + backupJob.Description + backupJob.PolicyName;
                        if (_restorePoints.ContainsKey(key))
                        {
                            // ByteCount and BytesBackedUp both take the restore point's backed-up
                            // size. For example, 8,000 bytes with dedup 2 and compression 4 gives
                            // 4,000 and then 1,000.
                            backupJob.ByteCount = _restorePoints[key].BytesBackedup;
                            backupJob.BytesBackedUp = backupJob.ByteCount;
                            // As in AddBackupJob, a zero ratio from the restore point leaves
                            // the derived value unset.
                            if (_restorePoints[key].DeduplicationRatio > 0)
                            {
                                backupJob.BytesPostDedup = backupJob.ByteCount/_restorePoints[key].DeduplicationRatio;
                            }
                            if (_restorePoints[key].CompressionRatio > 0)
                            {
                                backupJob.BytesCompressed = backupJob.BytesPostDedup/_restorePoints[key].CompressionRatio;
                            }
                        }
                        if (backupJob.BackupEvent.Count == 0)
                        {
                            var be = CreateBackupEvent(backupJob.StartDate + backupJob.JobDuration);
                            backupJob.BackupEvent.Add(be);
                        }
                        if (_clients.ContainsKey(backupJob.ClientName) && _clients[backupJob.ClientName].Count > 1)
                        {
                            backupJob.ClientName = backupJob.ClientName + "_" + backupJob.GroupSession;
                        }
                        _allBackupJobs[backupJob.Key] = backupJob;
                    }
                    continue;
                }
                // singleChild stays true only while no child has matched a restore point. Matched
                // children keep their restore point sizes. Unmatched children lose their sizes and
                // feed the parent's span. Once any child matches, no parent is built, and a parent
                // cloned earlier is dropped by the check after the loop.
                BackupJob combinedJob = null;
                long jobStart = long.MaxValue;
                // Holds the latest child end, not a duration; the duration is derived after the
                // loop. Starts 100 and 120 with ends 160 and 200 give 200 - 100 = 100.
                long jobDuration = 0;
                bool singleChild = true;
                foreach (var backupJob in job.Values)
                {
                    var key = backupJob.ClientName + backupJob.Description + backupJob.PolicyName;
                    if (_restorePoints.ContainsKey(key))
                    {
                        singleChild = false;
                        backupJob.ByteCount = _restorePoints[key].BytesBackedup;
                        backupJob.BytesBackedUp = backupJob.ByteCount;
                        if (_restorePoints[key].DeduplicationRatio > 0)
                        {
                            backupJob.BytesPostDedup = backupJob.ByteCount/_restorePoints[key].DeduplicationRatio;
                        }
                        if (_restorePoints[key].CompressionRatio > 0)
                        {
                            backupJob.BytesCompressed = backupJob.BytesPostDedup/_restorePoints[key].CompressionRatio;
                        }
                    }
                    else
                    {
                        if (combinedJob == null && singleChild) combinedJob = CloneBackupJob(backupJob);
                        backupJob.ByteCount = null;
                        backupJob.BytesBackedUp = null;
                        backupJob.BytesProtected = null;
                        if (backupJob.StartDate < jobStart)
                        {
                            jobStart = (long)backupJob.StartDate;
                        }
                        var end = (long)backupJob.StartDate + (long)backupJob.JobDuration;
                        if (end > jobDuration)
                        {
                            jobDuration = end;
                        }
                    }
                    if (_clients.ContainsKey(backupJob.ClientName) && _clients[backupJob.ClientName].Count > 1)
                    {
                        backupJob.ClientName = backupJob.ClientName + "_" + backupJob.GroupSession;
                    }
                    // The key is extended after any suffix, as in CollectBackupJobs, so the
                    // children of one session get distinct keys.
                    backupJob.Key = backupJob.Key + backupJob.ClientName;
                    if (backupJob.BackupEvent.Count == 0)
                    {                        
                        var be = CreateBackupEvent(backupJob.StartDate + backupJob.JobDuration);
                        backupJob.BackupEvent.Add(be);
                    }
                    else
                    {
                        foreach (var be in backupJob.BackupEvent)
                        {
                            be.JobKey = backupJob.Key;
                        }
                    }
                    _allBackupJobs[backupJob.Key] = backupJob;
                }
                // Built only when no child matched, in which case the parent spans every child.
                // Registration and suffixing follow CollectBackupJobs.
                if (combinedJob != null && singleChild)
                {
                    combinedJob.StartDate = jobStart;
                    combinedJob.JobDuration = jobDuration - jobStart;
                    combinedJob.GroupDate = combinedJob.StartDate;
                    combinedJob.GroupDuration = combinedJob.JobDuration;
                    var be = CreateBackupEvent(combinedJob.StartDate + combinedJob.JobDuration);
                    combinedJob.BackupEvent.Add(be);
                    var client = new Client();
                    client.ClientName = combinedJob.ClientName;
                    client.Contact = combinedJob.GroupSession;
                    client.ProprietaryClientType = CollectorUtility.GetProprietaryClientType(1);
                    client.CanonicalClientType = CollectorUtility.GetCanonicalClientType(1);
                    if (!_clients.ContainsKey(client.ClientName)) _clients[client.ClientName] = new Dictionary<string, Client>();
                    _clients[client.ClientName][client.Contact] = client;
                    if (_clients.ContainsKey(combinedJob.ClientName) && _clients[combinedJob.ClientName].Count > 1)
                    {
                        combinedJob.ClientName = combinedJob.ClientName + "_" + combinedJob.GroupSession;
                    }
                    _allBackupJobs[combinedJob.Key] = combinedJob;
                }
            }

            // Both are emptied once consumed. Another CollectBackupJobs on this instance refills
            // them.
            _restorePoints.Clear();
            _backupJobsForMerge.Clear();
        }
        /// <summary>
        /// Collects Restore Point data that is used for merging backups.
        /// </summary>
        private void CollectRestorePointsForMerge(SQLUtils connection)
        {
            // The restore point window is one day wider on each side than the job window and is
            // converted to _timeZone. A one-day request, after the four-hour widening, searches
            // three days and four hours.
            var startdate = TimeZoneInfo.ConvertTimeFromUtc(_fromDateTime.AddDays(-1), this._timeZone);
            var enddate = TimeZoneInfo.ConvertTimeFromUtc(_toDateTime.AddDays(1), this._timeZone);

            SqlCommand sqlCommand = null;

            if (_captureMode != Capture.Playback)
            {
                sqlCommand = connection.CreateCommand();

                // Version5 and the default branch limit restore points to Daily and Monthly jobs,
                // like their merge queries. Version6 takes every job.
                switch (_version)
                {
                    case VeeamSPC.ProductVersion.Version5://Note : In following version, the restore point table columns are in different letter cases so fields have been mapped accordingly.
                        sqlCommand.CommandText = $@"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.RestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.Job j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{DateTimeToSqlString(startdate)}' AND rp.BackupDateUtc <= '{DateTimeToSqlString(enddate)}'
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";
                        break;
                    case VeeamSPC.ProductVersion.Version6:
                        sqlCommand.CommandText = $@"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.[name] AS scheduleName
                      ,vm.OrganizationName AS CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.VbrRestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{DateTimeToSqlString(startdate)}' AND rp.BackupDateUtc <= '{DateTimeToSqlString(enddate)}'";
                        break;
                    case VeeamSPC.ProductVersion.Version7:
                        // Version7 selects restore points by VM completion time rather than backup
                        // date. The commented line is sent as an SQL comment with its values
                        // filled in. The company filter on the next line still applies because the
                        // SQL comment ends at the line break.
                        sqlCommand.CommandText = $@"
                      SELECT DISTINCT 
                           rp.InstanceUid AS id
                          ,vrp.VmUid as VmInstanceUid
                          ,vrp.VmName AS [object_name]
                          ,bs.[name] AS [host_name]
                          ,bs.[type]
                          ,j.[status]
                          ,rp.BackupDateUtc
                          ,vrp.CompletionTimeUtc
                          ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                          ,rp.BackupSize
                          ,rp.CompressionRatio
                          ,rp.DeduplicationRatio
                          ,j.usn
                          --,pc.BackupModes as backup_mode
                          ,cpj.BackupMode AS backup_mode
                          ,j.SourceType
                          ,COALESCE(j.[name], bkp.[name]) AS name
                          ,COALESCE(j.[type], bkp.JobType) AS job_type
                          ,COALESCE(j.[name], bkp.[name]) AS policyName
                          ,COALESCE(j.[name], bkp.[name]) AS scheduleName
                          ,org.Name AS CompanyName	
                    FROM VeeamBR.VbrRestorePoint rp WITH (NOLOCK)
                    LEFT JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.RestorePointUid = rp.InstanceUid
                    JOIN [VeeamBR].[VbrBackup] bkp WITH (NOLOCK) ON rp.BackupUid = bkp.InstanceUid
                    LEFT JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.InstanceUid = bkp.JobUid
                    JOIN VeeamBR.VbrServer sv WITH (NOLOCK) ON bkp.ServerId = sv.Id
                    JOIN VeeamBR.Agent ag WITH (NOLOCK) ON sv.AgentId = ag.ID
                    JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = bkp.ServerId
                    JOIN VeeamBR.ProtectedComputers pc WITH (NOLOCK) ON (pc.SourceVacAgentId = ag.AgentID OR pc.VacManagedAgentId = ag.AgentID)
                    LEFT JOIN VeeamBR.ComputersProtectingJobs cpj WITH (NOLOCK) ON cpj.EndpointUid = pc.EndpointUid
                    JOIN VeeamBr.Organization org WITH (NOLOCK) ON  pc.OrganizationID = org.ID
                    WHERE vrp.CompletionTimeUtc  >= '{DateTimeToSqlString(startdate)}' AND vrp.CompletionTimeUtc  <= '{DateTimeToSqlString(enddate)}'
                    -- OR rp.BackupDateUtc >= '{DateTimeToSqlString(startdate)}' AND rp.BackupDateUtc <= '{DateTimeToSqlString(enddate)}'
                    {GetCompaniesAsSqlInParameter("org.Name")}";
                        break;
                    default:
                        sqlCommand.CommandText = $@"
                    SELECT distinct rp.InstanceUid AS id
                      ,vm.VmInstanceUid
                      ,vm.VmName AS [object_name]
                      ,bs.[name] AS [host_name]
                      ,bs.[type]
                      ,j.[status]
                      ,rp.BackupDateUtc
                      ,vrp.CompletionTimeUtc
                      ,DATEDIFF(ss, rp.BackupDateUtc, vrp.CompletionTimeUtc) AS duration
                      ,rp.BackupSize
                      ,rp.CompressionRatio
                      ,rp.DeduplicationRatio
                      ,j.usn
                      ,j.backup_mode
                      ,j.SourceType
                      ,j.[name]
                      ,j.[type] AS job_type
                      ,j.[name] AS policyName
                      ,j.schedule_type AS scheduleName
                      ,vm.CompanyName
                  FROM VeeamBR.ProtectedVm vm WITH (NOLOCK)
                  JOIN VeeamBR.VbrVmRestorePoint vrp WITH (NOLOCK) ON vrp.VmUid = vm.VmInstanceUid
                  JOIN VeeamBR.VbrRestorePoint rp WITH (NOLOCK) on rp.BackupUid = vm.BackupUid AND rp.InstanceUid = vrp.RestorePointUid
                  JOIN VeeamBR.VbrJob j WITH (NOLOCK) ON j.instance_uid = vm.JobUid
                  JOIN VeeamBR.BackupServerActive bs WITH (NOLOCK) ON bs.id = j.server_id
                  WHERE rp.BackupDateUtc >= '{DateTimeToSqlString(startdate)}' AND rp.BackupDateUtc <= '{DateTimeToSqlString(enddate)}'
                  AND (j.schedule_type = 'Daily' OR j.schedule_type = 'Monthly')";
                        break;
                }
                Logger.LogInfo("VeeamSPC: Fetching restore points...");
                Logger.LogInfo(sqlCommand.CommandText);
            }
            const string captureTableName = "restorepoint";
            var reader = GetReader(sqlCommand, captureTableName);

            while (reader.Read())
            {
                if (_captureMode == Capture.Capture)
                {
                    ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(captureTableName, reader));
                }

                var restorePointData = GetRestorePointDataFromSQLReader(reader);

                // A later row with the same object, backup day and policy replaces an earlier one,
                // so at most one restore point per object, day and policy is kept.
                // ToShortDateString follows the current culture, and the merge lookup's
                // Description must match that text.
                _restorePoints[restorePointData.ObjectName + restorePointData.StartDate.ToShortDateString() + restorePointData.PolicyName] = restorePointData;
            }
            reader.Close();
        }
        
        #endregion

        #region DB Capture Methods

        /// <summary>
        /// Reads every row, saving it to capture first when capturing, and closes the reader when
        /// done. For file-copy rows, the first row per session and client creates the job and a
        /// FileCopyJob tally, and later rows only add to the tally.
        /// </summary>
        private void ReadJobs(DbDataReader reader, ref Dictionary<string, Dictionary<string, BackupJob>> backupJobs, Dictionary<string, Dictionary<string, FileCopyJob>> copyJobDict,string tableName)
        {
            while (reader.Read())
            {
                if (_captureMode == Capture.Capture)
                {
                    ImpersonationUtils.RunAsOriginalIdentity(()=> _dbCaptureUtil.SaveCaptureToDb(tableName, reader));
                }

                var backupData = new BackupData();
                // Receives the session ids already tallied as file-copy sessions.
                backupData.PopulateRegularBackupJob(reader, _timeZone, this.ProductVersion, _serverName,
                    copyJobDict.Keys.ToList());

                if (backupData.IsFileCopyJob)
                {
                    // The follow-up path needs both the tally and the job. The row's hashed error
                    // set is OR-ed into the job's, so flags from every row accumulate.
                    if (copyJobDict.ContainsKey(backupData.SessionId) && copyJobDict[backupData.SessionId].ContainsKey(backupData.Client) && backupJobs.ContainsKey(backupData.SessionId) && backupJobs[backupData.SessionId].ContainsKey(backupData.Client))
                    {
                        copyJobDict[backupData.SessionId][backupData.Client].AddMessage(backupData.Error, backupData.Status);
                        var job = backupJobs[backupData.SessionId][backupData.Client];
                        job.ErrorSet = job.ErrorSet | backupData.ErrorSet.GetHashCode();
                    }
                    else
                    {
                        
                        AddBackupJob(backupData, ref backupJobs);
                        if (!copyJobDict.ContainsKey(backupData.SessionId)) copyJobDict.Add(backupData.SessionId, new Dictionary<string, FileCopyJob>());
                        if (!copyJobDict[backupData.SessionId].ContainsKey(backupData.Client))
                        {
                            // The tally's end date is the first row's completion time.
                            // AddCopyJobMessages uses it as the date of every event it adds.
                            var copyJob = new FileCopyJob(backupData.Error, backupData.Status, backupData.StartDateTime.AddSeconds(backupData.JobDuration), backupData.Client);
                            copyJobDict[backupData.SessionId].Add(backupData.Client, copyJob);
                        }
                    }
                }
                else
                {
                    AddBackupJob(backupData, ref backupJobs);
                }
            }
            reader.Close();
        }

        /// <summary>
        /// Agent rows get no file-copy handling. Each row goes through PopulateBackupAgentJob and
        /// AddBackupJob, where a repeat per session and client becomes an extra event.
        /// </summary>
        private void ReadAgentJobs(DbDataReader reader, ref Dictionary<string, Dictionary<string, BackupJob>> backupJobs, Dictionary<string, Dictionary<string, FileCopyJob>> copyJobDict,string tableName)
        {
            while (reader.Read())
            {
                if (_captureMode == Capture.Capture)
                {
                    ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(tableName, reader));
                }

                var backupJob = new BackupData();
                backupJob.PopulateBackupAgentJob(reader, _timeZone, this.ProductVersion, _serverName,
                    copyJobDict.Keys.ToList());

                AddBackupJob(backupJob, ref backupJobs);
            }
            reader.Close();
        }

        /// <summary>
        /// In Playback every saved client is kept. Otherwise a client is kept when there is no
        /// company filter or its company is listed, compared without regard to case. A repeat of
        /// the same name and company replaces the earlier Client.
        /// </summary>
        private void ProcessClientData(ref ClientData clientData)
        {
            if (_captureMode == Capture.Playback || (_captureMode != Capture.Playback && (companies == null || !companies.Any() || companies.ContainsKey(clientData.CompanyName))))
            {
                var tmpClient = new Client()
                {
                    ClientName = clientData.ObjectName,
                    ProprietaryClientType = clientData.ProprietaryClientType,
                    CanonicalClientType = clientData.CanonicalClientType,
                    Vm_Key = clientData.VmKey,
                    Contact = clientData.CompanyName
                };
                // Both keys are lowercased. The outer map would match any case anyway, but the
                // inner map is case-sensitive, which is why AddBackupJob lowercases the company it
                // looks up.
                if (!_clients.ContainsKey(tmpClient.ClientName.ToLower())) _clients[tmpClient.ClientName.ToLower()] = new Dictionary<string, Client>();
                _clients[tmpClient.ClientName.ToLower()][tmpClient.Contact.ToLower()] = tmpClient;
            }
        }

        /// <summary>
        /// Columns are read by name, and NULLs from the LEFT JOINs become empty strings through
        /// ToString. proprietary_client_type is optional because the default and fallback queries
        /// omit it, in which case type 1 is used. When the column is present, its value must be an
        /// int for the cast.
        /// </summary>
        private ClientData GetClientDataFromSQLReader(DbDataReader reader)
        {
            var clientName = reader[reader.GetOrdinal("name")].ToString();
            var clientVmHierarchyFullRef = reader[reader.GetOrdinal("hierarchy_ref")].ToString();
            var companyName = reader[reader.GetOrdinal("CompanyName")].ToString();
            var proprietaryType = C.HasColumn(reader, "proprietary_client_type") ? (int)reader[reader.GetOrdinal("proprietary_client_type")] : 1;
            var client = new ClientData(clientName, clientVmHierarchyFullRef, companyName, C.GetProprietaryClientType(proprietaryType), C.GetCanonicalClientType(proprietaryType));
            return client;
        }

        /// <summary>
        /// GetInt64 and GetInt32 need BackupSize, CompressionRatio and DeduplicationRatio to be
        /// non-null and of exactly those types, or the read throws. The backup date is turned into
        /// text and parsed back with the current culture.
        /// </summary>
        private RestorePointData GetRestorePointDataFromSQLReader(DbDataReader reader)
        {
            var restorePointId = reader[reader.GetOrdinal("id")].ToString();
            var objectName = reader[reader.GetOrdinal("object_name")].ToString();
            var startDate = DateTime.Parse(reader[reader.GetOrdinal("BackupDateUtc")].ToString());
            var backupSize = reader.GetInt64(reader.GetOrdinal("BackupSize"));
            var compressionRatio = reader.GetInt32(reader.GetOrdinal("CompressionRatio"));
            var deduplicationRatio = reader.GetInt32(reader.GetOrdinal("DeduplicationRatio"));
            var policyName = reader[reader.GetOrdinal("policyName")].ToString();
            var scheduleName = reader[reader.GetOrdinal("scheduleName")].ToString();
            var companyName = reader[reader.GetOrdinal("CompanyName")].ToString();
            return new RestorePointData(restorePointId, objectName, startDate, backupSize, compressionRatio, deduplicationRatio, policyName, scheduleName, companyName);
        }

        #endregion

        #region Static members
        /// <summary>
        /// Entries are reached only by index, through the Level* constants, so their positions must
        /// not change. Several names share a canonical name; Copy and BackupCopy both map to
        /// "Copy". Every level after Differential has LevelCode -1.
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>
                                                               {
                                                                   new Level
                                                                       {
                                                                           LevelCode = 0,
                                                                           LevelName = "Full",
                                                                           CanonicalName = "Full"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = 1,
                                                                           LevelName = "Incremental",
                                                                           CanonicalName = "Incremental"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = 2,
                                                                           LevelName = "Differential",
                                                                           CanonicalName = "Differential"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "Unknown",
                                                                           CanonicalName = "Unknown"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "Restore",
                                                                           CanonicalName = "Restore"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "Replication",
                                                                           CanonicalName = "Replication Write"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "Copy",
                                                                           CanonicalName = "Copy"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "SyntheticFull",
                                                                           CanonicalName = "Synthetic Full"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "BackupCopy",
                                                                           CanonicalName = "Copy"
                                                                       },
                                                                   new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "ArchiveBackup",
                                                                           CanonicalName = "Archival"
                                                                       },
                                                                    new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "TransactionLog",
                                                                           CanonicalName = "Transaction Log"
                                                                       },
                                                                       new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "FullDatabase",
                                                                           CanonicalName = "Full"
                                                                       },
                                                                       new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "JobEnable",
                                                                           CanonicalName = "Maintenance"
                                                                       },
                                                               new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "JobDisable",
                                                                           CanonicalName = "Maintenance"
                                                                       },
                                                            new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "ArchiveFreezing",
                                                                           CanonicalName = "Archival"
                                                                       },
                                                            new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "Health Check",
                                                                           CanonicalName = "Verify"
                                                                       },
                                                            new Level
                                                                       {
                                                                           LevelCode = -1,
                                                                           LevelName = "BackupConfigurationJob",
                                                                           CanonicalName = "Maintenance"
                                                                       }                                                                   
                                                               };
        /// <summary>
        /// Must stay below BackupLevels. Static initializers run in text order, so the list already
        /// exists when this map indexes it. Keys are the raw BackupData.Level texts, including
        /// "Health Check" with its space, and lookups are case-sensitive.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap =
            new Dictionary<string, Level>
                {
                    {"Unknown", BackupLevels[LevelUnknown]},
                    {"Full", BackupLevels[LevelFull]},
                    {"Differential", BackupLevels[LevelDifferential]},
                    {"Incremental", BackupLevels[LevelIncremental]},
                    {"Restore", BackupLevels[LevelRestore]},
                    {"Replication", BackupLevels[LevelReplication]},
                    {"Copy", BackupLevels[LevelCopy]},
                    {"SyntheticFull", BackupLevels[LevelSyntheticFull]},
                    {"BackupCopy", BackupLevels[LevelBackupCopy]},
                    {"ArchiveBackup", BackupLevels[LevelArchiveBackup]},
                    {"TransactionLog", BackupLevels[LevelTransactionLog]},
                    {"FullDatabase", BackupLevels[LevelFullDatabase]},
                    {"JobEnable", BackupLevels[LevelJobEnable]},
                    {"JobDisable", BackupLevels[LevelJobDisable]},
                    {"ArchiveFreezing", BackupLevels[LevelArchiveFreezing]},
                    {"Health Check", BackupLevels[LevelHealtCheck]},
                    {"BackupConfigurationJob", BackupLevels[LevelBackupConfigurationJob]}
                                                                                   };
       #endregion
            
        /// <summary>
        /// Tally for one client in one file-copy session. It holds success and failure counts over
        /// all rows, the first row's end date and a few failure messages.
        /// </summary>
        internal class FileCopyJob
        {
            private int _failureMessageCount;
            private readonly List<string> _failureMessages = new List<string>();

            public int FailedCount { get; set; }

            public int SuccessCount { get; set; }

            public DateTime EndDate { get; set; }

            public string Client { get; set; }
            public FileCopyJob(string errorMessage, string status, DateTime endDate, string client)
            {
                EndDate = endDate;
                AddMessage(errorMessage, status);
                Client = client;
            }

            /// <summary>
            /// Status text "0" counts as a success and its message is dropped. Any other status
            /// counts as a failure, and its message is kept while the counter is at most 5, so up
            /// to six are stored. Eight failures keep six messages and give FailedCount 8.
            /// </summary>
            public void AddMessage(string message, string status)
            {
                if (status == "0")
                {
                    SuccessCount += 1;
                    return;
                }

                if (_failureMessageCount <= 5)
                {
                    _failureMessages.Add(message);
                    _failureMessageCount++;
                }
                FailedCount++;
            }

            /// <summary>
            /// Returns a copy, so callers cannot change the stored messages.
            /// </summary>
            public List<string> GetFailureMessages()
            {
                return new List<string>(_failureMessages);
            }
        }

        /// <summary>
        /// Overwrites the first existing event's counts, if any, then appends each kept failure
        /// message and a summary event. Ordinals continue from maxOrdinal. When the job has no
        /// events, the first kept message carries the counts.
        /// </summary>
        private void AddCopyJobMessages(BackupJob backupData, FileCopyJob job, int maxOrdinal)
        {
            var endDate = job.EndDate;
            var backupEvent = backupData.BackupEvent.FirstOrDefault();
            if (backupEvent != null)
            {
                backupEvent.ErrorCount = job.FailedCount;
                backupEvent.ErrorSet = backupData.ErrorSet;
            }
            foreach (var message in job.GetFailureMessages())
            {
                backupEvent = new BackupEvent();
                // The count is zero only when the job had no events, so only the first added
                // message then gets the totals; every other added message gets an error count of
                // 0. Only the first event and the summary carry totals.
                if (backupData.BackupEvent.Count == 0)
                {
                    backupEvent.ErrorCount = job.FailedCount >= 0 ? job.FailedCount : 0;
                    backupEvent.ErrorSet = backupData.ErrorSet;
                }
                else
                {
                    backupEvent.ErrorCount = 0;
                }
                backupEvent.EventDate = endDate.ToSelrifenDate();
                backupEvent.JobKey = backupData.Key;
                backupEvent.MessageText = message;
                backupEvent.Ordinal = ++maxOrdinal;
                backupData.BackupEvent.Add(backupEvent);
            }
            // With FailedCount 2 and SuccessCount 5 the summary reads "File Copy Job complete with
            // 2 failures and 5 successes". Starting from maxOrdinal 3 with two kept messages, the
            // events get 4 and 5 and the summary gets 6.
            backupEvent = new BackupEvent();
            backupEvent.ErrorCount = job.FailedCount >= 0 ? job.FailedCount : 0;
            backupEvent.ErrorSet = backupData.ErrorSet;
            backupEvent.EventDate = endDate.ToSelrifenDate();
            backupEvent.JobKey = backupData.Key;
            backupEvent.MessageText = string.Format("File Copy Job complete with {0} failures and {1} successes", job.FailedCount, job.SuccessCount);
            backupEvent.Ordinal = ++maxOrdinal;
            backupData.BackupEvent.Add(backupEvent);
        }

        /// <summary>
        /// Formats a DateTime as 24-hour "yyyy-MM-dd HH:mm:ss" text for SQL string literals.
        /// DateTime.Kind is ignored, so the caller decides whether UTC or converted time goes in.
        /// </summary>
        private string DateTimeToSqlString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Live and Capture modes run the command. Playback ignores the command, which is why
        /// callers may pass null then, and reads the named capture table. A failed playback read
        /// yields an empty reader, so a missing table means no rows rather than an exception.
        /// </summary>
        private DbDataReader GetReader(SqlCommand sqlCommand, string captureTableName)
        {
            if (_captureMode != Capture.Playback)
            {
                return sqlCommand.ExecuteReader();
            }

            try
            {
                return _dbCaptureUtil.GetCaptureFromDb(captureTableName, false);
            }
            catch (Exception)
            {
                return new DataTable().CreateDataReader();
            }
        }
        
        /// <summary>
        /// Compares dot-separated components as numbers, not text, so "10.0" beats "9.5". Each
        /// compared component must parse with int.Parse, or it throws. An empty argument yields the
        /// other one. On equal leading parts the version with more parts wins, so "6.5.1" beats
        /// "6.5", and fully equal strings return version2.
        /// </summary>
        private string GetHigherProductVersion(string version1, string version2)
        {
            if (string.IsNullOrEmpty(version1))
            {
                return version2;
            }

            if (string.IsNullOrEmpty(version2))
            {
                return version1;
            }

            var components1 = version1.Split(new[] { '.' });
            var components2 = version2.Split(new[] { '.' });

            int minLength = Math.Min(components1.Length, components2.Length);

            for (int i = 0; i < minLength; i++)
            {
                if (int.Parse(components1[i]) > int.Parse(components2[i]))
                {
                    return version1;
                }

                if (int.Parse(components1[i]) < int.Parse(components2[i]))
                {
                    return version2;
                }
            }

            // If all components are the same, the longer version is considered higher
            if (components1.Length > minLength)
            {
                return version1;
            }

            return version2;
        }
    }
}
