/*
 * Gathers backup job sessions that are still in progress or ended after a given point from a Veeam
 * configuration database and returns them as a dictionary keyed by string. The method first reads
 * the product version. It then picks one SQL text per version family (8.x, 9.x from 9.5, 10.x, and
 * everything later). For the latest family, and for playback runs with no version, it also picks
 * by database kind, with SQL Server getting bracketed text and any other kind getting lower-case,
 * double-quoted text. The chosen text goes to a six-argument overload of the same name, and the
 * result is whatever the InProgressBackupJobs member holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using GalveDex;
using static GalveDex.GalveDex;
using static Veeam.VeeamCollectionUtility;

namespace Veeam.VeeamFetch
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Entry point for in-progress collection; it runs at most one query, through the overload,
        /// and does no row handling itself. The connection is used twice in order, first for the
        /// version lookup and then by the overload. fromDateTime and timeZone are not read here;
        /// they are only handed on. dbType affects the SQL dialect only in the playback branch and
        /// the v11-and-later branch, because the 8.x, 9.x and 10.x texts are written in bracketed
        /// SQL Server syntax whatever dbType is. When no branch matches, the method returns the
        /// member dictionary without having run a query in this call.
        /// </summary>
        public Dictionary<string, InProgressBackupJob> CollectInProgressJobs(DbConnection connection,
            GalveDex.CollectionMethod dbType, DateTime fromDateTime, TimeZoneInfo timeZone, string serverName)
        {
            // The server name is stored on the instance before the version lookup. The assignment
            // therefore happens even when that lookup throws and the exception is rethrown below.
            _serverName = serverName;
            // Both log lines are written before anything touches the database. A log that ends
            // here points at the version lookup or at the query as the step that failed.
            Logger.LogDomInfo("Collecting in progress jobs...");
            // The collection method is logged on its own line because it decides which SQL dialect
            // the later branches may choose.
            Logger.LogInfo($"DbType: {dbType}\n");

            // Only the version lookup is guarded. Any failure in the later query run, including
            // failures in playback, reaches the caller unchanged.
            try
            {
                // productVersion is an instance field, not a local. If GetVeeamProductVersion
                // throws, the assignment never happens and the field keeps whatever value it held
                // before this call. That value is what the playback test below and the version
                // branches then see.
                productVersion = GetVeeamProductVersion(connection, dbType, serverName);
            }
            catch (ApplicationException)
            {
                // Only ApplicationException is caught, and only playback mode tolerates it. Any
                // other exception type from the lookup escapes this method in every capture mode.
                if (_captureMode == Selrifen.Capture.Capture.Playback)
                {
                    // In playback the run continues without a version. The check that follows then
                    // decides whether a query still runs, based on the field possibly being empty.
                    Logger.LogWarn("Version table not found, but not required in playback mode...");
                }
                else
                {
                    // The bare throw rethrows the original ApplicationException with its stack
                    // intact. In a live run a missing version therefore stops collection before
                    // any query runs.
                    throw;
                }
            }

            // Both parts must hold: the run is in playback and the version is null or empty.
            // Playback with a recovered version skips this block and goes through the same version
            // branching as a live run. A live run with an empty version also skips it and relies
            // on ProductVersion8AndBeyond to decide whether anything runs.
            if ((_captureMode == Selrifen.Capture.Capture.Playback) && string.IsNullOrEmpty(productVersion))
            {
                // Without a version, the newest query shape is used. Its text reads the same as
                // the one built in the final version branch, so playback data is read with the
                // widest column set. The PostgreSQL form uses lower-case names in doubled quotes,
                // which C# verbatim strings turn into single quote characters. It also uses
                // explicit casts and coalesce in place of NVARCHAR(MAX) and ISNULL. The first half
                // of the UNION returns one row per task session joined to its object and host. The
                // second half returns sessions with no task rows, using the anti-join of a LEFT
                // JOIN plus bts.session_id IS NULL.
                string fileCollectionQuery = dbType == CollectionMethod.SQLServer
                    ? @"
                SELECT DISTINCT bts.id
                        ,bts.session_id
                        ,bts.creation_time
                        ,bts.object_name
                        ,h.name AS [host_name]
                        ,h.dns_name AS [host_dns_name]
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
                        ,b.job_name
                        ,js.job_name AS group_name
                        ,js.job_type
                        ,'' AS backup_server_name
                        ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                        ,'' AS [processdetails_xml]
                        ,js.job_name AS policyName
                        ,'None' AS scheduleName
                        ,br.type AS MediaType
                        ,js.progress
                        ,1 AS job_level_log_messages
                        ,sl.sessionId AS [is_forced_full]
                        ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                        ,ISNULL(bo.object_id,'') as [vm_key]
                    FROM [Backup.Model.BackupTaskSessions] bts {2}
                    JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    JOIN BObjects bo {2} ON bo.id = bts.object_id
                    JOIN Hosts h {2} ON bo.host_id = h.id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                    WHERE (js.progress < {0} OR bts.end_time > {1})
                    AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            -- Collecting in-progress jobs without child tasks
            UNION
                SELECT DISTINCT js.id
                        ,js.job_id
                        ,js.creation_time
			            ,bjs.source_object_name AS [object_name]
			            ,bjs.source_object_name AS [host_name]
			            ,NULL AS [host_dns_name]
			            ,js.state AS status
                        ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                        ,bjs.session_algorithm AS [session_algorithm]
                        ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
			            ,NULL AS object_id
			            ,js.end_time
                        ,js.operation
                        ,bjs.total_objects
                        ,bjs.processed_objects
                        ,bjs.total_size
                        ,bjs.processed_size          
                        ,NULL AS mode
                        ,js.usn
                        ,bjs.avg_speed
			            ,NULL AS change_tracking
			            ,-1 AS db_instance_id
			            ,b.job_name
			            ,js.job_name AS group_name
			            ,js.job_type
			            ,'' AS backup_server_name
			            ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
			            ,'' AS [processdetails_xml]
			            ,js.job_name AS policyName
			            ,'None' AS scheduleName
			            ,br.type AS MediaType
			            ,js.progress
			            ,0 AS job_level_log_messages 
                        ,sl.sessionId AS [is_forced_full]
                        ,0 as [proprietary_client_type]
                        ,'' as [vm_key]
                    FROM [Backup.Model.JobSessions] js {2} 
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id = bts.session_id  
                    LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                    WHERE bts.session_id IS NULL
                    AND (js.progress < {0} OR js.end_time > {1})
		            AND js.state IN (5,6)
                    AND js.job_type NOT IN (18,51,7002,12005,15000,22000,76) -- Excluding 'Shell Run', 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            "
                    : @"
                SELECT DISTINCT bts.id
                        ,bts.session_id
                        ,bts.creation_time
                        ,bts.object_name
                        ,h.name as host_name
                        ,h.dns_name as host_dns_name
                        ,bts.status
                        ,cast(bjs.is_full as int) as is_startfull 
                        ,bjs.session_algorithm as session_algorithm
                        ,cast(bts.reason as varchar) as reason
                        ,cast(bts.object_id as varchar) as object_id
                        ,bts.end_time
                        ,bts.operation
                        ,bts.total_objects
                        ,bts.processed_objects
                        ,bts.total_size
                        ,bts.processed_size
                        ,bts.mode
                        ,bts.usn
                        ,bts.avg_speed
                        ,cast(bts.change_tracking as int) as change_tracking
                        ,-1 as db_instance_id
                        ,b.job_name
                        ,js.job_name as group_name
                        ,js.job_type
                        ,'' as backup_server_name
                        ,cast(bts.log_xml as varchar) as log_messages
                        ,'' as processdetails_xml
                        ,js.job_name as policyname
                        ,'none' as schedulename
                        ,br.type as mediatype
                        ,js.progress
                        ,1 as job_level_log_messages
                        ,sl.sessionId as is_forced_full
                        ,COALESCE(bo.type,0)     AS proprietary_client_type
                        ,coalesce(bo.object_id,'') as vm_key
                    from ""backup.model.backuptasksessions"" bts {2}
                    join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id  
                    join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id 
                    left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                    join bobjects bo {2} on bo.id = bts.object_id
                    join hosts h {2} on bo.host_id = h.id
                    left join backuprepositories br {2} on b.repository_id = br.id
                    left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                    where (js.progress < {0} or bts.end_time > {1})
                    AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            -- collecting in-progress jobs without child tasks
            union
                SELECT DISTINCT js.id
                        ,js.job_id
                        ,js.creation_time
			            ,bjs.source_object_name as object_name
			            ,bjs.source_object_name as host_name
			            ,cast(null as varchar) as host_dns_name
			            ,js.state as status
                        ,cast(bjs.is_full as int) as is_startfull 
                        ,bjs.session_algorithm as session_algorithm
                        ,cast(js.reason as varchar) as reason
			            ,cast(null as varchar) as object_id
			            ,js.end_time
                        ,js.operation
                        ,bjs.total_objects
                        ,bjs.processed_objects
                        ,bjs.total_size
                        ,bjs.processed_size          
                        ,cast(null as int) as mode
                        ,js.usn
                        ,bjs.avg_speed
			            ,cast(null as int) as change_tracking
			            ,-1 as db_instance_id
			            ,b.job_name
			            ,js.job_name as group_name
			            ,js.job_type
			            ,'' as backup_server_name
			            ,cast(js.log_xml as varchar) as log_messages
			            ,'' as processdetails_xml
			            ,js.job_name as policyname
			            ,'none' as schedulename
			            ,br.type as mediatype
			            ,js.progress
			            ,0 as job_level_log_messages  
                        ,sl.sessionId as is_forced_full
                        ,0 as proprietary_client_type
                        ,'' as vm_key
                    from ""backup.model.jobsessions"" js {2} 
                    join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = js.id
                    left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                    left join backuprepositories br {2} on b.repository_id = br.id
                    left join ""backup.model.backuptasksessions"" bts {2} on js.id = bts.session_id 
                    left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                    where bts.session_id is null
                    and (js.progress < {0} or js.end_time > {1})
		            and js.state in (5,6)
                    and js.job_type not in (18,51,7002,12005,15000,22000,76) -- excluding 'shell run', 'BackupCopy Parent', 'credential test', 'rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            ";

                // Every call site passes the same literal "100" alongside the query text. Every
                // query compares js.progress with {0} and an end_time with {1}, so a row qualifies
                // through either test. The query is handed over unformatted, with its {0}, {1} and
                // {2} placeholders still in it.
                CollectInProgressJobs(connection, dbType, fromDateTime, timeZone, "100", fileCollectionQuery);
                // Returning here keeps the version branches from running a second query against an
                // empty or missing version string. The caller gets the member dictionary as the
                // overload left it.
                return InProgressBackupJobs;

            }
            // Only versions that pass ProductVersion8AndBeyond get a query. For any other value,
            // including one left unset by a tolerated playback failure, the method drops straight
            // to the final return without querying.
            if (VeeamCollectionUtility.ProductVersion8AndBeyond(productVersion))
            {

                // Inside the 8-and-later range, this test splits off the versions below 9.5. The
                // else side then tells 9.x, 10.x and all later versions apart by string prefix
                // alone. For example, "9.5.4" takes the "9." path, "10.0.1" takes the "10." path,
                // and "11.0" or "12.1" fall to the last else.
                if (VeeamCollectionUtility.ProductVersionPriorTo95(productVersion)) // 8.x
                {

                    // The 8.x query has no DISTINCT, no UNION and no BObjects or Hosts join. It
                    // returns no host_name, host_dns_name, is_forced_full, proprietary_client_type
                    // or vm_key columns, and takes job_name from the job session rather than from
                    // Backups. It excludes fewer job types than the v10 and later queries. Only
                    // sessions that have task rows can appear, because task sessions are the
                    // driving table and the job sessions are inner-joined to them.
                    CollectInProgressJobs(connection, dbType, fromDateTime,  timeZone, "100", @"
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
                      ,js.progress
                      ,1 AS job_level_log_messages
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  WHERE (js.progress < {0} OR bts.end_time > {1})
                  AND js.job_type NOT IN (7002,12005,15000,76) -- removing 'Credential Test', 'Rescan', 'Retention' and 'HealthChecks' jobs
            ");
                }


                else
                {
                    // all 9.5 or above products

                    if (productVersion.StartsWith("9.")) //9.x
                    {
                        // This path covers 9.5 and later 9.x versions, since lower ones were split
                        // off above. It adds inner joins to BObjects and Hosts, so a task session
                        // whose object or host row is missing drops out of the result. job_name
                        // now comes from the LEFT JOINed Backups table and is null when a job has
                        // no backup row. The job-type exclusion list and the single-SELECT shape
                        // match the 8.x query.
                        CollectInProgressJobs(connection, dbType, fromDateTime,  timeZone, "100", @"
                SELECT bts.id
                      ,bts.session_id
                      ,bts.creation_time
                      ,bts.object_name
                      ,h.name AS [host_name]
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
                      ,b.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,js.progress
                      ,1 AS job_level_log_messages
                  FROM [Backup.Model.BackupTaskSessions] bts {2}
                  JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  JOIN BObjects bo {2} ON bo.id = bts.object_id
                  JOIN Hosts h {2} ON bo.host_id = h.id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  WHERE (js.progress < {0} OR bts.end_time > {1})
                  AND js.job_type NOT IN (7002,12005,15000,76) -- removing 'Credential Test', 'Rescan', 'Retention' and 'HealthChecks' jobs
            ");
                    }

                    // v10
                    else if (productVersion.StartsWith("10."))
                    {
                        // From v10 the query becomes a UNION of two SELECTs. The added second half
                        // reports job sessions that have no task rows yet, limited to js.state 5
                        // or 6. It fills the task-only columns with NULL and puts js.job_id in the
                        // session_id position. job_level_log_messages is 1 in the first half and 0
                        // in the second, which marks which half a row came from.
                        // proprietary_client_type and vm_key are new, and the exclusion list gains
                        // three codes, plus one more in the second half. UNION also drops rows
                        // that are identical across both halves.
                        CollectInProgressJobs(connection, dbType, fromDateTime,  timeZone, "100", @"
                SELECT bts.id
                        ,bts.session_id
                        ,bts.creation_time
                        ,bts.object_name
                        ,h.name AS [host_name]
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
                        ,b.job_name
                        ,js.job_name AS group_name
                        ,js.job_type
                        ,'' AS backup_server_name
                        ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                        ,'' AS [processdetails_xml]
                        ,js.job_name AS policyName
                        ,'None' AS scheduleName
                        ,br.type AS MediaType
                        ,js.progress
                        ,1 AS job_level_log_messages
                        ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                        ,ISNULL(bo.object_id,'') as [vm_key]
                    FROM [Backup.Model.BackupTaskSessions] bts {2}
                    JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    JOIN BObjects bo {2} ON bo.id = bts.object_id
                    JOIN Hosts h {2} ON bo.host_id = h.id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    WHERE (js.progress < {0} OR bts.end_time > {1})
                    AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            -- Collecting in-progress jobs without child tasks
            UNION
                SELECT js.id
                        ,js.job_id
                        ,js.creation_time
			            ,bjs.source_object_name AS [object_name]
			            ,bjs.source_object_name AS [host_name]
			            ,js.state AS status
                        ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                        ,bjs.session_algorithm AS [session_algorithm]
                        ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
			            ,NULL AS object_id
			            ,js.end_time
                        ,js.operation
                        ,bjs.total_objects
                        ,bjs.processed_objects
                        ,bjs.total_size
                        ,bjs.processed_size          
                        ,NULL AS mode
                        ,js.usn
                        ,bjs.avg_speed
			            ,NULL AS change_tracking
			            ,-1 AS db_instance_id
			            ,b.job_name
			            ,js.job_name AS group_name
			            ,js.job_type
			            ,'' AS backup_server_name
			            ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
			            ,'' AS [processdetails_xml]
			            ,js.job_name AS policyName
			            ,'None' AS scheduleName
			            ,br.type AS MediaType
			            ,js.progress
			            ,0 AS job_level_log_messages  
                        ,0 as proprietary_client_type
                        ,'' as vm_key
                    FROM [Backup.Model.JobSessions] js {2} 
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id = bts.session_id                      
                    WHERE bts.session_id IS NULL
                    AND (js.progress < {0} OR js.end_time > {1})
		            AND js.state IN (5,6)
                    AND js.job_type NOT IN (18,51,7002,12005,15000,22000,76) -- Excluding 'Shell Run', 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            ");
                    }

                    else //v11 & v12
                    {
                        // For v11 and later versions, the dialect is chosen by dbType.
                        // CollectionMethod.SQLServer gets the bracketed text and every other value
                        // gets the PostgreSQL text. Compared with v10, both halves add DISTINCT
                        // and host_dns_name, plus is_forced_full from a LEFT JOIN to SessionLog
                        // rows whose title starts with 'Forcing Active Full'. More than one
                        // matching log row would repeat a task's row, and DISTINCT folds such
                        // identical rows into one. In the PostgreSQL text, each NULL placeholder
                        // is cast to varchar or int, so each UNION column has a single type across
                        // both halves.
                        string queryCollectInProgressJobs = dbType == CollectionMethod.SQLServer
                            ? @"
                SELECT DISTINCT bts.id
                        ,bts.session_id
                        ,bts.creation_time
                        ,bts.object_name
                        ,h.name AS [host_name]
                        ,h.dns_name AS [host_dns_name]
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
                        ,b.job_name
                        ,js.job_name AS group_name
                        ,js.job_type
                        ,'' AS backup_server_name
                        ,CAST(bts.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                        ,'' AS [processdetails_xml]
                        ,js.job_name AS policyName
                        ,'None' AS scheduleName
                        ,br.type AS MediaType
                        ,js.progress
                        ,1 AS job_level_log_messages
                        ,sl.sessionId AS [is_forced_full]
                        ,COALESCE(bo.type,0)     AS [proprietary_client_type]
                        ,ISNULL(bo.object_id,'') as [vm_key]
                    FROM [Backup.Model.BackupTaskSessions] bts {2}
                    JOIN [Backup.Model.JobSessions] js {2} ON js.id = bts.session_id  
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = bts.session_id 
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    JOIN BObjects bo {2} ON bo.id = bts.object_id
                    JOIN Hosts h {2} ON bo.host_id = h.id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                    WHERE (js.progress < {0} OR bts.end_time > {1})
                    AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            -- Collecting in-progress jobs without child tasks
            UNION
                SELECT DISTINCT js.id
                        ,js.job_id
                        ,js.creation_time
			            ,bjs.source_object_name AS [object_name]
			            ,bjs.source_object_name AS [host_name]
			            ,NULL AS [host_dns_name]
			            ,js.state AS status
                        ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                        ,bjs.session_algorithm AS [session_algorithm]
                        ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
			            ,NULL AS object_id
			            ,js.end_time
                        ,js.operation
                        ,bjs.total_objects
                        ,bjs.processed_objects
                        ,bjs.total_size
                        ,bjs.processed_size          
                        ,NULL AS mode
                        ,js.usn
                        ,bjs.avg_speed
			            ,NULL AS change_tracking
			            ,-1 AS db_instance_id
			            ,b.job_name
			            ,js.job_name AS group_name
			            ,js.job_type
			            ,'' AS backup_server_name
			            ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
			            ,'' AS [processdetails_xml]
			            ,js.job_name AS policyName
			            ,'None' AS scheduleName
			            ,br.type AS MediaType
			            ,js.progress
			            ,0 AS job_level_log_messages 
                        ,sl.sessionId AS [is_forced_full]
                        ,0 as [proprietary_client_type]
                        ,'' as [vm_key]
                    FROM [Backup.Model.JobSessions] js {2} 
                    JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id = bts.session_id  
                    LEFT JOIN SessionLog sl {2} ON sl.sessionId = bts.id AND sl.title LIKE 'Forcing Active Full%'
                    WHERE bts.session_id IS NULL
                    AND (js.progress < {0} OR js.end_time > {1})
		            AND js.state IN (5,6)
                    AND js.job_type NOT IN (18,51,7002,12005,15000,22000,76) -- Excluding 'Shell Run', 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            "
                            : @"
                SELECT DISTINCT bts.id
                        ,bts.session_id
                        ,bts.creation_time
                        ,bts.object_name
                        ,h.name as host_name
                        ,h.dns_name as host_dns_name
                        ,bts.status
                        ,cast(bjs.is_full as int) as is_startfull 
                        ,bjs.session_algorithm as session_algorithm
                        ,cast(bts.reason as varchar) as reason
                        ,cast(bts.object_id as varchar) as object_id
                        ,bts.end_time
                        ,bts.operation
                        ,bts.total_objects
                        ,bts.processed_objects
                        ,bts.total_size
                        ,bts.processed_size
                        ,bts.mode
                        ,bts.usn
                        ,bts.avg_speed
                        ,cast(bts.change_tracking as int) as change_tracking
                        ,-1 as db_instance_id
                        ,b.job_name
                        ,js.job_name as group_name
                        ,js.job_type
                        ,'' as backup_server_name
                        ,cast(bts.log_xml as varchar) as log_messages
                        ,'' as processdetails_xml
                        ,js.job_name as policyname
                        ,'none' as schedulename
                        ,br.type as mediatype
                        ,js.progress
                        ,1 as job_level_log_messages
                        ,sl.sessionId as is_forced_full
                        ,COALESCE(bo.type,0)     AS proprietary_client_type
                        ,coalesce(bo.object_id,'') as vm_key
                    from ""backup.model.backuptasksessions"" bts {2}
                    join ""backup.model.jobsessions"" js {2} on js.id = bts.session_id  
                    join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = bts.session_id 
                    left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                    join bobjects bo {2} on bo.id = bts.object_id
                    join hosts h {2} on bo.host_id = h.id
                    left join backuprepositories br {2} on b.repository_id = br.id
                    left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                    where (js.progress < {0} or bts.end_time > {1})
                    AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            -- collecting in-progress jobs without child tasks
            union
                SELECT DISTINCT js.id
                        ,js.job_id
                        ,js.creation_time
			            ,bjs.source_object_name as object_name
			            ,bjs.source_object_name as host_name
			            ,cast(null as varchar) as host_dns_name
			            ,js.state as status
                        ,cast(bjs.is_full as int) as is_startfull 
                        ,bjs.session_algorithm as session_algorithm
                        ,cast(js.reason as varchar) as reason
			            ,cast(null as varchar) as object_id
			            ,js.end_time
                        ,js.operation
                        ,bjs.total_objects
                        ,bjs.processed_objects
                        ,bjs.total_size
                        ,bjs.processed_size          
                        ,cast(null as int) as mode
                        ,js.usn
                        ,bjs.avg_speed
			            ,cast(null as int) as change_tracking
			            ,-1 as db_instance_id
			            ,b.job_name
			            ,js.job_name as group_name
			            ,js.job_type
			            ,'' as backup_server_name
			            ,cast(js.log_xml as varchar) as log_messages
			            ,'' as processdetails_xml
			            ,js.job_name as policyname
			            ,'none' as schedulename
			            ,br.type as mediatype
			            ,js.progress
			            ,0 as job_level_log_messages  
                        ,sl.sessionId as is_forced_full
                        ,0 as proprietary_client_type
                        ,'' as vm_key
                    from ""backup.model.jobsessions"" js {2} 
                    join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = js.id
                    left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                    left join backuprepositories br {2} on b.repository_id = br.id
                    left join ""backup.model.backuptasksessions"" bts {2} on js.id = bts.session_id 
                    left join sessionlog sl on sl.sessionId = bts.id and sl.title like 'Forcing Active Full%'
                    where bts.session_id is null
                    and (js.progress < {0} or js.end_time > {1})
		            and js.state in (5,6)
                    and js.job_type not in (18,51,7002,12005,15000,22000,76) -- excluding 'shell run', 'BackupCopy Parent', 'credential test', 'rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
            ";
                        // This is the only version call site that passes a query chosen at run
                        // time. It hands over the same "100" value, start time and time zone as
                        // the other branches.
                        CollectInProgressJobs(connection, dbType, fromDateTime,  timeZone, "100", queryCollectInProgressJobs);
                    }
                }
            }

            // Every path except the early playback return ends here, whether or not a query ran.
            // The caller receives the member dictionary itself rather than a fresh one, so what it
            // contains depends on how the overload and any earlier calls filled it.
            return InProgressBackupJobs;
        }
    }
}
