/*
 * Reads backup task sessions, SureBackup sessions and retry outcomes from the backup database for
 * a given end-time window. The first two methods build a SQL query with the window bounds
 * formatted by DateTimeToSqlString. They turn each row into a new VeeamBackupData, dump it and
 * pass it to AddBackupJob together with a client dictionary local to that call. That dictionary is
 * handed to AddClientsCollectedToClientList once the reader is closed. The retry method does not
 * create jobs; it fills the shared SuccessfulRetrySessionsAlgorithm map, and in Capture or
 * Playback mode it saves rows to, or reads rows from, a capture table.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Capture = Selrifen.Capture.Capture;
using GalveDex;
using System.Security.Principal;
using System.Security;
using System.Data.SqlTypes;
using System.IO;
using System.Threading.Tasks;
using System.Security.Cryptography;
using static System.FormattableString;
using System.Linq.Expressions;

namespace Veeam.VeeamFetch
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Collects regular task sessions for version 5.x: a row is kept when its end_time lies
        /// within the inclusive window and its job session progress equals 100. The log and
        /// process-details columns are always empty strings, and policy and schedule come back
        /// NULL.
        /// </summary>
        public void V5_CollectRegularBackupJobs(DbConnection connection, CollectionMethod dbType, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone)
        {
            Logger.LogInfo("Collecting regular backup jobs for version 5.x");
            var cmd = connection.CreateCommand();
            // The bounds are used exactly as passed; unlike CollectRetryJobs, no time zone
            // conversion is applied before they are formatted into the SQL.
            var from = fromDateTime;
            var to = toDateTime;
            // The bounds are spliced in by string.Format, so DateTimeToSqlString must return a
            // literal that the dbType engine accepts. Both comparisons are inclusive, so a session
            // ending exactly at toDateTime is collected.
            cmd.CommandText = string.Format(@"
                      SELECT bts.id
                            ,bts.session_id
                            ,bts.creation_time
                            ,bts.object_name
                            ,bts.status
                            ,CAST(bts.reason AS nvarchar(1500)) AS 'reason'
                            ,bts.object_id
                            ,bts.end_time
                            ,bts.operation
                            ,bts.total_objects
                            ,bts.processed_objects
                            ,bts.total_size
                            ,bts.processed_size
                            ,bts.mode
                            ,bts.usn
                            ,bts.avg_speed
                            ,bts.change_tracking
                            ,bts.db_instance_id
                            ,js.job_name
                            ,js.job_type
                            ,bs.display_name AS backup_server_name
                            ,'' AS [log_messages]
                            ,'' AS [processdetails_xml]

                            -- for un-spported version, set default value so backup policy will not be inserted
                            ,NULL AS policyName
                            ,NULL AS scheduleName
                            ,'Unknown' AS proprietaryType

                        FROM [Backup.Model.BackupTaskSessions] bts
                        JOIN [Backup.Model.JobSessions] js ON js.id= bts.session_id                  
                        JOIN [Repl.Topology.BackupServers] bs ON bs.current_db_id = bts.db_instance_id
                        WHERE bts.end_time >= {0} AND bts.end_time <= {1}
                        AND js.progress = 100
            ", DateTimeToSqlString(from, dbType), DateTimeToSqlString(to, dbType));

            Logger.LogInfo("veeam: Fetching job tasks...\n");
            Logger.LogInfo(cmd.CommandText);
            var taskCount = 0;
            // Clients found while reading are gathered here, keyed by string, and the same
            // dictionary is passed by ref to AddBackupJob for every row. The collected clients are
            // added to the client list only once, after all rows are read.
            var clientsCollectedDictionary = new Dictionary<string, Client>();
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                Logger.LogInfo("SQL execution was successful, reading result set...");
                while (reader.Read())
                {
                    // A new VeeamBackupData is built for each row and carries the collector's
                    // retention, checkpoint-removal, name-translation and localhost flags, so
                    // every row is interpreted with the same settings.
                    var jobData = new VeeamBackupData(
                                     _collectBackupRetentionJobs
                                    , _collectBackupCheckpointRemovalJobs
                                    , _translateThisServerToDataCollectionAgentMachineName
                                    , _collectingLocalhostJobs
                                    );
                    // Each call receives a new empty Guid list, so no list is shared between rows.
                    jobData.PopulateRegularBackupJob(
                                        reader
                                      , timeZone
                                      , productVersion
                                      , _serverName
                                      , new List<Guid>()
                                      , this._retainFullNasUNCPaths
                                      , this._warningMessagesHandling
                                      );
                    jobData.Dump();
                    AddBackupJob(jobData, false, ref clientsCollectedDictionary);
                    // Counts every row read, whatever AddBackupJob does with it, so the logged
                    // total is the number of rows the query returned.
                    taskCount++;
                }
                Logger.LogInfo("Finished reading result set.");
            }
            Logger.LogInfo("veeam: Task count = {0}", taskCount);
            AddClientsCollectedToClientList(clientsCollectedDictionary);
        }

        /// <summary>
        /// Collects SureBackup sessions by joining job sessions to SureBackup sessions on the same
        /// id. Only rows with result 1 or 2 and an end_time inside the inclusive window are kept,
        /// and the session log text comes from the database function applied to log_xml.
        /// </summary>
        public void CollectSureBackupSessionJobs(DbConnection connection
                                          , CollectionMethod dbType
                                          , DateTime fromDateTime
                                          , DateTime toDateTime
                                          , TimeZoneInfo timeZone)
        {
            Logger.LogDomInfo("Collecting SureBackup jobs...");
            var sqlCmd = connection.CreateCommand();
            sqlCmd.CommandText = string.Format(@"
                SELECT sbs.id, 
                       sbs.preferred_date, 
                       sbs.usn, 
                       sbs.db_instance_id, 
                       js.job_id, 
                       js.job_name, 
                       js.job_type, 
                       js.creation_time, 
                       js.end_time, 
                       js.state, 
                       js.result, 
                       js.control, 
                       js.description, 
                       dbo.[fn.Backup.GetSessionLog](js.log_xml) AS [log], 
                       js.operation, 
                       js.progress,

                       -- for un-spported version, set default value so backup policy will not be inserted
                       NULL AS policyName,
                       NULL AS scheduleName,
                       'Unknown' AS proprietaryType

                    FROM  dbo.[Backup.Model.JobSessions] AS js 
                        INNER JOIN dbo.[Backup.Model.SbSessions] AS sbs 
                           ON js.id = sbs.id                  
                    WHERE (js.result = 1 OR js.result = 2) AND js.end_time >= {0} AND js.end_time <= {1}
            ", DateTimeToSqlString(fromDateTime, dbType), DateTimeToSqlString(toDateTime, dbType));

            Logger.LogInfo("veeam: Fetching SureBackup session jobs ...\n");
            Logger.LogInfo(sqlCmd.CommandText);
            int taskCount = 0;
            var clientsCollectedDictionary = new Dictionary<string, Client>();
            using (DbDataReader reader = sqlCmd.ExecuteReader())
            {
                Logger.LogInfo("Reading SureBackup result set...");
                while (reader.Read())
                {
                    var SbData = new VeeamBackupData(
                                      this._collectBackupRetentionJobs
                                    , this._collectBackupCheckpointRemovalJobs
                                    , this._translateThisServerToDataCollectionAgentMachineName
                                    , this._collectingLocalhostJobs
                                    );
                    // Unlike the regular-job path, this population step uses only the reader and
                    // the time zone, with no product version, server name or warning settings.
                    SbData.PopulateSureBackupSessionJob(reader
                                                      , timeZone
                                                      );

                    SbData.Dump();
                    AddBackupJob(SbData, false, ref clientsCollectedDictionary);
                    taskCount++;
                }

                Logger.LogInfo("Finished reading SureBackup result set.");
            }
            Logger.LogInfo("veeam: SureBackup Task count = {0}"
                                            , taskCount);
            AddClientsCollectedToClientList(clientsCollectedDictionary);
        }

        public void CollectRetryJobs(DbConnection connection, CollectionMethod dbType, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone)
        {
            // For product versions that VersionShouldCollectRetryJobs rejects, nothing is queried
            // and SuccessfulRetrySessionsAlgorithm is left unchanged.
            if (!VeeamCollectionUtility.VersionShouldCollectRetryJobs(productVersion))
            {
                return;
            }

            //local variable for time zone
            var utcFromDate = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            // ConvertTimeFromUtc reads each bound as UTC and returns the matching time in
            // timeZone. Despite their names, both variables therefore hold zone-local times: with
            // a zone two hours ahead of UTC, 10:00 becomes 12:00 before it is formatted into the
            // query.
            var utcToDate = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            DbCommand sqlCmd = null;
            // In Playback mode no command is built, so sqlCmd stays null. GetReader is then expected
            // to read rows from the capture table named here instead of the live connection.
            if (_captureMode != Capture.Playback)
            {
                // v12(5473).sql change rj.echo_task on  Veeam.Backup.DBManager/Data/Backup/PostgreSql/Jobs/Data.sql file                        
                string retrySqlText = (dbType == GalveDex.CollectionMethod.SQLServer)
                    ? GalveDex.GalveDex.sqlV10RetryCommandFormat_SqlServer
                    : GalveDex.GalveDex.sqlV10RetryCommandFormat_PostgreSql;


                sqlCmd = connection.CreateCommand();
                sqlCmd.CommandText = string.Format(
                    retrySqlText,
                    DateTimeToSqlString(utcFromDate, dbType),
                    DateTimeToSqlString(utcToDate, dbType),
                    GetNoLockValueForBackupDataCollection(dbType)
                );
                Logger.LogInfo("veeam: Fetching retry jobs...\n");
                Logger.LogInfo(sqlCmd.CommandText);
            }

            // In Playback mode a capture that never saved retry rows has no table to read. Returning
            // early leaves SuccessfulRetrySessionsAlgorithm as it was.
            if (_captureMode == Capture.Playback && !_dbCaptureUtil.IsTableExists(RetryJobCaptureTableName))
            {
                return;
            }
            // GetReader receives the built command in live and Capture modes and null in Playback,
            // and the capture table name tells it where saved rows are kept.
            using (DbDataReader reader = GetReader(sqlCmd, RetryJobCaptureTableName))
            {
                // A null reader means there are no rows, and the method ends without touching the
                // map.
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        // In Capture mode each row is saved before it is processed, so a later
                        // replay sees the same rows in the same order.
                        if (_captureMode == Capture.Capture)
                        {
                            // A failure to save a row is logged and swallowed, so the row is still
                            // processed and collection goes on, but that row is missing from the
                            // capture.
                            try
                            {
                                //capture results before processing
                                ImpersonationUtils.RunAsOriginalIdentity(() => _dbCaptureUtil.SaveCaptureToDb(RetryJobCaptureTableName,
                                                                      reader,
                                                                      false));
                            }
                            catch (Exception ex)
                            {
                                VeeamCollectionUtility.LogCaptureError(ex);
                            }
                        }

                        // Columns are looked up by name, and their values are compared and stored
                        // as strings.
                        var session_id = reader[reader.GetOrdinal("orig_session_id")].ToString();
                        var session_algorithm = reader[reader.GetOrdinal("session_algorithm")].ToString();

                        // Only rows whose will_be_retried value prints as "0" are recorded. Rows
                        // that will be retried are skipped entirely.
                        if (reader[reader.GetOrdinal("will_be_retried")].ToString() == "0")
                        {
                            // Later rows with the same original session id overwrite earlier ones,
                            // so the last matching row wins. For rows (A, x, 0), (A, y, 0), (A, z,
                            // 1), the map ends with A mapped to y.
                            if (SuccessfulRetrySessionsAlgorithm.ContainsKey(session_id))
                            {
                                SuccessfulRetrySessionsAlgorithm[session_id] = session_algorithm;
                            }
                            else
                            {
                                SuccessfulRetrySessionsAlgorithm.Add(session_id, session_algorithm);
                            }
                        }
                    }
                }
            }
        }
    }
}
