/*
 * Reads backup job records for a window of end times from a backup catalog database and streams
 * them as CvBackupData objects. The single iterator method first runs a batch that builds the temp
 * table #vmcommvjobinfo of per-VM child jobs. It then picks SQL string templates according to its
 * flags and fills their numbered placeholders with String.Format. The second batch creates and
 * drops its own temp tables and returns one result set that unions ordinary backups, VM child
 * jobs, admin jobs and, optionally, per-copy rows. It reads the first batch's temp table, so both
 * commands need the same session, and rows with a null Key are skipped.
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
        /// Because of yield return, no SQL runs when this method is called. Both batches execute
        /// only once a caller starts enumerating, and the final trace line appears only after
        /// enumeration reaches the end. startDate and endDate are written into the SQL text as
        /// numbers and bound an inclusive window: the fixed job arms compare them with servEndDate
        /// or servEnd, the copy arm with copiedTime. olderPelvevelVersion, collectMediaType,
        /// collectOperationType and collectCopyDetails only swap template fragments and keep the
        /// same column list. usePelvevelHistoryDB is only handed on to
        /// ApplyPelvevelMediaPlaceholders.
        /// </summary>
        IEnumerable<CvBackupData> DumpBackupData(
            long startDate, long endDate,
            bool collectCopyDetails,
            bool olderPelvevelVersion,
            string serverName,
            bool collectMediaType,
            bool collectOperationType,
            bool usePelvevelHistoryDB)
        {
            // Counts only the rows actually handed to the caller. Rows skipped for a null Key, and
            // rows never reached because the caller stopped early, are left out of the final
            // trace.
            int count = 0;
            // Logged on the first MoveNext of the enumerator, not when the method is called,
            // because the whole body is deferred until enumeration begins.
            TraceLog("PelveVel: Dumping backup jobs...");

            // The command is disposed right after the insert. The #vmcommvjobinfo temp table it
            // creates belongs to the database session, not to the command, so it remains for the
            // second command further down.
            using (var cmd = Sql.CreateCommand())
            {
                // Builds the VM child-job table in two steps. The CREATE always runs, while the
                // INSERT is guarded by OBJECT_ID, so on a catalog lacking APP_VMProp or
                // CommCellVMBackupInfo the table stays empty and the VM arm and the child-job
                // exclusion find nothing. The INSERT keeps only APP_VMProp rows with attrName
                // 'vmAgent' and adds failure reason, size and host through three optional
                // self-joins on the same table. Its date filter is on the parent backup's
                // bk.servEndDate, which is why the VM arm only checks parentJobServEndDate for
                // NULL. {0} and {1} are startDate and endDate.
                cmd.CommandText = String.Format(@"
                    CREATE TABLE  #vmcommvjobinfo (
                        childJobId INT,
                        parentJobId INT,
                        vmClientID INT,
                        vmClientServerID INT,
                        BackupSetID INT,
                        LastSuccessfulBackupJobId BIGINT,
                        VMServer nvarchar(1024) COLLATE database_default,
                        VMName nvarchar(1024) COLLATE database_default,
                        InstanceName nvarchar(1024) COLLATE database_default,
                        VMSizeBytes BIGINT,
                        VMBackupSizeBytes BIGINT,
                        jobstatus nvarchar(100) COLLATE database_default,
                        bkpLevel INT,
                        servStartDate INT,
                        servEndDate INT,
                        parentJobServEndDate INT,
                        VMFailureReason nvarchar(1024) COLLATE database_default,
                        vmHost nvarchar(1024) COLLATE database_default,
                        vmAgent nvarchar(1024) COLLATE database_default,
                    )

                IF OBJECT_ID('dbo.APP_VMProp') IS NOT NULL AND OBJECT_ID('dbo.CommCellVMBackupInfo') IS NOT NULL
                    BEGIN
                      DECLARE @EndTime INT = {1}
                      DECLARE @StartTime INT
                      SET @StartTime = {0}

                      INSERT INTO  #vmcommvjobinfo (
                      childJobId, 
                      parentJobId,
                      vmClientID,
                      vmClientServerID,
                      VMServer,
                      VMName,
                      InstanceName,
                      BackupSetID,
                      LastSuccessfulBackupJobId,
                      VMSizeBytes,
                      VMBackupSizeBytes,
                      jobstatus,
                      bkpLevel,
                      servStartDate,
                      servEndDate,
                      parentJobServEndDate,
                      vmFailureReason,
                      vmHost,
                      vmAgent
                      )
                      SELECT 
                             pro.clientJobId AS childJobId
                            ,pro.jobId as ParentJobId
                            ,pro.VMclientId AS vmClientID
                            ,VMJobs.virtualizationclientid AS vmClientServerID
                            ,VMJobs.virtualizationclient AS VMServer
                            ,VMJobs.vmname AS VMName
                            ,appI.name AS InstanceName
                            ,app.backupSet AS BackupSetID
                            ,pro.clientJobId AS LastSuccessfulBackupJobId
                            ,vmProSize.attrVal  AS VMSizeBytes
                            ,vmJobs.VMBackupSizeBytes AS VMBackupSizeBytes
                            ,vmJobs.vmstatus 
                            ,vmJobs.backuplevelInt
                            ,vmJobs.startdateunixsec
                            ,VMJobs.enddateunixsec
                            ,bk.servEndDate
                            ,vmProFailure.attrVal as vmFailureReason
                            ,vmProHost.attrVal as vmHost
                            ,pro.attrVal as vmAgent
                        FROM CommCellVMBackupInfo VMJobs WITH(NOLOCK)
                        JOIN APP_VMProp pro WITH(NOLOCK) ON pro.jobId = VMJobs.jobid AND pro.VMclientId = VMJobs.vmclientid
                        LEFT JOIN APP_VMProp vmProFailure WITH(NOLOCK) ON vmProFailure.jobId = VMJobs.jobid AND vmProFailure.VMclientId = VMJobs.vmclientid AND vmProFailure.attrName ='vmFailureReason'
                        LEFT JOIN APP_VMProp vmProSize WITH(NOLOCK) ON vmProSize.jobId = VMJobs.jobid AND vmProSize.VMclientId = VMJobs.vmclientid AND  vmProSize.attrName ='vmSize'
                        LEFT JOIN APP_VMProp vmProHost WITH(NOLOCK) ON vmProHost.jobId = VMJobs.jobid AND vmProHost.VMclientId = VMJobs.vmclientid AND  vmProHost.attrName ='vmHost'
                        JOIN JMBkpStats bk  WITH(NOLOCK) ON bk.jobId = VMJobs.jobid
                        JOIN APP_Application app WITH(NOLOCK) ON app.id = bk.appId AND app.appTypeId = bk.appType
                        JOIN APP_InstanceName appI WITH(NOLOCK) ON appI.id = app.instance
                        WHERE pro.attrName ='vmAgent'
                          AND bk.servEndDate >= @StartTime 
                          AND bk.servEndDate <= @EndTime
                        OPTION(RECOMPILE)
        END
        ", startDate, endDate);

                // Writes the generated batch, with both dates already substituted, to the trace,
                // so the exact text sent to the server shows up in the log.
                TraceLog("PelveVel inserting in temp #vmcommvjobinfo table:\n{0}", cmd.CommandText);

                // Must finish before the main query runs. The main query's VM arm joins
                // #vmcommvjobinfo, and its primary arm uses the table to drop child jobs whose
                // childJobId differs from their ParentJobId. Such a child is therefore reported
                // once, by the VM arm, while a child that shares its parent's id stays in the
                // primary arm. If the table were missing, the second batch would fail with an
                // invalid object name error when it reached those references.
                cmd.ExecuteNonQuery();
            }

            // A correlated subquery spliced into every arm at placeholder {6}. Among the
            // JMBkpAtmptStats rows for the row's j.jobId that have a non-null mediaAgent, it
            // returns the one with the latest writeTime. Example: attempts written at 100 with
            // agent A and at 250 with agent B give B. It relies on each arm having an alias j with
            // a jobId column; in the admin arms j is JMAdminJobStatsTable. The trailing comma
            // belongs to the fragment, so the template puts the next column directly after the
            // placeholder.
            string selectMediaAgent = @"
                    (SELECT TOP 1 bas.mediaAgent
                        FROM JMBkpAtmptStats bas WITH(NOLOCK)
                        WHERE bas.JobId = j.jobId 
                          AND bas.mediaAgent IS NOT NULL
                        ORDER BY bas.writeTime DESC
                    ) AS mediaAgent,
                ";

            // Spliced in at {7} and into the copy arm, this yields a cluster node name for the
            // row's instance. The first branch looks up a node client through
            // APP_DBClusterInstance for a.instance. The second handles appTypeId 64 rows, casts
            // the 'Coordinator Node' attrVal to INT and uses it as a client id. UNION removes a
            // name found by both branches. If the two names differ, the outer TOP 1 has no ORDER
            // BY and returns one of them. Every arm receiving this fragment must expose alias a
            // with instance and appTypeId.
            string selectNode = @"
                    (
                    SELECT TOP 1 NodeName
                    FROM (
                        --PostgreSQL cluster info
                        SELECT TOP 1 nodeclient.name AS NodeName
                        FROM APP_InstanceName WITH(NOLOCK)
                        JOIN APP_DBClusterInstance appdbcluster WITH(NOLOCK) ON appdbcluster.instanceId = APP_InstanceName.id
                        JOIN APP_Client nodeclient WITH(NOLOCK) ON nodeclient.id = appdbcluster.clientId
                        WHERE APP_InstanceName.id = a.instance

                        UNION

                        --MongoDB cluster info
                        SELECT TOP 1 clusterNode.name AS NodeName
                        FROM dbo.APP_InstanceProp instPropMongoDBCluster WITH(NOLOCK)
                        JOIN dbo.APP_InstanceProp instPropNode WITH(NOLOCK) 
                          ON instPropNode.componentNameId = instPropMongoDBCluster.componentNameId
                        JOIN dbo.APP_InstanceProp MongoDbHostName WITH(NOLOCK)
                          ON MongoDbHostName.componentNameId = instPropNode.componentNameId 
                        JOIN App_Client clusterNode WITH(NOLOCK)
                          ON clusterNode.id = CAST(instPropNode.attrVal AS INT)
                        WHERE  a.appTypeId = 64 --[BigDataApps]
                        AND instPropMongoDBCluster.componentNameId = a.instance
                        AND instPropMongoDBCluster.attrName = 'Distributed Cluster Type' 
                        AND instPropMongoDBCluster.attrVal = '8' 
                        AND instPropMongoDBCluster.modified = 0
                        AND instPropNode.componentNameId = a.instance
                        AND instPropNode.attrName = 'Coordinator Node'
                        AND instPropNode.modified = 0
                        AND MongoDbHostName.attrName = 'MongoDB Hostname' 
                        AND MongoDbHostName.modified = 0
                        ) AS clusterNodeName
                    ) AS NodeName,
            ";

            // Copy-arm variant of the media agent lookup. It is used only in unionCopy because it
            // names dsCopy, which exists only in that arm. NULLIF turns an auxCopyJobId of 0 into
            // NULL, and COALESCE then falls back to the backup's own job id. With auxCopyJobId 0
            // or NULL and jobId 500 it looks up job 500; with auxCopyJobId 812 it looks up job
            // 812. As in the primary lookup, the latest writeTime with a non-null agent wins.
            string selectAuxMediaAgent = @"
                    (SELECT TOP 1 bas.mediaAgent
                        FROM JMBkpAtmptStats bas WITH(NOLOCK)
                        WHERE bas.JobId = COALESCE(NULLIF(dsCopy.auxCopyJobId, 0), j.jobId)
                          AND bas.mediaAgent IS NOT NULL
                        ORDER BY bas.writeTime DESC
                    ) AS mediaAgent,
                ";
            
            // With this flag the three lookups become empty-string columns. Each replacement keeps
            // its alias and trailing comma, so every UNION arm still has the same number of
            // columns in the same positions, which UNION requires.
            if (olderPelvevelVersion)
            {
                // Replaces the latest-attempt subquery at {6}, so the main query does not touch
                // JMBkpAtmptStats on this path.
                selectMediaAgent = @"
                    '' AS mediaAgent,
                ";

                // The copy arm's counterpart. It has to change along with the other two, since
                // unionCopy is formatted later from whatever these strings hold at that moment.
                selectAuxMediaAgent = @"
                    '' AS mediaAgent,
                ";

                // Replaces the cluster-node subquery. The copy section also picks up this value,
                // because it is formatted after this block.
                selectNode = @"
                    '' AS NodeName,
                ";
            }

            // Main query template; collectMediaType picks between two versions, and the false
            // version creates #mediatype but never fills it. Both fill #jobPolicyScheduleInfo with
            // distinct schedule rows. Both then run one SELECT of four arms joined by UNION:
            // primary backups from JMBkpStats, VM child jobs from #vmcommvjobinfo, opType 11 jobs,
            // and opType 10 and 31 jobs. They append {8} and drop the two temp tables. With
            // #mediatype empty, the proprietarytype subquery finds no row and yields NULL; its
            // inner ISNULL covers only a matching row whose name is NULL. A literal brace added
            // here must be doubled for String.Format.
            string selectMediaType = collectMediaType ? @"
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
                
                CREATE TABLE #mediatype
                (
                   ArchGroupID BIGINT,
                   MediaTypeName VARCHAR(32)
                )
                ;

                --depending of the customer environment the view CNMMMediaInfoView gets Arithmetic overflow error
                -- use same select that is in the view and also getting the columns we need
                INSERT INTO #mediaType(ArchGroupID,MediaTypeName)
                    SELECT DISTINCT v.ArchGroupID, v.MediaTypeName
                    FROM (
                    SELECT	DISTINCT M.MediaTypeID, 
                            MT.MediaTypeName,
		                    ISNULL(AR.ArchGroupID, 1) AS ArchGroupID
                    FROM	MMMedia M WITH (NOLOCK)
                                      LEFT OUTER JOIN MMLibrary L WITH (NOLOCK) ON M.LibraryID = L.LibraryID
				                      LEFT OUTER JOIN MMMediaType MT WITH (NOLOCK) ON M.MediaTypeId = MT.MediaTypeId
				                      LEFT OUTER JOIN MMSpareGroup MSG WITH (NOLOCK) ON M.SpareGroupId = MSG.SpareGroupId
				                      LEFT OUTER JOIN MMExportLocation EL WITH (NOLOCK) ON M.ExportLocationId = EL.ExportLocationId
				                      LEFT OUTER JOIN MMContainer MC WITH (NOLOCK) ON M.ContainerId = MC.ContainerId
				                      LEFT OUTER JOIN (SELECT	MediaID,
							                                    MAX(LastRestoreTime) AS LastRestoreTime,
							                                    MAX(LastBackupTime) AS LastBackupTime
					                                    FROM	MMMediaSide WITH (NOLOCK)
					                                    GROUP BY MediaID) MS ON M.MediaID = MS.MediaID
				                      LEFT OUTER JOIN ( SELECT	DISTINCT MV.MediaID, MV.MediaGroupID, ArchGroupID, ArchGroupCopyId
					                                    FROM	(SELECT	MediaID, MAX(MediaGroupID) AS MediaGroupID
										                                    FROM MMVolume WITH (NOLOCK)
										                                    WHERE MediaGroupID > 0
										                                    GROUP BY MediaID) MV, ArchStream A
					                                    WHERE	MV.MediaGroupID = A.MediaGroupID) AR ON M.MediaID = AR.MediaID
				                      LEFT OUTER JOIN ( SELECT	MediaID,
				  						                    MIN(case VolumeFlags when 4 then 1 when 3 then 2 when 1 then 3 when 7 then 4
				  						                    when 2 then 5 when 5 then 6 else 0 end) AS MediaStatus
				  						                    FROM	MMVolume WITH (NOLOCK)
				  						                    WHERE	RecordingFormatId <> 10001
				  						                    GROUP BY MediaID
				  						                    UNION
				  						                    SELECT	MediaID, (CASE isOffline WHEN 1 THEN 5 ELSE 3 END)
				  						                    FROM	MMMountPath MP WITH (NOLOCK), MMMediaSide MS WITH (NOLOCK)
				  						                    WHERE	MP.MediaSideID = MS.MediaSideID) V	ON M.MediaID = V.MediaID
                    WHERE	M.MediaID > 0
		                    AND M.MediaTypeID <> 10001
                    UNION
                    SELECT	DISTINCT M.MediaTypeID,
		                    MT.MediaTypeName,
		                    ISNULL(AR.ArchGroupID, 1) AS ArchGroupID
                    FROM	MMMedia M WITH (NOLOCK)
		                    LEFT OUTER JOIN MMMediaType MT WITH (NOLOCK) ON M.MediaTypeId = MT.MediaTypeId
		                    INNER JOIN MMLibrary L WITH (NOLOCK) ON M.LibraryID = L.LibraryID
		                    INNER JOIN MMMediaSide MS WITH (NOLOCK) ON M.MediaID = MS.MediaID
		                    INNER JOIN MMMountPath MP WITH (NOLOCK) ON MS.MediaSideID = MP.MediaSideID
		                    LEFT OUTER JOIN (SELECT	DISTINCT MV.MediaID, MV.MediaGroupID, ArchGroupID, ArchGroupCopyId
			                                    FROM	(SELECT	MediaID, MAX(MediaGroupID) AS MediaGroupID
								                                    FROM MMVolume WITH (NOLOCK)
								                                    WHERE MediaGroupID > 0
								                                    GROUP BY MediaID) MV, ArchStream A
			                                    WHERE	MV.MediaGroupID = A.MediaGroupID ) AR ON M.MediaID = AR.MediaID
                    WHERE	M.MediaID > 0
	                    AND M.MediaTypeID = 10001) as v
                    OPTION(RECOMPILE)
                ;
                
                SELECT DISTINCT
                        CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName 
                     AS 'key',
                    j.jobId,
                    j.servStartDate AS startdate,
                    j.servEndDate AS completedate,
                    j.servStartDate AS queueddate,
                    CASE
                        WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0
                        ELSE 
                            CASE 
                                WHEN CAST(j.servStartDate AS bigint) + (CAST(vjob.retentionDays AS bigint) * 86400) > 2147483647 THEN 2147483647
                                ELSE j.servStartDate + (vjob.retentionDays * 86400)
                            END
                    END AS expirationdate,
                    CASE WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0 
                         ELSE vjob.retentionDays 
                    END AS retention,
                    j.jobId AS description,
                    j.jobId AS jobsession,
                    CASE
                       WHEN j.totalUncompBytes IS NULL THEN -1
                       ELSE j.totalUncompBytes
                    END AS byteprotected,
                    CASE
                       WHEN j.nwTransBytes IS NULL THEN -1
                       ELSE j.nwTransBytes
                    END AS bytecount,
                     CASE
                       WHEN j.totalBackupSize IS NULL THEN -1
                       ELSE j.totalBackupSize
                    END AS bytebackedup,
                    CASE
                       WHEN j.totalNumOfFiles IS NULL THEN -1
                       ELSE j.totalNumOfFiles
                    END AS filecount,
                    CASE
	                    WHEN opTable.opName LIKE '%Backup Copy%' THEN 'Replication Write'
	                    WHEN j.bkpLevel = 1 OR j.bkpLevel = 32768 THEN 'Full'
                        --GOT FROM THE PELVEVEL FUNCTION [GetJobBackupTypeString]
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81, 125) THEN 'Transaction Log'
	                    WHEN j.bkpLevel = 2 THEN 'Incremental'
	                    WHEN j.bkpLevel = 4 THEN 'Differential'
	                    WHEN j.bkpLevel = 64 THEN 'Synthetic Full'
	                    ELSE 'Unknown'
                    END AS canonicallevel,
                    CASE
                        WHEN j.bkpLevel = 1 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Full'
	                    WHEN j.bkpLevel = 1 THEN 'Full'
	                    WHEN j.bkpLevel = 2 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Incremental'
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81) THEN 'Transaction Log'
                        WHEN j.bkpLevel = 2 AND a.appTypeId = 125 THEN 'Log Only'
	                    WHEN j.bkpLevel = 2 THEN 'Incremental'
	                    WHEN j.bkpLevel = 4 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Differential'
	                    WHEN j.bkpLevel = 4 THEN 'Differential'
	                    WHEN j.bkpLevel = 64 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy SyntheticFull'
	                    WHEN j.bkpLevel = 64 THEN 'SyntheticFull'
                        WHEN j.bkpLevel = 32768 THEN 'Online Full'
	                    ELSE 'Unknown'
                    END AS levelname,
                    j.bkpLevel AS levelcode,
                    vjob.jobstatus AS jobstatus,
                    vjob.jobfailedreason AS jobfailedreason,
                    CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                    END AS clientfqname,
                    CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                    END AS clientdisplayname,
                    {7}
                    c.InterfaceName AS hostname,
                    j.servEndDate - j.servStartDate AS jobduration,
                    -- when c.DisplayName is null the key will also be null, the post process will remove entry with empty key then add the job back as Orphan
                        CASE
                            WHEN a.appTypeId = 106 AND a.subclientName IS NOT NULL THEN a.subclientName
                            WHEN ascp.attrVal IS NOT NULL THEN
                                c.DisplayName + '\' +
                                -- Virtual Agent Instance
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value '172.16.9.12', using index of spaces and trimming off trail '0 0'
                                SUBSTRING(ascp.attrVal, CHARINDEX(' ', ascp.attrVal) + 1, LEN(ascp.attrVal) - CHARINDEX(' ', ascp.attrVal) - 4) + '\' +
                                -- VM Name
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value 'vm-client11'
                                SUBSTRING(ascp.attrVal, 1, CHARINDEX(' ', ascp.attrVal) - 1)
                            ELSE
                                CASE
                                    WHEN a.subclientName IS NULL THEN 'unknown'
                                    ELSE a.subclientName
                                END
                        END 
                    AS targetname,
                    -- Fixed Target aka fixedTarget
                       bsn.name  + '\' + a.subclientName  
                    AS targetNameV2,
                    -- APP_ClientGroupAssoc can have more than one client per group, so is one to many
                    ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                         AND ga.clientId = c.id
                         ORDER BY cg.name
                       FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                            + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName 
                    AS groupname,
                    CASE WHEN at.name = '' THEN 'Agent AppId ' +  CAST(j.appType AS VARCHAR)
                            ELSE at.name
                    END AS groupsession,
                    j.servEndDate - j.servStartDate AS groupduration,
                    j.servStartDate AS groupdate,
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
                    (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                    ) AS proprietarytype,
                    vjob.instance AS instance,
                    {6}
                    (SELECT MAX(jmds.archCheckStatus) 
                        FROM JMJobDataStats jmds WITH(NOLOCK)
                        WHERE jmds.JobId = j.jobId 
                    ) AS DataVerificationStatusId,
                    [CV_DEVICENAMES_EXPR] AS devicenames,
                    [CV_VOLUMENAMES_EXPR] AS volumenames,
                    [CV_LIBRARYNAMES_EXPR] AS librarynames,
                    j.jobId  AS ParentJobId,
                    '' AS VMName,
                    0  AS VMSizeBytes,
                    '' AS vmChildJobFailureReason,
                    vJob.encrypted AS Encrypted,
                    ISNULL((SELECT DISTINCT 'Yes'
                           FROM dbo.archFile AF WITH (NOLOCK)
                           INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                           INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                           WHERE AF.appId = a.id
                    ), 'No') AS Immutable,
                    ISNULL(physicalNode.name, '') AS PhysicalNode,
                    {9}
                    vjob.data_sp AS storagePolicy
                    {3}
                    FROM JMBkpStats j WITH(NOLOCK)
                    JOIN CommCellBackupInfo vjob WITH(NOLOCK) ON vjob.jobId = j.jobId
                    LEFT JOIN JMJobDataStats ds WITH(NOLOCK) ON ds.jobId = j.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                    LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                    LEFT JOIN APP_commCell cc WITH(NOLOCK) ON cc.id = j.commCellId
                    LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    -- This clause checks a backup set, and if it's for a virtual server,
                    -- ensures we associate the job info for just the VMs in that backup set.
                    -- We know the VM name from vmInf.VMName, and check it against the list of
                    -- items in the backup set from ascp.attrVal.
                    LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN EvMsgCache evmc WITH(NOLOCK) ON evmc.evMsgId = evm.id
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
                    {10}
                    LEFT JOIN JMOpTable opTable WITH(NOLOCK) ON j.opType = opTable.operation
                    {4}
                    WHERE  j.servEndDate >= {0} 
                       AND j.servEndDate <= {1}
                       AND j.servEndDate IS NOT NULL
                       AND c.DisplayName IS NOT NULL
                       --exclude Virtual Server children backups jobs added to the temp table
                       AND j.jobId NOT IN (SELECT DISTINCT vmjobs.childjobid FROM #vmcommvjobinfo vmjobs WHERE vmjobs.childJobId = j.jobId AND vmjobs.childjobId != vmJobs.ParentJobId)
                       --exclude Virtual Server children backups jobs and 
                       -- include the parent job in case the children jobs have the same child jobid than the parentjobid
                       -- this happens with some jobs who are virtual server jobs and have children virtual servers clients with the same parentjobid
                       AND j.jobId NOT IN (SELECT DISTINCT vmprop.clientJobId  
                                           FROM APP_VMProp vmprop WITH(NOLOCK) 
                                           WHERE vmprop.clientJobId = j.jobId 
                                             AND vmprop.attrname = 'vmAgent'
                                             AND vmprop.clientJobId != vmprop.jobId)
                       {2}
             -- Virtual Server Backups
             UNION    
                SELECT DISTINCT
                    CAST(vmJobs.childJobId AS VARCHAR) + '_VM_' + vmJobs.VMName  AS 'key',
                    vmJobs.childJobId AS jobId,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS startdate,
                    CASE WHEN vmJobs.servEndDate IS NULL OR vmJobs.servEndDate = 0 THEN j.servEndDate
                         ELSE vmJobs.servEndDate 
                         END AS completedate,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS queueddate,
                    CASE
                        WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0
                        ELSE 
                            CASE 
                                WHEN CAST(j.servStartDate AS bigint) + (CAST(vjob.retentionDays AS bigint) * 86400) > 2147483647 THEN 2147483647
                                ELSE j.servStartDate + (vjob.retentionDays * 86400)
                            END
                    END AS expirationdate,
                    CASE WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0 
                         ELSE vjob.retentionDays 
                    END AS retention,
                    vmJobs.childJobId AS description,
                    j.jobId AS jobsession,
                    ISNULL(vmJobs.VMSizeBytes,0)  AS byteprotected,
                    ISNULL(vmJobs.VMBackupSizeBytes,0) AS bytecount,
                    ISNULL(vmJobs.VMBackupSizeBytes,0) AS bytebackedup,
                    -1 AS filecount,
                    CASE
	                    WHEN opTable.opName LIKE '%Backup Copy%' THEN 'Replication Write'
	                    WHEN vmJobs.bkpLevel = 1 OR vmJobs.bkpLevel = 32768  THEN 'Full'
                        --GOT FROM THE PELVEVEL FUNCTION [GetJobBackupTypeString]
                        WHEN vmJobs.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81,125) THEN 'Transaction Log'
	                    WHEN vmJobs.bkpLevel = 2 THEN 'Incremental'
	                    WHEN vmJobs.bkpLevel = 4 THEN 'Differential'
	                    WHEN vmJobs.bkpLevel = 64 THEN 'Synthetic Full'
	                    ELSE 'Unknown'
                    END AS canonicallevel,
                    CASE
                            WHEN vmJobs.bkpLevel = 1 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Full'
	                        WHEN vmJobs.bkpLevel = 1 THEN 'Full'
	                        WHEN vmJobs.bkpLevel = 2 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Incremental'
                            WHEN vmJobs.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81) THEN 'Transaction Log'
                            WHEN vmJobs.bkpLevel = 2 AND a.appTypeId = 125 THEN 'Log Only'
	                        WHEN vmJobs.bkpLevel = 2 THEN 'Incremental'
	                        WHEN vmJobs.bkpLevel = 4 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Differential'
	                        WHEN vmJobs.bkpLevel = 4 THEN 'Differential'
	                        WHEN vmJobs.bkpLevel = 64 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy SyntheticFull'
	                        WHEN vmJobs.bkpLevel = 64 THEN 'SyntheticFull'
                            WHEN vmJobs.bkpLevel = 32768 THEN 'Online Full'
	                        ELSE 'Unknown'
                    END AS levelname,
                    vmJobs.bkpLevel AS levelcode,
                    vmJobs.jobstatus AS jobstatus,
                    vmJobs.VMFailureReason AS jobfailedreason,
                    CASE
                           WHEN c.DisplayName IS NULL THEN evm.client
                           ELSE c.DisplayName
                    END AS clientfqname,
                    CASE
                           WHEN c.DisplayName IS NULL THEN evm.client
                           ELSE c.DisplayName
                    END AS clientdisplayname,
                    {7}
                    CASE 
                           WHEN ISNULL(c.InterfaceName,'') = '' THEN vmjobs.vmHost  
                           ELSE c.InterfaceName 
                    END AS hostname,
                    CASE WHEN ( (vmjobs.servEndDate IS NULL OR vmJobs.servEndDate = 0) AND
 					            (vmjobs.servStartDate IS NULL OR vmjobs.servStartDate = 0)) THEN
                              j.servEndDate - j.servStartDate
                         ELSE vmjobs.servEndDate - vmjobs.servStartDate 
                         END AS jobduration,
                    -- when c.DisplayName is null the key will also be null, the post process will remove entry with empty key then add the job back as Orphan
                    CASE
                            WHEN a.appTypeId = 106 AND a.subclientName IS NOT NULL THEN a.subclientName
                            WHEN ascp.attrVal IS NOT NULL THEN
                                c.DisplayName + '\' +
                                -- Virtual Agent Instance
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value '172.16.9.12', using index of spaces and trimming off trail '0 0'
                                SUBSTRING(ascp.attrVal, CHARINDEX(' ', ascp.attrVal) + 1, LEN(ascp.attrVal) - CHARINDEX(' ', ascp.attrVal) - 4) + '\' +
                                -- VM Name
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value 'vm-client11'
                                SUBSTRING(ascp.attrVal, 1, CHARINDEX(' ', ascp.attrVal) - 1)
                            ELSE
                                CASE
                                    WHEN a.subclientName IS NULL THEN 'unknown'
                                    ELSE a.subclientName
                                END
                    END AS targetname,
                    -- Fixed Target aka fixedTarget
                    bsn.name  + '\' + a.subclientName  AS targetNameV2,
                    -- APP_ClientGroupAssoc can have more than one client per group, so is one to many
                    ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                         AND ga.clientId = c.id
                         ORDER BY cg.name
                       FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                            + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName 
                    AS groupname,
                    vmJobs.VMServer AS groupsession,
                    CASE WHEN ( (vmjobs.servEndDate IS NULL OR vmJobs.servEndDate = 0) AND
 					            (vmjobs.servStartDate IS NULL OR vmjobs.servStartDate = 0)) THEN
                              j.servEndDate - j.servStartDate
                         ELSE vmjobs.servEndDate - vmjobs.servStartDate 
                         END AS groupduration,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS groupdate,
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
                    (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                    ) AS proprietarytype,
                    (SELECT TOP 1 ITN.name
                        FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                        LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                        WHERE ASSOC.clientId = vmJobs.vmClientServerID
                    ) AS instance,
                    {6}
                    (SELECT MAX(jmds.archCheckStatus) 
                        FROM JMJobDataStats jmds WITH(NOLOCK)
                        WHERE jmds.JobId = vmJobs.parentJobId
                    ) AS DataVerificationStatusId,
                    STUFF(
                        (SELECT DISTINCT ', ' + d.DriveName
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS devicenames,
                    STUFF(
                        (SELECT DISTINCT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS volumenames,
                    STUFF(
                         (SELECT DISTINCT ', ' + l.AliasName
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS librarynames,
                    ISNULL(vmJobs.parentJobId, j.jobId)  AS ParentJobId,
                    ISNULL(vmJobs.VMName, '') AS VMName,
                    ISNULL(vmJobs.VMSizeBytes,0) AS VMSizeBytes,
                    ISNULL(vmJobs.VMFailureReason, '') AS vmChildJobFailureReason,
                    vjob.encrypted AS Encrypted,
                    ISNULL((SELECT DISTINCT 'Yes'
                           FROM dbo.archFile AF WITH (NOLOCK)
                           INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                           INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                           WHERE AF.appId = a.id
                    ), 'No')  AS Immutable,
                    ISNULL(physicalNode.name, '') AS PhysicalNode,
                    {9}
                    vjob.data_sp AS storagePolicy,
                    '' CopyName,
                    Null CopyRetention
                    FROM JMBkpStats j WITH(NOLOCK)
                    JOIN CommCellBackupInfo vjob WITH(NOLOCK) ON vjob.jobId = j.jobId
                    --Get the parent jobId and additional info for the children jobs related to the Virtual Machines jobs
                    JOIN #vmcommvjobinfo vmJobs WITH(NOLOCK) ON vmJobs.childJobId = j.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                    LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                    LEFT JOIN APP_commCell cc WITH(NOLOCK) ON cc.id = j.commCellId
                    LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    -- This clause checks a backup set, and if it's for a virtual server,
                    -- ensures we associate the job info for just the VMs in that backup set.
                    -- We know the VM name from vmInf.VMName, and check it against the list of
                    -- items in the backup set from ascp.attrVal.
                    LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN EvMsgCache evmc WITH(NOLOCK) ON evmc.evMsgId = evm.id
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
                    {10}
                    LEFT JOIN JMOpTable opTable WITH(NOLOCK) ON j.opType = opTable.operation
                    WHERE -- filter by date was set to #vmcommvjobinfo table
                          vmJobs.parentJobServEndDate  IS NOT NULL
                          AND c.DisplayName IS NOT NULL
                          AND a.appTypeId = 106

                    -- 'Disaster Recovery' 
                    UNION
                    SELECT DISTINCT
                            CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName AS 'key',
                            j.jobId AS jobId,
                            j.servStart AS startdate,
                            j.servEnd AS completedate,
                            j.servStart AS queueddate,
                            0 AS expirationdate,
                            0 AS retention,
                            j.jobId AS description,
                            j.jobId AS jobsession,
                            j.totalBackupSize AS byteprotected,
                            j.nwTransBytes AS bytecount,
                            j.totalBackupSize AS bytebackedup,
                            j.numFiles AS filecount,
                            bkl.bkpLevelName AS canonicallevel,
                            CASE WHEN bkl.bkpLevel = 1 AND op.opName LIKE '%DR Backup%' THEN 'Disaster Recovery Backup'
                            ELSE 'Unknown' END AS levelname,
                            bkl.bkpLevel AS levelcode,
                            CAST(j.status AS VARCHAR) AS jobstatus,
                             j.failureReason AS jobfailedreason,
                            CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientfqname,
                            CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientdisplayname,
                            {7}
                            c.InterfaceName AS hostname,
                            j.servEnd - j.servStart AS jobduration,
                            a.subclientName AS targetname,
                            a.subclientName AS targetnameV2,
                            CAST(j.archgrpname AS VARCHAR) groupname,
                            'Disaster Recovery' AS groupsession,
                            j.servEnd - j.servStart AS groupduration,
                            j.servStart AS groupdate,
                            CASE
                                WHEN ag.id IS NULL THEN 0
                                ELSE ag.id
                            END AS groupid,
                            CAST(ads.scheduleId AS VARCHAR) AS scheduleId,
                            tmst.subTaskName AS scheduleName,
                            ads.schedtype AS schedulePolicy,
                            ads.schedPattern,
                            bkl.bkpLevelName AS SCHeDBackupType,
                            ads.scheduleTask,
                            ads.schedday AS SCHeDBackupDay,
                            (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                            ) AS proprietarytype,
                            (SELECT TOP 1 ITN.name
                                FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                                LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                            WHERE ASSOC.clientId = a.clientId
                            ) AS instance,
                            {6}
                            (SELECT MAX(jmds.archCheckStatus) 
                                FROM JMJobDataStats jmds WITH(NOLOCK)
                                WHERE jmds.JobId = j.jobId
                            ) AS DataVerificationStatusId,
                           STUFF(
                            (SELECT ', ' + d.DriveName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS devicenames,
                           STUFF(
                            (SELECT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS volumenames,
                           STUFF(
                            (SELECT ', ' + l.AliasName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS librarynames,
                            0 AS ParentJobId,
                            '' AS VMName,
                            0  AS VMSizeBytes,
                            '' AS vmChildJobFailureReason,
                            CASE
                            WHEN jobaf.encKeyType IS NULL THEN 'Unavailable'
                            WHEN jobaf.encKeyType > 0 THEN 'Yes'
                            ELSE 'No'
                            END AS Encrypted,
                            ISNULL((SELECT DISTINCT 'Yes'
                                    FROM dbo.archFile AF WITH (NOLOCK)
                                    INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                                   INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                                   WHERE AF.appId = a.id
                              ), 'No') AS Immutable,
                            ISNULL(physicalNode.name, '') AS PhysicalNode,
                            {9}
                            ag.name AS storagePolicy,
                            '' CopyName,
                            Null CopyRetention

                    FROM JMAdminJobStatsTable j WITH(NOLOCK)
                        {10}
                        LEFT JOIN JMOpTable op WITH(NOLOCK) ON op.operation = j.opType
                        LEFT JOIN JMBackupLevelNames bkl WITH(NOLOCK) ON bkl.bkplevel = j.ER_BkpLevel
                        LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appID
                        LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                        LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                        LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                        LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                        LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                        LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                        LEFT JOIN CommCellAdminSchedule ads  WITH(NOLOCK) ON ads.scheduleId = j.subTaskId
                        LEFT JOIN TM_SubTask tmst  WITH(NOLOCK) ON tmst.subTaskId = j.subTaskId
                        LEFT OUTER JOIN(
                            SELECT af.jobId, af.commCellId, encKeyType = MAX(afc.encKeyType)
                            FROM archFile af WITH (NOLOCK)
                            INNER JOIN archFileCopy afc  WITH (NOLOCK) ON af.id = afc.archFileId AND af.commCellId = afc.commCellId
                            WHERE af.isValid = 1
                            GROUP BY af.jobId, af.commCellId
                        ) jobaf ON j.jobId = jobaf.jobId AND j.commCellId = jobaf.commCellId
                    WHERE j.servEnd >= {0} AND
                          j.servEnd <= {1} AND
                          j.optype = 11

                    -- 'Data Aging (optype = 10) and DDB Verification (optype = 31) Admin Jobs' 
                    UNION
                    SELECT DISTINCT
                            CAST(j.jobId AS VARCHAR) + '_P_' AS 'key',
                            j.jobId AS jobId,
                            j.servStart AS startdate,
                            j.servEnd AS completedate,
                            j.servStart AS queueddate,
                            0 AS expirationdate,
                            0 AS retention,
                            j.jobId AS description,
                            j.jobId AS jobsession,
                            j.totalBackupSize AS byteprotected,
                            j.nwTransBytes AS bytecount,
                            j.totalBackupSize AS bytebackedup,
                            j.numFiles AS filecount,
                            'Maintenance' AS canonicallevel,
                            CASE j.optype
                               WHEN 31 THEN 'DDB Verification' --to make the same label than WebUI
                               ELSE op.opName 
                            END AS levelname,
                            bkl.bkpLevel AS levelcode,
                            CASE j.status
                                 WHEN 1 THEN 'Success'
                                 WHEN 2 THEN 'Failed'
                                 WHEN 3 THEN 'PartialSuccess'
                                 WHEN 4 THEN 'Killed'
                                 WHEN 5 THEN 'Stopped'
                                 WHEN 6 THEN 'Interrupted'
                                 WHEN 9 THEN 'Failed to Start'
                                 ELSE 'Unknown'
                            END AS jobstatus,
                            j.failureReason AS jobfailedreason,
                            CASE
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                                ELSE '{5}' END AS clientfqname,
                            CASE
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                                ELSE '{5}' END AS clientdisplayname,
                            {7}
                            c.InterfaceName AS hostname,
                            j.servEnd - j.servStart AS jobduration,
                            CASE 
                                WHEN a.subclientName IS NOT NULL THEN a.subclientName
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                            ELSE '{5}' END AS targetname,
                            CASE
                                WHEN a.subclientName IS NOT NULL THEN a.subclientName
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                            ELSE '{5}' END AS targetnameV2,
                            CAST(j.archgrpname AS VARCHAR) groupname,
                            CASE j.optype 
                               WHEN 31 THEN 'DDB Verification' --to make the same label than WebUI
                               ELSE op.opName 
                            END AS groupsession,
                            j.servEnd - j.servStart AS groupduration,
                            j.servStart AS groupdate,
                            CASE
                                WHEN ag.id IS NULL THEN 0
                                ELSE ag.id
                            END AS groupid,
                            CAST(ads.scheduleId AS VARCHAR) AS scheduleId,
                            tmst.subTaskName AS scheduleName,
                            ads.schedtype AS schedulePolicy,
                            ads.schedPattern,
                            bkl.bkpLevelName AS SCHeDBackupType,
                            ads.scheduleTask,
                            ads.schedday AS SCHeDBackupDay,
                            (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                            ) AS proprietarytype,
                            (SELECT TOP 1 ITN.name
                                FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                                LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                            WHERE ASSOC.clientId = a.clientId
                            ) AS instance,
                            {6}
                            (SELECT MAX(jmds.archCheckStatus) 
                                FROM JMJobDataStats jmds WITH(NOLOCK)
                                WHERE jmds.JobId = j.jobId
                            ) AS DataVerificationStatusId,
                           STUFF(
                            (SELECT ', ' + d.DriveName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS devicenames,
                           STUFF(
                            (SELECT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS volumenames,
                           STUFF(
                            (SELECT ', ' + l.AliasName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS librarynames,
                            0 AS ParentJobId,
                            '' AS VMName,
                            0  AS VMSizeBytes,
                            '' AS vmChildJobFailureReason,
                            CASE
                            WHEN jobaf.encKeyType IS NULL THEN 'Unavailable'
                            WHEN jobaf.encKeyType > 0 THEN 'Yes'
                            ELSE 'No'
                            END AS Encrypted,
                            ISNULL((SELECT DISTINCT 'Yes'
                                    FROM dbo.archFile AF WITH (NOLOCK)
                                    INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                                   INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                                   WHERE AF.appId = a.id
                              ), 'No') AS Immutable,
                            ISNULL(physicalNode.name, '') AS PhysicalNode,
                            {9}  
                            ag.name AS storagePolicy,
                            '' AS CopyName,
                            Null AS CopyRetention
                    FROM JMAdminJobStatsTable j WITH(NOLOCK)
                        LEFT JOIN APP_CommCellInfo commCellInfo WITH(NOLOCK) ON commCellInfo.commcellId = j.commcellId
                        {10}
                        LEFT JOIN JMOpTable op WITH(NOLOCK) ON op.operation = j.opType
                        LEFT JOIN JMBackupLevelNames bkl WITH(NOLOCK) ON bkl.bkplevel = j.ER_BkpLevel
                        LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appID
                        LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                        LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                        LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.CommCellID = j.commCellId AND c.id = j.commCellId
                        LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                        LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                        LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                        LEFT JOIN CommCellAdminSchedule ads  WITH(NOLOCK) ON ads.scheduleId = j.subTaskId
                        LEFT JOIN TM_SubTask tmst  WITH(NOLOCK) ON tmst.subTaskId = j.subTaskId
                        LEFT OUTER JOIN(
                            SELECT af.jobId, af.commCellId, encKeyType = MAX(afc.encKeyType)
                            FROM archFile af WITH (NOLOCK)
                            INNER JOIN archFileCopy afc  WITH (NOLOCK) ON af.id = afc.archFileId AND af.commCellId = afc.commCellId
                            WHERE af.isValid = 1
                            GROUP BY af.jobId, af.commCellId
                        ) jobaf ON j.jobId = jobaf.jobId AND j.commCellId = jobaf.commCellId
                    WHERE j.servEnd >= {0} AND
                          j.servEnd <= {1} AND
                          j.optype in (10, 31) 
                    
                    {8} 
                  OPTION(RECOMPILE)
;
                
                DROP TABLE #jobPolicyScheduleInfo
                
                DROP TABLE #mediaType
                " : @"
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
                
                CREATE TABLE #mediatype
                (
                   ArchGroupID BIGINT,
                   MediaTypeName VARCHAR(32)
                )
                ;
                
                SELECT DISTINCT
                        CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName 
                     AS 'key',
                    j.jobId,
                    j.servStartDate AS startdate,
                    j.servEndDate AS completedate,
                    j.servStartDate AS queueddate,
                    CASE
                        WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0
                        ELSE 
                            CASE 
                                WHEN CAST(j.servStartDate AS bigint) + (CAST(vjob.retentionDays AS bigint) * 86400) > 2147483647 THEN 2147483647
                                ELSE j.servStartDate + (vjob.retentionDays * 86400)
                            END
                    END AS expirationdate,
                    CASE WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0 
                         ELSE vjob.retentionDays 
                    END AS retention,
                    j.jobId AS description,
                    j.jobId AS jobsession,
                    CASE
                       WHEN j.totalUncompBytes IS NULL THEN -1
                       ELSE j.totalUncompBytes
                    END AS byteprotected,
                    CASE
                       WHEN j.nwTransBytes IS NULL THEN -1
                       ELSE j.nwTransBytes
                    END AS bytecount,
                     CASE
                       WHEN j.totalBackupSize IS NULL THEN -1
                       ELSE j.totalBackupSize
                    END AS bytebackedup,
                    CASE
                       WHEN j.totalNumOfFiles IS NULL THEN -1
                       ELSE j.totalNumOfFiles
                    END AS filecount,
                    CASE
	                    WHEN opTable.opName LIKE '%Backup Copy%' THEN 'Replication Write'
	                    WHEN j.bkpLevel = 1 OR j.bkpLevel = 32768 THEN 'Full'
                        --GOT FROM THE PELVEVEL FUNCTION [GetJobBackupTypeString]
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81, 125) THEN 'Transaction Log'
	                    WHEN j.bkpLevel = 2 THEN 'Incremental'
	                    WHEN j.bkpLevel = 4 THEN 'Differential'
	                    WHEN j.bkpLevel = 64 THEN 'Synthetic Full'
	                    ELSE 'Unknown'
                    END AS canonicallevel,
                    CASE
                        WHEN j.bkpLevel = 1 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Full'
	                    WHEN j.bkpLevel = 1 THEN 'Full'
	                    WHEN j.bkpLevel = 2 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Incremental'
                        WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81) THEN 'Transaction Log'
                        WHEN j.bkpLevel = 2 AND a.appTypeId = 125 THEN 'Log Only'
	                    WHEN j.bkpLevel = 2 THEN 'Incremental'
	                    WHEN j.bkpLevel = 4 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Differential'
	                    WHEN j.bkpLevel = 4 THEN 'Differential'
	                    WHEN j.bkpLevel = 64 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy SyntheticFull'
	                    WHEN j.bkpLevel = 64 THEN 'SyntheticFull'
                        WHEN j.bkpLevel = 32768 THEN 'Online Full'
	                    ELSE 'Unknown'
                    END AS levelname,
                    j.bkpLevel AS levelcode,
                    vjob.jobstatus AS jobstatus,
                    vjob.jobfailedreason AS jobfailedreason,
                    CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                    END AS clientfqname,
                    CASE
                        WHEN c.DisplayName IS NULL THEN evm.client
                        ELSE c.DisplayName
                    END AS clientdisplayname,
                    {7}
                    c.InterfaceName AS hostname,
                    j.servEndDate - j.servStartDate AS jobduration,
                    -- when c.DisplayName is null the key will also be null, the post process will remove entry with empty key then add the job back as Orphan
                        CASE
                            WHEN a.appTypeId = 106 AND a.subclientName IS NOT NULL THEN a.subclientName
                            WHEN ascp.attrVal IS NOT NULL THEN
                                c.DisplayName + '\' +
                                -- Virtual Agent Instance
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value '172.16.9.12', using index of spaces and trimming off trail '0 0'
                                SUBSTRING(ascp.attrVal, CHARINDEX(' ', ascp.attrVal) + 1, LEN(ascp.attrVal) - CHARINDEX(' ', ascp.attrVal) - 4) + '\' +
                                -- VM Name
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value 'vm-client11'
                                SUBSTRING(ascp.attrVal, 1, CHARINDEX(' ', ascp.attrVal) - 1)
                            ELSE
                                CASE
                                    WHEN a.subclientName IS NULL THEN 'unknown'
                                    ELSE a.subclientName
                                END
                        END 
                    AS targetname,
                    -- Fixed Target aka fixedTarget
                       bsn.name  + '\' + a.subclientName  
                    AS targetNameV2,
                    -- APP_ClientGroupAssoc can have more than one client per group, so is one to many
                    ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                         AND ga.clientId = c.id
                         ORDER BY cg.name
                       FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                            + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName 
                    AS groupname,
                    CASE WHEN at.name = '' THEN 'Agent AppId ' +  CAST(j.appType AS VARCHAR)
                            ELSE at.name
                    END AS groupsession,
                    j.servEndDate - j.servStartDate AS groupduration,
                    j.servStartDate AS groupdate,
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
                    (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                    ) AS proprietarytype,
                    vjob.instance AS instance,
                    {6}
                    (SELECT MAX(jmds.archCheckStatus) 
                        FROM JMJobDataStats jmds WITH(NOLOCK)
                        WHERE jmds.JobId = j.jobId 
                    ) AS DataVerificationStatusId,
                    [CV_DEVICENAMES_EXPR] AS devicenames,
                    [CV_VOLUMENAMES_EXPR] AS volumenames,
                    [CV_LIBRARYNAMES_EXPR] AS librarynames,
                    j.jobId  AS ParentJobId,
                    '' AS VMName,
                    0  AS VMSizeBytes,
                    '' AS vmChildJobFailureReason,
                    vJob.encrypted AS Encrypted,
                    ISNULL((SELECT DISTINCT 'Yes'
                           FROM dbo.archFile AF WITH (NOLOCK)
                           INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                           INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                           WHERE AF.appId = a.id
                    ), 'No') AS Immutable,
                    ISNULL(physicalNode.name, '') AS PhysicalNode,
                    {9}
                    vjob.data_sp AS storagePolicy
                    {3}
                    FROM JMBkpStats j WITH(NOLOCK)
                    JOIN CommCellBackupInfo vjob WITH(NOLOCK) ON vjob.jobId = j.jobId
                    LEFT JOIN JMJobDataStats ds WITH(NOLOCK) ON ds.jobId = j.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                    LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                    LEFT JOIN APP_commCell cc WITH(NOLOCK) ON cc.id = j.commCellId
                    LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    -- This clause checks a backup set, and if it's for a virtual server,
                    -- ensures we associate the job info for just the VMs in that backup set.
                    -- We know the VM name from vmInf.VMName, and check it against the list of
                    -- items in the backup set from ascp.attrVal.
                    LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN EvMsgCache evmc WITH(NOLOCK) ON evmc.evMsgId = evm.id
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
                    {10}
                    LEFT JOIN JMOpTable opTable WITH(NOLOCK) ON j.opType = opTable.operation
                    {4}
                    WHERE  j.servEndDate >= {0} 
                       AND j.servEndDate <= {1}
                       AND j.servEndDate IS NOT NULL
                       AND c.DisplayName IS NOT NULL
                       --exclude Virtual Server children backups jobs added to the temp table
                       AND j.jobId NOT IN (SELECT DISTINCT vmjobs.childjobid FROM #vmcommvjobinfo vmjobs WHERE vmjobs.childJobId = j.jobId AND vmjobs.childjobId != vmJobs.ParentJobId)
                       --exclude Virtual Server children backups jobs and 
                       -- include the parent job in case the children jobs have the same child jobid than the parentjobid
                       -- this happens with some jobs who are virtual server jobs and have children virtual servers clients with the same parentjobid
                       AND j.jobId NOT IN (SELECT DISTINCT vmprop.clientJobId  
                                           FROM APP_VMProp vmprop WITH(NOLOCK) 
                                           WHERE vmprop.clientJobId = j.jobId 
                                             AND vmprop.attrname = 'vmAgent'
                                             AND vmprop.clientJobId != vmprop.jobId)
                       {2}
             -- Virtual Server Backups
             UNION    
                SELECT DISTINCT
                    CAST(vmJobs.childJobId AS VARCHAR) + '_VM_' + vmJobs.VMName  AS 'key',
                    vmJobs.childJobId AS jobId,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS startdate,
                    CASE WHEN vmJobs.servEndDate IS NULL OR vmJobs.servEndDate = 0 THEN j.servEndDate
                         ELSE vmJobs.servEndDate 
                         END AS completedate,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS queueddate,
                    CASE
                        WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0
                        ELSE 
                            CASE 
                                WHEN CAST(j.servStartDate AS bigint) + (CAST(vjob.retentionDays AS bigint) * 86400) > 2147483647 THEN 2147483647
                                ELSE j.servStartDate + (vjob.retentionDays * 86400)
                            END
                    END AS expirationdate,
                    CASE WHEN vjob.retentionDays IS NULL OR ISNUMERIC(vjob.retentionDays) = 0 THEN 0 
                         ELSE vjob.retentionDays 
                    END AS retention,
                    vmJobs.childJobId AS description,
                    j.jobId AS jobsession,
                    ISNULL(vmJobs.VMSizeBytes,0)  AS byteprotected,
                    ISNULL(vmJobs.VMBackupSizeBytes,0) AS bytecount,
                    ISNULL(vmJobs.VMBackupSizeBytes,0) AS bytebackedup,
                    -1 AS filecount,
                    CASE
	                    WHEN opTable.opName LIKE '%Backup Copy%' THEN 'Replication Write'
	                    WHEN vmJobs.bkpLevel = 1 OR vmJobs.bkpLevel = 32768  THEN 'Full'
                        --GOT FROM THE PELVEVEL FUNCTION [GetJobBackupTypeString]
                        WHEN vmJobs.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81,125) THEN 'Transaction Log'
	                    WHEN vmJobs.bkpLevel = 2 THEN 'Incremental'
	                    WHEN vmJobs.bkpLevel = 4 THEN 'Differential'
	                    WHEN vmJobs.bkpLevel = 64 THEN 'Synthetic Full'
	                    ELSE 'Unknown'
                    END AS canonicallevel,
                    CASE
                            WHEN vmJobs.bkpLevel = 1 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Full'
	                        WHEN vmJobs.bkpLevel = 1 THEN 'Full'
	                        WHEN vmJobs.bkpLevel = 2 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Incremental'
                            WHEN vmJobs.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81) THEN 'Transaction Log'
                            WHEN vmJobs.bkpLevel = 2 AND a.appTypeId = 125 THEN 'Log Only'
	                        WHEN vmJobs.bkpLevel = 2 THEN 'Incremental'
	                        WHEN vmJobs.bkpLevel = 4 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy Differential'
	                        WHEN vmJobs.bkpLevel = 4 THEN 'Differential'
	                        WHEN vmJobs.bkpLevel = 64 AND opTable.opName LIKE '%Backup Copy%' THEN 'Backup Copy SyntheticFull'
	                        WHEN vmJobs.bkpLevel = 64 THEN 'SyntheticFull'
                            WHEN vmJobs.bkpLevel = 32768 THEN 'Online Full'
	                        ELSE 'Unknown'
                    END AS levelname,
                    vmJobs.bkpLevel AS levelcode,
                    vmJobs.jobstatus AS jobstatus,
                    vmJobs.VMFailureReason AS jobfailedreason,
                    CASE
                           WHEN c.DisplayName IS NULL THEN evm.client
                           ELSE c.DisplayName
                    END AS clientfqname,
                    CASE
                           WHEN c.DisplayName IS NULL THEN evm.client
                           ELSE c.DisplayName
                    END AS clientdisplayname,
                    {7}
                    CASE 
                           WHEN ISNULL(c.InterfaceName,'') = '' THEN vmjobs.vmHost  
                           ELSE c.InterfaceName 
                    END AS hostname,
                    CASE WHEN ( (vmjobs.servEndDate IS NULL OR vmJobs.servEndDate = 0) AND
 					            (vmjobs.servStartDate IS NULL OR vmjobs.servStartDate = 0)) THEN
                              j.servEndDate - j.servStartDate
                         ELSE vmjobs.servEndDate - vmjobs.servStartDate 
                         END AS jobduration,
                    -- when c.DisplayName is null the key will also be null, the post process will remove entry with empty key then add the job back as Orphan
                    CASE
                            WHEN a.appTypeId = 106 AND a.subclientName IS NOT NULL THEN a.subclientName
                            WHEN ascp.attrVal IS NOT NULL THEN
                                c.DisplayName + '\' +
                                -- Virtual Agent Instance
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value '172.16.9.12', using index of spaces and trimming off trail '0 0'
                                SUBSTRING(ascp.attrVal, CHARINDEX(' ', ascp.attrVal) + 1, LEN(ascp.attrVal) - CHARINDEX(' ', ascp.attrVal) - 4) + '\' +
                                -- VM Name
                                -- Example: 'vm-client11 172.16.9.12 0 0'
                                -- Extract the value 'vm-client11'
                                SUBSTRING(ascp.attrVal, 1, CHARINDEX(' ', ascp.attrVal) - 1)
                            ELSE
                                CASE
                                    WHEN a.subclientName IS NULL THEN 'unknown'
                                    ELSE a.subclientName
                                END
                    END AS targetname,
                    -- Fixed Target aka fixedTarget
                    bsn.name  + '\' + a.subclientName  AS targetNameV2,
                    -- APP_ClientGroupAssoc can have more than one client per group, so is one to many
                    ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                        FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                        JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                         AND ga.clientId = c.id
                         ORDER BY cg.name
                       FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                            + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName 
                    AS groupname,
                    vmJobs.VMServer AS groupsession,
                    CASE WHEN ( (vmjobs.servEndDate IS NULL OR vmJobs.servEndDate = 0) AND
 					            (vmjobs.servStartDate IS NULL OR vmjobs.servStartDate = 0)) THEN
                              j.servEndDate - j.servStartDate
                         ELSE vmjobs.servEndDate - vmjobs.servStartDate 
                         END AS groupduration,
                    CASE WHEN vmJobs.servStartDate IS NULL OR vmJobs.servStartDate = 0 THEN j.servStartDate
                         ELSE vmJobs.servStartDate 
                         END AS groupdate,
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
                    (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                    ) AS proprietarytype,
                    (SELECT TOP 1 ITN.name
                        FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                        LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                        WHERE ASSOC.clientId = vmJobs.vmClientServerID
                    ) AS instance,
                    {6}
                    (SELECT MAX(jmds.archCheckStatus) 
                        FROM JMJobDataStats jmds WITH(NOLOCK)
                        WHERE jmds.JobId = vmJobs.parentJobId
                    ) AS DataVerificationStatusId,
                    STUFF(
                        (SELECT DISTINCT ', ' + d.DriveName
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS devicenames,
                    STUFF(
                        (SELECT DISTINCT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS volumenames,
                    STUFF(
                         (SELECT DISTINCT ', ' + l.AliasName
                          FROM MMMountHistory mh WITH(NOLOCK)
                          LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                          WHERE mh.JobId = vmJobs.parentJobId
                          FOR XML PATH ('')), 1, 1, ''
                    ) AS librarynames,
                    ISNULL(vmJobs.parentJobId, j.jobId)  AS ParentJobId,
                    ISNULL(vmJobs.VMName, '') AS VMName,
                    ISNULL(vmJobs.VMSizeBytes,0) AS VMSizeBytes,
                    ISNULL(vmJobs.VMFailureReason, '') AS vmChildJobFailureReason,
                    vjob.encrypted AS Encrypted,
                    ISNULL((SELECT DISTINCT 'Yes'
                           FROM dbo.archFile AF WITH (NOLOCK)
                           INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                           INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                           WHERE AF.appId = a.id
                    ), 'No')  AS Immutable,
                    ISNULL(physicalNode.name, '') AS PhysicalNode,
                    {9}
                    vjob.data_sp AS storagePolicy,
                    '' CopyName,
                    Null CopyRetention
                    FROM JMBkpStats j WITH(NOLOCK)
                    JOIN CommCellBackupInfo vjob WITH(NOLOCK) ON vjob.jobId = j.jobId
                    --Get the parent jobId and additional info for the children jobs related to the Virtual Machines jobs
                    JOIN #vmcommvjobinfo vmJobs WITH(NOLOCK) ON vmJobs.childJobId = j.jobId
                    LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                    LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                    LEFT JOIN APP_commCell cc WITH(NOLOCK) ON cc.id = j.commCellId
                    LEFT JOIN APP_IDAType at WITH(NOLOCK) on j.appType = at.type
                    LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                    LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    -- This clause checks a backup set, and if it's for a virtual server,
                    -- ensures we associate the job info for just the VMs in that backup set.
                    -- We know the VM name from vmInf.VMName, and check it against the list of
                    -- items in the backup set from ascp.attrVal.
                    LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121
                    LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                    LEFT JOIN EvMsgCache evmc WITH(NOLOCK) ON evmc.evMsgId = evm.id
                    LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
                    {10}
                    LEFT JOIN JMOpTable opTable WITH(NOLOCK) ON j.opType = opTable.operation
                    WHERE -- filter by date was set to #vmcommvjobinfo table
                          vmJobs.parentJobServEndDate  IS NOT NULL
                          AND c.DisplayName IS NOT NULL
                          AND a.appTypeId = 106

                    -- 'Disaster Recovery' 
                    UNION
                    SELECT DISTINCT
                            CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName AS 'key',
                            j.jobId AS jobId,
                            j.servStart AS startdate,
                            j.servEnd AS completedate,
                            j.servStart AS queueddate,
                            0 AS expirationdate,
                            0 AS retention,
                            j.jobId AS description,
                            j.jobId AS jobsession,
                            j.totalBackupSize AS byteprotected,
                            j.nwTransBytes AS bytecount,
                            j.totalBackupSize AS bytebackedup,
                            j.numFiles AS filecount,
                            bkl.bkpLevelName AS canonicallevel,
                            CASE WHEN bkl.bkpLevel = 1 AND op.opName LIKE '%DR Backup%' THEN 'Disaster Recovery Backup'
                            ELSE 'Unknown' END AS levelname,
                            bkl.bkpLevel AS levelcode,
                            CAST(j.status AS VARCHAR) AS jobstatus,
                             j.failureReason AS jobfailedreason,
                            CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientfqname,
                            CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientdisplayname,
                            {7}
                            c.InterfaceName AS hostname,
                            j.servEnd - j.servStart AS jobduration,
                            a.subclientName AS targetname,
                            a.subclientName AS targetnameV2,
                            CAST(j.archgrpname AS VARCHAR) groupname,
                            'Disaster Recovery' AS groupsession,
                            j.servEnd - j.servStart AS groupduration,
                            j.servStart AS groupdate,
                            CASE
                                WHEN ag.id IS NULL THEN 0
                                ELSE ag.id
                            END AS groupid,
                            CAST(ads.scheduleId AS VARCHAR) AS scheduleId,
                            tmst.subTaskName AS scheduleName,
                            ads.schedtype AS schedulePolicy,
                            ads.schedPattern,
                            bkl.bkpLevelName AS SCHeDBackupType,
                            ads.scheduleTask,
                            ads.schedday AS SCHeDBackupDay,
                            (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                            ) AS proprietarytype,
                            (SELECT TOP 1 ITN.name
                                FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                                LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                            WHERE ASSOC.clientId = a.clientId
                            ) AS instance,
                            {6}
                            (SELECT MAX(jmds.archCheckStatus) 
                                FROM JMJobDataStats jmds WITH(NOLOCK)
                                WHERE jmds.JobId = j.jobId
                            ) AS DataVerificationStatusId,
                           STUFF(
                            (SELECT ', ' + d.DriveName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS devicenames,
                           STUFF(
                            (SELECT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS volumenames,
                           STUFF(
                            (SELECT ', ' + l.AliasName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS librarynames,
                            0 AS ParentJobId,
                            '' AS VMName,
                            0  AS VMSizeBytes,
                            '' AS vmChildJobFailureReason,
                            CASE
                            WHEN jobaf.encKeyType IS NULL THEN 'Unavailable'
                            WHEN jobaf.encKeyType > 0 THEN 'Yes'
                            ELSE 'No'
                            END AS Encrypted,
                            ISNULL((SELECT DISTINCT 'Yes'
                                    FROM dbo.archFile AF WITH (NOLOCK)
                                    INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                                   INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                                   WHERE AF.appId = a.id
                              ), 'No') AS Immutable,
                            ISNULL(physicalNode.name, '') AS PhysicalNode,
                            {9}
                            ag.name AS storagePolicy,
                            '' CopyName,
                            Null CopyRetention

                    FROM JMAdminJobStatsTable j WITH(NOLOCK)
                        {10}
                        LEFT JOIN JMOpTable op WITH(NOLOCK) ON op.operation = j.opType
                        LEFT JOIN JMBackupLevelNames bkl WITH(NOLOCK) ON bkl.bkplevel = j.ER_BkpLevel
                        LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appID
                        LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                        LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                        LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                        LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                        LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                        LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                        LEFT JOIN CommCellAdminSchedule ads  WITH(NOLOCK) ON ads.scheduleId = j.subTaskId
                        LEFT JOIN TM_SubTask tmst  WITH(NOLOCK) ON tmst.subTaskId = j.subTaskId
                        LEFT OUTER JOIN(
                            SELECT af.jobId, af.commCellId, encKeyType = MAX(afc.encKeyType)
                            FROM archFile af WITH (NOLOCK)
                            INNER JOIN archFileCopy afc  WITH (NOLOCK) ON af.id = afc.archFileId AND af.commCellId = afc.commCellId
                            WHERE af.isValid = 1
                            GROUP BY af.jobId, af.commCellId
                        ) jobaf ON j.jobId = jobaf.jobId AND j.commCellId = jobaf.commCellId
                    WHERE j.servEnd >= {0} AND
                          j.servEnd <= {1} AND
                          j.optype = 11

                    -- 'Data Aging (optype = 10) and DDB Verification (optype = 31) Admin Jobs' 
                    UNION
                    SELECT DISTINCT
                            CAST(j.jobId AS VARCHAR) + '_P_' AS 'key',
                            j.jobId AS jobId,
                            j.servStart AS startdate,
                            j.servEnd AS completedate,
                            j.servStart AS queueddate,
                            0 AS expirationdate,
                            0 AS retention,
                            j.jobId AS description,
                            j.jobId AS jobsession,
                            j.totalBackupSize AS byteprotected,
                            j.nwTransBytes AS bytecount,
                            j.totalBackupSize AS bytebackedup,
                            j.numFiles AS filecount,
                            'Maintenance' AS canonicallevel,
                            CASE j.optype
                               WHEN 31 THEN 'DDB Verification' --to make the same label than WebUI
                               ELSE op.opName 
                            END AS levelname,
                            bkl.bkpLevel AS levelcode,
                            CASE j.status
                                 WHEN 1 THEN 'Success'
                                 WHEN 2 THEN 'Failed'
                                 WHEN 3 THEN 'PartialSuccess'
                                 WHEN 4 THEN 'Killed'
                                 WHEN 5 THEN 'Stopped'
                                 WHEN 6 THEN 'Interrupted'
                                 WHEN 9 THEN 'Failed to Start'
                                 ELSE 'Unknown'
                            END AS jobstatus,
                            j.failureReason AS jobfailedreason,
                            CASE
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                                ELSE '{5}' END AS clientfqname,
                            CASE
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                                ELSE '{5}' END AS clientdisplayname,
                            {7}
                            c.InterfaceName AS hostname,
                            j.servEnd - j.servStart AS jobduration,
                            CASE 
                                WHEN a.subclientName IS NOT NULL THEN a.subclientName
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                            ELSE '{5}' END AS targetname,
                            CASE
                                WHEN a.subclientName IS NOT NULL THEN a.subclientName
                                WHEN c.DisplayName IS NOT NULL THEN c.DisplayName
                                WHEN c.DisplayName IS NULL AND evm.client IS NOT NULL THEN evm.client
                                WHEN commCellInfo.CCHostName IS NOT NULL THEN commCellInfo.CCHostName
                            ELSE '{5}' END AS targetnameV2,
                            CAST(j.archgrpname AS VARCHAR) groupname,
                            CASE j.optype 
                               WHEN 31 THEN 'DDB Verification' --to make the same label than WebUI
                               ELSE op.opName 
                            END AS groupsession,
                            j.servEnd - j.servStart AS groupduration,
                            j.servStart AS groupdate,
                            CASE
                                WHEN ag.id IS NULL THEN 0
                                ELSE ag.id
                            END AS groupid,
                            CAST(ads.scheduleId AS VARCHAR) AS scheduleId,
                            tmst.subTaskName AS scheduleName,
                            ads.schedtype AS schedulePolicy,
                            ads.schedPattern,
                            bkl.bkpLevelName AS SCHeDBackupType,
                            ads.scheduleTask,
                            ads.schedday AS SCHeDBackupDay,
                            (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown') FROM #mediaType WITH(NOLOCK) WHERE #mediaType.ArchGroupID = ag.id 
                            ) AS proprietarytype,
                            (SELECT TOP 1 ITN.name
                                FROM TM_AssocEntity ASSOC WITH(NOLOCK)
                                LEFT JOIN APP_InstanceName ITN ON ASSOC.instanceId = ITN.id
                            WHERE ASSOC.clientId = a.clientId
                            ) AS instance,
                            {6}
                            (SELECT MAX(jmds.archCheckStatus) 
                                FROM JMJobDataStats jmds WITH(NOLOCK)
                                WHERE jmds.JobId = j.jobId
                            ) AS DataVerificationStatusId,
                           STUFF(
                            (SELECT ', ' + d.DriveName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMDrive d WITH(NOLOCK) on d.DriveId = mh.DriveId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS devicenames,
                           STUFF(
                            (SELECT ', ' + m.BarCode + '_' + CAST(m.MediaId AS VARCHAR)
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMMedia m WITH(NOLOCK) on m.MediaId = mh.MediaID
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS volumenames,
                           STUFF(
                            (SELECT ', ' + l.AliasName
                             FROM MMMountHistory mh WITH(NOLOCK)
                             LEFT JOIN MMLibrary l WITH(NOLOCK) ON l.LibraryId = mh.LibraryId
                             WHERE mh.JobId = j.jobId
                             FOR XML PATH ('')), 1, 1, ''
                           ) AS librarynames,
                            0 AS ParentJobId,
                            '' AS VMName,
                            0  AS VMSizeBytes,
                            '' AS vmChildJobFailureReason,
                            CASE
                            WHEN jobaf.encKeyType IS NULL THEN 'Unavailable'
                            WHEN jobaf.encKeyType > 0 THEN 'Yes'
                            ELSE 'No'
                            END AS Encrypted,
                            ISNULL((SELECT DISTINCT 'Yes'
                                    FROM dbo.archFile AF WITH (NOLOCK)
                                    INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                                   INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                                   WHERE AF.appId = a.id
                              ), 'No') AS Immutable,
                            ISNULL(physicalNode.name, '') AS PhysicalNode,
                            {9}  
                            ag.name AS storagePolicy,
                            '' AS CopyName,
                            Null AS CopyRetention
                    FROM JMAdminJobStatsTable j WITH(NOLOCK)
                        LEFT JOIN APP_CommCellInfo commCellInfo WITH(NOLOCK) ON commCellInfo.commcellId = j.commcellId
                        {10}
                        LEFT JOIN JMOpTable op WITH(NOLOCK) ON op.operation = j.opType
                        LEFT JOIN JMBackupLevelNames bkl WITH(NOLOCK) ON bkl.bkplevel = j.ER_BkpLevel
                        LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appID
                        LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId
                        LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                        LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.CommCellID = j.commCellId AND c.id = j.commCellId
                        LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
                        LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
                        LEFT JOIN evMsg evm WITH(NOLOCK) ON evm.jobId_l = j.jobId
                        LEFT JOIN CommCellAdminSchedule ads  WITH(NOLOCK) ON ads.scheduleId = j.subTaskId
                        LEFT JOIN TM_SubTask tmst  WITH(NOLOCK) ON tmst.subTaskId = j.subTaskId
                        LEFT OUTER JOIN(
                            SELECT af.jobId, af.commCellId, encKeyType = MAX(afc.encKeyType)
                            FROM archFile af WITH (NOLOCK)
                            INNER JOIN archFileCopy afc  WITH (NOLOCK) ON af.id = afc.archFileId AND af.commCellId = afc.commCellId
                            WHERE af.isValid = 1
                            GROUP BY af.jobId, af.commCellId
                        ) jobaf ON j.jobId = jobaf.jobId AND j.commCellId = jobaf.commCellId
                    WHERE j.servEnd >= {0} AND
                          j.servEnd <= {1} AND
                          j.optype in (10, 31) 
                    
                    {8} 
                  OPTION(RECOMPILE)
;
                
                DROP TABLE #jobPolicyScheduleInfo
                
                DROP TABLE #mediaType
                ";


            // Default for placeholder {9}, and for {3} in the copy arm. It supplies an empty
            // OperationType column, so that column exists in every arm whether or not operation
            // names are collected. The trailing comma lets the template place storagePolicy right
            // after it.
            string operationType = @"
                        '' AS OperationType, 
                ";
            // Default for {10}. Nothing is joined, so the opTa alias is never referenced unless
            // collectOperationType is set; operationType and operationJoin must always be switched
            // as a pair.
            string operationJoin = string.Empty;
            
            // Operation names need their own temp table. This flag therefore wraps the main
            // template and also turns on the matching column and join, all three together.
            if (collectOperationType)
            {
                // Wraps the chosen template so #TempOperationNames exists before the main SELECT
                // and is dropped after the other two temp tables. Each opType gets the locale 0
                // message text when its messageId is positive and its stored opName otherwise. If
                // no locale 0 message matches a positive messageId, the LEFT JOIN leaves the name
                // NULL. The UPDATE then overwrites the name for opType 29 with the locale 0
                // message whose id is computed by the shown expression. The wrapper has no braces,
                // so it passes through the later String.Format unchanged.
                selectMediaType = @" 
                        CREATE TABLE #TempOperationNames
                        (
	                        opType INTEGER,
	                        opName nvarchar(256)
	                        PRIMARY KEY(opType)
                        )

                        INSERT INTO #TempOperationNames
                        SELECT opType
		                        ,CASE WHEN o.messageId > 0 THEN ev.[Message] ELSE o.opName END 
                        FROM JMJobOperationNames o WITH(NOLOCK)
                        LEFT JOIN EvLocaleMsgs ev WITH(NOLOCK)
	                        ON o.messageId = ev.MessageID
                        AND ev.LocaleID = 0

                        UPDATE o
                        SET opName = ev.Message
                        FROM  #TempOperationNames o
                        INNER JOIN EvLocaleMsgs ev
	                        ON ev.MessageID = (1615 | (CAST(POWER(2, 24) AS BIGINT) * 35))
                        WHERE ev.LocaleID = 0 AND o.opType = 29

                        CREATE INDEX IXT ON #TempOperationNames(opType);  
                 " + selectMediaType + @" 
                DROP TABLE #TempOperationNames
                ";
                
                // Reads the name from the opTa alias that operationJoin introduces. Inserted
                // without that join, it would point at an alias the query does not define.
                operationType = @"
                        opTa.opName AS OperationType, 
                ";

                // Inserted at {10} right after the j table in every arm, including the admin arms,
                // where j is JMAdminJobStatsTable. The name is looked up by the job's subOpType
                // when that is positive and by its opType otherwise. Example: subOpType 0 with
                // opType 4 looks up 4, while subOpType 7 looks up 7. A job with no JMJobStats row
                // gets a NULL subOpType, which fails the > 0 test and falls back to j.opType.
                operationJoin = @"
                LEFT JOIN JMJobStats js WITH(NOLOCK) ON js.jobId = j.jobId
                LEFT JOIN #TempOperationNames opTa WITH(NOLOCK) ON opTa.opType = CASE WHEN js.subOpType > 0 THEN js.subOpType ELSE j.opType END 
            ";
            }
            
            // Default for {3}, which only the primary arm carries, after storagePolicy. It adds
            // the two copy columns as an empty name and a NULL retention, so that arm matches the
            // others, which end with CopyName and CopyRetention. The leading comma is needed
            // because storagePolicy has none after it in the primary arm.
            string selectCopy = ",\r\n                        '' CopyName, \r\n                        Null copyRetention\r\n                ";
            // Fills {4}, the slot between the primary arm's last join and its WHERE clause.
            string joinAdditionaltablesForDeviceLibraryVolume = string.Empty;
            // Default for {8}. With no copy section, the statement ends after the opType 10 and 31
            // arm and its OPTION clause.
            string unionCopy = string.Empty;
            // Default for {2}. No extra condition is added, so each primary job in the window can
            // appear as a '_P_' row.
            string extraWhereCopy = string.Empty;
            // Copy details change two places at once. Jobs with valid archive copies leave the
            // primary arm and are reported through copy rows instead, so a job never appears both
            // ways. A copy row only appears when its copiedTime falls inside the window.
            if (collectCopyDetails)
            {
                // Appended to the primary arm's WHERE at {2}. It tests for any valid archFile row
                // of the job that has an archFileCopy row matching on id and commCellId. The copy
                // arm's ac subquery uses the same pairing, which keeps the two arms from
                // overlapping.
                extraWhereCopy = @"
                AND NOT EXISTS (
                    SELECT 1
                    FROM dbo.archFile AF WITH (NOLOCK)
                    INNER JOIN dbo.archFileCopy AFC WITH (NOLOCK)
                        ON AFC.archFileId = AF.id AND AFC.commCellId = AF.commCellId
                    WHERE AF.jobId = j.jobId
                      AND AF.isValid = 1
                )";
                // Per-copy arm with its own placeholders: {0} and {1} dates, {2} node, {3}
                // operation type, {4} operation join, {5} aux media agent, so all must be final by
                // now. It yields one row per distinct job and valid archive copy, timed from
                // dsCopy: selection 1000 and copied 1600 give duration 600. Retention prefers an
                // extended rule sharing a bit with ds.retentionFlags (flags 6 & rule 2 = 2
                // matches; rule 1 gives 0), else the base rule. 30 days from start 1,700,000,000
                // expire at 1,702,592,000, capped at 2147483647. UNION ALL appends rows without
                // deduplicating them against the other arms.
                unionCopy = String.Format(@"
            UNION ALL
            -- Copy Details
            SELECT DISTINCT
                CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName + COALESCE('_C_' + argc.name, '') AS 'key',
                j.jobId,
                CAST(dsCopy.jobselectiontime AS INT) AS startdate,
                dsCopy.copiedTime AS completedate,
                CAST(dsCopy.jobselectiontime AS INT) AS queueddate,
                CASE
                    WHEN COALESCE(are.retentionDays, ar.retentionDays) IS NULL
                         OR ISNUMERIC(COALESCE(are.retentionDays, ar.retentionDays)) = 0 THEN 0
                    ELSE CASE
                           WHEN CAST(j.servStartDate AS bigint) + (CAST(COALESCE(are.retentionDays, ar.retentionDays) AS bigint) * 86400) > 2147483647
                                THEN 2147483647
                           ELSE j.servStartDate + (COALESCE(are.retentionDays, ar.retentionDays) * 86400)
                         END
                END AS expirationdate,
                COALESCE(are.retentionDays, ar.retentionDays, 0) AS retention,
                j.jobId AS description,
                j.jobId AS jobsession,
                ISNULL(j.totalUncompBytes,  -1) AS byteprotected,
                ISNULL(j.nwTransBytes,      -1) AS bytecount,
                ISNULL(j.totalBackupSize,   -1) AS bytebackedup,
                ISNULL(j.totalNumOfFiles,   -1) AS filecount,
                CASE
                    WHEN opTable.opName LIKE '%Backup Copy%' THEN 'Replication Write'
                    WHEN j.bkpLevel = 1 OR j.bkpLevel = 32768 THEN 'Full'
                    WHEN j.bkpLevel = 2 AND a.appTypeId IN (4,5,16,70,81,125) THEN 'Transaction Log'
                    WHEN j.bkpLevel = 2 THEN 'Incremental'
                    WHEN j.bkpLevel = 4 THEN 'Differential'
                    WHEN j.bkpLevel = 64 THEN 'Synthetic Full'
                    ELSE 'Unknown'
                END AS canonicallevel,
                CASE
                    WHEN j.bkpLevel = 1   THEN 'Backup Copy Full'
                    WHEN j.bkpLevel = 2   AND a.appTypeId IN (4,5,16,70,81) THEN 'Backup Copy Transaction Log'
                    WHEN j.bkpLevel = 2   AND a.appTypeId = 125 THEN 'Backup Copy Log Only'
                    WHEN j.bkpLevel = 2   THEN 'Backup Copy Incremental'
                    WHEN j.bkpLevel = 4   THEN 'Backup Copy Differential'
                    WHEN j.bkpLevel = 64  THEN 'Backup Copy SyntheticFull'
                    WHEN j.bkpLevel = 32768 THEN 'Backup Copy Online Full'
                    ELSE 'Backup Copy'
                END AS levelname,
                j.bkpLevel AS levelcode,
                vjob.jobstatus AS jobstatus,
                vjob.jobfailedreason AS jobfailedreason,
                CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientfqname,
                CASE WHEN c.DisplayName IS NULL THEN evm.client ELSE c.DisplayName END AS clientdisplayname,
                {2}
                c.InterfaceName AS hostname,
                dsCopy.copiedTime - CAST(dsCopy.jobselectiontime AS INT) AS jobduration,
                CASE
                    WHEN a.appTypeId = 106 AND a.subclientName IS NOT NULL THEN a.subclientName
                    WHEN ascp.attrVal IS NOT NULL THEN
                        c.DisplayName + '\' +
                        SUBSTRING(ascp.attrVal, CHARINDEX(' ', ascp.attrVal) + 1, LEN(ascp.attrVal) - CHARINDEX(' ', ascp.attrVal) - 4) + '\' +
                        SUBSTRING(ascp.attrVal, 1, CHARINDEX(' ', ascp.attrVal) - 1)
                    ELSE CASE WHEN a.subclientName IS NULL THEN 'unknown' ELSE a.subclientName END
                END AS targetname,
                bsn.name  + '\' + a.subclientName  AS targetNameV2,
                ISNULL(SUBSTRING(CAST((SELECT '__' + cg.name
                    FROM APP_ClientGroupAssoc ga WITH (NOLOCK)
                    JOIN APP_ClientGroup cg WITH (NOLOCK) ON cg.id = ga.clientGroupId
                    AND ga.clientId = c.id
                    ORDER BY cg.name
                    FOR XML PATH('')) AS VARCHAR(MAX)), 3, 255), '') 
                        + '\' + ag.name + '\' + bsn.name + '\' + a.subclientName  AS groupname,
                CASE WHEN at.name = '' THEN 'Agent AppId ' +  CAST(j.appType AS VARCHAR) ELSE at.name END AS groupsession,
                dsCopy.copiedTime - CAST(dsCopy.jobselectiontime AS INT) AS groupduration,
                CAST(dsCopy.jobselectiontime AS INT) AS groupdate,
                CASE WHEN ag.id IS NULL THEN 0 ELSE ag.id END AS groupid,
                CAST(jps.scheduleId AS VARCHAR) AS scheduleId,
                jps.scheduleName,
                jps.schedulePolicy,
                jps.schedulePattern,
                jps.scheduleBackupType,
                jps.scheduleTask,
                jps.scheduleBackupDay,
                (SELECT TOP 1 ISNULL(#mediaType.MediaTypeName, 'Unknown')
                 FROM #mediaType WITH(NOLOCK)
                 WHERE #mediaType.ArchGroupID = ag.id) AS proprietarytype,
                vjob.instance AS instance,
                {5}
                (SELECT MAX(jmds.archCheckStatus)
                 FROM JMJobDataStats jmds WITH(NOLOCK)
                 WHERE jmds.JobId = j.jobId) AS DataVerificationStatusId,
                -- Drives (DeviceNames)
                [CV_DEVICENAMES_EXPR] AS devicenames,

                -- Volumes
                [CV_VOLUMENAMES_EXPR] AS volumenames,

                -- Libraries (3 levels): Execution -> MountHistory -> Storage Policy config (default library)
                [CV_LIBRARYNAMES_EXPR] AS librarynames,

                j.jobId  AS ParentJobId,
                '' AS VMName,
                0  AS VMSizeBytes,
                '' AS vmChildJobFailureReason,
                vjob.encrypted AS Encrypted,
                ISNULL((SELECT DISTINCT 'Yes'
                        FROM dbo.archFile AF WITH (NOLOCK)
                        INNER JOIN dbo.archFilecopy AFC WITH (NOLOCK) ON AF.id = AFC.archFileId AND AF.commCellId = AFC.commCellId
                        INNER JOIN dbo.archGroupCopy AGC WITH (NOLOCK) ON AGC.id = AFC.archCopyId AND (AGC.flags & 16777216) > 0
                        WHERE AF.appId = a.id), 'No') AS Immutable,
                ISNULL(physicalNode.name, '') AS PhysicalNode,
                {3}
                vjob.data_sp AS storagePolicy,                
                argc.name AS CopyName,
                COALESCE(are.retentionDays, ar.retentionDays) AS CopyRetention
            FROM JMBkpStats j WITH(NOLOCK)
            JOIN CommCellBackupInfo vjob WITH(NOLOCK) ON vjob.jobId = j.jobId
            LEFT JOIN JMJobDataStats ds WITH(NOLOCK) ON ds.jobId = j.jobId
            LEFT JOIN APP_application a  WITH(NOLOCK) ON a.id = j.appId
            LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
            LEFT JOIN APP_ClientProp activenodeprop WITH(NOLOCK) ON activenodeprop.componentNameId = c.id AND activenodeprop.attrName = 'Active Physical Node'
            LEFT JOIN APP_CLIENT physicalNode  WITH(NOLOCK) ON physicalNode.id = activenodeprop.attrVal
            LEFT JOIN APP_commCell cc    WITH(NOLOCK) ON cc.id = j.commCellId
            LEFT JOIN APP_IDAType at     WITH(NOLOCK) on j.appType = at.type
            LEFT JOIN archGroup ag       WITH(NOLOCK) ON ag.id = a.dataArchGrpId
            LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
            LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121
            LEFT JOIN evMsg evm          WITH(NOLOCK) ON evm.jobId_l = j.jobId
            LEFT JOIN EvMsgCache evmc    WITH(NOLOCK) ON evmc.evMsgId = evm.id
            LEFT JOIN #jobPolicyScheduleInfo jps ON jps.scheduleId = j.subTaskId
            {4}
            LEFT JOIN JMOpTable opTable  WITH(NOLOCK) ON j.opType = opTable.operation            
            INNER JOIN (
                SELECT DISTINCT af.jobId, afc.archCopyId
                FROM dbo.archFile af WITH(NOLOCK)
                INNER JOIN dbo.archFileCopy afc WITH(NOLOCK)
                    ON afc.archFileId = af.id AND afc.commCellId = af.commCellId
                WHERE af.isValid = 1
            ) ac ON ac.jobId = j.jobId
            INNER JOIN archGroupcopy argc WITH(NOLOCK) ON argc.id = ac.archCopyId
            
            LEFT  JOIN archAgingRule ar   WITH(NOLOCK) ON ar.copyId  = argc.id
            LEFT  JOIN archAgingRuleExtended are WITH(NOLOCK)
                   ON are.copyId = argc.id AND (ds.retentionFlags & are.retentionRule) <> 0
            INNER JOIN JMJobDataStats dsCopy WITH(NOLOCK)
               ON dsCopy.jobId = j.jobId
              AND dsCopy.archGrpCopyId = argc.id
            WHERE  dsCopy.copiedTime >= {0} 
               AND dsCopy.copiedTime <= {1}
               AND c.DisplayName IS NOT NULL               
            ", startDate, endDate, selectNode, operationType, operationJoin, selectAuxMediaAgent);
                // The copy section goes through ApplyPelvevelMediaPlaceholders with true before it
                // is embedded; the whole text gets the false pass afterwards. At this point the
                // copy section still carries its own [CV_DEVICENAMES_EXPR], [CV_VOLUMENAMES_EXPR]
                // and [CV_LIBRARYNAMES_EXPR] tokens.
                unionCopy = ApplyPelvevelMediaPlaceholders(unionCopy, usePelvevelHistoryDB, true);
            }
            
            // serverName ends up inside single-quoted literals as the last fallback for client and
            // target names in the opType 10 and 31 arm. Each quote is therefore doubled to keep
            // the literal intact: "srv'a" becomes "srv''a". A null serverName becomes an empty
            // string, which yields an empty literal.
            string safeServerName = (serverName ?? string.Empty).Replace("'", "''");

            // Second command, made the same way as the first. It has to see #vmcommvjobinfo from
            // the first batch. Because this method is an iterator, the command and its reader stay
            // open while the caller processes each yielded row.
            using (var cmd = Sql.CreateCommand())
            {
                // Placeholder map: {0} startDate, {1} endDate, {2} copy exclusion, {3} empty copy
                // columns, {4} extra join slot, {5} quoted-escaped server name, {6} media agent,
                // {7} node, {8} copy arm, {9} operation type column, {10} operation join.
                // Arguments are inserted as they are and not parsed again, so the already
                // formatted unionCopy passes through untouched; only the template itself must keep
                // its braces doubled.
                cmd.CommandText = String.Format(selectMediaType, startDate, endDate, extraWhereCopy, selectCopy, joinAdditionaltablesForDeviceLibraryVolume, safeServerName, selectMediaAgent, selectNode, unionCopy, operationType, operationJoin);

                // The false pass runs over the full text. It reaches the primary arm's
                // [CV_DEVICENAMES_EXPR], [CV_VOLUMENAMES_EXPR] and [CV_LIBRARYNAMES_EXPR] tokens,
                // which no earlier step was given. usePelvevelHistoryDB is passed unchanged to
                // both passes.
                cmd.CommandText = ApplyPelvevelMediaPlaceholders(cmd.CommandText, usePelvevelHistoryDB, false);

                // Logs the text after both placeholder passes, which is the batch that is sent to
                // the server.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
                // ExecuteReader runs the whole batch. The CREATE, INSERT and UPDATE statements
                // return no result sets, so the first result set the reader sees is the unioned
                // SELECT. OPTION(RECOMPILE) makes the server build a fresh plan for this run's
                // literal dates.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // Reads only the first result set. Rows arrive in whatever order the server
                    // produces them, since the query has no ORDER BY.
                    while (reader.Read())
                    {
                        // Each row is mapped by the CvBackupData constructor while the reader is
                        // positioned on it. Result column names come from the first UNION arm
                        // alone, so aliases in later arms do not rename anything. Adding or moving
                        // a column means doing it at the same position in every arm, the copy arm
                        // included.
                        CvBackupData jd = new CvBackupData(reader);

                        // Rows whose Key is null are skipped and not counted. In the SQL the key
                        // column is built with + concatenation, so under the default
                        // CONCAT_NULL_YIELDS_NULL setting one NULL part, such as a NULL VMName in
                        // the VM arm, makes the whole key NULL.
                        if (jd.Key != null)
                        {
                            // Execution pauses here until the caller asks for the next item. If
                            // the caller stops, disposing the enumerator runs the using blocks,
                            // which close the reader and dispose the command.
                            yield return jd;
                            // Incremented only after the caller resumes. An enumeration abandoned
                            // right after a row therefore never counts that row.
                            ++count;
                        }
                    }
                    // Closing the reader processes the rest of the batch, so the trailing DROP
                    // TABLE statements run before the connection is used again. The enclosing
                    // using block also closes the reader on any other exit, including an
                    // exception.
                    reader.Close();
                }
            }
            // Reached only when the caller enumerates to the end; an early stop or an exception
            // skips this trace.
            TraceLog("PelveVel: {0} backup jobs dumped.", count);
        }
    }
}
