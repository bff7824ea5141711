/*
 * Builds the SQL for a backup history report from a set of query criteria, then reads its rows
 * into a TBrSfHistoryData tree. SetQueryCriteria copies group-by choices, colour masks, retry,
 * error and inactive-item options into the mv_ fields and keeps the criteria in _qc. It then
 * either adopts user-supplied SQL with its floating dates refreshed, or assembles SELECT, FROM,
 * JOIN, WHERE and ORDER BY text from the string templates below, and stores the result with
 * SetSQL. WaitUpdate must run afterwards: it prefetches server time zones, executes GetSQL(), and
 * maps each row onto up to three id/name levels plus two extra name parts. It adds one job per
 * error type to the data object, optionally reads server status, prunes redundant nodes and
 * publishes the result unless a stop was requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using static AlvaNix.BrGlobals.BrGlobalVariables;
using static AlvaNix.BrGlobals.TBrQueryCriteriaCode;
using static AlvaNix.BrDbo.TBrSqlDbo;

namespace AlvaNix.BrDbo
{
    public partial class TBrSfHistoryDbo : TBrReportSqlDbo
    {
        /// <summary>
        /// Progress text that WaitUpdate passes to SynchronizeProgress once every 100 rows it
        /// reads.
        /// </summary>
        const string                        uc_strMsgReadingData            = "Retrieving backup data...";
        const string                        uc_strMsgReadServerData         = "Retrieving server data...";

        const string                        uc_strUnavailable               = "Unavailable";
        /// <summary>
        /// Error-type name used when a row's error set, after masking, has no bits left, so the job
        /// still lands under an error-type group with id 0.
        /// </summary>
        const string                        uc_strNoErrors                  = "No Errors";
        /// <summary>
        /// Joins a server name with its product name, e.g. name "srv01" and product "Prod" give
        /// "srv01 (Prod)"; used for server-level and media-server group names.
        /// </summary>
        const string                        uc_strServerProductFmt          = "{0} ({1})";

        /// <summary>
        /// Opening select list. {0} is "local" or empty from GetLocalServerTimeString, so it picks
        /// groupdatetimelocal/jobdatetimelocal or the UTC columns. {1} is the byte-count column,
        /// aliased to bytecount so WaitUpdate reads one name either way. The trailing comma means
        /// another select item must always follow; uc_SqlTargetNames is the one that closes the
        /// list.
        /// </summary>
        const string                        uc_SqlSelect =
                                            "SELECT bl.groupdatetime{0},bl.jobdatetime{0},bl.jobdurationseconds,bl.product_id,bl.canonicallevelname,\r\n"+ // get data for report header.
                                            "       bl.{1} bytecount,bl.server_id,bl.serverfqname,bl.client_id,bl.clientfqname,\r\n"+ // get data for each backup job
                                            "       bl.backupgroup_id,bl.groupname,bl.owner_id,bl.ownername,bl.productname,\r\n"+
                                            "       bl.target_id,bl.level_id,bl.backup_id,bl.errorset,bl.errorcount,bl.propertyset,bl.filecount,bl.lastupdateddatetime,bl.timezone_id,\r\n";
        /// <summary>
        /// SLA profile columns, added only when some group level groups by SLA profile; the sp
        /// alias is defined by uc_SqlJoinSlaProfile, which is added under the same condition.
        /// </summary>
        const string                        uc_SqlSelSlaProfile =
                                            "       sp.slaprofile_id,sp.slaprofilename,\r\n";
        /// <summary>
        /// Media server columns. The CASE replaces a media server whose name equals {0} with the
        /// backup server name plus {1}. It is called with quoted "?" and ": N/A", so a media server
        /// named "?" on server "srv01" shows as "srv01: N/A". The ms alias comes from
        /// uc_SqlJoinMediaServers.
        /// </summary>
        const string                        uc_SqlSelMediaServer =
                                            "       ms.mediaserver_id,\r\n" +
                                            "       'servername'=CASE WHEN ms.mediaservername={0} THEN bl.serverfqname+{1} ELSE ms.mediaservername END,\r\n";
        /// <summary>
        /// Alias patterns matching those written by the zone select templates, e.g. zone type 7
        /// gives zone_id7 and zonename7.
        /// </summary>
        const string                        uc_SqlZoneIdFmt   = "zone_id{0}";
        const string                        uc_SqlZoneNameFmt = "zonename{0}";
        /// <summary>
        /// Columns for the first zone grouping, using the plain alias z; {0} is the zone type
        /// number, so the output aliases carry that number as a suffix.
        /// </summary>
        const string                        uc_SqlSelZone =
                                            "       z.zone_id zone_id{0}, z.fqzonename zonename{0},\r\n";
        /// <summary>
        /// Columns for each further zone grouping; the alias z{0} keeps every zone type on its own
        /// joined tables, e.g. type 5 reads from z5.
        /// </summary>
        const string                        uc_SqlSelMoreZones =
                                            "       z{0}.zone_id zone_id{0}, z{0}.fqzonename zonename{0},\r\n";

        /// <summary>
        /// Last item of the select list, with no trailing comma. replacedflag is the constant 'N',
        /// so WaitUpdate's replaced test is false for rows from this SQL.
        /// </summary>
        const string                        uc_SqlTargetNames =
                                            "       bl.preferredassetname AS targetname, 'N' AS replacedflag\r\n";


        /// <summary>
        /// Default source view. WITH(NOLOCK) reads without taking shared locks, so rows still being
        /// written can appear.
        /// </summary>
        const string                        uc_SqlFromBackupLog =
                                            "FROM v_backuplogall bl WITH(NOLOCK)\r\n";

        /// <summary>
        /// Alternative source used only when errors are not restricted, inactive items are shown,
        /// no JobGroups or Libraries criteria exist, and no level groups by media server, level,
        /// group or error type.
        /// </summary>
        const string                        uc_SqlFromClientLog =
                                            "FROM v_backupclientlog bl\r\n";

        /// <summary>
        /// Inner joins through asset to the SLA profile, so rows whose asset or profile is missing
        /// drop out of the result when grouping by SLA profile.
        /// </summary>
        const string                        uc_SqlJoinSlaProfile =
                                            "JOIN asset a WITH(NOLOCK) ON bl.asset_id=a.asset_id\r\n"+
                                            "JOIN slaprofile sp WITH(NOLOCK) ON a.slaprofile_id=sp.slaprofile_id\r\n";
        /// <summary>
        /// Left joins keep jobs that have no medialog row (their media server columns are NULL); a
        /// job with several medialog rows yields one row per media server.
        /// </summary>
        const string                        uc_SqlJoinMediaServers =
                                            "LEFT OUTER JOIN medialog ml WITH(NOLOCK) ON ml.backup_id=bl.backup_id\r\n" +
                                            "LEFT OUTER JOIN mediaserver ms WITH(NOLOCK) ON ml.mediaserver_id=ms.mediaserver_id\r\n";
        /// <summary>
        /// Joins the client's primary zone of type {0}, checking the type on both tables. As a left
        /// join it keeps clients without such a zone, whose zone columns are then NULL.
        /// </summary>
        const string                        uc_SqlJoinZones =
                                            "LEFT OUTER JOIN backupclientzone cz WITH(NOLOCK) ON bl.client_id=cz.client_id AND cz.primaryzone='Y' AND cz.zonetype_id={0}\r\n" +
                                            "LEFT OUTER JOIN zone z WITH(NOLOCK) ON cz.zone_id=z.zone_id AND z.zonetype_id={0}\r\n";
        /// <summary>
        /// Same join for further zone types, with cz{0}/z{0} aliases so several zone types can be
        /// joined side by side.
        /// </summary>
        const string                        uc_SqlJoinMoreZones =
                                            "LEFT OUTER JOIN backupclientzone cz{0} WITH(NOLOCK) ON bl.client_id=cz{0}.client_id AND cz{0}.primaryzone='Y' AND cz{0}.zonetype_id={0}\r\n" +
                                            "LEFT OUTER JOIN zone z{0} WITH(NOLOCK) ON cz{0}.zone_id=z{0}.zone_id AND z{0}.zonetype_id={0}\r\n";

        const string                        uc_SqlWhere =
                                            "WHERE ";

        /// <summary>
        /// Half-open range: {0} and {1} are the from/to placeholders, so a job exactly at the end
        /// time is excluded. {2} is the "local" suffix or empty. Rows whose job date is NULL are
        /// kept as well.
        /// </summary>
        const string                        uc_SqlJobDateRange =
                                            "(({0}<=bl.jobdatetime{2} AND bl.jobdatetime{2}<{1})\r\n" +
                                            "       OR (bl.jobdatetime{2} IS NULL))\r\n";

        /// <summary>
        /// Same range on the group date, chosen when SfSelectByGroupDate is set.
        /// </summary>
        const string                        uc_SqlGrpDateRange =    /* (by group date alternative) */
                                            "(({0}<=bl.groupdatetime{2} AND bl.groupdatetime{2}<{1})\r\n" +
                                            "       OR (bl.groupdatetime{2} IS NULL))\r\n";

        /// <summary>
        /// Drops rows still marked ignored at the report start ({0} is the from placeholder) and
        /// rows that carry any client ignore id.
        /// </summary>
        const string                        uc_SqlFilterIgnored =
                                            "    AND (bl.ignoreuntildatetime IS NULL OR  bl.ignoreuntilDateTime < {0}) \r\n" +
                                            "    AND (bl.clientignore_id IS NULL) \r\n";

        /// <summary>
        /// Derived table giving, per client, the highest ignore id whose range overlaps the report
        /// window: the range ends after {0} and starts before {1}. It is added only when the source
        /// is the client log view.
        /// </summary>
        const string                        uc_SqlJoinIgnoredAndIdle =
                                            "LEFT OUTER JOIN (SELECT MAX(bci.clientignore_id) clientignore_id, bci.client_id \r\n" +
                                            "                   FROM zignorerange zir WITH(NOLOCK), backupclientignore bci WITH(NOLOCK)\r\n" +
                                            "                  WHERE bci.ignorerange_id=zir.ignorerange_id \r\n" +
                                            "                    AND zir.ignoreenddatetime>{0} \r\n" +
                                            "                    AND zir.ignorestartdatetime<{1} \r\n" +
                                            "                  GROUP BY client_id) zig \r\n" +
                                            "ON bl.client_id=zig.client_id \r\n";

        /// <summary>
        /// Keeps only clients with no overlapping ignore range; it needs the zig join, which is
        /// added exactly when the source is the client log view and OmitIgnoredItems is set.
        /// </summary>
        const string                        uc_SqlFilterIgnoredAndIdle =
                                            "    AND (zig.clientignore_id IS NULL) \r\n";

        /// <summary>
        /// Keeps items whose last job and last activity are each NULL or newer than {0} days before
        /// {1}. For example, {0}=30 drops a client whose last job was 45 days before the report
        /// start.
        /// </summary>
        const string                        uc_SqlFilterInactive =
                                            "    AND (bl.lastjobdatetime IS NULL OR bl.lastjobdatetime>DATEADD(day,-{0},{1}))\r\n" +
                                            "    AND (bl.lastactivitydatetime IS NULL OR bl.lastactivitydatetime>DATEADD(day,-{0},{1}))\r\n";

        /// <summary>
        /// Sort by server, client, target and level, newest job first, with the higher backup id
        /// first on ties; {0} matches the "local" date suffix used in the select.
        /// </summary>
        const string                        uc_SqlOrderGroup =
                                            "ORDER BY bl.serverfqname, bl.clientfqname, bl.targetname,\r\n         bl.canonicallevelname, bl.jobdatetime{0} DESC, bl.backup_id DESC";
        /// <summary>
        /// Same sort, but a 'Manual' level sorts as the quoted level in {0}. For example,
        /// {0}='Full' places manual jobs among the full backups of the same target.
        /// </summary>
        const string                        uc_SqlOrderGroupTweakManual =
                                            "ORDER BY bl.serverfqname, bl.clientfqname, bl.targetname,\r\n         CASE WHEN bl.canonicallevelname='Manual' THEN {0} ELSE bl.canonicallevelname END,\r\n         bl.jobdatetime{1} DESC, bl.backup_id DESC";

        /// <summary>
        /// Server message template: {0} and {1} bound messagedatetime, {2} is the date column
        /// suffix, and {3} takes extra FROM items. Error sets of 0 and -1 are excluded.
        /// </summary>
        const string                        uc_SqlSelectServer =
                                            "SELECT messagedatetime{2},serverfqname,productname,errorset, s.server_id FROM servermessagelog l WITH(NOLOCK), servers s , backupproducts p {3} " +
                                            "WHERE s.server_id=l.server_id AND s.product_id=p.product_id AND errorset<>0 AND errorset<>-1 AND {0}<=messagedatetime AND messagedatetime<{1}";

        /// <summary>
        /// Same server message query restricted through backupserverzone; the zone filter fragments
        /// below refer to its bsz alias.
        /// </summary>
        const string                        uc_SqlSelectServerZone =
                                            "SELECT messagedatetime{2},serverfqname,productname,errorset, s.server_id FROM servermessagelog l WITH(NOLOCK), servers s, backupproducts p, backupserverzone bsz {3} " +
                                            "WHERE s.server_id=l.server_id AND s.product_id=p.product_id AND errorset<>0 AND errorset<>-1 AND {0}<=messagedatetime AND messagedatetime<{1} AND bsz.server_id = l.server_id";

        /// <summary>
        /// Condition fragments for the server message WHERE clause; each {0} takes a
        /// comma-separated id list.
        /// </summary>
        const string                        uc_AssignedZonesForServerMessages = " AND bsz.zonetype_id in ({0})";
        const string                        uc_UnassignedZonesForServerMessages = " AND bsz.zonetype_id not in ({0})";
        const string                        uc_IncludedZonesFromServerMessages = " AND bsz.zone_id in ({0})";
        const string                        uc_ExcludedZonesFromServerMessages = " AND bsz.zone_id not in ({0})";
        const string                        uc_IncludedServersFromServerMessages = " AND s.server_id in ({0})";
        const string                        uc_ExcludedServersFromServerMessages = " AND s.server_id not in ({0})";
        /// <summary>
        /// Client filters refer to alias c, so uc_ClientsFromServerMessages has to be in the FROM
        /// slot; its leading comma fits after the table list.
        /// </summary>
        const string                        uc_IncludedClientsFromServerMessages = " AND s.server_id = c.server_id AND c.client_id in ({0})";
        const string                        uc_ExcludedClientsFromServerMessages = " AND s.server_id = c.server_id AND c.client_id not in ({0})";
        const string                        uc_ClientsFromServerMessages = ", dbo.clients c";

        /// <summary>
        /// Column names WaitUpdate reads; each must match an alias or column produced by the select
        /// templates above.
        /// </summary>
        const string                        uc_FieldGroupDate               = "groupdatetime";
        const string                        uc_FieldJobDate                 = "jobdatetime";
        const string                        uc_FieldJobDuration             = "jobdurationseconds";
        const string                        uc_FieldProductId               = "product_id";
        const string                        uc_FieldLevelName               = "canonicallevelname";
        const string                        uc_FieldByteCount               = "bytecount";
        const string                        uc_FieldFileCount               = "filecount";
        /// <summary>
        /// Column selected instead of the byte count when IncludeUncertainBytes is set; it is still
        /// read back under the bytecount alias.
        /// </summary>
        const string                        uc_FieldUncByteCount            = "uncertainbytecount";
        const string                        uc_FieldServerId                = "server_id";
        const string                        uc_FieldServerName              = "serverfqname";
        const string                        uc_FieldMediaSvrId              = "mediaserver_id";
        /// <summary>
        /// Alias of the CASE column in uc_SqlSelMediaServer rather than a table column.
        /// </summary>
        const string                        uc_FieldMediaSvrName            = "servername";
        const string                        uc_FieldClientId                = "client_id";
        const string                        uc_FieldClientName              = "clientfqname";
        const string                        uc_FieldPriority                = "priority";
        const string                        uc_FieldOwnerId                 = "owner_id";
        const string                        uc_FieldOwnerName               = "ownername";
        const string                        uc_FieldProductName             = "productname";
        const string                        uc_FieldTargetId                = "target_id";
        const string                        uc_FieldLevelId                 = "level_id";
        const string                        uc_FieldBackupId                = "backup_id";
        const string                        uc_FieldErrorCount              = "errorcount";
        const string                        uc_FieldErrorSet                = "errorset";
        const string                        uc_FieldPropertySet             = "propertyset";
        const string                        uc_FieldTargetName              = "targetname";
 
        const string                        uc_FieldGroupId                 = "backupgroup_id";
        const string                        uc_FieldGroupName               = "groupname";
        const string                        uc_FieldSlaId                   = "slaprofile_id";
        const string                        uc_FieldSlaName                 = "slaprofilename";
        const string                        uc_FieldReplacedFlag            = "replacedflag";
        /// <summary>
        /// Message date column with the same "local" or empty suffix used for job dates.
        /// </summary>
        const string                        uc_FieldMessageDate             = "messagedatetime{0}";

        /// <summary>
        /// Date range SQL from GetFloatDateRangeSQL, recomputed on each SetQueryCriteria call.
        /// </summary>
        string                              mv_strDateCriteria;
        /// <summary>
        /// Group settings in slots 1 to 5. Slots 1-3 become tree levels with ids; slots 4-5 only
        /// add name parts that are appended to the level 3 name in WaitUpdate.
        /// </summary>
        TBrSfGroupByArray                   mv_anGroupBy = new TBrSfGroupByArray();
        /// <summary>
        /// Bits in this mask are cleared from each row's error set before error types are listed,
        /// and the mask is passed to the data object along with the red mask.
        /// </summary>
        uint                                mv_nAlwaysGreenMask;
        uint                                mv_nAlwaysRedMask;
        /// <summary>
        /// Slot (1-5) whose grouping is by error type; WaitUpdate treats 0 as no error-type
        /// grouping.
        /// </summary>
        int                                 mv_nErrorTypeGroupIndex;
        /// <summary>
        /// Day count passed with the only-errors flag; it is 0 unless only-errors and
        /// SfFailuresOnlyDays are both set.
        /// </summary>
        int                                 mv_nFailuresOnlyDays;
        bool                                mv_bSelectByGroupDate;
        bool                                mv_bOnlyShowErrors;
        string                              mv_strZeroBytesOk;
        bool                                mv_bOnlyShowLastRetry;
        bool                                mv_bOnlyShowBestRetry;
        /// <summary>
        /// Level name used to sort 'Manual' jobs; an empty value or "Manual" keeps the plain ORDER
        /// BY.
        /// </summary>
        string                              mv_strTreatManualBackupAs;
        bool                                mv_bShowInactiveItems;
        bool                                mv_bIndicateOrangeStatus;
        bool                                mv_bShowServerUpdateAge;
        /// <summary>
        /// Server errors are read only when they are not omitted and level 1 groups by server.
        /// </summary>
        bool                                mv_bGetServerErrors;
        bool                                mv_bUseUncertainByteCounts;
        /// <summary>
        /// Criteria from the last SetQueryCriteria call; WaitUpdate reads the time zone choice and
        /// the magic parameters from it.
        /// </summary>
        IBrQueryCriteriaSet                 _qc = null;

        public override void RequestUpdate()
        {
            base.RequestUpdate();
        }

        protected override bool BackupServerTimeMeansLocal()
        {
            return false;
        }

        //---------------------------------------------------------------------
        private string                      GetLocalServerTimeString(IBrQueryCriteriaSet qc)
        {
            // Returns "local" only when the TimeZone criterion is exactly "Backup Server Time";
            // appended to date column names it switches, e.g., jobdatetime to jobdatetimelocal.
            // Any other value gives the UTC columns.
            string                          strLocal = string.Empty;

            if (qc.GetValue(TBrQueryCriteriaCode.TimeZone) == "Backup Server Time")
                strLocal = "local";

            return strLocal;
        }

        //---------------------------------------------------------------------
        private bool                        GroupByIncludes(TBrSfHistoryGrouping nGroupBy)
        {

            // True when any entry of the group array uses the given grouping; the SELECT and JOIN
            // builders both use this, so matching column and join pieces are always added
            // together.
            return mv_anGroupBy.Any(grp => grp.Grouping == nGroupBy);
        }


        //---------------------------------------------------------------------
        [Obsolete("Use methods 'GetFieldName' and 'GetFieldIdName' of 'TBrSfGroup' object.")]
        public void SetGroupByField(int nGroupByIndex, out string r_strNameField, out string r_strIdField)
        {
            // Kept for callers that still use slot indexes; both names come from the group object
            // in that slot.
            var grp = mv_anGroupBy[nGroupByIndex];
            r_strIdField = grp.GetFieldIdName();
            r_strNameField = grp.GetFieldName();
        }

        [Obsolete("Use method 'GetUnassignedText' of 'TBrSfGroup' object.")]
        public void SetUnassignedValue(int nGroupByIndex, out string r_strUnassigned)
        {
            // Same, for the text shown when a row has no value for the slot's field.
            r_strUnassigned = mv_anGroupBy[nGroupByIndex].GetUnassignedText();
        }

        //---------------------------------------------------------------------
        // create SQL statement (aka source of all our data)
        // based on a set of criteria.
        public override void                SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            string                          strRetVal;
            string                          strBase;
            string                          strDateRange;
            int                             iIndex1 = new int();
            int                             iMaxGroupLookOutFor = new int();
            // Zone type numbers of zone groupings, filled from slot 1 up to iMaxGroupLookOutFor;
            // slot 0 stays unused, and five group slots fit in the six entries.
            int[]                           t_aiGroup = new int[6] { 0, 0, 0, 0, 0, 0 };
            int                             iAgeLimit = new int();

            // The base class sees the criteria first, then they are kept in _qc for WaitUpdate.
            base.SetQueryCriteria(brQueryCriteria);
            _qc = brQueryCriteria;
            Logger.LogInfo("TBrSfHistoryDbo.SetQueryCriteria BEGIN");

            // Defaults of server, client and target for levels 1-3 and nothing for slots 4-5; each
            // is replaced below only when its criterion is present and parses.
            mv_anGroupBy[1] = TBrSfGroup.Create(1, TBrSfHistoryGrouping.ByServer);
            mv_anGroupBy[2] = TBrSfGroup.Create(2, TBrSfHistoryGrouping.ByClient);
            mv_anGroupBy[3] = TBrSfGroup.Create(3, TBrSfHistoryGrouping.ByTarget);
            mv_anGroupBy[4] = TBrSfGroup.Create(4, TBrSfHistoryGrouping.ByNone);
            mv_anGroupBy[5] = TBrSfGroup.Create(5, TBrSfHistoryGrouping.ByNone);

            // Count of zone groupings found; it also serves as the last used index of t_aiGroup.
            iMaxGroupLookOutFor = 0;

            // An unparsable red mask falls back to 0 and is logged; when the criterion is absent
            // the field keeps whatever value it already holds.
            if (brQueryCriteria.HasValue(SfAlwaysRedMask) == true)
            {
                try
                {
                    mv_nAlwaysRedMask = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfAlwaysRedMask).ToInteger().ToMaskUInt();
                    Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria: always red mask = 0x{mv_nAlwaysRedMask:X6}");
                }
                catch(Exception)
                {
                    mv_nAlwaysRedMask = 0;
                    Logger.LogError("TBrSfHistoryDbo.SetQueryCriteria: always red string not valid, using 0x000000");
                }
            }

            // Same handling for the green mask.
            if (brQueryCriteria.HasValue(SfAlwaysGreenMask) == true)
            {
                try
                {
                    mv_nAlwaysGreenMask = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfAlwaysGreenMask).ToInteger().ToMaskUInt();
                    Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria: always green mask = 0x{mv_nAlwaysGreenMask:X6}");
                }
                catch (Exception)
                {
                    mv_nAlwaysGreenMask = 0;
                    Logger.LogError("TBrSfHistoryDbo.SetQueryCriteria: always green string not valid, using 0x000000");
                }
            }

            if (brQueryCriteria.HasValue(SfGroupBy) == true)
            {
                try
                {
                    // A negative group value marks a zone grouping whose zone type is its absolute
                    // value. For example, -7 appends 7 to t_aiGroup, and the zone select/join
                    // templates then use 7. Parse or create failures are swallowed, so the default
                    // from above stays.
                    mv_anGroupBy[1] = TBrSfGroup.Create(1, brQueryCriteria.GetValue(SfGroupBy).ToInteger());
                    // When several slots group by error type, the last one processed sets
                    // mv_nErrorTypeGroupIndex.
                    if (mv_anGroupBy[1].Grouping == TBrSfHistoryGrouping.ByErrorType)
                        mv_nErrorTypeGroupIndex = 1;
                    else if (mv_anGroupBy[1].Value < 0)
                    {
                        ++iMaxGroupLookOutFor;
                        t_aiGroup[iMaxGroupLookOutFor] = Math.Abs(mv_anGroupBy[1].Value);
                    }
                    Logger.LogInfo($"   group by 1 = {mv_anGroupBy[1]}");
                }
                catch (Exception)
                {
                }
            }
            if (brQueryCriteria.HasValue(SfGroupBy2) == true)
            {
                try
                {
                    // Same parsing for slot 2.
                    mv_anGroupBy[2] = TBrSfGroup.Create(2, brQueryCriteria.GetValue(SfGroupBy2).ToInteger());
                    if (mv_anGroupBy[2].Grouping == TBrSfHistoryGrouping.ByErrorType)
                        mv_nErrorTypeGroupIndex = 2;
                    else if (mv_anGroupBy[2].Value < 0)
                    {
                        ++iMaxGroupLookOutFor;
                        t_aiGroup[iMaxGroupLookOutFor] = Math.Abs(mv_anGroupBy[2].Value);
                    }
                    Logger.LogInfo($"   group by 2 = {mv_anGroupBy[2]}");
                }
                catch (Exception)
                {
                }
            }
            if (brQueryCriteria.HasValue(SfGroupBy3a) == true)
            {
                try
                {
                    // Same parsing for slot 3.
                    mv_anGroupBy[3] = TBrSfGroup.Create(3, brQueryCriteria.GetValue(SfGroupBy3a).ToInteger());
                    if (mv_anGroupBy[3].Grouping == TBrSfHistoryGrouping.ByErrorType)
                        mv_nErrorTypeGroupIndex = 3;
                    else if (mv_anGroupBy[3].Value < 0)
                    {
                        ++iMaxGroupLookOutFor;
                        t_aiGroup[iMaxGroupLookOutFor] = Math.Abs(mv_anGroupBy[3].Value);
                    }
                    Logger.LogInfo($"   group by 3a = {mv_anGroupBy[3]}");
                }
                catch (Exception)
                {
                }
            }
            if (brQueryCriteria.HasValue(SfGroupBy3b) == true)
            {
                try
                {
                    // Same parsing for slot 4; its names only become suffixes of the level 3 name.
                    mv_anGroupBy[4] = TBrSfGroup.Create(4, brQueryCriteria.GetValue(SfGroupBy3b).ToInteger());
                    if (mv_anGroupBy[4].Grouping == TBrSfHistoryGrouping.ByErrorType)
                        mv_nErrorTypeGroupIndex = 4;
                    else if (mv_anGroupBy[4].Value < 0)
                    {
                        ++iMaxGroupLookOutFor;
                        t_aiGroup[iMaxGroupLookOutFor] = Math.Abs(mv_anGroupBy[4].Value);
                    }
                    Logger.LogInfo($"   group by 3b = {mv_anGroupBy[4]}");
                }
                catch (Exception)
                {
                }
            }
            if (brQueryCriteria.HasValue(SfGroupBy3c) == true)
            {
                try
                {
                    // Same parsing for slot 5, the last name suffix.
                    mv_anGroupBy[5] = TBrSfGroup.Create(5, brQueryCriteria.GetValue(SfGroupBy3c).ToInteger());
                    if (mv_anGroupBy[5].Grouping == TBrSfHistoryGrouping.ByErrorType)
                        mv_nErrorTypeGroupIndex = 5;
                    else if (mv_anGroupBy[5].Value < 0)
                    {
                        ++iMaxGroupLookOutFor;
                        t_aiGroup[iMaxGroupLookOutFor] = Math.Abs(mv_anGroupBy[5].Value);
                    }
                    Logger.LogInfo($"   group by 3c = {mv_anGroupBy[5]}");
                }
                catch (Exception)
                {
                }
            }

            // These options are switched on by their mere presence, while the manual-level name is
            // read as text and may be empty.
            mv_bOnlyShowLastRetry = brQueryCriteria.HasValue(SfOnlyUseLastAttempt);
            mv_bOnlyShowBestRetry = brQueryCriteria.HasValue(SfOnlyUseBestAttempt);
            mv_strTreatManualBackupAs = brQueryCriteria.GetValue(SfTreatManualBackupAs);

            mv_bOnlyShowErrors = brQueryCriteria.HasValue(SfOnlyShowErrors);
            // The failures-only day count applies only together with only-show-errors; otherwise
            // it is 0.
            if (mv_bOnlyShowErrors && brQueryCriteria.HasValue(SfFailuresOnlyDays))
                mv_nFailuresOnlyDays = brQueryCriteria.GetValue(SfFailuresOnlyDays).ToInteger();
            else
                mv_nFailuresOnlyDays = 0;
            // The zero-bytes setting is passed to the data object as raw text.
            mv_strZeroBytesOk = brQueryCriteria.GetValue(SfZeroBytesGreen);
            mv_bIndicateOrangeStatus = brQueryCriteria.HasValue(SfIndicateOrangeStatus);
            mv_bShowServerUpdateAge = brQueryCriteria.HasValue(SfShowServerUpdateAge);
            mv_bUseUncertainByteCounts = brQueryCriteria.HasValue(IncludeUncertainBytes);
            // Server errors also require level 1 to group by server.
            mv_bGetServerErrors = !brQueryCriteria.HasValue(SfOmitServerErrors) && mv_anGroupBy[1].Grouping == TBrSfHistoryGrouping.ByServer;

            mv_bShowInactiveItems = brQueryCriteria.HasValue(SfIncludeInactiveItems);

            // A missing or invalid age gives 0, and 0 disables the inactive-item age filter added
            // further down.
            if (brQueryCriteria.HasValue(OmitInactiveItemAge))
            {
                try
                {
                    iAgeLimit = brQueryCriteria.GetValue(OmitInactiveItemAge).ToInteger();
                    Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria: omit inactive items age = {iAgeLimit}");
                }
                catch (Exception)
                {
                    iAgeLimit = 0;
                    Logger.LogError("TBrSfHistoryDbo.SetQueryCriteria: omit inactive items age invalid, using 0");
                }
            }
            else
            {
                iAgeLimit = 0;
                Logger.LogInfo("TBrSfHistoryDbo.SetQueryCriteria: omit inactive items age missing, using 0");
            }

            // The group-date choice here also decides which date column WaitUpdate reads for each
            // row.
            mv_bSelectByGroupDate = brQueryCriteria.HasValue(SfSelectByGroupDate);
            IBcDateRange trgDateRange = GetQueryDateRange();
            mv_strDateCriteria = GetFloatDateRangeSQL(trgDateRange.GetFromDateTime(),
                                                      trgDateRange.GetToDateTime(),
                                                      brQueryCriteria.GetValue(UtcOffset).ToInteger(),
                                                      false);

            // For floating reports with scalar criteria, the report from/to criteria are replaced
            // with the resolved UTC dates, so later reads of ReportToDate (as WaitUpdate does for
            // floating backup-server-time reports) see concrete values.
            if (_qc is IBrScalarQueryCriteriaData && IsFloating())
            {
                ((IBrScalarQueryCriteriaData)_qc).ReplaceCriteria(ReportFromDate, trgDateRange.GetFromDateTime().UTCDateTimeToSQLString(), false);
                ((IBrScalarQueryCriteriaData)_qc).ReplaceCriteria(ReportToDate,   trgDateRange.GetToDateTime().UTCDateTimeToSQLString(), false);
            }

            if (brQueryCriteria.HasValue(ReportUserSQL))
            {
                // One situation that could (did) happen:
                //   1. Json passed in a SQL string with dates that were relative
                //   2. The GUI shipped with the corresponding "RunReport" group & console configured, but
                //      wasn't newly modified to accept clearsf requests, so the utcoffset was omitted
                Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria() using user SQL");
                // User SQL is used as given except that its floating date range is refreshed with
                // the current range and UTC offset; none of the templates below are applied.
                var strUserSql = brQueryCriteria.GetValue(ReportUserSQL);
                var utcOffset = brQueryCriteria.GetValue(UtcOffset).ToInteger();
                strUserSql = UpdateFloatDateRangeSQL(strUserSql, trgDateRange.GetFromDateTime(), trgDateRange.GetToDateTime(), utcOffset);
                SetSQL(strUserSql);
            }
            else
            {
                Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria: building SQL");
                // The uncertain byte count column replaces the normal one, but uc_SqlSelect
                // aliases either to bytecount.
                if (mv_bUseUncertainByteCounts)
                    strBase = uc_FieldUncByteCount;
                else
                    strBase = uc_FieldByteCount;

                // The statement starts with the text GetFloatDateRangeSQL returns for the range
                // and offset, ahead of the SELECT.
                strRetVal = GetFloatDateRangeSQL(trgDateRange.GetFromDateTime(),
                                                 trgDateRange.GetToDateTime(),
                                                 brQueryCriteria.GetValue(UtcOffset).ToInteger(),
                                                 false);
                // The same "local" or empty suffix used here is reused in WHERE and ORDER BY, so
                // all date references agree.
                strRetVal += string.Format(uc_SqlSelect, GetLocalServerTimeString(_qc), strBase);

                if (GroupByIncludes(TBrSfHistoryGrouping.BySlaProfile))
                    strRetVal += uc_SqlSelSlaProfile;
                if (GroupByIncludes(TBrSfHistoryGrouping.ByMediaServer))
                    strRetVal += string.Format(uc_SqlSelMediaServer, "?".QuotedStr(), ": N/A".QuotedStr());


                // Zone columns follow the order of t_aiGroup. For example, group values -3 and -5
                // give z.zone_id zone_id3 and then z5.zone_id zone_id5.
                if (iMaxGroupLookOutFor > 0)
                {
                    strRetVal += string.Format(uc_SqlSelZone, t_aiGroup[1]);
                    for (iIndex1 = 2; iIndex1 <= iMaxGroupLookOutFor; ++iIndex1)
                        strRetVal += string.Format(uc_SqlSelMoreZones, t_aiGroup[iIndex1]);

                }
                // Target names come last because this item ends the select list without a comma.
                strRetVal += uc_SqlTargetNames;

                // Client log view is picked only when every nested condition holds; any error
                // restriction, hidden inactive items, job group or library criteria, or a media
                // server, level, group or error-type grouping keeps the backup log view.
                strBase = uc_SqlFromBackupLog;
                if (mv_bOnlyShowErrors == false && mv_bShowInactiveItems == true)
                    if (!brQueryCriteria.HasValue(JobGroups))
                        if (!brQueryCriteria.HasValue(Libraries))
                            if (!GroupByIncludes(TBrSfHistoryGrouping.ByMediaServer))
                                if (!GroupByIncludes(TBrSfHistoryGrouping.ByLevel))
                                    if (!GroupByIncludes(TBrSfHistoryGrouping.ByGroup))
                                        if (!GroupByIncludes(TBrSfHistoryGrouping.ByErrorType))
                                            strBase = uc_SqlFromClientLog;
                // The ignore-range join is appended directly to the FROM text, so strBase no
                // longer equals either source constant afterwards; later tests compare it with
                // uc_SqlFromBackupLog only.
                if (strBase == uc_SqlFromClientLog &&
                    brQueryCriteria.HasValue(TBrQueryCriteriaCode.OmitIgnoredItems))
                    strBase += string.Format(uc_SqlJoinIgnoredAndIdle, gc_strDateFromPlaceholder, gc_strDateToPlaceholder);
                strRetVal += strBase;


                // The WHERE date range uses the same date column that WaitUpdate later reads per
                // row.
                if (mv_bSelectByGroupDate == true)
                    strDateRange = uc_SqlGrpDateRange;
                else
                    strDateRange = uc_SqlJobDateRange;

                // Joins are added under the same conditions as their select columns, so the sp and
                // ms aliases are always defined when used.
                if (GroupByIncludes(TBrSfHistoryGrouping.BySlaProfile))
                    strRetVal += uc_SqlJoinSlaProfile;
                if (GroupByIncludes(TBrSfHistoryGrouping.ByMediaServer))
                    strRetVal += uc_SqlJoinMediaServers;

                // Zone joins use the same type list and order as the zone columns, so each z or
                // z{type} alias in the select list is defined here.
                if (iMaxGroupLookOutFor > 0)
                {
                    SetClientZoneInFrom(true);
                    strRetVal += string.Format(uc_SqlJoinZones, t_aiGroup[1]);
                    for (iIndex1 = 2; iIndex1 <= iMaxGroupLookOutFor; ++iIndex1)
                        strRetVal += string.Format(uc_SqlJoinMoreZones, t_aiGroup[iIndex1]);
                }

                // The WHERE clause starts with the date range using placeholders, not literal
                // dates; every filter after it begins with AND.
                strRetVal = strRetVal + uc_SqlWhere + string.Format(strDateRange, gc_strDateFromPlaceholder, gc_strDateToPlaceholder, this.GetLocalServerTimeString(this._qc));
                // The ignore filter always applies with OmitIgnoredItems; the idle part is added
                // only for the client log source, which is the only case with the zig join.
                if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.OmitIgnoredItems))
                {
                    strRetVal += string.Format(uc_SqlFilterIgnored, gc_strDateFromPlaceholder);
                    if (strBase != uc_SqlFromBackupLog)
                        strRetVal += uc_SqlFilterIgnoredAndIdle;
                }

                // The age filter applies only with inactive items included, a positive age and the
                // client log source. For example, an age of 30 keeps items active within 30 days
                // before the report start.
                if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfIncludeInactiveItems) &&
                    iAgeLimit > 0                                                       &&
                    strBase != uc_SqlFromBackupLog)
                {
                    strRetVal += string.Format(uc_SqlFilterInactive,
                                               iAgeLimit,
                                               gc_strDateFromPlaceholder);
                }

                // Common criteria shared with other reports are ANDed onto the WHERE clause.
                strRetVal = AndCommonCriteria(strRetVal, brQueryCriteria, false);

                // When no level criterion is set in any form, a backup-level condition built from
                // QueryCriteriaString and gc_strValidLevels is added.
                if (mv_nQualifierCode != TBrQueryCriteriaCode.BackupLevelNames && !_qc.HasValue(TBrQueryCriteriaCode.BackupLevelNames) && !_qc.HasValue(TBrQueryCriteriaCode.LevelNames))
                {
                    String strUseMask = QueryCriteriaString(TBrQueryCriteriaCode.BackupLevelNames, false);
                    strRetVal = AndFormattedValues(strRetVal, strUseMask, gc_strValidLevels);
                }

                // Media selection criteria are ANDed on last, before the ORDER BY is appended.
                strRetVal = AndCommonMediaSelect(strRetVal, brQueryCriteria);

                // optionally adjust sort for special "Manual" backup types:
                if (mv_strTreatManualBackupAs != "Manual" && !string.IsNullOrEmpty(mv_strTreatManualBackupAs))
                {
                    // For example, TreatManualBackupAs "Full" emits CASE WHEN
                    // bl.canonicallevelname='Manual' THEN 'Full', so manual jobs sort among the
                    // full backups.
                    strRetVal += string.Format(uc_SqlOrderGroupTweakManual, mv_strTreatManualBackupAs.QuotedStr(), GetLocalServerTimeString(_qc));
                }
                else
                {
                    strRetVal += string.Format(uc_SqlOrderGroup, GetLocalServerTimeString(_qc));
                }
                // The finished text is what WaitUpdate later runs through GetSQL().
                SetSQL(strRetVal);

            }

            Logger.LogInfo($"TBrSfHistoryDbo.SetQueryCriteria: done");
        }

        //---------------------------------------------------------------------
        public override bool            WaitUpdate()
        {
            TBrSfHistoryData            theData = null;
            IBrSfHistoryData            histData = null;
            DateTime                    dtTime;
            DateTime                    dtUpdate;
            bool                        bOk;
            bool                        bOmitServerErrors;
            bool                        bOmitFiles;
            int                         iFiles;
            int                         iPropertySet;
            // Names for group slots 1-5 and ids for levels 1-3 of the current row; both are
            // overwritten for every row and error type.
            BoundArray<string>          t_asUsed = new BoundArray<string>(1, 5);
            BoundArray<int>             t_aanUsed = new BoundArray<int>(1, 3);
            TStringList                 stlErrorTypes = null;
            Dictionary<string,TBrCanonicalLevel>   
                                        stlCanonicalLevels = null;

            // Prefetch time zones. Needed when running a floating report.
            Dictionary<string, IBcTimeZone> adServerTimeZones = new Dictionary<string, IBcTimeZone>();
            // Uses the row's timezone_id column when the result set has one; otherwise it looks up
            // the prefetched zone by server_id. A server missing from that map raises
            // KeyNotFoundException.
            Func<IBrQuery, IBcTimeZone>
                                        GetQueryRecordTimeZone = query =>
            {
                var timeZoneId = query.FieldByName("timezone_id");
                if (timeZoneId != null)
                {
                    int? iNullableTimezoneId = timeZoneId.AsNullableInteger();
                    return BrGlobalVariables.TimeZones.GetReportTimeZone(iNullableTimezoneId);
                }
                string serverId = query.FieldByName(uc_FieldServerId).AsString();
                return adServerTimeZones[serverId];
            };

            // Custom getter for date fields that may be delivered either in UTC or in backup server local time
            Func<IBrQuery, IBrQueryCriteriaSet, string, DateTime>
                                        GetTimeUtc = (query, qc, fieldName) =>
            {
                DateTime result;

                if (qc.GetValue(TBrQueryCriteriaCode.TimeZone) == "Backup Server Time")
                {
                    var field = query.FieldByName(fieldName + "local");
                    if (field != null)
                        result = field.AsNullableDateTime().GetValueOrDefault();
                    else
                    {
                        field = query.FieldByName(fieldName);
                        result = GetQueryRecordTimeZone.Invoke(query).ConvertTimeFromUtc(field.AsNullableDateTime().Value);
                    }
                }
                else
                {
                    var field = query.FieldByName(fieldName);
                    if (field != null)
                        result = field.AsNullableDateTime().GetValueOrDefault();
                    else
                    {
                        field = query.FieldByName(fieldName + "local");
                        result = GetQueryRecordTimeZone.Invoke(query).ConvertTimeToUtc(field.AsNullableDateTime().Value);
                    }
                }
                return result;
            };

            // Prefetch server time zones for floating reports
            var strQuery = "SELECT server_id, timezone_id FROM servers WITH (nolock)";
            // Runs before the try blocks below, so an error here propagates to the caller instead
            // of being reported through SetReportError. A NULL timezone_id is still passed to
            // GetReportTimeZone.
            using (IBrQuery readQuery = WaitSqlQuery(strQuery))
            {
                readQuery.Execute();
                while (!readQuery.EOF)
                {
                    int? id = readQuery.FieldByName("timezone_id").AsNullableInteger();
                    string serverId = readQuery.FieldByName(uc_FieldServerId).AsString();
                    adServerTimeZones[serverId] = BrGlobalVariables.TimeZones.GetReportTimeZone(id);
                    readQuery.Next();
                }
            }

            // Disposed in the outer finally whatever happens inside.
            IBrQuery theQuery = WaitSqlQuery();
            try
            {
                Logger.LogInfo("TBrSfHistoryDbo.WaitUpdate: BEGIN");

                stlErrorTypes = new TStringList();
                // Maps canonical level text to enum values. Names must match canonicallevelname
                // exactly; any other text leaves a level grouping id of 0.
                System.Action tableAction = () =>
                {
                    stlCanonicalLevels = new Dictionary<string, TBrCanonicalLevel>();
                    stlCanonicalLevels.Add("Unknown", TBrCanonicalLevel.Unknown);
                    stlCanonicalLevels.Add("Archival", TBrCanonicalLevel.Archival);
                    stlCanonicalLevels.Add("Differential", TBrCanonicalLevel.Differential);
                    stlCanonicalLevels.Add("Full", TBrCanonicalLevel.Full);
                    stlCanonicalLevels.Add("Synthetic Full", TBrCanonicalLevel.SyntheticFull);
                    stlCanonicalLevels.Add("Incremental", TBrCanonicalLevel.Incremental);
                    stlCanonicalLevels.Add("Manual", TBrCanonicalLevel.Manual);
                    stlCanonicalLevels.Add("Other", TBrCanonicalLevel.Other);
                    stlCanonicalLevels.Add("Partial", TBrCanonicalLevel.Partial);
                    stlCanonicalLevels.Add("Restore", TBrCanonicalLevel.Restore);
                    stlCanonicalLevels.Add("Verify", TBrCanonicalLevel.Verify);
                    stlCanonicalLevels.Add("Duplication (Read)", TBrCanonicalLevel.DupRead);
                    stlCanonicalLevels.Add("Duplication (Write)", TBrCanonicalLevel.DupWrite);
                    stlCanonicalLevels.Add("Skip", TBrCanonicalLevel.Skip);
                    stlCanonicalLevels.Add("Severed", TBrCanonicalLevel.Severed);
                };

                tableAction();

                try
                {
                    bOk = false;

                    // for all SQL fields that refer to clients, servers, etc.,
                    // replace symbolic values with integer list:
                    theQuery.SQLPackage = GetSQL();
                    // The query runs with UseTransaction set, after the magic parameters from _qc
                    // have been added.
                    theQuery.SQLPackage.UseTransaction = true;
                    TBrFlexSql.AddMagicParameters(_qc, theQuery);

                    theQuery.Execute();

                    // The data object receives the report range and the group array, then every
                    // option collected by SetQueryCriteria.
                    theData = new TBrSfHistoryData(GetDateRangeInTimeZone(), mv_anGroupBy);
                    histData = theData;

                    theData.SetShowInactiveItems(mv_bShowInactiveItems);
                    theData.SetOnlyShowSomeRetry(mv_bOnlyShowLastRetry,
                                                 mv_bOnlyShowBestRetry,
                                                 mv_strTreatManualBackupAs);
                    theData.SetOnlyShowErrors(mv_bOnlyShowErrors,
                                              mv_nFailuresOnlyDays);
                    theData.SetZeroBytesOk(mv_strZeroBytesOk);
                    theData.SetAlwaysRedGreenMasks(mv_nAlwaysRedMask,
                                                   mv_nAlwaysGreenMask,
                                                   mv_bIndicateOrangeStatus);
                    theData.SetShowServerUpdateAge(mv_bShowServerUpdateAge);

                    // Row counter used only to throttle progress messages.
                    int js = 0;
                    bOmitServerErrors = false;
                    bOmitFiles = false;
                    // Column presence is checked once on the first row; SQL lacking these columns,
                    // such as user-supplied SQL, skips server update dates and uses a file count
                    // of 0.
                    if (!theQuery.EOF)
                    {
                        bOmitServerErrors = theQuery.FieldByName("lastupdateddatetime") == null;
                        bOmitFiles = theQuery.FieldByName(uc_FieldFileCount) == null;
                    }

                    // Stops at end of data or on a stop request; a stop skips SetResult further
                    // down.
                    while (theQuery.EOF == false && IsStopping() == false)
                    {
                        // Cleared per row because the list decides how many jobs this row
                        // produces.
                        stlErrorTypes.Clear();

                        // The date column matches the one the WHERE clause filtered on.
                        if (mv_bSelectByGroupDate == true)
                            dtTime = GetTimeUtc(theQuery, _qc, uc_FieldGroupDate);
                        else
                            dtTime = GetTimeUtc(theQuery, _qc, uc_FieldJobDate);

                        // track the id numbers of certain fields as indicated by the group by statement
                        for (int jj = 1; jj <= 3; jj++)
                        {
                            // An empty id field name gives 0, and a NULL id also gives 0 through
                            // AsNullableInteger(0).
                            string fieldid = mv_anGroupBy[jj].GetFieldIdName();
                            t_aanUsed[jj] = string.IsNullOrEmpty(fieldid)? 0 : theQuery.FieldByName(fieldid).AsNullableInteger(0).Value;
                        }

                        // build list of useable strings
                        foreach(var grp in mv_anGroupBy)
                        {
                            // Groups without a name field keep an empty name, which is how slots
                            // 4-5 stay empty unless configured.
                            string           name = string.Empty;
                            string id = grp.GetFieldName();
                            if (!string.IsNullOrEmpty(id))
                            {
                                // Names are right-trimmed before any product name or level lookup.
                                name = theQuery.FieldByName(id).AsString().TrimEnd();
                                // Names at the data object's server level, and media server names,
                                // get the product appended, e.g. "srv01 (Prod)"; empty names are
                                // left as they are.
                                if(!string.IsNullOrEmpty(name) && 
                                    (grp.Level == theData.GetLevelForServer() ||
                                     grp.Grouping == TBrSfHistoryGrouping.ByMediaServer))
                                {
                                    var productName = theQuery.FieldByName(uc_FieldProductName).AsString().TrimEnd();
                                    name = string.Format(uc_strServerProductFmt, name, productName);
                                }

                                // translate canonical level names to level ids
                                if (grp.Level <= 3 && grp.Grouping == TBrSfHistoryGrouping.ByLevel)
                                {
                                    // Level grouping ids come from the canonical name table, so an
                                    // unknown level name gets id 0.
                                    t_aanUsed[grp.Level] = 0;
                                    TBrCanonicalLevel level;
                                    if (stlCanonicalLevels.TryGetValue(name, out level))
                                        t_aanUsed[grp.Level] = (int)level;
                                }

                                if (grp.Level < 4)          // no more unassigned for 4/5 actually anywhere but errors, below
                                {
                                    // For levels 1-3, an empty name becomes the group's unassigned
                                    // text with id 0; slots 4-5 stay empty, which later decides
                                    // whether level 3 gets suffixes.
                                    if (string.IsNullOrEmpty(name))
                                    {
                                        name = grp.GetUnassignedText();
                                        t_aanUsed[grp.Level] = 0;
                                    }
                                }
                            }
                            // Stored even when empty, so slots 4-5 from an earlier row never carry
                            // over.
                            t_asUsed[grp.Level] = name;
                        }

                        // substitute internal error symbols for error type name:
                        if (mv_nErrorTypeGroupIndex != 0)
                        {
                            // Keeps only the low 24 bits and clears the always-green bits. For
                            // example, error set 0x000005 with green mask 0x000004 leaves 0x000001
                            // and lists its error types; with green mask 0x000005 the result is 0,
                            // giving "No Errors" with id 0.
                            var id = theQuery.FieldByName(uc_FieldErrorSet).AsNullableInteger().Value;
                            uint mask = id.ToMaskUInt() & 0x00FFFFFF & ~mv_nAlwaysGreenMask;
                            if (mask == 0)
                                stlErrorTypes.AddObject(uc_strNoErrors, 0);
                            else
                                TBrBackupErrors.GetListOfErrorTypes(mask, stlErrorTypes);
                        }
                        else
                            stlErrorTypes.Add(new string[] { string.Empty });

                        // Progress is reported on every 100th row, e.g. rows 100, 200 and 300.
                        ++js;
                        if (js % 100 == 0)
                            SynchronizeProgress(uc_strMsgReadingData);
                        // The plain level 3 name is saved so that each error-type pass rebuilds
                        // its suffixes from it instead of adding to the previous pass's text.
                        string strLevel3Name = t_asUsed[3];
                        for (int kk = 0; kk < stlErrorTypes.Count; kk++)
                        {
                            t_asUsed[3] = strLevel3Name;
                            if (mv_nErrorTypeGroupIndex != 0)
                            {
                                // The error type name goes into its own slot. Because only three
                                // ids exist, an error type grouped at slot 3, 4 or 5 puts its id
                                // into the level 3 id.
                                t_asUsed[mv_nErrorTypeGroupIndex] = stlErrorTypes.Strings[kk];

                                // error type ids are kept as the objects of the error
                                // type list; when one of the group selections is the
                                // error type, take the id from there so it is available
                                // e.g. for setting mail policies.
                                switch (mv_nErrorTypeGroupIndex)
                                {
                                    case 1: t_aanUsed[1] = stlErrorTypes.Objects[kk].ToNullableInteger().Value;
                                        break;
                                    case 2: t_aanUsed[2] = stlErrorTypes.Objects[kk].ToNullableInteger().Value;
                                        break;
                                    case 3: case 4: case 5: t_aanUsed[3] = stlErrorTypes.Objects[kk].ToNullableInteger().Value;
                                        break;
                                    default: break;
                                }
                            }
                            // special: level 3 is an errorset (4,5) tree level name:
                            if (!string.IsNullOrEmpty(t_asUsed[4]) || 
                                !string.IsNullOrEmpty(t_asUsed[5]))
                            {
                                // When slot 4 or 5 has a name, level 3 becomes a combined name
                                // with id 0. For example, "TargetA" with slot 4 "Full" gives
                                // "TargetA: Full", and with slot 5 "E1" as well gives "TargetA:
                                // Full: E1"; an empty slot 4 with slot 5 set gives "TargetA: :
                                // E1".
                                t_aanUsed[3] = 0;
                                if (!string.IsNullOrEmpty(t_asUsed[5]))
                                    t_asUsed[3] = $"{t_asUsed[3]}: {t_asUsed[4]}: {t_asUsed[5]}";
                                else
                                    t_asUsed[3] = $"{t_asUsed[3]}: {t_asUsed[4]}";
                            }

                            // make data structures for new rows:
                            string sTimeZone = _qc.GetValue(TBrQueryCriteriaCode.TimeZone);
                            // The selected zone is converted from the criterion text on each pass
                            // and is used for every setting other than "Backup Server Time".
                            IBcTimeZone selectedTimeZone = sTimeZone.ToTimeZone(null);
                            // MinValue is passed as the update date when lastupdateddatetime is
                            // not in the result set.
                            dtUpdate = DateTime.MinValue;
                            // The last update time is shown in the row's server zone for "Backup
                            // Server Time" and in the selected zone otherwise, and is also
                            // recorded per server id.
                            if (bOmitServerErrors == false)
                            {
                                if (sTimeZone == "Backup Server Time")
                                    dtUpdate = GetQueryRecordTimeZone.Invoke(theQuery).ConvertTimeFromUtc(theQuery.FieldByName("lastupdateddatetime").AsNullableDateTime().Value);
                                else
                                    dtUpdate = selectedTimeZone.ConvertTimeFromUtc(theQuery.FieldByName("lastupdateddatetime").AsNullableDateTime().Value);
                                theData.AddServerUpdateDate(theQuery.FieldByName(uc_FieldServerId).AsNullableInteger().Value, theQuery.FieldByName(uc_FieldServerName).AsString(), dtUpdate);
                            }

                            // Files default to 0 when the column is missing, and a NULL count also
                            // gives 0.
                            if (bOmitFiles)
                                iFiles = 0;
                            else
                                iFiles = theQuery.FieldByName(uc_FieldFileCount).AsNullableInteger(0).Value;

                            // dtTime is already server local time for "Backup Server Time",
                            // because GetTimeUtc read the local column; otherwise the UTC value is
                            // converted to the selected zone.
                            var localizedDtTime = sTimeZone == "Backup Server Time" ? dtTime : selectedTimeZone.ConvertTimeFromUtc(dtTime);
                            IBrField field = theQuery.FieldByName(uc_FieldPropertySet);
                            // A missing propertyset column gives 0.
                            iPropertySet = (field == null) ? 0 : field.AsInteger();
                            
                            // Runs once per error-type entry, so a row with three error types is
                            // added three times under different names. NULL byte counts and backup
                            // ids become 0, and the last argument is true only when backup_id is
                            // not NULL.
                            theData.AddBackupJob(localizedDtTime, t_aanUsed[1], t_asUsed[1],
                                            t_aanUsed[2], t_asUsed[2],
                                            t_aanUsed[3], t_asUsed[3],
                                            theQuery.FieldByName(uc_FieldTargetId).AsInteger(),
                                            theQuery.FieldByName(uc_FieldServerName).AsString(),
                                            dtUpdate,
                                            theQuery.FieldByName(uc_FieldReplacedFlag).AsString() == "Y",
                                            theQuery.FieldByName(uc_FieldBackupId).AsNullableLargeInteger() ?? 0,
                                            theQuery.FieldByName(uc_FieldLevelName).AsString(),
                                            theQuery.FieldByName(uc_FieldByteCount).AsNullableFloat() ?? 0,
                                            iFiles,
                                            theQuery.FieldByName(uc_FieldErrorCount).AsInteger(),
                                            theQuery.FieldByName(uc_FieldErrorSet).AsInteger(),
                                            iPropertySet,
                                            !theQuery.FieldByName(uc_FieldBackupId).IsNull);
                        }
                        // Moves to the next row only after all error-type entries of this row have
                        // been added.
                        theQuery.Next();
                    }
                    // Closed here after the loop and again in the finally block, which covers
                    // early exits.
                    theQuery.Close();

                    // For floating reports in backup server time, the data range is reset to the
                    // ReportToDate criterion, which SetQueryCriteria may have replaced with a
                    // resolved date.
                    if (IsFloating() &&
                        IsBackupServerTime())
                    {
                        theData.UpdateDateRange(GetCriteria().GetValue(TBrQueryCriteriaCode.ReportToDate).ToDateTime(null).Value);
                    }
 
                    // Server status is read only when not stopping and SetQueryCriteria enabled
                    // server errors.
                    if (IsStopping() == false &&
                        mv_bGetServerErrors == true)
                    {
                        ReadServerStatus(theData);
                    }

                    // Redundant nodes are pruned even when a stop was requested.
                    theData.DeleteRedundantNodes();

                    // The result is published and true returned only when no stop was requested.
                    if (IsStopping() == false)
                    {
                        SetResult(histData);
                        bOk = true;
                    }
                    Logger.LogInfo("TBrSfHistoryDbo.WaitUpdate() success");
                }
                catch (System.Data.SqlClient.SqlException E)
                {
                    // SQL errors are reported together with the SQL text; the log line carries the
                    // SQL package.
                    SetReportError(TBrErrorCodes.Query, E.Message, theQuery.SQL);
                    Logger.LogError($"TBrSfHistoryDbo.SetQueryCriteria: {E.Message} SQL:{theQuery.SQLPackage}");
                    bOk = false;
                }
                catch (Exception E)
                {
                    // Any other failure is reported as unexpected, without SQL text.
                    SetReportError(TBrErrorCodes.Unexpected, E.Message, null);
                    bOk = false;
                }
                finally
                {
                    // Both helper collections are released whatever the outcome, and the query is
                    // closed again.
                    stlErrorTypes = stlErrorTypes.DisposeObject();
                    stlCanonicalLevels = stlCanonicalLevels.DisposeObject();
                    theQuery.Close();
                }
            }
            finally
            {
                // theQuery is assigned before the outer try, and the null test guards Dispose.
                if (theQuery != null)
                {
                    theQuery.Dispose();
                }
            }

            // False when the query failed, an exception occurred or a stop was requested.
            return bOk;
        }
    }
}
