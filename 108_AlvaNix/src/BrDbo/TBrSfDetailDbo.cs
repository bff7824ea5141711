/*
 * Loads the detail rows behind one backup status report cell into a TBrSfDetailData object. The
 * rows come from either a list of backup ids or, in SLA mode, a list of asset ids plus one
 * assignment date. SetQueryCriteria must run first: it copies the criteria into fields and chooses
 * the mode. WaitUpdate then fills the data object's settings and reads the numeric group codes
 * back from it. It then calls the readers in a fixed order (job rows, job messages, partial
 * targets, server messages), and each later step runs only if the earlier ones succeeded. Every
 * reader builds SQL on the shared query object, walks the rows into the data object and records
 * any failure through SetError.
 */
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace AlvaNix.BrDbo
{
    /// <summary>
    /// Runs the detail query as a TBrSqlDbo. WaitUpdate builds and runs it and hands back an
    /// IBrSfDetailData through SetResult. All state lives in the private fields below, and
    /// WaitUpdate mutates some of them while it runs, so one SetQueryCriteria/WaitUpdate pair
    /// should complete before the next begins.
    /// </summary>
    public class TBrSfDetailDbo : TBrSqlDbo
    {
        // CR 9589 - removed trailing comma from SQL, added abort if cancel flag set
        // CR 13507 - Use LogDateTime instead of BackupDateTime, for UTC queries
        // CR 16023 - Change specified columns to ensure category code and sub-code are in results.
        // CR 16046 - Changed database columns to infos
        // CR 22250 - Refactor Class Layer Database Access
        // CR 32482 - Add SLA calculation capability to REST services
        // CR 32594 - Add new Sla Job Query REST service
        // TFS-15208 - Fix bad column reference.
        private const string uc_strProgressDetails = "Reading detail records...";
        /// <summary>
        /// Shared column list for job rows. The {0} placeholders take the suffix from
        /// GetLocalServerTimeString on the two date columns. In SLA mode that suffix is empty, so
        /// the plain jobdatetime and groupdatetime columns are read. The text has no FROM clause,
        /// so callers append extra columns first and the FROM after them.
        /// </summary>
        private const string uc_strSqlSelectDetails = "SELECT "
                                                      + "b.backup_id,b.jobdatetime{0},b.description,b.groupdatetime{0},"
                                                      + "b.level_id,b.expirationdatetime,b.bytecount,b.filecount,"
                                                      + "b.jobdurationseconds,b.groupdurationseconds,b.errorcount,"
                                                      + "b.errorset,b.propertyset,b.groupsessionname,b.groupname,"
                                                      + "b.backupgroup_id,b.proprietarylevelcode,b.proprietarylevelname,"
                                                      + "b.canonicallevelname,b.target_id,b.targetname,b.server_id,"
                                                      + "b.client_id,b.preferredassetname,b.clientfqname,b.nickname,"
                                                      + "b.owner_id,b.ownername,b.serverfqname,b.lastupdateddatetime,"
                                                      + "b.product_id,b.productname";

        // CR 32594 v2.0.29
        private const string uc_strSqlSelectSla = ",sp.slaprofilename";

        /// <summary>
        /// Added only outside SLA mode, when some grouping level groups by SLA profile name. The
        /// job view is then reached through asset to slaprofile so that slaprofilename exists to be
        /// grouped and labelled.
        /// </summary>
        private const string uc_strSqlJoinSla = " JOIN asset a WITH(NOLOCK) ON b.asset_id=a.asset_id"
                                                + " JOIN slaprofile sp WITH(NOLOCK) ON a.slaprofile_id=sp.slaprofile_id";

        /// <summary>
        /// {0} is the absolute zone type number taken from a negative group code. For example, code
        /// -4 gives ",z4.fqzonename zonename4". That alias matches uc_FieldZoneNameFmt, so
        /// GetGroupByField and the row reader find the column under the same name.
        /// </summary>
        private const string uc_strSqlZoneSelect = ",z{0}.fqzonename zonename{0}";
        /// <summary>
        /// A left outer join, so clients with no primary zone of this type keep their job rows,
        /// with a null zone name. The cz{0} alias is what uc_strSqlZoneJoin joins onto next, so the
        /// two strings are always appended together and in this order.
        /// </summary>
        private const string uc_strSqlClientZoneJoin = " LEFT OUTER JOIN backupclientzone cz{0} WITH(NOLOCK)"
                                                       + " ON b.client_id=cz{0}.client_id AND cz{0}.primaryzone='Y' AND cz{0}.zonetype_id={0}";

        /// <summary>
        /// Resolves the client's primary zone row to the zone itself. It repeats the zone type test
        /// so that only a zone of the same type supplies the name.
        /// </summary>
        private const string uc_strSqlZoneJoin = " LEFT OUTER JOIN zone z{0} WITH(NOLOCK) ON cz{0}.zone_id=z{0}.zone_id AND z{0}.zonetype_id={0}";
        /// <summary>
        /// Decides how many of the three grouping levels take part in the query. Level1 uses only
        /// group 1, Level2 adds group 2 and Level3 adds group 3. SetQueryCriteria resets it to
        /// Level3 on every call.
        /// </summary>
        private TSfDetailLevel mv_nDetailLevel = TSfDetailLevel.Level3;
        /// <summary>
        /// Set when the criteria ask for server messages. WaitUpdate reads them only outside SLA
        /// mode.
        /// </summary>
        private bool mv_bGetServerMessages;
        private bool mv_bPartialJobList;
        // CR 32560 - SLA-related parameters
        private bool mv_bSlaGetJobs;
        /// <summary>
        /// SLA mode flag. SetQueryCriteria sets it true when no backup ids were given. It keeps its
        /// value after ReadJobDetailRecords fills mv_strBackupIds, so later steps still follow the
        /// SLA path.
        /// </summary>
        private bool mv_bGetSlaData;
        /// <summary>
        /// -1 means no server is known yet. ReadJobDetailRecords fills it from the first row, and
        /// ReadServerMessageRecords pushes it into the criteria.
        /// </summary>
        private int mv_nServerId;
        /// <summary>
        /// Bit mask from the criteria. It is passed unchanged to the data object, which supplies
        /// the error mask for non-SLA rows.
        /// </summary>
        private int mv_nAlwaysGreenMask;
        /// <summary>
        /// Numeric group codes for levels 1 to 3. WaitUpdate reads them back from the data object
        /// after SetGroupBy. A negative value names a zone type, and zero or a positive value is a
        /// grouping enum code.
        /// </summary>
        private int mv_nSfGroupBy1;
        private int mv_nSfGroupBy2;
        private int mv_nSfGroupBy3;
        /// <summary>
        /// Raw group-by strings from the criteria. They are only passed to the data object's
        /// SetGroupBy, which turns them into the numeric codes above.
        /// </summary>
        private string mv_strGroupBy1;
        private string mv_strGroupBy2;
        private string mv_strGroupBy3;
        /// <summary>
        /// Comma-separated backup ids. It comes from the criteria, and in SLA mode
        /// ReadJobDetailRecords replaces it with the ids of the jobs it just read, so that the
        /// message and target readers can use them.
        /// </summary>
        private string mv_strBackupIds;
        /// <summary>
        /// Comma-separated asset ids for the SLA queries. They are matched against b.asset_id.
        /// </summary>
        private string mv_strTargetIds;     // CR 32560
        /// <summary>
        /// Report start date as text. In SLA mode it also becomes the assignment date literal in
        /// the WHERE clause.
        /// </summary>
        private string mv_strFromDate;
        private string mv_strToDate;
        /// <summary>
        /// Passed straight through to the data object as text.
        /// </summary>
        private string mv_strZeroBytesOk;
        /// <summary>
        /// The criteria object as given, kept by reference. ReadServerMessageRecords may add a
        /// server id to it, and it is then handed on to the server message query.
        /// </summary>
        private IBrQueryCriteriaSet mv_brQueryCriteria;

        private const string uc_FieldGroupDate = "groupdatetime";
        private const string uc_FieldJobDate = "jobdatetime";
        private const string uc_FieldByteCount = "bytecount";
        private const string uc_FieldFileCount = "filecount";
        private const string uc_FieldServerName = "serverfqname";
        private const string uc_FieldServerId = "server_id";
        private const string uc_FieldClientName = "clientfqname";
        private const string uc_FieldTargetCount = "targetcount";
        private const string uc_FieldTargetName = "targetname";
        private const string uc_FieldAssetName = "preferredassetname";
        private const string uc_FieldProductName = "productname";
        private const string uc_FieldProductId = "product_id";
        private const string uc_FieldPrLevelName = "proprietarylevelname";
        private const string uc_FieldPrLevelCode = "proprietarylevelcode";
        private const string uc_FieldLevelName = "canonicallevelname";
        private const string uc_FieldDescription = "description";
        private const string uc_FieldBackupId = "backup_id";
        private const string uc_FieldExpireDate = "expirationdatetime";
        private const string uc_FieldJobDurationSec = "jobdurationseconds";
        private const string uc_FieldGrpDurationSec = "Groupdurationseconds";
        private const string uc_FieldPropertySet = "propertyset";
        private const string uc_FieldGrpSesName = "groupsessionname";
        private const string uc_FieldGroupName = "groupname";
        private const string uc_FieldTargetId = "target_id";
        private const string uc_FieldLevelId = "level_id";

        // CR 32594
        private const string uc_FieldTimeZoneName = "timezonename";
        private const string uc_FieldTimeZoneId = "timezone_id";
        private const string uc_FieldServerTimeZoneId = "servertimezone_id";
        private const string uc_FieldSlaErrorMask = "errormask";
        private const string uc_FieldOwnerName = "ownername";

        /// <summary>
        /// Column alias for a zone grouping. For example, zone type 2 gives "zonename2", the same
        /// name that uc_strSqlZoneSelect produces.
        /// </summary>
        private const string uc_FieldZoneNameFmt = "zonename{0}";
        private const string uc_FieldSlaName = "slaprofilename";
        private const string uc_FieldMediaSvrName = "servername";

        /// <summary>
        /// Turns a stored date column into the time shown in the report. Order of preference: a
        /// per-row time zone id in SLA mode, then no conversion when the report zone is the backup
        /// server's zone, then conversion from UTC to the requested zone.
        /// </summary>
        private DateTime ConvertDateTime(IBrQuery theQuery, string DateFieldName)
        {
            // v2.0.29 - CR 32594
            var dbDateTime = theQuery.FieldByName(DateFieldName);
            IBrField dbTimeZoneId = null;
            // The timezone_id column exists only in the SLA queries. Outside SLA mode it is not
            // read, and the per-row branch is skipped.
            if (mv_bGetSlaData)
                dbTimeZoneId = theQuery.FieldByName(uc_FieldTimeZoneId);
            // A per-row id of 0 means the query found neither a client nor a server zone. Its CASE
            // expressions yield 0 in that case, so the code falls back to the report-wide rules
            // below.
            if (dbTimeZoneId != null && dbTimeZoneId.ToInteger() !=0)
                return BrGlobalVariables.TimeZones.GetReportTimeZone(dbTimeZoneId.ToInteger()).ConvertTimeFromUtc(dbDateTime.AsDateTime());
            // When the requested zone is the backup server's own zone, the stored value is
            // returned as it stands.
            if (BrGlobalVariables.TimeZones.GetTimeZoneByName(mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone)).TimeZoneInfo.Id == TBcTimeZones.GetInstance().BackupServer.TimeZoneInfo.Id)
                return dbDateTime.AsDateTime();
            // Otherwise the stored value is taken as UTC and moved into the time zone named in the
            // criteria.
            return mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone).ToTimeZone().ConvertTimeFromUtc(dbDateTime.AsDateTime());
        }

        // Keep only numeric entries of a comma-separated id list before it is placed in SQL
        private static string SanitizeIdList(string strIdList)
        {
            // Null, empty or blank input is returned unchanged. Anything else is rebuilt from its
            // parsable parts only.
            if (string.IsNullOrWhiteSpace(strIdList))
                return strIdList;
            List<string> lstIds = new List<string>();
            // Each piece is trimmed and parsed as a long, and pieces that do not parse are
            // dropped. For example, "12, x,7" becomes "12,7".
            foreach (string strId in strIdList.Split(','))
            {
                long nId;
                if (long.TryParse(strId.Trim(), out nId))
                    lstIds.Add(nId.ToString());
            }
            // The ids are rejoined with bare commas and no spaces. If no piece parsed, the result
            // is an empty string.
            return string.Join(",", lstIds);
        }

        // Render a criteria value as a SQL literal: integers as they are, anything else as a quoted string
        private static string ToSqlLiteral(string strValue)
        {
            long nValue;
            // Values that parse as a long are written as a number with no quotes.
            if (long.TryParse(strValue, out nValue))
                return nValue.ToString();
            // Everything else is quoted, with each single quote doubled. For example, O'Neil
            // becomes 'O''Neil', and null becomes two quotes with nothing between them.
            return "'" + (strValue ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Maps a numeric group code to the result column that holds its value, or to an empty
        /// string when the level has no column to group on. That empty result is what makes
        /// ReadJobDetailRecords skip a level.
        /// </summary>
        private string GetGroupByField(int nGroupByCode)                            // CR 22250
        {
            string strFieldName = String.Empty;
            // Negative codes are zone types. Their absolute value is looked up in the zone type
            // data.
            if (nGroupByCode < 0)
            {
                // CR 20629 - Added zones enhancement
                try
                {
                    // Only one-to-many zone types give a column. For example, -3 yields
                    // "zonename3". Any exception during the lookup is swallowed, so the level is
                    // then treated as ungrouped.
                    if (BrGlobalVariables.GetZoneTypeData().FindZoneType(Math.Abs(nGroupByCode)).IsOneToMany())
                        strFieldName = String.Format(uc_FieldZoneNameFmt, Math.Abs(nGroupByCode));
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // CR 32560 ...
                if (mv_bGetSlaData)
                {
                    // In SLA mode the code is read as an SLA grid grouping, with ByNone passed as
                    // the default. ByNone and ByNonCompliance map to no column.
                    switch (nGroupByCode.ToEnum<TBrSlaGridGrouping>(TBrSlaGridGrouping.ByNone))
                    {
                        case TBrSlaGridGrouping.ByNone: strFieldName = String.Empty; break;
                        case TBrSlaGridGrouping.ByServer: strFieldName = uc_FieldServerName; break;
                        case TBrSlaGridGrouping.ByClient: strFieldName = uc_FieldClientName; break;
                        case TBrSlaGridGrouping.ByTarget: strFieldName = uc_FieldAssetName; break;
                        case TBrSlaGridGrouping.ByProduct: strFieldName = uc_FieldProductName; break;
                        case TBrSlaGridGrouping.ByOwner: strFieldName = uc_FieldOwnerName; break;
                        case TBrSlaGridGrouping.BySla: strFieldName = uc_FieldSlaName; break;
                        case TBrSlaGridGrouping.ByNonCompliance: strFieldName = String.Empty; break;
                        // A grouping value not listed in this switch throws
                        // NotImplementedException to the caller.
                        default: throw new NotImplementedException();
                    }
                }
                else
                {
                    // CR 32560 ...
                    switch (nGroupByCode.ToEnum<TBrSfHistoryGrouping>(TBrSfHistoryGrouping.ByNone))
                    {
                        case TBrSfHistoryGrouping.ByNone: strFieldName = String.Empty; break;
                        case TBrSfHistoryGrouping.ByServer: strFieldName = uc_FieldServerName; break;
                        case TBrSfHistoryGrouping.ByClient: strFieldName = uc_FieldClientName; break;
                        case TBrSfHistoryGrouping.ByTarget: strFieldName = uc_FieldAssetName; break;
                        case TBrSfHistoryGrouping.ByProduct: strFieldName = uc_FieldProductName; break;
                        case TBrSfHistoryGrouping.ByOwner: strFieldName = uc_FieldOwnerName; break;
                        case TBrSfHistoryGrouping.ByLevel: strFieldName = uc_FieldLevelName; break;
                        case TBrSfHistoryGrouping.ByGroup: strFieldName = uc_FieldGroupName; break;
                        case TBrSfHistoryGrouping.BySlaProfile: strFieldName = uc_FieldSlaName; break;
                        case TBrSfHistoryGrouping.ByMediaServer: strFieldName = String.Empty; break;
                        case TBrSfHistoryGrouping.ByErrorType: strFieldName = String.Empty; break;
                        default: throw new NotImplementedException();
                    }
                }
            }
            // ..CR 32560
            return strFieldName;
        }

        /// <summary>
        /// Gets a level's header text from TBrSfHistoryData.GroupByName. In SLA mode it throws
        /// NotImplementedException instead. It is called before the try block in
        /// ReadJobDetailRecords, so that exception reaches WaitUpdate's catch.
        /// </summary>
        private string GetGroupByLabel(int nGroupByCode)                            // CR 22250 - Return the field header label
        {
            string strGroupByLabel = string.Empty;
            if (mv_bGetSlaData)         // CR 32560...
                throw new NotImplementedException();
            strGroupByLabel = TBrSfHistoryData.GroupByName(nGroupByCode);
            return strGroupByLabel;
        }

        /// <summary>
        /// Builds and runs the job-row query, sets the server id and the level names from the first
        /// row, and adds one TBrSfDetailItem per row. It returns true only when the query ran to
        /// the end without an exception.
        /// </summary>
        private bool ReadJobDetailRecords(TBrSfDetailData theData)
        {
            bool bDone = false;
            // The same query object is reused by every reader, and its SQL text is cleared before
            // each build.
            IBrQuery LastSqlQuery = GetLastSqlQuery();

            // If user has requested cancellation, abort this thread.           CR 9589
            if (IsStopping()) { throw new Exception("Aborting due to stop request"); }

            // Records which grouping level, if any, groups by asset name. That level's value is
            // formatted with FormatTargetName. If several levels do, the highest one wins.
            int nLevel = 0;
            TStringList tlOutputList = null;
            // Only SLA mode collects backup ids, into a sorted list that ignores duplicates. The
            // list later replaces mv_strBackupIds.
            if (mv_bGetSlaData)     // CR 40289
                tlOutputList = new TStringList { Sorted = true, Duplicates = DuplicatesSettings.Ignore, };
            // Build the query
            string strField1 = string.Empty     // CR 22250
                , strField2 = string.Empty      // CR 22250
                , strField3 = string.Empty      // CR 22250
                , strLabel1 = string.Empty      // CR 9589
                , strLabel2 = string.Empty      // CR 9589
                , strLabel3 = string.Empty      // CR 9589
                , strSqlSelect = string.Empty   // CR 34766
                , strSqlJoin = string.Empty     // CR 34766
                , strZoneSelect = string.Empty  // CR 35176
                , strZoneJoin = string.Empty;   // CR 35176
            // Level 1 is always considered. Levels 2 and 3 are gated below by the detail level.
            strField1 = GetGroupByField(mv_nSfGroupBy1);            // CR 22250
            if (!string.IsNullOrWhiteSpace(strField1))
            {
                if (strField1 == uc_FieldAssetName)
                    nLevel = 1;
                else if (!mv_bGetSlaData && strField1 == uc_FieldSlaName)
                {
                    // The SLA profile join is added only outside SLA mode. In SLA mode
                    // slaprofilename already comes from the assignment view. Several levels asking
                    // for it still add the join only once, because these assignments overwrite
                    // rather than append.
                    strSqlSelect = uc_strSqlSelectSla;
                    strSqlJoin = uc_strSqlJoinSla;
                }
                strLabel1 = this.GetGroupByLabel(mv_nSfGroupBy1);
                // A negative code adds a zone column and its two joins. For example, -2 adds
                // ",z2.fqzonename zonename2" plus joins aliased cz2 and z2.
                if (mv_nSfGroupBy1 < 0)
                {
                    strZoneSelect = String.Format(uc_strSqlZoneSelect, Math.Abs(mv_nSfGroupBy1));
                    strZoneJoin = String.Format(uc_strSqlClientZoneJoin, Math.Abs(mv_nSfGroupBy1))
                                   + String.Format(uc_strSqlZoneJoin, Math.Abs(mv_nSfGroupBy1));
                }
            }
            // CR 30574 - Ignore even if given
            if (mv_nDetailLevel > TSfDetailLevel.Level1)
            {
                // Level 2 works like level 1, but zone text is appended, so each zone grouping
                // brings its own aliases.
                strField2 = GetGroupByField(mv_nSfGroupBy2);            // CR 22250
                if (!string.IsNullOrWhiteSpace(strField2))
                {
                    if (strField2 == uc_FieldAssetName)
                        nLevel = 2;
                    else if (!mv_bGetSlaData && strField2 == uc_FieldSlaName)
                    {
                        strSqlSelect = uc_strSqlSelectSla;
                        strSqlJoin = uc_strSqlJoinSla;
                    }
                    strLabel2 = this.GetGroupByLabel(mv_nSfGroupBy2);
                    if (mv_nSfGroupBy2 < 0)
                    {
                        strZoneSelect += String.Format(uc_strSqlZoneSelect, Math.Abs(mv_nSfGroupBy2));
                        strZoneJoin += String.Format(uc_strSqlClientZoneJoin, Math.Abs(mv_nSfGroupBy2))
                                       + String.Format(uc_strSqlZoneJoin, Math.Abs(mv_nSfGroupBy2));
                    }
                }
            }
            // Level 3 is read only at the highest detail level. The TSfDetailLevel values are
            // compared by order here.
            if (mv_nDetailLevel > TSfDetailLevel.Level2)            // CR 30574 - Ignore even if given
            {
                strField3 = GetGroupByField(mv_nSfGroupBy3);        //CR 22250
                if (!string.IsNullOrWhiteSpace(strField3))
                {
                    if (strField3 == uc_FieldAssetName)
                        nLevel = 3;
                    else if (!mv_bGetSlaData && strField3 == uc_FieldSlaName)
                    {
                        strSqlSelect = uc_strSqlSelectSla;
                        strSqlJoin = uc_strSqlJoinSla;
                    }
                    strLabel3 = this.GetGroupByLabel(mv_nSfGroupBy3);
                    if (mv_nSfGroupBy3 < 0)
                    {
                        strZoneSelect += String.Format(uc_strSqlZoneSelect, Math.Abs(mv_nSfGroupBy3));
                        strZoneJoin += String.Format(uc_strSqlClientZoneJoin, Math.Abs(mv_nSfGroupBy3))
                                       + String.Format(uc_strSqlZoneJoin, Math.Abs(mv_nSfGroupBy3));
                    }
                }
            }
            try
            {
                // Three query shapes follow: SLA with jobs, SLA assignments only, and the
                // backup-id form. Each appends zone columns before FROM and zone joins after the
                // other joins, so the aliases are defined before they are used.
                LastSqlQuery.SQL = String.Empty;
                if (mv_bGetSlaData) // CR 32560
                {
                    // SLA jobs: rows from v_backuplogall joined to the assignment whose backup day
                    // window contains the job time. Rows are filtered to the requested assets and
                    // to the assignment date equal to the from date.
                    if (mv_bSlaGetJobs)
                    {
                        // CR 47238 - Changed jobdatetimeref and groupdatetimeref to jobdatetime and groupdatetime
                        LastSqlQuery.SQL += String.Format(uc_strSqlSelectDetails, GetLocalServerTimeString());
                        // Zone columns must come before the CASE columns and the FROM that the
                        // next statement appends.
                        if (!string.IsNullOrWhiteSpace(strZoneSelect))
                            LastSqlQuery.SQL += strZoneSelect;
                        // v2.0.29 ...
                        LastSqlQuery.SQL += String.Format(",CASE WHEN c.timezone_id IS NOT NULL AND c.timezone_id <> 0 THEN c.timezone_id"
                                            + " WHEN a.servertimezone_id IS NOT NULL and a.servertimezone_id <> 0 THEN a.servertimezone_id"
                                            + " ELSE 0 END AS timezone_id"
                                            + ",CASE WHEN a.servertimezone_id IS NULL THEN 0 ELSE a.servertimezone_id END AS servertimezone_id"
                                            // ..v2.0.29
                                            + ",a.errormask,a.slaprofilename"
                                            + " FROM v_backuplogall b WITH(NOLOCK)"
                                            + " JOIN v_backupassignmentall a WITH(NOLOCK)"
                                            + " ON b.asset_id=a.asset_id"       // CR 43151 - previously b.target_id=a.target_id
                                            + " AND b.jobdatetime{0} >= a.backupdaystart AND b.jobdatetime{0} < a.backupdayend"
                                            + " JOIN clients c WITH(NOLOCK) ON c.client_id = b.client_id", GetLocalServerTimeString());
                        // Zone joins go after the clients join and before WHERE, because they rely
                        // on b.client_id from the view.
                        if (!string.IsNullOrWhiteSpace(strZoneJoin))
                            LastSqlQuery.SQL += strZoneJoin;
                        // Ids pass through SanitizeIdList and the date through ToSqlLiteral before
                        // being placed in the text. The ORDER BY keeps rows grouped by server,
                        // client, target and level, then by time.
                        LastSqlQuery.SQL += string.Format(" WHERE b.asset_id IN ({0}) AND a.assignmentdate={1}"       // CR 43151 - previously b.target_id
                                            + " ORDER BY b.serverfqname,b.clientfqname,b.targetname,b.canonicallevelname,b.jobdatetime{2},b.backup_id",
                                            SanitizeIdList(mv_strTargetIds), ToSqlLiteral(mv_strFromDate), GetLocalServerTimeString());
                    }
                    else
                    {
                        // SLA without jobs reads assignment rows only. They carry no job columns,
                        // and since mv_bSlaGetJobs is false the row loop below never runs. Only
                        // the server id and the level names are taken from the first row.
                        LastSqlQuery.SQL += "SELECT b.asset_id,b.preferredassetname,b.server_id,b.client_id"
                                            + ",b.clientfqname,b.nickname,b.owner_id,b.ownername"
                                            + ",b.serverfqname,b.lastupdateddatetime"
                                            + ",b.product_id,b.productname"
                                            + ",CASE WHEN c.timezone_id IS NOT NULL AND c.timezone_id <> 0 THEN c.timezone_id"
                                            + " WHEN b.servertimezone_id IS NOT NULL and b.servertimezone_id <> 0 THEN b.servertimezone_id"
                                            + " ELSE 0 END AS timezone_id"
                                            + ",CASE WHEN b.servertimezone_id IS NULL THEN 0 ELSE b.servertimezone_id END AS servertimezone_id"
                                            + ",b.errormask,b.slaprofilename";
                        if (!string.IsNullOrWhiteSpace(strZoneSelect))
                            LastSqlQuery.SQL += strZoneSelect;
                        LastSqlQuery.SQL += " FROM v_backupassignmentall b WITH(NOLOCK)";
                        LastSqlQuery.SQL += " JOIN clients c WITH(NOLOCK) ON c.client_id = b.client_id";
                        if (!string.IsNullOrWhiteSpace(strZoneJoin))
                            LastSqlQuery.SQL += strZoneJoin;
                        // Same asset and assignment date filter as the jobs form, applied to the
                        // assignment view directly.
                        LastSqlQuery.SQL += String.Format(" WHERE b.asset_id IN ({0}) AND b.assignmentdate={1}", SanitizeIdList(mv_strTargetIds), ToSqlLiteral(mv_strFromDate));
                    }
                }
                else
                {
                    // Backup-id form: the job view alone, plus optional SLA and zone joins,
                    // filtered by the given backup ids.
                    LastSqlQuery.SQL += String.Format(uc_strSqlSelectDetails, GetLocalServerTimeString());

                    if (!string.IsNullOrWhiteSpace(strSqlSelect))
                        LastSqlQuery.SQL += strSqlSelect;
                    if (!string.IsNullOrWhiteSpace(strZoneSelect))
                        LastSqlQuery.SQL += strZoneSelect;
                    LastSqlQuery.SQL += " FROM v_backuplogall b WITH(NOLOCK)";
                    if (!string.IsNullOrWhiteSpace(strSqlJoin))
                        LastSqlQuery.SQL += strSqlJoin;
                    if (!string.IsNullOrWhiteSpace(strZoneJoin))
                        LastSqlQuery.SQL += strZoneJoin;
                    // Here {1} is the time suffix used in ORDER BY, so the sort column matches the
                    // selected one.
                    LastSqlQuery.SQL += String.Format(" WHERE backup_id IN ({0})"
                                        + " ORDER BY b.serverfqname,b.clientfqname,b.targetname,b.canonicallevelname,b.jobdatetime{1},b.backup_id",
                                        SanitizeIdList(mv_strBackupIds), GetLocalServerTimeString());
                }
                LastSqlQuery.Execute();
                SynchronizeProgress(uc_strProgressDetails);
                // Server id and level names come from the first row only. When no rows come back,
                // neither is set here.
                if (!LastSqlQuery.EOF)
                {
                    // Only filled when no server id was given. A server id from the criteria is
                    // kept as it is.
                    if (mv_nServerId == -1)
                        mv_nServerId = LastSqlQuery.FieldByName(uc_FieldServerId).AsInteger();
                    // set the server ID
                    theData.SetServerId(mv_nServerId);
                    // The label and value for level 1. Asset names go through FormatTargetName,
                    // and other values are trimmed.
                    if (!string.IsNullOrWhiteSpace(strField1))
                    {
                        // CR 32560 ...
                        if (nLevel == 1)
                            theData.SetLevelName(1, strLabel1, TBrTargetUtils.FormatTargetName(
                                                LastSqlQuery.FieldByName(strField1).AsString()));
                        else
                            theData.SetLevelName(1, strLabel1, LastSqlQuery.FieldByName(strField1).AsString().Trim());
                    }
                    if (!string.IsNullOrWhiteSpace(strField2))
                    {
                        // CR 32560 ...
                        if (nLevel == 2)
                            theData.SetLevelName(2, strLabel2, TBrTargetUtils.FormatTargetName(
                                                LastSqlQuery.FieldByName(strField2).AsString()));
                        else
                            theData.SetLevelName(2, strLabel2, LastSqlQuery.FieldByName(strField2).AsString().Trim());
                    }
                    if (!string.IsNullOrWhiteSpace(strField3))
                    {
                        // CR 32560 ...
                        if (nLevel == 3)
                            theData.SetLevelName(3, strLabel3, TBrTargetUtils.FormatTargetName(
                                                LastSqlQuery.FieldByName(strField3).AsString()));
                        else
                            theData.SetLevelName(3, strLabel3, LastSqlQuery.FieldByName(strField3).AsString().Trim());
                    }
                }
                // The loop runs only when jobs are wanted, which is always true outside SLA mode.
                // A stop request ends it early, and the method still returns true with the rows
                // read so far.
                while (mv_bSlaGetJobs && !LastSqlQuery.EOF && !IsStopping())
                {
                    int nErrorMask = 0;
                    // In SLA mode the row's errormask is inverted and cut to 24 bits. For example,
                    // errormask 3 gives 0x00FFFFFC. Other rows take the mask supplied by the data
                    // object.
                    if (mv_bGetSlaData)
                        nErrorMask = ~LastSqlQuery.FieldByName(uc_FieldSlaErrorMask).AsInteger() & 0x00FFFFFF;
                    else
                        nErrorMask = theData.GetErrorMaskAlwaysGreen();
                    TBrSfDetailItem newItem = new TBrSfDetailItem();
                    // Date column names carry the same suffix as the SELECT, so the field lookup
                    // matches the selected column.
                    newItem.dtGroupDate = ConvertDateTime(LastSqlQuery, uc_FieldGroupDate + GetLocalServerTimeString());
                    newItem.dtJobDate = ConvertDateTime(LastSqlQuery, uc_FieldJobDate + GetLocalServerTimeString());
                    newItem.nByteCount = LastSqlQuery.FieldByName(uc_FieldByteCount).AsFloat();
                    newItem.nFileCount = LastSqlQuery.FieldByName(uc_FieldFileCount).AsInteger();
                    newItem.nErrorCount = LastSqlQuery.FieldByName("errorcount").AsInteger();
                    newItem.strServerName = LastSqlQuery.FieldByName(uc_FieldServerName).AsString().TrimEnd();
                    newItem.strClientName = LastSqlQuery.FieldByName(uc_FieldClientName).AsString().TrimEnd();
                    newItem.strAssetName = LastSqlQuery.FieldByName(uc_FieldAssetName).AsString().TrimEnd();
                    newItem.strTargetName = LastSqlQuery.FieldByName(uc_FieldTargetName).AsString().TrimEnd();
                    newItem.strProductName = LastSqlQuery.FieldByName(uc_FieldProductName).AsString().TrimEnd();
                    newItem.nProductId = LastSqlQuery.FieldByName(uc_FieldProductId).AsInteger();
                    newItem.strProprietaryLevelName = LastSqlQuery.FieldByName(uc_FieldPrLevelName).AsString().TrimEnd();
                    newItem.nProprietaryLevelCode = LastSqlQuery.FieldByName(uc_FieldPrLevelCode).AsInteger();
                    newItem.strLevelName = LastSqlQuery.FieldByName(uc_FieldLevelName).AsString().TrimEnd();
                    newItem.nErrorSet = LastSqlQuery.FieldByName("errorset").AsInteger();
                    newItem.nErrorMask = nErrorMask;
                    newItem.strDescription = LastSqlQuery.FieldByName(uc_FieldDescription).AsString().TrimEnd();
                    newItem.nBackupId = LastSqlQuery.FieldByName(uc_FieldBackupId).AsLargeInteger();
                    // Expiration is read without a suffix, because the shared column list selects
                    // it with none.
                    newItem.dtExpireDate = ConvertDateTime(LastSqlQuery, uc_FieldExpireDate);
                    newItem.nJobDurationSec = LastSqlQuery.FieldByName(uc_FieldJobDurationSec).AsInteger();
                    newItem.nGroupDurationSec = LastSqlQuery.FieldByName(uc_FieldGrpDurationSec).AsInteger();
                    newItem.nPropertySet = LastSqlQuery.FieldByName(uc_FieldPropertySet).AsInteger();
                    newItem.strGroupSessionName = LastSqlQuery.FieldByName(uc_FieldGrpSesName).AsString().TrimEnd();
                    newItem.strGroupName = LastSqlQuery.FieldByName(uc_FieldGroupName).AsString().TrimEnd();
                    newItem.nTargetId = LastSqlQuery.FieldByName(uc_FieldTargetId).AsInteger();
                    newItem.nLevelId = LastSqlQuery.FieldByName(uc_FieldLevelId).AsInteger();
                    // Items are added in the SQL order, so the data object receives them sorted as
                    // in ORDER BY.
                    theData.AddBackupItem(newItem);
                    // Backup ids are collected as text. The list sorts them and drops duplicates.
                    if (tlOutputList != null)   // CR 40289
                        tlOutputList.Add(LastSqlQuery.FieldByName(uc_FieldBackupId).AsString());
                    LastSqlQuery.Next();
                }
                LastSqlQuery.Close();
                bDone = true;
                // In SLA mode this hands the collected ids to the later readers. WaitUpdate skips
                // reading messages when the string is empty.
                if (mv_bGetSlaData) // CR 40289
                    mv_strBackupIds = tlOutputList.CommaText;
            }
            catch (OleDbException OdbcExc)
            {
                // OLE DB and SQL Server errors are both recorded as query errors, with the
                // progress text for context. The method then returns false.
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, uc_strProgressDetails, OdbcExc.Message)));
            }
            catch (SqlException SqlExc)
            {
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, uc_strProgressDetails, SqlExc.Message)));
            }
            catch (Exception Exc)
            {
                // Any other exception is recorded as unexpected and also leads to a false return.
                SetError(new TBrError(TBrErrorCodes.Unexpected, Exc.Message));
            }
            // Ensure no dangling connections remain on the heap                CR 7607
            finally
            {
                // Runs whether or not the read succeeded, releasing the id list and clearing the
                // local reference.
                tlOutputList = tlOutputList.DisposeObject();
            }
            // ...and return to caller
            return bDone;
        }

        /// <summary>
        /// Reads every job message for the backups in mv_strBackupIds into the data object. SLA
        /// mode adds time zone ids and an error mask per message. It returns true when the whole
        /// query was read without an exception.
        /// </summary>
        private bool ReadJobMessageRecords(TBrSfDetailData theData)
        {
            bool bDone = false;
            IBrQuery LastSqlQuery = GetLastSqlQuery();

            // If user has requested cancellation, abort this thread.           CR 9589
            if (IsStopping()) { throw new Exception("Aborting due to stop request"); }
            // Build the query
            try
            {
                LastSqlQuery.SQL = string.Empty;
                // effectiveerrorset is aliased to errorset, so the row loop reads a single name in
                // both forms.
                LastSqlQuery.SQL += String.Format("SELECT l.backup_id,l.messagedatetime{0},l.effectiveerrorset AS errorset,l.errorcount,l.proprietaryerrorcode,l.messagetext", GetLocalServerTimeString());
                // SLA form: implicit joins from message to job, target, asset, SLA profile, server
                // and client. They provide the timezone_id that ConvertDateTime reads and the
                // errormask inverted below.
                if (mv_bGetSlaData) // CR 32560
                    LastSqlQuery.SQL += string.Format(",CASE WHEN c.timezone_id IS NOT NULL AND c.timezone_id <> 0 THEN c.timezone_id"
                                        + " WHEN s.timezone_id IS NOT NULL and s.timezone_id <> 0 THEN s.timezone_id ELSE 0 END timezone_id"
                                        + ",CASE WHEN s.timezone_id IS NULL THEN 0 ELSE s.timezone_id END servertimezone_id"
                                        + ",p.errormask FROM zv_error_categorized_jobmessagelog l WITH(NOLOCK), backuplog b WITH(NOLOCK)"
                                        + ", backuptargets t WITH(NOLOCK), asset a WITH(NOLOCK), slaprofile p WITH(NOLOCK)"
                                        + ",servers s WITH(NOLOCK), clients c WITH(NOLOCK) WHERE l.backup_id IN ({0}) AND l.backup_id=b.backup_id"
                                        + " AND b.target_id=t.target_id AND t.server_id=s.server_id AND t.asset_id=a.asset_id"
                                        // v2.0.29 - Client time zone missing from clients table join
                                        + " AND a.slaprofile_id=p.slaprofile_id AND c.client_id = b.client_id"
                                        + " ORDER BY l.messagedatetime{1},l.backup_id,l.messageordinal", SanitizeIdList(mv_strBackupIds), GetLocalServerTimeString());
                else // CR 28103: Added BackupId to SQL statement
                    LastSqlQuery.SQL += string.Format(" FROM zv_error_categorized_jobmessagelog l WITH(NOLOCK) WHERE l.backup_id IN ({0}) " +
                                        " ORDER BY l.messagedatetime{1},l.backup_id,l.messageordinal", SanitizeIdList(mv_strBackupIds), GetLocalServerTimeString());
                LastSqlQuery.Execute();
                SynchronizeProgress("Reading message records...");
                // Rows arrive ordered by message time, backup id and message ordinal. A stop
                // request ends the loop early and still reports success.
                while (!LastSqlQuery.EOF && !IsStopping())
                {
                    int nErrorMask = 0;
                    if (mv_bGetSlaData)
                        nErrorMask = ~LastSqlQuery.FieldByName(uc_FieldSlaErrorMask).AsInteger() & 0x00FFFFFF;
                    else
                        nErrorMask = theData.GetErrorMaskAlwaysGreen();
                    TBrSfBackupMessage newItem = new TBrSfBackupMessage();
                    newItem.nBackupId = LastSqlQuery.FieldByName(uc_FieldBackupId).AsLargeInteger();
                    // The column name carries the same time suffix as the SELECT, which is empty
                    // in SLA mode.
                    newItem.dtDateTime = ConvertDateTime(LastSqlQuery, "messagedatetime" + GetLocalServerTimeString());
                    newItem.nErrorSet = LastSqlQuery.FieldByName("errorset").AsInteger();
                    newItem.nErrorMask = nErrorMask;
                    newItem.nErrorCount = LastSqlQuery.FieldByName("errorcount").AsInteger();
                    newItem.strProprietaryErrorCode = LastSqlQuery.FieldByName("proprietaryerrorcode").AsString();
                    newItem.strMessageText = LastSqlQuery.FieldByName("messagetext").AsString();
                    theData.AddJobMessage(newItem);
                    LastSqlQuery.Next();
                }
                LastSqlQuery.Close();
                bDone = true;
            }
            catch (OleDbException OdbcExc)
            {
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, "Reading message records...", OdbcExc.Message)));
            }
            catch (SqlException SqlExc)
            {
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, "Reading message records...", SqlExc.Message)));
            }
            catch (Exception Exc)
            {
                SetError(new TBrError(TBrErrorCodes.Unexpected, Exc.Message));
            }
            return bDone;
        }

        // CR 58312
        private bool ReadJobTargetRecords(TBrSfDetailData theData)
        {
            // Reads the partial target names of each backup in mv_strBackupIds. Only backups whose
            // target has more than one partial entry are stored. WaitUpdate ignores the return
            // value, so a failure here records an error but does not stop the result from being
            // set.
            bool bDone = false;
            IBrQuery LastSqlQuery = GetLastSqlQuery();
            // If user has requested cancellation, abort this thread.
            if (IsStopping())
            {
                throw new Exception("Aborting due to stop request");
            }
            // Build the query
            try
            {
                LastSqlQuery.SQL = string.Empty;
                // The subquery counts every partial entry for the job's target. Each target name
                // therefore arrives together with the total count for its target.
                LastSqlQuery.SQL += String.Format(
                    "SELECT b.backup_id,p.targetname, (SELECT COUNT(*) FROM backuptargetspartial p1 WITH(NOLOCK) WHERE b.target_id=p1.target_id) AS targetcount" +
                    " FROM backuplog b WITH(NOLOCK), backuptargetspartial p WITH(NOLOCK) WHERE b.target_id=p.target_id AND backup_id IN ({0})" +
                    " ORDER by b.backup_id,p.targetname", SanitizeIdList(mv_strBackupIds));
                LastSqlQuery.Execute();
                SynchronizeProgress("Reading target records...");
                while (!LastSqlQuery.EOF && !IsStopping())
                {
                    // A target with a single partial entry adds nothing. For example, a count of 3
                    // adds all three names to that backup.
                    if (LastSqlQuery.FieldByName(uc_FieldTargetCount).AsInteger() > 1)
                    {
                        theData.AddJobTarget(LastSqlQuery.FieldByName(uc_FieldBackupId).AsInteger(), LastSqlQuery.FieldByName(uc_FieldTargetName).AsString());
                    }
                    LastSqlQuery.Next();
                }
                LastSqlQuery.Close();
                bDone = true;
            }
            catch (OleDbException OdbcExc)
            {
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, "Reading message records...", OdbcExc.Message)));
            }
            catch (SqlException SqlExc)
            {
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, "Reading message records...", SqlExc.Message)));
            }
            catch (Exception Exc)
            {
                SetError(new TBrError(TBrErrorCodes.Unexpected, Exc.Message));
            }
            return bDone;
        }

        /// <summary>
        /// Runs a separate server message query synchronously with the same criteria object and
        /// attaches its result to the data. With no server id known, it returns false and records
        /// no error.
        /// </summary>
        private bool ReadServerMessageRecords(TBrSfDetailData theData)
        {
            bool bOK = false;
            TBrSfServerMessageDbo messageDbo = new TBrSfServerMessageDbo();
            // CR 21098 - Ensure server id in criteria for subordinated query
            if (!mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.BackupServerId)
                && mv_nServerId != -1)
                (mv_brQueryCriteria as IBrScalarQueryCriteriaData)
                    .AddCriteria(TBrQueryCriteriaCode.BackupServerId, mv_nServerId.ToString(), false);
            // The server id is either given in the criteria or copied in just above from the first
            // job row. Without one, the query is skipped.
            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.BackupServerId))   // CR 21098 - Changed to work with server id rather than type
            {
                messageDbo.SetQueryCriteria(mv_brQueryCriteria);
                // WaitUpdate on the subordinate object runs its whole query. Its result or its
                // error is copied onto this object.
                bOK = messageDbo.WaitUpdate();
                if (bOK)
                    theData.SetServerMessages(messageDbo.GetResult() as IBrSfServerMessages);
                else
                    SetError(messageDbo.GetError());
            }
            return bOK;
        }

        /// <summary>
        /// Suffix added to the date column names. Outside SLA mode it comes from
        /// TBrSfDetailDboHelper based on the criteria. In SLA mode it is empty, so the plain
        /// columns are used.
        /// </summary>
        private string GetLocalServerTimeString()                   // CR 14389 
        {                                                           
            string strTimeString = String.Empty;
            if (!mv_bGetSlaData)            // CR 32560
                strTimeString = TBrSfDetailDboHelper.GetLocalServerTimeString(mv_brQueryCriteria);
            return strTimeString;
        }

        /// <summary>
        /// Copies the criteria into fields and chooses between SLA mode and backup-id mode. It must
        /// run before WaitUpdate, which reads only these fields.
        /// </summary>
        public override void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            mv_brQueryCriteria = brQueryCriteria;   // CR 21098
            // Reset so that a server id from an earlier run is not reused. -1 marks it as unknown.
            mv_nServerId = -1;                      // CR 21098
            mv_nAlwaysGreenMask = 0;


            mv_nDetailLevel = TSfDetailLevel.Level3;    // CR 23446

            // The detail level text is parsed as an integer and then as an enum, with Level3
            // passed as the fallback both times.
            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailLevel))
                mv_nDetailLevel = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailLevel)
                    .ToInteger(mv_nDetailLevel.ToInteger())
                    .ToEnum<TSfDetailLevel>(mv_nDetailLevel);

            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.DetailBackupId))
                mv_strBackupIds = brQueryCriteria.GetValue(TBrQueryCriteriaCode.DetailBackupId);
            // SLA mode is chosen exactly when no backup ids are present.
            mv_bGetSlaData = string.IsNullOrEmpty(mv_strBackupIds);     // CR 32560

            // CR 32560
            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.DetailTargetIds))
                mv_strTargetIds = brQueryCriteria.GetValue(TBrQueryCriteriaCode.DetailTargetIds);

            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.BackupServerId))  // CR 21098
            {
                mv_nServerId = brQueryCriteria.GetValue(TBrQueryCriteriaCode.BackupServerId).ToInteger();
            }

            mv_bPartialJobList = brQueryCriteria.HasValue(TBrQueryCriteriaCode.DetailPartialIdList);   // CR 14239

            mv_bGetServerMessages = brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailNeedServerMsgs);

            // Jobs are always read when backup ids are given. In SLA mode they are read only when
            // the criteria ask for them.
            mv_bSlaGetJobs = brQueryCriteria.HasValue(TBrQueryCriteriaCode.SlaDetailGetJobs)
                || !string.IsNullOrEmpty(mv_strBackupIds);  // CR 32560

            mv_strZeroBytesOk = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfZeroBytesGreen);

            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfAlwaysGreenMask))
                mv_nAlwaysGreenMask = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfAlwaysGreenMask).ToInteger();

            // The third level reads the SfGroupBy3a criterion, not a SfGroupBy3 one.
            mv_strGroupBy1 = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfGroupBy);
            mv_strGroupBy2 = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfGroupBy2);
            mv_strGroupBy3 = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfGroupBy3a);
            // The to date is read only when a from date exists. WaitUpdate refuses to run without
            // a from date.
            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.ReportFromDate))
            {
                mv_strFromDate = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportFromDate);
                mv_strToDate = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportToDate);
            }
        }

        /// <summary>
        /// Runs the whole detail load and returns true only when every step that counts succeeded.
        /// The filled data object is then set as the result. Failures are recorded through SetError
        /// and produce a false return.
        /// </summary>
        public override bool WaitUpdate()
        {
            bool bReq = false;
            IBrQuery LastSqlQuery = WaitSqlQuery();
            try
            {
                // At least one of a server id, backup ids or target ids is required. With only a
                // server id, no reader runs, so the method returns false with no result.
                if (mv_nServerId == -1 && String.IsNullOrEmpty(mv_strBackupIds) && String.IsNullOrEmpty(mv_strTargetIds))
                    throw new TBrException("BrSfDetailsDbo: No backup or server id specified.");
                // A from date is required. It bounds the date range and, in SLA mode, supplies the
                // assignment date.
                if (String.IsNullOrEmpty(mv_strFromDate))
                    throw new TBrException("BrSfDetailsDbo: No date range specified.");
                TBrSfDetailData newData = new TBrSfDetailData();
                IBrSfDetailData varData = newData;
                // The requested zone is stored on the data object. Graph code there uses it to
                // choose between numeric and timestamp dates.
                IBcTimeZone ReqTimeZone = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone).ToTimeZone();

                // CR 34769 ...
                // Record reporting time zone, for deciding whether to use date/time numerics for graphs or timestamps.
                newData.SetReportingTimeZone(ReqTimeZone);      // CR 21690 - Set time zone
                // In Live DB, for non-server queries, date range needs to be expressed in UTC.
                if (String.IsNullOrEmpty(mv_strTargetIds) && BrGlobalVariables.TimeZones.GetTimeZoneByName(mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone)).TimeZoneInfo.Id != TBcTimeZones.GetInstance().BackupServer.TimeZoneInfo.Id) /* CR 26048 */
                {
                    // For non-SLA queries in a zone other than the backup server's, both dates are
                    // parsed as UTC and converted into the report zone before being stored.
                    DateTime FromDateTimeUTC = ReqTimeZone.ConvertTimeFromUtc(mv_strFromDate.ToDateTime(DateTimeKind.Utc).Value);
                    DateTime ToDateTimeUTC = ReqTimeZone.ConvertTimeFromUtc(mv_strToDate.ToDateTime(DateTimeKind.Utc).Value);
                    newData.SetDateRange(FromDateTimeUTC, ToDateTimeUTC);
                }
                else
                {
                    // SLA queries, and reports in the server's own zone, store the dates as parsed
                    // with no conversion.
                    DateTime dtFromDate = mv_strFromDate.ToDateTime(DateTimeKind.Utc).Value;
                    DateTime dtToDate = mv_strToDate.ToDateTime(DateTimeKind.Utc).Value;
                    newData.SetDateRange(dtFromDate, dtToDate);
                }
                newData.SetAlwaysGreenMask(mv_nAlwaysGreenMask);

                // CR 23446 ...
                newData.SetDetailLevel(mv_nDetailLevel);

                // CR 14239 ...
                newData.SetHavePartialJobList(mv_bPartialJobList);

                // v2.0.0 Start add for zerobytes
                newData.SetZeroBytesOk(mv_strZeroBytesOk);

                // CR 20211 ...
                // for Data Transfer Efficiency report, mv_strGroupBy2 and mv_strGroupBy3a are not specified
                if(!String.IsNullOrEmpty(mv_strGroupBy2) || !String.IsNullOrEmpty(mv_strGroupBy3))
                    newData.SetGroupBy(mv_strGroupBy1, mv_strGroupBy2, mv_strGroupBy3);
                else
                    newData.SetGroupBy(mv_strGroupBy1);   

                // The numeric codes are read back after SetGroupBy, because GetGroupByField inside
                // ReadJobDetailRecords uses them. Moving this below the reader would leave the
                // codes from a previous run in place.
                mv_nSfGroupBy1 = newData.GetLevelGroup(1);
                mv_nSfGroupBy2 = newData.GetLevelGroup(2);
                mv_nSfGroupBy3 = newData.GetLevelGroup(3);

                // add server ID, if given

                // CR 21098 - May not be necessary any more
                if (mv_nServerId != -1)
                    newData.SetServerId(mv_nServerId);

                // CR 32279 - Get job counters for client add/remove dates
                // CR 32560 - Check for either backup ID or target ID list
                if (!string.IsNullOrEmpty(mv_strBackupIds) || !string.IsNullOrEmpty(mv_strTargetIds))
                    bReq = ReadJobDetailRecords(newData);

                // Read the messages
                // v2.0.29 - Bug 51907 - Add job target names
                if (bReq)
                {
                    // CR 32560 - Get job messages for SLA query
                    if (mv_bSlaGetJobs && !string.IsNullOrEmpty(mv_strBackupIds))
                    {
                        // Messages are read only after job rows succeed. In SLA mode this relies
                        // on mv_strBackupIds, which the job reader has just rewritten.
                        bReq = ReadJobMessageRecords(newData);
                        if (bReq)
                        {
                            // CR 58312 - Read target info for partial jobs
                            ReadJobTargetRecords(newData);
                        }
                    }
                }

                // Read the server messages
                // CR 21098 - Skip read server messages if SLA report
                if (bReq && mv_bGetServerMessages && !mv_bGetSlaData)
                    bReq = ReadServerMessageRecords(newData);

                // The result is published only when bReq is still true after the last step that
                // updates it.
                if (bReq)
                    SetResult(varData);

            }
            // If it's an SQL error, report it                                          // CR 7607
            catch (SqlException SqlExc)
            {
                // A SQL Server error that escapes the readers is recorded as a query error.
                SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}",
                    this.GetType().Name, "Retrieving server parameters...", SqlExc.Message)));
            }
            // If it's any other error, just report it as unexpected.         Added CR 7607
            catch (Exception Exc)
            {
                // Other exceptions, including the stop request and missing-input checks, are
                // recorded only while bReq is false. An exception after bReq turned true leaves no
                // error.
                if (!bReq)
                    SetError(new TBrError(TBrErrorCodes.Unexpected, Exc.Message));
            }
            // Ensure no dangling connections remain on the heap                CR 7607
            finally
            {
                // The query object from WaitSqlQuery is closed on every path, including after an
                // error.
                LastSqlQuery.Close();
            }
            // ...and return to caller
            return bReq;
        }
    }
}
