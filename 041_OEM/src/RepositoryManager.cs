/*
 * Reads backup records from an Oracle repository through Oracle.ManagedDataAccess, using one
 * connection string built at construction and a JobQueryType that fixes the time filter for the
 * whole instance. GetBackupJobData first runs the version query on its own connection. On a second
 * connection it then runs two queries, one for job-execution rows of type Backup and one for
 * database backup-history rows, and appends both result sets into one list. GetJobMessages returns
 * the output text of one job execution, and TestConnection succeeds when the version query runs.
 * Every call opens and disposes its own connection, and Version is filled as a side effect of the
 * version query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.ManagedDataAccess.Client;

namespace OEM
{
    public class RepositoryManager
    {
        /// <summary>
        /// Joins job, execution history and target tables for jobs of type Backup; the trailing
        /// space lets GetBackupJobData append its AND clauses directly.
        /// </summary>
        const string BackupJobsSql = @"SELECT e.JOB_NAME,j.JOB_DESCRIPTION,e.JOB_ID,e.EXECUTION_ID,e.STATUS,e.SCHEDULED_TIME,e.START_TIME,e.END_TIME,e.TARGET_NAME,e.TARGET_TYPE,e.TARGET_GUID,t.HOST_NAME,e.TIMEZONE_REGION,e.STATUS_INTERNAL,e.STATUS_CODE,e.STATE_CYCLE
            FROM MGMT_JOB j,
            MGMT$JOB_EXECUTION_HISTORY e,
            MGMT_TARGETS t
            WHERE j.JOB_ID = e.JOB_ID AND e.TARGET_GUID = t.TARGET_GUID
            AND e.JOB_TYPE = 'Backup' ";
        /// <summary>
        /// Distinct backup-history rows joined to their target; the trailing space likewise
        /// separates the appended filter.
        /// </summary>
        const string DbBackupJobsSql = @"SELECT DISTINCT t.TARGET_NAME,t.TARGET_TYPE,t.HOST_NAME,bh.TARGET_GUID,bh.COLLECTION_TIMESTAMP,bh.SESSION_KEY,bh.SESSION_RECID,bh.SESSION_STAMP,bh.NAME,bh.STATUS,bh.INPUT_TYPE,bh.OUTPUT_DEVICE_TYPE,bh.START_TIME,bh.END_TIME,bh.TIME_TAKEN_DISPLAY,bh.INPUT_BYTES,bh.OUTPUT_BYTES,bh.MEDIA,bh.KEEP_UNTIL,bh.KEEP,bh.KEEP_OPTIONS,bh.COMPRESSION_RATIO,bh.INCREMENTAL_LEVEL,bh.ELAPSED_SECONDS,bh.TAG,bh.CONTAINER,bh.COMPRESSED,bh.ENCRYPTED,bh.INPUT_BYTES_DISPLAY,bh.OUTPUT_BYTES_DISPLAY,bh.OUTPUT_BYTES_PER_SEC,bh.OUTPUT_BYTES_PER_SEC_DISPLAY,bh.CON_ID 
            FROM DB_BACKUP_HISTORY bh,
            MGMT_TARGETS t
            WHERE bh.TARGET_GUID = t.TARGET_GUID ";
        const string SessionMessagesSql = @"SELECT jo.OUTPUT
            FROM MGMT_JOB_HISTORY_E jh,
            MGMT_JOB_OUTPUT_E jo
            WHERE jh.OUTPUT_ID = jo.OUTPUT_ID
            AND jh.JOB_ID = :jobId
            AND jh.EXECUTION_ID = :executionId";
        const string VersionSql = "SELECT VERSION FROM MGMT_VERSIONS_E WHERE COMPONENT_NAME = 'EMREGISTRY'";

        /// <summary>
        /// Written into the connection string as Connection Timeout, which the Oracle provider
        /// reads in seconds.
        /// </summary>
        const int ConnectionTimeout = 120;

        private string _connString;
        private JobQueryType _jobQueryType;
        /// <summary>
        /// Null until a version query has run.
        /// </summary>
        public string Version { get; set; }

        public RepositoryManager(string server, string oracleListenerPort, string recoveryCatalog, string user, string password, JobQueryType jobQueryType)
        {
            _connString = GetConnectionString(server, oracleListenerPort, recoveryCatalog, user, password, ConnectionTimeout);
            _jobQueryType = jobQueryType;
        }

        public List<BackupJobData> GetBackupJobData(DateTime fromLocal, DateTime toLocal)
        {
            // The version query runs first on a separate connection, so an unreachable repository
            // or a failed login throws here before any job data is read.
            GetVersion();
            var backupJobData = new List<BackupJobData>();
            using (var connection = new OracleConnection(_connString))
            {
                connection.Open();
                var oracleParameterList = new List<OracleParameter>();
                string sqlCommand;
                if (_jobQueryType == JobQueryType.Completed)
                {
                    // A job counts when it ended inside [fromLocal, toLocal], or has no end and
                    // started inside that window, and its STATE_CYCLE is FINISHED; with a 01:00 to
                    // 05:00 window an end at 04:30 is kept and an end at 05:30 is dropped.
                    sqlCommand = BackupJobsSql + @" AND ((END_TIME >= :fromLocal AND END_TIME <= :toLocal) OR (END_TIME IS NULL AND START_TIME >= :fromLocal AND START_TIME <= :toLocal))" +
                                 @" AND STATE_CYCLE = 'FINISHED'";

                    oracleParameterList.Add(new OracleParameter("fromLocal", fromLocal));
                    oracleParameterList.Add(new OracleParameter("toLocal", toLocal));
                }
                else
                {
                    // The in-progress filter has no upper bound: it takes anything that ended at
                    // or after fromLocal plus every job not FINISHED, so toLocal is not used.
                    sqlCommand = BackupJobsSql + @" AND (END_TIME >= :fromLocal OR STATE_CYCLE NOT LIKE 'FINISHED')";
                    oracleParameterList.Add(new OracleParameter("fromLocal", fromLocal));
                }

                using (var command = new OracleCommand(sqlCommand, connection))
                {
                    // Name binding is needed because :fromLocal appears twice; with the provider's
                    // default positional binding the two parameters would not cover all four
                    // placeholders.
                    command.BindByName = true;
                    command.Parameters.AddRange(oracleParameterList.ToArray());
                    var reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        var backupJob = new BackupJobData();
                        // These direct casts throw on DBNull, so every column read here must be
                        // non-null except START_TIME and END_TIME, which have fallbacks below.
                        backupJob.JobName = (string)reader["JOB_NAME"];
                        backupJob.DbName = (string)reader["TARGET_NAME"];
                        backupJob.HostName = (string)reader["HOST_NAME"];
                        backupJob.JobDescription = (string)reader["JOB_DESCRIPTION"];
                        backupJob.JobId = (byte[])reader["JOB_ID"];
                        backupJob.ExecutionId = (byte[])reader["EXECUTION_ID"];
                        backupJob.TargetGuid = (byte[])reader["TARGET_GUID"];
                        backupJob.Status = (string)reader["STATUS"];
                        backupJob.JobType = "Backup";
                        // A job that never started takes SCHEDULED_TIME as its start, and a
                        // missing end takes the start, so a start of 02:00 with no end gives a
                        // zero-length 02:00 to 02:00 job.
                        backupJob.StartDateTimeLocal = (reader["START_TIME"] is System.DBNull) ? (DateTime)reader["SCHEDULED_TIME"] : (DateTime)reader["START_TIME"];
                        backupJob.EndDateTimeLocal = (reader["END_TIME"] is System.DBNull) ? backupJob.StartDateTimeLocal : (DateTime)reader["END_TIME"];
                        backupJob.GroupStartDateTimeLocal = backupJob.StartDateTimeLocal;
                        backupJob.GroupEndDateTimeLocal = backupJob.EndDateTimeLocal;

                        backupJobData.Add(backupJob);
                    }
                }

                // The list is cleared and refilled with new parameters so the second query binds
                // only its own values.
                oracleParameterList.Clear();
                if (_jobQueryType == JobQueryType.Completed)
                {
                    // Applies the same window as the job query to the backup-history columns and
                    // keeps only rows whose STATUS is COMPLETED.
                    sqlCommand = DbBackupJobsSql +@" AND ((bh.END_TIME >= :fromLocal AND bh.END_TIME <= :toLocal) OR (bh.END_TIME IS NULL AND START_TIME >= :fromLocal AND bh.START_TIME <= :toLocal))" +
                                 @" AND bh.STATUS = 'COMPLETED'";

                    oracleParameterList.Add(new OracleParameter("fromLocal", fromLocal));
                    oracleParameterList.Add(new OracleParameter("toLocal", toLocal));
                }
                else
                {
                    // Mirrors the in-progress job filter: rows that ended at or after fromLocal,
                    // or with any STATUS other than COMPLETED.
                    sqlCommand = DbBackupJobsSql + @" AND (bh.END_TIME >= :fromLocal OR bh.STATUS NOT LIKE 'COMPLETED')";
                    oracleParameterList.Add(new OracleParameter("fromLocal", fromLocal));
                }

                using (var command = new OracleCommand(sqlCommand, connection))
                {
                    command.BindByName = true;
                    command.Parameters.AddRange(oracleParameterList.ToArray());
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        var backupJob = new BackupJobData();
                        // These rows carry no JobName, JobId or ExecutionId, so Plugin never looks
                        // up messages for them; the session, size and retention fields are filled
                        // only here.
                        backupJob.DbName = (string)reader["TARGET_NAME"];
                        backupJob.HostName = (string)reader["HOST_NAME"];
                        backupJob.SessionKey = (decimal)reader["SESSION_KEY"];
                        backupJob.InputType = (reader["INPUT_TYPE"] is System.DBNull) ? string.Empty : (string)reader["INPUT_TYPE"];
                        backupJob.OutputDeviceType = (reader["OUTPUT_DEVICE_TYPE"] is System.DBNull) ? string.Empty : (string)reader["OUTPUT_DEVICE_TYPE"];
                        backupJob.ProtectionTime = (reader["KEEP_UNTIL"] is System.DBNull) ? (DateTime?)null : (DateTime)reader["KEEP_UNTIL"];
                        backupJob.IncrementalLevel = (reader["INCREMENTAL_LEVEL"] is System.DBNull) ? (decimal?)null : (decimal)reader["INCREMENTAL_LEVEL"];
                        // -1 marks a missing byte count, while a missing retention time or
                        // incremental level stays null.
                        backupJob.InputByteCount = (reader["INPUT_BYTES"] is System.DBNull) ? -1 : (decimal)reader["INPUT_BYTES"];
                        backupJob.OutputByteCount = (reader["OUTPUT_BYTES"] is System.DBNull) ? -1 : (decimal)reader["OUTPUT_BYTES"];
                        backupJob.TargetGuid = (byte[])reader["TARGET_GUID"];
                        // A COMPLETED history row is reported as succeeded; any other STATUS,
                        // such as rows picked up by the in-progress filter, is passed through.
                        var sessionStatus = reader["STATUS"] as string;
                        backupJob.Status = (sessionStatus == null || sessionStatus == "COMPLETED") ? "Succeeded" : sessionStatus;
                        backupJob.JobType = "Backup";
                        // Unlike the job query, START_TIME has no fallback here and must be
                        // present; a missing END_TIME falls back to it.
                        backupJob.StartDateTimeLocal = (DateTime)reader["START_TIME"];
                        backupJob.EndDateTimeLocal = (reader["END_TIME"] is System.DBNull) ? (DateTime)reader["START_TIME"] : (DateTime)reader["END_TIME"];
                        backupJob.GroupStartDateTimeLocal = backupJob.StartDateTimeLocal;
                        backupJob.GroupEndDateTimeLocal = backupJob.EndDateTimeLocal;

                        backupJobData.Add(backupJob);
                    }
                }
            }
            return backupJobData;
        }

        /// <summary>
        /// Returns the OUTPUT of every matching history row in reader order, or an empty list when
        /// none match; a null OUTPUT would make the cast throw.
        /// </summary>
        public List<string> GetJobMessages(byte[] jobId, byte[] executionId)
        {
            var messages = new List<string>();
            using (OracleConnection connection = new OracleConnection(_connString))
            {
                connection.Open();
                
                using (var command = new OracleCommand(SessionMessagesSql, connection))
                {
                    command.BindByName = true;
                    var oracleParameterList = new[]
                    {
                        new OracleParameter("jobId", jobId),
                        new OracleParameter("executionId", executionId)
                    };
                    command.Parameters.AddRange(oracleParameterList.ToArray());
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            messages.Add((string)reader["OUTPUT"]);
                        }
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// Success means the connection opened and the version query ran without an exception, and
        /// Version is set along the way.
        /// </summary>
        public void TestConnection()
        {
            GetVersion();
        }

        private string GetConnectionString(string server, string oracleListenerPort, string recoveryCatalog, string user, string password, int connectionTimeout)
        {
            // For example, user u, password p, server host1, port 1521, catalog REP and timeout
            // 120 give "User Id=u; Password=p; Data Source=host1:1521/REP;Connection
            // Timeout=120;".
            return string.Format("User Id={0}; Password={1}; Data Source={2}:{3}/{4};Connection Timeout={5};", user, password, server, oracleListenerPort, recoveryCatalog, connectionTimeout.ToString());
        }

        private void GetVersion()
        {
            using (OracleConnection connection = new OracleConnection(_connString))
            {
                connection.Open();
                using (var command = new OracleCommand(VersionSql, connection))
                {
                    command.BindByName = true;
                    using (var reader = command.ExecuteReader())
                    {
                        // Each row overwrites Version, so the last row wins; a query with no row
                        // leaves the previous value in place.
                        while (reader.Read())
                        {
                            Version = (string)reader["VERSION"];
                        }
                    }
                }
            }
        }
    }
}
