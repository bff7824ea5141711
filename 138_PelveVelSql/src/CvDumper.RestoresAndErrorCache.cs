/*
 * Reads restore, replication, auxiliary-copy and job failure-message rows from SQL Server tables
 * for jobs that ended within a time window, and streams them to the caller as typed records. Each
 * method builds SQL text, runs it through a command from Sql.CreateCommand, wraps each reader row
 * in a record object and yields it, logging progress through TraceLog. Both methods are iterators,
 * so no query runs until enumeration begins, and each later query runs only after the caller has
 * read every row of the one before. The restore query and the error-message query read the
 * temporary table #vmcommvjobinfo without creating it, so it must already exist on the connection
 * behind Sql. Row keys take the form job id plus '_P_' plus client display name, or job id plus
 * '_' plus VM name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using PelveVel;

namespace PelveVelSql
{
    public partial class CvDumper
    {
        /// <summary>
        /// Yields restore rows, then replication rows, then auxiliary-copy rows, each from its own
        /// command and query. startDate and endDate bound the job end time inclusively at both ends
        /// and are written into the SQL text as numbers through interpolation, so their units must
        /// match the end-time columns. server is the fallback client and host name for
        /// auxiliary-copy rows that have no client.
        /// </summary>
        private IEnumerable<CvRestoreData> DumpRestoreOrReplicationData(long startDate, long endDate, string server)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping restore jobs...");
            // The restore key is jobId_VMName for rows with application type 106 that match a VM
            // row in #vmcommvjobinfo, and jobId_P_DisplayName otherwise; job 5012 on client hostA
            // gives 5012_P_hostA. The VM join requires LastSuccessfulBackupJobId to equal the job
            // id, so both VM branches produce the same text. Under SQL Server's default settings a
            // NULL DisplayName makes the concatenation NULL, so such rows come back with a NULL
            // key.
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                #region comments
                /* Groupname definition on Selrifen UI should be:
                    Client Group(s) \ Database Name or Path\ Backupset \Subclient

                    - Client Group(s) are the array of Client Groups that the Source Client for this Restore job belongs to. 
                      If there are multiple Client Groups, they should be listed in alphabetical order.
                    - Database Name or Path is the full path (including instance information) of DB if the Application Agent is for a Database. 
                      This information needs to retrieved at Source Application Metadata level. 
                      The path should resemble what the Source Application see in terms of where the database is sitting at that time. 
                      The instance information should be included.
                      If it is not a "Real" database, such as "Clog Backup Set", just use "Clog Backup Set" instead of full path.
                      For some Application Agents, Browse & Restore operation is not at DB level, then we could use "Destination Path" or the full path of the Source
                    - backupset is the Agent Instance or Backup set of the Source for this restore job
                    - Subclient is the name of the Source Subclient where the content of this restore job coming from
                */
                #endregion
                cmd.CommandText = @"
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
                SELECT DISTINCT ";
                /* VirtualCenter renames what is the client name for VM JOBS in comparison to the VM Client name in pelvevel, this is not the best
                * way to group them, so added logic to use the VM Name instead of the VirtualCenter Name to group the VM jobs properly*/
                cmd.CommandText += $@"
                (SELECT CASE 
                    WHEN a.appTypeId = 106 AND vminf.VMName IS NOT NULL THEN CASE 
                        WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName 
                        ELSE CAST(j.jobId AS VARCHAR) + '_' + vminf.VMName 
                        END 
                    ELSE 
                    CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName 
                END) AS 'key', 
                j.jobId, 
                info.jobstatus, 
                info.jobfailedreason, 
                j.servStartTime AS startdate, 
                j.servEndTime AS completedate, 
                j.servStartTime AS queueddate, 
                0 AS expirationdate, 
                0 AS retention, 
                j.jobId AS description, 
                j.jobId AS jobsession, 
                cast(info.numbytesuncomp as bigint) AS bytecount, 
                cast(info.numbytesuncomp as bigint) AS byteprotected, 
                info.numFiles AS filecount, 
                'Restore' AS canonicallevel, 
                CASE 
                    WHEN j.opType = 12 THEN 'Index Restore' 
                    ELSE 'Restore' 
                END AS levelname, 
                -1 AS levelcode, 
                c.DisplayName AS clientfqname, 
                c.DisplayName AS clientdisplayname, 
                c.InterfaceName AS hostname, 
                info.durationunixsec AS jobduration, 
                cd.DisplayName AS targetname, 
                info.destclientname AS targetnameV2, 
                --APP_ClientGroupAssoc can have more than one client per group, so is one to many 
                ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name 
                   FROM APP_ClientGroupAssoc ga WITH (NOLOCK) 
                   JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId 
                   AND ga.clientId = c.id 
                   ORDER BY cg.name 
                FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                    + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName  
                AS groupname,
                'Restore' AS groupsession, 
                j.servEndTime - j.servStartTime AS groupduration, 
                j.servStartTime AS groupdate, 
                CASE 
                    WHEN ag.id IS NULL THEN 0 
                    ELSE ag.id 
                END AS groupid, 
                CAST(jps.scheduleId AS VARCHAR) AS scheduleId, 
                jps.scheduleName, 
                jps.schedulePolicy, 
                jps.schedulePattern, 
                jps.scheduleBackupType, 
                jps.scheduleTask, 
                jps.scheduleBackupDay, 
                'Unknown' AS proprietarytype, 
                ISNULL(STUFF(xmlJobOptions.query('for $file in /TMMsg_JobOption/restoreOptions/fileOption/sourceItem/@val return concat(""&#10;"", substring(string($file), 2))').value('.', 'VARCHAR(MAX)'), 1, 1, ''), '') AS note 
                FROM JMRestoreStats j WITH(NOLOCK) 
                LEFT JOIN CommCellRestoreInfo info WITH(NOLOCK) on info.jobId = j.jobId 
                LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = j.srcClientId 
                LEFT JOIN CNClientInfoView cd WITH(NOLOCK) ON cd.id = j.destClientId 
                LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appType 
                LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type 
                LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId 
                LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet 
                LEFT JOIN #vmcommvjobinfo vminf ON vminf.BackupSetID = bsn.id AND vminf.LastSuccessfulBackupJobId = j.jobId 
                LEFT JOIN #jobPolicyScheduleInfo jps WITH(NOLOCK) ON jps.scheduleId = j.subTaskId 
                WHERE 
                      j.servEndTime >= {startDate} AND 
                      j.servEndTime <= {endDate} 
                      AND j.servEndTime IS NOT NULL 
                ORDER BY
                [key] ASC  OPTION(RECOMPILE) 
                DROP TABLE #jobPolicyScheduleInfo
                ";

                // groupname joins the client's groups in name order with '__', drops the first two
                // characters and keeps at most 255, then appends archive group, backup set and
                // subclient with backslashes; groups Beta and Alpha give Alpha__Beta\ag\bs\sc. No
                // groups leaves a leading backslash, and a NULL in any of the last three names
                // makes groupname NULL. note lists each restore source item without its first
                // character, one per line: items xa and xb give a, a line break, then b, once
                // STUFF removes the leading break. The doubled quotes in the C# text become single
                // double-quote characters in the SQL.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                // If the caller stops enumerating early, the using blocks dispose the reader and
                // the command.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                // Rows stream to the caller while the reader stays open; each yield pauses here
                // until the caller asks for the next row.
                while (reader.Read())
                {
                    var data = new CvRestoreData(reader);
                    // Rows with a null Key are dropped and left out of count.
                    if (data.Key == null) continue;

                    yield return data;
                    count++;
                }
                // Closing here ends the result set before the using block disposes the reader.
                reader.Close();
                }
            }

            // Reached only when the caller enumerates past the last restore row; stopping earlier
            // skips this log and both replication queries.
            TraceLog("PelveVel: {0} restore jobs dumped.", count);
            // Reset so the next total excludes restore rows.
            count = 0;
            /* Dumping Replication */
            TraceLog("PelveVel: Dumping replication jobs...");
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The replication query copies every replication job with its application row into
                // a table variable, then sets start time to the earliest attempt start (lowest
                // phase, then lowest attempt) and end time to the latest attempt end, with 0 when
                // a job has no attempts. Attempts starting at 1000 and ending at 1600 give
                // jobduration and groupduration 600. Failure reason and file count come from the
                // attempt matching the current phase and attempt, with '' and 0 when none matches.
                // Status 8 maps to Success and any other value to Unknown, and groupid is the pair
                // id.
                cmd.CommandText = $@"
                    DECLARE @tblJobList	TABLE (	t_jobId			int,
					                    t_currentPhase		int,
					                    t_currentAttempt	int,
					                    t_pairId		int,
					                    t_currentStatus		int,
					                    t_currentFile		nvarchar(255),
					                    t_BytesTransfered	bigint,
					                    t_clId			int,
					                    t_appTypeId		int,
					                    t_instId		int,
					                    t_bkpsetId		int,
					                    t_destHostId		int,
					                    t_startTime		int,
                                        t_endTime		int )

                    INSERT INTO @tblJobList
                    SELECT	J.jobId, J.currentPhase, J.currentAttempt, J.pairId, J.currentStatus, J.currentFileBeingTransfered, J.BytesReplicated,
	                    A.clientId, A.appTypeId, A.instance, A.backupset, 0, 0, 0
                    FROM	JMCDRJobs J WITH(NOLOCK)
                    JOIN APP_Application A WITH(NOLOCK) ON A.id=J.pairId
                    OPTION(RECOMPILE) 

                    UPDATE	@tblJobList
                    SET	t_startTime = ISNULL((select TOP 1 startTime from JMCDRAttempts WITH(NOLOCK) where jobId=t_jobId order by phaseNum asc, attemptNum asc),0),
                    t_endTime = ISNULL((select TOP 1 endTime from JMCDRAttempts WITH(NOLOCK) where jobId=t_jobId order by endTime desc),0)

                    SELECT
                      CAST(j.t_jobId AS VARCHAR) + '_P_' + appc.name AS 'key',
                      j.t_jobId AS jobId,
                      (CASE WHEN j.t_currentStatus = 8 THEN 'Success' ELSE 'Unknown' END ) AS jobstatus,
                      ISNULL(a.failureReason,'') AS jobfailedreason,
                      j.t_startTime AS startdate,
                      j.t_endTime AS completedate,
                      j.t_startTime AS queueddate,
                      0 AS expirationdate,
                      0 AS retention,
                      j.t_jobId AS description,
                      j.t_jobId AS jobsession,
                      j.t_BytesTransfered AS bytecount,
                      j.t_BytesTransfered AS byteprotected,
                      j.t_BytesTransfered AS bytebackedup,
                      ISNULL(a.noFilesTransfered,0) AS filecount,
                      'Replication Write' AS canonicallevel,
                      'Replication' AS levelname,
                      -1 AS levelcode,
                      appc.name AS clientfqname,
                      appc.displayName AS clientdisplayname,
                      appc.net_hostname AS hostname,
                      j.t_endTime - j.t_startTime AS jobduration,
                      (select TOP 1 StringVal from APP_ScReplicationPair WITH(NOLOCK) where propType=10001 and pairId=j.t_pairId) AS targetname,
                      (select TOP 1 StringVal from APP_ScReplicationPair WITH(NOLOCK) where propType=10001 and pairId=j.t_pairId) AS targetnameV2,
                      ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                            FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                            JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                             AND ga.clientId = appc.id
                             ORDER BY cg.name
                           FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                                + '\' + ag.name + '\' + bsn.name + '\' + appa.subclientName
                      AS groupname,
                      'Replication' AS groupsession,
                      j.t_endTime - j.t_startTime AS groupduration,
                      j.t_startTime AS groupdate,
                      j.t_pairId AS groupid,
                      -- policy and schedule are not defined for replication
                      NULL AS scheduleId,
                      NULL AS scheduleName,
                      NULL AS schedulePolicy,
                      NULL AS schedulePattern,
                      NULL AS scheduleBackupType,
                      NULL AS scheduleTask,
                      NULL AS scheduleBackupDay,
                      'Unknown' AS proprietarytype,
                      '' AS note
                    FROM	@tblJobList j
                    LEFT JOIN APP_Client appc WITH(NOLOCK) ON  appc.id = j.t_clId
                    LEFT JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = j.t_bkpSetId
                    LEFT JOIN APP_application appa WITH(NOLOCK) ON appa.id = j.t_pairId
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = appa.dataArchGrpId
                    LEFT JOIN JMCDRAttempts a WITH(NOLOCK) ON a.jobId = j.t_jobId AND a.phaseNum = j.t_currentPhase AND a.attemptNum = j.t_currentAttempt
                        WHERE
                          j.t_endTime >= {startDate} AND
                          j.t_endTime <= {endDate}
                          AND j.t_endTime IS NOT NULL
                    OPTION(RECOMPILE)
            ";
                // A job with no attempts has end time 0, so it passes the window only when
                // startDate is 0 or less. Both target columns read the same pair property.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                while (reader.Read())
                {
                    var data = new CvRestoreData(reader);
                    // Same null-key filter as the restore loop; a NULL client name gives a NULL
                    // key here too, because appc is a LEFT JOIN.
                    if (data.Key == null) continue;

                    yield return data;
                    count++;
                }
                reader.Close();
                }
            }
            TraceLog("PelveVel: Dumping Auxiliary replication jobs...");
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The auxiliary-copy schedule table is filled only when the
                // CommCellAuxCopySchedule view exists. When it does not exist, the schedule
                // columns come back NULL and the query still runs. Only admin jobs with optype 13
                // or 104 are included. The join to client groups repeats a job once per group, so
                // the rows are made distinct. When neither a client nor an
                // event-message client is found, the client and host fall back to @server. The key
                // then ends in "_P_" with no name, because ISNULL turns a missing display name
                // into an empty string.
                cmd.CommandText = $@"CREATE TABLE #AuxCopySchedule
                    (
                          scheduleId      INT NULL,
                          sp              NVARCHAR(144) NULL,
                          schedpattern    VARCHAR(19) NULL,
                          schedtype       NVARCHAR(270) NULL,
                          scheduleTask    VARCHAR(14) NULL,
                          schedday        VARCHAR(548) NULL,
                          sp_dest_copy_id VARCHAR(512) NULL
                    )
                ;

                IF OBJECT_ID('[dbo].[CommCellAuxCopySchedule]', 'V') IS NOT NULL
                    INSERT INTO #AuxCopySchedule (scheduleId, sp, schedpattern, schedtype, scheduleTask, schedday, sp_dest_copy_id)
                    SELECT DISTINCT scheduleId, sp, schedpattern, schedtype, scheduleTask, schedday, sp_dest_copy_id
                    FROM [dbo].[CommCellAuxCopySchedule] WITH(NOLOCK)
                    OPTION(RECOMPILE)
                ;
                
                    SELECT DISTINCT
                      CAST(j.jobid AS VARCHAR) + '_P_' + ISNULL(c.DisplayName, '') AS 'key',
                      j.jobid AS jobId,
                      ( CASE j.status
	                     WHEN 1 THEN 'Success'
	                     WHEN 2 THEN 'Failed'
	                     WHEN 3 THEN 'PartialSuccess'
	                     WHEN 4 THEN 'Killed'
	                     WHEN 5 THEN 'Stopped'
	                     WHEN 6 THEN 'Interrupted'
	                     WHEN 9 THEN 'Failed to Start'
	                     ELSE 'Unknown'
	                     END ) AS jobstatus,
                      j.failureReason AS jobfailedreason,
                      j.servstart AS startdate,
                      j.servend AS completedate,
                      j.servstart AS queueddate,
                      0 AS expirationdate,
                      0 AS retention,
                      j.jobid AS description,
                      j.jobid AS jobsession,
                      j.totalbackupsize AS bytecount,
                      j.totalbackupsize byteprotected,
                      j.totalbackupsize bytebackedup,
                      0 AS filecount,
                      'Replication Write' AS canonicallevel,
                      'Replication' AS levelname,
                      -1 AS levelcode,
                      CASE
                        WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                        WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                        ELSE @server
                      END AS clientfqname,
                      CASE
                        WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                        WHEN evm.client IS NOT NULL THEN evm.client
                        ELSE @server
                      END AS clientdisplayname,
                      CASE
                        WHEN c.DisplayName IS NULL AND evm.client IS NULL THEN @server
                        ELSE c.InterfaceName
                      END AS hostname,
                      j.servend - j.servstart AS jobduration,
                      CASE
                            WHEN c.DisplayName IS NULL AND evm.client IS NULL AND jdcst.copyname IS NOT NULL THEN
                                 jdcst.copyname
                            ELSE
                              (select t4.sourcecopyname from TempCvView4 t4 WITH(NOLOCK) where t4.copyid = jdcst.archgrpcopyid)
                            END
                      AS targetname,
                              (select t4.sourcecopyname from TempCvView4 t4 WITH(NOLOCK) where t4.copyid = jdcst.archgrpcopyid)
                      AS targetnameV2,
                      j.archGrpName AS groupname,
                      'Aux Copy' AS groupsession,
                      j.servend - j.servstart AS groupduration,
                      j.servstart AS groupdate,
                      j.archGrpID AS groupid,
                      CAST(sp.scheduleId AS VARCHAR) AS scheduleId,
                      sp.schedtype as scheduleName,
                      sp.sp as schedulePolicy,
                      sp.schedpattern as schedulePattern,
                      '' as scheduleBackupType,
                      sp.scheduleTask,
                      sp.schedday as scheduleBackupDay,
                      'Unknown' AS proprietarytype,
                      '' AS note
                    FROM	JMDataCopiedStatsTable jdcst WITH(NOLOCK)
                    LEFT JOIN JMAdminJobStatsTable j WITH(NOLOCK) on j.jobId = jdcst.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = j.archGrpID
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN APP_ClientGroupAssoc ga WITH(NOLOCK) ON ga.clientId = c.id
                    LEFT JOIN APP_ClientGroup cg WITH(NOLOCK) ON cg.id = ga.clientGroupId
                    OUTER APPLY (SELECT TOP 1 client FROM evMsg evm1 WITH(NOLOCK) WHERE evm1.jobId_l = j.jobId) AS evm
                    OUTER APPLY (SELECT TOP 1 ccacs.scheduleId, ccacs.sp, ccacs.schedpattern, ccacs.schedtype, ccacs.scheduleTask, ccacs.schedday
                                 FROM #AuxCopySchedule ccacs WITH (NOLOCK)
                                 WHERE ccacs.scheduleId = j.subTaskId and ccacs.sp_dest_copy_id = CAST(j.archGrpCopyID AS VARCHAR)) AS sp
                        WHERE
                          j.servend >= {startDate} AND
                          j.servend <= {endDate} AND
                          j.optype IN (13, 104)
                   OPTION(RECOMPILE)
           
                DROP TABLE #AuxCopySchedule
                ";
                // A null server becomes an empty string, because a parameter whose value is null
                // is treated as not supplied and the command would fail. With an empty server,
                // rows that fall back to @server get an empty ClientFQName and are dropped by the
                // filter below.
                cmd.Parameters.AddWithValue("@server", server ?? string.Empty);

                // Job status codes map to names through the CASE list, with Unknown for any other
                // code. targetname is the copy name only when neither a client nor an
                // event-message client exists and a copy name is present, and otherwise the source
                // copy name looked up by copy id, which is also targetnameV2. Schedule columns
                // come from the first #AuxCopySchedule row matching both the subtask id and the
                // destination copy id as text; TOP 1 has no ORDER BY, so among several matches the
                // choice is not fixed. The WHERE filters admin-job columns, so copy rows without
                // an admin job drop out despite the LEFT JOIN.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                while (reader.Read())
                {
                    // hostname is NULL for rows whose client is missing but whose event-message
                    // client is found, since only the case where both are missing falls back to
                    // @server.
                    var data = new CvRestoreData(reader);
                    // Unlike the other two loops, empty strings are rejected as well as nulls,
                    // which drops rows named by an empty server value.
                    if (string.IsNullOrEmpty(data.Key) || string.IsNullOrEmpty(data.ClientFQName)) continue;

                    yield return data;
                    count++;
                }
                reader.Close();
                }
            }
            // This total covers replication and auxiliary-copy rows together, since count was not
            // reset between those two loops.
            TraceLog("PelveVel: {0} replication jobs dumped.", count);
        }

        /// <summary>
        /// Yields failure messages for jobs ending in the window, keyed in the same formats as the
        /// restore and auxiliary-copy rows: backup jobs as jobId_P_DisplayName, VM child jobs as
        /// jobId_VMName and admin jobs as jobId_P_ with no name. One query joins three selects with
        /// UNION, which also removes rows repeated across them, and the combined result is ordered
        /// by key.
        /// </summary>
        private IEnumerable<CvErrorCacheMessagesNoParams> DumpErrorCacheMessagesNoParams(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping ErrorCacheMessagesNoParams...");
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Each select reads message text from evLocaleMsgs for LocaleID 0, and the first
                // two skip the Media Manager subsystem. The backup select uses inner joins, so a
                // job lacking an application, client or backup-set row yields no messages. The VM
                // select needs application type 106, a non-null VM name and a VM row whose last
                // successful job is this job, so its key is always jobId_VMName, such as
                // 7000_vm01. The first select has no application-type filter, so a VM job's
                // messages appear under both key forms.
                cmd.CommandText = $@"SELECT DISTINCT
                    CAST(fm.jobId AS VARCHAR) + '_P_' + c.DisplayName AS jobId,
                    fm.errorType,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsg fm WITH(NOLOCK)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = fm.jobId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = fm.messageId) AND (en.LocaleID = 0)
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    WHERE
                    j.servEndDate >= {startDate} AND
                    j.servEndDate <= {endDate} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    UNION
                    --errors for VM Jobs
                    SELECT DISTINCT
                    (SELECT CASE
                            WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName
                            ELSE CAST(fm.jobId AS VARCHAR) + '_' + vminf.VMName
                    END) AS jobId,
                    fm.errorType,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsg fm WITH(NOLOCK)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = fm.jobId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = fm.messageId) AND (en.LocaleID = 0)
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    JOIN #vmcommvjobinfo vminf ON vminf.BackupSetID = bsn.id AND vminf.LastSuccessfulBackupJobId = j.jobId
                    AND 
                    --only gets messages for children vm jobs with errors if the childjobid is equal to parent jobid
                    ((vminf.childjobId = vminf.parentJobId AND vminf.jobstatus != 'Success') OR 
                    --gets all messages for children vm if the childjobid is NOT equal to parent jobid
                    (vminf.childjobId != vminf.parentJobId )
                    )
                    WHERE
                    j.servEndDate >= {startDate} AND
                    j.servEndDate <= {endDate} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    AND a.appTypeId = 106
                    AND vminf.VMName IS NOT NULL

                    -- 'Data Aging (optype = 10) and DDB Verification (optype = 31) Admin Jobs' 
                    UNION
                    SELECT 
                    CAST(j.jobId AS VARCHAR) + '_P_' AS jobId,
                    fm.errorType,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsg fm
                    JOIN JMAdminJobStatsTable j WITH(NOLOCK) ON j.jobId = fm.jobId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = fm.messageId) AND (en.LocaleID = 0)
                    WHERE
                    j.servEnd >= {startDate} AND
                    j.servEnd <= {endDate} AND
                    j.servEnd IS NOT NULL AND
                    j.optype IN (10, 31)

                    ORDER BY
                    jobId ASC
                    OPTION(RECOMPILE)";

                // ORDER BY sorts keys as text, so job 10 sorts before job 9; the restore query's
                // key order works the same way.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                while (reader.Read())
                {
                    // Unlike the restore loops, every row is yielded without a key check.
                    var data = new CvErrorCacheMessagesNoParams(reader);
                    yield return data;
                    count++;
                }
                reader.Close();
                }
            }

            // Logged only once the caller has read every row.
            TraceLog("PelveVel: {0} ErrorCacheMessagesNoParams dumped.", count);
        }
    }
}
