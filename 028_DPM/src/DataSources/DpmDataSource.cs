/*
 * Reads backup job history from a Microsoft SQL Server database and turns it into BackupJob
 * records submitted to the repository. Run is the entry point. Outside playback it first makes
 * sure two indexes on the task-trail table exist and records the server version. It then fetches
 * seven row sets (disk and tape backups, disk, online and tape recovery points, disk and tape
 * restores), each either read back from a capture or queried live and optionally captured. It maps
 * every set to jobs with events and media and submits them. One SQL connection is opened lazily
 * and then reused, a key counter numbers every job, and a per-group job history fills in missing
 * protected sizes. StartDate and EndDate must be set before Run, because they bound every query
 * and are passed on with the submission.
 */
using DPM.Constants;
using static DPM.Constants.Commun;
using DPM.Errors;
using DPM.Items;
using DPM.Parameters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;
using Selrifen.Capture;


namespace DPM.DataSources
{
    /// <summary>
    /// Connects to Microsoft SQL Server to fetch backup job data.
    /// </summary>
    public class DpmDataSource : IDpmDataSource
    {
        /// <summary>
        /// Maps a job-type text to its level code and canonical level. FindLevelCode and
        /// FindCanonicalLevel read it, and CloneArchivalJob reads the "Archival" entry. For
        /// example, "Synchronization" gives code 3 and "Incremental", while a type not listed gives
        /// -1 and an empty string. Code 1 ("Disk Recovery Point") is the value the job builders
        /// rewrite to "Recovery Point" (code 9, "Differential").
        /// </summary>
        private readonly Dictionary<string, Level> _levels = new Dictionary<string, Level>() {
                    { "Tape Backup", new Level(0,"Archival") },
                    { "Disk Recovery Point", new Level(1,"Full") },
                    { "Disk Replica", new Level(2,"Full") },
                    { "Synchronization", new Level(3,"Incremental") },
                    { "Consistency Check", new Level(4,"Differential") },
                    { "Disk Restore", new Level(5,"Restore") },
                    { "Tape Restore", new Level(6,"Restore") },
                    { "Recovery Point", new Level(9,"Differential") },
                    { "Failed Recovery Point Creation", new Level(10,"Differential") },
                    { "Online Recovery Point", new Level(11,"Differential") },
                    { "Archival", new Level(12,"Archival")},
                    { "Disk RecPoint", new Level(7,"Recovery Point")},
                    { "Tape RecPoint", new Level(8,"Recovery Point")},
                    { "Online RecPoint", new Level(13,"Recovery Point")},
                };
        /// <summary>
        /// Gives the display name for a media type key. In this class only the "AzureCloud" key is
        /// read, which yields "Azure Cloud" for archival clones.
        /// </summary>
        private readonly Dictionary<string, string> _canonicalMediaTypes = new Dictionary<string, string>() {
            { string.Empty, string.Empty },
            { "Disk","Disk" },
            { "Tape","Tape" },
            { "AzureCloud","Azure Cloud" },
            { "Unknown","Unknown" },
        };
        /// <summary>
        /// Keyed by GroupName, each list holds the disk jobs mapped so far for that group, in
        /// mapping order. Nothing here clears it, so the history spans all disk lists in a run and
        /// any later runs on the same instance.
        /// </summary>
        private readonly Dictionary<string, LinkedList<Selrifen.ManagedAPI.BackupJob>> _lastJobs = new Dictionary<string, LinkedList<Selrifen.ManagedAPI.BackupJob>>();
        /// <summary>
        /// Equals the code that _levels gives "Disk Recovery Point". A job that ends up with this
        /// code is renamed to "Recovery Point".
        /// </summary>
        private const int FullDiskRecoveryCode = 1;
        /// <summary>
        /// Fills PolicyName and ScheduleName when the row has no group or schedule name.
        /// </summary>
        private const string UnAssigned = "n/a";
        private readonly string _server;
        private readonly IDpmParameters _parameters;
        private readonly Selrifen.ManagedAPI.Repository _repository;
        /// <summary>
        /// Stays null until TryConnection opens the first connection. From then on every query goes
        /// through this one instance.
        /// </summary>
        private Selrifen.ManagedAPI.SQLUtils _sql;
        /// <summary>
        /// Post-incremented for every job and clone created, so keys are "0", "1", "2"… in mapping
        /// order, unique for the life of the instance.
        /// </summary>
        private int _key;
        private PluginCollectionType _collectionType;
        private Capture _capture;
        /// <summary>
        /// Names the capture that every Get… method looks up through CaptureUtil.Get, so playback
        /// and capture use one store per collection type.
        /// </summary>
        private string _captureName;
        private const string ArchivalName = "Archival";
        private const string AzureCloudMediaType = "AzureCloud";

        /// <summary>
        /// Joins server and instance the way a SQL Server data source expects. For a server "srv",
        /// an empty instance gives "srv", ",1433" gives "srv,1433" (a port), and "INST" gives
        /// "srv\INST".
        /// </summary>
        public string SqlInstance
        {
            get
            {
                if (string.IsNullOrEmpty(_parameters.SQLInstance))
                    return _parameters.BackupServerName;
                else if (_parameters.SQLInstance.StartsWith(","))
                    return _parameters.BackupServerName + _parameters.SQLInstance;
                else
                    return $@"{_parameters.BackupServerName}\{_parameters.SQLInstance}";
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DpmDataSource"/> for SQL Server.
        /// </summary>
        /// <param name="server">Name of the backup server.</param>
        /// <param name="parameters">Shell plug-in parameters.</param>
        public DpmDataSource(string server, IDpmParameters parameters, Selrifen.ManagedAPI.Repository repository, PluginCollectionType collectionType, Capture capture)
        {
            _parameters = parameters;
            _repository = repository;
            _server = server;
            _collectionType = collectionType;
            _capture = capture;
            // Backup-log collection reads and writes the "CompletedJobsCapture" store, and every
            // other collection type uses "MediaInventoryCapture".
            _captureName = _collectionType == PluginCollectionType.CollectBackupLog ? "CompletedJobsCapture" : "MediaInventoryCapture";
        }

        /// <summary>
        /// Bound to the FromDateTime query parameter in GetDataFromQuery and passed to
        /// SetComputedLatestCompletionDate at the end of Run.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Bound to ToDateTime, the upper end of the same range.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Runs a query on the shared connection and returns every result set as its own table. If
        /// TryConnection skips the action (playback with no open connection), the DataSet comes
        /// back with no tables.
        /// </summary>
        private DataSet GetData(string query, SqlParameter[] parameters = null)
        {
            // Counts result sets loaded, one per loop pass, not data rows.
            int count = 0;
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running DPM query...", _parameters.Type);
            var ds = new DataSet();
            TryConnection(sql =>
            {
                using (var cmd = sql.CreateCommand())
                {
                    cmd.CommandText = query;
                    // A null parameter array becomes an empty one, so queries with no parameters
                    // need not pass any.
                    cmd.Parameters.AddRange(parameters ?? Array.Empty<SqlParameter>());
                    Selrifen.ManagedAPI.Logger.LogInfo("{0} executing MSSQL query:{1}", _parameters.Type, cmd.CommandText);
                    var rdr = cmd.ExecuteReader();
                    // DataTable.Load moves the reader to the next result set after reading one and
                    // closes it after the last. The loop therefore adds exactly one table per
                    // result set and ends when the reader closes.
                    while (!rdr.IsClosed)
                    {
                        count++;
                        ds.Tables.Add().Load(rdr);
                    }
                }
            });
            Selrifen.ManagedAPI.Logger.LogDomInfo("{0}: {1} rows", _parameters.Type, count);
            return ds;
        }

        /// <summary>
        /// Tests the MSSQL connection.
        /// </summary>
        public void TestConnection()
        {
            // Only opens (or reuses) the connection. Connection failures surface as the wrapped
            // exception from TryConnection, and in playback nothing is attempted. When the
            // collection type is TestConnection, the open uses a 30 second timeout.
            TryConnection(_ => { });
        }

        /// <summary>
        /// Create a startDateTime index on TE_TaskTrail table for better performance
        /// </summary>
        public void CreateStartedDateTimeIndex()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Creating ix_TE_TaskTrail_StartedDateTime on tbl_TE_TaskTrail to improve update performance...", _parameters.Type);
            // A failed index statement is logged and swallowed so collection can go on without the
            // index. A failure to connect is not caught here and propagates from TryConnection.
            TryConnection(sql =>
            {
                using (var cmd = sql.CreateCommand())
                {
                    cmd.CommandText = Queries.CreateStartTimeIndex;
                    Selrifen.ManagedAPI.Logger.LogInfo("{0}: CreateStartedDateTimeIndex executing SQL: {1}", _parameters.Type, cmd.CommandText);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Selrifen.ManagedAPI.Logger.LogError("{0}: Index creation failed. Performance may be severely reduced: {1}", _parameters.Type, ex.Message);
                    }
                }
            });
            Selrifen.ManagedAPI.Logger.LogDomInfo("{0}: ix_TE_TaskTrail_StartedDateTime was created", _parameters.Type);
        }

        /// <summary>
        /// Create a stopTimeIndex on TE_TaskTrail for better performance.
        /// </summary>
        public void CreateStoppedDateTimeIndex()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Creating ix_TE_TaskTrail_StoppedDateTime on tbl_TE_TaskTrail to improve update performance...", _parameters.Type);
            // Same pattern as CreateStartedDateTimeIndex, for the stopped-time index.
            TryConnection(sql =>
             {
                 using (var cmd = sql.CreateCommand())
                 {
                     cmd.CommandText = Queries.CreateStopTimeIndex;
                     Selrifen.ManagedAPI.Logger.LogInfo("{0}: CreateStoppedDateTimeIndex executing SQL:{1}", _parameters.Type, cmd.CommandText);
                     try
                     {
                         cmd.ExecuteNonQuery();
                     }
                     catch (Exception ex)
                     {
                         Selrifen.ManagedAPI.Logger.LogError("{0}: Index creation failed. Performance may be severely reduced: {1}", _parameters.Type, ex.Message);
                     }
                 }
             });
            Selrifen.ManagedAPI.Logger.LogDomInfo("{0}: ix_TE_TaskTrail_StoppedDateTime was created", _parameters.Type);
        }

        public void Run()
        {
            // Index checks, index creation and version lookup all need a live database, so
            // playback skips them and starts straight at the fetches.
            if (_capture != Capture.Playback)
            {
                // Each index is created only when its existence query returns no row, so repeated
                // runs do not try to create it again.
                if (!IndexStartedDateTimeExists())
                    CreateStartedDateTimeIndex();
                if (!IndexStoppedDateTimeExists())
                    CreateStoppedDateTimeIndex();
                FetchVersion();
            }

            var jobList = new List<Selrifen.ManagedAPI.BackupJob>();

            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetDiskBackupJobs query...", _parameters.Type);

            // All seven sets are fetched before any mapping, so every query (or playback read) has
            // finished before a job key is handed out.
            var diskBackupJobs = GetDiskBackupJobs();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetTapeBackupsJobs query...", _parameters.Type);
            var tapeBackupJobs = GetTapeBackupsJobs();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetDiskRecPointsJobs query...", _parameters.Type);
            var diskRecPointJobs = GetDiskRecPointsJobs();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetOnlineRecPointsJobs query...", _parameters.Type);
            var onlineRecPointsJobs = GetOnlineRecPointsJobs();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetTapeRecPointsJobs query...", _parameters.Type);
            var tapeRecPointJobs = GetTapeRecPointsJobs();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetDiskRestores query...", _parameters.Type);
            var diskRestores = GetDiskRestores();
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Running GetTapeRestores query...", _parameters.Type);
            var tapeRestores = GetTapeRestores();

            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping MapDiskItem To BackupJob ...", _parameters.Type);
            // The mapping methods are lazy iterators; ToList runs them here, in this order. That
            // fixes the key numbering and the order in which disk jobs enter _lastJobs (backups,
            // then disk and online recovery points, then restores).
            jobList.AddRange(MapDiskItemToBackupJob<DiskItem>(diskBackupJobs).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping MapTapeBackup To BackupJob ...", _parameters.Type);
            jobList.AddRange(MapTapeBackupToBackupJob<TapeItem>(tapeBackupJobs).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping DiskRecPoints To Jobs ...", _parameters.Type);
            jobList.AddRange(MapDiskItemToBackupJob<DiskItem>(diskRecPointJobs).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping OnlineRecPoints To Jobs ...", _parameters.Type);
            jobList.AddRange(MapDiskItemToBackupJob<DiskItem>(onlineRecPointsJobs).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping TapeRecPoints to Jobs...", _parameters.Type);
            jobList.AddRange(MapTapeBackupToBackupJob<TapeItem>(tapeRecPointJobs).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping DiskRestores to Jobs...", _parameters.Type);
            // Restore, passed as the callback, sets each restore job's GroupSession to the row's
            // SourceName before the level rewrite.
            jobList.AddRange(MapDiskItemToBackupJob<DiskItem>(diskRestores, Restore).ToList());
            Selrifen.ManagedAPI.Logger.LogInfo("{0}: Mapping TapeRestores to Jobs...", _parameters.Type);
            jobList.AddRange(MapTapeBackupToBackupJob<TapeItem>(tapeRestores, Restore).ToList());

            // Every job, including archival clones, goes to the repository in one call.
            _repository.SubmitBackupJobs(jobList);

            Selrifen.ManagedAPI.Logger.LogInfo("Setting LCD...");
            _repository.SetComputedLatestCompletionDate(StartDate, EndDate);
        }

        private IEnumerable<DiskItem> GetDiskBackupJobs()
        {
            IEnumerable<DiskItem> diskBackupJobs = new List<DiskItem>();
            // If the capture is replaying "SelectDiskBackups", the rows come from the stored
            // serialized list and no query runs. Otherwise the live result is used and is written
            // under the same key when capturing is on. The empty list set above is replaced in
            // both branches.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectDiskBackups"))
            {
                diskBackupJobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<DiskItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectDiskBackups"));
            }
            else
            {
                diskBackupJobs = GetDataFromQuery<DiskItem>(Queries.SelectDiskBackups(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectDiskBackups"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectDiskBackups", CaptureUtil.Get(_captureName).DataContractSerializeObject(diskBackupJobs));
                }
            }
            return diskBackupJobs;
        }

        private IEnumerable<TapeItem> GetTapeBackupsJobs()
        {
            IEnumerable<TapeItem> tapeBackupJobs = new List<TapeItem>();
            // Same playback-or-query pattern, for tape backup rows under the "SelectTapeBackups"
            // key.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectTapeBackups"))
            {
                tapeBackupJobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<TapeItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectTapeBackups"));
            }
            else
            {
                tapeBackupJobs = GetDataFromQuery<TapeItem>(Queries.SelectTapeBackups(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectTapeBackups"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectTapeBackups", CaptureUtil.Get(_captureName).DataContractSerializeObject(tapeBackupJobs));
                }
            }
            return tapeBackupJobs;
        }

        private IEnumerable<DiskItem> GetDiskRecPointsJobs()
        {
            IEnumerable<DiskItem> diskRecPointJobs = new List<DiskItem>();
            // Recovery points kept on disk, read as DiskItem rows under "SelectDiskRecPoints".
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectDiskRecPoints"))
            {
                diskRecPointJobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<DiskItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectDiskRecPoints"));
            }
            else
            {
                diskRecPointJobs = GetDataFromQuery<DiskItem>(Queries.SelectDiskRecPoints(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectDiskRecPoints"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectDiskRecPoints", CaptureUtil.Get(_captureName).DataContractSerializeObject(diskRecPointJobs));
                }
            }
            return diskRecPointJobs;
        }

        private IEnumerable<DiskItem> GetOnlineRecPointsJobs()
        {
            IEnumerable<DiskItem> onlineRecPointsJobs = new List<DiskItem>();
            // Online recovery points share the DiskItem shape and are later mapped by the disk
            // mapper.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectOnlineRecPoints"))
            {
                onlineRecPointsJobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<DiskItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectOnlineRecPoints"));
            }
            else
            {
                onlineRecPointsJobs = GetDataFromQuery<DiskItem>(Queries.SelectOnlineRecPoints(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectOnlineRecPoints"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectOnlineRecPoints", CaptureUtil.Get(_captureName).DataContractSerializeObject(onlineRecPointsJobs));
                }
            }
            return onlineRecPointsJobs;
        }

        private IEnumerable<TapeItem> GetTapeRecPointsJobs()
        {
            IEnumerable<TapeItem> tapeRecPointJobs = new List<TapeItem>();
            // Tape recovery points, read as TapeItem rows, so the tape mapper's TaskId grouping
            // applies to them.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectTapeRecPoints"))
            {
                tapeRecPointJobs = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<TapeItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectTapeRecPoints"));
            }
            else
            {
                tapeRecPointJobs = GetDataFromQuery<TapeItem>(Queries.SelectTapeRecPoints(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectTapeRecPoints"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectTapeRecPoints", CaptureUtil.Get(_captureName).DataContractSerializeObject(tapeRecPointJobs));
                }
            }
            return tapeRecPointJobs;
        }

        private IEnumerable<DiskItem> GetDiskRestores()
        {
            IEnumerable<DiskItem> diskRestores = new List<DiskItem>();
            // Disk restore rows. Run maps them with the Restore callback.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectDiskRestores"))
            {
                diskRestores = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<DiskItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectDiskRestores"));
            }
            else
            {
                diskRestores = GetDataFromQuery<DiskItem>(Queries.SelectDiskRestores(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectDiskRestores"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectDiskRestores", CaptureUtil.Get(_captureName).DataContractSerializeObject(diskRestores));
                }
            }
            return diskRestores;
        }

        private IEnumerable<TapeItem> GetTapeRestores()
        {
            IEnumerable<TapeItem> tapeRestores = new List<TapeItem>();
            // Tape restore rows, also mapped with the Restore callback.
            if (CaptureUtil.Get(_captureName).PlayingBack("SelectTapeRestores"))
            {
                tapeRestores = CaptureUtil.Get(_captureName).DataContractDeserializeObject<IEnumerable<TapeItem>>(CaptureUtil.Get(_captureName).ReadPlayback("SelectTapeRestores"));
            }
            else
            {
                tapeRestores = GetDataFromQuery<TapeItem>(Queries.SelectTapeRestores(_parameters.Type));
                if (CaptureUtil.Get(_captureName).Capturing("SelectTapeRestores"))
                {
                    CaptureUtil.Get(_captureName).WriteCapture("SelectTapeRestores", CaptureUtil.Get(_captureName).DataContractSerializeObject(tapeRestores));
                }
            }
            return tapeRestores;
        }

        /// <summary>
        /// Determines if the index exists.
        /// </summary>
        /// <returns><c>True</c> if the index exists; otherwise, <c>False</c>.</returns>
        private bool IndexStoppedDateTimeExists()
        {
            var result = false;
            // The lambda's assignment to result is the only way the answer gets out, so result is
            // read only after Impersonate returns.
            Impersonate(() =>
            {
                var ds = GetData(Queries.TaskTrailStopTimeIndexExists);
                // The index counts as present when the existence query returns any row in its
                // first result set.
                result = ds.Tables[0].Rows.Count > 0;
            });
            return result;
        }
        /// <summary>
        /// Determines if the index exists.
        /// </summary>
        /// <returns><c>True</c> if the index exists; otherwise, <c>False</c>.</returns>
        private bool IndexStartedDateTimeExists()
        {
            var result = false;
            Impersonate(() =>
            {
                var ds = GetData(Queries.TaskTrailStartTimeIndexExists);
                // Same check for the started-time index.
                result = ds.Tables[0].Rows.Count > 0;
            });
            return result;
        }

        private void FetchVersion()
        {
            Impersonate(() =>
            {
                Selrifen.ManagedAPI.Logger.LogDebug("{0}: FetchVersion executing SQL:\n{1}\n", _parameters.Type, Queries.SelectVersion);

                var dataSet = GetData(Queries.SelectVersion);

                // Takes the first column of the first row of the first result set. With no row,
                // the DataRowCollection indexer throws.
                var version = dataSet.Tables[0].Rows[0][0].ToString();
                Selrifen.ManagedAPI.Logger.LogDebug("{0}: Server version is {1}", _parameters.Type, version);
                _repository.SetServerVersion(version);
            });
        }

        /// <summary>
        /// Turns tape rows into jobs, emitting at most one job per run of consecutive rows that
        /// share a TaskId. Rows arrive sorted by StartTime from GetDataFromQuery, or in captured
        /// order in playback. The generic parameter is not used in the body.
        /// </summary>
        private IEnumerable<Selrifen.ManagedAPI.BackupJob> MapTapeBackupToBackupJob<T>(IEnumerable<TapeItem> items, Action<Selrifen.ManagedAPI.BackupJob, TapeItem> restore = null)
        {
            TapeItem previousItem = null;
            var latestCompletion = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.UtcNow);
            foreach (var item in items)
            {
                var success = true;
                var volumeName = GetVolumeName(nameof(MapTapeBackupToBackupJob), item);
                // A job is made only for the first row of each run of equal TaskIds, and rows with
                // a null TaskId are skipped. For TaskIds A, A, B, A this gives three jobs: A, B
                // and A again, because the last row differs from its predecessor B.
                if (item?.TaskId != null && (previousItem?.TaskId != item?.TaskId || previousItem == null))
                {
                    var job = CreateTapeBackupJob(item, restore);
                    // ErrorCode is nullable, and a null code fails this lifted comparison, so no
                    // error event is added for it.
                    if (item.ErrorCode > 0)
                    {
                        // The error text template is filled with the job's client and target names
                        // plus the tape library details and media label of this row.
                        var errorMessage = DpmError.Interpolate(
                            DpmError.Find(item.ErrorCode.Value),
                            new ErrorParameter()
                            {
                                ServerName = job.ClientName,
                                DatasourceName = job.TargetName,
                                Library = item.LibraryName,
                                LibraryType = item.LibraryType,
                                MediaLabel = item.MediaLabel
                            });

                        job.BackupEvent.Add(
                            GetErrorEvent(item, job, errorMessage));
                        // The raw error details become a second, separate error event whenever
                        // they are present.
                        if (!string.IsNullOrEmpty(item.ErrorDetails))
                            job.BackupEvent.Add(
                                GetErrorEvent(item, job, item.ErrorDetails));
                        success = false;
                    }

                    if (item.CompletedTime != null && Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value) > latestCompletion)
                        latestCompletion = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value);

                    // A failure status adds its own event even when an error code was already
                    // reported, so a job can carry up to three error events.
                    if (item.Status == (int)MessageState.Failure)
                    {
                        job.BackupEvent.Add(
                            GetErrorMessageStateEvent(item, job));
                        success = false;
                    }
                    // Media is recorded only from the row that created the job; later rows with
                    // the same TaskId add nothing to it.
                    AddMediaToJob(volumeName, item, job);

                    // The success event is added only when neither the error-code nor the
                    // failure-status path ran.
                    if (success)
                        job.BackupEvent.Add(GetSuccessEvent(item, job));

                    yield return job;

                    // A row flagged for cloud archival yields a second job right after the first.
                    // CloneArchivalJob builds it with the next key and copies of the first job's
                    // events.
                    if (item.ArchiveToCloud == 1)
                    {
                        var newJob = CloneArchivalJob(job);
                        yield return newJob;
                    }
                }
                // Updated for every row, skipped ones included, so the next row's TaskId is always
                // compared with the row directly before it.
                previousItem = item;
            }
        }

        /// <summary>
        /// Yields the job, then an archival clone of it when the flag is 1. This matches what the
        /// mapping methods do inline after each job.
        /// </summary>
        private IEnumerable<Selrifen.ManagedAPI.BackupJob> GetJobs(Selrifen.ManagedAPI.BackupJob job, int previousJobArchiveToCloud = 0)
        {
            yield return job;

            if (previousJobArchiveToCloud == 1)
            {
                var newJob = CloneArchivalJob(job);
                yield return newJob;
            }
        }

        private static void AddMediaToJob(string volumeName, TapeItem item, Selrifen.ManagedAPI.BackupJob job)
        {
            // A row with neither a volume name nor a library name gets no media record.
            if (string.IsNullOrEmpty(volumeName) && string.IsNullOrEmpty(item.LibraryName))
                return;
            var media = new Selrifen.ManagedAPI.MediaOperation()
            {
                StartDate = item.StartTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.StartTime.Value),
                Duration = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime) - Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.StartTime),
                ByteCount = item.ByteCount,
                VolumeName = volumeName,
                DeviceName = item.MediaDrive,
                MediaServerName = item.MediaServer,
                LibraryName = item.LibraryName,
            };

            // The media record is keyed by volume name, which is the empty string when only the
            // library name is known.
            job.MediaOps.Add(volumeName, media);
        }

        /// <summary>
        /// Picks the tape identifier in priority order: bar code, then media label, then the empty
        /// string. For example, an empty bar code and label "L01" gives "L01", with a debug line
        /// naming the calling function.
        /// </summary>
        private string GetVolumeName(string functionName, TapeItem item)
        {
            if (!string.IsNullOrEmpty(item.BarCodeValue))
                return item.BarCodeValue;
            else if (!string.IsNullOrEmpty(item.MediaLabel))
            {
                Selrifen.ManagedAPI.Logger.LogDebug("{0}: {1}: BarCode is empty, MediaLabel <{2}> is used instead", _parameters.Type, functionName, item.MediaLabel);
                return item.MediaLabel;
            }
            else
            {
                Selrifen.ManagedAPI.Logger.LogDebug("{0}: {1}: both BarCode and MediaLabel are empty.", _parameters.Type, functionName);
                return string.Empty;
            }
        }
        private Selrifen.ManagedAPI.BackupJob CreateTapeBackupJob(TapeItem item, Action<Selrifen.ManagedAPI.BackupJob, TapeItem> restore)
        {
            // Dates are converted only when present. Lifted subtraction then makes JobDuration and
            // GroupDuration null if either end is missing.
            var startDate = item.StartTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.StartTime.Value);
            var stopDate = item.CompletedTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value);
            var job = new Selrifen.ManagedAPI.BackupJob()
            {
                Key = GetNextJobKeyAsString(),
                StartDate = startDate,
                JobDuration = stopDate - startDate,
                TargetName = GetTargetNameParsed(item),
                ByteCount = item.ByteCount,
                FileCount = item.FileCount == null ? null : (long?)item.FileCount,
                ClientName = item.isVM ? GetTargetNameParsed(item) : item.Client, //SourceName includes local path - we parse out DSName in canonical
                LevelName = item.JobType,
                CanonicalLevel = FindCanonicalLevel(item.JobType),
                LevelCode = FindLevelCode(item.JobType),
                Comment = item.JobType + " Backup",
                GroupName = item.GroupName ?? string.Empty,
                GroupSession = item.isVM ? item.Client : string.Empty,
                GroupDate = startDate,
                GroupDuration = stopDate - startDate,
                ErrorCount = 0,
                ExpirationDate = item.ExpirationTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.ExpirationTime.Value),
                PolicyName = item.GroupName ?? UnAssigned,
                ProprietaryType = string.IsNullOrEmpty(item.MediaType) ? null : item.MediaType.Trim(),
                CanonicalType = string.IsNullOrEmpty(item.MediaType) ? null : item.MediaType.Trim(),
                ScheduleName = item.ScheduleName ?? UnAssigned,
            };

            // The restore callback runs before the level check, so the level rewrite below still
            // applies to restore jobs.
            restore?.Invoke(job, item);

            // For example, JobType "Disk Recovery Point" first gives code 1. The job is renamed
            // "Recovery Point" and takes that entry's code 9 and "Differential".
            if (job.LevelCode == FullDiskRecoveryCode) //some disk recovery jobs are returning '1' as jobtype so we override them
            {
                job.LevelName = "Recovery Point";
                job.CanonicalLevel = FindCanonicalLevel(job.LevelName);
                job.LevelCode = FindLevelCode(job.LevelName);
            }

            // Joins the row's original JobType, the final level code and the key. "Tape Backup"
            // with code 0 and key "5" gives "Tape Backup05".
            job.Description = $"{item.JobType}{job.LevelCode}{job.Key}";
            return job;
        }

        /// <summary>
        /// Turns every disk row into a job (no TaskId grouping as in the tape mapper), records it
        /// in the group history, and adds events. Jobs are yielded lazily, so history updates
        /// happen only as the caller enumerates.
        /// </summary>
        private IEnumerable<Selrifen.ManagedAPI.BackupJob> MapDiskItemToBackupJob<T>(IEnumerable<DiskItem> items, Action<Selrifen.ManagedAPI.BackupJob, DiskItem> restore = null)
        {
            var latestCompletion = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.UtcNow);
            foreach (var item in items)
            {
                var success = true;

                var job = CreateBackupJob(item, restore);

                // Jobs with an empty GroupName (a null group name is mapped to empty) are neither
                // filled from nor added to the history.
                if (!string.IsNullOrEmpty(job.GroupName))
                {
                    var dictKey = job.GroupName;
                    if (_lastJobs.ContainsKey(dictKey))
                    {
                        // A null or zero BytesProtected is replaced by the last job recorded for
                        // the same group. That job may itself have been filled this way, so a
                        // value carries forward: a group seen with 500 and then 0 ends with both
                        // jobs at 500.
                        if (job.BytesProtected.GetValueOrDefault() == 0) //dpm does not know this value - it is set to 0 - we keep trace of the latest job to fill it
                            job.BytesProtected = _lastJobs[dictKey].Last.Value.BytesProtected;
                    }
                    if (!_lastJobs.ContainsKey(dictKey)) //if we do not know we add else we update.
                        _lastJobs.Add(dictKey, new LinkedList<Selrifen.ManagedAPI.BackupJob>());
                    // Appended after the fill, so the next job in this group reads this job's
                    // possibly filled value.
                    _lastJobs[dictKey].AddLast(job);
                }

                // Disk errors are interpolated with only the server and datasource names; the
                // library fields used for tape do not apply here.
                if (item.ErrorCode > 0)
                {
                    var errorMessage = DpmError.Interpolate(
                        DpmError.Find(item.ErrorCode.Value),
                        new ErrorParameter() { ServerName = job.ClientName, DatasourceName = job.TargetName });
                    job.BackupEvent.Add(GetErrorEvent(item, job, errorMessage));
                    if (!string.IsNullOrEmpty(item.ErrorDetails))
                        job.BackupEvent.Add(GetErrorEvent(item, job, item.ErrorDetails));
                    success = false;
                }
                if (item.CompletedTime != null && Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value) > latestCompletion)
                    latestCompletion = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value);

                if (item.Status == (int)MessageState.Failure)
                {
                    job.BackupEvent.Add(GetErrorMessageStateEvent(item, job));
                    success = false;
                }
                if (success)
                    job.BackupEvent.Add(GetSuccessEvent(item, job));

                yield return job;

                // As for tape, a cloud-archival flag yields an archival clone straight after the
                // job it copies.
                if (item.ArchiveToCloud == 1)
                {
                    var newJob = CloneArchivalJob(job);
                    yield return newJob;
                }
            }
        }

        /// <summary>
        /// The ordinal is the count of events already on the job, so a success event added to a job
        /// with no events gets 0.
        /// </summary>
        private static Selrifen.ManagedAPI.BackupEvent GetSuccessEvent(Item item, Selrifen.ManagedAPI.BackupJob job)
            => new Selrifen.ManagedAPI.BackupEvent
            {
                EventDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime),
                ErrorSet = 0,
                MessageText = $"Job state indicates Success",
                ProprietaryErrorCode = "",
                Ordinal = job.BackupEvent.Count,
                BackupJob = job,
            };

        /// <summary>
        /// ErrorCode is nullable. A null code prints as an empty string and gives ErrorSet 0 with
        /// no count. Callers only get here with ErrorCode &gt; 0, so this always counts one error,
        /// which the job adds to its own ErrorCount when the event is added to it.
        /// </summary>
        private static Selrifen.ManagedAPI.BackupEvent GetErrorEvent<T>(T item, Selrifen.ManagedAPI.BackupJob job, string errorMsg) where T : Item, new()
        {
            // Comment repeats ErrorDetails, so when the caller also adds those details as an
            // event, both events show that text.
            var bckpEvent = new Selrifen.ManagedAPI.BackupEvent
            {
                EventDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime),
                ErrorSet = string.IsNullOrEmpty(item.ErrorCode.ToString()) ? 0 : (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR,
                ErrorCount = string.IsNullOrEmpty(item.ErrorCode.ToString()) ? 0 : 1,
                ProprietaryErrorCode = item.ErrorCode.ToString(),
                Comment = item.ErrorDetails,
                MessageText = errorMsg,
                BackupJob = job,
            };
            return bckpEvent;
        }
        /// <summary>
        /// The event counts one error, which the job adds to its own ErrorCount when the event is
        /// added to it.
        /// </summary>
        private static Selrifen.ManagedAPI.BackupEvent GetErrorMessageStateEvent<T>(T item, Selrifen.ManagedAPI.BackupJob job) where T : Item, new()
        {
            // Description was set by the job builder before this runs, so a disk job reads like
            // "belongs to job: Synchronization(T1)".
            var stateEvent = new Selrifen.ManagedAPI.BackupEvent
            {
                EventDate = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime),
                ErrorSet = (long)Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR,
                MessageText = $"Job state indicates failure",
                ProprietaryErrorCode = "FTL",
                Comment = $"belongs to job: {job.Description}",
                ErrorCount = 1,
                Ordinal = job.BackupEvent.Count,
            };
            return stateEvent;
        }

        private Selrifen.ManagedAPI.BackupJob CloneArchivalJob(Selrifen.ManagedAPI.BackupJob job)
        {
            // The clone always takes the "Archival" level, code 12, whatever the source job's
            // level.
            var level = _levels[ArchivalName];
            var canonialMediaName = _canonicalMediaTypes[AzureCloudMediaType];
            // The Azure Cloud media values set here hold only when the source job has no media
            // type; the checks below copy a non-empty source type over them.
            var newJob = new Selrifen.ManagedAPI.BackupJob()
            {
                Key = GetNextJobKeyAsString(),
                StartDate = job.StartDate,
                QueuedDate = job.QueuedDate,
                ExpirationDate = job.ExpirationDate,
                JobSession = job.JobSession,
                ByteCount = job.ByteCount,
                FileCount = job.FileCount,
                CanonicalLevel = level.Canonical,
                LevelName = ArchivalName,
                LevelCode = level.Code,
                ClientName = job.ClientName,
                ErrorSet = job.ErrorSet,
                JobDuration = job.JobDuration,
                TargetName = job.TargetName,
                GroupName = job.GroupName,
                GroupSession = job.GroupSession,
                GroupDuration = job.GroupDuration,
                GroupDate = job.GroupDate,
                GroupID = job.GroupID,
                BytesProtected = job.BytesProtected == -1 ? null : job.BytesProtected,
                ProprietaryType = AzureCloudMediaType,
                CanonicalType = canonialMediaName,
            };

            // Policy and schedule names are copied only when non-empty; otherwise the clone keeps
            // whatever BackupJob sets by default.
            if (!string.IsNullOrEmpty(job.PolicyName))
                newJob.PolicyName = job.PolicyName;

            if (!string.IsNullOrEmpty(job.ScheduleName))
                newJob.ScheduleName = job.ScheduleName;

            if (!string.IsNullOrEmpty(job.ProprietaryType))
                newJob.ProprietaryType = job.ProprietaryType;

            if (!string.IsNullOrEmpty(job.CanonicalType))
                newJob.CanonicalType = job.CanonicalType;

            // Uses the source job's level code and key, not the clone's own. A source with code 3
            // and key "7" gives "Archival37".
            newJob.Description = $"{ArchivalName}{job.LevelCode}{job.Key}";
            // The clone gets copies of the source job's events: adding an event to a job moves it
            // there, which would leave the source job without its events. Adding the copies gives
            // the clone the source job's error count.
            newJob.BackupEvent.AddRange(job.BackupEvent.Select(e => new Selrifen.ManagedAPI.BackupEvent
            {
                EventDate = e.EventDate, ErrorSet = e.ErrorSet, ErrorCount = e.ErrorCount, MessageText = e.MessageText,
                ProprietaryErrorCode = e.ProprietaryErrorCode, Comment = e.Comment, Ordinal = e.Ordinal,
            }).ToList());
            return newJob;
        }

        /// <summary>
        /// Builds one job from a disk row. It mirrors CreateTapeBackupJob but also carries
        /// BytesProtected, with -1 turned into null.
        /// </summary>
        private Selrifen.ManagedAPI.BackupJob CreateBackupJob(DiskItem item, Action<Selrifen.ManagedAPI.BackupJob, DiskItem> restore)
        {
            var startDate = item.StartTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.StartTime.Value);
            var stopDate = item.CompletedTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.CompletedTime.Value);
            var job = new Selrifen.ManagedAPI.BackupJob()
            {
                Key = GetNextJobKeyAsString(),
                Description = item.TaskId,
                StartDate = startDate,
                JobDuration = stopDate - startDate,
                TargetName = GetTargetNameParsed(item),
                ByteCount = item.ByteCount,
                FileCount = item.FileCount == null ? null : (long?)item.FileCount,
                ClientName = item.isVM ? GetTargetNameParsed(item) : item.Client, //SourceName includes local path - we parse out DSName in canonical
                LevelName = item.JobType,
                CanonicalLevel = FindCanonicalLevel(item.JobType),
                LevelCode = FindLevelCode(item.JobType),
                Comment = item.JobType + " Backup",
                GroupName = item.GroupName ?? string.Empty,
                GroupSession = item.isVM ? item.Client : string.Empty,
                GroupDate = startDate,
                GroupDuration = stopDate - startDate,
                ErrorCount = 0,
                ExpirationDate = item.ExpirationTime == null ? null : (long?)Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(item.ExpirationTime.Value),
                PolicyName = item.GroupName ?? UnAssigned,
                ProprietaryType = string.IsNullOrEmpty(item.MediaType) ? null : item.MediaType.Trim(),
                CanonicalType = string.IsNullOrEmpty(item.MediaType) ? null : item.MediaType.Trim(),
                BytesProtected = (item.BytesProtected != -1) ? item.BytesProtected : (long?)null,
                ScheduleName = item.ScheduleName ?? UnAssigned,
            };

            // Runs before the level rewrite, as in the tape builder.
            restore?.Invoke(job, item);

            if (job.LevelCode == FullDiskRecoveryCode) //some disk recovery jobs are returning '1' as jobtype so we override them
            {
                job.LevelName = "Recovery Point";
                job.CanonicalLevel = FindCanonicalLevel(job.LevelName);
                job.LevelCode = FindLevelCode(job.LevelName);
            }

            // Replaces the TaskId set at construction with the type and TaskId, so
            // "Synchronization" with TaskId "T1" gives "Synchronization(T1)".
            job.Description = $"{item.JobType}({item.TaskId})";
            return job;
        }

        /// <summary>
        /// Returns -1 for a job type not in _levels. A null job type makes the dictionary lookup
        /// throw ArgumentNullException.
        /// </summary>
        private int FindLevelCode(string jobType)
        {
            if (!_levels.ContainsKey(jobType))
                return -1;
            return _levels[jobType].Code;
        }
        /// <summary>
        /// Returns an empty string for an unknown job type, with the same null behaviour as
        /// FindLevelCode.
        /// </summary>
        private string FindCanonicalLevel(string jobType)
        {
            if (!_levels.ContainsKey(jobType))
                return string.Empty;
            return _levels[jobType].Canonical;
        }
        
        /// <summary>
        /// Post-increment returns the current value, so the first job of an instance gets key "0".
        /// </summary>
        private string GetNextJobKeyAsString() => (_key++).ToString();

        private static string GetTargetNameParsed(Item item) => DpmParser.Parse(item.Asset);

        /// <summary>
        /// Passed as the restore callback. It overwrites GroupSession, including the client value
        /// that VM jobs would otherwise carry.
        /// </summary>
        private static void Restore<T>(Selrifen.ManagedAPI.BackupJob job, T item) where T : Item, new() => job.GroupSession = item.SourceName;

        /// <summary>
        /// Binds the date range to each query and sorts the rows by StartTime. That order is what
        /// the tape mapper's TaskId grouping and the group history rely on. If TryConnection skips
        /// the action, the empty list is returned.
        /// </summary>
        private IEnumerable<T> GetDataFromQuery<T>(string query) where T : Item, new()
        {
            IEnumerable<T> result = new List<T>();

            TryConnection(sql =>
            {
                var parameters = new SqlParameter[] {
                    new SqlParameter("FromDateTime", StartDate),
                    new SqlParameter("ToDateTime", EndDate)
                };
                // OrderBy is a stable sort and puts null start times first, so rows with equal
                // times keep their query order.
                result = this.LoadItems<T>(query, parameters).OrderBy(x => x.StartTime).ToList();
            });

            return result;
        }

        /// <summary>
        /// Builds one item per row of the first result set, letting each item read its own columns
        /// through Load.
        /// </summary>
        private IEnumerable<T> LoadItems<T>(string query, SqlParameter[] parameters) where T : Item, new()
        {
            var items = new List<T>();
            Impersonate(() =>
            {
                // GetData calls TryConnection again. Because _sql is already set by the outer
                // call, it runs on the same connection instead of opening another.
                foreach (DataRow row in GetData(query, parameters).Tables[0].Rows)
                {
                    var item = new T();
                    item.Load(row);
                    items.Add(item);
                }
            });
            return items;
        }

        /// <summary>
        /// Hands the action to an Impersonation built from the SQL user name, password and
        /// impersonate flag. Callers ignore the returned object and read their results from
        /// captured variables.
        /// </summary>
        private Selrifen.ManagedAPI.Impersonation Impersonate(Action action)
            => new Selrifen.ManagedAPI.Impersonation(_parameters.SQLUserName, _parameters.SQLPassword, _parameters.Impersonate, action);

        private void TryConnection(Action<Selrifen.ManagedAPI.SQLUtils> sqlAction)
        {
            // Once a connection exists, the action runs directly, with no impersonation wrapper
            // and no exception wrapping.
            if (_sql != null)
                sqlAction(_sql);
            else
            {
                // In playback with no connection yet, nothing is opened and the action never runs,
                // so callers see their empty defaults.
                if (_capture != Capture.Playback)
                {
                    try
                    {
                        Impersonate(() =>
                        {
                            var sqlTransport = new Selrifen.ManagedAPI.SqlTransport(new Selrifen.ManagedAPI.SqlTransportParameters(
                                GetBackupServerName(),
                                GetSqlServerName(),
                                _parameters.SQLInstance,
                                _parameters.SQLDB,
                                _parameters.FinalUserName,
                                _parameters.FinalPassword,
                                _parameters.DatabaseAuthentication
                            ));
                            // Only the TestConnection collection type passes a 30 second timeout;
                            // other types pass null.
                            _sql = sqlTransport.GetDatabaseConnection(false, _collectionType == PluginCollectionType.TestConnection ? (int?)30 : null);
                            // The connection is cached before the first action runs, so nested
                            // TryConnection calls made inside that action reuse it.
                            sqlAction(_sql);
                        });
                    }
                    catch (Exception connectionException)
                    {
                        // Failures from connecting or from the first action are logged and
                        // rethrown with the inner exception's message, single quotes removed. For
                        // example, "Login failed for user 'x'." becomes "Login failed for user
                        // x.", and the original exception is kept as InnerException.
                        var inner = connectionException.InnerException ?? connectionException;
                        Selrifen.ManagedAPI.Logger.LogDomError("{0} MSSQL failed: {1}", _parameters.Type, connectionException);
                        throw new Exception(inner.Message.Replace("'", string.Empty), connectionException);
                    }
                }
            }
        }

        /// <summary>
        /// When the configured SQL server name is still the placeholder for this type, the server
        /// passed to the constructor is used; any other configured name is used as given. For a DPM
        /// type, "DPM backup server" with a constructor server "bk01" gives "bk01", and "sql02"
        /// gives "sql02".
        /// </summary>
        private string GetSqlServerName() => _parameters.SQLServerName == DefaultSqlServerName(_parameters.Type) ? _server : _parameters.SQLServerName;

        /// <summary>
        /// The placeholder text is "DPM backup server" for the DPM type and "Azure backup server"
        /// for any other type.
        /// </summary>
        private static string DefaultSqlServerName(DpmType type) => type == DpmType.DPM ? "DPM backup server" : "Azure backup server";

        /// <summary>
        /// The reverse choice of GetSqlServerName. The placeholder text itself is passed when it is
        /// configured; otherwise the constructor server is used, so "sql02" configured with "bk01"
        /// gives "bk01".
        /// </summary>
        private string GetBackupServerName() => _parameters.SQLServerName == DefaultSqlServerName(_parameters.Type) ? _parameters.SQLServerName : _server;
    }
}
