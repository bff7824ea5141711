/*
 * Collects backup job sessions that ended inside a UTC time window. They come from the backup
 * server's SQL Server or PostgreSQL database, or in playback capture mode from captured tables,
 * and every result set is handed to ReadJobs. Retry jobs are gathered first. Then each
 * caller-supplied BackupJobQuerySpec runs in order. Then, for all-session collection when
 * ProductVersionPriorTo95 is false, a version-chosen query for sessions that have no task rows
 * plus restores runs, followed for the two newest branches by an optional configuration-job query.
 * All reads share one fileCopyJobs dictionary and one running taskCount; afterwards copy-job
 * messages are attached, warning jobs are validated and everything is flushed, in that order.
 */
using Selrifen.ManagedAPI;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace Veeam.VeeamFetch
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// fromDateTime and toDateTime are read as UTC instants and shifted into timeZone before
        /// they reach SQL. queries may contain null entries, which are skipped. Outside playback,
        /// the no-task step at the end reuses the command built by the last spec that ran. It
        /// therefore needs at least one spec with a non-empty SqlCommandFormat in this call,
        /// because cmd is still null otherwise.
        /// </summary>
        public void CollectRegularBackupJobs(DbConnection connection, GalveDex.CollectionMethod dbType, DateTime fromDateTime, DateTime toDateTime, TimeZoneInfo timeZone, params BackupJobQuerySpec[] queries)
        {
            Logger.LogInfo("Collecting regular backup jobs");
            // dbType picks the date literal format, the table-hint value and, for the two newest
            // branches, the SQL dialect. The trailing newline leaves a blank line after this entry
            // in the log.
            Logger.LogInfo(string.Format("DbType: {0}\n", dbType));

            // ConvertTimeFromUtc treats the value as UTC and shifts it into the zone. For example,
            // 10:00 UTC in a zone at UTC+2 becomes 12:00, and the SQL filters compare js.end_time
            // against that shifted value, not against the UTC input. A DateTime whose Kind is
            // Local makes ConvertTimeFromUtc throw ArgumentException, so callers must pass Utc or
            // Unspecified values.
            var normalizedFromDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, timeZone);
            // Every query below uses >= on the lower bound and <= on this upper bound, so a
            // session ending exactly on either bound is included. If from is later than to, the
            // window is empty and the queries return no rows.
            var normalizedToDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, timeZone);

            // Declared outside the loop because the no-task reads after the loop reuse whatever
            // command the last spec created and only replace its CommandText. In playback it is
            // never assigned and stays null throughout.
            DbCommand cmd = null;
            // Shared by every ReadJobs call in this method and keyed by job Guid. After all reads
            // it is walked to attach copy-job messages to the backup job with the same Guid.
            var fileCopyJobs = new Dictionary<Guid, FileCopyJob>();
            // Passed by ref to every ReadJobs call, so it keeps a running total across the spec
            // reads and the no-task reads. It is logged once at the end.
            int taskCount = 0;

            // Gets the raw UTC bounds rather than the normalized ones, together with timeZone, so
            // any zone handling for retry jobs happens inside CollectRetryJobs. It does not
            // receive fileCopyJobs or taskCount, so its rows are not part of the count logged at
            // the end.
            CollectRetryJobs(connection, dbType, fromDateTime, toDateTime, timeZone);

            // Specs run in array order, each through its own command and reader. An empty array
            // skips this loop entirely, which leaves cmd null for the no-task step.
            foreach (var spec in queries)
            {
                // A null entry or a spec without a SQL format is skipped silently instead of
                // throwing. A params call that mixes real specs with nulls therefore still runs
                // the real ones.
                if(spec == null || string.IsNullOrEmpty(spec.SqlCommandFormat)) continue;
                // The && chain consults IsTableExists only in playback and only for specs flagged
                // SkipInPlaybackIfTableMissing. Such a spec is skipped when its capture table is
                // absent, whereas an unflagged spec still goes on to GetReader even if its table
                // is missing.
                if(_captureMode == Selrifen.Capture.Capture.Playback && spec.SkipInPlaybackIfTableMissing && !_dbCaptureUtil.IsTableExists(spec.CaptureTableName)) continue;

                // Logged in both modes, even though in playback no SQL is actually sent to a
                // database.
                Logger.LogInfo("veeam: Running SQL query...\n");

                // Reset on every pass, so GetReader receives null whenever no live command is
                // built for the current spec.
                cmd = null;
                // Only live collection builds SQL. In playback, cmd stays null and GetReader is
                // given only the spec's capture table name.
                if (_captureMode != Selrifen.Capture.Capture.Playback)
                {
                    // The raw format passes through GetSqlBackupCommandFormat before its
                    // placeholders are filled. Because string.Format follows, any literal brace in
                    // the resulting SQL would have to be doubled, or Format throws
                    // FormatException.
                    var sql = GetSqlBackupCommandFormat(spec.SqlCommandFormat);

                    // The command is created on the caller's connection, which is not opened here,
                    // so the caller must supply a connection that can already execute commands.
                    cmd = connection.CreateCommand();
                    // The placeholders are {0}, the lower bound, and {1}, the upper bound, both
                    // rendered by DateTimeToSqlString for the dbType dialect. {2} is filled from
                    // GetNoLockValueForBackupDataCollection(dbType). In the texts below, {2} sits
                    // directly after table aliases as a hint slot, so whatever value it returns is
                    // pasted after each such table reference.
                    cmd.CommandText = string.Format(sql, DateTimeToSqlString(normalizedFromDateTime, dbType), DateTimeToSqlString(normalizedToDateTime, dbType), GetNoLockValueForBackupDataCollection(dbType));

                    Logger.LogInfo("veeam: Fetching job tasks...\n");
                    // The full SQL with the filled-in bounds is written to the log, so the exact
                    // window a spec queried can be read back from a run's log.
                    Logger.LogInfo(cmd.CommandText);
                }

                Logger.LogInfo("Reading backup job result set...");
                // GetReader receives the live command, or null in playback, plus the capture table
                // name. The using block disposes the reader before the next spec reuses the
                // connection; SqlClient without MARS and Npgsql reject a second command while a
                // reader on the same connection is still open.
                using (var reader = GetReader(cmd, spec.CaptureTableName))
                {
                    // ReadJobs adds to the shared fileCopyJobs and increments taskCount through
                    // ref. The spec's capture table name is passed on as well.
                    ReadJobs(reader, timeZone, fileCopyJobs, ref taskCount, spec.CaptureTableName);
                }
            }

            // Stays empty unless live collection reaches the 11 branch or the final branch with
            // backup configuration job collection set to Yes. Its emptiness later decides whether
            // a second no-task read runs. In playback the assignments are never reached, so that
            // extra read never happens.
            var noTaskSessionQuery = string.Empty;
            // No-task sessions and restores are only queried when all sessions are collected, and only
            // when the product version is not earlier than 9.5.
            if (_jobSessionTypes == GalveDex.JobSessionTypes.AllSessions && !VeeamCollectionUtility.ProductVersionPriorTo95(productVersion))
            {
                // In playback no SQL text is chosen and cmd is null from the loop. The read after
                // this block still runs, and it draws on RegularJobNoTaskSessionCaptureTableName.
                if (_captureMode != Selrifen.Capture.Capture.Playback)
                {
                    Logger.LogInfo("veeam: Running No Task session SQL query...\n");

                    // Every branch below assigns this, because the final else catches any version
                    // string the earlier tests do not match.
                    var noTaskSessionQueryFormat = "";

                    // Veeam - version 9.x
                    if (productVersion.StartsWith("9.") && !productVersion.StartsWith("9.0"))
                    {
                        // Chosen for version strings starting "9." but not "9.0"; for example,
                        // "9.5.4" matches and "9.0.1" does not. The first part keeps backup
                        // sessions with no BackupTaskSessions row (LEFT JOIN plus session_id IS
                        // NULL). The second keeps restore sessions with no RestoreTaskSessions
                        // row, requiring progress 100 only for types 4 and 5. UNION pairs columns
                        // by position and drops duplicate rows, so both parts must keep identical
                        // column counts and order; restore-only gaps are filled with constants.
                        // The text is T-SQL whatever dbType is.
                        noTaskSessionQueryFormat =
                        @"
                SELECT js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
                      ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                      ,bjs.session_algorithm AS [session_algorithm]
                      ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                      ,js.operation
                      ,bjs.total_objects
                      ,bjs.processed_objects
                      ,bjs.total_size
                      ,bjs.processed_size
                      ,bjs.read_size
                      ,bjs.stored_size
                      ,bjs.backup_total_size
                      ,js.usn
                      ,bjs.avg_speed
                      ,b.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,NULL AS clientName
                      ,0 AS job_level_log_messages  
                  FROM [Backup.Model.JobSessions] js {2} 
                  JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id = bts.session_id 
                  WHERE bts.session_id IS NULL
                  AND js.end_time >= {0} AND js.end_time <= {1}
                  AND js.job_type NOT IN (7002,12005,15000,76) -- removing 'Credential Test', 'Rescan', 'Retention' and 'Healthchecks' jobs
                -- restores
                UNION                
                SELECT js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
                      ,0 AS [is_startfull]  
                      ,0 AS [session_algorithm]
                      ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                      ,js.operation
                      ,0 AS 'total_objects'     -- not available for restores
                      ,0 AS 'processed_objects' -- not available for restores
                      ,ISNULL(OIBs.[bytecount],0) AS 'total_size'      
	                  ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'read_size'
                      ,0 AS 'stored_size'
                      ,0 AS 'backup_total_size'
                      ,js.usn
                      ,0 AS 'avg_speed'         -- not available for restores
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,rjs.oib_display_name AS clientName
                      ,0 AS job_level_log_messages
	            FROM [Backup.Model.JobSessions] js {2}   
	            JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = js.id
	            LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON rts.session_id = rjs.id
	            LEFT JOIN BObjects bo {2} on bo.id = rts.object_id
	            LEFT JOIN BJobs j {2} ON j.id = js.job_id
	            LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id	    
                LEFT JOIN Hosts h {2} ON bo.host_id = h.id
                CROSS APPLY
                (
                    SELECT MAX(oibs.approx_size) AS [bytecount]
                    FROM [Backup.Model.OIBs] oibs {2} 
                    WHERE rts.object_id = oibs.object_id
                ) OIBs
	            WHERE 1=1
	            AND rts.session_id IS NULL
                AND ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,25,29,48)) -- job with these types never sets progress field                
                AND js.end_time >= {0} AND js.end_time <= {1}";
                    }

                    // Veeam - 10.x
                    else if (productVersion.StartsWith("10."))
                    {
                        // Chosen for version strings starting "10.". It keeps the two-part shape
                        // of the 9.x text and adds creation date, options, schedule, full and
                        // incremental tape pool options, and root job name and id taken from
                        // BJobs. Its tape joins carry no {2} slot. CROSS APPLY over MAX without
                        // GROUP BY always yields one row, so a restore with no matching OIB is
                        // kept and ISNULL reports 0 bytes. If the OIB rows have approx_size 5 and
                        // 7, both total_size and processed_size report 7. The text is T-SQL only.
                        noTaskSessionQueryFormat =
                        @"
                    SELECT js.id
                          ,js.job_id
                          ,js.creation_time
                          ,js.end_time
                          ,js.result
                          ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                          ,bjs.session_algorithm AS [session_algorithm]
                          ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                          ,js.operation
                          ,bjs.total_objects
                          ,bjs.processed_objects
                          ,bjs.total_size
                          ,bjs.processed_size
                          ,bjs.read_size
                          ,bjs.stored_size
                          ,bjs.backup_total_size
                          ,js.usn
                          ,bjs.avg_speed
                          ,b.job_name
                          ,js.job_name AS group_name
                          ,js.job_type
                          ,'' AS backup_server_name
                          ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                          ,'' AS [processdetails_xml]
                          ,js.job_name AS policyName
                          ,'None' AS scheduleName
                          ,br.type AS MediaType
                          ,j.creation_date AS creationDate
                          ,CAST(j.options AS NVARCHAR(MAX)) AS options
                          ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                          ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                          ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                          ,0 AS job_level_log_messages
                          ,j.name AS [root_job_name]
                          ,j.id AS [root_job_id]
                      FROM [Backup.Model.JobSessions] js {2} 
                          JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                          LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                          LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                          LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id= bts.session_id 
                          LEFT JOIN BJobs j {2} ON j.id = js.job_id
                          LEFT JOIN [Tape.jobs] tpj ON tpj.id = js.job_id
                          LEFT JOIN [Tape.media_pools] mdpf ON mdpf.id = tpj.full_mediapool_id
                          LEFT JOIN [Tape.media_pools] mdpi ON mdpi.id = tpj.incremental_mediapool_id
                      WHERE bts.session_id IS NULL
                        AND js.end_time >= {0} AND js.end_time <= {1}
                        AND js.job_type NOT IN (7002,12005,15000,76) -- removing 'Credential Test', 'Rescan', 'Retention' and 'HealthChecks' jobs
                 -- restores
                 UNION
                    SELECT js.id
                    ,js.job_id
                    ,js.creation_time
                    ,js.end_time
                    ,js.result
                    ,0 AS [is_startfull]  
                    ,0 AS [session_algorithm]
                    ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                    ,js.operation
                    ,0 AS 'total_objects'     -- not available for restores
		            ,0 AS 'processed_objects' -- not available for restores
		            ,ISNULL(OIBs.[bytecount],0) AS 'total_size'      
					,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
		            ,0 AS 'read_size'		  -- not available for restores		
		            ,0 AS 'stored_size'		  -- not available for restores
		            ,0 AS 'backup_total_size' -- not available for restores
		            ,js.usn					  -- not available for restores	
		            ,0 AS 'avg_speed'         -- not available for restores
                    ,js.job_name
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                    ,'' AS [processdetails_xml]
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date AS creationDate
                    ,CAST(j.options AS NVARCHAR(MAX)) AS options
                    ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                    ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                    ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                    ,0 AS job_level_log_messages
                    ,j.name AS [root_job_name]
                    ,j.id AS [root_job_id]
                FROM [Backup.Model.JobSessions] js {2} 
                    JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = js.id
                    LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                    LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                    LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON js.id = rts.session_id 
                    LEFT JOIN BJobs j {2} ON j.id = js.job_id
                    LEFT JOIN [Tape.jobs] tpj ON tpj.id = js.job_id
                    LEFT JOIN [Tape.media_pools] mdpf ON mdpf.id = tpj.full_mediapool_id
                    LEFT JOIN [Tape.media_pools] mdpi ON mdpi.id = tpj.incremental_mediapool_id
                    CROSS APPLY
                    (
                        SELECT MAX(oibs.approx_size) AS [bytecount]
                        FROM [Backup.Model.OIBs] oibs {2} 
                        WHERE rts.object_id = oibs.object_id
                    ) OIBs
                WHERE rts.session_id IS NULL
	                AND ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,25,29,48)) -- job in these type never sets progress field
                    AND js.end_time >= {0} AND js.end_time <= {1}";
                    }
                    // Veeam 11
                    else if (productVersion.StartsWith("11."))
                    {
                        // Picks the dialect by dbType: SQLServer gets the T-SQL text, and any
                        // other value gets the PostgreSQL text after the colon. Compared with
                        // 10.x, schedule and schedule_enabled come from the parent job when it has
                        // them. backup_policy_tag, clientName from source_object_name,
                        // vendor_client and vendor_target are added, two more job types are
                        // excluded, and restore sizes are looked up by rjs.oib_id. The PostgreSQL
                        // text quotes dotted table names (written as doubled quotes in this
                        // verbatim string) and uses || and LEFT JOIN LATERAL ... LIMIT 1 where
                        // T-SQL uses + and OUTER APPLY TOP 1. Its unquoted aliases fold to lower
                        // case.
                        noTaskSessionQueryFormat = dbType == GalveDex.CollectionMethod.SQLServer ?
                        @"
                    SELECT js.id
                          ,js.job_id
                          ,js.creation_time
                          ,js.end_time
                          ,js.result
                          ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                          ,bjs.session_algorithm AS [session_algorithm]
                          ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                          ,js.operation
                          ,bjs.total_objects
                          ,bjs.processed_objects
                          ,bjs.total_size
                          ,bjs.processed_size
                          ,bjs.read_size
                          ,bjs.stored_size
                          ,bjs.backup_total_size
                          ,js.usn
                          ,bjs.avg_speed
                          ,b.job_name
                          ,js.job_name AS group_name
                          ,js.job_type
                          ,'' AS backup_server_name
                          ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                          ,'' AS [processdetails_xml]
                          ,js.job_name AS policyName
                          ,'None' AS scheduleName
                          ,br.type AS MediaType
                          ,j.creation_date_utc AS creationDate
                          ,CAST(j.options AS NVARCHAR(MAX)) AS options
                          ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                          ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                          ,j.backup_policy_tag
                          ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                          ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                          ,bjs.source_object_name as clientName
                          ,0 AS job_level_log_messages
                          ,j.name AS [root_job_name]
                          ,j.id AS [root_job_id]
                          ,vc.vendor_client AS [vendor_client]
                          ,COALESCE(br.name, mdpf.name, rba.name) AS [vendor_target]
                      FROM [Backup.Model.JobSessions] js {2}
                          JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                          LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                          LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                          LEFT JOIN BackupRepositories rba {2} ON js.job_name = rba.name + ' Archiving'
                          LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id= bts.session_id 
                          LEFT JOIN BJobs j {2} ON j.id = js.job_id
                          LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                          LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                          LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                          LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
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
                      WHERE bts.session_id IS NULL
                        AND js.end_time >= {0} AND js.end_time <= {1}
                        AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
                    -- restores
                    UNION
					SELECT js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
					  ,0 AS [is_startfull]                             -- not available for restores
                      ,0 AS [session_algorithm]                        -- not available for restores
                      ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                      ,js.operation
					  ,0 AS 'total_objects'                            -- not available for restores
                      ,0 AS 'processed_objects'                        -- not available for restores
					  ,ISNULL(OIBs.[bytecount],0) AS 'total_size'      
					  ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'read_size'                                -- not available for restores
                      ,0 AS 'stored_size'                              -- not available for restores
                      ,0 AS 'backup_total_size'                        -- not available for restores
                      ,js.usn
                      ,0 AS 'avg_speed'                                -- not available for restores
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,rjs.oib_display_name as clientName
                      ,0 AS job_level_log_messages  
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,NULL AS [vendor_client]
                      ,NULL AS [vendor_target]
                  FROM [Backup.Model.JobSessions] js {2} 
                  JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = js.id
                  LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON js.id= rts.session_id 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
				  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
				  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rjs.oib_id = oibs.id
                  ) OIBs 
                  WHERE rts.session_id IS NULL
				  AND ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,25,29,48)) -- job with these types never sets progress field                  
                  AND js.end_time >= {0} AND js.end_time <= {1}
                  OPTION(RECOMPILE)  " : // Postgres
                                                   @"
                    select js.id
                          ,js.job_id
                          ,js.creation_time
                          ,js.end_time
                          ,js.result
                          ,cast(bjs.is_full as int) as is_startfull 
                          ,bjs.session_algorithm as session_algorithm
                          ,cast(js.reason as varchar) as reason
                          ,js.operation
                          ,bjs.total_objects
                          ,bjs.processed_objects
                          ,bjs.total_size
                          ,bjs.processed_size
                          ,bjs.read_size
                          ,bjs.stored_size
                          ,bjs.backup_total_size
                          ,js.usn
                          ,bjs.avg_speed
                          ,b.job_name
                          ,js.job_name as group_name
                          ,js.job_type
                          ,'' as backup_server_name
                          ,cast(js.log_xml as varchar) as log_messages
                          ,'' as processdetails_xml
                          ,js.job_name as policyname
                          ,'none' as schedulename
                          ,br.type as mediatype
                          ,j.creation_date_utc as creationdate
                          ,cast(j.options as varchar) as options
                          ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                          ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                          ,j.backup_policy_tag
                          ,cast(mdpf.options as varchar) as full_backup_tape_options
                          ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                          ,bjs.source_object_name as clientname
                          ,0 as job_level_log_messages
                          ,j.name as root_job_name
                          ,j.id as root_job_id
                          ,vc.vendor_client as vendor_client
                          ,coalesce(br.name, mdpf.name, rba.name) as vendor_target
                      from ""backup.model.jobsessions"" js {2}
                          join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = js.id
                          left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                          left join backuprepositories br {2} on b.repository_id = br.id
                          left join backuprepositories rba {2} on js.job_name = rba.name || ' Archiving'
                          left join ""backup.model.backuptasksessions"" bts {2} on js.id= bts.session_id
                          left join bjobs j {2} on j.id = js.job_id
                          left join bjobs parentj {2} on parentj.id = j.parent_job_id
                          left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                          left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                          left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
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
                      where bts.session_id is null
                        and js.end_time >= {0} and js.end_time <= {1}
                        AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthCheck' jobs
                    -- restores
                    union
					select js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
					  ,0 as is_startfull                             -- not available for restores
                      ,0 as session_algorithm                        -- not available for restores
                      ,cast(js.reason as varchar) as reason
                      ,js.operation
					  ,0 as total_objects                            -- not available for restores
                      ,0 as processed_objects                        -- not available for restores
					  ,coalesce(oibs.""bytecount"",0) as total_size      
					  ,coalesce(oibs.""bytecount"",0) as processed_size  
                      ,0 as read_size                                -- not available for restores
                      ,0 as stored_size                              -- not available for restores
                      ,0 as backup_total_size                        -- not available for restores
                      ,js.usn
                      ,0 as avg_speed                                -- not available for restores
                      ,js.job_name
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(js.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,br.type as mediatype
                      ,j.creation_date_utc as creationdate
                      ,cast(j.options as varchar) as options
                      ,cast(j.schedule as varchar) as schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,rjs.oib_display_name as clientname
                      ,0 as job_level_log_messages  
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,NULL as vendor_client
                      ,NULL as vendor_target
                  from ""backup.model.jobsessions"" js {2} 
                  join ""backup.model.restorejobsessions"" rjs {2} on rjs.id = js.id
                  left join ""backup.model.restoretasksessions"" rts {2} on js.id= rts.session_id 
                  left join bjobs j {2} on j.id = js.job_id
				  left join backuprepositories br {2} on j.repository_id = br.id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
				  inner join lateral
                  (
                     select max(oibs.approx_size) as bytecount
                     from ""backup.model.oibs"" oibs {2} 
                     where rjs.oib_id = oibs.id
                  ) oibs on true
                  where rts.session_id is null
				  and ((js.job_type in (4,5) and js.progress = 100) or js.job_type in (10,11,13,25,29,48)) -- job with these types never sets progress field                  
                  and js.end_time >= {0} and js.end_time <= {1}";

                        // adding additional query for backup configuration job
                        if (_collectBackupConfigurationJobs == GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes)
                        {
                            // Built only for 11.x with configuration job collection set to Yes,
                            // and run as a separate read after the main no-task query rather than
                            // UNIONed into it. It selects every session of job_type 100 in the
                            // window without any task-session anti-join, reporting zero for all
                            // count and size columns. The T-SQL text returns '' for clientName and
                            // job_level_log_messages where the PostgreSQL text returns NULL.
                            // Neither text has vendor_client or vendor_target, so this result set
                            // is narrower than the main one.
                            noTaskSessionQuery = dbType == GalveDex.CollectionMethod.SQLServer ?
                            @"            
                SELECT 
	            	js.id
	                ,js.job_id
	                ,js.creation_time
	                ,js.end_time
	                ,js.result
	                ,0 AS is_startfull
	                ,0 AS session_algorithm
	                ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
	                ,js.operation
	                ,0 AS total_objects
	                ,0 AS processed_objects
	                ,0 AS total_size
	                ,0 AS processed_size
	                ,0 AS read_size
	                ,0 AS stored_size
	                ,0 AS backup_total_size
	                ,js.usn
	                ,0 AS avg_speed
	                ,b.job_name
	                ,js.job_name AS group_name
	                ,js.job_type
	                ,'' AS backup_server_name
	                ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
	                ,'' AS [processdetails_xml]
	                ,js.job_name AS policyName
	                ,'None' AS scheduleName
	                ,br.type AS MediaType
	                ,j.creation_date_utc AS creationDate
	                ,CAST(j.options AS NVARCHAR(MAX)) AS options
	                ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
	                ,j.schedule_enabled
	                ,j.backup_policy_tag
	                ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
	                ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
	                ,'' AS clientName
	                ,'' AS job_level_log_messages
	                ,j.name AS [root_job_name]
	                ,j.id AS [root_job_id]
            FROM [Backup.Model.JobSessions] js {2}  
                LEFT JOIN [Backup.Model.Backups] b {2}  ON b.job_id = js.job_id
                LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                LEFT JOIN BJobs j {2} ON j.id = js.job_id
                LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
            WHERE js.end_time >= {0} AND js.end_time <= {1}
            AND js.job_type = 100 -- Backup Configuration Job
            OPTION(RECOMPILE)  " :
                            @"          
                SELECT 
                    js.id
                    ,js.job_id
                    ,js.creation_time
                    ,js.end_time
                    ,js.result
                    ,0 AS is_startfull
                    ,0 AS session_algorithm
                    ,CAST(js.reason AS varchar) AS reason
                    ,js.operation
                    ,0 AS total_objects
                    ,0 AS processed_objects
                    ,0 AS total_size
                    ,0 AS processed_size
                    ,0 AS read_size
                    ,0 AS stored_size
                    ,0 AS backup_total_size
                    ,js.usn
                    ,0 AS avg_speed
                    ,b.job_name
                    ,js.job_name AS group_name
                    ,js.job_type
                    ,'' AS backup_server_name
                    ,CAST(js.log_xml AS varchar) AS log_messages
                    ,'' AS processdetails_xml
                    ,js.job_name AS policyName
                    ,'None' AS scheduleName
                    ,br.type AS MediaType
                    ,j.creation_date_utc AS creationDate
                    ,CAST(j.options AS varchar) AS options
                    ,CAST(j.schedule AS varchar) AS schedule
                    ,j.schedule_enabled
                    ,j.backup_policy_tag
                    ,CAST(mdpf.options AS varchar) AS full_backup_tape_options
                    ,CAST(mdpi.options AS varchar) AS incremental_backup_tape_options
                    ,NULL AS clientName
                    ,NULL AS job_level_log_messages
                    ,j.name AS root_job_name
                    ,j.id AS root_job_id
            from ""backup.model.jobsessions"" js {2}
                left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                left join backuprepositories br {2} on b.repository_id = br.id
                left join bjobs j {2} on j.id = js.job_id
                left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
            where js.end_time >= {0} AND js.end_time <= {1}
            and js.job_type = 100 -- Backup Configuration Job";
                        }
                    }
                    else // Veeam - 12.x
                    {
                        // Reached by every version string not matched above. It keeps the 11.x
                        // shape and adds immutability_enabled from the repository's
                        // ImmutabilitySettings row, giving 0 or false when no row exists and
                        // always for restores. vendor_target takes the backup repository name,
                        // else the full-backup media pool name, else the repository whose name
                        // plus " Archiving" equals the session's job name. vendor_client orders
                        // non-null names first, then the job's own rows before its parent's, then
                        // alphabetically; a job without names whose parent has "B" and "A" yields
                        // "A".
                        noTaskSessionQueryFormat = dbType == GalveDex.CollectionMethod.SQLServer ?
                        @"
                    SELECT js.id
                          ,js.job_id
                          ,js.creation_time
                          ,js.end_time
                          ,js.result
                          ,CAST(bjs.is_full AS INT) AS [is_startfull] 
                          ,bjs.session_algorithm AS [session_algorithm]
                          ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                          ,js.operation
                          ,bjs.total_objects
                          ,bjs.processed_objects
                          ,bjs.total_size
                          ,bjs.processed_size
                          ,bjs.read_size
                          ,bjs.stored_size
                          ,bjs.backup_total_size
                          ,js.usn
                          ,bjs.avg_speed
                          ,b.job_name
                          ,js.job_name AS group_name
                          ,js.job_type
                          ,'' AS backup_server_name
                          ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                          ,'' AS [processdetails_xml]
                          ,js.job_name AS policyName
                          ,'None' AS scheduleName
                          ,br.type AS MediaType
                          ,j.creation_date_utc AS creationDate
                          ,CAST(j.options AS NVARCHAR(MAX)) AS options
                          ,CAST(COALESCE(parentj.schedule, j.schedule) AS NVARCHAR(MAX)) AS schedule
                          ,COALESCE(parentj.schedule_enabled, j.schedule_enabled) AS schedule_enabled
                          ,j.backup_policy_tag
                          ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                          ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                          ,bjs.source_object_name as clientName
                          ,0 AS job_level_log_messages
                          ,j.name AS [root_job_name]
                          ,j.id AS [root_job_id]
                          ,ISNULL(bri.immutability_enabled, 0) immutability_enabled
                          ,vc.vendor_client AS [vendor_client]
                          ,COALESCE(br.name, mdpf.name, rba.name) AS [vendor_target]
                      FROM [Backup.Model.JobSessions] js {2}
                          JOIN [Backup.Model.BackupJobSessions] bjs {2} ON bjs.id = js.id
                          LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                          LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                          LEFT JOIN [BackupRepositories.ImmutabilitySettings] bri {2} ON br.id = bri.repository_id
                          LEFT JOIN BackupRepositories rba {2} ON js.job_name = rba.name + ' Archiving'
                          LEFT JOIN [Backup.Model.BackupTaskSessions] bts {2} ON js.id= bts.session_id 
                          LEFT JOIN BJobs j {2} ON j.id = js.job_id
                          LEFT JOIN BJobs parentj {2} ON parentj.id = j.parent_job_id
                          LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                          LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                          LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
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
                      WHERE bts.session_id IS NULL
                        AND js.end_time >= {0} AND js.end_time <= {1}
                        AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthChecks' jobs
                    -- restores
                    
                    UNION
					
                    SELECT js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
					  ,0 AS [is_startfull]                             -- not available for restores
                      ,0 AS [session_algorithm]                        -- not available for restores
                      ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
                      ,js.operation
					  ,0 AS 'total_objects'                            -- not available for restores
                      ,0 AS 'processed_objects'                        -- not available for restores
					  ,ISNULL(OIBs.[bytecount],0) AS 'total_size'      
					  ,ISNULL(OIBs.[bytecount],0) AS 'processed_size'  
                      ,0 AS 'read_size'                                -- not available for restores
                      ,0 AS 'stored_size'                              -- not available for restores
                      ,0 AS 'backup_total_size'                        -- not available for restores
                      ,js.usn
                      ,0 AS 'avg_speed'                                -- not available for restores
                      ,js.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
                      ,'' AS [processdetails_xml]
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
                      ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
                      ,rjs.oib_display_name as clientName
                      ,0 AS job_level_log_messages  
                      ,j.name AS [root_job_name]
                      ,j.id AS [root_job_id]
                      ,0 immutability_enabled                       -- not available for restores
                      ,NULL AS [vendor_client]
                      ,NULL AS [vendor_target]
                  FROM [Backup.Model.JobSessions] js {2} 
                  JOIN [Backup.Model.RestoreJobSessions] rjs {2} ON rjs.id = js.id
                  LEFT JOIN [Backup.Model.RestoreTaskSessions] rts {2} ON js.id= rts.session_id 
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
				  LEFT JOIN BackupRepositories br {2} ON j.repository_id = br.id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
				  CROSS APPLY
                  (
                     SELECT MAX(oibs.approx_size) AS [bytecount]
                     FROM [Backup.Model.OIBs] oibs {2} 
                     WHERE rjs.oib_id = oibs.id
                  ) OIBs 
                  WHERE rts.session_id IS NULL
				  AND ((js.job_type IN (4,5) AND js.progress = 100) OR js.job_type IN (10,11,13,25,29,48)) -- job with these types never sets progress field                  
                  AND js.end_time >= {0} AND js.end_time <= {1}
                  OPTION(RECOMPILE)  " : // Postgres
                                                   @"
                    select js.id
                          ,js.job_id
                          ,js.creation_time
                          ,js.end_time
                          ,js.result
                          ,cast(bjs.is_full as int) as is_startfull 
                          ,bjs.session_algorithm as session_algorithm
                          ,cast(js.reason as varchar) as reason
                          ,js.operation
                          ,bjs.total_objects
                          ,bjs.processed_objects
                          ,bjs.total_size
                          ,bjs.processed_size
                          ,bjs.read_size
                          ,bjs.stored_size
                          ,bjs.backup_total_size
                          ,js.usn
                          ,bjs.avg_speed
                          ,b.job_name
                          ,js.job_name as group_name
                          ,js.job_type
                          ,'' as backup_server_name
                          ,cast(js.log_xml as varchar) as log_messages
                          ,'' as processdetails_xml
                          ,js.job_name as policyname
                          ,'none' as schedulename
                          ,br.type as mediatype
                          ,j.creation_date_utc as creationdate
                          ,cast(j.options as varchar) as options
                          ,cast(coalesce(parentj.schedule, j.schedule) as varchar) as schedule
                          ,coalesce(parentj.schedule_enabled, j.schedule_enabled) as schedule_enabled
                          ,j.backup_policy_tag
                          ,cast(mdpf.options as varchar) as full_backup_tape_options
                          ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                          ,bjs.source_object_name as clientname
                          ,0 as job_level_log_messages
                          ,j.name as root_job_name
                          ,j.id as root_job_id
                          ,coalesce(bri.immutability_enabled, false) immutability_enabled
                          ,vc.vendor_client as vendor_client
                          ,coalesce(br.name, mdpf.name, rba.name) as vendor_target
                      from ""backup.model.jobsessions"" js {2} 
                          join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = js.id
                          left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                          left join backuprepositories br {2} on b.repository_id = br.id
                          left join ""backuprepositories.immutabilitysettings"" bri {2} on br.id = bri.repository_id
                          left join backuprepositories rba {2} on js.job_name = rba.name || ' Archiving'
                          left join ""backup.model.backuptasksessions"" bts {2} on js.id= bts.session_id 
                          left join bjobs j {2} on j.id = js.job_id
                          left join bjobs parentj {2} on parentj.id = j.parent_job_id
                          left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                          left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                          left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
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
                      where bts.session_id is null
                        and js.end_time >= {0} and js.end_time <= {1}
                        AND js.job_type NOT IN (51,7002,12005,15000,22000,76) -- Excluding 'BackupCopy Parent', 'Credential Test', 'Rescan', 'Retention', 'Transform' and 'HealthChecks' jobs
                    -- restores
                    
                    union
					
                    select js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
					  ,0 as is_startfull                             -- not available for restores
                      ,0 as session_algorithm                        -- not available for restores
                      ,cast(js.reason as varchar) as reason
                      ,js.operation
					  ,0 as total_objects                            -- not available for restores
                      ,0 as processed_objects                        -- not available for restores
					  ,coalesce(oibs.""bytecount"",0) as total_size      
					  ,coalesce(oibs.""bytecount"",0) as processed_size  
                      ,0 as read_size                                -- not available for restores
                      ,0 as stored_size                              -- not available for restores
                      ,0 as backup_total_size                        -- not available for restores
                      ,js.usn
                      ,0 as avg_speed                                -- not available for restores
                      ,js.job_name
                      ,js.job_name as group_name
                      ,js.job_type
                      ,'' as backup_server_name
                      ,cast(js.log_xml as varchar) as log_messages
                      ,'' as processdetails_xml
                      ,js.job_name as policyname
                      ,'none' as schedulename
                      ,br.type as mediatype
                      ,j.creation_date_utc as creationdate
                      ,cast(j.options as varchar) as options
                      ,cast(j.schedule as varchar) as schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(mdpf.options as varchar) as full_backup_tape_options
                      ,cast(mdpi.options as varchar) as incremental_backup_tape_options
                      ,rjs.oib_display_name as clientname
                      ,0 as job_level_log_messages  
                      ,j.name as root_job_name
                      ,j.id as root_job_id
                      ,false immutability_enabled                       -- not available for restores
                      ,NULL as vendor_client
                      ,NULL as vendor_target
                  from ""backup.model.jobsessions"" js {2} 
                  join ""backup.model.restorejobsessions"" rjs {2} on rjs.id = js.id
                  left join ""backup.model.restoretasksessions"" rts {2} on js.id= rts.session_id 
                  left join bjobs j {2} on j.id = js.job_id
				  left join backuprepositories br {2} on j.repository_id = br.id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
				  inner join lateral
                  (
                     select max(oibs.approx_size) as bytecount
                     from ""backup.model.oibs"" oibs {2} 
                     where rjs.oib_id = oibs.id
                  ) oibs on true
                  where rts.session_id is null
				  and ((js.job_type in (4,5) and js.progress = 100) or js.job_type in (10,11,13,25,29,48)) -- job with these types never sets progress field                  
                  and js.end_time >= {0} and js.end_time <= {1}";

                        // adding additional query for backup configuration job
                        if (_collectBackupConfigurationJobs == GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes)
                        {
                            // Same configuration-job query as the 11.x one, with
                            // immutability_enabled added through the same ImmutabilitySettings
                            // join as the main query. The PostgreSQL text quotes some aliases such
                            // as "reason" and "root_job_name", while unquoted ones like policyName
                            // fold to lower case. As in 11.x, this text is only built when
                            // configuration job collection is Yes.
                            noTaskSessionQuery = dbType == GalveDex.CollectionMethod.SQLServer ?
                            @"SELECT 
	            	    js.id
	                  ,js.job_id
	                  ,js.creation_time
	                  ,js.end_time
	                  ,js.result
	                  ,0 AS is_startfull
	                  ,0 AS session_algorithm
	                  ,CAST(js.reason AS nvarchar(MAX)) AS [reason]
	                  ,js.operation
	                  ,0 AS total_objects
	                  ,0 AS processed_objects
	                  ,0 AS total_size
	                  ,0 AS processed_size
	                  ,0 AS read_size
	                  ,0 AS stored_size
	                  ,0 AS backup_total_size
	                  ,js.usn
	                  ,0 AS avg_speed
	                  ,b.job_name
	                  ,js.job_name AS group_name
	                  ,js.job_type
	                  ,'' AS backup_server_name
	                  ,CAST(js.log_xml AS NVARCHAR(MAX)) AS [log_messages]
	                  ,'' AS [processdetails_xml]
	                  ,js.job_name AS policyName
	                  ,'None' AS scheduleName
	                  ,br.type AS MediaType
	                  ,j.creation_date_utc AS creationDate
	                  ,CAST(j.options AS NVARCHAR(MAX)) AS options
	                  ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
	                  ,j.schedule_enabled
	                  ,j.backup_policy_tag
	                  ,CAST(mdpf.options AS NVARCHAR(MAX)) AS full_backup_tape_options
	                  ,CAST(mdpi.options AS NVARCHAR(MAX)) AS incremental_backup_tape_options
	                  ,'' AS clientName
	                  ,'' AS job_level_log_messages
	                  ,j.name AS [root_job_name]
	                  ,j.id AS [root_job_id]
	                  ,ISNULL(bri.immutability_enabled, 0) immutability_enabled
              FROM [Backup.Model.JobSessions] js {2} 
                  LEFT JOIN [Backup.Model.Backups] b {2} ON b.job_id = js.job_id
                  LEFT JOIN BackupRepositories br {2} ON b.repository_id = br.id
                  LEFT JOIN [BackupRepositories.ImmutabilitySettings] bri {2} ON br.id = bri.repository_id
                  LEFT JOIN BJobs j {2} ON j.id = js.job_id
                  LEFT JOIN [Tape.jobs] tpj {2} ON tpj.id = js.job_id
                  LEFT JOIN [Tape.media_pools] mdpf {2} ON mdpf.id = tpj.full_mediapool_id
                  LEFT JOIN [Tape.media_pools] mdpi {2} ON mdpi.id = tpj.incremental_mediapool_id
              WHERE js.end_time >= {0} AND js.end_time <= {1}
                AND js.job_type = 100 -- Backup Configuration Job
              OPTION(RECOMPILE)  " :
                            @"
                    SELECT 
                      js.id
                      ,js.job_id
                      ,js.creation_time
                      ,js.end_time
                      ,js.result
                      ,0 AS is_startfull
                      ,0 AS session_algorithm
                      ,CAST(js.reason AS varchar) AS ""reason""
                      ,js.operation
                      ,0 AS total_objects
                      ,0 AS processed_objects
                      ,0 AS total_size
                      ,0 AS processed_size
                      ,0 AS read_size
                      ,0 AS stored_size
                      ,0 AS backup_total_size
                      ,js.usn
                      ,0 AS avg_speed
                      ,b.job_name
                      ,js.job_name AS group_name
                      ,js.job_type
                      ,'' AS backup_server_name
                      ,CAST(js.log_xml AS varchar) AS ""log_messages""
                      ,'' AS ""processdetails_xml""
                      ,js.job_name AS policyName
                      ,'None' AS scheduleName
                      ,br.type AS MediaType
                      ,j.creation_date_utc AS creationDate
                      ,CAST(j.options AS varchar) AS options
                      ,CAST(j.schedule AS varchar) AS schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(mdpf.options AS varchar) AS full_backup_tape_options
                      ,CAST(mdpi.options AS varchar) AS incremental_backup_tape_options
                      ,NULL AS clientName
                      ,NULL AS job_level_log_messages
                      ,j.name AS ""root_job_name""
                      ,j.id AS ""root_job_id""
                      ,coalesce(bri.immutability_enabled, false) immutability_enabled
              from ""backup.model.jobsessions"" js {2}
                  left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                  left join backuprepositories br {2} on b.repository_id = br.id
                  left join ""backuprepositories.immutabilitysettings"" bri {2} on br.id = bri.repository_id 
                  left join bjobs j {2} on j.id = js.job_id
                  left join ""tape.jobs"" tpj {2} on tpj.id = js.job_id
                  left join ""tape.media_pools"" mdpf {2} on mdpf.id = tpj.full_mediapool_id
                  left join ""tape.media_pools"" mdpi {2} on mdpi.id = tpj.incremental_mediapool_id
              where js.end_time >= {0} AND js.end_time <= {1}
                and js.job_type = 100 -- Backup Configuration Job";
                        }
                    }

                    // The version-chosen text gets the same GetSqlBackupCommandFormat pass as the
                    // spec queries before its placeholders are filled. None of the texts above
                    // contain braces other than {0}, {1} and {2}, which keeps string.Format
                    // working on them.
                    noTaskSessionQueryFormat = GetSqlBackupCommandFormat(noTaskSessionQueryFormat);
                    // Takes the same three arguments as the spec queries: {0} and {1} are the
                    // zone-shifted bounds in the dbType's literal form, and {2} is the hint value.
                    // In the 10.x text the hint lands only after non-tape tables, because the tape
                    // joins there have no {2}.
                    var noTaskSessionCmd = string.Format(noTaskSessionQueryFormat, DateTimeToSqlString(normalizedFromDateTime, dbType), DateTimeToSqlString(normalizedToDateTime, dbType), GetNoLockValueForBackupDataCollection(dbType));

                    // Overwrites the text of the command left by the last spec that ran in the
                    // loop, instead of creating a new one. It therefore depends on that loop
                    // having created a command in this call.
                    cmd.CommandText = noTaskSessionCmd;
                }

                // In live mode this runs the no-task query. In playback cmd is null and rows come
                // by way of the RegularJobNoTaskSessionCaptureTableName table. The using block
                // closes the reader before the optional configuration read below reuses the same
                // command.
                using (var reader = GetReader(cmd, RegularJobNoTaskSessionCaptureTableName))
                {
                    // The extra true argument sets this read apart from the spec reads. Rows still
                    // go into the same fileCopyJobs and raise the same taskCount.
                    ReadJobs(reader, timeZone, fileCopyJobs, ref taskCount, RegularJobNoTaskSessionCaptureTableName, true);
                }

                // True only in live mode, for the 11 or final branch, with configuration job
                // collection set to Yes. Otherwise the method goes straight to copy-job handling.
                if (!string.IsNullOrEmpty(noTaskSessionQuery))
                {
                    // Goes through the same GetSqlBackupCommandFormat pass and string.Format as
                    // every other query, so the same brace rule applies.
                    noTaskSessionQuery = GetSqlBackupCommandFormat(noTaskSessionQuery);
                    var command = string.Format(noTaskSessionQuery, DateTimeToSqlString(normalizedFromDateTime, dbType), DateTimeToSqlString(normalizedToDateTime, dbType), GetNoLockValueForBackupDataCollection(dbType));

                    // Reusing the command is possible only because the reader from the previous
                    // read has already been disposed by its using block.
                    cmd.CommandText = command;
                    // Uses the same capture table name as the main no-task read, so both result
                    // sets are tied to one name whenever GetReader works with capture tables.
                    using (var reader = GetReader(cmd, RegularJobNoTaskSessionCaptureTableName))
                    {
                        // Passes true like the main no-task read and accumulates into the same
                        // dictionary and counter.
                        ReadJobs(reader, timeZone, fileCopyJobs, ref taskCount, RegularJobNoTaskSessionCaptureTableName, true);
                    }
                }
            }

            // Each item is a KeyValuePair of job Guid and FileCopyJob, despite the loop variable's
            // name. This runs only after every read, so copy jobs gathered from any result set can
            // find their matching backup job.
            foreach (var jobGuid in fileCopyJobs)
            {
                // A copy job whose Guid has no entry in BackupJobs gets no messages and is dropped
                // here without any log.
                if (BackupJobs.ContainsKey(jobGuid.Key))
                {
                    var backupJob = BackupJobs[jobGuid.Key];
                    // Max with a nullable selector ignores null Ordinals and returns null when
                    // BackupEvent is empty or all Ordinals are null. For example, ordinals 1, null
                    // and 3 give 3.
                    var maxOrdinal = backupJob.BackupEvent.Max(be => be.Ordinal);
                    // Falls back to 1 when no ordinal exists, otherwise casts the maximum to int.
                    // Events with ordinals 2 and 4 give 4, and an empty event list gives 1.
                    var ordinal = maxOrdinal.HasValue ? (int)maxOrdinal : 1;

                    // Receives the whole Guid and FileCopyJob pair plus the starting ordinal. How
                    // the added messages are numbered from that ordinal is decided inside
                    // AddCopyJobMessages.
                    AddCopyJobMessages(backupJob, jobGuid, ordinal);
                }
            }
            // Runs after all reads and copy-job messages are in place and before the flush, so any
            // adjustment it makes to the collected jobs is included in what gets flushed.
            ValidateWarningJobsWithZeroByteCount();

            //Flush the objects to the repository
            FlushRegularBackupJobsToRepository();

            Logger.LogInfo("Finished reading backup job result set.");
            // The total covers the spec reads and the no-task reads of this call, but not retry
            // jobs, because CollectRetryJobs never receives taskCount.
            Logger.LogInfo("veeam: Task count = {0}", taskCount);
        }
    }
}
