/*
 * Collects tape and media occupancy figures from a PostgreSQL database and stores them as
 * inventory headers and records in the repository. CollectOccupancyData picks a path from
 * CaptureMode. Without capture, it runs four queries (devices, pools, volumes, images), converts
 * the rows into record lists and bulk-inserts them. Capture does the same but also writes every
 * header and list as tagged JSON. Playback skips the database and rebuilds headers and lists from
 * a capture file. Errors are counted in DataCollectionStatus throughout the run, and
 * GetCollectionStatus returns a copy of those counts.
 */
namespace DataProtector
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using Selrifen.Capture;
    using Selrifen.ManagedAPI;
    using Npgsql;
    using Selrifen.ManagedAPI.Extensions;

    /// <summary>
    /// Holds the connection and capture settings for one collector, the query texts, the DataSets
    /// the queries fill, and the record lists built from them. Collection state lives in instance
    /// fields, so each call to CollectOccupancyData adds to the state left by earlier calls.
    /// </summary>
    internal class HpOccupancyDataCollector
    {
        #region Capture/Playback knobs
        /// <summary>
        /// Tags come in pairs: one for a header object and one for its record list.
        /// SaveDataToCapture writes these eight tags and GetDataFromCaptured reads the same eight
        /// back, so changing a value here stops captures already written from playing back.
        /// </summary>
        private string MediaDeviceInventoryTag = "MediaDeviceInventoryTag";
        private string MediaDeviceInventoryRecordTag = "MediaDeviceInventoryRecordTag";
        private string MediaPoolInventoryTag = "MediaPoolInventoryTag";
        private string MediaPoolInventoryRecordTag = "MediaPoolInventoryRecordTag";
        private string MediaVolumeInventoryTag = "MediaVolumeInventoryTag";
        private string MediaVolumeInventoryRecordTag = "MediaVolumeInventoryRecordTag";
        private string MediaImageInventoryTag = "MediaImageInventoryTag";
        private string MediaImageInventoryRecordTag = "MediaImageInventoryRecordTag";

        #endregion Capture/Playback knobs

        #region Properties

        public CollectionStatus CollectionStatus { get; set; }
        private Capture CaptureMode { get; set; }
        private Repository Repository { get; set; }
        private string ServerName { get; set; }
        /// <summary>
        /// Set to 1 in the constructor and stamped as InventoryID on all four headers and on every
        /// record, so everything from one run shares the same ID.
        /// </summary>
        private long RefId { get; set; }
        private CaptureUtil CaptureUtility { get; set; }
        private string PostgreServer { get; set; }
        private string PostgrePort { get; set; }
        private string PostgreDatabase { get; set; }
        private string DatabaseUserName { get; set; }
        private string DatabasePassword { get; set; }
        private ConnectionTimeouts ConnectionTimeout { get; set; }
        /// <summary>
        /// The path as passed in. Playback expects it to name an existing capture file and Capture
        /// expects a directory; SetCapturePath derives CapturePath and CaptureName from it.
        /// </summary>
        private string RawCapturePath { get; set; }
        private string CapturePath { get; set; }
        private string CaptureName { get; set; }
        /// <summary>
        /// Filled by GetDataFromServer, one per query. Only Tables[0] of each is read when records
        /// are built.
        /// </summary>
        private DataSet DeviceDataSet { get; set; }
        private DataSet PoolDataSet { get; set; }
        private DataSet VolumeDataSet { get; set; }
        private DataSet ImageDataSet { get; set; }
        /// <summary>
        /// The four header objects built by PopulateMediaInventoryData, or read back in playback,
        /// and saved by SaveDataToRepository.
        /// </summary>
        private MediaDeviceInventory MediaDeviceInventory { get; set; }
        private MediaPoolInventory MediaPoolInventory { get; set; }
        private MediaVolumeInventory MediaVolumeInventory { get; set; }
        private MediaImageInventory MediaImageInventory { get; set; }
        /// <summary>
        /// Built on every read, so a change to any of the Postgre or credential properties shows up
        /// in the next connection. The password is embedded in the returned text.
        /// </summary>
        private string ConnectionString
        {
            get
            {
                // The timeout is the DefaultValue attribute on the ConnectionTimeouts member. If
                // that member has none, the attribute on the enum's default (zero) member is used
                // instead.
                var timeoutAttribute = ConnectionTimeout.GetMemberInfo().GetCustomAttribute<System.ComponentModel.DefaultValueAttribute>()
                    ?? default(ConnectionTimeouts).GetMemberInfo().GetCustomAttribute<System.ComponentModel.DefaultValueAttribute>();
                // The attribute value is unboxed as an int. The same number of seconds goes into
                // both the connect Timeout and the Command Timeout.
                var iTimeout = ((int?)timeoutAttribute.Value).Value;
                return $"Server={PostgreServer};Port={PostgrePort};User Id={DatabaseUserName};Password={DatabasePassword};Database={PostgreDatabase};Timeout={iTimeout};Command Timeout={iTimeout};";
            }
        }
        /// <summary>
        /// Counts non-recoverable errors, recoverable errors and warnings found during collection.
        /// It is created once per instance, so counts keep adding up if CollectOccupancyData is
        /// called more than once.
        /// </summary>
        private CollectionStatus DataCollectionStatus { get; set; }
        #endregion

        #region Object Lifecycle
        /// <summary>
        /// Factory for the collector. Construction only stores values; no connection is opened and
        /// no capture path is touched until TestConnection or CollectOccupancyData runs.
        /// </summary>
        public static HpOccupancyDataCollector GetInstance(Repository repository, string serverName, Capture captureMode, string occupancyPlaybackPath,
            string capturePath, string postgreServer, string postgrePort, string postgreDatabase, string databaseUserName,
            string databasePassword, ConnectionTimeouts connectionTimeout)
        {
            return new HpOccupancyDataCollector(repository, serverName, captureMode, occupancyPlaybackPath, capturePath,
                postgreServer, postgrePort, postgreDatabase, databaseUserName, databasePassword, connectionTimeout);
        }

        private HpOccupancyDataCollector(Repository repository, string serverName, Capture captureMode, string occupancyPlaybackPath,
            string capturePath, string postgreServer, string postgrePort, string postgreDatabase, string databaseUserName,
            string databasePassword, ConnectionTimeouts connectionTimeout)
        {
            this.Repository = repository;
            this.CaptureMode = captureMode;
            this.ServerName = serverName;
            this.RawCapturePath = occupancyPlaybackPath;
            // Every header and record built by this instance uses this fixed ID.
            this.RefId = 1;
            PostgreServer = postgreServer;
            this.PostgrePort = postgrePort;
            this.DatabaseUserName = databaseUserName;
            this.DatabasePassword = databasePassword;
            this.PostgreDatabase = postgreDatabase;
            this.ConnectionTimeout = connectionTimeout;
            this.DataCollectionStatus = new CollectionStatus();
        }
        #endregion Object Lifecycle

        #region SQL
        /// <summary>
        /// Returns one row per device. The LEFT JOINs keep devices that have no tape drive or
        /// library, and for those MediaServer and LibraryName come back as DBNull, which ToString
        /// turns into empty strings. Status and Type are always null here.
        /// </summary>
        private string DeviceSql = @"SELECT
    lib.owner as ""MediaServer""
    , lib.name as ""LibraryName""
    , dev.name as ""DeviceName""
    , null as ""Status""
    , null as ""Type""
FROM hpdpidb_app.dp_medmng_device dev
LEFT JOIN hpdpidb_app.dp_medmng_tape_drive tpd
  ON dev.uuid = tpd.uuid
  AND dev.seq_id = tpd.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_library lib
  ON lib.uuid = tpd.tape_library_uuid
  AND lib.seq_id = tpd.tape_library_seq_id
;";

        /// <summary>
        /// Returns one row per pool name and media class. Used sums only media whose
        /// protection_duration is -1, while Total sums all media. COALESCE gives 0 rather than null
        /// for pools with no media. Example: media with 100 used and 200 total blocks (duration -1)
        /// plus 50 used and 200 total (other duration) give Used 102400 and Total 409600.
        /// </summary>
        private string PoolSql = @"SELECT
    SUM(
       CASE WHEN(m.protection_duration = -1)
            THEN COALESCE(m.blocks_used, 0) * 1024
            ELSE 0
        END) as ""Used""
    , SUM(COALESCE(m.blocks_total, 0) * 1024) as ""Total""
    , mp.name as ""PoolName""
    , null as ""Type""
    , mc.Name as ""ProprietaryType""
FROM hpdpidb_app.dp_medmng_media_pool mp
LEFT JOIN hpdpidb_app.dp_medmng_medium m
    ON m.pool_uuid = mp.uuid
    AND m.pool_seq_id = mp.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_media_class mc
    ON mc.class_id = mp.media_class_id
GROUP BY mp.name, mc.Name
;";

        /// <summary>
        /// Blocks are turned into bytes at 1024 per block; for example, 500 used blocks give
        /// 512000. Used here sums only media whose protection_duration is -1. Created uses
        /// Int64.MaxValue in place of a null time_creation, so a null never becomes the MIN when a
        /// real time exists.
        /// </summary>
        private string VolumeSql = $@"SELECT
    c.description as ""VolumeName""
    , mp.name as ""PoolName""
    , lib.name as ""LibraryName""
    , null as AllocationDate
    , SUM(
       CASE WHEN(m.protection_duration = -1)
            THEN m.blocks_used * 1024
            ELSE 0
        END) as ""Used""
    , SUM(COALESCE(m.blocks_total, 0) * 1024) as ""Total""
    , NULLIF(MIN(COALESCE(m.time_creation, {Int64.MaxValue})), {Int64.MaxValue}) as ""Created""
    , null as ""Ejected""
    , lib.owner as ""MediaServer""
    , null as ""SlotNumber""
    , null as ""Status""
    , null as ""Type""
FROM hpdpidb_app.dp_medmng_cartridge c
LEFT JOIN hpdpidb_app.dp_medmng_medium m
    ON m.cartridge_uuid = c.uuid
    AND m.cartridge_seq_id = c.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_library lib
    ON c.library_uuid = lib.uuid
    AND c.library_seq_id = lib.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_media_pool mp
    ON m.pool_uuid = mp.uuid
    AND m.pool_seq_id = mp.seq_id
WHERE c.description <> ''
    AND mp.name <> ''
GROUP BY c.description, mp.name, lib.name, lib.owner
;";

        /// <summary>
        /// Walks from device to drive, library, cartridge, medium and pool, then groups by device
        /// host, pool name and device owner. Used sums only media with protection_duration -1.
        /// Expiration, FileCount and MediaGroupName are always null, so the matching record fields
        /// come out null or empty.
        /// </summary>
        private string ImageSql = @"SELECT
    SUM(
       CASE WHEN (m.protection_duration = -1)
            THEN COALESCE(m.blocks_used, 0) * 1024
            ELSE 0
        END) as ""Used""
    , dev.host as ""ClientName""
    , null as ""Expiration""
    , null as ""FileCount""
    , null as ""MediaGroupName""
    , dev.owner as ""MediaServer""
    , mp.name as ""PoolName""

FROM hpdpidb_app.dp_medmng_device dev
LEFT JOIN hpdpidb_app.dp_medmng_tape_drive tpd
    ON dev.uuid = tpd.uuid
    AND dev.seq_id = tpd.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_library lib
    ON lib.uuid = tpd.tape_library_uuid
    AND lib.seq_id = tpd.tape_library_seq_id
LEFT JOIN hpdpidb_app.dp_medmng_cartridge c
    ON c.library_uuid = lib.uuid
    AND c.library_seq_id = lib.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_medium m
    ON m.cartridge_uuid = c.uuid
    AND m.cartridge_seq_id = c.seq_id
LEFT JOIN hpdpidb_app.dp_medmng_media_pool mp
    ON m.pool_uuid = mp.uuid
    AND m.pool_seq_id = mp.seq_id
GROUP BY dev.host, mp.name, dev.owner
;";

        /// <summary>
        /// Uses inner joins and limit 1. TestConnection only checks that this query runs without
        /// throwing; an empty result still counts as connected.
        /// </summary>
        private string TestConnectionSql = @"SELECT
    m.protection_duration
    , m.blocks_used
    , dev.host as ""ClientName""
	, lib.owner as ""mEDIAServer""
    , mp.name as ""PoolName""
    , m.time_last_write
    , m.blocks_total
    , m.time_creation
    , lib.name as ""LibraryName""
    , dev.name as ""DeviceName""
FROM hpdpidb_app.dp_medmng_device dev
JOIN hpdpidb_app.dp_medmng_tape_drive tpd
    ON dev.uuid = tpd.uuid
    AND dev.seq_id = tpd.seq_id
JOIN hpdpidb_app.dp_medmng_library lib
    ON lib.uuid = tpd.tape_library_uuid
    AND lib.seq_id = tpd.tape_library_seq_id
JOIN hpdpidb_app.dp_medmng_cartridge c
    ON c.library_uuid = lib.uuid
    AND c.library_seq_id = lib.seq_id
JOIN hpdpidb_app.dp_medmng_medium m
    ON m.cartridge_uuid = c.uuid
    AND m.cartridge_seq_id = c.seq_id
JOIN hpdpidb_app.dp_medmng_media_pool mp
    ON m.pool_uuid = mp.uuid
    AND m.pool_seq_id = mp.seq_id
limit 1
;";
        #endregion SQL

        #region Objects for record collection
        /// <summary>
        /// Volume names already turned into records during this instance's life, used by
        /// GetMediaVolumeInventoryRecord to reject repeats.
        /// </summary>
        private List<string> volumeNameList = new List<string>();

        /// <summary>
        /// Filled row by row by the Add methods, or replaced wholesale in playback, then
        /// bulk-inserted by SaveDataToRepository.
        /// </summary>
        private List<MediaDeviceInventoryRecord> deviceRecordList = new List<MediaDeviceInventoryRecord>();
        private List<MediaPoolInventoryRecord> poolRecordList = new List<MediaPoolInventoryRecord>();
        private List<MediaVolumeInventoryRecord> volumeRecordList = new List<MediaVolumeInventoryRecord>();
        private List<MediaImageInventoryRecord> imageRecordList = new List<MediaImageInventoryRecord>();
        #endregion Objects for record collection


        #region Helper classes
        /// <summary>
        /// More granularity for the internal pool type mappings
        /// The use of canonical SLP types map at slp type level will allow when required to break down mappings between HP DP proprietary and cloud type
        /// In  that way cloud capacity can be seggregated from Disk/Tape/DD in the landscape capacity summary
        /// </summary>
        public static class MediaPoolCanonicalType
        {
            /// <summary>
            /// These are the values CanonicalType can take through MediaPoolTypesMapping. The
            /// mapping uses the default case-sensitive comparer, so a media class name from the
            /// database must match a key exactly or the pool gets "Unknown".
            /// </summary>
            public const string Unknown = "Unknown";
            public const string Tape = "Tape";
            public const string Disk = "Disk";
            public const string DataDomain = "Data Domain";
            public const string Cloud = "Cloud";
        }

        /// <summary>
        /// Mapping of the HP DP media pool types. Please see HP DP documentation
        /// for details of types including "Cloud"
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> MediaPoolTypesMapping = new ConcurrentDictionary<string, string>(
              new Dictionary<string, string>
              {
                 { "UNKNOWN",                             MediaPoolCanonicalType.Unknown },
                 { "DDS",                                 MediaPoolCanonicalType.Tape },
                 { "QIC",                                 MediaPoolCanonicalType.Tape },
                 { "EXA",                                 MediaPoolCanonicalType.Tape },
                 { "EXABYTE",                             MediaPoolCanonicalType.Tape },
                 { "AIT",                                 MediaPoolCanonicalType.Tape },
                 { "3480",                                MediaPoolCanonicalType.Tape },
                 { "RDSK",                                MediaPoolCanonicalType.Tape },
                 { "REGFILE",                             MediaPoolCanonicalType.Tape },
                 { "FILE",                                MediaPoolCanonicalType.Tape },
                 { "9840",                                MediaPoolCanonicalType.Tape },
                 { "T9840",                               MediaPoolCanonicalType.Tape },
                 { "T3590",                               MediaPoolCanonicalType.Tape },
                 { "T3480/T4890/T9490",                   MediaPoolCanonicalType.Tape },
                 { "T4890/T9490",                         MediaPoolCanonicalType.Tape },
                 { "T3480/T4890",                         MediaPoolCanonicalType.Tape },
                 { "T3480/T9490",                         MediaPoolCanonicalType.Tape },
                 { "TAPE",                                MediaPoolCanonicalType.Tape },
                 { "DLT",                                 MediaPoolCanonicalType.Tape },
                 { "OPTICAL",                             MediaPoolCanonicalType.Tape },
                 { "T3592",                               MediaPoolCanonicalType.Tape },
                 { "D3",                                  MediaPoolCanonicalType.Tape },
                 { "3590",                                MediaPoolCanonicalType.Tape },
                 { "LTO",                                 MediaPoolCanonicalType.Tape },
                 { "LTO-ULTRIUM",                         MediaPoolCanonicalType.Tape },
                 { "SDLT",                                MediaPoolCanonicalType.Tape },
                 { "SD-3",                                MediaPoolCanonicalType.Tape },
                 { "SUPERDLT",                            MediaPoolCanonicalType.Tape },
                 { "VXA",                                 MediaPoolCanonicalType.Tape },
                 { "DTF",                                 MediaPoolCanonicalType.Tape },
                 { "9940",                                MediaPoolCanonicalType.Tape },
                 { "T9940",                               MediaPoolCanonicalType.Tape },
                 { "SAIT",                                MediaPoolCanonicalType.Tape },
                 { "3592",                                MediaPoolCanonicalType.Tape },
                 { "RISSCON",                             MediaPoolCanonicalType.Unknown },
                 { "AMS",                                 MediaPoolCanonicalType.Tape },
                 { "T10000",                              MediaPoolCanonicalType.Tape },
                 { "B2D_OBJSTORE",                        MediaPoolCanonicalType.Disk },
                 { "B2D_DDBOOST",                         MediaPoolCanonicalType.DataDomain },
                 { "B2D_FILE",                            MediaPoolCanonicalType.Disk },
                 { "B2D_SODA",                            MediaPoolCanonicalType.Disk },
                 { "JALVEVO",                           MediaPoolCanonicalType.Unknown },
                 { "GENDSK",                              MediaPoolCanonicalType.Disk },
                 { "HPCLOUD",                             MediaPoolCanonicalType.Cloud },
                 { "AZURE CLOUD",                         MediaPoolCanonicalType.Cloud },
                 { "DATA DOMAIN BOOST",                   MediaPoolCanonicalType.DataDomain },
                 { "STOREONCE SOFTWARE DEDUPLICATION",    MediaPoolCanonicalType.Cloud },
                 { "STOREONCE BACKUP SYSTEM",             MediaPoolCanonicalType.Cloud },
              });
        #endregion Helper Classes


        #region Test Connection
        /// <summary>
        /// Returns true only when a connection opens and TestConnectionSql fills a DataSet. On
        /// success errorMessage stays null. On any exception the error is logged, errorMessage
        /// carries the exception text and false is returned. DataCollectionStatus is not changed
        /// here.
        /// </summary>
        public bool TestConnection(out string errorMessage)
        {
            bool connected = false;
            errorMessage = null;
            try
            {
                Logger.LogInfo("hpdp: Testing occupancy connection");
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    if (connection != null)
                    {
                        connection.Open();
                        // The query runs only while the connection reports Open. Otherwise
                        // connected stays false and the generic message below is set.
                        if (connection.State == ConnectionState.Open)
                        {
                            var dataAdapter = new NpgsqlDataAdapter(TestConnectionSql, connection);
                            DataSet ds = new DataSet();
                            dataAdapter.Fill(ds);
                            connected = true;
                        }
                    }
                    // Reached only when no exception was thrown but the open or the query did not
                    // complete, so the message points at the server properties rather than an
                    // exception.
                    if (!connected)
                    {
                        errorMessage = $"Cannot open occupancy data connection to database '{PostgreDatabase}' on server '{PostgreServer}' at port '{PostgrePort}' login as user '{DatabaseUserName}'.'{Environment.NewLine}'" +
                            $" Please verify server properties";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                errorMessage = $"Error found while accessing occupancy data:'{ex.Message}'";
            }
            return connected;
        }
        #endregion

        #region Collect Occupancy Data
        /// <summary>
        /// There are three flows. None: query, build, save. Capture: set up the capture, query,
        /// build, write the capture, save. Playback: set up the capture, read the capture, save. If
        /// capture setup fails, it returns the status without saving. A query failure in
        /// GetDataFromServer throws CollectOccupancyException out of this method, so the repository
        /// is not written then either.
        /// </summary>
        public CollectionStatus CollectOccupancyData()
        {
            if (CaptureMode == Capture.None)
            {
                GetDataFromServer();
            }
            else
            {
                if (!InitializeCaptureUtil())
                {
                    return GetCollectionStatus();
                }
                if (CaptureMode == Capture.Capture)
                {
                    GetDataFromServer();
                    SaveDataToCapture();
                }
                else
                {
                    GetDataFromCaptured();
                }
            }
            // Saves whatever headers and lists the chosen flow left in the fields.
            SaveDataToRepository();
            return GetCollectionStatus();
        }

        /// <summary>
        /// Returns false only when SetCapturePath rejects the path, and that method has already
        /// counted a non-recoverable error. The flag string is "capture" or "playback" to match the
        /// mode. None returns true without touching the capture library.
        /// </summary>
        private bool InitializeCaptureUtil()
        {
            var flag = CaptureMode == Capture.Capture ? "capture" : CaptureMode == Capture.Playback ? "playback" : "";
            Logger.LogDebug("Data Protector: setting capture flag to {0}", Enum.GetName(typeof(Capture), CaptureMode));

            if (CaptureMode == Capture.None)
            {
                return true;
            }

            var capturePathIsValid = SetCapturePath();
            if (capturePathIsValid)
            {
                // The plugin version, directory and flag are set through static calls before
                // CaptureUtil.Get returns the instance that CaptureName selects, which is then
                // used for all reads and writes.
                CaptureUtil.SetPluginVersion("Data Protector", "26E34708");
                CaptureUtil.SetCaptureDirectory(CapturePath);
                CaptureUtil.SetCaptureFlag(flag);
                CaptureUtility = CaptureUtil.Get(CaptureName);
                // Writes are grouped into a transaction, which is why SaveDataToCapture ends with
                // Commit.
                CaptureUtility.GroupWritesInTransactions(true);
            }
            return capturePathIsValid;
        }

        /// <summary>
        /// Validates RawCapturePath for the current mode and splits it into CapturePath and
        /// CaptureName. An empty or whitespace path, or a missing playback file, counts a
        /// non-recoverable error and returns false.
        /// </summary>
        private bool SetCapturePath()
        {
            var bRet = false;
            if (CaptureMode == Capture.None)
            {
                return true;
            }
            if (string.IsNullOrWhiteSpace(RawCapturePath))
            {
                Logger.LogError("Unexpected empty capture path");
                DataCollectionStatus.FoundNonRecoverableError();
                return bRet;
            }

            var isCaptureFile = File.Exists(this.RawCapturePath);
            if (CaptureMode == Capture.Playback)
            {
                // For example, a playback path of /caps/capture_42.dat gives CapturePath /caps and
                // CaptureName capture_42.
                if (isCaptureFile)
                {
                    CapturePath = Path.GetDirectoryName(RawCapturePath);
                    CaptureName = Path.GetFileNameWithoutExtension(RawCapturePath);
                    return true;
                }
                Logger.LogError("Not able to find capture file:'{0}'.", RawCapturePath);
                DataCollectionStatus.FoundNonRecoverableError();
                return bRet;
            }
            if (CaptureMode == Capture.Capture)
            {
                if (Directory.Exists(RawCapturePath))//At first tought this should be an error condition, Appassure will create multiple captures within path
                {
                    // The whole existing directory is deleted recursively and recreated empty, so
                    // any earlier capture files in it are lost.
                    Logger.LogDomWarn("Capture directory '{0}' already exists, deleting all its content", RawCapturePath);
                    Directory.Delete(RawCapturePath, true);//Manually delete, since Appassure can pass over previus captures and a new capture will be in use
                }
                Directory.CreateDirectory(RawCapturePath);
                CapturePath = RawCapturePath;
                // The name is "capture_" followed by the local DateTime.Now tick count, for
                // example capture_638000000000000000, so each capture run gets a new name.
                CaptureName = string.Format("capture_{0}", DateTime.Now.Ticks.ToString());
                Logger.LogDomInfo("Writing capture to {0}", CapturePath);
                return true;
            }
            // Returned for any mode other than the three handled above, without logging or
            // counting an error.
            return bRet;
        }

        /// <summary>
        /// Copies the three counts into a new CollectionStatus, so the caller gets a snapshot that
        /// later counting on DataCollectionStatus does not change.
        /// </summary>
        private CollectionStatus GetCollectionStatus()
        {
            CollectionStatus retVal = new CollectionStatus();

            retVal.FoundNonRecoverableError(this.DataCollectionStatus.NumberOfNonRecoverableErrors);
            retVal.FoundRecoverableError(this.DataCollectionStatus.NumberOfRecoverableErrors);
            retVal.FoundWarning(this.DataCollectionStatus.NumberOfWarnings);
            return retVal;
        }

        /// <summary>
        /// Returns an empty DataSet with no tables when the connection is not open or the SQL is
        /// empty. ValidDataSet then reports it as having no rows, so no records are built.
        /// </summary>
        private DataSet GetMediaData(NpgsqlConnection connection, string sqlString)
        {
            DataSet dataSet = new DataSet();
            if (connection != null && connection.State == ConnectionState.Open && !string.IsNullOrEmpty(sqlString))
            {
                var dataAdapter = new NpgsqlDataAdapter(sqlString, connection);
                if (dataAdapter != null)
                {
                    dataAdapter.Fill(dataSet);
                }
            }
            return dataSet;
        }

        /// <summary>
        /// All four queries share one connection and run in order: device, pool, volume, image. If
        /// any of them throws, the error is counted and rethrown as CollectOccupancyException
        /// carrying only the message, and no records are built. Sets filled before the failure stay
        /// assigned.
        /// </summary>
        private void GetDataFromServer()
        {
            try
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();

                    Logger.LogInfo("Getting Device Data...");
                    DeviceDataSet = GetMediaData(connection, DeviceSql);

                    Logger.LogInfo("Getting Pool Data...");
                    PoolDataSet = GetMediaData(connection, PoolSql);

                    Logger.LogInfo("Getting Volume Data...");
                    VolumeDataSet = GetMediaData(connection, VolumeSql);

                    Logger.LogInfo("Getting Image Data...");
                    ImageDataSet = GetMediaData(connection, ImageSql);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message);
                DataCollectionStatus.FoundNonRecoverableError();
                throw new CollectOccupancyException($"Error found while getting occupancy data:'{ex.Message}'");
            }
            // Runs after the connection is disposed, because record building only reads the filled
            // DataSets.
            PopulateOccupancyData();
        }

        /// <summary>
        /// Turns a column's ToString text into a long. DBNull gives "", which yields null, and so
        /// does any text Int64.TryParse rejects, such as "12.5". For example, "512000" gives
        /// 512000.
        /// </summary>
        private long? StringToLong(string strValue)
        {
            long? retVal = null;
            long lValue;
            if (!string.IsNullOrEmpty(strValue) && Int64.TryParse(strValue, out lValue))
            {
                retVal = lValue;
            }
            return retVal;
        }

        /// <summary>
        /// Keeps values from 1 to 4 and replaces null, zero, negatives and anything above 4 with 4.
        /// For example, null gives 4, 3 stays 3, and 7 gives 4. Since VolumeSql always returns a
        /// null Status, volumes get 4.
        /// </summary>
        private long? GetVolumeStatus(long? volumeStatus)
        {
            long SUCCESSFUL = 4;
            if (!volumeStatus.HasValue || volumeStatus.GetValueOrDefault() <= 0 || volumeStatus.GetValueOrDefault() > SUCCESSFUL)
            {
                volumeStatus = SUCCESSFUL;
            }
            return volumeStatus;
        }

        /// <summary>
        /// True only when the first table exists and has at least one row. Callers read only
        /// Tables[0].
        /// </summary>
        private bool ValidDataSet(DataSet ds)
        {
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps one device row to a record. A missing column makes the DataRow indexer throw. That
        /// is caught, counted as a recoverable error and turned into a null return, which
        /// AddMediaDevice skips, so one bad row does not stop the rest.
        /// </summary>
        private MediaDeviceInventoryRecord GetMediaDeviceInventoryRecord(DataRow mediaDevice)
        {
            MediaDeviceInventoryRecord inventoryRecord = null;
            if (mediaDevice != null)
            {
                inventoryRecord = new MediaDeviceInventoryRecord();
                try
                {
                    inventoryRecord.InventoryID = RefId;
                    inventoryRecord.MediaServerName = mediaDevice["MediaServer"].ToString();
                    inventoryRecord.LibraryName = mediaDevice["LibraryName"].ToString();
                    inventoryRecord.DeviceName = mediaDevice["DeviceName"].ToString();
                    // Status and Type are always null in DeviceSql, so Status ends up null and
                    // TypeName empty.
                    inventoryRecord.Status = StringToLong(mediaDevice["Status"].ToString());
                    inventoryRecord.TypeName = mediaDevice["Type"].ToString();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    inventoryRecord = null;
                }
            }
            return inventoryRecord;
        }

        /// <summary>
        /// Rows are added in query order. A row whose record comes back null is dropped without
        /// stopping the loop.
        /// </summary>
        private void AddMediaDevice()
        {
            if (ValidDataSet(DeviceDataSet))
            {
                foreach (DataRow mediaDevice in DeviceDataSet.Tables[0].Rows)
                {
                    MediaDeviceInventoryRecord inventoryRecord = GetMediaDeviceInventoryRecord(mediaDevice);
                    if (inventoryRecord != null)
                    {
                        deviceRecordList.Add(inventoryRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Maps one pool row to a record. Used and Total become ByteCount and Capacity, and the
        /// media class name from ProprietaryType also picks the canonical type.
        /// </summary>
        private MediaPoolInventoryRecord GetMediaPoolInventoryRecord(DataRow mediaPool)
        {
            MediaPoolInventoryRecord inventoryRecord = null;
            if (mediaPool != null)
            {
                inventoryRecord = new MediaPoolInventoryRecord();
                try
                {
                    inventoryRecord.InventoryID = RefId;
                    inventoryRecord.PoolName = mediaPool["PoolName"].ToString();
                    inventoryRecord.ByteCount = StringToLong(mediaPool["Used"].ToString());
                    inventoryRecord.Capacity = StringToLong(mediaPool["Total"].ToString());
                    inventoryRecord.TypeName = mediaPool["Type"].ToString();
                    var proprietaryType = mediaPool["ProprietaryType"].ToString();
                    inventoryRecord.ProprietaryType = proprietaryType;
                    // Any class name that is not a key, including an empty one from a pool with no
                    // media class, maps to "Unknown".
                    inventoryRecord.CanonicalType = MediaPoolTypesMapping.ContainsKey(proprietaryType) ? MediaPoolTypesMapping[proprietaryType] : "Unknown";
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    inventoryRecord = null;
                }
            }
            return inventoryRecord;
        }

        /// <summary>
        /// Same loop as AddMediaDevice, filling poolRecordList.
        /// </summary>
        private void AddMediaPool()
        {
            if (ValidDataSet(PoolDataSet))
            {
                foreach (DataRow mediaPool in PoolDataSet.Tables[0].Rows)
                {
                    MediaPoolInventoryRecord inventoryRecord = GetMediaPoolInventoryRecord(mediaPool);
                    if (inventoryRecord != null)
                    {
                        poolRecordList.Add(inventoryRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies by 1000 and passes null through. For example, 1600000000 becomes
        /// 1600000000000.
        /// </summary>
        private long? HpDpDateToSelrifenDate(long? date)
        {
            long conversionUnit = 1000;
            if (!date.HasValue)
            {
                return date;
            }
            return date.Value * conversionUnit;
        }

        /// <summary>
        /// VolumeSql groups by description, pool, library and owner, so one description can come
        /// back in several rows. Only the first row for a name becomes a record. Each later row is
        /// logged and counted as a recoverable error, and null is returned for it.
        /// </summary>
        private MediaVolumeInventoryRecord GetMediaVolumeInventoryRecord(DataRow mediaVolume)
        {
            MediaVolumeInventoryRecord inventoryRecord = null;
            if (mediaVolume != null)
            {
                string volumeName = mediaVolume["VolumeName"].ToString();
                if (volumeNameList.Contains(volumeName))
                {
                    Logger.LogError("Duplicate volumne found:'{0}' while getting media volume inventory record", volumeName);
                    DataCollectionStatus.FoundRecoverableError();
                }
                else
                {
                    // The name is recorded before the fields are read, so a first row that then
                    // fails in the try block still blocks later rows with the same name.
                    volumeNameList.Add(volumeName);
                    inventoryRecord = new MediaVolumeInventoryRecord();
                    try
                    {
                        inventoryRecord.InventoryID = RefId;
                        inventoryRecord.VolumeName = volumeName;
                        inventoryRecord.PoolName = mediaVolume["PoolName"].ToString();
                        inventoryRecord.LibraryName = mediaVolume["LibraryName"].ToString();
                        inventoryRecord.MediaServerName = mediaVolume["MediaServer"].ToString();
                        inventoryRecord.ByteCount = StringToLong(mediaVolume["Used"].ToString());
                        inventoryRecord.Capacity = StringToLong(mediaVolume["Total"].ToString());
                        // Created is NULL when no medium has a creation time, because of the
                        // sentinel in VolumeSql. That null passes through StringToLong and the
                        // conversion unchanged.
                        inventoryRecord.CreationDate = HpDpDateToSelrifenDate(StringToLong(mediaVolume["Created"].ToString()));
                        // AllocationDate is always null in VolumeSql, so this stays null.
                        inventoryRecord.AllocationDate = HpDpDateToSelrifenDate(StringToLong(mediaVolume["AllocationDate"].ToString()));
                        // Status is always null in the query, so GetVolumeStatus sets it to 4.
                        inventoryRecord.Status = GetVolumeStatus(StringToLong(mediaVolume["Status"].ToString()));
                        inventoryRecord.Ejected = null;
                        inventoryRecord.SlotNumber = null;
                        inventoryRecord.TypeName = null;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex.Message);
                        DataCollectionStatus.FoundRecoverableError();
                        inventoryRecord = null;
                    }
                }
            }
            return inventoryRecord;
        }

        /// <summary>
        /// Same loop as the other Add methods. Duplicates and failed rows come back null and are
        /// skipped.
        /// </summary>
        private void AddMediaVolume()
        {
            if (ValidDataSet(VolumeDataSet))
            {
                foreach (DataRow mediaVolume in VolumeDataSet.Tables[0].Rows)
                {
                    MediaVolumeInventoryRecord inventoryRecord = GetMediaVolumeInventoryRecord(mediaVolume);
                    if (inventoryRecord != null)
                    {
                        volumeRecordList.Add(inventoryRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Maps one image row to a record. MediaGroupName, Expiration and FileCount are null in
        /// ImageSql, so they end up empty, null and null.
        /// </summary>
        private MediaImageInventoryRecord GetMediaImageInventoryRecord(DataRow mediaImage)
        {
            MediaImageInventoryRecord inventoryRecord = null;
            if (mediaImage != null)
            {
                inventoryRecord = new MediaImageInventoryRecord();
                try
                {
                    inventoryRecord.InventoryID = RefId;
                    inventoryRecord.MediaServerName = mediaImage["MediaServer"].ToString();
                    inventoryRecord.ClientName = mediaImage["ClientName"].ToString();
                    inventoryRecord.PoolName = mediaImage["PoolName"].ToString();
                    inventoryRecord.ByteCount = StringToLong(mediaImage["Used"].ToString());
                    inventoryRecord.MediaGroupName = mediaImage["MediaGroupName"].ToString();
                    inventoryRecord.Expiration = StringToLong(mediaImage["Expiration"].ToString());
                    inventoryRecord.FileCount = StringToLong(mediaImage["FileCount"].ToString());
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex.Message);
                    DataCollectionStatus.FoundRecoverableError();
                    inventoryRecord = null;
                }
            }
            return inventoryRecord;
        }

        /// <summary>
        /// Same loop as the other Add methods, filling imageRecordList.
        /// </summary>
        private void AddMediaImage()
        {
            if (ValidDataSet(ImageDataSet))
            {
                foreach (DataRow mediaImage in ImageDataSet.Tables[0].Rows)
                {
                    MediaImageInventoryRecord inventoryRecord = GetMediaImageInventoryRecord(mediaImage);
                    if (inventoryRecord != null)
                    {
                        imageRecordList.Add(inventoryRecord);
                    }
                }
            }
        }

        /// <summary>
        /// One UTC timestamp, converted by SelrifenUtils, is shared by all four headers, so they
        /// carry the same InventoryDate along with RefId and ServerName.
        /// </summary>
        private void PopulateMediaInventoryData()
        {
            long inventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime());

            this.MediaDeviceInventory = new MediaDeviceInventory { InventoryDate = inventoryDate, InventoryID = this.RefId, ServerName = this.ServerName };
            this.MediaPoolInventory = new MediaPoolInventory { InventoryDate = inventoryDate, InventoryID = this.RefId, ServerName = this.ServerName };
            this.MediaVolumeInventory = new MediaVolumeInventory { InventoryDate = inventoryDate, InventoryID = this.RefId, ServerName = this.ServerName };
            this.MediaImageInventory = new MediaImageInventory { InventoryDate = inventoryDate, InventoryID = this.RefId, ServerName = this.ServerName };
        }

        /// <summary>
        /// Builds the headers first, then the four record lists. Running it again appends to the
        /// existing lists and to volumeNameList.
        /// </summary>
        private void PopulateOccupancyData()
        {
            PopulateMediaInventoryData();
            AddMediaDevice();
            AddMediaPool();
            AddMediaVolume();
            AddMediaImage();
        }

        /// <summary>
        /// Writes each header and its record list as JSON under the paired tags, then commits them
        /// as one group. Nothing is written when capture setup did not create CaptureUtility.
        /// </summary>
        private void SaveDataToCapture()
        {
            if (CaptureUtility != null)
            {
                CaptureUtility.WriteCapture(MediaDeviceInventoryTag, CaptureUtility.JsonSerializeObject(MediaDeviceInventory));
                CaptureUtility.WriteCapture(MediaDeviceInventoryRecordTag, CaptureUtility.JsonSerializeObject(deviceRecordList));
                CaptureUtility.WriteCapture(MediaPoolInventoryTag, CaptureUtility.JsonSerializeObject(MediaPoolInventory));
                CaptureUtility.WriteCapture(MediaPoolInventoryRecordTag, CaptureUtility.JsonSerializeObject(poolRecordList));
                CaptureUtility.WriteCapture(MediaVolumeInventoryTag, CaptureUtility.JsonSerializeObject(MediaVolumeInventory));
                CaptureUtility.WriteCapture(MediaVolumeInventoryRecordTag, CaptureUtility.JsonSerializeObject(volumeRecordList));
                CaptureUtility.WriteCapture(MediaImageInventoryTag, CaptureUtility.JsonSerializeObject(MediaImageInventory));
                CaptureUtility.WriteCapture(MediaImageInventoryRecordTag, CaptureUtility.JsonSerializeObject(imageRecordList));
                CaptureUtility.Commit();
            }

        }

        /// <summary>
        /// Replaces the headers and record lists with those in the capture, so they keep the
        /// captured InventoryDate and InventoryID instead of new ones. It reads the same eight tags
        /// SaveDataToCapture wrote.
        /// </summary>
        private void GetDataFromCaptured()
        {
            if (CaptureUtility != null)
            {
                MediaDeviceInventory = CaptureUtility.JsonDeserializeObject<MediaDeviceInventory>(CaptureUtility.ReadPlayback(MediaDeviceInventoryTag));
                deviceRecordList = CaptureUtility.JsonDeserializeObject<List<MediaDeviceInventoryRecord>>(CaptureUtility.ReadPlayback(MediaDeviceInventoryRecordTag));
                MediaPoolInventory = CaptureUtility.JsonDeserializeObject<MediaPoolInventory>(CaptureUtility.ReadPlayback(MediaPoolInventoryTag));
                poolRecordList = CaptureUtility.JsonDeserializeObject<List<MediaPoolInventoryRecord>>(CaptureUtility.ReadPlayback(MediaPoolInventoryRecordTag));
                MediaVolumeInventory = CaptureUtility.JsonDeserializeObject<MediaVolumeInventory>(CaptureUtility.ReadPlayback(MediaVolumeInventoryTag));
                volumeRecordList = CaptureUtility.JsonDeserializeObject<List<MediaVolumeInventoryRecord>>(CaptureUtility.ReadPlayback(MediaVolumeInventoryRecordTag));
                MediaImageInventory = CaptureUtility.JsonDeserializeObject<MediaImageInventory>(CaptureUtility.ReadPlayback(MediaImageInventoryTag));
                imageRecordList = CaptureUtility.JsonDeserializeObject<List<MediaImageInventoryRecord>>(CaptureUtility.ReadPlayback(MediaImageInventoryRecordTag));
            }
        }

        /// <summary>
        /// Inserts the four headers, each wrapped in a one-element list, before the four record
        /// lists.
        /// </summary>
        private void SaveDataToRepository()
        {
            Repository.MediaDeviceInventory.BulkInsert(new List<MediaDeviceInventory> { MediaDeviceInventory });
            Repository.MediaPoolInventory.BulkInsert(new List<MediaPoolInventory> { MediaPoolInventory });
            Repository.MediaVolumeInventory.BulkInsert(new List<MediaVolumeInventory> { MediaVolumeInventory });
            Repository.MediaImageInventory.BulkInsert(new List<MediaImageInventory> { MediaImageInventory });

            Repository.MediaDeviceInventoryRecord.BulkInsert(deviceRecordList);
            Repository.MediaPoolInventoryRecord.BulkInsert(poolRecordList);
            Repository.MediaVolumeInventoryRecord.BulkInsert(volumeRecordList);
            Repository.MediaImageInventoryRecord.BulkInsert(imageRecordList);
        }

        #endregion
    }
}
