/*
 * Pulls job error messages, their formatting arguments, failure reasons, per-job metadata, clients
 * and client tags out of the backup database, and streams each row as a typed record built from
 * the current SqlDataReader row. Every method is a lazy iterator: no SQL runs until the caller
 * starts enumerating. Each command comes from Sql, so all queries share that connection's session.
 * The four message dumps join the session temp table #vmcommvjobinfo, and DumpClients drops that
 * table once its own rows are read, so those dumps must be fully enumerated before DumpClients
 * completes. DumpClientTags does not touch the temp table. Each dump traces its start, its query
 * text and, after the last row, the row count.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Selrifen.ManagedAPI;
using PelveVel;

namespace PelveVelSql
{
    public partial class CvDumper
    {
        /// <summary>
        /// Streams each formatted argument of job event messages whose job ended inside the
        /// inclusive window [startDate, endDate], one CvErrorCacheMessagesWithParams per row. A
        /// message with three arguments yields three rows that share its evMsgId, with positions
        /// taken from evParam. The query is a UNION of four branches: backup jobs keyed by job and
        /// client, the branch joined to #vmcommvjobinfo keyed by job and VM name, admin jobs with
        /// optype 13 or 104, and admin jobs with optype 10 or 31.
        /// </summary>
        IEnumerable<CvErrorCacheMessagesWithParams> DumpErrorCacheMessagesWithParams(long startDate, long endDate)
        {
            // Counts rows handed to the caller; it is reported only in the closing trace.
            int count = 0;
            TraceLog("PelveVel: Dumping ErrorCacheMessagesWithParams...");
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // The dates are inlined as decimal text, so startDate 1000 and endDate 2000 give
                // "servEndDate >= 1000 AND servEndDate <= 2000", with both ends inclusive. The
                // first branch builds job id + "_P_" + client name, so 42 and "srv1" give
                // "42_P_srv1". The VM branch builds "42_vm1" from LastSuccessfulBackupJobId 42 and
                // VMName "vm1". The third branch's LEFT JOINs and ISNULL key a clientless admin
                // job as "42_P_". The fourth branch emits a placeholder argument per message, with
                // MessageNum as id, position 1 and empty data. UNION drops duplicates and takes
                // column names from the first SELECT, so ORDER BY evMsgId also covers the fourth
                // branch's MsgId.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
                    CAST(m.jobId_l AS VARCHAR) + '_P_' + c.DisplayName AS jobId,
                    p.evMsgId,
                    p.position,
                    p.data,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM evParam p WITH(NOLOCK)
                    JOIN evMsg m WITH(NOLOCK) ON m.id = p.evMsgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = m.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = m.jobId_l
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    WHERE
                    j.servEndDate >= {0} AND
                    j.servEndDate <= {1} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    UNION
                    --errors for VM Jobs
                    SELECT DISTINCT
                    (SELECT CASE
                            WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName
                            ELSE CAST(m.jobId_l AS VARCHAR) + '_' + vminf.VMName
                    END) AS jobId,
                    p.evMsgId,
                    p.position,
                    p.data,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM evParam p WITH(NOLOCK)
                    JOIN evMsg m WITH(NOLOCK) ON m.id = p.evMsgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = m.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = m.jobId_l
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
                    j.servEndDate >= {0} AND
                    j.servEndDate <= {1} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    AND a.appTypeId = 106
                    AND vminf.VMName IS NOT NULL
                    UNION
                    SELECT DISTINCT
                    CAST(m.jobId_l AS VARCHAR) + '_P_' +ISNULL(c.DisplayName, '') AS jobId,
                    p.evMsgId,
                    p.position,
                    p.data,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM evParam p WITH(NOLOCK)
                    JOIN evMsg m WITH(NOLOCK) ON m.id = p.evMsgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = m.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMAdminJobStatsTable j WITH(NOLOCK) ON j.jobId = m.jobId_l
                    LEFT JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    WHERE
                    j.servend >= {0} AND
                    j.servend <= {1} AND
                    en.SubsystemName NOT IN ('Media Manager') AND
                    j.optype IN (13, 104)

                    -- 'Data Aging (optype = 10) and DDB Verification (optype = 31) Admin Jobs' 
                    UNION
                    SELECT DISTINCT
                    CAST(m.jobId_l AS VARCHAR) + '_P_' AS jobId,
                    en.MessageNum AS MsgId,
                    1 AS position,
                    '' AS data,
                    ISNULL(ai.FullFmtSpec, '') AS FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMAdminJobStatsTable j WITH(NOLOCK) 
                    JOIN evMsg m WITH(NOLOCK) ON j.jobId = m.jobId_l
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
                    LEFT JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = m.messageId) AND (ai.LocaleID = 0)
                    LEFT JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    WHERE
                    j.servend >= {0} AND
                    j.servend <= {1} AND
                    j.optype IN (10, 31)

                    ORDER BY
                    evMsgId ASC,
                    position ASC
                    OPTION(RECOMPILE) ",
                   startDate, endDate);
                // Logs the full statement with the dates already substituted, so a logged query
                // can be rerun exactly as traced.
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                // The reader stays open across yields while the caller handles each row. It is
                // closed after the last row, and the enclosing using disposes the command whether
                // enumeration finishes or the enumerator is disposed early.
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var result = new CvErrorCacheMessagesWithParams(reader);
                    // Execution pauses here until the caller asks for the next item, so count++
                    // runs only on resumption. After full enumeration, count still equals the rows
                    // yielded, because the final MoveNext resumes past the last yield before Read
                    // returns false.
                    yield return result;
                    count++;
                }
                // Closing the reader lets the next command on the same connection execute;
                // SqlClient allows only one open reader per connection unless multiple active
                // result sets are enabled.
                reader.Close();
            }
            // Runs only after the caller has drained the sequence; a caller that stops early never
            // produces this trace.
            TraceLog("PelveVel: {0} ErrorCacheMessagesWithParams dumped.", count);

        }

        /// <summary>
        /// Follows the same window and four-branch shape as DumpErrorCacheMessagesWithParams, but
        /// over failure-reason messages. Each row is one argument of a JMFailureReasonMsg, carrying
        /// its errorType plus the argument's ArgPos and the message's ArgCount, and becomes a
        /// CvErrorCacheMessagesFailure. Unlike the with-params dump, the branch for optype 10 and
        /// 31 inner-joins the parameter and argument-info tables, so those admin jobs contribute
        /// only messages that have arguments. That branch keys them "42_P_" with no client name.
        /// </summary>
        IEnumerable<CvErrorCacheMessagesFailure> DumpErrorCacheMessagesFailure(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping ErrorCacheMessagesFailure...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Every branch requires p.position = ai.ArgPos, so a parameter without a matching
                // argument description produces no row. The first two branches inner-join the
                // client view, which leaves out jobs without an application or client; the third
                // uses LEFT JOINs and ISNULL to keep them. Rows come back ordered by msgId and
                // then position, so all arguments of one failure message arrive together, in
                // argument order.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
                    CAST(f.jobId AS VARCHAR) + '_P_' + c.DisplayName AS jobId,
                    p.msgId,
                    p.position,
                    f.errorType,
                    p.data,
                    ai.ArgPos,
                    en.ArgCount,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsgParam p WITH(NOLOCK)
                    JOIN JMFailureReasonMsg f WITH(NOLOCK) ON f.id = p.msgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = f.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = f.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = f.jobId
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    WHERE
                        j.servEndDate >= {0} AND
                        j.servEndDate <= {1} AND
                        j.servEndDate IS NOT NULL AND
                        en.SubsystemName NOT IN ('Media Manager')
                    UNION
                    --errors for vm jobs
                    SELECT DISTINCT
                    (SELECT CASE
                            WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName
                            ELSE CAST(f.jobId AS VARCHAR) + '_' + vminf.VMName
                    END) AS jobId,
                    p.msgId,
                    p.position,
                    f.errorType,
                    p.data,
                    ai.ArgPos,
                    en.ArgCount,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsgParam p WITH(NOLOCK)
                    JOIN JMFailureReasonMsg f WITH(NOLOCK) ON f.id = p.msgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = f.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = f.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = f.jobId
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
                        j.servEndDate >= {0} AND
                        j.servEndDate <= {1} AND
                        j.servEndDate IS NOT NULL AND
                        en.SubsystemName NOT IN ('Media Manager')
                        AND a.appTypeId = 106
                        AND vminf.VMName IS NOT NULL
                    UNION
                    SELECT DISTINCT
                    CAST(f.jobId AS VARCHAR) + '_P_' + ISNULL(c.DisplayName, '') AS jobId,
                    p.msgId,
                    p.position,
                    f.errorType,
                    p.data,
                    ai.ArgPos,
                    en.ArgCount,
                    ISNULL(ai.FullFmtSpec, '') AS FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsgParam p WITH(NOLOCK)
                    JOIN JMFailureReasonMsg f WITH(NOLOCK) ON f.id = p.msgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = f.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = f.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMAdminJobStatsTable j WITH(NOLOCK) ON j.jobId = f.jobId
                    LEFT JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    WHERE
                        j.servend >= {0} AND
                        j.servend <= {1} AND
                        en.SubsystemName NOT IN ('Media Manager') AND
                        j.optype IN (13, 104)

                    -- 'Data Aging (optype = 10) and DDB Verification (optype = 31) Admin Jobs' 
                    UNION
                    SELECT DISTINCT
                    CAST(f.jobId AS VARCHAR) + '_P_' AS jobId,
                    p.msgId,
                    p.position,
                    f.errorType,
                    p.data,
                    ai.ArgPos,
                    en.ArgCount,
                    ai.FullFmtSpec,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS Message
                    FROM JMFailureReasonMsgParam p WITH(NOLOCK)
                    JOIN JMFailureReasonMsg f WITH(NOLOCK) ON f.id = p.msgId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = f.messageId) AND (en.LocaleID = 0)
                    JOIN EvLocaleMsgArgInfo ai WITH(NOLOCK) ON (ai.MessageID = f.messageId) AND (ai.LocaleID = 0) AND (p.position = ai.ArgPos)
                    JOIN JMAdminJobStatsTable j WITH(NOLOCK) ON j.jobId = f.jobId
                    WHERE
                        j.servend >= {0} AND
                        j.servend <= {1} AND
                        j.optype IN (10, 31)

                    ORDER BY
                    msgId ASC,
                    position ASC
                    OPTION(RECOMPILE) ",
                   startDate, endDate);
                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    // The column list selected above is what CvErrorCacheMessagesFailure receives
                    // through the reader; renaming, reordering or dropping a column changes what
                    // it can read.
                    var result = new CvErrorCacheMessagesFailure(reader);
                    yield return result;
                    count++;
                }
                reader.Close();
            }
            TraceLog("PelveVel: {0} ErrorCacheMessagesFailure dumped.", count);

        }

        /// <summary>
        /// Produces one combined sequence of CvMessagesMetadata from two queries, run one after the
        /// other on separate commands. The first contributes a synthetic row per backup job outside
        /// appTypeId 106: its messageId is the job id and its text lists the job's filter file
        /// names. The second contributes the real event messages of backup jobs, including the VM
        /// branch. Both use the same inclusive servEndDate window and trace separately, with the
        /// first traced under the name MessagesAddedData.
        /// </summary>
        IEnumerable<CvMessagesMetadata> DumpMessagesMetadata(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping MessagesAddedData...");

            // The filter a.appTypeId <> 106 drops rows where the LEFT JOIN to APP_application
            // found nothing, so jobs without an application are excluded. The filter ascp.attrVal
            // IS NULL keeps jobs whose subclient has no property row of attrType 121, or has one
            // with a null value.
            using (SqlCommand cmd = Sql.CreateCommand())
            {   
                // Constant zeros fill failureId, SubsystemID, MessageNum, messageType and
                // failureType, so the row has the same columns as the message query below and is
                // read into the same record. STUFF over FOR XML PATH('') joins file names into a
                // quoted, comma-separated list: files a.txt and b.txt give ', "a.txt", "b.txt"',
                // and STUFF removes the first two characters to leave '"a.txt", "b.txt"'. ISNULL
                // turns a job with no filter files into an empty string. FOR XML entity-encodes
                // characters such as & in file names. In this verbatim string, "" is one double
                // quote.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
CAST(j.jobId AS VARCHAR) + '_P_' + c.DisplayName AS jobId, 
j.jobId AS messageId,
j.servStartDate AS timeSource,
0 AS failureId,
0 AS SubsystemID,
0 AS MessageNum,
ISNULL(STUFF(
   (select (', ""' + ff.fileName + '""')
   from APP_ScFilterFile ff (nolock)
   where ff.componentNameId = j.appId
   FOR XML PATH('')), 1, 2, ''
), '') messagetext,
0 AS messageType,
0 AS failureType
FROM JMBkpStats j WITH(NOLOCK)
LEFT JOIN APP_ScFilterFile asff WITH(NOLOCK) ON asff.componentNameId = j.appId AND asff.created <= j.servEndDate AND ( asff.modified = 0 OR asff.modified >= j.servStartDate) 
LEFT JOIN APP_application a WITH(NOLOCK) ON a.id = j.appId 
LEFT JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId 
LEFT JOIN archGroup ag WITH(NOLOCK) ON ag.id = a.dataArchGrpId 
LEFT JOIN APP_backupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet 
LEFT JOIN APP_SubClientProp ascp WITH(NOLOCK) ON a.id = ascp.componentNameId AND ascp.attrType = 121 
WHERE
    j.servEndDate >= {0} AND
    j.servEndDate <= {1} AND
    j.servEndDate IS NOT NULL AND
    a.appTypeId <> 106 AND
    ascp.attrVal IS NULL
ORDER BY
jobId ASC,
timeSource ASC
 OPTION(RECOMPILE) ",
                    startDate, endDate);

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                // This reader is disposed before the second command executes, so the two queries
                // never hold open readers on the connection at the same time.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var result = new CvMessagesMetadata(reader);
                        yield return result;
                        count++;
                    }
                    reader.Close();
                }
            }
            TraceLog("PelveVel: {0} MessagesAddedData dumped.", count);

            // Resets the counter so the second trace reports only event-message rows.
            count = 0;
            TraceLog("PelveVel: Dumping MessagesMetadata...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Mirrors the first two branches of DumpErrorCacheMessagesWithParams, but yields
                // one row per message rather than per argument. The LEFT JOIN on fm.id = m.id
                // attaches a failure reason only where one shares the event message's id;
                // otherwise failureId and failureType come back null. Rows are ordered by the
                // composite jobId and then timeSource. That ordering holds within this query only:
                // the caller receives all synthetic rows from the first query before any of these.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
                    CAST(m.jobId_l AS VARCHAR) + '_P_' + c.DisplayName AS jobId,
                    m.id AS messageId,
                    m.timeSource,
                    fm.id AS failureId,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS messagetext,
                    m.messageId AS messageType,
                    fm.errorType AS failureType
                    FROM evMsg m WITH(NOLOCK)
                    LEFT JOIN JMFailureReasonMsg fm WITH(NOLOCK) ON fm.id = m.id
                    JOIN JMBkpStats AS j WITH(NOLOCK) ON j.jobId = m.jobId_l
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    WHERE
                        j.servEndDate >= {0} AND
                        j.servEndDate <= {1} AND
                        j.servEndDate IS NOT NULL AND
                        en.SubsystemName NOT IN ('Media Manager')
                    UNION
                    --errors for vm jobs
                    SELECT DISTINCT
                    (SELECT CASE
                            WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName
                            ELSE CAST(m.jobId_l AS VARCHAR) + '_' + vminf.VMName
                    END) AS jobId,
                    m.id AS messageId,
                    m.timeSource,
                    fm.id AS failureId,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS messagetext,
                    m.messageId AS messageType,
                    fm.errorType AS failureType
                    FROM evMsg m WITH(NOLOCK)
                    LEFT JOIN JMFailureReasonMsg fm WITH(NOLOCK) ON fm.id = m.id
                    JOIN JMBkpStats AS j WITH(NOLOCK) ON j.jobId = m.jobId_l
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = m.messageId) AND (en.LocaleID = 0)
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
                        j.servEndDate >= {0} AND
                        j.servEndDate <= {1} AND
                        j.servEndDate IS NOT NULL AND
                        en.SubsystemName NOT IN ('Media Manager')
                        AND a.appTypeId = 106
                        AND vminf.VMName IS NOT NULL
                    ORDER BY
                    jobId ASC,
                    timeSource ASC
                    OPTION(RECOMPILE) ",
               startDate, endDate);

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var result = new CvMessagesMetadata(reader);
                    yield return result;
                    count++;
                }
                reader.Close();
            }
            TraceLog("PelveVel: {0} MessagesMetadata dumped.", count);
            
        }

        /// <summary>
        /// Streams one CvFailureMessages per failure-reason message of backup jobs that ended in
        /// the window. Rows come from the plain branch, keyed like "42_P_srv1", and the VM branch,
        /// keyed like "42_vm1". The job's servEndDate fills the time slot that timeSource fills in
        /// DumpMessagesMetadata, so every message of one job carries the same time. Unlike the two
        /// error-cache dumps, admin jobs are not queried here.
        /// </summary>
        IEnumerable<CvFailureMessages> DumpFailureMessages(long startDate, long endDate)
        {
            int count = 0;
            TraceLog("PelveVel: Dumping FailureMessages...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                // Ordering is by jobId alone, so the relative order of several messages of one job
                // is not fixed by the query.
                cmd.CommandText = String.Format(@"SELECT DISTINCT
                    CAST(fm.jobId AS VARCHAR) + '_P_' + c.DisplayName AS jobId,
                    fm.id AS messageId,
                    j.servEndDate,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS messagetext,
                    fm.messageId AS messageType,
                    fm.errorType AS failureType
                    FROM JMFailureReasonMsg fm WITH(NOLOCK)
                    JOIN JMBkpStats j WITH(NOLOCK) ON j.jobId = fm.jobId
                    JOIN evLocaleMsgs en WITH(NOLOCK) ON (en.MessageID = fm.messageId) AND (en.LocaleID = 0)
                    JOIN APP_Application a WITH(NOLOCK) ON a.id = j.appId
                    JOIN CNClientInfoView c WITH(NOLOCK) ON c.id = a.clientId
                    JOIN APP_BackupSetName bsn WITH(NOLOCK) ON bsn.id = a.backupSet
                    WHERE
                    j.servEndDate >= {0} AND
                    j.servEndDate <= {1} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    UNION
                    --errors for vm jobs
                    SELECT DISTINCT
                    (SELECT CASE
                            WHEN vminf.LastSuccessfulBackupJobId IS NOT NULL THEN CAST(vminf.LastSuccessfulBackupJobId AS VARCHAR) + '_' + vminf.VMName
                            ELSE CAST(fm.jobId AS VARCHAR) + '_' + vminf.VMName
                    END) AS jobId,
                    fm.id AS messageId,
                    j.servEndDate,
                    en.SubsystemID,
                    en.MessageNum,
                    en.Message AS messagetext,
                    fm.messageId AS messageType,
                    fm.errorType AS failureType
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
                    j.servEndDate >= {0} AND
                    j.servEndDate <= {1} AND
                    j.servEndDate IS NOT NULL AND
                    en.SubsystemName NOT IN ('Media Manager')
                    AND a.appTypeId = 106
                    AND vminf.VMName IS NOT NULL
                    ORDER BY
                    jobID ASC
                    OPTION(RECOMPILE) ",
                    startDate, endDate);

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var result = new CvFailureMessages(reader);
                    yield return result;
                    count++;
                }
                reader.Close();
            }
            TraceLog("PelveVel: {0} FailureMessages dumped.", count);

        }
        /// <summary>
        /// Streams every client in CNClientInfoView that has an APP_Client row, with no date
        /// filter, as CvClients. DisplayName fills both clientfqname and clientdisplayname, OSName
        /// fills the description, and the client's net_hostname and GUID fill the hostname and
        /// vmUuid columns. After the rows are read and counted, it drops #vmcommvjobinfo.
        /// </summary>
        IEnumerable<CvClients> DumpClients()
        {
            int count = 0;
            TraceLog("PelveVel: Dumping clients...");

            using (SqlCommand cmd = Sql.CreateCommand())
            {
                cmd.CommandText = @"SELECT cnciv.DisplayName as 'clientfqname',
cnciv.DisplayName as 'clientdisplayname',
cnciv.OSName as 'description',
appc.net_hostname as 'hostname',
appc.GUID as 'vmUuid'
FROM CNClientInfoView cnciv WITH(NOLOCK)
JOIN APP_Client appc WITH(NOLOCK) ON appc.id = cnciv.ID 
 OPTION(RECOMPILE) ";

                TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);
               
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var result = new CvClients(reader);
                    yield return result;
                    count++;
                }
                reader.Close();
            }

            TraceLog("PelveVel: {0} clients dumped.", count);

            // The drop runs only once the caller has enumerated past the last client; stopping
            // early, or never enumerating, leaves the temp table in place. After the drop, any
            // message dump enumerated on this session fails on its join to #vmcommvjobinfo unless
            // the table is created again.
            using (SqlCommand cmd = Sql.CreateCommand())
            {
                cmd.CommandText = @"DROP TABLE #vmcommvjobinfo";
                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Returns client tag pairs keyed by lower-cased client name. When olderPelvevelVersion is
        /// true, it runs no query and yields exactly one default-constructed CvClientTags, so the
        /// caller still receives a non-empty sequence. Otherwise it streams one record per distinct
        /// (client, key, value) row. It does not use #vmcommvjobinfo, so it can run after
        /// DumpClients.
        /// </summary>
        IEnumerable<CvClientTags> DumpClientTags(bool olderPelvevelVersion)
        {
            if(olderPelvevelVersion)
            {
                yield return new CvClientTags();
            }
            else
            {
                int count = 0;
                TraceLog("PelveVel: Dumping clientTags...");

                using (SqlCommand cmd = Sql.CreateCommand())
                {
                    // Client names are lower-cased, so tag rows must be matched to clients
                    // case-insensitively. The second branch turns group memberships into tags with
                    // key 'Pelvevel_Group'. Groups with refTime 0 or matching the listed name
                    // patterns are skipped.
                    cmd.CommandText = @"SELECT DISTINCT lower(c.DisplayName) AS clientname, 
         t.TagValue AS tagKey, 
         tc.entity_tag_value as tagValue 
 FROM App_EntityTags tc 
 JOIN CNClientInfoView c WITH(NOLOCK) ON tc.entity_id = c.ID 
 JOIN DM2DocTags t       WITH(NOLOCK) ON t.id = tc.entity_tag_id 
 JOIN APP_Client appc    WITH(NOLOCK) ON appc.id = c.ID 
 UNION 
 SELECT DISTINCT lower(c.DisplayName) AS clientname, 
       'Pelvevel_Group' AS tagKey, 
       cg.name as tagValue 
 FROM APP_ClientGroupAssoc a 
 JOIN CNClientInfoView c WITH(NOLOCK) ON c.ID = a.clientId 
 JOIN APP_ClientGroup cg WITH(NOLOCK) ON cg.id = a.clientGroupId 
     AND cg.refTime != 0 
     AND cg.name NOT LIKE '%vCenter%' 
     AND cg.name NOT LIKE 'xsp%' 
     AND cg.name NOT LIKE 'Internal Clients%' 
 OPTION(RECOMPILE) ";

                    TraceLog("PelveVel executing query:\n{0}", cmd.CommandText);

                    // UNION removes duplicates across both branches, so a client that carries the
                    // same tag key and value twice arrives only once.
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        var result = new CvClientTags(reader);
                        yield return result;
                        count++;
                    }
                    reader.Close();
                }

                // Reached only on the query path; the older-version path yields its single record
                // without any trace.
                TraceLog("PelveVel: {0} client tags dumped.", count);
            }
        }
    }
}
