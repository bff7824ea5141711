/*
 * Collects backup, restore and SQL transaction-log job sessions from a backup server's catalog
 * database over a time window, choosing the SQL text by the product version string it reads first.
 * The window start is pushed back by a look-back setting, and the version is fetched into the
 * productVersion member. A prefix chain then picks one branch: a dedicated routine for "5.", or
 * arrays of query specs handed to CollectRegularBackupJobs with the same connection, window and
 * time zone. Majors from 11 up also pick SQL Server or PostgreSQL text by dbType and run
 * configuration and restore-point collectors. Client collection runs after every branch, and the
 * BackupJobs member is returned.
 */
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using DbLinq.Schema.Dbml;
using DbLinq.Util;
using Npgsql;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using GalveDex;
using static GalveDex.GalveDex;

namespace Veeam.VeeamFetch
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Entry point for one collection pass. fromDateTime is widened backwards before any query
        /// runs, while toDateTime is used as given. timeZone is passed unchanged to every collector
        /// call, and this method does no time conversion itself. serverName is both stored in
        /// _serverName and given directly to the version lookup. The branches return nothing: each
        /// collector is called for its side effects, and the dictionary handed back, keyed by Guid,
        /// is the BackupJobs member as it stands after they finish.
        /// </summary>
        public Dictionary<Guid, BackupJob> CollectBackupJobs(DbConnection connection, CollectionMethod dbType, DateTime fromDateTime,
       DateTime toDateTime, TimeZoneInfo timeZone, string serverName)
        {
            // Stored on the instance because later code reads the field rather than the parameter,
            // for example the restore-point file collection near the end of the newest-version
            // branch. It is set before any logging or query, so every collector called from here
            // sees this pass's server name rather than one left by an earlier call on the same
            // object.
            _serverName = serverName;

            // Marks the start of a collection pass in the domain log; the version line written
            // below goes to the same log, so together they show which query branch a run took.
            Logger.LogDomInfo("Collecting backup jobs...");

            // Records which database dialect this pass will use. The same dbType later decides, in
            // the branch for majors 11 and up, whether the SQL Server or the PostgreSQL text is
            // sent, so this log line is the first place to look when a query fails on syntax.
            Logger.LogInfo(string.Format("DbType: {0}\n", dbType));

            // look back '_activityLookBackHours' for activity that began before the target from date.
            fromDateTime = fromDateTime.AddHours(-1 * (int)_activityLookBackHours);

            // Get product version
            productVersion = GetVeeamProductVersion(connection, dbType, serverName);
            // productVersion is a member, not a local, so the value read just above stays on the
            // instance after the method returns, and it is what every StartsWith test below
            // examines. The version lookup takes only the connection, dbType and server name, so
            // it does not depend on the window shifted earlier.
            Logger.LogDomInfo("Veeam: Server version is " + productVersion);


            // An unsupported version only produces a warning. The method carries on through the
            // prefix chain below, so an unknown release is still queried with whichever branch its
            // prefix matches. A release matching none of the explicit prefixes ends up in the
            // final else branch with the newest queries.
            if (!VeeamCollectionUtility.SupportedVersion(productVersion))
                Logger.LogDomWarn("Found un-supported version:" + productVersion);


            // Prefix order decides the branch and must be kept when versions are added. "9.0" is
            // tested together with "8." before the general "9." test, so "9.0.1" gets the
            // version-8 queries while "9.5" falls to the next branch. "7.0" is matched but no
            // other 7.x prefix is, so "7.1" reaches the final else branch under major "7", which
            // is not "11", and gets the three-spec query set. "10." is tested before the else
            // branch, so "11.0" and above land in the else.
            if (productVersion.StartsWith("5."))
            {
                // The 5.x path builds no query specs. It calls a dedicated regular-job routine and
                // then CollectSureBackupSessionJobs, both with the widened window and the same
                // time zone. None of the configuration-policy, restore-point or restore-spec steps
                // below runs for this version; only CollectClients after the chain does.
                V5_CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone);

                // SureBackup Session jobs
                CollectSureBackupSessionJobs(connection, dbType, fromDateTime, toDateTime, timeZone);
    
            }
            else if (productVersion.StartsWith("6.") || productVersion.StartsWith("7.0"))
            {
                // One spec carries a three-part UNION: backup task sessions, restore task sessions
                // and restore job sessions. Every part lists the same columns in the same order,
                // because UNION matches columns by position. Constants such as 0 for total_objects
                // or '' for processdetails_xml fill the places where a source table has no value.
                // UNION, unlike UNION ALL, also drops rows that are identical in every column. {0}
                // and {1} are the inclusive window bounds on end_time. {2} is a single slot
                // repeated after each table alias, so whatever fills it applies to every table.
                // The second argument names the capture table, and false is the spec's flag.
                var jobQueries = new BackupJobQuerySpec[]
                {
                    new BackupJobQuerySpec(@"
                -- backups
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,bts.status
                      ,CAST(bjs.is_startfull AS INT) AS is_startfull
                      ,0 AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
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
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      -- for un-supported version, set default value so backup policy will not be inserted
                      ,NULL AS policyName
                      ,NULL AS scheduleName
                      ,-1 AS MediaType
                      ,1 AS job_level_log_messages
                  FROM [Backup.Model.BackupTaskSessions] bts {2} 
                  JOIN [Backup.Model.JobSessions] js  {2} ON js.id= bts.session_id   
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id               
                  WHERE bts.end_time >= {0} AND bts.end_time <= {1}
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (7002,12005,15000,76) -- Excluding 'Credential Test', 'Rescan', 'Retention', 'HealthCheck' jobs
               UNION  
               -- restores               
              SELECT  rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,rts.status
                      ,0 AS [is_startfull]      -- not available for restores
                      ,0 AS [session_algorithm]
                      ,CAST(rts.reason AS nvarchar(MAX)) AS [reason]
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'mode'              -- not available for restores
                      ,rts.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,0 AS 'change_tracking'   -- not available for restores
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,CAST(rts.process AS NVARCHAR(MAX)) AS [processdetails_xml]

                      -- for un-spported version, set default value so backup policy will not be inserted
                      ,NULL AS policyName
                      ,NULL AS scheduleName
                      ,-1 AS MediaType
                      ,0 AS job_level_log_messages  
                  FROM [Backup.Model.RestoreTaskSessions] rts {2} 
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = rts.session_id       
               -- JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = rts.session_id
                  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rts.object_id = oibs.object_id
                  ) OIBs   
                  WHERE rts.end_time >= {0} AND rts.end_time <= {1} AND
                        ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,13,48)) -- job with these types never sets progress field
                UNION
                SELECT rjs.id
                    ,rjs.id
                    ,js.creation_time
                    ,js.job_name AS [object_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]

                    -- for un-spported version, set default value so backup policy will not be inserted
                    ,NULL AS policyName
                    ,NULL AS scheduleName
                    ,-1 AS MediaType
                    ,0 AS job_level_log_messages
                FROM [Backup.Model.RestoreJobSessions] rjs {2}
                JOIN [Backup.Model.JobSessions] js {2} ON js.id= rjs.id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type IN (25,29)
            ", RegularJobCaptureTableName, false)
                };

                // The specs are run with the widened window. Because the queries use >= and <=, a
                // session ending exactly at toDateTime is included, and so is one ending exactly
                // at the shifted start. A backup task row is kept when its job session reached
                // progress 100, or when progress is below 100 but the task status is 0, 2 or 3.
                // For example, progress 60 with status 1 is left out, while progress 60 with
                // status 2 is kept.
                CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);
            }
            else if (productVersion.StartsWith("8.") || productVersion.StartsWith("9.0"))
            {
                // Compared with the 6.x/7.0 text, the backup part reads is_full and the real
                // session_algorithm. Every part fills policyName from the job name, scheduleName
                // with the constant 'None', and MediaType from the repository type. The repository
                // is reached through Backups on job_id and then BackupRepositories, both as LEFT
                // JOINs. A session whose job has no Backups row therefore keeps its row, with
                // MediaType NULL, instead of being dropped.
                var jobQueries = new BackupJobQuerySpec[]
                {
                    new BackupJobQuerySpec(@"
                -- backups
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,bts.status
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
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
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,1 AS job_level_log_messages
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  WHERE bts.end_time >= {0} AND bts.end_time <= {1}
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (7002,12005,15000,76) -- Excluding 'Credential Test', 'Rescan', 'Retention' and 'HealthCheck' jobs  
               UNION  
               -- restores               
              SELECT  rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,rts.status
                      ,0 AS [is_startfull]      -- not available for restores
                      ,0 AS [session_algorithm]
                      ,CAST(rts.reason AS nvarchar(MAX)) AS [reason]
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'mode'              -- not available for restores
                      ,rts.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,0 AS 'change_tracking'   -- not available for restores
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,CAST(rts.process AS NVARCHAR(MAX)) AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,0 AS job_level_log_messages
                  FROM [Backup.Model.RestoreTaskSessions] rts {2} 
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = rts.session_id       
               -- JOIN [Backup.Model.RestoreJobSessions] rjs ON rjs.id = rts.session_id
                  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rts.object_id = oibs.object_id
                  ) OIBs 
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  WHERE rts.end_time >= {0} AND rts.end_time <= {1} AND
                        ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,13,48)) -- job with these types never sets progress field
                UNION
                SELECT rjs.id
                    ,rjs.id
                    ,js.creation_time
                    ,js.job_name AS [object_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,0 AS job_level_log_messages
                FROM [Backup.Model.RestoreJobSessions] rjs {2} 
                JOIN [Backup.Model.JobSessions] js {2} ON js.id = rjs.id 
                LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type IN (25,29)
            ", RegularJobCaptureTableName, false)
                };

                // In the spec handed over here, restore sizes come from a correlated subquery
                // taking MAX(approx_size) over the OIB rows of the same object. An aggregate
                // without GROUP BY always returns one row, so CROSS APPLY never drops a restore.
                // When the object has no OIB rows, MAX is NULL and ISNULL turns it into 0. For OIB
                // sizes 40 and 55, both total_size and processed_size become 55. The
                // restore-job-session part writes 0 for both, because it has no object to look up.
                CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);
            }
            else if (productVersion.StartsWith("9."))
            {
                // The general 9.x text adds host_name by following BObjects to Hosts, falling back
                // to the task's object name when either lookup misses. It also adds read, stored
                // and backup-total sizes, plus job options and schedule cast to NVARCHAR(MAX). The
                // repository now comes from BJobs.repository_id instead of the Backups table.
                // Restore task sessions of type 11 are accepted alongside 10, 13 and 48 without a
                // progress check. Restore parts put 0 in read_size, backup_total_size and
                // stored_size and '' in job_options, so the column list lines up with the backup
                // part.
                var jobQueries = new BackupJobQuerySpec[]
                {
                    new BackupJobQuerySpec(@"
              SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,bts.status
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,CAST(j.options AS NVARCHAR(MAX)) AS [job_options]  
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]                       
                      ,1 AS job_level_log_messages
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  WHERE bts.end_time >= {0} AND bts.end_time <= {1}
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (7002,12005,15000,76) -- removing 'Credential Test' and 'Rescan', 'Retention' and 'HealthCheck' jobs
               UNION
                  -- restores               
               SELECT rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,ISNULL(h.name, rts.object_name) AS [host_name]
                      ,rts.status
                      ,0 AS [is_startfull]      -- not available for restores
                      ,0 AS [session_algorithm]
                      ,CAST(rts.reason AS nvarchar(MAX)) AS [reason]
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,0 AS 'read_size'
                      ,0 AS 'backup_total_size'
                      ,0 AS 'stored_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'mode'              -- not available for restores
                      ,rts.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,0 AS 'change_tracking'   -- not available for restores
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,CAST(rts.process AS NVARCHAR(MAX)) AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,'' AS [job_options]  
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time] 
                      ,0 AS job_level_log_messages
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]  
                  FROM [Backup.Model.RestoreTaskSessions] rts {2} 
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = rts.session_id       
                  LEFT JOIN BObjects bo {2} on bo.id = rts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rts.object_id = oibs.object_id
                  ) OIBs 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                  WHERE rts.end_time >= {0} AND rts.end_time <= {1} AND
                        ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,48)) -- job with these types never sets progress field
                UNION
                SELECT rjs.id
                    ,rjs.id
                    ,js.creation_time
                    ,js.job_name AS [object_name]
                    ,h.name AS [host_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'read_size'
                    ,0 AS 'backup_total_size'
                    ,0 AS 'stored_size'
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,'' AS [job_options]  
                    ,js.progress AS [session_progress]
                    ,js.creation_time AS [session_creation_time] 
                    ,0 AS job_level_log_messages    
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                FROM [Backup.Model.RestoreJobSessions] rjs {2} 
                JOIN [Backup.Model.JobSessions] js {2} ON js.id = rjs.id 
                JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
                JOIN BObjects bo {2} on bo.id = rts.object_id
                JOIN Hosts h {2} ON bo.host_id = h.id
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type IN (25,29)", RegularJobCaptureTableName, false)
                };

                // In the third UNION part, RestoreTaskSessions, BObjects and Hosts are plain
                // JOINs. A restore job session therefore appears only when it has a task session
                // whose object resolves to a host. A job session with two such task sessions
                // yields two rows sharing rjs.id as both id and session_id, unless they match in
                // every column and UNION folds them. The first part, driven by task sessions, LEFT
                // JOINs the same tables, so its rows survive a missing host and take the object
                // name as host_name.
                CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);

            }
            else if (productVersion.StartsWith("10."))
            {
                // The 10.x backup text joins the original session through orig_session_id with a
                // plain JOIN, so a task row whose job session has no matching original session is
                // not returned. It adds retry flags, the parent backup session's policy name, and
                // tape media-pool options through LEFT JOINs on the tape job. The first part also
                // excludes types 51, 52 and 22000. Type 52 rows come back instead from the second
                // part, one per SqlBackupIntervalSess record under the interval's own id. There,
                // start, end, status, read and stored sizes and usn come from the interval, and
                // the window is tested on the interval's end_time.
                var commonRegularJobQuery = @"
                -- Collectning backup jobs
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,bts.status
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,'' AS [sql_transaction_logs_databases_xml]
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
					  ,js.orig_session_id AS [orig_session_id]
                      ,js.result AS [session_result]
                      ,ojs.creation_time AS [orig_session_creation_time]                    
                      ,1 AS [job_level_log_messages]
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key] 
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id                    
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id  
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  WHERE bts.end_time >= {0} AND bts.end_time <= {1}
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (51,52,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'SQL Transaction Log', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
        		UNION
			      -- Collecting SQL Transaction Log Backup interval jobs separately
				  SELECT sbis.id
                      ,bts.session_id
                      ,sbis.start_time AS [creation_time]
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,sbis.result AS [status]
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,sbis.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,sbis.read_size
                      ,0 AS [backup_total_size]  --not avaiable for SQL Transaction Log
                      ,sbis.stored_size
                      ,bts.read_size AS [total_size] --same as read_size                      
                      ,bts.processed_size
                      ,bts.mode
                      ,sbis.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
					  ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
					  ,j.creation_date_utc AS creationDate
                      ,CAST(sbis.databases AS NVARCHAR(MAX)) AS [sql_transaction_logs_databases_xml]                      
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
                      ,js.orig_session_id AS [orig_session_id]                       
                      ,js.result AS [session_result]					   
                      ,ojs.creation_time AS [orig_session_creation_time]
                      ,1 AS [job_level_log_messages] 
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id                    
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id  
				  JOIN [Backup.Model.SqlBackupIntervalSess] AS sbis ON sbis.task_sess_id = bts.id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
				  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  WHERE sbis.end_time >= {0} AND sbis.end_time <= {1}
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
				  AND js.job_type IN (52)	
        ";

                // NOTE: CreationDate field has been renamed to creation_date in Veeam v12.2.5 so, 
                // DbLinq collection methods to Veeam v12.2.5 depends on creation_date_utc field only.
                // This code will modify the veeam query underlying field name based on Veeam version.
                commonRegularJobQuery = commonRegularJobQuery.Replace(",j.creation_date_utc AS creationDate",",j.creation_date AS creationDate");

                // The 10.x restore text has three UNION parts. The first starts from
                // RestoreTaskSessions and LEFT JOINs RestoreJobSessions for restore_reason and
                // restore_oib_creation; initiated_by comes from the job session. The second starts
                // from RestoreJobSessions of types 25 and 29, takes object_name from
                // oib_display_name, and needs a task session with an object and host. The third
                // covers types 24001 and 24002, plus types 10, 11, 13 and 48 only when no task
                // session exists (rts.id IS NULL). Those sessions cannot come from the task-driven
                // first part, so the two parts never return the same session. In the third part
                // host_name is NULL and proprietary_client_type is 0.
                var commonRestoreJobQuery = @"
                 -- Collecting restore jobs
                 SELECT rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,ISNULL(h.name, rts.object_name) AS [host_name]
                      ,rts.status
                      ,0 AS [is_startfull]      -- not available for restores
                      ,0 AS [session_algorithm]
                      ,CAST(rts.reason AS nvarchar(max)) AS [reason]
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,0 AS 'read_size'
                      ,0 AS 'backup_total_size'
                      ,0 AS 'stored_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'mode'              -- not available for restores
                      ,rts.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,0 AS 'change_tracking'   -- not available for restores
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,CAST(rts.process AS NVARCHAR(MAX)) AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,'' AS [sql_transaction_logs_databases_xml]
                      ,0 AS job_level_log_messages
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') as [vm_key]
                      ,rjs.reason AS [restore_reason]
                      ,rjs.oib_creation_time AS [restore_oib_creation]
                      ,js.initiator_name AS [initiated_by]
                  FROM [Backup.Model.RestoreTaskSessions] rts {2} 
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = rts.session_id       
                  LEFT JOIN BObjects bo {2} ON bo.id = rts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rts.object_id = oibs.object_id
                  ) OIBs 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  LEFT JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = rts.session_id
                  WHERE rts.end_time >= {0} AND rts.end_time <= {1} AND
                        ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,48)) -- job with these types never sets progress field
                UNION
                SELECT rjs.id
                    ,rjs.id AS session_id
                    ,js.creation_time
                    ,rjs.oib_display_name AS [object_name]
                    ,h.name AS [host_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'read_size'
                    ,0 AS 'backup_total_size'
                    ,0 AS 'stored_size'
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                    ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date_utc AS creationDate
                    ,'' AS [sql_transaction_logs_databases_xml] 
                    ,0 AS job_level_log_messages
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                    ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                    ,ISNULL(bo.object_id,'') as [vm_key]
                    ,ISNULL(rjs.reason,'') AS [restore_reason]
                    ,rjs.oib_creation_time AS [restore_oib_creation]
                    ,js.initiator_name AS [initiated_by]
                FROM [Backup.Model.RestoreJobSessions] rjs {2} 
                JOIN [Backup.Model.JobSessions] js {2} ON js.id= rjs.id 
                JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
                JOIN BObjects bo {2} ON bo.id = rts.object_id
                JOIN Hosts h {2} ON bo.host_id = h.id
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                LEFT JOIN [Tape.jobs] tpj ON tpj.id = js.job_id
                LEFT JOIN [Tape.media_pools] mdpf ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi ON mdpi.id = tpj.incremental_mediapool_id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type IN (25,29)
                -- Veeam for AWS restore jobs                
                UNION
                SELECT rjs.id
                    ,rjs.id AS session_id
                    ,js.creation_time
                    ,rjs.oib_display_name AS [object_name]
                    ,NULL AS [host_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'read_size'
                    ,0 AS 'backup_total_size'
                    ,0 AS 'stored_size'
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                    ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date_utc AS creationDate
                    ,'' AS [sql_transaction_logs_databases_xml] 
                    ,0 AS job_level_log_messages
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                    ,0 as [proprietary_client_type]
                    ,'' as [vm_key]
                    ,ISNULL(rjs.reason,'') AS [restore_reason]
                    ,rjs.oib_creation_time AS [restore_oib_creation]
                    ,js.initiator_name AS [initiated_by]
                FROM [Backup.Model.RestoreJobSessions] rjs {2}
                JOIN [Backup.Model.JobSessions] js {2} ON js.id= rjs.id                 
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND (js.job_type IN (24001,24002) OR (js.job_type IN (10,11,13,48) AND (rts.id IS NULL)));";

                // NOTE: CreationDate field has been renamed to creation_date in Veeam v12.2.5 so, 
                // DbLinq collection methods to Veeam v12.2.5 depends on creation_date_utc field only.
                // This code will modify the veeam query underlying field name based on Veeam version.
                commonRestoreJobQuery = commonRestoreJobQuery.Replace(",j.creation_date_utc AS creationDate", ",j.creation_date AS creationDate");
                // Two specs are built from the texts above after their creationDate rewrite. The
                // regular backup query goes with RegularJobCaptureTableName and false, and the
                // restore query with RestoreJobCaptureTableName and true. From this version on,
                // restores travel in a spec of their own, whereas the earlier branches put restore
                // rows into the single regular spec. The array is handed over as built, regular
                // spec first.
                var jobQueries = new BackupJobQuerySpec[]
                {
                    new BackupJobQuerySpec(commonRegularJobQuery,
                    RegularJobCaptureTableName, false),
                    new BackupJobQuerySpec(commonRestoreJobQuery,
                    RestoreJobCaptureTableName, true)
                };
                // Same call as in the older branches; only the spec array differs. Connection,
                // dialect, widened window and time zone are passed the same way from 6.x through
                // 10.x, so a change to that call shape has to be made in every branch.
                CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);

            }
            else
            {
                // The major number is the text before the first dot: "11.0.1" gives "11", "12.3"
                // gives "12", and a string without a dot is returned whole. Only "11" is
                // special-cased below. Every other value, including majors above 11 and any lower
                // major that missed the earlier prefixes, gets the three-spec query set.
                var version = productVersion.Split(new char[] { '.' })[0];

                // The restore text is chosen once and shared by both sub-branches below. The SQL
                // Server text matches the 10.x restore query but is not rewritten, so it still
                // reads j.creation_date_utc. The other text is the same query in PostgreSQL
                // syntax: quoted lowercase table names, coalesce for ISNULL, varchar casts for
                // NVARCHAR(MAX), and inner join lateral ... on true in place of CROSS APPLY. That
                // swap behaves the same here, because the aggregate subquery always yields one
                // row. PostgreSQL folds unquoted aliases to lower case, so MediaType and
                // policyName come back as mediatype and policyname.
                var commonRestoreJobQuery = ((CollectionMethod)dbType == CollectionMethod.SQLServer) ?
                    @"
                 -- Collecting restore jobs
                 SELECT rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,ISNULL(h.name, rts.object_name) AS [host_name]
                      ,rts.status
                      ,0 AS [is_startfull]      -- not available for restores
                      ,0 AS [session_algorithm]
                      ,CAST(rts.reason AS nvarchar(max)) AS [reason]
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,0 AS 'read_size'
                      ,0 AS 'backup_total_size'
                      ,0 AS 'stored_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'
                      ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'mode'              -- not available for restores
                      ,rts.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,0 AS 'change_tracking'   -- not available for restores
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,CAST(rts.process AS NVARCHAR(MAX)) AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,'' AS [sql_transaction_logs_databases_xml]
                      ,0 AS job_level_log_messages
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') as [vm_key]
                      ,rjs.reason AS [restore_reason]
                      ,rjs.oib_creation_time AS [restore_oib_creation]
                      ,js.initiator_name AS [initiated_by]
                  FROM [Backup.Model.RestoreTaskSessions] rts {2} 
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = rts.session_id       
                  LEFT JOIN BObjects bo {2} ON bo.id = rts.object_id
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rts.object_id = oibs.object_id
                  ) OIBs 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  LEFT JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = rts.session_id
                  WHERE rts.end_time >= {0} AND rts.end_time <= {1} AND
                        ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,48)) -- job with these types never sets progress field
                UNION
                SELECT rjs.id
                    ,rjs.id AS session_id
                    ,js.creation_time
                    ,rjs.oib_display_name AS [object_name]
                    ,h.name AS [host_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'read_size'
                    ,0 AS 'backup_total_size'
                    ,0 AS 'stored_size'
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                    ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date_utc AS creationDate
                    ,'' AS [sql_transaction_logs_databases_xml] 
                    ,0 AS job_level_log_messages
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                    ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                    ,ISNULL(bo.object_id,'') as [vm_key]
                    ,ISNULL(rjs.reason,'') AS [restore_reason]
                    ,rjs.oib_creation_time AS [restore_oib_creation]
                    ,js.initiator_name AS [initiated_by]
                FROM [Backup.Model.RestoreJobSessions] rjs {2} 
                JOIN [Backup.Model.JobSessions] js {2} ON js.id= rjs.id 
                JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
                JOIN BObjects bo {2} ON bo.id = rts.object_id
                JOIN Hosts h {2} ON bo.host_id = h.id
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                LEFT JOIN [Tape.jobs] tpj ON tpj.id = js.job_id
                LEFT JOIN [Tape.media_pools] mdpf ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi ON mdpi.id = tpj.incremental_mediapool_id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type IN (25,29)
                -- Veeam for AWS restore jobs                
                UNION
                SELECT rjs.id
                    ,rjs.id AS session_id
                    ,js.creation_time
                    ,rjs.oib_display_name AS [object_name]
                    ,NULL AS [host_name]
                    ,js.result AS 'status'
                    ,0 AS [is_startfull]      -- not available for restores
                    ,0 AS [session_algorithm]
                    ,'' AS [reason]           -- not consistently available for restores, and not used for restores
                    ,NULL AS 'object_id'
                    ,js.end_time
                    ,NULL AS 'operation'
                    ,0 AS 'total_objects'     -- not available for restores
                    ,0 AS 'processed_objects' -- not available for restores
                    ,0 AS 'read_size'
                    ,0 AS 'backup_total_size'
                    ,0 AS 'stored_size'
                    ,0 AS 'total_size'        -- not available for restores
                    ,0 AS 'processed_size'    -- not available for restores
                    ,0 AS 'mode'              -- not available for restores
                    ,js.usn
                    ,0 AS 'avg_speed'         -- not available for restores
                    ,0 AS 'change_tracking'   -- not available for restores
                    ,-1 AS db_instance_id
                    ,js.job_name
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                    ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date_utc AS creationDate
                    ,'' AS [sql_transaction_logs_databases_xml] 
                    ,0 AS job_level_log_messages
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                    ,0 as [proprietary_client_type]
                    ,'' as [vm_key]
                    ,ISNULL(rjs.reason,'') AS [restore_reason]
                    ,rjs.oib_creation_time AS [restore_oib_creation]
                    ,js.initiator_name AS [initiated_by]
                FROM [Backup.Model.RestoreJobSessions] rjs {2}
                JOIN [Backup.Model.JobSessions] js {2} ON js.id= rjs.id                 
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN BackupRepositories br {2}
                    ON j.repository_id = br.id
                LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
                WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND (js.job_type IN (24001,24002) OR (js.job_type IN (10,11,13,48) AND (rts.id IS NULL)));" :
                    @"
                 -- Collecting restore jobs
                 select rts.id
                      ,rts.session_id
                      ,rts.creation_time
                      ,rts.object_name
                      ,coalesce(h.name, rts.object_name) as host_name
                      ,rts.status
                      ,0 as is_startfull      -- not available for restores
                      ,0 as session_algorithm
                      ,cast(rts.reason as varchar) as reason
                      ,rts.object_id
                      ,rts.end_time
                      ,rts.operation
                      ,0 as total_objects     -- not available for restores
                      ,0 as processed_objects -- not available for restores
                      ,0 as read_size
                      ,0 as backup_total_size
                      ,0 as stored_size
                      ,coalesce(oibs.""bytecount"",0) as total_size
                      ,coalesce(oibs.""bytecount"",0) as processed_size  
                      ,0 as mode              -- not available for restores
                      ,rts.usn
                      ,0 as avg_speed         -- not available for restores
                      ,0 as change_tracking   -- not available for restores
                      ,-1 as db_instance_id
                      ,js.job_name
                      ,cast(j.options as varchar) as options
                      ,cast(j.schedule as varchar) as schedule
                      ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(js.log_xml as varchar) as log_messages
                      ,cast(rts.process as varchar) as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,br.type as mediatype
                      ,j.creation_date_utc as creationdate
                      ,'' as sql_transaction_logs_databases_xml
                      ,0 as job_level_log_messages
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,COALESCE(bo.type,0)     AS proprietary_client_type
                      ,coalesce(bo.object_id,'') as vm_key
                      ,coalesce(rjs.reason,'') as restore_reason
                      ,rjs.oib_creation_time as restore_oib_creation
                      ,js.initiator_name as initiated_by
                  from ""backup.model.restoretasksessions"" rts {2} 
                  join ""backup.model.jobsessions"" js {2} on js.id = rts.session_id       
                  left join bobjects bo {2} on bo.id = rts.object_id
                  left join hosts h {2} on bo.host_id = h.id
                  inner join lateral
                  (
                     select max(oibs.approx_size) as bytecount
                     from ""backup.model.oibs"" oibs {2} 
                     where rts.object_id = oibs.object_id
                  ) oibs on true
                  left join bjobs j {2} on j.id = js.job_id
                  left join backuprepositories br {2}
                    on j.repository_id = br.id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                  left join ""backup.model.restorejobsessions"" rjs {2} ON rjs.id = rts.session_id
                  where rts.end_time >= {0} and rts.end_time <= {1} and
                        ((js.job_type in (4,5) and js.progress = 100) or js.job_type in (10,11,13,48)) -- job with these types never sets progress field
                union
                select rjs.id
                    ,rjs.id as session_id
                    ,js.creation_time
                    ,rjs.oib_display_name as object_name
                    ,h.name as host_name
                    ,js.result as status
                    ,0 as is_startfull      -- not available for restores
                    ,0 as session_algorithm
                    ,'' as reason           -- not consistently available for restores, and not used for restores
                    ,null as object_id
                    ,js.end_time
                    ,null as operation
                    ,0 as total_objects     -- not available for restores
                    ,0 as processed_objects -- not available for restores
                    ,0 as read_size
                    ,0 as backup_total_size
                    ,0 as stored_size
                    ,0 as total_size        -- not available for restores
                    ,0 as processed_size    -- not available for restores
                    ,0 as mode              -- not available for restores
                    ,js.usn
                    ,0 as avg_speed         -- not available for restores
                    ,0 as change_tracking   -- not available for restores
                    ,-1 as db_instance_id
                    ,js.job_name
                    ,cast(j.options as varchar) as options
                    ,cast(j.schedule as varchar) as schedule
                    ,cast(mdpf.options as varchar) as full_backup_tape_options
                    ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                    ,js.job_name as group_name
                    ,js.job_type
                    ,'' as backup_server_name
                    ,cast(js.log_xml as varchar) as log_messages
                    ,'' as processdetails_xml
                    ,js.job_name as policyname
                    ,'none' as schedulename
                    ,br.type as mediatype
                    ,j.creation_date_utc as creationdate
                    ,'' as sql_transaction_logs_databases_xml 
                    ,0 as job_level_log_messages
                    ,j.name as root_job_name
                    ,j.id as root_job_id
                    ,COALESCE(bo.type,0)     AS proprietary_client_type
                    ,coalesce(bo.object_id,'') as vm_key
                    ,coalesce(rjs.reason,'') as restore_reason
                    ,rjs.oib_creation_time as restore_oib_creation
                    ,js.initiator_name as initiated_by
                from ""backup.model.restorejobsessions"" rjs {2} 
                join ""backup.model.jobsessions"" js {2} on js.id= rjs.id 
                join ""backup.model.restoretasksessions"" rts {2} on rts.session_id = rjs.id
                join bobjects bo {2} on bo.id = rts.object_id
                join hosts h {2} on bo.host_id = h.id
                left join bjobs j {2} on j.id = js.job_id
                left join backuprepositories br {2}
                    on j.repository_id = br.id
                left join ""tape.jobs"" tpj on tpj.id = js.job_id
                left join ""tape.media_pools"" mdpf on mdpf.id = tpj.full_mediapool_id
                left join ""tape.media_pools"" mdpi on mdpi.id = tpj.incremental_mediapool_id
                where js.end_time >= {0} and js.end_time <= {1}
                and js.job_type in (25,29)
                -- veeam for aws restore jobs                
                union
                select rjs.id
                    ,rjs.id as session_id
                    ,js.creation_time
                    ,rjs.oib_display_name as object_name
                    ,null as host_name
                    ,js.result as status
                    ,0 as is_startfull      -- not available for restores
                    ,0 as session_algorithm
                    ,'' as reason           -- not consistently available for restores, and not used for restores
                    ,null as object_id
                    ,js.end_time
                    ,null as operation
                    ,0 as total_objects     -- not available for restores
                    ,0 as processed_objects -- not available for restores
                    ,0 as read_size
                    ,0 as backup_total_size
                    ,0 as stored_size
                    ,0 as total_size        -- not available for restores
                    ,0 as processed_size    -- not available for restores
                    ,0 as mode              -- not available for restores
                    ,js.usn
                    ,0 as avg_speed         -- not available for restores
                    ,0 as change_tracking   -- not available for restores
                    ,-1 as db_instance_id
                    ,js.job_name
                    ,cast(j.options as varchar) as options
                    ,cast(j.schedule as varchar) as schedule
                    ,cast(mdpf.options as varchar) as full_backup_tape_options
                    ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                    ,js.job_name as group_name
                    ,js.job_type
                    ,'' as backup_server_name
                    ,cast(js.log_xml as varchar) as log_messages
                    ,'' as processdetails_xml
                    ,js.job_name as policyname
                    ,'none' as schedulename
                    ,br.type as mediatype
                    ,j.creation_date_utc as creationdate
                    ,'' as sql_transaction_logs_databases_xml 
                    ,0 as job_level_log_messages
                    ,j.name as root_job_name
                    ,j.id as root_job_id
                    ,0 as proprietary_client_type
                    ,'' as vm_key
                    ,coalesce(rjs.reason,'') as restore_reason
                    ,rjs.oib_creation_time as restore_oib_creation
                    ,js.initiator_name as initiated_by
                from ""backup.model.restorejobsessions"" rjs {2}
                join ""backup.model.jobsessions"" js {2} on js.id= rjs.id                 
                left join bjobs j {2} on j.id = js.job_id
                left join backuprepositories br {2}
                    on j.repository_id = br.id
                left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                left join ""backup.model.restoretasksessions"" rts {2} ON rts.session_id = rjs.id
                where js.end_time >= {0} and js.end_time <= {1}
                and (js.job_type in (24001,24002) or (js.job_type in (10,11,13,48) and (rts.id is null)));";

                // Version 11 keeps backups and SQL transaction-log intervals in one regular query
                // joined by UNION, so it builds two specs; the later majors split the log part
                // into a spec of its own. Here schedule and schedule_enabled prefer the parent
                // job's values through COALESCE. MediaType is the constant 15 whenever the
                // session's job is a tape job, and the repository type otherwise. When the job's
                // platform is 11, nas_obj_location comes from ObjectsInJobs: if the task's object
                // is listed for the job, only that row joins; otherwise every row of the job
                // joins. For a job listing X and Y, a task on X gives one row and a task on Z
                // gives two.
                if (version == "11")
                {
                    // Sql_transaction parent type jobs are included in where clause due to OIB sizes needed from parent for child sp_session
                    var commonRegularJobQuery = ((CollectionMethod)dbType == CollectionMethod.SQLServer) ?
                        @"
                -- Collecting backup jobs
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,bts.status
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                      ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,CASE 
						  WHEN tpj.id IS NOT NULL THEN 15
						  ELSE br.type 
					  END AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,'' AS [sql_transaction_logs_databases_xml]
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
					  ,js.orig_session_id AS [orig_session_id]
                      ,js.result AS [session_result]
                      ,ojs.creation_time AS [orig_session_creation_time]                    
                      ,1 AS [job_level_log_messages]
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,oib.approx_size AS [approx_byte_count]
                      ,sl.sessionId AS [is_forced_full]
                      ,pjs.job_type AS [job_target_type]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key]
                      ,ISNULL(objobs.location,'') AS [nas_obj_location]
                      ,CONVERT(NVARCHAR(MAX), slogs.SessionLogs) AS [SessionLogs]
                      ,CONVERT(NVARCHAR(MAX),
                          (SELECT TOP 1 vss_options
                          FROM [ObjectsInJobs] oj
                          WHERE oj.job_id =j.id AND oj.type IN (0,2,5,6) AND EXISTS(SELECT TOP 1 1 FROM BJobs WHERE parent_job_id = j.id AND type IN (52, 4020))
                          ORDER BY vss_options.value('(/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1]', 'INT') DESC
                          )) AS [transaclog_options]
                      ,ISNULL(bosi.object_name, CAST(bop.value AS nvarchar(MAX))) AS [objinfo_object_name]
                      ,COALESCE(vc.vendor_client, htape.name) AS [vendor_client]
                      ,COALESCE(br.name, mdpf.name, rbo.name) AS [vendor_target]
                      ,pp.object_name AS [parent_object_name]
                      ,h.dns_name AS [host_dns_name]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi {2} on bo.id = bosi.bObject_id
                  LEFT JOIN [Backup.Options] bop {2} ON bts.object_id = bop.BackupId AND bop.""key"" = 'SourceObjectName'
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  CROSS APPLY
                  ( SELECT MAX(oibs.approx_size) AS [approx_size]
                     FROM [Backup.Model.OIBs] oibs 
                     WHERE bts.object_id = oibs.object_id
                  ) oib
                  LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                  LEFT JOIN [Backup.Model.JobSessions] pjs  {2} ON pjs.id = pbjs.id
                  LEFT JOIN [ObjectsInJobs] objobs {2} ON  j.platform = 11 and j.id = objobs.job_id 
                                and ( (bts.object_id = objobs.object_id and exists(Select 1 from [ObjectsInJobs] objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))
                                      or (not exists(Select 1 from [ObjectsInJobs] objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))) 
                  LEFT JOIN 
                    (SELECT sessionId, 
                            STUFF((
                                SELECT TOP 1000 '|||' + LEFT(LTRIM(RTRIM((SELECT sl2.title AS [*] FOR XML PATH('')))), 200)
                                FROM SessionLog sl2 {2}
                                WHERE sl2.sessionId = sl1.sessionId
                                FOR XML PATH(''), TYPE
                            ).value('.', 'NVARCHAR(MAX)'), 1, 3, '') AS SessionLogs
                        FROM SessionLog sl1 {2}
                        GROUP BY sessionId
                    ) slogs ON slogs.sessionId = bts.id
                  OUTER APPLY (SELECT TOP(1) p_bts.object_name
                        FROM [Backup.Model.JobSessions] p_js {2} 
                        INNER JOIN [Backup.Model.BackupTaskSessions] p_bts {2} ON p_js.id = p_bts.session_id 
                        WHERE (bts.object_name = p_js.job_name AND  js.job_type = 18000 and p_js.job_type = 12000)) pp
                  OUTER APPLY
                  ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                     FROM BJobs vj {2}
                     LEFT JOIN [ObjectsInJobs] voij {2} ON voij.job_id = vj.id
                     LEFT JOIN BObjects vbo {2} ON vbo.id = voij.object_id
                     LEFT JOIN BObjectsSensitiveInfo vbosi {2} ON vbo.id = vbosi.bObject_id
                     LEFT JOIN LinkedJobs vlj {2} ON vlj.job_id = vj.id
                     LEFT JOIN BJobs vljsrc {2} ON vljsrc.id = vlj.linked_job_id
                     WHERE vj.id = j.id OR vj.id = j.parent_job_id
                     ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                              COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                  ) vc
                  LEFT JOIN Hosts htape {2} ON htape.id = bts.object_id
                  LEFT JOIN BackupRepositories rbo {2} ON rbo.name = bts.object_name
                  WHERE (bts.end_time >= {0} AND bts.end_time <= {1}
                     OR bts.end_time < bts.creation_time AND bts.creation_time > DATEADD(dd, -7, {0}))
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (51,52,4020,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'SQL Transaction Log', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
             	UNION
			      -- Collecting SQL Transaction Log Backup interval jobs separately
				  SELECT sbis.id
                      ,bts.session_id
                      ,sbis.start_time AS [creation_time]
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,sbis.result AS [status]
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,sbis.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,sbis.read_size
                      ,0 AS [backup_total_size]  --not avaiable for SQL Transaction Log
                      ,sbis.stored_size
                      ,bts.read_size AS [total_size] --same as read_size                      
                      ,bts.processed_size
                      ,bts.mode
                      ,sbis.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                      ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                      ,j.backup_policy_tag
					  ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,CASE 
						  WHEN tpj.id IS NOT NULL THEN 15
						  ELSE br.type 
					  END AS MediaType
					  ,j.creation_date_utc AS creationDate
                      ,CAST(sbis.databases AS NVARCHAR(MAX)) AS [sql_transaction_logs_databases_xml]                      
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
                      ,js.orig_session_id AS [orig_session_id]                       
                      ,js.result AS [session_result]					   
                      ,ojs.creation_time AS [orig_session_creation_time]
                      ,1 AS [job_level_log_messages] 
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,0 AS [approx_byte_count]
                      ,sl.sessionId AS [is_forced_full]
                      ,pjs.job_type AS [job_target_type]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key]
                      ,'' AS [nas_obj_location]
                      ,CONVERT(NVARCHAR(MAX), slogs.SessionLogs) AS [SessionLogs]
					  ,CONVERT(NVARCHAR(MAX),
                           (SELECT TOP 1 vss_options
                            FROM [ObjectsInJobs] oj
                            WHERE oj.job_id =j.parent_job_id AND type IN (0,2,5,6)
                            ORDER BY vss_options.value('(/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1]', 'INT') DESC
                          )) AS [transaclog_options]
                      ,ISNULL(bosi.object_name, CAST(bop.value AS nvarchar(MAX))) AS [objinfo_object_name]
                      ,COALESCE(vc.vendor_client, htape.name) AS [vendor_client]
                      ,COALESCE(br.name, mdpf.name) AS [vendor_target]
                      ,NULL AS [parent_object_name]
                      ,h.dns_name AS [host_dns_name]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id
				  JOIN [Backup.Model.SqlBackupIntervalSess] AS sbis ON sbis.task_sess_id = bts.id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi {2} on bo.id = bosi.bObject_id
                  LEFT JOIN [Backup.Options] bop {2} ON bts.object_id = bop.BackupId AND bop.""key"" = 'SourceObjectName'
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
				  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                  LEFT JOIN [Backup.Model.JobSessions] pjs  {2} ON pjs.id = pbjs.id
                  LEFT JOIN 
                    (SELECT sessionId, 
                            STUFF((
                                SELECT TOP 1000 '|||' + LEFT(LTRIM(RTRIM((SELECT sl2.title AS [*] FOR XML PATH('')))), 200)
                                FROM SessionLog sl2 {2}
                                WHERE sl2.sessionId = sl1.sessionId
                                FOR XML PATH(''), TYPE
                            ).value('.', 'NVARCHAR(MAX)'), 1, 3, '') AS SessionLogs
                        FROM SessionLog sl1 {2}
                        GROUP BY sessionId
                    ) slogs ON slogs.sessionId = bts.id
                  OUTER APPLY
                  ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                     FROM BJobs vj {2}
                     LEFT JOIN [ObjectsInJobs] voij {2} ON voij.job_id = vj.id
                     LEFT JOIN BObjects vbo {2} ON vbo.id = voij.object_id
                     LEFT JOIN BObjectsSensitiveInfo vbosi {2} ON vbo.id = vbosi.bObject_id
                     LEFT JOIN LinkedJobs vlj {2} ON vlj.job_id = vj.id
                     LEFT JOIN BJobs vljsrc {2} ON vljsrc.id = vlj.linked_job_id
                     WHERE vj.id = j.id OR vj.id = j.parent_job_id
                     ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                              COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                  ) vc
                  LEFT JOIN Hosts htape {2} ON htape.id = bts.object_id
                  WHERE (sbis.end_time >= DATEADD(HH,-{3},{0}) AND sbis.end_time <= {1}
                     OR sbis.end_time < sbis.start_time AND sbis.start_time > DATEADD(dd, -7, {0}))
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
				  AND js.job_type IN (52, 4020)	
                  OPTION(RECOMPILE)
        " :
                        @"
                -- Collecting backup jobs
                select bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,coalesce(h.name, bts.object_name) as host_name
                      ,bts.status
                      ,cast(bjs.is_full as int) as is_startfull 
                      ,bjs.session_algorithm as session_algorithm
                      ,cast(bts.reason as varchar) as reason
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,cast(bts.change_tracking as int) as change_tracking
                      ,-1 as db_instance_id
                      ,js.job_name
                      ,cast(j.options as varchar) as options
                      ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                      ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(bts.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,case
						  when tpj.id is not null then 15
						  else br.type 
					  end as mediatype
                      ,j.creation_date_utc as creationdate
                      ,'' as sql_transaction_logs_databases_xml
                      ,js.progress as session_progress
                      ,js.creation_time as session_creation_time
                      ,js.end_time as session_end_time
					  ,cast(bjs.is_retry as int) as is_retry
					  ,cast(bjs.will_be_retried as int) as will_be_retried
					  ,js.orig_session_id as orig_session_id
                      ,js.result as session_result
                      ,ojs.creation_time as orig_session_creation_time                    
                      ,1 as job_level_log_messages
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,pbjs.backup_policy_name as parent_job_name
                      ,oib.approx_size as approx_byte_count
                      ,sl.sessionId as is_forced_full
                      ,pjs.job_type AS job_target_type
                      ,COALESCE(bo.type,0)     AS proprietary_client_type
                      ,coalesce(bo.object_id,'') as vm_key
                      ,coalesce(objobs.location,'') as nas_obj_location
                      ,coalesce(slogs.SessionLogs,'') as sessionlogs
                      ,'' as transaclog_options
                      ,coalesce(bosi.object_name, CAST(bop.value AS TEXT)) as objinfo_object_name
                      ,coalesce(vc.vendor_client, htape.name) as vendor_client
                      ,coalesce(br.name, mdpf.name, rbo.name) as vendor_target
                      ,pp.object_name as parent_object_name
                      ,h.dns_name as host_dns_name
                  from ""backup.model.backuptasksessions"" bts {2}
                  join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id
                  join ""backup.model.jobsessions"" ojs {2} on ojs.id = js.orig_session_id
                  join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id
                  left join ""backup.model.backupjobsessions"" pbjs {2} on pbjs.id = bjs.parent_id
                  left join bjobs j {2} on j.id = js.job_id
                  left join bjobs parentj {2} on parentj.id = j.parent_job_id
                  left join bobjects bo {2} on bo.id = bts.object_id
                  left join bobjectssensitiveinfo bosi {2} on bo.id = bosi.bobject_id
                  left join ""backup.options"" bop {2} on bts.object_id = bop.backupid AND bop.""key"" = 'SourceObjectName'
                  left join hosts h {2} on bo.host_id = h.id
                  left join backuprepositories br {2} on j.repository_id = br.id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                  inner join lateral
                  (
                     select max(oibs.approx_size) as approx_size
                     from ""backup.model.oibs"" oibs {2} 
                     where bts.object_id = oibs.object_id
                  ) oib on true
                  left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                  left join ""backup.model.jobsessions"" pjs  {2} ON pjs.id = pbjs.id
                  left join  ""objectsinjobs"" objobs {2} on  j.platform = 11 and j.id = objobs.job_id 
                                and ( (bts.object_id = objobs.object_id and exists(select 1 from ""objectsinjobs"" objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))
                                      or (not exists(select 1 from ""objectsinjobs"" objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id )))
                  left join (select sessionid, STRING_AGG(LEFT(title, 200), '|||') AS sessionlogs
                            from sessionlog {2} where title IS NOT NULL
                            group by sessionid
                  ) slogs on slogs.sessionid = bts.id
                  left join lateral (select p_bts.object_name
                        from ""backup.model.jobsessions"" p_js {2} 
                        inner join ""backup.model.backuptasksessions"" p_bts {2} on p_js.id = p_bts.session_id 
                        where (bts.object_name = p_js.job_name and  js.job_type = 18000 and p_js.job_type = 12000)
                        limit 1) pp on true
                  left join lateral
                  (
                     select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                     from bjobs vj {2}
                     left join objectsinjobs voij {2} on voij.job_id = vj.id
                     left join bobjects vbo {2} on vbo.id = voij.object_id
                     left join bobjectssensitiveinfo vbosi {2} on vbo.id = vbosi.bobject_id
                     left join linkedjobs vlj {2} on vlj.job_id = vj.id
                     left join bjobs vljsrc {2} on vljsrc.id = vlj.linked_job_id
                     where vj.id = j.id or vj.id = j.parent_job_id
                     order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                              coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                     limit 1
                  ) vc on true
                  left join hosts htape {2} on htape.id = bts.object_id
                  left join backuprepositories rbo {2} on rbo.name = bts.object_name
                  where bts.end_time >= {0} and bts.end_time <= {1}
                  and (js.progress = 100 or (js.progress < 100 and bts.status in (0,2,3)))
                  and js.job_type not in (51,52,4020,7002,12005,15000,22000,76) -- excluding 'BackupCopy Parent', 'sql transaction log', 'credential test', 'rescan', 'Retention', 'Transform' and 'Healthcheck' jobs
        		union
			      -- collecting sql transaction log backup interval jobs separately
				  select sbis.id
                      ,bts.session_id
                      ,sbis.start_time as creation_time
                      ,bts.object_name
                      ,coalesce(h.name, bts.object_name) as host_name
                      ,sbis.result as status
                      ,cast(bjs.is_full as int) as is_startfull 
                      ,bjs.session_algorithm as session_algorithm
                      ,cast(bts.reason as varchar) as reason
                      ,bts.object_id
                      ,sbis.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,sbis.read_size
                      ,0 as backup_total_size  --not avaiable for sql transaction log
                      ,sbis.stored_size
                      ,bts.read_size as total_size --same as read_size                      
                      ,bts.processed_size
                      ,bts.mode
                      ,sbis.usn
                      ,bts.avg_speed
                      ,cast(bts.change_tracking as int) as change_tracking
                      ,-1 as db_instance_id
                      ,js.job_name
                      ,cast(j.options as varchar) as options
                      ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                      ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                      ,j.backup_policy_tag
					  ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(bts.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,case
						  when tpj.id is not null then 15
						  else br.type 
					  end as mediatype
					  ,j.creation_date_utc as creationdate
                      ,cast(sbis.databases as varchar) as sql_transaction_logs_databases_xml                      
                      ,js.progress as session_progress
                      ,js.creation_time as session_creation_time
                      ,js.end_time as session_end_time
					  ,cast(bjs.is_retry as int) as is_retry
					  ,cast(bjs.will_be_retried as int) as will_be_retried
                      ,js.orig_session_id as orig_session_id                       
                      ,js.result as session_result					   
                      ,ojs.creation_time as orig_session_creation_time
                      ,1 as job_level_log_messages 
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,pbjs.backup_policy_name as parent_job_name
                      ,0 as approx_byte_count
                      ,sl.sessionId as is_forced_full
                      ,pjs.job_type AS job_target_type
                      ,COALESCE(bo.type,0)     AS proprietary_client_type
                      ,coalesce(bo.object_id,'') as vm_key
                      ,'' as nas_obj_location
                      ,coalesce(slogs.SessionLogs,'') as sessionlogs
                      ,cast(oj.vss_options as varchar) as transaclog_options
                      ,coalesce(bosi.object_name, CAST(bop.value AS TEXT)) as objinfo_object_name   
                      ,coalesce(vc.vendor_client, htape.name) as vendor_client
                      ,coalesce(br.name, mdpf.name) as vendor_target
                      ,'' as parent_object_name
                      ,h.dns_name as host_dns_name
                  from ""backup.model.backuptasksessions"" bts {2}
                  join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id
                  join ""backup.model.jobsessions"" ojs {2} on ojs.id = js.orig_session_id
                  join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id
                  left join ""backup.model.backupjobsessions"" pbjs {2} on pbjs.id = bjs.parent_id
				  join ""backup.model.sqlbackupintervalsess"" as sbis on sbis.task_sess_id = bts.id
                  left join bjobs j {2} on j.id = js.job_id
                  left join bjobs parentj {2} on parentj.id = j.parent_job_id
                  left join bobjects bo {2} on bo.id = bts.object_id
                  left join bobjectssensitiveinfo bosi {2} on bo.id = bosi.bobject_id
                  left join ""backup.options"" bop {2} on bts.object_id = bop.backupid AND bop.""key"" = 'SourceObjectName'
                  left join hosts h {2} on bo.host_id = h.id
                  left join backuprepositories br {2} on j.repository_id = br.id
				  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                  left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                  left join ""backup.model.jobsessions"" pjs  {2} ON pjs.id = pbjs.id
                  left join (select sessionid, STRING_AGG(LEFT(title, 200), '|||') AS sessionlogs
                            from sessionlog {2}  where title IS NOT NULL
                            group by sessionid
                  ) slogs on slogs.sessionid = bts.id
                  left join (select job_id, vss_options, 
                             row_number() over (partition by job_id order by type) as rn
                             from objectsinjobs {2}
                             where type in (0,2,5,6)
                    ) oj on j.parent_job_id = oj.job_id AND oj.rn = 1
                  left join lateral
                  (
                     select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                     from bjobs vj {2}
                     left join objectsinjobs voij {2} on voij.job_id = vj.id
                     left join bobjects vbo {2} on vbo.id = voij.object_id
                     left join bobjectssensitiveinfo vbosi {2} on vbo.id = vbosi.bobject_id
                     left join linkedjobs vlj {2} on vlj.job_id = vj.id
                     left join bjobs vljsrc {2} on vljsrc.id = vlj.linked_job_id
                     where vj.id = j.id or vj.id = j.parent_job_id
                     order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                              coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                     limit 1
                  ) vc on true
                  left join hosts htape {2} on htape.id = bts.object_id
                  where sbis.end_time >= {0}::timestamp - INTERVAL '{3} hour' and sbis.end_time <= {1}
                  and (js.progress = 100 or (js.progress < 100 and bts.status in (0,2,3)))
				  and js.job_type in (52,4020)	
        ";

                    // The combined text still holds the {3} slot in the transaction-log part's
                    // start filter when it is passed here, together with the look-back hours cast
                    // to int. The call runs before the spec is built, so the returned text is what
                    // the spec carries. As written, DATEADD(HH,-{3},{0}) moves the interval start
                    // back {3} hours from {0}. With {0} at 02:00 and {3} equal to 4, the bound is
                    // 22:00 the previous day, while backup task rows keep the plain {0} bound.
                    commonRegularJobQuery = VeeamCollectionUtility.Replace_SQLTransactionLogStartFilter(commonRegularJobQuery, (int)_sqlTLogsLookBackHoursValue);

                    // Two specs: the combined backup and transaction-log text with
                    // RegularJobCaptureTableName and false, and the shared restore text with
                    // RestoreJobCaptureTableName and true. In the SQL Server text, both regular
                    // parts also accept rows whose end time is earlier than their creation or
                    // start time, when that time falls within seven days before {0}. That text
                    // ends with OPTION(RECOMPILE), which makes SQL Server compile a fresh plan for
                    // the whole statement on each run. The PostgreSQL text filters on the window
                    // alone.
                    var jobQueries = new BackupJobQuerySpec[]
                    {
                        new BackupJobQuerySpec(commonRegularJobQuery,
                        RegularJobCaptureTableName, false),
                         new BackupJobQuerySpec(commonRestoreJobQuery,
                        RestoreJobCaptureTableName, true)
                    };
                    // After this call the version-11 path continues past the inner if/else to the
                    // configuration-policy and restore-point steps, which it shares with the later
                    // majors.
                    CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);

                }
                else
                {
                    // For the archival job types listed in the query, object_name is taken from
                    // the backup's SourceObjectName option (bop.value) instead of the task's
                    // object name. Because bop is a LEFT JOIN, a missing option makes it NULL.
                    // immutability_enabled falls back to 0, or false in PostgreSQL, when the
                    // repository has no immutability row. SessionLogs joins a task's log titles,
                    // each cut to 200 characters, with '|||'. SQL Server prefixes each title with
                    // '|||' and STUFF removes the first three characters, so titles A and B give
                    // "A|||B", the same shape STRING_AGG produces. Only the SQL Server text caps
                    // it at 1000 titles.
                    var regularJobQuery = ((CollectionMethod)dbType == CollectionMethod.SQLServer) ?
                        @"
                -- Collecting backup jobs
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,CASE 
                          -- ArchivalJobTypes: 18000, 18002, 18003, 18004, 18005
                          WHEN js.job_type in (18000, 18002, 18003, 18004, 18005) THEN bop.value
                          ELSE bts.object_name 
                      END AS [object_name]
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,bts.status
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                      ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,CASE 
						  WHEN tpj.id IS NOT NULL THEN 15
						  ELSE br.type 
					  END AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,'' AS [sql_transaction_logs_databases_xml]
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
					  ,js.orig_session_id AS [orig_session_id]
                      ,js.result AS [session_result]
                      ,ojs.creation_time AS [orig_session_creation_time]                    
                      ,1 AS [job_level_log_messages]
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,oib.approx_size AS [approx_byte_count]
                      ,sl.sessionId AS [is_forced_full]
                      ,pjs.job_type AS [job_target_type]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key]
                      ,ISNULL(objobs.location,'') AS [nas_obj_location]
                      ,CONVERT(NVARCHAR(MAX), slogs.SessionLogs) AS [SessionLogs]
                      ,CONVERT(NVARCHAR(MAX),
                          (SELECT TOP 1 vss_options
                          FROM [ObjectsInJobs] oj
                          WHERE oj.job_id =j.id AND oj.type IN (0,2,5,6) AND EXISTS(SELECT TOP 1 1 FROM BJobs WHERE parent_job_id = j.id AND type IN (52, 4020))
                          ORDER BY vss_options.value('(/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1]', 'INT') DESC
                          )) AS [transaclog_options]
                      ,ISNULL(bosi.object_name, CAST(bop.value AS nvarchar(MAX))) AS [objinfo_object_name]
                      ,ISNULL(bri.immutability_enabled, 0) immutability_enabled
                      ,COALESCE(vc.vendor_client, htape.name) AS [vendor_client]
                      ,COALESCE(br.name, mdpf.name, rbo.name) AS [vendor_target]
                      ,pp.object_name AS [parent_object_name]
                      ,h.dns_name AS [host_dns_name]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi {2} on bo.id = bosi.bObject_id
                  LEFT JOIN [Backup.Options] bop {2} ON bts.object_id = bop.BackupId AND bop.""key"" = 'SourceObjectName'
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [BackupRepositories.ImmutabilitySettings] bri {2} ON br.id = bri.repository_id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  CROSS APPLY
                  ( SELECT MAX(oibs.approx_size) AS [approx_size]
                     FROM [Backup.Model.OIBs] oibs 
                     WHERE bts.object_id = oibs.object_id
                  ) oib
                  LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                  LEFT JOIN [Backup.Model.JobSessions] pjs  {2} ON pjs.id = pbjs.id
                  LEFT JOIN [ObjectsInJobs] objobs {2} ON  j.platform = 11 and j.id = objobs.job_id 
                                and ( (bts.object_id = objobs.object_id and exists(Select 1 from [ObjectsInJobs] objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))
                                      or (not exists(Select 1 from [ObjectsInJobs] objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))) 
                  LEFT JOIN 
                    (SELECT sessionId, 
                            STUFF((
                                SELECT TOP 1000 '|||' + LEFT(LTRIM(RTRIM((SELECT sl2.title AS [*] FOR XML PATH('')))), 200)
                                FROM SessionLog sl2 {2}
                                WHERE sl2.sessionId = sl1.sessionId
                                FOR XML PATH(''), TYPE
                            ).value('.', 'NVARCHAR(MAX)'), 1, 3, '') AS SessionLogs
                        FROM SessionLog sl1 {2}
                        GROUP BY sessionId
                    ) slogs ON slogs.sessionId = bts.id
                OUTER APPLY (SELECT TOP(1) p_bts.object_name
                        FROM [Backup.Model.JobSessions] p_js {2} 
                        INNER JOIN [Backup.Model.BackupTaskSessions] p_bts {2} ON p_js.id = p_bts.session_id 
                        WHERE (bts.object_name = p_js.job_name AND  js.job_type = 18000 and p_js.job_type = 12000)) pp
                  OUTER APPLY
                  ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                     FROM BJobs vj {2}
                     LEFT JOIN [ObjectsInJobs] voij {2} ON voij.job_id = vj.id
                     LEFT JOIN BObjects vbo {2} ON vbo.id = voij.object_id
                     LEFT JOIN BObjectsSensitiveInfo vbosi {2} ON vbo.id = vbosi.bObject_id
                     LEFT JOIN LinkedJobs vlj {2} ON vlj.job_id = vj.id
                     LEFT JOIN BJobs vljsrc {2} ON vljsrc.id = vlj.linked_job_id
                     WHERE vj.id = j.id OR vj.id = j.parent_job_id
                     ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                              COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                  ) vc
                  LEFT JOIN Hosts htape {2} ON htape.id = bts.object_id
                  LEFT JOIN BackupRepositories rbo {2} ON rbo.name = bts.object_name
                  WHERE (bts.end_time >= {0} AND bts.end_time <= {1}
                     OR bts.end_time < bts.creation_time AND bts.creation_time > DATEADD(dd, -7, {0}))
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
                  AND js.job_type NOT IN (51,52,4020,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'SQL Transaction Log', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
                OPTION(RECOMPILE)
        " :
                        @"
                -- Collecting backup jobs
                select bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,case 
                          -- ArchivalJobTypes: 18000, 18002, 18003, 18004, 18005
                          when js.job_type in (18000, 18002, 18003, 18004, 18005) then cast(bop.value as varchar)
                          else bts.object_name 
                      end as object_name
                      ,coalesce(h.name, bts.object_name) as host_name
                      ,bts.status
                      ,cast(bjs.is_full as int) as is_startfull 
                      ,bjs.session_algorithm as session_algorithm
                      ,cast(bts.reason as varchar) as reason
                      ,bts.object_id
                      ,bts.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,bts.read_size
                      ,bjs.backup_total_size
                      ,bts.stored_size
                      ,bts.total_size
                      ,bts.processed_size
                      ,bts.mode
                      ,bts.usn
                      ,bts.avg_speed
                      ,cast(bts.change_tracking as int) as change_tracking
                      ,-1 as db_instance_id
                      ,js.job_name
                      ,cast(j.options as varchar) as options
                      ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                      ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(bts.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,case
						  when tpj.id is not null then 15
						  else br.type 
					  end as mediatype
                      ,j.creation_date_utc as creationdate
                      ,'' as sql_transaction_logs_databases_xml
                      ,js.progress as session_progress
                      ,js.creation_time as session_creation_time
                      ,js.end_time as session_end_time
					  ,cast(bjs.is_retry as int) as is_retry
					  ,cast(bjs.will_be_retried as int) as will_be_retried
					  ,js.orig_session_id as orig_session_id
                      ,js.result as session_result
                      ,ojs.creation_time as orig_session_creation_time                    
                      ,1 as job_level_log_messages
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,pbjs.backup_policy_name as parent_job_name
                      ,oib.approx_size as approx_byte_count
                      ,sl.sessionId as is_forced_full
                      ,pjs.job_type AS job_target_type
                      ,COALESCE(bo.type,0)     AS proprietary_client_type
                      ,coalesce(bo.object_id,'') as vm_key
                      ,coalesce(objobs.location,'') as nas_obj_location
                      ,coalesce(slogs.SessionLogs,'') as sessionlogs
                      ,'' as transaclog_options
                      ,coalesce(bosi.object_name, CAST(bop.value AS TEXT)) as objinfo_object_name
                      ,coalesce(bri.immutability_enabled, false) immutability_enabled
                      ,coalesce(vc.vendor_client, htape.name) as vendor_client
                      ,coalesce(br.name, mdpf.name, rbo.name) as vendor_target
                      ,pp.object_name as parent_object_name
                      ,h.dns_name as host_dns_name
                  from ""backup.model.backuptasksessions"" bts {2}
                  join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id
                  join ""backup.model.jobsessions"" ojs {2} on ojs.id = js.orig_session_id
                  join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id
                  left join ""backup.model.backupjobsessions"" pbjs {2} on pbjs.id = bjs.parent_id
                  left join bjobs j {2} on j.id = js.job_id
                  left join bjobs parentj {2} on parentj.id = j.parent_job_id
                  left join bobjects bo {2} on bo.id = bts.object_id
                  left join bobjectssensitiveinfo bosi {2} on bo.id = bosi.bobject_id
                  left join ""backup.options"" bop {2} on bts.object_id = bop.backupid AND bop.""key"" = 'SourceObjectName'
                  left join hosts h {2} on bo.host_id = h.id
                  left join backuprepositories br {2} on j.repository_id = br.id
                  left join ""backuprepositories.immutabilitysettings"" bri {2} on br.id = bri.repository_id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                  inner join lateral
                  (
                     select max(oibs.approx_size) as approx_size
                     from ""backup.model.oibs"" oibs {2} 
                     where bts.object_id = oibs.object_id
                  ) oib on true
                  left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                  left join ""backup.model.jobsessions"" pjs  {2} ON pjs.id = pbjs.id
                  left join  ""objectsinjobs"" objobs {2} on  j.platform = 11 and j.id = objobs.job_id 
                                and ( (bts.object_id = objobs.object_id and exists(select 1 from ""objectsinjobs"" objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id ))
                                      or (not exists(select 1 from ""objectsinjobs"" objs {2} where j.id = objs.job_id and bts.object_id = objs.object_id )))
                  left join (select sessionid, STRING_AGG(LEFT(title, 200), '|||') AS sessionlogs
                            from sessionlog {2} where title IS NOT NULL
                            group by sessionid
                  ) slogs on slogs.sessionid = bts.id
                  left join lateral (select p_bts.object_name
                        from ""backup.model.jobsessions"" p_js {2} 
                        inner join ""backup.model.backuptasksessions"" p_bts {2} on p_js.id = p_bts.session_id 
                        where (bts.object_name = p_js.job_name and  js.job_type = 18000 and p_js.job_type = 12000)
                        limit 1) pp on true
                  left join lateral
                  (
                     select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                     from bjobs vj {2}
                     left join objectsinjobs voij {2} on voij.job_id = vj.id
                     left join bobjects vbo {2} on vbo.id = voij.object_id
                     left join bobjectssensitiveinfo vbosi {2} on vbo.id = vbosi.bobject_id
                     left join linkedjobs vlj {2} on vlj.job_id = vj.id
                     left join bjobs vljsrc {2} on vljsrc.id = vlj.linked_job_id
                     where vj.id = j.id or vj.id = j.parent_job_id
                     order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                              coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                     limit 1
                  ) vc on true
                  left join hosts htape {2} on htape.id = bts.object_id
                  left join backuprepositories rbo {2} on rbo.name = bts.object_name
                  where bts.end_time >= {0} and bts.end_time <= {1}
                  and (js.progress = 100 or (js.progress < 100 and bts.status in (0,2,3)))
                  and js.job_type not in (51,52,4020,7002,12005,15000,22000,76) -- excluding 'BackupCopy Parent', 'sql transaction log', 'credential test', 'rescan', 'Retention', 'Transform' and 'Healtchecks' jobs
        ";

                    // For majors other than 11, the transaction-log query stands alone, so
                    // intervals reach CollectRegularBackupJobs in a separate spec. vendor_client
                    // comes from a TOP 1 / LIMIT 1 subquery over the job and its parent, with
                    // empty names counted as missing. Rows with a name come first, then the job's
                    // own rows before its parent's, then alphabetical order. A child without a
                    // name and a parent object named db01 yield db01; if both have names, the
                    // child's wins. The SQL Server text takes transaclog_options from the highest
                    // TransactionLogsProcessing XML value, while the PostgreSQL text takes the
                    // parent's row with the lowest type.
                    var sqlTransactionLogJobQuery = ((CollectionMethod)dbType == CollectionMethod.SQLServer) ?
                        @"
			      -- Collecting SQL Transaction Log Backup interval jobs separately
				  SELECT sbis.id
                      ,bts.session_id
                      ,sbis.start_time AS [creation_time]
                      ,bts.object_name
                      ,ISNULL(h.name, bts.object_name) AS [host_name]
                      ,sbis.result AS [status]
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(bts.reason AS nvarchar(MAX)) AS [reason]
                      ,bts.object_id
                      ,sbis.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,sbis.read_size
                      ,0 AS [backup_total_size]  --not avaiable for SQL Transaction Log
                      ,sbis.stored_size
                      ,bts.read_size AS [total_size] --same as read_size                      
                      ,bts.processed_size
                      ,bts.mode
                      ,sbis.usn
                      ,bts.avg_speed
                      ,CAST(bts.change_tracking AS INT) AS change_tracking
                      ,-1 AS db_instance_id
                      ,js.job_name
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                      ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                      ,j.backup_policy_tag
					  ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,CASE 
						  WHEN tpj.id IS NOT NULL THEN 15
						  ELSE br.type 
					  END AS MediaType
					  ,j.creation_date_utc AS creationDate
                      ,CAST(sbis.databases AS NVARCHAR(MAX)) AS [sql_transaction_logs_databases_xml]                      
                      ,js.progress AS [session_progress]
                      ,js.creation_time AS [session_creation_time]
                      ,js.end_time AS [session_end_time]
					  ,CAST(bjs.is_retry AS INT) AS [is_retry]
					  ,CAST(bjs.will_be_retried AS INT) AS [will_be_retried]
                      ,js.orig_session_id AS [orig_session_id]                       
                      ,js.result AS [session_result]					   
                      ,ojs.creation_time AS [orig_session_creation_time]
                      ,1 AS [job_level_log_messages] 
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,pbjs.backup_policy_name AS [parent_job_name]
                      ,0 AS [approx_byte_count]
                      ,sl.sessionId AS [is_forced_full]
                      ,pjs.job_type AS [job_target_type]
                      ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                      ,ISNULL(bo.object_id,'') AS [vm_key]
                      ,'' AS [nas_obj_location]
                      ,CONVERT(NVARCHAR(MAX), slogs.SessionLogs) AS [SessionLogs]
                      ,CONVERT(NVARCHAR(MAX),
                           (SELECT TOP 1 vss_options
                            FROM [ObjectsInJobs] oj
                            WHERE oj.job_id =j.parent_job_id AND type IN (0,2,5,6)
                            ORDER BY vss_options.value('(/GuestProcessingOptions/SqlBackupOptions/TransactionLogsProcessing)[1]', 'INT') DESC
                          )) AS [transaclog_options]
                      ,ISNULL(bosi.object_name, CAST(bop.value AS nvarchar(MAX))) AS [objinfo_object_name]
                      ,ISNULL(bri.immutability_enabled, 0) immutability_enabled
                      ,COALESCE(vc.vendor_client, htape.name) AS [vendor_client]
                      ,COALESCE(br.name, mdpf.name) AS [vendor_target]
                      ,NULL AS [parent_object_name]
                      ,h.dns_name AS [host_dns_name]
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id
                  JOIN [Backup.Model.JobSessions] ojs {2} ON ojs.id = js.orig_session_id
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id
                  LEFT JOIN [Backup.Model.BackupJobSessions] pbjs {2} ON pbjs.id = bjs.parent_id
				  JOIN [Backup.Model.SqlBackupIntervalSess] AS sbis ON sbis.task_sess_id = bts.id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                  LEFT JOIN BObjects bo {2} on bo.id = bts.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi {2} on bo.id = bosi.bObject_id
                  LEFT JOIN [Backup.Options] bop {2} ON bts.object_id = bop.BackupId AND bop.""key"" = 'SourceObjectName'
                  LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [BackupRepositories.ImmutabilitySettings] bri {2} ON br.id = bri.repository_id
				  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
                  LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                  LEFT JOIN [Backup.Model.JobSessions] pjs  {2} ON pjs.id = pbjs.id
                  LEFT JOIN 
                    (SELECT sessionId, 
                            STUFF((
                                SELECT TOP 1000 '|||' + LEFT(LTRIM(RTRIM((SELECT sl2.title AS [*] FOR XML PATH('')))), 200)
                                FROM SessionLog sl2 {2}
                                WHERE sl2.sessionId = sl1.sessionId
                                FOR XML PATH(''), TYPE
                            ).value('.', 'NVARCHAR(MAX)'), 1, 3, '') AS SessionLogs
                        FROM SessionLog sl1 {2}
                        GROUP BY sessionId
                    ) slogs ON slogs.sessionId = bts.id
                  OUTER APPLY
                  ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                     FROM BJobs vj {2}
                     LEFT JOIN [ObjectsInJobs] voij {2} ON voij.job_id = vj.id
                     LEFT JOIN BObjects vbo {2} ON vbo.id = voij.object_id
                     LEFT JOIN BObjectsSensitiveInfo vbosi {2} ON vbo.id = vbosi.bObject_id
                     LEFT JOIN LinkedJobs vlj {2} ON vlj.job_id = vj.id
                     LEFT JOIN BJobs vljsrc {2} ON vljsrc.id = vlj.linked_job_id
                     WHERE vj.id = j.id OR vj.id = j.parent_job_id
                     ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                              COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                  ) vc
                  LEFT JOIN Hosts htape {2} ON htape.id = bts.object_id
                  WHERE (sbis.end_time >= DATEADD(HH,-{3},{0}) AND sbis.end_time <= {1}
                     OR sbis.end_time < sbis.start_time AND sbis.start_time > DATEADD(dd, -7, {0}))
                  AND (js.progress = 100 OR (js.progress < 100 AND bts.status IN (0,2,3)))
				  AND js.job_type IN (52, 4020)	
                OPTION(RECOMPILE)
        " :
                        @"
			      -- collecting sql transaction log backup interval jobs separately
				  select sbis.id
                      ,bts.session_id
                      ,sbis.start_time as creation_time
                      ,bts.object_name
                      ,coalesce(h.name, bts.object_name) as host_name
                      ,sbis.result as status
                      ,cast(bjs.is_full as int) as is_startfull 
                      ,bjs.session_algorithm as session_algorithm
                      ,cast(bts.reason as varchar) as reason
                      ,bts.object_id
                      ,sbis.end_time
                      ,bts.operation
                      ,bts.total_objects
                      ,bts.processed_objects
                      ,sbis.read_size
                      ,0 as backup_total_size  --not avaiable for sql transaction log
                      ,sbis.stored_size
                      ,bts.read_size as total_size --same as read_size                      
                      ,bts.processed_size
                      ,bts.mode
                      ,sbis.usn
                      ,bts.avg_speed
                      ,cast(bts.change_tracking as int) as change_tracking
                      ,-1 as db_instance_id
                      ,js.job_name
                      ,cast(j.options as varchar) as options
                      ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                      ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                      ,j.backup_policy_tag
					  ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(bts.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,case
						  when tpj.id is not null then 15
						  else br.type 
					  end as mediatype
					  ,j.creation_date_utc as creationdate
                      ,cast(sbis.databases as varchar) as sql_transaction_logs_databases_xml                      
                      ,js.progress as session_progress
                      ,js.creation_time as session_creation_time
                      ,js.end_time as session_end_time
					  ,cast(bjs.is_retry as int) as is_retry
					  ,cast(bjs.will_be_retried as int) as will_be_retried
                      ,js.orig_session_id as orig_session_id                       
                      ,js.result as session_result					   
                      ,ojs.creation_time as orig_session_creation_time
                      ,1 as job_level_log_messages 
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,pbjs.backup_policy_name as parent_job_name
                      ,0 as approx_byte_count
                      ,sl.sessionId as is_forced_full
                      ,pjs.job_type AS job_target_type
                      ,COALESCE(bo.type,0)     AS proprietary_client_type
                      ,coalesce(bo.object_id,'') as vm_key
                      ,'' as nas_obj_location
                      ,coalesce(slogs.SessionLogs,'') as sessionlogs
                      ,cast(oj.vss_options as varchar) as transaclog_options
                      ,coalesce(bosi.object_name, CAST(bop.value AS TEXT)) as objinfo_object_name   
                      ,coalesce(bri.immutability_enabled, false) immutability_enabled
                      ,coalesce(vc.vendor_client, htape.name) as vendor_client
                      ,coalesce(br.name, mdpf.name) as vendor_target
                      ,'' as parent_object_name
                      ,h.dns_name as host_dns_name
                  from ""backup.model.backuptasksessions"" bts {2}
                  join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id
                  join ""backup.model.jobsessions"" ojs {2} on ojs.id = js.orig_session_id
                  join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id
                  left join ""backup.model.backupjobsessions"" pbjs {2} on pbjs.id = bjs.parent_id
				  join ""backup.model.sqlbackupintervalsess"" as sbis on sbis.task_sess_id = bts.id
                  left join bjobs j {2} on j.id = js.job_id
                  left join bjobs parentj {2} on parentj.id = j.parent_job_id
                  left join bobjects bo {2} on bo.id = bts.object_id
                  left join bobjectssensitiveinfo bosi {2} on bo.id = bosi.bobject_id
                  left join ""backup.options"" bop {2} on bts.object_id = bop.backupid AND bop.""key"" = 'SourceObjectName'
                  left join hosts h {2} on bo.host_id = h.id
                  left join backuprepositories br {2} on j.repository_id = br.id
                  left join ""backuprepositories.immutabilitysettings"" bri {2} on br.id = bri.repository_id
				  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
                  left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                  left join ""backup.model.jobsessions"" pjs  {2} ON pjs.id = pbjs.id
                  left join (select sessionid, STRING_AGG(LEFT(title, 200), '|||') AS sessionlogs
                            from sessionlog {2} where title IS NOT NULL
                            group by sessionid
                  ) slogs on slogs.sessionid = bts.id
                  left join (select job_id, vss_options, 
                             row_number() over (partition by job_id order by type) as rn
                             from objectsinjobs {2}
                             where type in (0,2,5,6)
                    ) oj on j.parent_job_id = oj.job_id AND oj.rn = 1
                  left join lateral
                  (
                     select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                     from bjobs vj {2}
                     left join objectsinjobs voij {2} on voij.job_id = vj.id
                     left join bobjects vbo {2} on vbo.id = voij.object_id
                     left join bobjectssensitiveinfo vbosi {2} on vbo.id = vbosi.bobject_id
                     left join linkedjobs vlj {2} on vlj.job_id = vj.id
                     left join bjobs vljsrc {2} on vljsrc.id = vlj.linked_job_id
                     where vj.id = j.id or vj.id = j.parent_job_id
                     order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                              coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                     limit 1
                  ) vc on true
                  left join hosts htape {2} on htape.id = bts.object_id
                  where sbis.end_time >= {0}::timestamp - INTERVAL '{3} hour' and sbis.end_time <= {1}
                  and (js.progress = 100 or (js.progress < 100 and bts.status in (0,2,3)))
				  and js.job_type in (52,4020)	
        ";

                    // Of the three newest texts, only the transaction-log text holds the {3} slot,
                    // so it alone passes through the filter helper. The regular and restore texts
                    // go into their specs as written. The helper receives the look-back hours cast
                    // to int, and its return value replaces the query text before the spec array
                    // below is built.
                    sqlTransactionLogJobQuery = VeeamCollectionUtility.Replace_SQLTransactionLogStartFilter(sqlTransactionLogJobQuery, (int)_sqlTLogsLookBackHoursValue);

                    // Three specs in a fixed order: regular backups with
                    // RegularJobCaptureTableName and false, transaction-log intervals with
                    // SqlTlogJobCaptureTableName and true, and restores with
                    // RestoreJobCaptureTableName and true. Each spec carries its own capture name,
                    // so the transaction-log rows that version 11 mixes into the regular spec are
                    // given a name of their own here.
                    var jobQueries = new BackupJobQuerySpec[]
                    {
                        new BackupJobQuerySpec(regularJobQuery,
                        RegularJobCaptureTableName, false),
                        new BackupJobQuerySpec(sqlTransactionLogJobQuery,
                        SqlTlogJobCaptureTableName, true),
                        new BackupJobQuerySpec(commonRestoreJobQuery,
                        RestoreJobCaptureTableName, true)
                    };
                    // Same call shape as every spec-based branch. After it returns, this
                    // sub-branch continues with the configuration-policy and restore-point steps
                    // shared with version 11.
                    CollectRegularBackupJobs(connection, dbType, fromDateTime, toDateTime, timeZone, jobQueries);
                }

                // Runs only for majors outside the explicit prefixes, and only after that branch's
                // job specs. It receives the same connection, dialect, widened window and time
                // zone as the job queries.
                CollectJobConfigurationPolicy(connection, dbType, fromDateTime, toDateTime, timeZone);

                // Restore-point file collection is opt-in through _collectRestorePointFiles and,
                // like the configuration step, happens only in this branch. It receives the
                // _serverName field set at the start of the method; for this call that holds the
                // same value as the parameter.
                if (_collectRestorePointFiles == YesNoSelection.Yes)
                    CollectFilesRestorePoints(connection, dbType, fromDateTime, toDateTime, timeZone, _serverName);
            }
    
            // Runs after whichever branch ran, including the 5.x path. It receives no window or
            // time zone, only the connection and dialect.
            CollectClients(connection, dbType);

            // The method never writes BackupJobs itself. It returns that member as it stands after
            // the collector calls above have finished.
            return BackupJobs;

        }
    }
}
