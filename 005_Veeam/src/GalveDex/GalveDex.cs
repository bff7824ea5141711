/*
 * Holds, as public constants, the SQL that reads clients, backup and restore sessions,
 * restore-point files, job schedules and product versions from a backup server's configuration
 * database. The text comes in per-version, per-engine variants for SQL Server and PostgreSQL. The
 * session templates are composite format strings: {0} and {1} bound the time window, and {2} is
 * the hint written after each table alias (NOLOCK in the summaries). Some also take {3}, hours
 * taken off the start for transaction-log intervals. UNION pairs columns by position, so every
 * branch lists the same columns in the same order. Because these are const values, they are
 * compiled into the code that uses them, and that code must be rebuilt after a change.
 */
namespace GalveDex
{
    public static partial class GalveDex
    {
        #region Client Sql
        /// <summary>
        /// Takes no format arguments and returns the virtual-machine rows of BObjects. DISTINCT
        /// compares all four columns together, so the same name under two object ids still gives
        /// two rows. COALESCE turns a null type into 0, so readers always get a number in
        /// proprietary_client_type. The name comes from object_name on BObjects itself, whereas the
        /// V95 and V12 variants read it from BObjectsSensitiveInfo.
        /// </summary>
        public const string sqlClientsCommandFormat =
              @"
                        SELECT distinct object_name,
                        viobject_type,
                        object_id,
                        COALESCE(type,0) AS [proprietary_client_type]
                        FROM BObjects
                        WHERE viobject_type = 'VirtualMachine'";

        /// <summary>
        /// Returns the same four columns as the plain query, but object_name is taken from
        /// BObjectsSensitiveInfo through an inner join on bObject_id. An object with no
        /// sensitive-info row is therefore left out rather than returned with a null name. The WITH
        /// (NOLOCK) hints are written into the text instead of coming through a {2} placeholder.
        /// The reads take no shared locks and may see uncommitted rows, and the text only runs on
        /// SQL Server.
        /// </summary>
        public const string sqlClientsCommandFormat_V95_SqlServer =
              @"
                        SELECT distinct objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type,0) AS [proprietary_client_type]
                        FROM BObjects obj WITH (NOLOCK)
                        JOIN BObjectsSensitiveInfo objInfo WITH (NOLOCK) ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'";

        /// <summary>
        /// PostgreSQL twin of the V95 SQL Server query. It has no table hints, since PostgreSQL has
        /// no NOLOCK syntax. It also has no DISTINCT, so every joined row comes back, and a caller
        /// keying on name or object_id sees any repeats. The aliases are unquoted, so PostgreSQL
        /// folds them to lower case; they are already lower case, so readers find the same column
        /// names on both engines.
        /// </summary>
        public const string sqlClientsCommandFormat_V95_PostgreSql =
              @"
                        SELECT objInfo.object_name, 
                        viobject_type, 
                        object_id,
                        COALESCE(obj.type, 0) AS proprietary_client_type
                        FROM BObjects obj
                        JOIN BObjectsSensitiveInfo objInfo ON obj.id = objInfo.bObject_id
                        WHERE viobject_type = 'VirtualMachine'";

        /// <summary>
        /// Widens the client list beyond virtual machines to any object whose type text lacks 'Tag'
        /// and whose numeric type is not 9 or 11. ISNULL lets a null type text pass the LIKE test,
        /// but a null obj.type fails NOT IN and is dropped. ROW_NUMBER ranks rows sharing an
        /// object_name by agent_version descending, and rn = 1 keeps one per name, even across
        /// different object ids. For example, versions '6.0' and '5.0' keep the '6.0' row, and SQL
        /// Server sorts null versions last under DESC. The leading semicolon ends any prior
        /// statement, as T-SQL requires before WITH.
        /// </summary>
        public const string sqlClientsCommandFormat_V12_SqlServer =
              @"
                        ;WITH CylenoObjects AS ( 
                        SELECT  objInfo.object_name             AS object_name
                                ,ISNULL(obj.viobject_type,'')   AS viobject_type
                                ,object_id                      AS object_id
                                ,COALESCE(obj.type,0)           AS [proprietary_client_type]
                                ,ISNULL(H.agent_version,'')     AS agent_version
                                ,ROW_NUMBER() OVER (PARTITION BY objInfo.object_name ORDER BY H.agent_version DESC) AS rn
                        FROM BObjects obj WITH (NOLOCK)
                        JOIN BObjectsSensitiveInfo objInfo WITH (NOLOCK) ON obj.id = objInfo.bObject_id
                        LEFT JOIN [EpHostsView] H ON H.bobject_id = obj.ID
                        WHERE ISNULL(viobject_type,'') NOT LIKE '%Tag%' AND obj.type NOT IN (9, 11) -- 9=NfcFile, 11=EpContainer (Protection Group containers)
                        )

                        SELECT  object_name,
                                viobject_type,
                                object_id,
                                proprietary_client_type,
                                agent_version
                        FROM CylenoObjects
                        WHERE rn = 1";

        /// <summary>
        /// PostgreSQL form of the V12 client query, with COALESCE in place of ISNULL and no table
        /// hints or leading semicolon. The filters behave the same way: a null type text becomes ''
        /// and passes the NOT LIKE '%Tag%' test, while a null obj.type makes NOT IN (9, 11) unknown
        /// and drops the row. rn = 1 keeps one row per object_name, the first in agent_version
        /// descending order. Rows that tie on version leave the pick to the engine.
        /// </summary>
        public const string sqlClientsCommandFormat_V12_PostgreSql =
              @"
                        WITH CylenoObjects AS (
                        SELECT  objInfo.object_name             AS object_name
                                ,COALESCE(obj.viobject_type, '') AS viobject_type
                                ,object_id                      AS object_id
                                ,COALESCE(obj.type,0)           AS proprietary_client_type
                                ,COALESCE(H.agent_version, '')  AS agent_version
                                ,ROW_NUMBER() OVER (PARTITION BY objInfo.object_name ORDER BY H.agent_version DESC) AS rn
                        FROM BObjects obj
                        JOIN BObjectsSensitiveInfo objInfo ON obj.id = objInfo.bObject_id
                        LEFT JOIN EpHostsView H ON H.bobject_id = obj.ID
                        WHERE COALESCE(viobject_type, '') NOT LIKE '%Tag%' AND obj.type NOT IN (9, 11) -- 9=NfcFile, 11=EpContainer (Protection Group containers)
                        )

                        SELECT  object_name,
                                viobject_type,
                                object_id,
                                proprietary_client_type,
                                agent_version
                        FROM CylenoObjects
                        WHERE rn = 1;";
        #endregion

        #region Backup Sql        

        /// <summary>
        /// Query for V6 backups.
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// WHERE bts.status IN (0,2,3) => "None, Warning, Failed" jobs must be collected also.
        /// </summary>
        public const string sqlV6BackupCommandFormat =
                @"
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
            ";

        /// <summary>
        /// Query for V8 backups.
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// WHERE bts.status IN (0,2,3) => "None, Warning, Failed" jobs must be collected also.
        /// </summary>
        public const string sqlV8BackupCommandFormat =
                @"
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
                SELECT  rjs.id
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
            ";

        /// <summary>
        /// Query for V9.5 backups.
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// WHERE bts.status IN (0,2,3) => "None, Warning, Failed" jobs must be collected also.
        /// </summary>
        public const string sqlV95BackupCommandFormat =
                @"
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
                AND js.job_type IN (25,29)";

        /// <summary>
        /// Query for V10 backups.
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// WHERE bts.status IN (0,2,3) => "None, Warning, Failed" jobs must be collected also.
        /// </summary>
        public const string sqlV10BackupCommandFormat =
                @"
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

        /// <summary>
        /// Query for V11 backups (sql server).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// {3} = hours subtracted from the start datetime for SQL transaction log intervals.
        /// </summary>
        public const string sqlV11BackupCommandFormat_SqlServer =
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
        ";

        /// <summary>
        /// Query for V11 backups (postgresql).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// {3} = hours subtracted from the start datetime for SQL transaction log intervals.
        /// </summary>
        public const string sqlV11BackupCommandFormat_PostgreSql =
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

        /// <summary>
        /// Query for V12 regular backups (sql server).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// </summary>
        public const string sqlV12RegularBackupCommandFormat_SqlServer =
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
        ";

        /// <summary>
        /// Query for V12 SQL transaction log backup intervals (sql server).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// {3} = hours subtracted from the start datetime.
        /// </summary>
        public const string sqlV12SqlTlogBackupCommandFormat_SqlServer =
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
        ";

        /// <summary>
        /// Query for V12 regular backups (postgresql).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// </summary>
        public const string sqlV12RegularBackupCommandFormat_PostgreSql =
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

        /// <summary>
        /// Query for V12 SQL transaction log backup intervals (postgresql).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// {3} = hours subtracted from the start datetime.
        /// </summary>
        public const string sqlV12SqlTlogBackupCommandFormat_PostgreSql =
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

        /// <summary>
        /// Query for V10 and above restores (sql server).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// </summary>
        public const string sqlV10RestoreCommandFormat_SqlServer =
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
                -- Cyleno for AWS restore jobs                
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

        /// <summary>
        /// Query for V10 and above restores (postgresql).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK
        /// </summary>
        public const string sqlV10RestoreCommandFormat_PostgreSql =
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
                -- cyleno for aws restore jobs                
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

        /// <summary>
        /// sql server insert statement for backup without taskSessions (V9.5 and bellow).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK.
        /// </summary>
        public const string sqlV95BackupNoTaskSessionCommandFormat =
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

        /// <summary>
        /// sql server insert statement for backup without taskSessions (V10 and bellow).
        /// {0} = start datetime.
        /// {1} = end datetime.
        /// {2} = NOLOCK.
        /// </summary>
        public const string sqlV10BackupNoTaskSessionCommandFormat =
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

        /// <summary>
        /// sql server insert statement for backup without taskSessions (V11.0 and above).
        /// </summary>
        public const string sqlV11BackupNoTaskSessionCommandFormat_SqlServer =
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
                  OPTION(RECOMPILE)  ";


        /// <summary>
        /// sql server insert statement for backup config jobs without backup and restore sessions (V11.0 and above).
        /// </summary>        
        public const string sqlV11BackupNoTaskSessionCommandFormat_SqlServer_BackupConfigJobs =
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
            OPTION(RECOMPILE)  ";

        /// <summary>
        /// postgresql insert statement for backup without taskSessions (V11.0 and above).
        /// </summary>
        public const string sqlV11BackupNoTaskSessionCommandFormat_PostgreSql =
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

        /// <summary>
        /// postgresql insert statement for backup config jobs without backup and restore sessions (V11.0 and above).
        /// </summary>
        public const string sqlV11BackupNoTaskSessionCommandFormat_PostgreSql_BackupConfigJobs =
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

        /// <summary>
        /// sql server insert statement for backup without taskSessions (V12.0 and above).
        /// </summary>
        public const string sqlV12BackupNoTaskSessionCommandFormat_SqlServer =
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
                  OPTION(RECOMPILE)  ";


        /// <summary>
        /// sql server insert statement for backup config jobs without backup and restore sessions (V11.0 and above).
        /// </summary>        
        public const string sqlV12BackupNoTaskSessionCommandFormat_SqlServer_BackupConfigJobs =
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
              OPTION(RECOMPILE)  ";


        /// <summary>
        /// postgresql insert statement for backup without taskSessions (V12.0 and above).
        /// </summary>
        public const string sqlV12BackupNoTaskSessionCommandFormat_PostgreSql =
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
                          ,coalesce(br.name, mdpf.name) as vendor_target
                      from ""backup.model.jobsessions"" js {2} 
                          join ""backup.model.backupjobsessions"" bjs {2} on bjs.id = js.id
                          left join ""backup.model.backups"" b {2} on b.job_id = js.job_id
                          left join backuprepositories br {2} on b.repository_id = br.id
                          left join ""backuprepositories.immutabilitysettings"" bri {2} on br.id = bri.repository_id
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

        /// <summary>
        /// postgresql insert statement for backup config jobs without backup and restore sessions (V12.0 and above).
        /// </summary>
        public const string sqlV12BackupNoTaskSessionCommandFormat_PostgreSql_BackupConfigJobs =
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

        /// <summary>
        /// sql server insert statement for failed backups.
        /// </summary>
        public const string sqlV8InProgressBackupsCommandFormat =
                @"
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
            ";

        /// <summary>
        /// sql server insert statement for failed backups.
        /// </summary>
        public const string sqlV95InProgressBackupsCommandFormat =
                @"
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
            ";

        /// <summary>
        /// sql server insert statement for failed backups.
        /// </summary>
        public const string sqlV10InProgressBackupsCommandFormat =
                @"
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
            ";


        /// <summary>
        /// sql server insert statement for failed backups.
        /// </summary>
        public const string sqlV11InProgressBackupsCommandFormat_SqlServer =
                @"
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
            ";

        /// <summary>
        /// Lists unfinished or late backup work on PostgreSQL: {0} is compared with js.progress,
        /// {1} with end times, and {2} follows each table alias. The first branch gives one row per
        /// task session, and its inner joins to bobjects and hosts drop tasks whose object or host
        /// is missing. The second branch keeps job sessions with no task session at all, in state 5
        /// or 6, and also leaves out type 18. In that branch bts is null, so the sessionlog join
        /// finds nothing and is_forced_full is null. Typed NULL casts and the varchar cast on
        /// object_id give each UNION column a single type.
        /// </summary>
        public const string sqlV11InProgressBackupsCommandFormat_PostgreSql =
                @"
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
        #endregion
        /// <summary>
        /// Progress value written as text. 100 is the figure the window queries test with
        /// js.progress = 100 to treat a session as finished; there, lower values are still
        /// collected when the task status is 0, 2 or 3. As a string, it can stand directly as a
        /// format argument without conversion.
        /// </summary>
        public const string sqlV9InProgressBackupProgressComplete = "100";
        #region Restore Sql        
        /// <summary>
        /// Length, in hours, of each piece the restore-file collection is split into, per the note
        /// beside it. If a seven-day window such as DefaultRetFileLookBackDays is split this way,
        /// it gives seven 24-hour pieces, each with its own {0} to {1} bounds.
        /// </summary>
        public const int ChunkHoursRestoreFiles = 24; // chunk the collection until further notice (performance)
        #endregion

        #region V11 Restore Files
        /// <summary>
        /// Returns one row per restore-point object in each backup storage file created between {0}
        /// and {1}. Unlike the session queries, it filters on st.creation_time, not on an end time.
        /// Inner joins through OIBs, their sensitive info and bobjects drop storages lacking any of
        /// them, and a storage holding several objects yields several rows. client_name falls back
        /// from vmname to display_name to the storage host's name. media_type is 15 whenever a tape
        /// backups_info row exists for the backup; otherwise it is the repository type, which is
        /// null when no repository joins. Empty strings replace a missing vm key or repository
        /// path.
        /// </summary>
        public const string sqlV11RestorePointFilesCommandFormat_SqlServer =
                @"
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
        /// <summary>
        /// PostgreSQL form of the restore-point file query, with the same columns, joins and {0} to
        /// {1} window on st.creation_time. It uses coalesce in place of isnull. Table names
        /// containing dots are double-quoted so the dot is not read as a schema separator.
        /// media_type is 15 when a tape backups_info row matches, otherwise the repository type.
        /// All aliases are unquoted lower case, so readers see the same column names as from the
        /// SQL Server text.
        /// </summary>
        public const string sqlV11RestorePointFilesCommandFormat_PostgreSql =
                @"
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
        #endregion


        #region Cyleno Backup & Replication Versions
        /// <summary>
        /// Name of the single column every version query returns. The host-component queries select
        /// version directly, and the OIB queries alias product_version AS version, so one reader
        /// can take the value from any of them by this name.
        /// </summary>
        public const string versionColumn = "version";
        /// <summary>
        /// Reads the product version from the host components of the physical host named 'This
        /// server', the same literal as ThisServer. DISTINCT leaves one row per distinct version,
        /// so components at different versions give several rows. An empty result means no host by
        /// that name. The NOLOCK hints are fixed in the text, so it only runs on SQL Server.
        /// </summary>
        public const string sqlVersionCommandForThisServer =
                @"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
	                WHERE name = 'This server'
            ";

        /// <summary>
        /// Same query as the 'This server' form, but {0} sits inside the single quotes of the name
        /// test. The caller therefore passes the bare host name, and no other format argument is
        /// used. Several rows come back when that host's components carry different versions, and
        /// none come back when no host matches.
        /// </summary>
        public const string sqlVersionCommandForServerName =
                @"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
	                WHERE name = '{0}'
            ";
        /// <summary>
        /// Drops the name filter and returns every distinct version found on any physical host's
        /// components. A multi-host setup can therefore yield several rows, in no fixed order,
        /// since there is no ORDER BY.
        /// </summary>
        public const string sqlVersionCommandForAll =
                @"
                SELECT DISTINCT version
	                FROM HostComponents hc WITH (NOLOCK) 
	                JOIN PhysicalHosts ph WITH (NOLOCK)
	                ON hc.physical_host_id = ph.id
            ";

        /// <summary>
        /// Takes the product version from backup points instead of host components. The rows are
        /// OIBs whose product_id has a match in the product-version table, ranked newest first by
        /// creation_time, and rn = 1 keeps only the latest. For example, with points from three
        /// days ago at one version and from yesterday at another, yesterday's version is returned.
        /// No matching OIB gives an empty result, and two points with the same creation_time leave
        /// the pick to the engine. The leading semicolon keeps WITH at the start of a statement, as
        /// T-SQL requires.
        /// </summary>
        public const string sqlVersionCommandFromOIBs =
                @"
                ;WITH RankedVersions AS (
                    SELECT
                        oib.product_version, 
                        ROW_NUMBER() OVER (ORDER BY oib.creation_time DESC) AS rn
                    FROM [Backup.Model.OIBs] oib WITH (NOLOCK)
                    JOIN [CylenoProductVersion] pv  WITH (NOLOCK) ON pv.CylenoProductID = oib.product_id
                )

                SELECT product_version as version
                FROM   RankedVersions
                WHERE  rn = 1;
            ";

        /// <summary>
        /// PostgreSQL form of the newest-OIB version lookup, without table hints. The product id
        /// column of the product-version table is cast with ::uuid so it can be compared with
        /// oib.product_id. A value in that column that is not a valid uuid makes the cast, and with
        /// it the whole query, raise an error. The ranking and the rn = 1 pick match the SQL Server
        /// text.
        /// </summary>
        public const string postgresqlVersionCommandFromOIBs =
                @"
                WITH RankedVersions AS (
                    SELECT
                        oib.product_version, 
                        ROW_NUMBER() OVER (ORDER BY oib.creation_time DESC) AS rn
                    FROM ""backup.model.oibs"" oib
                    JOIN ""veeamproductversion"" pv ON oib.product_id = pv.""veeamproductid""::uuid
                )

                SELECT product_version as version
                FROM   RankedVersions
                WHERE  rn = 1;
            ";
        #endregion

        #region plugin variables
        /// <summary>
        /// Default connection timeout of 60. The name gives the unit as seconds, so a larger value
        /// means waiting longer before an unreachable database server counts as failed.
        /// </summary>
        public const int DefaultConnectionTimeoutInSeconds = 60;
        /// <summary>
        /// Text form of the command-timeout default: the word 'default' rather than a number. Its
        /// numeric partner is IntDefaultCommandTimeout.
        /// </summary>
        public const string StrDefaultCommandTimeout = "default";
        /// <summary>
        /// Numeric marker for "no command timeout given". ADO.NET command classes reject a negative
        /// CommandTimeout. This -1 must therefore be replaced by a real timeout, or the provider
        /// default left untouched, before it is assigned to a command.
        /// </summary>
        public const int IntDefaultCommandTimeout = -1;
        /// <summary>
        /// Default look-back for retention-file collection. It is given as the ActivityLookBackDays
        /// member named for seven days, not as a raw number, so the enum defines its meaning.
        /// </summary>
        public const ActivityLookBackDays DefaultRetFileLookBackDays = ActivityLookBackDays.Days7;
        /// <summary>
        /// Off by default. As a const bool, any test of it is compiled with the value fixed. Code
        /// guarded by it stays unreachable until the constant changes and its users are rebuilt.
        /// </summary>
        public const bool CollectBackupUpgradeJobs = false;
        /// <summary>
        /// Key text 'IsEnabled', compared by its exact spelling wherever it is used. It is not a
        /// flag that holds a state itself.
        /// </summary>
        public const string IsEnabled = "IsEnabled";
        /// <summary>
        /// Separates session-log titles inside the SessionLogs column. The SQL Server queries
        /// prefix each title with '|||' and then use STUFF(..., 1, 3, '') to cut the first three
        /// characters; the PostgreSQL queries pass '|||' to STRING_AGG. For titles A and B,
        /// '|||A|||B' becomes 'A|||B'. A new separator must go into every query, and the STUFF
        /// length must change to match it. Titles are cut to 200 characters, and the SQL Server
        /// form takes at most 1000 titles per session.
        /// </summary>
        public const string sessionLogSeparator = "|||";
        #endregion

        #region Shared variables
        /// <summary>
        /// Marks a missing byte count. Any real size is zero or more, so -1 never collides with
        /// one. It differs from the 0 the queries put in size columns that are not available for
        /// restores.
        /// </summary>
        public const int NoBytes = -1;
        public const string Maintenance = "Maintenance";
        /// <summary>
        /// Same literal as the name test in sqlVersionCommandForThisServer. The two must stay
        /// identical, including the space, or lookups for the local server stop matching.
        /// </summary>
        public const string ThisServer = "This server";
        /// <summary>
        /// Column name under which the queries return the job type: js.job_type in the session
        /// queries, and j.type AS job_type in the restore-point and schedule queries. Any new query
        /// meant for the same reader must use this alias.
        /// </summary>
        public const string JobTypeColumnName = "job_type";
        /// <summary>
        /// Column carrying the client in the no-task-session queries. The SQL Server text writes
        /// clientName, but PostgreSQL folds the unquoted alias to clientname. A lookup by this
        /// constant must therefore ignore case to find the column on both engines.
        /// </summary>
        public const string ClientNameColumnName = "clientName";
        /// <summary>
        /// Column holding the job name in every session query. In the backup branches of the
        /// no-task-session queries, it comes from the Backups table (b.job_name) and is null when
        /// no backup row joins; the restore branches take js.job_name.
        /// </summary>
        public const string JobNameColumnName = "job_name";
        #endregion

        #region Client Policy/Scheduling Columns
        /// <summary>
        /// Lists every job with a non-null schedule, excluding types 7002, 12005, 15000 and 76 as
        /// the session queries do. It takes no format arguments, and its NOLOCK hints are fixed.
        /// vendor_client is picked by TOP 1 over the job and its parent: non-null names first, then
        /// the job's own rows before the parent's, then alphabetical order. NULLIF makes an empty
        /// object name fall back to a linked job's name. For example, a job with no objects whose
        /// parent holds vmA gives vmA, and a job with objects b and a gives a. vendor_target is the
        /// repository name, or else the full tape pool name.
        /// </summary>
        public const string sqlSchedulePolicyFormat_SqlServer =
                @"
                SELECT j.id AS job_id
                      ,j.name AS job_name
                      ,CAST(j.schedule AS NVARCHAR(MAX)) AS schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,CAST(j.options AS NVARCHAR(MAX)) AS options
                      ,j.type AS job_type
                      ,vc.vendor_client AS vendor_client
                      ,COALESCE(br.name, mdpf.name) AS vendor_target
                FROM BJobs j WITH (NOLOCK)
                LEFT JOIN BackupRepositories br WITH (NOLOCK) ON br.id = j.repository_id
                LEFT JOIN [Tape.jobs] tpj WITH (NOLOCK) ON tpj.id = j.id
                LEFT JOIN [Tape.media_pools] mdpf WITH (NOLOCK) ON mdpf.id = tpj.full_mediapool_id
                OUTER APPLY
                ( SELECT TOP 1 COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) AS vendor_client
                   FROM BJobs vj WITH (NOLOCK)
                   LEFT JOIN ObjectsInJobs voij WITH (NOLOCK) ON voij.job_id = vj.id
                   LEFT JOIN BObjects vbo WITH (NOLOCK) ON vbo.id = voij.object_id
                   LEFT JOIN BObjectsSensitiveInfo vbosi WITH (NOLOCK) ON vbo.id = vbosi.bObject_id
                   LEFT JOIN LinkedJobs vlj WITH (NOLOCK) ON vlj.job_id = vj.id
                   LEFT JOIN BJobs vljsrc WITH (NOLOCK) ON vljsrc.id = vlj.linked_job_id
                   WHERE vj.id = j.id OR vj.id = j.parent_job_id
                   ORDER BY CASE WHEN COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name) IS NULL THEN 1 ELSE 0 END,
                                      CASE WHEN vj.id = j.id THEN 0 ELSE 1 END,
                            COALESCE(NULLIF(vbosi.object_name, ''), vljsrc.name)
                ) vc
                WHERE j.schedule IS NOT NULL
                  AND j.type NOT IN (7002, 12005, 15000, 76)
            ";

        /// <summary>
        /// PostgreSQL form of the schedule query, with no hints and LIMIT 1 in a lateral join where
        /// SQL Server uses OUTER APPLY TOP 1. Because the lateral join is LEFT ... ON true, a job
        /// with no candidate names is still returned, with vendor_client null. The same three-key
        /// ordering chooses the name. The alphabetical tie-break, however, follows each database's
        /// collation, so names that differ in case or accents can be ordered differently than on
        /// SQL Server.
        /// </summary>
        public const string sqlSchedulePolicyFormat_PostgreSql =
                @"
                select j.id as job_id
                      ,j.name as job_name
                      ,cast(j.schedule as varchar) as schedule
                      ,j.schedule_enabled
                      ,j.backup_policy_tag
                      ,cast(j.options as varchar) as options
                      ,j.type as job_type
                      ,vc.vendor_client as vendor_client
                      ,coalesce(br.name, mdpf.name) as vendor_target
                from bjobs j
                left join backuprepositories br on br.id = j.repository_id
                left join ""tape.jobs"" tpj on tpj.id = j.id
                left join ""tape.media_pools"" mdpf on mdpf.id = tpj.full_mediapool_id
                left join lateral
                (
                   select coalesce(nullif(vbosi.object_name, ''), vljsrc.name) as vendor_client
                   from bjobs vj
                   left join objectsinjobs voij on voij.job_id = vj.id
                   left join bobjects vbo on vbo.id = voij.object_id
                   left join bobjectssensitiveinfo vbosi on vbo.id = vbosi.bobject_id
                   left join linkedjobs vlj on vlj.job_id = vj.id
                   left join bjobs vljsrc on vljsrc.id = vlj.linked_job_id
                   where vj.id = j.id or vj.id = j.parent_job_id
                   order by case when coalesce(nullif(vbosi.object_name, ''), vljsrc.name) is null then 1 else 0 end,
                              case when vj.id = j.id then 0 else 1 end,
                            coalesce(nullif(vbosi.object_name, ''), vljsrc.name)
                   limit 1
                ) vc on true
                where j.schedule is not null
                  and j.type not in (7002, 12005, 15000, 76)
            ";
        #endregion

        #region Vendor Job Names (agent-based external backup collection)
        /// <summary>
        /// (sql server) Returns one row per object/job relation with the
        /// client, host and repository names of each job.
        /// </summary>
        public const string sqlVendorJobNamesFormat_SqlServer =
                @"
                SELECT j.id AS job_id
                      ,j.name AS job_name
                      ,j.type AS job_type
                      ,COALESCE(oij.object_id, lj.linked_job_id) AS object_key
                      ,COALESCE(NULLIF(bosi.object_name, ''), ljsrc.name) AS client_name
                      ,COALESCE(NULLIF(h.name, ''), bosi.object_name, ljsrc.name) AS host_name
                      ,br.name AS repository_name
                  FROM BJobs j WITH (NOLOCK)
                  LEFT JOIN ObjectsInJobs oij WITH (NOLOCK) ON oij.job_id = j.id
                  LEFT JOIN BObjects bo WITH (NOLOCK) ON bo.id = oij.object_id
                  LEFT JOIN BObjectsSensitiveInfo bosi WITH (NOLOCK) ON bo.id = bosi.bObject_id
                  LEFT JOIN Hosts h WITH (NOLOCK) ON h.id = bo.host_id
                  LEFT JOIN BackupRepositories br WITH (NOLOCK) ON br.id = j.repository_id
                  LEFT JOIN LinkedJobs lj WITH (NOLOCK) ON lj.job_id = j.id
                  LEFT JOIN BJobs ljsrc WITH (NOLOCK) ON ljsrc.id = lj.linked_job_id
                  WHERE j.type NOT IN (7002, 12005, 15000, 76)
            ";

        /// <summary>
        /// (postgresql) Returns one row per object/job relation with the
        /// client, host and repository names of each job.
        /// </summary>
        public const string sqlVendorJobNamesFormat_PostgreSql =
                @"
                select j.id as job_id
                      ,j.name as job_name
                      ,j.type as job_type
                      ,coalesce(oij.object_id, lj.linked_job_id) as object_key
                      ,coalesce(nullif(bosi.object_name, ''), ljsrc.name) as client_name
                      ,coalesce(nullif(h.name, ''), bosi.object_name, ljsrc.name) as host_name
                      ,br.name as repository_name
                  from bjobs j
                  left join objectsinjobs oij on oij.job_id = j.id
                  left join bobjects bo on bo.id = oij.object_id
                  left join bobjectssensitiveinfo bosi on bo.id = bosi.bobject_id
                  left join hosts h on h.id = bo.host_id
                  left join backuprepositories br on br.id = j.repository_id
                  left join linkedjobs lj on lj.job_id = j.id
                  left join bjobs ljsrc on ljsrc.id = lj.linked_job_id
                  where j.type not in (7002, 12005, 15000, 76)
            ";
        #endregion
    }
}
