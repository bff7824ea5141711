/*
 * Collects SQL Server backup, restore and failed-backup history plus the list of databases, and
 * turns the rows into BackupJob, Client and CmdbClient objects. Each Collect method builds its
 * query unless in Playback, in Capture mode first copies the query's rows into its own capture
 * table, then reads rows through GetReader, which in Playback reads those capture tables instead
 * of a server. CollectBackupJobs merges the successful, failed and restore rows and hands them to
 * MapBackupJobs, which converts times back to UTC and looks up level and device names in the two
 * static maps. CollectServerVersion sets MSSQLServerVersion, which CollectRestoreBackupDtos
 * parses, so it has to be called first.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using MSSQLNative.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Principal;

namespace MSSQLNative
{
    /// <summary>
    /// Each Map call assigns a fresh collection to its property before filling it, so a dictionary
    /// or list returned by an earlier call is left alone by later calls.
    /// </summary>
    public class MSSQLDataCollector
    {
        #region CaptureDb_properties
        /// <summary>
        /// None reads only from the live server; Capture reads live rows and records them; Playback
        /// reads only recorded rows and builds no SQL commands.
        /// </summary>
        private Capture CaptureMode;
        /// <summary>
        /// Assigned only when CaptureMode is not None; SaveCaptureToDb and the Playback branch of
        /// GetReader are the only users.
        /// </summary>
        private DbCaptureUtil DbCaptureUtil;
        private const string MSSQLCaptureDbName = "MSSQLCapture";
        /// <summary>
        /// Each Collect method passes the same table name to SaveCaptureToDb and GetReader, which
        /// is what lets Playback return the result set that belongs to that query.
        /// </summary>
        private const string VersionCaptureTableName = "version";
        private const string SuccessJobCaptureTableName = "regularjob";
        private const string BackupClientCaptureTableName = "backupclient";
        private const string CmdbClientCaptureTableName = "cmdbclient";
        private const string FailedJobCaptureTableName = "failedjob";
        private const string RestoreJobCaptureTableName = "restorejob";
        #endregion CaptureDb_properties
        #region type_to_level_name_map
        /// <summary>
        /// Keys are backupset.type letters, restorehistory.restore_type letters with an "R"
        /// prepended by MapBackupJob, and "Unknown" for rows with no level. MapBackupJob looks keys
        /// up with the indexer, so a code not listed here throws KeyNotFoundException. Example: a
        /// restore row with restore_type "D" becomes "RD" and maps to LevelName "Restore Database",
        /// CanonicalName "Restore".
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap =
            new Dictionary<string, Level>
            {
                {
                    "Unknown",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Unknown",
                        CanonicalName = "Unknown"
                    }
                },
                {
                    "D",
                    new Level
                    {
                        LevelCode = 0,
                        LevelName = "Database",
                        CanonicalName = "Full"
                    }
                },
                {
                    "I",
                    new Level
                    {
                        LevelCode = 2,
                        LevelName = "Differential database",
                        CanonicalName = "Differential"
                    }
                },
                {
                    "L",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Log",
                        CanonicalName = "Transaction Log"
                    }
                },
                {
                    "F",
                    new Level
                    {
                        LevelCode = 2,
                        LevelName = "File or filegroup",
                        CanonicalName = "Differential"
                    }
                },
                {
                    "G",
                    new Level
                    {
                        LevelCode = 2,
                        LevelName = "Differential file",
                        CanonicalName = "Differential"
                    }
                },
                {
                    "P",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Partial",
                        CanonicalName = "Partial"
                    }
                },
                {
                    "Q",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Differential Partial",
                        CanonicalName = "Partial"
                    }
                },
                {
                    "RD",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore Database",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "RF",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore File",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "RG",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore Filegroup",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "RI",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore Differential",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "RL",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore Log",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "RV",
                    new Level
                    {
                        LevelCode = -1,
                        LevelName = "Restore Verifyonly",
                        CanonicalName = "Restore"
                    }
                }
            };
        #endregion type_to_level_name_map

        #region backup_device_types_to_canonical_map
        /// <summary>
        /// Keys are backupmediafamily.device_type codes; the key type is int? so the nullable DTO
        /// field can index the map directly after its null check. Codes 102, 105 and 107 share one
        /// name.
        /// </summary>
        public static readonly Dictionary<int?, string> BackupDeviceTypes =
            new Dictionary<int?, string>
            {
                { 2, "Disk" },
                { 5, "Tape" },
                { 7, "Virtual device" },
                { 9, "Azure Storage" },
                { 102, "A permanent backup device" },
                { 105, "A permanent backup device" },
                { 107, "A permanent backup device" }
            };
        #endregion backup_device_types_to_canonical_map
        /// <summary>
        /// Rebuilt by every MapBackupJobs call and filled by MapBackupJob, which keeps only the
        /// first job for each key.
        /// </summary>
        private Dictionary<string, BackupJob> BackupJobs { get; set; }
        private List<Client> BackupClients { get; set; }
        /// <summary>
        /// Stays null until CollectInventoryClients runs, since the constructor does not create it.
        /// </summary>
        private List<CmdbClient> CmdbClients { get; set; }
        public SQLUtils SQLUtils { get; private set; }
        /// <summary>
        /// Created only outside Playback, together with the connection held in SQLUtils.
        /// </summary>
        private SqlTransport SqlTransport { get; set; }
        /// <summary>
        /// Supplies the server and instance names used for failed-job rows and media operations,
        /// and BackupServerName for the group fields of every job.
        /// </summary>
        private SqlTransportParameters SqlTransportParameters { get; set; }
        /// <summary>
        /// Set by CollectServerVersion and parsed by GetSqlServerMajorVersion.
        /// </summary>
        public string MSSQLServerVersion { get; set; }
        /// <summary>
        /// Also a key of BackupLevelNameMap, so a row whose level falls back to this name still
        /// resolves in the lookup.
        /// </summary>
        const string UnknownLevelName = "Unknown";
        const int JobTargetMaxLength = 750;
        /// <summary>
        /// When Yes, successful rows that share a backup_set_id are merged into one row before
        /// mapping.
        /// </summary>
        private MSSQLConstants.CombineTargetsIntoOneJobEnum CombineTargetsIntoOneJob { get; set; }
        /// <summary>
        /// Outside None mode the capture database is opened under the original identity. Playback
        /// never opens a SQL connection, so SQLUtils and SqlTransport stay null in that mode.
        /// </summary>
        public MSSQLDataCollector(SqlTransportParameters sqlParameters,
                                  Capture captureMode,
                                  string captureDirectory,
                                  MSSQLConstants.CombineTargetsIntoOneJobEnum combineTargetsIntoOneJob)
        {
            SqlTransportParameters = sqlParameters;
            BackupJobs = new Dictionary<string, BackupJob>();
            BackupClients = new List<Client>();
            CaptureMode = captureMode;
            if (CaptureMode != Capture.None)
            {
                ImpersonationUtils.RunAsOriginalIdentity(() =>
                {
                    DbCaptureUtil = DbCaptureUtil.Get(captureDirectory, MSSQLCaptureDbName, captureMode);
                });
            }
            if (CaptureMode != Capture.Playback)
            {
                SqlTransport = new SqlTransport(sqlParameters);
                SQLUtils = SqlTransport.GetDatabaseConnection();
            }
            CombineTargetsIntoOneJob = combineTargetsIntoOneJob;
        }
        /// <summary>
        /// fromDateTime and toDateTime are taken as UTC: each collector converts them into timeZone
        /// before putting them into its query. Rows are appended in the order successful, failed,
        /// restore, and MapBackupJob keeps the first job for each key, so on a key clash an earlier
        /// row wins over a later one.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupJobs(DateTime fromDateTime,
                                                               DateTime toDateTime,
                                                               TimeZoneInfo timeZone,
                                                               string serverVersion)
        {
            var filteredBackupDtos = new List<DatabaseBackupDto>();

            Logger.LogDomInfo("Collecting Backup Jobs...");

            var successfulBackupDtos = CollectSuccessfullBackupDtos(fromDateTime, toDateTime, timeZone);

            if (successfulBackupDtos.Any())
            {
                filteredBackupDtos.AddRange(successfulBackupDtos);
            }

            var failedBackupDtos = CollectFailedBackupDtos(fromDateTime, toDateTime, timeZone);

            if (failedBackupDtos.Any())
            {
                filteredBackupDtos.AddRange(failedBackupDtos);
            }

            var restorelBackupDtos = CollectRestoreBackupDtos(fromDateTime, toDateTime, timeZone, serverVersion);

            if (restorelBackupDtos.Any())
            {
                filteredBackupDtos.AddRange(restorelBackupDtos);
            }

            // The same timeZone is used to turn the server-local times in each row back into UTC.
            return MapBackupJobs(filteredBackupDtos, timeZone);
        }
        /// <summary>
        /// SERVERPROPERTY('ProductVersion') returns a dotted string such as "15.0.2000.5". It is
        /// captured as a one-record table because the query yields a single row.
        /// </summary>
        public string CollectServerVersion()
        {
            SqlCommand command = null;
            if (CaptureMode != Capture.Playback)
            {
                command = SQLUtils.CreateCommand();
                command.CommandText =
                    @"
     SELECT SERVERPROPERTY('ProductVersion') as 'SQLServerVersion'
";
                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Server Version...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);
            }
            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, VersionCaptureTableName, true);
            }
            var reader = GetReader(command, VersionCaptureTableName);
            Logger.LogDomInfo("Reading Server Version...");
            // The return value of Read is not checked; with an empty result set, the ordinal
            // access below throws instead of yielding a value.
            reader.Read();
            MSSQLServerVersion = reader[reader.GetOrdinal("SQLServerVersion")].ToString();
            reader.Close();
            Logger.LogDomInfo("Finished reading Server Version: " + MSSQLServerVersion);
            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: Server Version: " + MSSQLServerVersion);
            return MSSQLServerVersion;
        }
        /// <summary>
        /// Joins restorehistory to the backup set and its media families, so each restore yields
        /// one row per media family. Columns that only backup queries have, and the reverse, are
        /// selected as null so all three queries map into the same DatabaseBackupDto shape.
        /// restore_type is returned as backup_level and later gets an "R" prefix. Non-null
        /// restore_date is what marks these rows as restores.
        /// </summary>
        public List<DatabaseBackupDto> CollectRestoreBackupDtos(DateTime fromDateTime,
                                                                DateTime toDateTime,
                                                                TimeZoneInfo timeZone,
                                                                string serverVersion)
        {

            Selrifen.ManagedAPI.Logger.LogInfo("Collecting restore Backup Jobs.");
            // The UTC bounds are shifted into timeZone because the query compares them with msdb
            // date columns, which MapBackupJob treats as times in that same zone.
            var fromDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var toDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);
            SqlCommand command = null;
            List<DatabaseBackupDto> response;
            if (CaptureMode != Capture.Playback)
            {
                var compressedBackupSizeSql = "bs.compressed_backup_size";
                // Releases with major version 9 or lower get a literal null instead of
                // compressed_backup_size. Example: "10.50.6000.34" gives 10 and keeps the column;
                // "9.00.5000.00" gives 9 and selects null; an unparsable version gives 0 and also
                // selects null.
                if (GetSqlServerMajorVersion(serverVersion) <= 9)
                {
                    compressedBackupSizeSql = "null";
                }

                command = SQLUtils.CreateCommand();

                // {0} and {1} are the window bounds and {2} is the size expression; all three are
                // put into the SQL text by string.Format rather than sent as parameters.
                command.CommandText = string.Format(
                        @"
SELECT
    bs.backup_set_id,
    bs.name,
    bs.server_name,
    bs.backup_start_date,
    bs.backup_finish_date,
    bs.expiration_date,
    bs.backup_size as overall_backup_size,
    bs.database_name,
    bs.user_name,
    rh.restore_type as backup_level,
    bmf.device_type,
    bs.database_version,
    rh.restore_date,
    rh.stop_at,
    rh.restore_history_id,
    bmf.physical_device_name as target_file_name,
    bs.backup_size as target_file_size,
    {2} as target_file_backup_size,
    null as target_file_type,
    null as error_message,
    null as file_guid,
    null as physical_device_name
FROM
    msdb.dbo.restorehistory rh WITH(NOLOCK)
    INNER JOIN msdb.dbo.backupset bs WITH(NOLOCK)
    ON rh.backup_set_id = bs.backup_set_id
    INNER JOIN msdb.dbo.backupmediafamily bmf WITH(NOLOCK)
    ON bs.media_set_id = bmf.media_set_id
    WHERE
    rh.restore_date >= '{0}' AND rh.restore_date <= '{1}'
    AND bs.server_name = SERVERPROPERTY('ServerName')
ORDER BY
    rh.restore_date DESC
",
                        DateTimeToSqlString(fromDateTimeConverted),
                        DateTimeToSqlString(toDateTimeConverted),
                        compressedBackupSizeSql);

                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Restore Job Tasks...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);
            }
            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, RestoreJobCaptureTableName);
            }
            var reader = GetReader(command, RestoreJobCaptureTableName);
            Logger.LogDomInfo("Reading Restore Job result set...");
            response = SQLUtils.DataReaderMapToListWithConvert<DatabaseBackupDto>(reader);
            var backupJobsCount = response?.Count ?? 0;
            Logger.LogDomInfo($"Finished reading Restore Job result set. Items count: {backupJobsCount}");
            reader.Close();
            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: Restore Tasks count = {0}", backupJobsCount);
            return response;
        }
        /// <summary>
        /// The LEFT JOIN to backupfile yields one row per file recorded for a backup set, or one
        /// row with null file columns when a set has none. Rows are selected by backup_finish_date
        /// inside the window and limited to the current server.
        /// </summary>
        public List<DatabaseBackupDto> CollectSuccessfullBackupDtos(DateTime fromDateTime,
                                                               DateTime toDateTime,
                                                               TimeZoneInfo timeZone)
        {
            Selrifen.ManagedAPI.Logger.LogInfo("Collecting successfull Backup Jobs.");
            var fromDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var toDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);
            SqlCommand command = null;
            if (CaptureMode != Capture.Playback)
            {
                command = SQLUtils.CreateCommand();

                command.CommandText = string.Format(
                        @"
SELECT
    bs.backup_set_id,
    bs.name,
    bs.server_name,
    bs.backup_start_date,
    bs.backup_finish_date,
    bs.expiration_date,
    bs.backup_size as overall_backup_size,
    bs.database_name,
    bs.user_name,
    bs.[type] as backup_level,
    bmf.device_type,
    bs.database_version,
    bf.physical_name as target_file_name,
    bf.file_size as target_file_size,
    bf.backup_size as target_file_backup_size,
    bf.file_type as target_file_type,
    bf.file_guid,
    bmf.physical_device_name,
    null as error_message,
    null as restore_date,
    null as stop_at,
    null as restore_history_id
FROM
    msdb.dbo.backupmediafamily bmf WITH(NOLOCK)
    INNER JOIN msdb.dbo.backupset bs WITH(NOLOCK)
    ON bmf.media_set_id = bs.media_set_id
    LEFT JOIN
    msdb.dbo.backupfile bf WITH(NOLOCK)
    ON bs.backup_set_id = bf.backup_set_id
WHERE
   bs.backup_finish_date >= '{0}' AND bs.backup_finish_date <= '{1}'
   AND bs.server_name = SERVERPROPERTY('ServerName')
ORDER BY
   bs.backup_finish_date DESC
",
                        DateTimeToSqlString(fromDateTimeConverted),
                        DateTimeToSqlString(toDateTimeConverted));

                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Successfull Job Tasks...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);

            }

            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, SuccessJobCaptureTableName);
            }
            var reader = GetReader(command, SuccessJobCaptureTableName);
            Logger.LogDomInfo("Reading successfull Backup Job result set...");
            var successfullBackupDtos = SQLUtils.DataReaderMapToListWithConvert<DatabaseBackupDto>(reader);
            var backupJobsCount = successfullBackupDtos?.Count ?? 0;
            Logger.LogDomInfo($"Finished reading successfull Backup Job result set. Items count: {backupJobsCount}");
            reader.Close();
            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: Successfull Backup Tasks count = {0}", backupJobsCount);

            //Combine FILE, FILEGROUP and other tasks into 1 Job using backup_set_id PK
            if (successfullBackupDtos != null && successfullBackupDtos.Any() && CombineTargetsIntoOneJob == MSSQLConstants.CombineTargetsIntoOneJobEnum.Yes)
            {
                // GroupBy keeps groups in first-seen order, so the newest-first ordering from the
                // query survives. Each merged row takes its set-level fields from the group's
                // first row, sums the two file sizes, uses the database name as target and an
                // empty file_guid. Example: set 42 with a data file of 100 and a log file of 20
                // becomes one row with target_file_size 120 and the job key "42_".
                successfullBackupDtos = successfullBackupDtos.GroupBy(x => x.backup_set_id).Select(x => new DatabaseBackupDto
                {
                    backup_set_id = x.Key,
                    name = x.First().name,
                    server_name = x.First().server_name,
                    backup_start_date = x.First().backup_start_date,
                    backup_finish_date = x.First().backup_finish_date,
                    expiration_date = x.First().expiration_date,
                    overall_backup_size = x.First().overall_backup_size,
                    database_name = x.First().database_name,
                    user_name = x.First().user_name,
                    backup_level = x.First().backup_level,
                    device_type = x.First().device_type,
                    database_version = x.First().database_version,
                    target_file_name = x.First().database_name,
                    physical_device_name = x.First().physical_device_name,
                    //Sum
                    target_file_size = x.Sum(y => y.target_file_size),
                    target_file_backup_size = x.Sum(y => y.target_file_backup_size),
                    target_file_type = string.Empty,
                    file_guid = string.Empty,

                }).ToList();
            }

            return successfullBackupDtos;
        }
        /// <summary>
        /// Reads the current SQL Server error log through xp_readerrorlog, keeping only entries
        /// that contain "BACKUP failed" between the two bounds. Each entry carries only a date and
        /// a text, so MapMsSqlLogToBackupData derives the level and database name by parsing the
        /// text.
        /// </summary>
        public List<DatabaseBackupDto> CollectFailedBackupDtos(DateTime fromDateTime,
                                                               DateTime toDateTime,
                                                               TimeZoneInfo timeZone)
        {
            var filteredBackupDtos = new List<DatabaseBackupDto>();

            Selrifen.ManagedAPI.Logger.LogInfo("Collecting failed Backup Jobs.");
            var fromDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            var toDateTimeConverted = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);
            SqlCommand command = null;

            if (CaptureMode != Capture.Playback)
            {
                command = SQLUtils.CreateCommand();
                command.CommandText = string.Format(
                @"
DECLARE
        @ArchiveID int,
        @LogType int, 
        @Filter1Text nvarchar(255),
        @Filter2Text nvarchar(255),
        @FromDate datetime,
        @ToDate datetime
SELECT  
        @LogType=1,                     -- 1 = SQL Error Log
        @ArchiveID=0,                   -- Archive Number to read(0 = Current)
        @Filter1Text='BACKUP failed',   -- First Text Filter
        @Filter2Text='',                -- Second Text Filter
        @FromDate='{0}',   -- Start Date
        @ToDate='{1}'     -- End Date
EXEC xp_readerrorlog @ArchiveID, @LogType, @Filter1Text, @Filter2Text, @FromDate, @ToDate, 'ASC'
",
                    DateTimeToSqlString(fromDateTimeConverted),
                    DateTimeToSqlString(toDateTimeConverted));

                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Failed Job Tasks...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);
            }

            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, FailedJobCaptureTableName);
            }

            var reader = GetReader(command, FailedJobCaptureTableName);
            Logger.LogDomInfo("Reading Failed Backup Job result set...");
            var rawJobsData = SQLUtils.DataReaderMapToListWithConvert<MsSqlLogDto>(reader);
            var backupJobsCount = rawJobsData?.Count ?? 0;
            Logger.LogDomInfo($"Finished reading Failed Backup Job result set. Items count: {backupJobsCount}");
            reader.Close();

            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: Failed Backup Tasks count = {0}", backupJobsCount);

            if (rawJobsData.Any())
            {
                foreach (var item in rawJobsData)
                {
                    // Every log entry becomes one DTO; none are filtered or merged here.
                    filteredBackupDtos.Add(MapMsSqlLogToBackupData(item));
                }
            }

            return filteredBackupDtos;
        }
        /// <summary>
        /// Returns one Client per database on the server except tempdb, ordered by name.
        /// </summary>
        public List<Client> CollectBackupClients()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Backup Clients...\n");

            SqlCommand command = null;

            if (CaptureMode != Capture.Playback)
            {
                command = SQLUtils.CreateCommand();

                command.CommandText =
                    @"
SELECT
    db.name
FROM
    master.sys.databases as db WITH(NOLOCK)
WHERE
    db.name <> 'tempdb'
	ORDER BY
	db.name
";

                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching Backup Clients...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);
            }

            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, BackupClientCaptureTableName);
            }

            var reader = GetReader(command, BackupClientCaptureTableName);
            Logger.LogDomInfo("Reading Backup Client result set...");
            var clientsData = SQLUtils.DataReaderMapToListWithConvert<BackupClientDto>(reader);
            var backupClientsCount = clientsData?.Count ?? 0;
            Logger.LogDomInfo($"Finished reading Backup Client result set. Items count: {backupClientsCount}");
            reader.Close();

            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: Backup Clients count = {0}", backupClientsCount);

            return MapBackupClients(clientsData);
        }
        /// <summary>
        /// Runs the same database query as CollectBackupClients but records it in its own capture
        /// table, so Playback replays each list separately.
        /// </summary>
        public List<CmdbClient> CollectInventoryClients()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching CMDB (Inventory) Clients...\n");

            SqlCommand command = null;

            if (CaptureMode != Capture.Playback)
            {
                command = SQLUtils.CreateCommand();

                command.CommandText =
                    @"
SELECT
    db.name
FROM
    master.sys.databases as db WITH(NOLOCK)
WHERE
    db.name <> 'tempdb'
	ORDER BY
	db.name
";

                Selrifen.ManagedAPI.Logger.LogInfo("\nMSSQL: Fetching CMDB (Inventory) Clients...\n");
                Selrifen.ManagedAPI.Logger.LogInfo(command.CommandText);
            }

            if (CaptureMode == Capture.Capture)
            {
                SaveCaptureToDb(command, CmdbClientCaptureTableName);
            }

            var reader = GetReader(command, CmdbClientCaptureTableName);
            Logger.LogDomInfo("Reading CMDB (Inventory) Client result set...");
            var clientsData = SQLUtils.DataReaderMapToListWithConvert<BackupClientDto>(reader);
            var cmdbClientsCount = clientsData?.Count ?? 0;
            Logger.LogDomInfo($"Finished reading CMDB (Inventory) Client result set. Items count: {cmdbClientsCount}");
            reader.Close();

            Selrifen.ManagedAPI.Logger.LogInfo("MSSQL: CMDB (Inventory) Clients count = {0}", cmdbClientsCount);

            return MapCmdbClients(clientsData);
        }
        /// <summary>
        /// SQLUtils is null in Playback, so this works only on instances created in None or Capture
        /// mode.
        /// </summary>
        public void CloseConnection()
        {
            SQLUtils.Connection.Close();
        }

        #region private_methods
        /// <summary>
        /// Retrieve SQL Server major version (2005, 2008, 2012, etc.)
        /// </summary>
        /// <param name="serverVersion"></param>
        /// <returns></returns>
        private byte GetSqlServerMajorVersion(string serverVersion)
        {
            // Parses the text before the first dot of MSSQLServerVersion, e.g. 15 from
            // "15.0.2000.5". A failed parse, including a value above 255, leaves 0. A null
            // MSSQLServerVersion makes Split throw, so CollectServerVersion must have run first.
            byte.TryParse(MSSQLServerVersion.Split('.')[0], out byte majorVersion);
            return majorVersion;
        }
        /// <summary>
        /// Executes the command on its own reader and copies each row into the capture table under
        /// the original identity. GetReader then executes the same command again, so in Capture mode
        /// each query runs twice.
        /// </summary>
        private void SaveCaptureToDb(SqlCommand sqlCommand, string captureTableName, bool isOneRecordTable = false)
        {
            // The row-copy loop works only on this reader, which is closed here before the caller
            // opens its own reader on the same command.
            var captureReader = GetReader(sqlCommand, captureTableName);
            while (captureReader.Read())
            {
                // Only the write to the capture database runs under the original identity; the
                // read from the server does not.
                ImpersonationUtils.RunAsOriginalIdentity(() =>
                {
                    DbCaptureUtil.SaveCaptureToDb(captureTableName, captureReader, isOneRecordTable);
                });
            }
            captureReader.Close();
        }
        /// <summary>
        /// In Playback mode the command is ignored and rows come from the capture table of the given
        /// name. Otherwise the command runs against the live connection.
        /// </summary>
        private DbDataReader GetReader(SqlCommand sqlCommand, string captureTableName)
        {
            if (CaptureMode != Capture.Playback)
            {
                // The caller owns this reader and closes it after mapping the rows.
                var reader = sqlCommand.ExecuteReader();
                return reader;
            }
            else
            {
                return DbCaptureUtil.GetCaptureFromDb(captureTableName, true);
            }
        }

        #region Failed job mapping helpers
        /// <summary>
        /// error_message is set to the log text, so AddJobMessages records the entry as an error.
        /// backup_set_id comes from the log date through the shared date helper, falling back to
        /// -1. restore_date, file_guid, device_type and physical_device_name stay null, so
        /// MapBackupJob treats the row as a backup with key "id_", sets no device type and adds no
        /// media operation.
        /// </summary>
        private DatabaseBackupDto MapMsSqlLogToBackupData(MsSqlLogDto log)
        {
            var LeverAbr = GetLeverAbrFromMsSqlLog(log.Text);
            var databaseName = GetDatabaseNameFromMsSqlLog(log.Text, LeverAbr);
            var result = new DatabaseBackupDto
            {
                //note. should not be null for us to group full backups together
                backup_set_id = SelrifenUtils.ToSelrifenDate(log.LogDate) ?? -1,
                name = log.Text,
                database_name = databaseName,
                backup_start_date = log.LogDate,
                server_name = SqlTransportParameters?.SqlServerName + "\\" + SqlTransportParameters?.SqlInstance,
                backup_level = LeverAbr,
                error_message = log.Text,
            };
            return result;
        }

        /// <summary>
        /// "BACKUP DATABASE" is tested before "BACKUP LOG". A database message ending in "WITH
        /// DIFFERENTIAL." gives "I", any other database message "D", a log message "L", and
        /// anything else "Unknown".
        /// </summary>
        private string GetLeverAbrFromMsSqlLog(string logMessage)
        {
            if (logMessage.Contains("BACKUP DATABASE"))
            {
                if (logMessage.Contains("WITH DIFFERENTIAL."))
                {
                    return "I";
                }

                return "D";
            }

            if (logMessage.Contains("BACKUP LOG"))
            {
                return "L";
            }

            return UnknownLevelName;
        }

        /// <summary>
        /// Takes the word after "DATABASE" (or "LOG" for level "L") and removes every dot from it.
        /// Example: "BACKUP failed to complete the command BACKUP DATABASE Sales. Check ..." splits
        /// on spaces, "DATABASE" is at index 7, so index 8 gives "Sales.", returned as "Sales". If
        /// the keyword is absent, IndexOf gives -1 and the first word is returned; if it is the
        /// last word, the index is past the end and the indexer throws.
        /// </summary>
        private string GetDatabaseNameFromMsSqlLog(string logMessage, string LeverAbr)
        {
            string databaseStr;

            switch (LeverAbr)
            {
                case "D":
                case "I":
                    {
                        databaseStr = "DATABASE";
                        break;
                    }
                case "L":
                    {
                        databaseStr = "LOG";
                        break;
                    }
                default:
                    {
                        databaseStr = "DATABASE";
                        break;
                    }
            }
            var splittedMessage = logMessage.Split(' ').ToList();
            //index of database/log word + 1
            var databaseNameIndex = splittedMessage.IndexOf(databaseStr) + 1;
            var databaseName = splittedMessage?[databaseNameIndex];
            if (!string.IsNullOrEmpty(databaseName))
            {
                databaseName = databaseName.Replace(".", "");
            }
            return databaseName;
        }
        /// <summary>
        /// Every job gets an "executed" message, then either a success message or one error
        /// message. All three calls read StartDate.Value, so a job without a start date throws
        /// InvalidOperationException here.
        /// </summary>
        private void AddJobMessages(DatabaseBackupDto item, BackupJob backupJob)
        {
            EventMessageHelper.AddMessage(backupJob, "Job " + backupJob.Key + " executed.", backupJob.StartDate.Value);

            if (string.IsNullOrEmpty(item.error_message))
            {
                EventMessageHelper.AddMessage(backupJob, "The requested operation completed successfully (0)", backupJob.StartDate.Value);
            }
            else
            {
                // Only this exact text gets the extra explanation and the error code from Const;
                // every other error is recorded with an empty code.
                if (item.error_message.Contains("BACKUP DATABASE master WITH DIFFERENTIAL."))
                {
                    //cant split to 2 separate error messages , since error occures at the same time
                    EventMessageHelper.AddMessage(
                        backupJob,
                        item.error_message + " You can only perform a full backup of the master database.",
                        backupJob.StartDate.Value,
                        ErrorSet.BACKUP_SOFTWARE_ERROR,
                        Const.CannotBackUpMasterWithDifferentialErrorCode);
                }
                else
                {
                    EventMessageHelper.AddMessage(
                       backupJob,
                       item.error_message,
                       backupJob.StartDate.Value,
                       ErrorSet.BACKUP_SOFTWARE_ERROR,
                       ""
                       );

                }
            }
        }

        #endregion Failed job mapping helpers
        #region map_backup_data_into_dto_collections

        private List<Client> MapBackupClients(List<BackupClientDto> clientsData)
        {
            BackupClients = new List<Client>();

            foreach (var clientDto in clientsData)
            {
                MapBackupClient(clientDto);
            }

            return BackupClients;
        }

        private List<CmdbClient> MapCmdbClients(List<BackupClientDto> clientsData)
        {
            CmdbClients = new List<CmdbClient>();

            foreach (var clientDto in clientsData)
            {
                MapCmdbClient(clientDto);
            }

            return CmdbClients;
        }

        /// <summary>
        /// MapBackupJob may skip a row or drop it as a duplicate key, so the dictionary can hold
        /// fewer jobs than there are rows.
        /// </summary>
        private Dictionary<string, BackupJob> MapBackupJobs(List<DatabaseBackupDto> backupData, TimeZoneInfo timeZone)
        {
            BackupJobs = new Dictionary<string, BackupJob>();

            foreach (var backupDbItem in backupData)
            {
                MapBackupJob(backupDbItem, timeZone);
            }

            return BackupJobs;
        }

        #endregion

        #region populate_dtos

        // Copy backup level data to the correct fields
        private void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        #endregion

        #region map_dtos

        private void MapBackupClient(BackupClientDto clientDto)
        {
            var backupClient = new Client()
            {
                ClientName = clientDto.Name
            };
            BackupClients.Add(backupClient);
        }

        private void MapCmdbClient(BackupClientDto clientDto)
        {
            // The database name fills all three identity fields, and every database is marked with
            // BackupRequired 1.
            var backupClient = new CmdbClient()
            {
                CmdbBackupClientName = clientDto.Name,
                ClientNickName = clientDto.Name,
                CmdbClientRecordId = clientDto.Name,
                BackupRequired = 1,
            };
            CmdbClients.Add(backupClient);
        }

        private void MapBackupJob(DatabaseBackupDto backupDbItem, TimeZoneInfo timeZone)
        {
            // Log and differential rows whose target ends in ".mdf" are skipped. Example: level
            // "L" with target "D:\Data\Sales.MDF " is trimmed and lowercased to end in ".mdf" and
            // dropped; a null target counts as no match and is kept.
            if (backupDbItem.backup_level == "L" || backupDbItem.backup_level == "I")
            {
                if (backupDbItem.target_file_name?.Trim().ToLower().EndsWith(".mdf") ?? false)
                {
                    return;
                }
            }

            // Only the restore query fills restore_date, so a non-null value identifies a restore
            // row.
            var isJobRestore = backupDbItem.restore_date is not null;

            var backupJob = new BackupJob();
            if (isJobRestore)
            {
                // Restore keys use restore_history_id, so repeated restores of one set stay
                // distinct, e.g. "42_7" and "42_8". Backup keys use file_guid, giving one job per
                // file; a null or empty guid gives "42_".
                backupJob.Key = $"{backupDbItem.backup_set_id}_{backupDbItem.restore_history_id}";
            }
            else
            {
                backupJob.Key = $"{backupDbItem.backup_set_id}_{backupDbItem.file_guid}";
            }
            backupJob.Description = backupDbItem.server_name + " " + backupDbItem.name;
            // The restore date takes precedence over the backup start. Despite the variable name,
            // the value is in timeZone and is converted to UTC here. Kind is forced to Unspecified
            // because ConvertTimeToUtc throws when a Local or Utc kind does not match the source
            // zone.
            var utcTime = backupDbItem.restore_date ?? backupDbItem.backup_start_date;
            if (utcTime != null)
            {
                backupJob.StartDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(utcTime.Value, DateTimeKind.Unspecified), timeZone));
            }
            if (backupDbItem.expiration_date != null)
            {
                // Converted like the start date; a null expiration leaves ExpirationDate unset.
                backupJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(backupDbItem.expiration_date.Value, DateTimeKind.Unspecified), timeZone));
            }
            // Microsoft does not provide time that it takes to execute backup or it is queued.
            backupJob.QueuedDate = backupJob.StartDate;
            if (backupJob.StartDate != null)
            {
                if (isJobRestore)
                {
                    // Restore duration runs from the restore date up to stop_at; when stop_at is
                    // null, JobDuration stays unset.
                    if (backupDbItem.stop_at != null)
                    {
                        var endDate = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(backupDbItem.stop_at.Value, DateTimeKind.Unspecified), timeZone);
                        backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - backupJob.StartDate;
                    }
                }
                else
                {
                    if (backupDbItem.backup_finish_date != null)
                    {
                        var backupFileTimeUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(backupDbItem.backup_finish_date.Value, DateTimeKind.Unspecified), timeZone);
                        // Backup duration is finish minus start, both in UTC. Example: a start of
                        // 10:00:00 and a finish of 10:05:30 give 330 seconds, assuming
                        // ToSelrifenDate counts seconds.
                        backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(backupFileTimeUtc) - backupJob.StartDate;
                    }
                }
            }

            // Example: target_file_size 1000 and target_file_backup_size 400 give BytesProtected
            // 1000, ByteCount and BytesBackedUp 400, BytesCompressed 600. A null backup size falls
            // back to 1000, giving 0 compressed. Failed-job rows have both sizes null, so
            // BytesCompressed stays unset.
            backupJob.BytesProtected = (long?)backupDbItem.target_file_size;
            backupJob.ByteCount = (long?)backupDbItem.target_file_backup_size ?? backupJob.BytesProtected;
            backupJob.BytesBackedUp = backupJob.ByteCount;
            if (backupJob.BytesProtected != null && backupJob.ByteCount != null)
            {
                backupJob.BytesCompressed = backupJob.BytesProtected - backupJob.ByteCount;
            }
            backupJob.BytesPostDedup = -1;

            // A database listed in MSSQLConstants.SystemDatabases gets a client name such as
            // "SRV1\master"; other databases keep their bare name.
            if (MSSQLConstants.SystemDatabases.Contains(backupDbItem.database_name))
            {
                backupJob.ClientName = backupDbItem.server_name + "\\" + backupDbItem.database_name;
            }
            else
            {
                backupJob.ClientName = backupDbItem.database_name;
            }
            backupJob.TargetName = backupDbItem.target_file_name;

            // Empty levels fall back to "Unknown"; restore rows get an "R" prefix. Example:
            // restore_type "L" becomes "RL" (Restore Log), while a backup row with "I" stays "I"
            // (Differential database).
            string levelAbbr = UnknownLevelName;
            if (!string.IsNullOrEmpty(backupDbItem.backup_level))
            {
                if (isJobRestore)
                {
                    levelAbbr = "R" + backupDbItem.backup_level;
                }
                else
                {
                    levelAbbr = backupDbItem.backup_level;
                }
            }
            var levelMapItem = BackupLevelNameMap[levelAbbr];

            PopulateLevelInfo(backupJob, levelMapItem);

            // Group date and duration copy the job's own values, and both group name and session
            // use the backup server name from the transport parameters.
            backupJob.FileCount = 1;
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = SqlTransportParameters.BackupServerName;
            backupJob.GroupSession = SqlTransportParameters.BackupServerName;
            if (backupDbItem.device_type != null)
            {
                // A device_type outside the seven mapped codes throws KeyNotFoundException. When a
                // physical device name is present, ProprietaryType is overwritten just below.
                backupJob.ProprietaryType = BackupDeviceTypes[backupDbItem.device_type];
                backupJob.CanonicalType = BackupDeviceTypes[backupDbItem.device_type];
            }
            if (!string.IsNullOrEmpty(backupDbItem.physical_device_name))
            {
                // Each media operation is stored under a new GUID, so adding one never collides
                // with an existing key. Its byte count is the whole backup set size, not the
                // per-file size used for the job.
                backupJob.MediaOps.Add(
                    Guid.NewGuid().ToString(),
                    new MediaOperation
                    {
                        JobKey = backupJob.Key,
                        ByteCount = (long?)backupDbItem.overall_backup_size,
                        DeviceName = backupDbItem.physical_device_name,
                        MediaServerName = SqlTransportParameters.SqlServerName,
                        LibraryName = "n/a",
                        VolumeName = GetMediaVolumeName(backupDbItem.physical_device_name),
                        Operation = "Write",
                        StartDate = backupJob.StartDate,
                        Duration = backupJob.JobDuration,
                    }
                    );
                backupJob.ProprietaryType = backupDbItem.physical_device_name;
            }

            // Messages are added before the duplicate check, so a job dropped below still had its
            // messages built.
            AddJobMessages(backupDbItem, backupJob);

            // The first job seen for a key is kept; later rows with the same key are discarded.
            if (!BackupJobs.ContainsKey(backupJob.Key))
                BackupJobs.Add(backupJob.Key, backupJob);
        }

        private string GetMediaVolumeName(string physicalDeviceName)
        {
            // Returns the text before the first colon, e.g. "C" for "C:\Backups\Sales.bak"; a name
            // without a colon is returned whole.
            return physicalDeviceName.Split(':')[0];
        }

        private string DateTimeToSqlString(DateTime dateTime)
        {
            // Uses a 24-hour clock with no fractional seconds. Example: with an upper bound of
            // 10:00:00, a backup finished at 10:00:00.5 compares as later and falls outside the
            // window.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #endregion
        #endregion
        #region const
        /// <summary>
        /// Holds the error code that AddJobMessages attaches to the master-database differential
        /// failure.
        /// </summary>
        public static class Const
        {
            public const string CannotBackUpMasterWithDifferentialErrorCode = "3024";
        }

        #endregion const
    }
}
