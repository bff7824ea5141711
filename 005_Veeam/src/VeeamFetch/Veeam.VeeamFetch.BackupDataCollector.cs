#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0219
#pragma warning disable CS0612
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Capture = Selrifen.Capture.Capture;

using DbLinq.Data.Linq;
using DbLinq.Factory;
using DbLinq.Linq;
using DbLinq.Vendor;
using System.Data.SqlClient;
using Npgsql;

namespace Veeam.VeeamFetch
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// These ids are compiled into the audit SQL filter and must match operation_type values in
        /// the audit records.
        /// </summary>
        const int EnableOperationTypeId = 3;
        const string EnableOperationType = "JobEnable";
        const int DisableOperationTypeId = 4;
        const string DisableOperationType = "JobDisable";
        #region Fields

        private string _serverName;
        private Capture _captureMode;

        private readonly GalveDex.WarningMessagesHandling _warningMessagesHandling;

        private readonly GalveDex.RetainFullNasUNCPaths _retainFullNasUNCPaths;

        private readonly GalveDex.JobSessionTypes _jobSessionTypes;

        private readonly GalveDex.NoLockQueries _noLockQueries;

        private readonly int _commandTimeOut;

        //DB CONNECTION TO SAVE DATA COLLECTION REQUEST TABLES
        private Selrifen.ManagedAPI.DbCaptureUtil _dbCaptureUtil;


        private readonly Selrifen.ManagedAPI.YesNoSelection _collectRestorePointFiles;

        private readonly GalveDex.ActivityLookBackDays _retFileActivityLookBackDays;

        private readonly int _restorePointChunkSize;

        private readonly GalveDex.ActivityLookBackHours _activityLookBackHours;
        private readonly GalveDex.ActivityLookBackHours _sqlTLogsLookBackHoursValue;

        // New fields for job configuration collection
        private readonly GalveDex.GalveDex.BkpConfigJobsYesNoSelection _collectBackupConfigurationJobs;

        private readonly bool _collectBackupRetentionJobs;
        private readonly bool _collectBackupCheckpointRemovalJobs;

        private readonly bool _translateThisServerToDataCollectionAgentMachineName;

        private readonly Selrifen.ManagedAPI.YesNoSelection _collectingLocalhostJobs;

        private readonly bool _considerSyntheticFullBackupsAsIncremental;

        /// <summary>
        /// Whether to collect error from detailed logs
        /// </summary>
        private readonly Selrifen.ManagedAPI.YesNoSelection _enableDetailedErrorLog;

        /// <summary>
        /// Log path from registry.
        /// </summary>
        private readonly string _veeamLogPath;

        /// <summary>
        /// Repository used for incremental session data submission; created only when captureMode is not SQL
        /// </summary>
        private Repository _incrementalSubmitRepository = null;

        /// <summary>
        /// Count of sessions that have been incremental submitted
        /// </summary>
        private int _incrementalSubmittedJobCount = 0;

        #endregion Fields

        #region Table Names

        const string RegularJobCaptureTableName = "regularjob";
        const string SqlTlogJobCaptureTableName = "regularjob_sqllog";
        const string RestoreJobCaptureTableName = "restorejob";
        const string SchedulePolicyCaptureTableName = "schedulepolicy";
        const string RegularJobNoTaskSessionCaptureTableName = "regularjobnotasksession";
        const string InProgressJobCaptureTableName = "inprogressjob";
        const string RetryJobCaptureTableName = "retryjob";
        const string ClientCaptureTableName = "client";
        const string RestorePointFilesTableName = "restorepointfiles";

        const string JobConfigurationPolicyCaptureTableName = "jobconfigurationpolicy";

        #endregion Table Names

        /// <summary>
        /// Keys are lower-cased client names.
        /// </summary>
        private Dictionary<string, Client> restorePointClients = new Dictionary<string, Client>();

        #region LevelNameMaps

        public const int LevelFull = 0;
        public const int LevelIncremental = 1;
        public const int LevelDifferential = 2;
        public const int LevelUnknown = 3;
        public const int LevelRestore = 4;

        public const int LevelReplication = 5;

        public const int LevelCopy = 6;
        public const int LevelSyntheticFull = 7;
        public const int LevelBackupCopy = 8;
        public const int LevelArchiveBackup = 9;
        public const int LevelTransactionLog = 10;

        public const int LevelFullDatabase = 11;
        public const int LevelJobEnable = 12;
        public const int LevelJobDisable = 13;
        public const int LevelArchiveFreezing = 14;
        public const int LevelHealtCheck = 15;
        public const int LevelBackupConfigurationJob = 16;

#if false // A repeat of BackupLevelNameMap in BackupDataCollector.ReadJobsAndHelpers.cs, whose keys ("SyntheticFull", "BackupCopy", ...) are the
         // Level values the job data carries; this older copy stays out of the build.
        /// <summary>
        /// Keys must match the Level strings on job data exactly. An unknown key makes the indexer
        /// in AddBackupJob throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, Selrifen.ManagedAPI.Level> BackupLevelNameMap =
            new Dictionary<string, Selrifen.ManagedAPI.Level>
        {
            {"Full", new Selrifen.ManagedAPI.Level(LevelFull, "Full")},
            {"Incremental", new Selrifen.ManagedAPI.Level(LevelIncremental, "Incremental")},
            {"Differential", new Selrifen.ManagedAPI.Level(LevelDifferential, "Differential")},
            {"Unknown", new Selrifen.ManagedAPI.Level(LevelUnknown, "Unknown")},
            {"Restore", new Selrifen.ManagedAPI.Level(LevelRestore, "Restore")},
            {"Replication", new Selrifen.ManagedAPI.Level(LevelReplication, "Replica")},
            {"Backup To Tape", new Selrifen.ManagedAPI.Level(LevelCopy, "Backup to Tape")},
            {"Synthetic Full", new Selrifen.ManagedAPI.Level(LevelSyntheticFull, "Synthetic Full")},
            {"Backup Copy", new Selrifen.ManagedAPI.Level(LevelBackupCopy, "Backup Copy")},
            {"Archive Backup", new Selrifen.ManagedAPI.Level(LevelArchiveBackup, "Archive Backup")},
            {"Transaction Log", new Selrifen.ManagedAPI.Level(LevelTransactionLog, "Transaction Log")},
            {"Full Database", new Selrifen.ManagedAPI.Level(LevelFullDatabase, "Full Database")},
            {"Job Enable", new Selrifen.ManagedAPI.Level(LevelJobEnable, "Job Enable")},
            {"Job Disable", new Selrifen.ManagedAPI.Level(LevelJobDisable, "Job Disable")},
            {"Archive Freezing", new Selrifen.ManagedAPI.Level(LevelArchiveFreezing, "Archive Freezing")},
            {"Health Check", new Selrifen.ManagedAPI.Level(LevelHealtCheck, "Health Check")},
            {"Backup Configuration", new Selrifen.ManagedAPI.Level(LevelBackupConfigurationJob, "Backup Configuration")},
        };
#endif

        #endregion LevelNameMaps
        /// <summary>
        /// The interpolated part fills in the operation type ids. The appended verbatim part keeps
        /// {0} and {1} literal so that string.Format can insert the time bounds later.
        /// </summary>
        private readonly string JobConfigurationPolicySql_SqlServer = $@"SELECT    
                    [Audit.Records].[id],
			        [Audit.Records].[time_utc],
			        [Audit.Records].[username],
			        [Audit.Records].[sid],
			        [Audit.Records].[operation_type],
			        [Audit.Records].[operation_result],
			        [Audit.RecordParams].type,
			        [Audit.RecordParams].value,
                    bj.options,
                    bj.schedule,
                    CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options,
                    CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options,
                    CONVERT(NVARCHAR(MAX),
                                           (SELECT TOP 1 vss_options
                                            FROM [ObjectsInJobs] oj WITH(NOLOCK)
                                            WHERE oj.job_id =bj.parent_job_id AND type IN (0,2,5,6)
                                            ORDER BY vss_options.value('(/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1]', 'INT') DESC
                                          )) AS [transaclog_options]
	            FROM    [dbo].[Audit.Records] WITH(NOLOCK)
	            LEFT JOIN [Audit.RecordParams] WITH(NOLOCK) ON [Audit.Records].id = [Audit.RecordParams].record_id
                LEFT JOIN BJobs bj WITH(NOLOCK) ON ([Audit.RecordParams].value = CAST(bj.[id] AS VARCHAR(MAX)) OR [Audit.RecordParams].value = bj.name )
                LEFT JOIN [Tape.jobs] tpj WITH(NOLOCK)  ON tpj.id = bj.id
                LEFT JOIN [Tape.media_pools] mdpf WITH(NOLOCK) ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi WITH(NOLOCK) ON mdpi.id = tpj.incremental_mediapool_id
	            WHERE operation_type IN ({EnableOperationTypeId}, {DisableOperationTypeId})
            " + @"AND [Audit.Records].[time_utc] >= {0} AND [Audit.Records].[time_utc] <= {1};";
        private readonly string JobConfigurationPolicySql_PostgreServer = $@"SELECT    
                 ""audit.records"".id,
			        ""audit.records"".time_utc,
			        ""audit.records"".username,
			        ""audit.records"".sid,
			        ""audit.records"".operation_type,
			        ""audit.records"".operation_result,
			        ""audit.recordparams"".type,
			        ""audit.recordparams"".value,
                    bj.options,
                    bj.schedule,
                    mdpf.options::text AS full_backup_tape_options,
                    mdpi.options::text AS incremental_backup_tape_options,
                    (
	                    SELECT vss_options
	                    FROM ""objectsinjobs"" oj
	                    WHERE oj.job_id = bj.parent_job_id
	                      AND type IN (0, 2, 5, 6)
	                    ORDER BY 
	                      (xpath('string((/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1])', oj.vss_options::xml)::text[])[1]::int DESC
	                    LIMIT 1
                ) AS transaclog_options
	            FROM    ""audit.records"" 
	            LEFT JOIN ""audit.recordparams"" ON ""audit.records"".id = ""audit.recordparams"".record_id
                LEFT JOIN ""bjobs"" bj ON (""audit.recordparams"".value = bj.id::text OR ""audit.recordparams"".value = bj.name)
                LEFT JOIN ""tape.jobs"" tpj ON tpj.id = bj.id
                LEFT JOIN ""tape.media_pools"" mdpf ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN ""tape.media_pools"" mdpi ON mdpi.id = tpj.incremental_mediapool_id
                WHERE operation_type IN ({EnableOperationTypeId}, {DisableOperationTypeId})
            " + @"AND ""audit.records"".time_utc >= {0} AND ""audit.records"".time_utc <= {1};";
        Dictionary<Guid, BackupJob> JobConfigurationPolicies = new Dictionary<Guid, BackupJob>();

        private bool appendErrorReasonMessage = true;
        private int errorCountThreshold = 15;
        private int nonErrorCountThreshold = 10;
        private Regex regexRemovingPolicy = new Regex("Removing '.*' per retention policy");
        private Regex regexSkippingHost = new Regex("Skipping \\S+: host ");
        private DateTime LatestCompletionDate = DateTime.MinValue;
        public Dictionary<Guid, string> WarningJobsZeroByteCount = new Dictionary<Guid, string>();
        private Dictionary<Guid, BackupJob> BackupJobs = new Dictionary<Guid, BackupJob>();
        /// <summary>
        /// Protected client names are compared without regard to case.
        /// </summary>
        private readonly HashSet<string> _protectedClientNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private List<VeeamBackupData> SchedulePolicyData = new List<VeeamBackupData>();
        private Dictionary<string, InProgressBackupJob> InProgressBackupJobs = new Dictionary<string, InProgressBackupJob>();
        private List<Client> Clients = new List<Client>();
        private List<VMachine> vMachines = new List<VMachine>();
        private List<RestorePoint> FileRestorePoints = new List<RestorePoint>();
        private List<string> InProgressBackupJobsClients = new List<string>();
        private List<Guid> inProgressCopyJobIDs = new List<Guid>();

        public BackupDataCollector()
        {
        }
        
        #region Public Methods
        /// <summary>
        /// FileRestorePoints is not cleared here, so repeated calls return points from every
        /// earlier call as well. Returns null when collection fails.
        /// </summary>
        public List<RestorePoint> CollectFilesRestorePoints(DbConnection connection, GalveDex.CollectionMethod dbType, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone, string serverName)
        {
            try
            {
                Logger.LogDomInfo("Collecting files for restore points...");
                Logger.LogInfo("DbType: " + dbType + "\n");
                var GetFilesRestorePointsSQL_SqlServer = @"
                -- collecting storage retention points
                select  isnull(obj.vmname,isnull(obj.display_name,h.name)) client_name,
		                b.job_name, 
		                r.name repository_name,
	                    st.file_path, 
		                st.data_size,
		                st.backup_size,
		                st.creation_time, 
		                st.gfs_period,
		                st.type,	
		                j.type job_type,
                        st.id,
						CASE 
							WHEN tbi.backup_id IS NOT NULL THEN 15
							ELSE r.type 
						END as media_type,
                        COALESCE(bo.type,0)     AS [proprietary_client_type],
                        ISNULL(bo.object_id,'') as [vm_key],
                        ISNULL(r.path,'') as [repository_path]
                from [Backup.Model.Storages] st  {2}
                JOIN [Backup.Model.Backups] b  {2} ON b.id = st.backup_id
                JOIN [dbo].[Backup.Model.OIBs] common {2}  ON st.id = common.storage_id
                JOIN [dbo].[Backup.Model.OIBsSensitiveInfo] obj {2}  ON obj.oib_id = common.id
                join [dbo].[bobjects] bo {2} on bo.id = common.object_id 
                LEFT JOIN [dbo].[BackupRepositories] r  {2} ON b.repository_id = r.id
                LEFT JOIN [BJobs] j {2} ON j.id = b.job_id
                LEFT JOIN [Hosts] h {2} ON h.id = st.host_id
                LEFT JOIN [Backup.Model.Points] p {2}  ON p.backup_id = st.backup_id and p.id = common.point_id
				LEFT JOIN [Tape.backups_info] tbi {2}  ON tbi.backup_id = st.backup_id
                WHERE st.creation_time >= {0} AND st.creation_time <= {1}  
            ";

                var GetFilesRestorePointsSQL_PostgreServer = @"
                -- collecting storage retention points
                select  coalesce(obj.vmname,coalesce(obj.display_name,h.name)) client_name,
		                b.job_name, 
		                r.name repository_name,
	                    st.file_path, 
		                st.data_size,
		                st.backup_size,
		                st.creation_time, 
		                st.gfs_period,
		                st.type,		 		               
		                j.type job_type,
                        st.id,
						case 
							when tbi.backup_id is not null then 15
							else r.type 
						end media_type,
                        coalesce(bo.type,0)     AS proprietary_client_type,
                        coalesce(bo.object_id,'') as vm_key,
                        coalesce(r.path,'')  as repository_path
                from ""backup.model.storages"" st  {2}
                join ""backup.model.backups"" b  {2} on b.id = st.backup_id
                join ""backup.model.oibs"" common {2}  on st.id = common.storage_id
                join ""backup.model.oibssensitiveinfo"" obj {2}  on obj.oib_id = common.id
                join ""bobjects"" bo {2} on bo.id = common.object_id 
                left join ""backuprepositories"" r  {2} on b.repository_id = r.id
                left join ""bjobs"" j {2} on j.id = b.job_id
                left join ""hosts"" h {2} on h.id = st.host_id
                left join ""backup.model.points"" p {2}  on p.backup_id = st.backup_id and p.id = common.point_id
				left join ""tape.backups_info"" tbi {2}  on tbi.backup_id = st.backup_id
                where st.creation_time >= {0} and st.creation_time <= {1}  
            ";
                CollectRestorePointsByChunks(connection, dbType, fromDateTime, toDateTime, timeZone, (int)dbType == (int)GalveDex.CollectionMethod.SQLServer ? GetFilesRestorePointsSQL_SqlServer : GetFilesRestorePointsSQL_PostgreServer, serverName);
                return FileRestorePoints;

            }
            catch (Exception e)
            {
                Logger.LogError("Failed to collecting files for restore points. " + e.ToString());
                return null;
            }
        }
        private void CollectRestorePointsByChunks(DbConnection connection, GalveDex.CollectionMethod dbType, DateTime fromDateTime,
            DateTime toDateTime, TimeZoneInfo timeZone, string sqlCommandText, string servername)
        {
            Logger.LogDomInfo("Collecting  restore points by chunks of " + _restorePointChunkSize + " hours...");
            // Lookback days are subtracted while the value is still UTC, and only then converted
            // to the target zone. Example: from 2 days ago with 7 lookback days makes the query
            // window start 9 days back.
            var adjustedFromDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime.AddDays(-GetActivityLooBackDays()), timeZone);
            var adjustedToDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            //when a capture request is created on veeamfetch portal, we don't break it into chunks and instead fetch data in a single go
            if (_captureMode == Capture.Playback)
            {
                CollectRestorePoints(connection, dbType, adjustedFromDateTime, adjustedToDateTime, sqlCommandText, servername);
                return;
            }
 
            // A chunk size of zero or less falls back to 24 hours. Example: a 9-day window with
            // 24-hour chunks runs 9 queries, one per day.
            var chunkSize = TimeSpan.FromHours(_restorePointChunkSize <= 0 ? 24 : _restorePointChunkSize);
            // If the adjusted start is not before the adjusted end, no query runs and nothing is
            // added.
            for (var chunkStart = adjustedFromDateTime; chunkStart < adjustedToDateTime; chunkStart = chunkStart.Add(chunkSize))
            {
                var chunkEnd = chunkStart.Add(chunkSize);

                // The last chunk is clipped so it never reaches past the adjusted end time. Both
                // bounds are inclusive in the SQL, so a row stamped exactly on a chunk boundary
                // can be returned by two chunks.
                if (chunkEnd > adjustedToDateTime)
                {
                    chunkEnd = adjustedToDateTime;
                }


                CollectRestorePoints(connection, dbType, chunkStart, chunkEnd, sqlCommandText, servername);
            }

        }
        private void CollectRestorePoints(DbConnection connection, GalveDex.CollectionMethod dbType, DateTime fromDateTime,
            DateTime toDateTime, string sqlCommandText, string servername)
        {
            Logger.LogInfo("Collecting  restore points from " + fromDateTime + " to " + toDateTime + "...");
            Logger.LogInfo("DbType: " + dbType + "\n");

            DbCommand command = null;
            var taskCount = 0;
            Logger.LogInfo("veeam: Running SQL query...\n");
            //when a capture request is created on veeamfetch portal, XMLs setup for the request include a SQL query command in the "Collection File SQL" field and not a table name, so we skip SQL execution
            if (_captureMode != Capture.Playback)
            {

                command = connection.CreateCommand();
                // {0} and {1} are the chunk bounds and {2} is the no-lock hint for the database
                // type. The query text has to keep all three placeholders.
                command.CommandText = string.Format(sqlCommandText, DateTimeToSqlString(fromDateTime, dbType), DateTimeToSqlString(toDateTime, dbType), GetNoLockValueForBackupDataCollection(dbType));

                Logger.LogInfo("veeam: Fetching data...\n");

                Logger.LogInfo(command.CommandText);
            }
            // In request mode the command stays null, so the reader is obtained through the
            // restore point files table name instead.
            using (var reader = GetReader(command, RestorePointFilesTableName))
            {
                Logger.LogInfo("Reading files for restore points result set...");
                try
                {
                    ReadData(reader, ref taskCount, RestorePointFilesTableName, servername);
                    Logger.LogInfo("Finished reading files for restore points result set.");
                    Logger.LogInfo("veeam: Task count = {0}", taskCount);
                }
                catch (Exception e)
                {
                    Logger.LogDomError("Failed reading Restore Point files. " + e.ToString());
                }
            }
        }
        private void ReadData(DbDataReader reader, ref int taskCount, string tableName, string servername)
        {
            Logger.LogInfo("Reading result set...");

            if (reader != null)
            {
                while (reader.Read())
                {
                    // In Capture mode each raw row is saved before it is converted. A save
                    // failure is logged and does not stop the row from being processed.
                    if (_captureMode == Capture.Capture)
                    {
                        try
                        {
                            ImpersonationUtils.RunAsOriginalIdentity(() =>   // necessary in case the data collector run under SYSTEM user and to save capture request, we need to authenticate using the veeam fetch user
                            {
                                _dbCaptureUtil.SaveCaptureToDb(tableName, reader, false);
                            });
                        }
                        catch (Exception e)
                        {
                            VeeamCollectionUtility.LogCaptureError(e);
                        }
                    }
                    // Any exception from conversion escapes the loop. CollectRestorePoints catches
                    // it, so the remaining rows of that chunk are not read.
                    var pointData = GetRestorePointDataFromSQLReader(reader, servername);
                    
                    ProcessRestorePointData(ref pointData);
                    ++taskCount;
                }
                Logger.LogInfo("Finished reading files for restore points set.");
                
            }

        }
        


        private RestorePointData GetRestorePointDataFromSQLReader(DbDataReader reader, string servername)
        {



            var ID = reader[reader.GetOrdinal("id")].ToString();
            var clientName = reader[reader.GetOrdinal("client_name")].ToString();
            var repositoryname = reader[reader.GetOrdinal("repository_name")].ToString();

            // The group name is id_client_repository, capped at 500 characters. Example: id "7",
            // client "vm1" and repository "Repo" give "7_vm1_Repo".
            var tempGroupName = ID + "_" + clientName + "_" + repositoryname;
            if (tempGroupName.Length > 500)
                tempGroupName = tempGroupName.Substring(0, 500);
            var jobName = reader[reader.GetOrdinal("job_name")].ToString();

            var filePath = reader[reader.GetOrdinal("file_path")].ToString();
            var dataSize = reader[reader.GetOrdinal("data_size")].ToString();
            var backupSize = reader[reader.GetOrdinal("backup_size")].ToString();
            // The value goes through ToString and back through DateTime.Parse, so both steps use
            // the current culture's date format.
            var creationTime = DateTime.Parse(reader[reader.GetOrdinal("creation_time")].ToString());



            var gfsPeriod = reader[reader.GetOrdinal("gfs_period")].ToString();
            var jobType = DataReaderHelper.GetColumn(reader, "job_type");

            var mediaType = reader[reader.GetOrdinal("media_type")].ToString();
            var repositoryPath = GetValue(reader, "repository_path");


            //Proprietary custom client type may contain a new type that is not known yet, in this case we report it as unknown
            var proprietaryClientType = VeeamCanonicalInfo.GetProprietaryClientType(0);//default proprietary client type is 0 - Unknown
            var canonicalClientType = VeeamCanonicalInfo.GetCanonicalClientType(0);

            var vm_key = GetValue(reader, "vm_key");
      

         
            if (VeeamCollectionUtility.HasColumn(reader, "proprietary_client_type"))
            {
                var proprietaryClientTypeIndex = reader.GetOrdinal("proprietary_client_type");
                var proprietaryClientTypeStr = reader[proprietaryClientTypeIndex]?.ToString();

                if (!string.IsNullOrEmpty(proprietaryClientTypeStr) && int.TryParse(proprietaryClientTypeStr, out int proprietaryClientTypeCode))
                {
                    proprietaryClientType = VeeamCanonicalInfo.GetProprietaryClientType(proprietaryClientTypeCode);
                    canonicalClientType = VeeamCanonicalInfo.GetCanonicalClientType(proprietaryClientTypeCode);
                }
            }

            // An empty or non-numeric size throws here. A DB null becomes an empty string through
            // ToString.
            var ds = long.Parse(dataSize);
            var bs = long.Parse(backupSize);
            // gfs_period must be an integer string, or int.Parse throws.
            var retentionperiod = VeeamCanonicalInfo.GetGFS_PeriodDescription(int.Parse(gfsPeriod));
            // The client name is translated only after the group name is built, so the group name
            // keeps the raw "This server" text.
            clientName = GetClientName(clientName, jobType, servername);
            return new RestorePointData(clientName, jobName, repositoryname, filePath, ds, bs, creationTime, retentionperiod,
                        tempGroupName, mediaType, canonicalClientType, proprietaryClientType, vm_key, repositoryPath);           
        }
        private void ProcessRestorePointData(ref RestorePointData pointData)
        {
           
            var folder = "";
            var fileName = pointData.filePath;
            // A forward slash wins over a backslash when looking for the split. Example:
            // "C:\Backups\job\a.vbk" gives folder "C:\Backups\job" and file "a.vbk".
            var index = (pointData.filePath.LastIndexOf("/") != -1) ? pointData.filePath.LastIndexOf("/") : pointData.filePath.LastIndexOf("\\");
            if (index != -1)
            {
                folder = pointData.filePath.Substring(0, index);
                fileName = pointData.filePath.Substring(++index);
            }
            // A bare file name gets its folder from the repository path plus the group name. The
            // path's own separator is reused and is not doubled. Example: "/mnt/repo/" and group
            // "7_vm1_Repo" give "/mnt/repo/7_vm1_Repo".
            if(string.IsNullOrEmpty(folder) && !string.IsNullOrEmpty(pointData.repositoryPath))
            {
                var delimeter = pointData.repositoryPath.LastIndexOf("/") != -1 ? "/" : "\\";
                folder = pointData.repositoryPath + (pointData.repositoryPath.EndsWith(delimeter) ? string.Empty : delimeter) + pointData.groupName;
            }
            string mediaTypeDesc;
            // The SQL reports media type 15 when tape backup info exists for the backup. A
            // non-numeric value is reported as "Undefined".
            if (int.TryParse(pointData.mediaType, out int mediaType))
            {
                mediaTypeDesc = VeeamCanonicalInfo.GetRepositoryTypeDescription(mediaType);
            }
            else
            {
                mediaTypeDesc = "Undefined";
            }

            var fileRestorePoint = new RestorePoint
            {
                ClientName = pointData.clientName,
                GroupName = pointData.groupName,
                Repository = pointData.repository,
                Folder = folder,
                FileName = fileName,
                DataSize = pointData.dataSize,
                BackupSize = pointData.backupSize,
                CreationTime = pointData.creationTime.ToSelrifenDate(),
                RetentionPeriod = pointData.retentionPeriod,
                ID = pointData.ID,
                MediaType = mediaTypeDesc

            };
            Logger.LogInfo(
                "Added a file restore point: ClientName = {0}, GroupName = {1}, File = {2}, ID = {3}",
                fileRestorePoint.ClientName, fileRestorePoint.GroupName, fileRestorePoint.FileName, fileRestorePoint.ID);
            
                FileRestorePoints.Add(fileRestorePoint);
            
            //Client object needs to be created to collect the client type data
            AddClientInTempDic(ref restorePointClients, fileRestorePoint.ClientName.ToLower(),pointData.canonicalClientType, pointData.proprietaryClientType, pointData.vm_key);
        }
        #region Comon utility methods and properties
        private string GetClientName(string objectName, string jobType, string servername)
        {
            var clientName = objectName; 
            // Only the exact, case-sensitive text "This server" is translated, either to this
            // machine's name or to the passed server name.
            if (clientName == "This server")
            {
                if (_translateThisServerToDataCollectionAgentMachineName)
                {
                    clientName = System.Environment.MachineName;
                }
                else
                {
                    clientName = servername;
                }
            }
            return clientName;
        }
        private int GetActivityLooBackDays()
        {
            int backDays;
            try
            {
                backDays = (int)_retFileActivityLookBackDays;
                // A zero lookback setting means 7 days, and a negative one means no lookback. If
                // reading the setting throws, 7 is used.
                if (backDays == 0)
                {
                    backDays = 7;
                }
                else if (backDays < 0)
                {
                    backDays = 0; 
                }
            }
            catch (Exception e)
            {
                backDays = 7;
            }
            return backDays;
        }
        /// <summary>
        /// A missing column yields an empty string, not an exception.
        /// </summary>
        string GetValue(DbDataReader reader, string columName)
        {
            string restorePointPath = "";
            if (VeeamCollectionUtility.HasColumn(reader, columName))
            {
                restorePointPath = reader[reader.GetOrdinal(columName)].ToString();
            }

            return restorePointPath;
        }
        #endregion Comon utility methods and properties
        #endregion Public Methods

        #region Job Configuration Policy Methods
        /// <summary>
        /// Any id other than the enable and disable ids gives null.
        /// </summary>
        public static string GetOperationType(int operationTypeId)
        {
            if (operationTypeId == EnableOperationTypeId)
                return EnableOperationType;

            if (operationTypeId == DisableOperationTypeId)
                return DisableOperationType;

            return null;
        }
        #region private BackupJobs methods

        private void AddBackupJob(VeeamFetchJobConfigurationPolicy backupData)
        {
            // Ignored records are dropped before any job is built, so they never reach BackupJobs.
            if (backupData.ShouldBeIgnored(_collectingLocalhostJobs)) return;
           
            var job = new Selrifen.ManagedAPI.BackupJob
            {
                LevelCode = BackupLevelNameMap[backupData.Level].LevelCode,
                LevelName = backupData.Level,
                CanonicalLevel = backupData.BackupJobCanonicalName(_considerSyntheticFullBackupsAsIncremental),

                ClientName = backupData.Client,
                TargetName = backupData.Target,

                StartDate = backupData.StartDatetime.ToSelrifenDate(),

                JobDuration = backupData.JobDuration,

                Description = backupData.Description,
                GroupDate = backupData.GroupDatetime.ToSelrifenDate(),

                GroupDuration = backupData.GroupDuration,
                GroupName = backupData.GroupId,
                Key = backupData.ID.ToString(),

                GroupSession = backupData.UserName,

                PolicyName = backupData.JobName,
                ScheduleName = "n/a",

                ProprietaryType = backupData.ProprietaryType,
                CanonicalType = backupData.CanonicalType
            };
            if (backupData.ExpirationDate.HasValue)
            {
                job.ExpirationDate = backupData.ExpirationDate.ToSelrifenDate();
            }

            var currentBackupEvent = new Selrifen.ManagedAPI.BackupEvent
            {
                EventDate = job.StartDate + job.JobDuration,
                MessageText = backupData.Description,
                ErrorCount = 0
            };
            job.BackupEvent.Add(currentBackupEvent);

            // Any failure here, such as a duplicate key or a key that is not a Guid, is logged and
            // the job is skipped. The first job stored under a key is kept.
            try
            {
                BackupJobs.Add(new Guid(job.Key), job);
            }
            catch
            {
                Logger.LogWarn($"Job with ID: {job.Key} already exists, skipping");
            }
        }
       
        #endregion
        public Dictionary<Guid, BackupJob> CollectJobConfigurationPolicy(DbConnection connection, GalveDex.CollectionMethod dbType,
          DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone)
        {
            try
            {
                Logger.LogDomInfo("Collecting job configuration policy...");
                Logger.LogInfo("DbType: " + dbType + "\n");
                

                // Any database type other than SqlServer uses the PostgreSQL text.
                var sql = (int)dbType == (int)GalveDex.CollectionMethod.SQLServer ? JobConfigurationPolicySql_SqlServer : JobConfigurationPolicySql_PostgreServer;
                CollectPolicies(connection, dbType, fromDateTime, toDateTime, timeZone,  sql);
                return BackupJobs;

            }
            catch (Exception e)
            {
                Logger.LogError("Failed to PersistConfigurationPolicies. " + e.ToString(), e);
                return null;
            }
        }
        private List<VeeamFetchJobConfigurationPolicy> MergeJobs(List<VeeamFetchJobConfigurationPolicy> jobConfigurationPolicies)
        {
            var fulllist = new List<VeeamFetchJobConfigurationPolicy>();
            // Sorting by ID and then Type puts the parameter rows of one audit record next to each
            // other. Type 2 carries the job UID and type 3 the job name.
            jobConfigurationPolicies = jobConfigurationPolicies
  .OrderBy(x => x.ID)
  .ThenBy(x => x.Type)
  .ToList();
            for (int i = 0; i < jobConfigurationPolicies.Count - 1; i++)
            {
                var current = jobConfigurationPolicies.ElementAt(i); // Current item
                var next = jobConfigurationPolicies.ElementAtOrDefault(i + 1); // Next item
                if (next == null)
                {
                    break; // No more items to merge
                }
                // Check if the current item's ID matches the next item's ID
                if (current.ID == next.ID)
                {
                    var jobid = string.Empty;
                    var jobname = string.Empty;
                    //Based on type determine job UUID and name
                    if (current.Type == 2 && next.Type == 3)
                    {
                        jobid = current.JobValue; //jobUId
                        jobname = next.JobValue; //jobName

                    }
                    else if (current.Type == 3 && next.Type == 2)
                    {
                        jobname = current.JobValue;
                        jobid = next.JobValue;
                    }
                    // For any type pair other than 2/3, the id and name are left empty.
                    current.JobId = jobid;
                    current.JobName = jobname;
                    current.JobValue = jobname;
                    current.Description = "jobName=" + jobname + ";jobUid=" + jobid + ";sid=" + current.Sid;
                    // The description is capped at 64 characters. Example: a 70-character text
                    // keeps its first 64.
                    current.Description = current.Description.Length > 64 ? current.Description.Substring(0, 64) : current.Description;
                    fulllist.Add(current);  
                }
            }

            return fulllist;
        }
        #endregion Job Configuration Policy Methods
    }
}
#pragma warning restore CS0612
#pragma warning restore CS0219
#pragma warning restore CS0414
#pragma warning restore CS0169
