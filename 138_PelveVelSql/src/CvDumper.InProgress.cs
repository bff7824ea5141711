/*
 * Streams every job the backup database currently lists as in progress (running backups, restores
 * and certain admin jobs) as CvRestoreData records. One T-SQL batch fills a temporary table of
 * distinct schedule rows and builds three SELECT statements as dynamic SQL strings. It checks
 * sys.columns to decide whether the backup and restore branches can join that table on taskId,
 * then runs them as one UNION and drops the table. On the C# side the method is a lazy iterator:
 * it reads the result row by row, skips records whose Key is null, and logs how many it yielded.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Selrifen.ManagedAPI;
using PelveVel;

namespace PelveVelSql
{
    public partial class CvDumper
    {
        #region In Progress

        /// <summary>
        /// An iterator, so nothing here runs until the caller starts enumerating, not even the
        /// first trace line. The command and reader stay open across each yield and are disposed
        /// only when enumeration ends or the enumerator is disposed, which foreach does even when
        /// the caller stops early.
        /// </summary>
        IEnumerable<CvRestoreData> DumpInProgressData()
        {
            // Counts yielded jobs, not rows read, so rows dropped for a null Key do not appear in
            // the final log figure.
            var count = 0;
            TraceLog("PelveVel: Dumping InProgress jobs...");
            // The command is created from Sql and lives for the whole enumeration, because the
            // reader below depends on it.
            using (var cmd = this.Sql.CreateCommand())
            {
                // The batch is built as dynamic SQL because a direct reference to j.taskId would
                // fail to compile on a database whose RunningBackups or RunningRestores lacks that
                // column. Each IF NOT EXISTS probe therefore either appends NULL schedule columns
                // or appends real columns plus a LEFT JOIN to the temp table. Inside the string
                // literals '' stands for one quote. The three branches must emit the same column
                // count in the same order for the UNION. UNION, unlike UNION ALL, also removes
                // identical rows across branches. Only the admin branch joins the temp table on
                // subTaskId, and it does so without any column check.
                cmd.CommandText =
                    @"
                CREATE TABLE #jobPolicyScheduleInfo
                    (
                        scheduleId            INT
                        , scheduleName          NVARCHAR(510) COLLATE database_default
                        , schedulePolicy        NVARCHAR(510) COLLATE database_default
                        , schedulePattern       NVARCHAR(50) COLLATE database_default
                        , ScheduleBackupType    NVARCHAR(50) COLLATE database_default
                        , ScheduleTask          NVARCHAR(50) COLLATE database_default
                        , ScheduleBackupDay     NVARCHAR(100) COLLATE database_default
                    )
                ;

                -- use select distinct to avoid getting duplicate. potential faster due to re-use
                INSERT INTO
                    #jobPolicyScheduleInfo
                            (scheduleId, ScheduleName, schedulePolicy, schedulePattern, ScheduleBackupType, ScheduleTask, ScheduleBackupDay)
                    SELECT DISTINCT
                            scheduleId, ScheduleName, schedulePolicy, schedPattern, SCHeDBackupType, ScheduleTask, SCHeDBackupDay
                        FROM CommCellBkSchedule WITH (NOLOCK)
                    OPTION(RECOMPILE)
                ;
                

            DECLARE @selectSql VARCHAR(MAX)
            SET @selectSql = '
                SELECT DISTINCT
                    CAST(j.jobId AS VARCHAR) + ''_P_'' + c.DisplayName AS ''key'',
                    j.jobId,
                    ( CASE j.state
                         WHEN 1 THEN ''Running''
                         WHEN 3 THEN ''Pending''
                         WHEN 5 THEN ''FailedIP''
                         ELSE ''Unknown''
                         END ) AS jobstatus,
                    j.failureReason      AS jobfailedreason,
                    j.jobStartTime       AS startdate,
                    NULL                 AS completedate,
                    j.jobStartTime       AS queueddate,
                    NULL                 AS expirationdate,
                    ar.retentionDays     AS retention,
                    j.jobId              AS description,
                    j.jobId              AS jobsession,
                    j.uncompBytes        bytecount,
                    j.uncompBytes        byteprotected,
                    j.compBytes          bytebackedup,
                    j.filesXfered        filecount,
                    CASE
                        WHEN j.bkpLevel = 1 OR j.bkpLevel = 32768 THEN ''Full''
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81, 125) THEN ''Transaction Log''
                        WHEN j.bkpLevel = 2 THEN ''Incremental''
                        WHEN j.bkpLevel = 4 THEN ''Differential''
                        WHEN j.bkpLevel = 64 THEN ''Synthetic Full''
                        ELSE ''Unknown''
                    END AS canonicallevel,
                    CASE
                        WHEN j.bkpLevel = 1 THEN ''Full''
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81) THEN ''Transaction Log''
                        WHEN j.bkpLevel = 2 AND a.appTypeId = 125 THEN ''Log Only''
                        WHEN j.bkpLevel = 2 THEN ''Incremental''
                        WHEN j.bkpLevel = 4 THEN ''Differential''
                        WHEN j.bkpLevel = 64 THEN ''SyntheticFull''
                        WHEN j.bkpLevel = 32768 THEN ''Online Full''
                        ELSE ''Unknown''
                    END AS levelname,
                    j.bkpLevel AS levelcode,
                    CASE
                       WHEN c.DisplayName IS NULL THEN evm.client
                       ELSE c.DisplayName
                    END AS clientfqname,
                    CASE
                       WHEN c.DisplayName IS NULL THEN evm.client
                       ELSE c.DisplayName
                    END AS clientdisplayname,
                    c.InterfaceName AS hostname,
                    j.elapsedTime AS jobduration,
                    j.subclientName AS targetname,
                    j.subclientName AS targetnameV2,
                    ISNULL(SUBSTRING(CAST((SELECT ''__'' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                            AND ga.clientId = c.id
                            ORDER BY cg.name
                        FOR XML PATH('''')) AS VARCHAR(MAX)), 3, 255), '''') 
                            + ''\'' + ag.name + ''\'' + bsn.name + ''\'' + j.subclientName
                    AS groupname,
                    NULL                 AS groupsession,
                    j.elapsedTime        AS groupduration,
                    j.jobStartTime       AS groupdate,
                    NULL                 AS groupid,
                    '''' AS note,
            '
            DECLARE @fromSql VARCHAR(MAX)
            SET @fromSql = '
                    FROM RunningBackups j WITH(NOLOCK)
                    LEFT JOIN JMJobDataStats ds WITH(NOLOCK) ON ds.jobId = j.jobId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = j.clientId
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = j.backupSet
                    LEFT JOIN archAgingRule ar WITH(NOLOCK) ON ar.copyId = ds.archGrpCopyId
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON  a.backupSet = bsn.id
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
            '

            IF NOT EXISTS
            (
                SELECT 1
                    FROM sys.columns WITH(NOLOCK)
                    WHERE OBJECT_ID = OBJECT_ID(N'RunningBackups')
                    AND Name = N'taskId'
            )
            BEGIN
                SET @selectSql = @selectSql + '
                    NULL AS scheduleId,
                    NULL AS scheduleName,
                    NULL AS schedulePolicy,
                    NULL AS schedulePattern,
                    NULL AS scheduleBackupType,
                    NULL AS scheduleTask,
                    NULL AS scheduleBackupDay,
                    ''Unknown'' AS proprietarytype
                    '
            END
            ELSE
            BEGIN
                SET @selectSql = @selectSql + '
                    CAST(jps.scheduleId AS VARCHAR) AS scheduleId,
                    jps.scheduleName,
                    jps.schedulePolicy,
                    jps.schedulePattern,
                    jps.scheduleBackupType,
                    jps.scheduleTask,
                    jps.scheduleBackupDay,
                    ''Unknown'' AS proprietarytype
                    '
                SET @fromSql = @fromSql + '
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.taskId
                    '
            END
            SET @fromSql = @fromSql + '
                WHERE
                    c.DisplayName IS NOT NULL
                '
            DECLARE @execSql VARCHAR(MAX)
            SET @execSql = @selectSql + @fromSql + '
                   UNION
                   '
            SET @selectSql = '
                    SELECT DISTINCT
                      CAST(j.jobid AS VARCHAR) + ''_P_'' + ISNULL(c.DisplayName, '''') AS ''key'',
                      j.jobid              AS jobId,
                      ( CASE j.state
                         WHEN 1 THEN ''Running''
                         WHEN 3 THEN ''Pending''
                         WHEN 5 THEN ''FailedIP''
                         ELSE ''Unknown''
                         END ) AS jobstatus,
                      j.failureReason      AS jobfailedreason,
                      j.jobStartTime       AS startdate,
                      0                    AS completedate,
                      j.jobStartTime       AS queueddate,
                      0                    AS expirationdate,
                      0                    AS retention,
                      j.jobid              AS description,
                      j.jobid              AS jobsession,
                      j.totBytes2Xfer      AS bytecount,
                      j.totBytes2Xfer      byteprotected,
                      j.totBytes2Xfer      bytebackedup,
                      0                    AS filecount,
                      ''Restore''            AS canonicallevel,
                      ''Restore''            AS levelname,
                      -1                   AS levelcode,
                      CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                      END AS clientfqname,
                      CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                      END AS clientdisplayname,
                      c.InterfaceName      AS hostname,
                      j.jobElapsedTime     AS jobduration,
                      info.destclientname   AS targetname,
                      info.destclientname   AS targetnameV2,
                      NULL                 AS groupname,
                      NULL                 AS groupsession,
                      j.jobElapsedTime     AS groupduration,
                      j.jobStartTime       AS groupdate,
                      NULL                 AS groupid,
                      '''' AS note,
                      '
            SET @fromSql = '
                    FROM	RunningRestores j WITH(NOLOCK)
                    LEFT JOIN CommCellRestoreInfo info WITH(NOLOCK) on info.jobId = j.jobId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = j.destClientId
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    '
            IF NOT EXISTS
            (
                SELECT 1
                    FROM sys.columns WITH(NOLOCK)
                    WHERE OBJECT_ID = OBJECT_ID(N'RunningRestores')
                    AND Name = N'taskId'
            )
            BEGIN
                SET @selectSql = @selectSql + '
                    NULL AS scheduleId,
                    NULL AS scheduleName,
                    NULL AS schedulePolicy,
                    NULL AS schedulePattern,
                    NULL AS scheduleBackupType,
                    NULL AS scheduleTask,
                    NULL AS scheduleBackupDay,
                    ''Unknown'' AS proprietarytype
                    '
            END
            ELSE
            BEGIN
                SET @selectSql = @selectSql + '
                      CAST(jps.scheduleId AS VARCHAR) AS scheduleId,
                      jps.scheduleName,
                      jps.schedulePolicy,
                      jps.schedulePattern,
                      jps.scheduleBackupType,
                      jps.scheduleTask,
                      jps.scheduleBackupDay,
                      ''Unknown'' AS proprietarytype
                      '
                SET @fromSql = @fromSql + '
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.taskId
                    '
            END
               SET @fromSql = @fromSql + '
                    WHERE
                        evm.client <> ''''
                        AND evm.client IS NOT NULL
                    '

            SET @execSql = @execSql + @selectSql + @fromSql + '
                    UNION
                    SELECT DISTINCT
                      CAST(j.jobid AS VARCHAR) + ''_P_'' + ISNULL(c.DisplayName, '''') AS ''key'',
                      j.jobid              AS jobId,
                      ( CASE j.state
                         WHEN 1 THEN ''Running''
                         WHEN 3 THEN ''Pending''
                         WHEN 5 THEN ''FailedIP''
                         ELSE ''Unknown''
                         END ) AS jobstatus,
                      j.failureReason      AS jobfailedreason,
                      j.jobStartTime       AS startdate,
                      0                    AS completedate,
                      j.jobStartTime       AS queueddate,
                      0                    AS expirationdate,
                      0                    AS retention,
                      j.jobid              AS description,
                      j.jobid              AS jobsession,
                      j.nwTransBytes       AS bytecount,
                      j.uncompBytes        byteprotected,
                      j.nwTransBytes       bytebackedup,
                      0                    AS filecount,
                      ''Replication Write''  AS canonicallevel,
                      ''Replication''        AS levelname,
                      -1                   AS levelcode,
                      CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                      END AS clientfqname,
                      CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                      END AS clientdisplayname,
                      c.InterfaceName      AS hostname,
                      j.jobElapsedTime     AS jobduration,
                      (select t4.sourcecopyname from TempCvView4 t4 WITH(NOLOCK) where t4.copyid = jdcst.archgrpcopyid) AS targetname,
                      (select t4.sourcecopyname from TempCvView4 t4 WITH(NOLOCK) where t4.copyid = jdcst.archgrpcopyid) AS targetnameV2,
                      NULL                 AS groupname,
                      NULL                 AS groupsession,
                      j.jobElapsedTime     AS groupduration,
                      j.jobStartTime       AS groupdate,
                      j.archGrpID          AS groupid,
                      '''' AS note,
                      CAST(jps.scheduleId AS VARCHAR) AS scheduleId,
                      jps.scheduleName,
                      jps.schedulePolicy,
                      jps.schedulePattern,
                      jps.scheduleBackupType,
                      jps.scheduleTask,
                      jps.scheduleBackupDay,
                      ''Unknown'' AS proprietarytype
                    FROM	RunningAdminJobs j WITH(NOLOCK)
                    LEFT JOIN JMDataCopiedStatsTable jdcst WITH(NOLOCK) on j.jobId = jdcst.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
                    WHERE
                        j.optype IN (13, 104)
                        AND evm.client <> ''''
                        AND evm.client IS NOT NULL
                    OPTION(RECOMPILE)
                    '

            EXEC (@execSql)
                    
                DROP TABLE #jobPolicyScheduleInfo
                ";

                // The logged text is the constant batch. The choice between the NULL and joined
                // schedule columns is made on the server, so the log does not show which branch
                // ran. Branch filters also apply: backups need a non-null client display name,
                // restores and admin jobs need a non-empty evm.client, and admin jobs must have
                // optype 13 or 104 and are labelled Replication.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                // The rows come from the EXEC of the assembled UNION, the only statement in the
                // batch that returns rows. Backup levels map separately for canonicallevel and
                // levelname. For example, bkpLevel 2 with appTypeId 125 gives 'Transaction Log'
                // and 'Log Only', and bkpLevel 32768 gives 'Full' and 'Online Full'. Restore and
                // replication rows use a levelcode of -1.
                using (var reader = cmd.ExecuteReader())
                {
                // Each Read advances to one UNION row. Enumeration is pulled by the caller, so
                // slow consumers keep the reader open for as long as they hold the iterator.
                while (reader.Read())
                {
                    // The query's column aliases (key, jobstatus, levelname, groupname and so on)
                    // are the names this row is exposed under when the record is built from the
                    // reader. In the backup branch, groupname puts the client's groups first, each
                    // prefixed with '__' in name order by FOR XML PATH. SUBSTRING from position 3
                    // drops the first '__' and keeps at most 255 characters. Archive group, backup
                    // set and subclient are then appended with backslashes. For example, groups A
                    // and B, storage G, set S and subclient X give "A__B\G\S\X".
                    var job = new CvRestoreData(reader);

                    // In the query the key is jobId + '_P_' + display name, so job 42 on client
                    // srv1 gives "42_P_srv1". The restore and admin branches wrap the name in
                    // ISNULL, so a missing client still gives "42_P_". Any record whose Key ends
                    // up null is dropped silently and not counted.
                    if (job.Key != null) {
                        // Execution pauses here until the caller asks for the next item.
                        yield return job;
                        // Runs only when the caller resumes after the yield. A caller that stops
                        // right after receiving a job leaves that job uncounted, and the closing
                        // log line is never reached.
                        count++;
                    }
                }
                // Closes the reader ahead of the using's dispose. This is reached only after every
                // row has been read.
                reader.Close();
                }
            }
            // Reached only when enumeration runs to the end. The count is the number of jobs
            // handed to the caller, with null-key rows excluded.
            TraceLog("PelveVel: {0} InProgress jobs dumped.", count);
        }
        #endregion
    }
}
