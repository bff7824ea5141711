/*
 * Builds the SQL text that report data objects run against the backup log tables. Helper methods
 * append parenthesized conditions to a WHERE clause string, one per selected criterion, and return
 * the grown string so calls can be chained. AndCommonCriteria is the main entry point: it uses
 * QueryCriteriaString for each column's IN or NOT IN format, IdListText to normalize id lists, and
 * AndZoneCriteria, which may itself run a lookup query. GetFloatDateRangeSQL writes a block of
 * DECLARE and SELECT lines that set date and offset variables, and UpdateFloatDateRangeSQL later
 * rewrites those lines in an existing SQL string by their fixed line positions. The object keeps
 * one current query: each WaitSqlQuery call disposes the previous one, and GetLastSqlQuery returns
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;
using AlvaNix.Common;
using AlvaNix.Imports.BrSqlGeneratorUtils;

using static AlvaNix.Common.Extensions;

namespace AlvaNix.BrDbo
{
    /// <summary>
    /// Derived report objects set mv_nQualifierCode, may override JoinsAssetTable, may call
    /// SetClientZoneInFrom, and call the protected And helpers while building their own SELECT
    /// statements.
    /// </summary>
    public abstract class TBrSqlDbo : TBrDbo, IBrSqlDbo
    {
        /// <summary>
        /// SQL variable names that GetFloatDateRangeSQL declares and sets. The date-range condition
        /// in AndCommonCriteria refers to them, so that condition only runs in a statement that
        /// also carries the declaring block.
        /// </summary>
        protected const string gc_strDateFromPlaceholder = "@BR_UTC_DATE_FROM";
        protected const string gc_strDateToPlaceholder = "@BR_UTC_DATE_TO";
        /// <summary>
        /// Integer variables declared only when GetFloatDateRangeSQL is asked for the offset
        /// placeholders. The first takes the caller's UTC offset; the second takes the value
        /// derived from the date boundary hour option.
        /// </summary>
        protected const string gc_strUtcOffsetPlaceHolder = "@BR_UTC_OFFSET";
        protected const string gc_strMidnightPlaceHolder = "@BR_MIDNIGHT_OFFSET";
        /// <summary>
        /// Already single-quoted and comma-separated, so it can be placed straight into an IN (...)
        /// list.
        /// </summary>
        protected const string gc_strValidLevels = "'Archival','Differential','Full','Synthetic Full','Incremental','Manual','Other','Partial','Unknown'";
        /// <summary>
        /// First line of the date block, where {0} takes the product nickname. Because it starts
        /// with the comment prefix '-- ', UpdateFloatDateRangeSQL uses it to recognize SQL that
        /// carries a date block.
        /// </summary>
        protected const string uc_fstrDateRangeTop = "-- {0} uses the next few lines of SQL to maintain date-related values for the report --";
        /// <summary>
        /// Closing line of the date block. It also begins with '-- ', which stops
        /// UpdateFloatDateRangeSQL from treating it as a value line when the shorter template was
        /// used.
        /// </summary>
        protected const string uc_strDateRangeEnd = "-- It is not recommended that changes be made to the lines above --";

        /// <summary>
        /// Prefixes tested by UpdateFloatDateRangeSQL. A line starting with the comment prefix ends
        /// the run of value lines, and only lines starting with SELECT, in any case, are rewritten.
        /// </summary>
        protected const string uc_strDateCommentPattern = "-- ";
        protected const string uc_strDateLinePattern = "SELECT";
        /// <summary>
        /// {0} is the header, {1} and {3} are the from and to variable names, {2} and {4} are their
        /// date strings, and {5} is the closing comment. Split on CRLF, this gives the header at
        /// index 0, DECLARE at 1, the two SELECT lines at 2 and 3, and the closing comment at 4.
        /// These are the positions UpdateFloatDateRangeSQL expects.
        /// </summary>
        protected const string uc_strDateRangeTemplate = "{0}\r\nDECLARE {1} DATETIME, {3} DATETIME\r\nSELECT {1} = CONVERT(datetime, '{2}')\r\nSELECT {3} = CONVERT(datetime, '{4}')\r\n{5}\r\n";
        /// <summary>
        /// Same layout, with {5}/{6} and {7}/{8} adding the UTC offset and midnight offset
        /// variables. Their SELECT lines land at indices 4 and 5, and the closing comment ({9}) at
        /// index 6.
        /// </summary>
        protected const string uc_strDateRangeAndUtcOffsetTemplate = "{0}\r\nDECLARE {1} DATETIME, {3} DATETIME, {5} INTEGER, {7} INTEGER\r\nSELECT {1} = CONVERT(datetime, '{2}')\r\nSELECT {3} = CONVERT(datetime, '{4}')\r\nSELECT {5} = CONVERT(int, '{6}')\r\nSELECT {7} = CONVERT(int, '{8}')\r\n{9}\r\n";

        /// <summary>
        /// Starts from a false condition so that fragments like uc_strTargetOrLike, each beginning
        /// with OR, can be appended one at a time. With none appended, it selects no rows.
        /// </summary>
        protected const string uc_strTargetSelect = "SELECT target_id FROM backuptargets WHERE (1=0)";
        /// <summary>
        /// {0} is inserted verbatim, so it must already be a quoted, comma-separated list, or for
        /// the LIKE form a quoted pattern.
        /// </summary>
        protected const string uc_strTargetSelectIn = "SELECT target_id FROM backuptargets WHERE (targetname IN ({0}))";
        protected const string uc_strTargetOrLike = " OR (targetname LIKE {0})";
        protected const string uc_strMsgSqlNoSession = "Could not obtain database session: SQL exception: {0}";
        protected const string uc_strMsgNoSession = "Could not obtain database session: {0}";
        protected const string uc_strMsgNoMemory = "Cannot run query. Less than 10 MB of page size available ({0} physical, {1} virtual, {2} available)";
        /// <summary>
        /// SetReportError picks among these three. It uses the statement variant for a query error
        /// with SQL text, the plain SQL variant for a query error without it, and the generic one
        /// for every other error code.
        /// </summary>
        protected const string uc_strMsgSqlError = "Could not retrieve report data. SQL exception: {0}";
        protected const string uc_strMsgSqlErrorStmt = "Could not retrieve report data. SQL exception: {0}\r\n\r\n{1}";
        protected const string uc_strMsgError = "Could not retrieve report data. Exception: {0}";
        protected const string uc_strNoQueryCreated = "There is not a vaild query";

        /// <summary>
        /// The single query this object currently owns. WaitSqlQuery disposes it before replacing
        /// it, and GetLastSqlQuery throws while it is null.
        /// </summary>
        private IBrQuery mv_brLastQuery;
        /// <summary>
        /// When set to a criterion code, AndCommonCriteria and AndCommonMediaSelect emit a
        /// commented qualifier line for that criterion instead of its IN list. None, the
        /// constructor's value, turns this off.
        /// </summary>
        protected TBrQueryCriteriaCode mv_nQualifierCode;
        /// <summary>
        /// Set through SetClientZoneInFrom. When true, QueryCriteriaString writes zone conditions
        /// against the cz alias directly instead of a backupclientzone subquery.
        /// </summary>
        private bool mv_bClientZoneInFrom;

        /// <summary>
        /// Criteria that AndCommonCriteria's loop handles in the same way. The order of this list
        /// fixes the order of the generated conditions.
        /// </summary>
        private List<TBrQueryCriteriaCode> uc_arrayOfCommonCriteria = new List<TBrQueryCriteriaCode>()
        {
                            TBrQueryCriteriaCode.JobGroups, TBrQueryCriteriaCode.LevelNames, TBrQueryCriteriaCode.BackupLevelNames,
                            TBrQueryCriteriaCode.Owners, TBrQueryCriteriaCode.Products, TBrQueryCriteriaCode.PriceLists, TBrQueryCriteriaCode.SLAProfiles
        };

        /// <summary>
        /// TBrSqlDbo()
        /// </summary>
        public TBrSqlDbo() : base()
        {
            // Starts with no query, no qualifier and no client zone join, so GetLastSqlQuery
            // throws until WaitSqlQuery has been called.
            mv_brLastQuery = null;
            mv_nQualifierCode = TBrQueryCriteriaCode.None;
            mv_bClientZoneInFrom = false;
        }

        /// <summary>
        /// DbSessionFactory()
        /// </summary>
        /// <returns></returns>
        public IBrDbSessionFactory DbSessionFactory()
        {
            // All instances share the global database factory, and every query this class opens
            // comes from it.
            return BrGlobalVariables.Database;
        }

        /// <summary>
        /// GetLastSqlQuery()
        /// </summary>
        /// <returns></returns>
        public IBrQuery GetLastSqlQuery()
        {
            IBrQuery brQuery = mv_brLastQuery;

            if (brQuery == null) throw new Exception(uc_strNoQueryCreated);

            return brQuery;
        }

        /// <summary>
        /// AndCommonCriteria()
        /// </summary>
        /// <param name="strWhereClause"></param>
        /// <param name="qc"></param>
        /// <param name="bIncludeDateRange">Include criteria between start and end dates.
        /// To query within a date range, set bIncludeDateRange=true and set the
        /// SQL '@BR_UTC_DATE_FROM' and '@BR_UTC_DATE_TO' placeholders to the start
        /// and end dates.
        /// To query an index structure, you can also leave bIncludeDateRange=false
        /// and include the placeholders in the where statement.
        /// Do not set bIncludeDateRange=true and include the placeholders.</param>
        /// <returns></returns>
        protected string AndCommonCriteria(string strWhereClause, IBrQueryCriteriaSet qc, bool bIncludeDateRange)
        {
            // Each step below takes the current text and returns it with one more condition
            // appended. The order of the steps is therefore the order of the conditions in the
            // output.
            string strNewSql = strWhereClause;

            // Query the server OR client.
            if (mv_nQualifierCode.IsOneOf(TBrQueryCriteriaCode.Servers, TBrQueryCriteriaCode.Clients))
            {
                // The qualifier line is a SQL comment carrying the _BRQUALIFIER_ token, so it adds
                // no active condition. When the qualifier is Servers or Clients, neither id list
                // in qc is applied here.
                strNewSql = AndReportQualifier(strNewSql, "--  AND (bl._BRQUALIFIER_)\r\n");
            }
            // Query all Servers and Clients OR clause
            else if (qc.HasValue(TBrQueryCriteriaCode.Servers) && qc.HasValue(TBrQueryCriteriaCode.Clients) &&
                    !qc.IsNegated(TBrQueryCriteriaCode.Servers) && !qc.IsNegated(TBrQueryCriteriaCode.Clients))
            {
                // Both lists are set and neither is negated, so one condition ORs them: a row
                // passes when its server or its client is selected. Example: servers "1,2" and
                // clients "5" give (bl.server_id IN (1,2) OR bl.client_id IN (5)).
                strNewSql = AndFormattedValues(strNewSql, "bl.server_id IN ({0}) OR bl.client_id IN ({1})",
                                                IdListText(qc.GetValue(TBrQueryCriteriaCode.Servers)),
                                                IdListText(qc.GetValue(TBrQueryCriteriaCode.Clients)));
            }
            // Query all Servers AND/OR Clients AND clause
            else
            {
                // Otherwise each list becomes its own ANDed condition with its own IN or NOT IN.
                // When both are present, a row must satisfy both.
                if (qc.HasValue(TBrQueryCriteriaCode.Servers))
                {
                    strNewSql = AndFormattedValues(strNewSql, QueryCriteriaString(TBrQueryCriteriaCode.Servers, qc.IsNegated(TBrQueryCriteriaCode.Servers)),
                                                    IdListText(qc.GetValue(TBrQueryCriteriaCode.Servers)));
                }

                if (qc.HasValue(TBrQueryCriteriaCode.Clients))
                {
                    strNewSql = AndFormattedValues(strNewSql, QueryCriteriaString(TBrQueryCriteriaCode.Clients, qc.IsNegated(TBrQueryCriteriaCode.Clients)),
                                                    IdListText(qc.GetValue(TBrQueryCriteriaCode.Clients)));
                }
            }

            // Zone conditions follow the server and client ones. AndZoneCriteria may run a lookup
            // query through WaitSqlQuery, which replaces this object's last query.
            strNewSql = AndZoneCriteria(strNewSql, qc);

            // Query criteria.
            foreach (TBrQueryCriteriaCode nQueryCriteriaCode in uc_arrayOfCommonCriteria)
            {
                // A criterion that is the current qualifier is written as the commented qualifier
                // line, and its value in qc is skipped.
                if (mv_nQualifierCode == nQueryCriteriaCode)
                {
                    strNewSql = AndReportQualifier(strNewSql, "--  AND (bl._BRQUALIFIER_)\r\n");
                }
                else if (qc.HasValue(nQueryCriteriaCode))
                {
                    // Level names are text, so they are quoted as a list. The other codes in the
                    // list are numeric ids and go through IdListText, which throws on any
                    // non-numeric item.
                    if (nQueryCriteriaCode.IsOneOf(TBrQueryCriteriaCode.LevelNames, TBrQueryCriteriaCode.BackupLevelNames))
                    {
                        strNewSql = AndFormattedValues(strNewSql, QueryCriteriaString(nQueryCriteriaCode, qc.IsNegated(nQueryCriteriaCode)),
                                                        qc.GetValue(nQueryCriteriaCode).QuoteCommaText());
                    }
                    else
                    {
                        strNewSql = AndFormattedValues(strNewSql, QueryCriteriaString(nQueryCriteriaCode, qc.IsNegated(nQueryCriteriaCode)),
                                                        IdListText(qc.GetValue(nQueryCriteriaCode)));
                    }
                }
            }

            // Query date range.
            if (bIncludeDateRange
                && qc.HasValue(TBrQueryCriteriaCode.ReportFromDate)
                && qc.HasValue(TBrQueryCriteriaCode.ReportToDate))
            {
                // Half-open range: the from date is inclusive and the to date exclusive. The
                // values in qc only decide whether the condition is added; the dates themselves
                // come from the SQL variables set by the GetFloatDateRangeSQL block.
                strNewSql = AndParendCondition(strNewSql, string.Format("{0}<=bl.jobdatetime AND bl.jobdatetime<{1}",
                                                                    gc_strDateFromPlaceholder, gc_strDateToPlaceholder));
            }

            // General search string.
            if (qc.HasValue(TBrQueryCriteriaCode.Search) &&  qc.HasValue(TBrQueryCriteriaCode.SearchScope))
            {
                // The scope is stored as a number, and ToEnum is given None as its fallback. None,
                // and any scope not handled below, reaches the default case and throws.
                TBrSearchScopeCollectionItemType nType = qc.GetValue(TBrQueryCriteriaCode.SearchScope).ToInteger().ToEnum(TBrSearchScopeCollectionItemType.None);

                if (nType == TBrSearchScopeCollectionItemType.MediaServer)
                {
                    // The media server scope matches backups that have a media log row on a server
                    // whose name is LIKE the search text. The text goes through FormatSearchForSql
                    // and is then quoted.
                    strNewSql = AndParendCondition(strNewSql, string.Format(" bl.backup_id IN ( SELECT mlg.backup_id " +
                                                                                                " FROM medialog mlg, mediaserver ms " +
                                                                                                " WHERE mlg.mediaserver_id=ms.mediaserver_id " +
                                                                                                " AND ms.mediaservername LIKE ({0}))",
                                                                                 TBrSqlGeneratorUtils.FormatSearchForSql(qc.GetValue(TBrQueryCriteriaCode.Search)).QuotedStr()));
                }

                else
                {
                    // Each remaining scope picks three names for one template: the bl column to
                    // filter, the view to search, and the view column compared with LIKE.
                    string  strColumn1 = string.Empty,
                            strColumn2 = string.Empty,
                            strColumn3 = string.Empty;

                    switch (nType)
                    {
                        case TBrSearchScopeCollectionItemType.Group:

                            strColumn1 = "groupname";
                            strColumn2 = "v_backuplogall";
                            strColumn3 = "groupname";

                            break;

                        case TBrSearchScopeCollectionItemType.Client:

                            strColumn1 = "client_id";
                            strColumn2 = "v_clients_all";
                            strColumn3 = "clientfqname";

                            break;

                        case TBrSearchScopeCollectionItemType.BackupServer:

                            strColumn1 = "server_id";
                            strColumn2 = "v_clients_all";
                            strColumn3 = "serverfqname";

                            break;

                        case TBrSearchScopeCollectionItemType.AssetName:

                            strColumn1 = "asset_id";
                            strColumn2 = "v_backuplogall";
                            strColumn3 = "preferredassetname";

                            break;

                        default:
                            throw new Exception(string.Format("Invalid seach scope '{0}'", nType.ToString()));
                    }

                    // Example: scope Client gives bl.client_id IN ( SELECT client_id FROM
                    // v_clients_all WHERE clientfqname LIKE ( text ) ). Here text is the search
                    // value after FormatSearchForSql and QuotedStr.
                    strNewSql = AndParendCondition(strNewSql, string.Format("bl.{0} IN ( SELECT {0} FROM {1} WHERE {2} LIKE ( {3} ) )",
                                                                            strColumn1, strColumn2, strColumn3,
                                                                            TBrSqlGeneratorUtils.FormatSearchForSql(qc.GetValue(TBrQueryCriteriaCode.Search)).QuotedStr()));
                }
            }

            return strNewSql;
        }

        /// <summary>
        /// AndCommonMediaSelect()
        /// </summary>
        /// <param name="strWhereClause"></param>
        /// <param name="qc"></param>
        /// <returns></returns>
        protected string AndCommonMediaSelect(string strWhereClause, IBrQueryCriteriaSet qc)
        {
            // Builds the operator for each media condition from that criterion's negation flag.
            Func<bool, string> func = (negated) => { return negated ? "NOT IN" : "IN"; };

            // Create new SQL.
            string strNewSql = strWhereClause;

            // Query the devices in the library.
            if (this.mv_nQualifierCode == TBrQueryCriteriaCode.Libraries)
            {
                // The commented line names the medialog and mediadevice join for the library
                // qualifier. It is appended instead of, not in addition to, the MediaServers and
                // Libraries lists in qc.
                strNewSql = AndReportQualifier(strNewSql, "--  AND (bl.backup_id IN (SELECT mg.backup_id FROM medialog mg, mediadevice md WHERE mg.mediadevice_id=md.mediadevice_id AND md._BRQUALIFIER_))\r\n");
            }
            // Query the devices on a server.
            else if (this.mv_nQualifierCode == TBrQueryCriteriaCode.MediaServers)
            {
                // For the media server qualifier only the medialog table is needed, since medialog
                // carries the server id on each row.
                strNewSql = AndReportQualifier(strNewSql, "--  AND (bl.backup_id IN (SELECT mg.backup_id FROM medialog mg WHERE mg._BRQUALIFIER_))\r\n");

            }
            // Query all Libraries and Servers OR clause
            else if (qc.HasValue(TBrQueryCriteriaCode.MediaServers) || qc.HasValue(TBrQueryCriteriaCode.Libraries))
            {
                // When both lists are set they are ORed inside one AND group. A backup passes if
                // it was written by a selected media server or to a device in a selected library,
                // and each part carries its own NOT IN when negated.
                string strMedia = string.Empty;

                if (qc.HasValue(TBrQueryCriteriaCode.MediaServers))
                {
                    strMedia += " (bl.backup_id IN (SELECT mg.backup_id FROM medialog mg WHERE mg.mediaserver_id " +
                        func(qc.IsNegated(TBrQueryCriteriaCode.MediaServers)) + string.Format(" ({0})))", IdListText(qc.GetValue(TBrQueryCriteriaCode.MediaServers)));
                }

                if (qc.HasValue(TBrQueryCriteriaCode.Libraries))
                {
                    if (!String.IsNullOrEmpty(strMedia))
                    {
                        // The OR joiner is inserted only when a media server part is already
                        // present.
                        strMedia += "\r\n       OR";
                    }
                    strMedia += " (bl.backup_id IN (SELECT mg.backup_id FROM medialog mg, mediadevice md WHERE mg.mediadevice_id=md.mediadevice_id " +
                                "AND md.medialibrary_id " + func(qc.IsNegated(TBrQueryCriteriaCode.Libraries)) +
                                string.Format(" ({0})))", IdListText(qc.GetValue(TBrQueryCriteriaCode.Libraries)));
                }

                // Appended directly with a leading AND rather than through AndParendCondition, so
                // the incoming where clause is expected to already hold a condition.
                strNewSql += $"    AND ({strMedia})\r\n";
            }

            return strNewSql;
        }

        /// <summary>
        /// AndParendCondition() - ANDs a parenthesized condition to the where clause
        /// </summary>
        /// <param name="strWhereClause"></param>
        /// <param name="strCondition"></param>
        /// <returns></returns>
        protected string AndParendCondition(string strWhereClause, string strCondition)
        {
            string strNewSql = string.Empty;

            // The first condition gets an eight-space indent and no AND; later ones start with
            // AND. Example: empty text plus x=1 gives '        (x=1)', and adding y=2 then appends
            // '    AND (y=2)', each ending in CRLF. Whitespace-only text counts as non-empty.
            if (String.IsNullOrEmpty(strWhereClause))
            {
                strNewSql = $"        ({strCondition})\r\n";
            }
            else
            {
                strNewSql = strWhereClause + $"    AND ({strCondition})\r\n";
            }

            return strNewSql;
        }

        /// <summary>
        /// AndFormattedValues() - formats a condition and ANDs it to the where clause
        /// </summary>
        /// <param name="strWhereClause"></param>
        /// <param name="strConditionFmt"></param>
        /// <param name="varParms"></param>
        /// <returns></returns>
        protected string AndFormattedValues(string strWhereClause, string strConditionFmt, params object[] varParms)
        {
            // strConditionFmt is a composite format string, so any literal braces in it must be
            // doubled. The formatted text is then ANDed as one parenthesized condition.
            return AndParendCondition(strWhereClause, string.Format(strConditionFmt, varParms));
        }

        /// <summary>
        /// Appends the text exactly as given, with no AND or parentheses. Callers pass a whole
        /// commented line ending in CRLF.
        /// </summary>
        protected string AndReportQualifier(string strWhereClause, string strCondition)
        {
            return strWhereClause + strCondition;
        }

        /// <summary>
        /// IdListText() - normalizes a comma separated list of numeric ids for an IN clause
        /// </summary>
        private static string IdListText(string strValues)
        {
            // Null, empty or whitespace-only input is returned unchanged rather than parsed.
            if (String.IsNullOrWhiteSpace(strValues)) return strValues;

            // Each item is trimmed, parsed as a long in invariant culture and written back, so '
            // 3, 17 ,42' becomes '3,17,42'. An item that is not an integer, including the empty
            // one in '3,,4', throws FormatException. One outside the long range throws
            // OverflowException.
            return string.Join(",", strValues.Split(',')
                                             .Select(s => long.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture)
                                                              .ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// AddCriteriaForSameTypeZones()
        /// Adds criteria for a specific zone id
        /// </summary>
        /// <param name="zoneIds"></param>
        private void AddCriteriaForSameTypeZones(List<int> zoneIds, ref string criteria)
        {
            // An empty group adds nothing, which makes the first call in AddCriteriaForZones, made
            // before any ids are gathered, a no-op. Ids in one group are ORed through a single IN
            // list.
            if (zoneIds.Count() > 0)
            {
                criteria = AndFormattedValues(criteria, "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) )",
                        string.Join(",", zoneIds));
            }
        }

        /// <summary>
        /// AddCriteriaForZones()
        /// Gathers the zone_id's from the zoneListStr and adds criteria for each zone id
        /// </summary>
        /// <param name="zoneListStr"></param>
        private void AddCriteriaForZones(string zoneListStr, ref string criteria)
        {
            // The lookup goes through WaitSqlQuery, so it disposes the object's previous query,
            // and the using block disposes this one when done. The ids are normalized by
            // IdListText before being placed in the SQL.
            using (IBrQuery brQuery = WaitSqlQuery($"SELECT zone_id, zonetype_id FROM zone WHERE zone_id IN ({IdListText(zoneListStr)}) ORDER BY zonetype_id"))
            {
                // Gather the zone_id's by zonetype_id
                List<int> zoneIds = new List<int>();
                // -1 means no group yet. Sorting by zonetype_id keeps all zones of one type
                // together, so each change of type closes the previous group.
                int currentZoneTypeId = -1;

                while (brQuery.NextResult())
                {
                    string tmpValue = brQuery.FieldByName("zonetype_id").AsString();

                    int? zoneTypeId = tmpValue.ToNullableInteger();

                    // Example: rows (10, type 1), (11, type 1), (20, type 2) give one condition
                    // for zones 10,11 and a second, ANDed one for zone 20. A client must then be
                    // in a selected zone of every type picked. A row with a null type stays in the
                    // current group.
                    if (zoneTypeId.HasValue && (currentZoneTypeId != zoneTypeId))
                    {
                        // This is a different zone type - add the criteria for the first group of zone types.
                        currentZoneTypeId = zoneTypeId.Value;
                        AddCriteriaForSameTypeZones(zoneIds, ref criteria);
                        zoneIds.Clear();
                    }

                    // add the zoneId to the list of zone id's.
                    zoneIds.Add(brQuery.FieldByName("zone_id").AsString().ToInteger());
                }

                // Add criteria for the last group of zone types.
                AddCriteriaForSameTypeZones(zoneIds, ref criteria);
            }
        }

        /// <summary>
        /// AndZoneCriteria() - ORs and ANDs zone criteria together
        /// </summary>
        /// <param name="strWhereClause"></param>
        /// <param name="qc"></param>
        /// <returns></returns>
        protected string AndZoneCriteria(string strWhereClause, IBrQueryCriteriaSet qc)
        {
            // lstZone receives the UnassignedZoneTypes value and lstNegatedZone the
            // AssignedZoneTypes value. The loops below rely on that pairing.
            TStringList lstZoneType = new TStringList();
            TStringList lstZone = new TStringList();
            TStringList lstNegatedZoneType = new TStringList();
            TStringList lstNegatedZone = new TStringList();

            string     strClause = string.Empty;
            int        nZoneType;
            int        nZoneCnt;
            string     strCriteria = strWhereClause;

            // The zone types that are specified to be in the query.
            if (qc.HasValue(TBrQueryCriteriaCode.ZoneTypes))
            {
                lstZoneType.CommaText = qc.GetValue(TBrQueryCriteriaCode.ZoneTypes);
            }
            // The zone types that a job/log must NOT have a zone of that type associated with the client.
            if (qc.HasValue(TBrQueryCriteriaCode.UnassignedZoneTypes))
            {
                lstZone.CommaText = qc.GetValue(TBrQueryCriteriaCode.UnassignedZoneTypes);
            }
            if (qc.HasValue(TBrQueryCriteriaCode.NegatedZoneTypes))
            {
                lstNegatedZoneType.CommaText = qc.GetValue(TBrQueryCriteriaCode.NegatedZoneTypes);
            }
            // The zone types that a job/log must have a zone of that type associated with the client.
            if (qc.HasValue(TBrQueryCriteriaCode.AssignedZoneTypes))
            {
                lstNegatedZone.CommaText = qc.GetValue(TBrQueryCriteriaCode.AssignedZoneTypes);
            }

            // A non-empty Zones value takes over completely: only AddCriteriaForZones runs, and
            // every zone type list gathered above is ignored.
            string zoneList = qc.GetValue(TBrQueryCriteriaCode.Zones);

            // First see if any 'normal' zones exist.
            if (!String.IsNullOrEmpty(zoneList))
            {
                AddCriteriaForZones(zoneList, ref strCriteria);
            }
            else
            {
                // The 'normal' zones don't exists so do all this stuff for each zone type.

                // Find clients that are not associated with any zone within the zone types the user specified to be unassigned.
                for (nZoneCnt = 0; nZoneCnt < lstZone.Count; nZoneCnt++)
                {
                    // For an unassigned type with no selected zones of that type, the client must
                    // have no zone of that type at all.
                    nZoneType = lstZone.Strings[nZoneCnt].ToInteger();
                    strClause = string.Empty;

                    if (!qc.HasValue(TBrQueryCriteriaCode.Zones, nZoneType))
                    {
                        strClause = "bl.client_id          NOT IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zonetype_id = {0} )";
                    
                        strCriteria = AndFormattedValues(strCriteria, strClause, nZoneType.ToString());
                    }
                }

                // Next if a zone type is also specified to be unassigned, fix the criteria to exclude clients associated
                // with a zone outside the unassigned criteria.
                foreach (string strZoneType in lstZoneType)
                {
                    nZoneType = strZoneType.ToInteger();
                    strClause = string.Empty;

                    // A type that has selected zones and is also marked unassigned accepts clients
                    // in those zones or clients with no zone of that type. The two sets are joined
                    // with UNION ALL inside one IN.
                    if (qc.HasValue(TBrQueryCriteriaCode.Zones, nZoneType)
                        && lstZone.Count > 0
                        && lstZone.IndexOf(nZoneType.ToString()) > -1)
                    {
                        strClause = "bl.client_id          IN ( SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) \r\n" +
                                                                "                                      UNION ALL\r\n" +
                                                                "                                      SELECT c.client_id FROM clients c WHERE \r\n" +
                                                                "                                      c.client_id NOT IN ( SELECT client_id \r\n" +
                                                                "                                                           FROM backupclientzone cz \r\n" +
                                                                "                                                           WHERE cz.zonetype_id = {1} ) )";

                        strCriteria = AndFormattedValues(strCriteria, strClause, IdListText(qc.GetValue(TBrQueryCriteriaCode.Zones, nZoneType)), nZoneType.ToString());
                    }
                    else if (qc.HasValue(TBrQueryCriteriaCode.Zones, nZoneType))
                    {
                        // Zones selected but the type not marked unassigned: the client must be in
                        // one of that type's selected zones.
                        strClause = "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) )";
                        strCriteria = AndFormattedValues(strCriteria, strClause, IdListText(qc.GetValue(TBrQueryCriteriaCode.Zones, nZoneType)));
                    }
                    else if (lstZone.Count > 0 && lstZone.IndexOf(nZoneType.ToString()) > -1)
                    {
                        // Marked unassigned with no selected zones: the client must have no zone
                        // of this type.
                        strClause = "bl.client_id          NOT IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zonetype_id = {0} )";
                        strCriteria = AndFormattedValues(strCriteria, strClause, nZoneType.ToString());
                    }
                }

                // Find clients that are associated with a zone of the assigned zone types when no negated zone is given for that type.
                foreach (string strZoneType in lstNegatedZone)
                {
                    nZoneType = strZoneType.ToInteger();
                    strClause = string.Empty;

                    // For an assigned type with no negated zones of that type, the client must
                    // have some zone of that type.
                    if (!qc.HasValue(TBrQueryCriteriaCode.NegatedZones, nZoneType))
                    {
                        strClause = "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zonetype_id = {0} )";

                        strCriteria = AndFormattedValues(strCriteria, strClause, nZoneType.ToString());
                    }
                }

                // Next if a negated zone type is also specified to be assigned, fix the criteria to exclude clients associated
                // with a negated zone of that type.
                foreach (string strZoneType in lstNegatedZoneType)
                {
                    nZoneType = strZoneType.ToInteger();
                    strClause = string.Empty;

                    if (qc.HasValue(TBrQueryCriteriaCode.NegatedZones, nZoneType)
                        && lstNegatedZone.Count > 0
                        && lstNegatedZone.IndexOf(nZoneType.ToString()) > -1)
                    {
                        // Negated zones on an assigned type: the client must have a zone of that
                        // type that is not one of the negated zones.
                        strClause = "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id NOT IN ({0}) AND cz.zonetype_id = {1} )";

                        strCriteria = AndFormattedValues(strCriteria, strClause, IdListText(qc.GetValue(TBrQueryCriteriaCode.NegatedZones, nZoneType)), nZoneType.ToString());
                    }
                    else if (qc.HasValue(TBrQueryCriteriaCode.NegatedZones, nZoneType))
                    {
                        // Negated zones on a type not marked assigned: clients in any of those
                        // zones are excluded, while clients with no zone of that type still pass.
                        strClause = "bl.client_id          NOT IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) )";

                        strCriteria = AndFormattedValues(strCriteria, strClause, IdListText(qc.GetValue(TBrQueryCriteriaCode.NegatedZones, nZoneType)));
                    }
                    else if (lstNegatedZone.Count > 0 && lstNegatedZone.IndexOf(nZoneType.ToString()) > -1)
                    {
                        // Assigned with no negated zones: the same condition the previous loop
                        // adds for such a type.
                        strClause = "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zonetype_id = {0} )";
                        strCriteria = AndFormattedValues(strCriteria, strClause, nZoneType.ToString());
                    }
                }
            }

            // Cleanmup.
            lstZoneType = lstZoneType.DisposeObject();
            lstZone = lstZone.DisposeObject();
            lstNegatedZoneType = lstNegatedZoneType.DisposeObject();
            lstNegatedZone = lstNegatedZone.DisposeObject();

            return strCriteria;
        }

        /// <summary>
        /// GetFloatDateRangeSQL() -- Add SQL with placeholders for job/log dates. 
        /// Embbed this at the end of generated SQL.
        /// </summary>
        /// <param name="dtFromDateUTC"></param>
        /// <param name="dtToDateUTC"></param>
        /// <param name="nUtcOffset"></param>
        /// <param name="bUtcOffsetPlaceHolder">true= set the placeholder in the generated SQL</param>
        /// <returns></returns>
        protected static string GetFloatDateRangeSQL(DateTime dtFromDateUTC, DateTime dtToDateUTC, int nUtcOffset, bool bUtcOffsetPlaceHolder=false)
        {
            // Converts both UTC times with UTCDateTimeToSQLString and defers to the string
            // overload, so both overloads write the same text for the same instants.
            return GetFloatDateRangeSQL(dtFromDateUTC.UTCDateTimeToSQLString(), dtToDateUTC.UTCDateTimeToSQLString(), nUtcOffset, bUtcOffsetPlaceHolder);
        }

        protected static string GetFloatDateRangeSQL(string strFromDateUTC, string strToDateUTC, int nUtcOffset, bool bUtcOffsetPlaceHolder = false)
        {
            string strDateSql = null;

            // With the placeholder flag, the template with six variables is used, adding offset
            // and midnight lines. Otherwise only the two date variables are declared.
            if (bUtcOffsetPlaceHolder)
            {
                // The midnight offset is based off the date boundary hour option.
                int nOffsetMidnight = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DateBoundaryHour);

                // Boundary hours up to 12 become their negative, and later hours become 24 minus
                // the hour: 6 gives -6, 0 gives 0, 12 gives -12, and 20 gives 4.
                // UpdateFloatDateRangeSQL repeats this rule, so the two must change together.
                nOffsetMidnight = ((nOffsetMidnight <= 12) ? 0 : 24) - nOffsetMidnight;

                // Output lines in order: header, DECLARE, SELECT lines for from, to, offset and
                // midnight, then the closing comment.
                strDateSql = string.Format(uc_strDateRangeAndUtcOffsetTemplate,
                                           string.Format(uc_fstrDateRangeTop, BrGlobalVariables.Product.ProductNickname),
                                           gc_strDateFromPlaceholder, strFromDateUTC,
                                           gc_strDateToPlaceholder, strToDateUTC,
                                           gc_strUtcOffsetPlaceHolder, nUtcOffset,
                                           gc_strMidnightPlaceHolder, nOffsetMidnight,
                                           uc_strDateRangeEnd);

                // Logs the values written so the chosen range and offsets can be traced.
                Logger.LogInfo(string.Format("TBrSqlDbo.GetFloatDateRangeSQL() start={0}; end={1}; Utc-Offset={2}; Midnight={3}",
                                strFromDateUTC, strToDateUTC, nUtcOffset, nOffsetMidnight));
            }
            else
            {
                strDateSql = string.Format(uc_strDateRangeTemplate,
                                           string.Format(uc_fstrDateRangeTop, BrGlobalVariables.Product.ProductNickname),
                                           gc_strDateFromPlaceholder, strFromDateUTC,
                                           gc_strDateToPlaceholder, strToDateUTC,
                                           uc_strDateRangeEnd);

                Logger.LogInfo(string.Format("TBrSqlDbo.GetFloatDateRangeSQL() start={0}; end={1}", strFromDateUTC, strToDateUTC));
            }

            return strDateSql;
        }

        /// <summary>
        /// JoinsAssetTable() -- default initialization returns false. When the
        /// asset table is not joined, some clauses that reference the asset
        /// table can not be used.
        /// </summary>
        /// <returns></returns>
        protected virtual bool JoinsAssetTable()
        {
            // The default is false, so PriceLists and SLAProfiles filter through the clients
            // table. A derived class whose query joins asset can return true to filter on
            // bl.asset_id instead.
            return false;
        }

        /// <summary>
        /// Derived classes that have 'backupclientzone cz' in FROM clause can call this to minimize lookups.
        /// </summary>
        /// <returns></returns>
        protected void SetClientZoneInFrom(bool bClientZoneIncluded)
        {
            // Affects only the Zones and NegatedZones formats from QueryCriteriaString. The flag
            // stays as set for this object until set again.
            this.mv_bClientZoneInFrom = bClientZoneIncluded;
        }

        /// <summary>
        /// QueryCriteriaString()
        /// </summary>
        /// <param name="nCriteriaCode"></param>
        /// <param name="bNegated"></param>
        /// <returns></returns>
        public string QueryCriteriaString(TBrQueryCriteriaCode nCriteriaCode, bool bNegated)
        {
            string strFormat = string.Empty;
            string strColumn = string.Empty;
            // One negation flag flips the outer test of each format. The PriceLists and
            // SLAProfiles subqueries keep their inner IN and negate only the outer comparison.
            string strOper = bNegated ? "NOT IN" : "IN";

            switch (nCriteriaCode)
            {
                case TBrQueryCriteriaCode.ClientPriorities:
                    strColumn = "bl.priority";
                    break;
                case TBrQueryCriteriaCode.Clients:
                    strColumn = "bl.client_id";
                    break;
                case TBrQueryCriteriaCode.JobGroups:
                    strColumn = "bl.backupgroup_id";
                    break;
                case TBrQueryCriteriaCode.BackupLevelNames:
                case TBrQueryCriteriaCode.LevelNames:
                    strColumn = "bl.canonicallevelname";
                    break;
                case TBrQueryCriteriaCode.Libraries:
                    strColumn = "m.library_id";
                    break;
                case TBrQueryCriteriaCode.MediaServers:
                    strColumn = "m.mediaserver_id";
                    break;
                case TBrQueryCriteriaCode.Owners:
                    strColumn = "bl.owner_id";
                    break;
                case TBrQueryCriteriaCode.Products:
                    strColumn = "bl.product_id";
                    break;
                case TBrQueryCriteriaCode.Servers:
                    strColumn = "bl.server_id";
                    break;
                case TBrQueryCriteriaCode.PriceLists:
                    if (JoinsAssetTable())
                    {
                        // Example: PriceLists negated without the asset join gives bl.client_id
                        // NOT IN (SELECT cl.client_id FROM clients cl WHERE cl.pricelist_id IN
                        // ({0}) ), with {0} left for the caller.
                        strFormat = "bl.asset_id          " + strOper + " (SELECT a.asset_id FROM asset a WHERE a.pricelist_id IN ({0}) )";
                    }
                    else
                    {
                        strFormat = "bl.client_id          " + strOper + " (SELECT cl.client_id FROM clients cl WHERE cl.pricelist_id IN ({0}) )";
                    }
                    break;
                case TBrQueryCriteriaCode.SLAProfiles:
                    if (JoinsAssetTable())
                    {
                        strFormat = "bl.asset_id           " + strOper + " (SELECT a.asset_id FROM asset a WHERE a.slaprofile_id IN ({0}) )";
                    }
                    else
                    {
                        strFormat = "bl.client_id           " + strOper + " (SELECT cl.client_id FROM clients cl WHERE cl.slaprofile_id IN ({0}) )";
                    }
                    break;
                case TBrQueryCriteriaCode.ReportFromDate:
                    // The date codes return comparisons, not lists, and ignore bNegated. {0} must
                    // be a date expression, such as one of the placeholder variables.
                    strFormat = "bl.jobdatetime        >= {0}";
                    break;
                case TBrQueryCriteriaCode.ReportToDate:
                    strFormat = "bl.jobdatetime        < {0}";
                    break;
                // The zones are in the criteria gathering query so don't bother with zone types.
                case TBrQueryCriteriaCode.Zones:
                    // With cz already joined, the condition tests cz.zone_id directly; otherwise
                    // it goes through a subquery on backupclientzone. Like the dates, the zone
                    // formats ignore bNegated.
                    if (this.mv_bClientZoneInFrom)
                    {
                        strFormat = "cz.zone_id IN ({0})";
                    }
                    else
                    {
                        strFormat = "bl.client_id          IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) )";
                    }
                    break;
                case TBrQueryCriteriaCode.NegatedZones:
                    if (this.mv_bClientZoneInFrom)
                    {
                        strFormat = "cz.zone_id NOT IN ({0})";
                    }
                    else
                    {
                        strFormat = "bl.client_id          NOT IN (SELECT cz.client_id FROM backupclientzone cz WHERE cz.zone_id IN ({0}) )";
                    }
                    break;
                default:
                    // Codes with no case here, such as Search, yield an empty string.
                    strColumn = string.Empty;
                    break;
            }

            if (!String.IsNullOrEmpty(strColumn))
            {
                // Column codes share one format. Servers negated gives 'bl.server_id
                // NOT IN ({0})', with the placeholder kept for String.Format in
                // AndFormattedValues.
                strFormat = String.Format("{0}            {1}", strColumn, strOper) + " ({0})";
            }

            return strFormat;
        }

        /// <summary>
        /// SetReportError()
        /// </summary>
        /// <param name="nErrorCode"></param>
        /// <param name="strMessage"></param>
        protected void SetReportError(TBrErrorCodes nErrorCode, string strMessage, string strSQL=null)
        {
            string strError;

            // Only the Query code uses the SQL-specific messages; strSQL is ignored for every
            // other code.
            if (nErrorCode == TBrErrorCodes.Query)
            {
                if (!String.IsNullOrEmpty(strSQL))
                {
                    strError = string.Format(uc_strMsgSqlErrorStmt, strMessage, strSQL);
                }
                else
                {
                    strError = string.Format(uc_strMsgSqlError, strMessage);
                }
            }
            else
            {
                strError = string.Format(uc_strMsgError, strMessage);
            }

            // Hands the formatted error to the base class through SetError.
            SetError(new TBrError(nErrorCode, strError));
        }

        /// <summary>
        /// UpdateFloatDateRange
        /// </summary>
        /// <param name="dtFromDateUTC"></param>
        /// <param name="dtToDateUTC"></param>
        /// <returns></returns>
        public static string UpdateFloatDateRangeSQL(string strOrigSQL, DateTime dtFromDateUTC, DateTime dtToDateUTC, int nUtcOffset)
        {
            // Converts the times the same way GetFloatDateRangeSQL does, so rewritten values match
            // the form of newly generated ones.
            return UpdateFloatDateRangeSQL(strOrigSQL, dtFromDateUTC.UTCDateTimeToSQLString(), dtToDateUTC.UTCDateTimeToSQLString(), nUtcOffset);
        }

        public static string UpdateFloatDateRangeSQL(string strOrigSQL, string strFromDateUTC, string strToDateUTC, int nUtcOffset)
        {
            string      strUpdatedSql = strOrigSQL;
            // Split on CRLF only, which is the break the templates write.
            List<string> lstLines     = strOrigSQL.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
            int         nCurLine;

            try
            {
                // Start & End Dates must be embedded followed by UTC-Offset, followed by Data Boundary Hour
                if ((lstLines.Count >= 4) && lstLines[0].HasPrefix(uc_strDateCommentPattern))
                {
                    nCurLine = 2;

                    // Replace first date.
                    bool bFromLine = !lstLines[nCurLine].HasPrefix(uc_strDateCommentPattern);

                    if (bFromLine && lstLines[nCurLine].HasPrefix(uc_strDateLinePattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only a line that still holds an ODBC "={ts" literal or a CONVERT call is
                        // rewritten; a line already in the form "SELECT x = '...'" is left as it is.
                        int nEqual = lstLines[nCurLine].IndexOf("={ts");
                        if (nEqual < 0) nEqual = lstLines[nCurLine].IndexOf(" = CONVERT(");

                        if (nEqual >= 0)
                        {
                            // Keeps everything before the matched text and replaces the rest.
                            // Example: "SELECT @BR_UTC_DATE_FROM = CONVERT(datetime, 'old')"
                            // becomes "SELECT @BR_UTC_DATE_FROM = 'new'", with the new from date
                            // string.
                            lstLines[nCurLine] = string.Format("{0} = '{1}'", lstLines[nCurLine].Substring(0, nEqual), strFromDateUTC);
                        }
                    }

                    nCurLine++;

                    // Replace second date.
                    bool bToLine = bFromLine && !lstLines[nCurLine].HasPrefix(uc_strDateCommentPattern);

                    if (bToLine && lstLines[nCurLine].HasPrefix(uc_strDateLinePattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        int nEqual = lstLines[nCurLine].IndexOf("={ts");
                        if (nEqual < 0) nEqual = lstLines[nCurLine].IndexOf(" = CONVERT(");

                        if (nEqual >= 0)
                        {
                            lstLines[nCurLine] = string.Format("{0} = '{1}'", lstLines[nCurLine].Substring(0, nEqual), strToDateUTC);
                        }
                    }

                    nCurLine++;

                    // Replace UTC offset.
                    bool bOffsetLine = bToLine && !lstLines[nCurLine].HasPrefix(uc_strDateCommentPattern);

                    if (bOffsetLine && lstLines[nCurLine].HasPrefix(uc_strDateLinePattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The offset line is split at its first '='. The variable name is kept,
                        // and the value is replaced by the caller's offset in quotes, whatever
                        // form the old value had.
                        int nEqual = lstLines[nCurLine].IndexOf("=");

                        if (nEqual >= 0)
                        {
                            lstLines[nCurLine] = string.Format("{0} = '{1}'", lstLines[nCurLine].Substring(0, nEqual), nUtcOffset);
                        }
                    }

                    nCurLine++;

                    // Replace night boundary offset.
                    if (bOffsetLine && !lstLines[nCurLine].HasPrefix(uc_strDateCommentPattern) && lstLines[nCurLine].HasPrefix(uc_strDateLinePattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        int nEqual = lstLines[nCurLine].IndexOf("=");

                        if (nEqual >= 0)
                        {
                            // The midnight value is recomputed from the current DateBoundaryHour
                            // option rather than kept from the old SQL. It uses the same rule as
                            // GetFloatDateRangeSQL: 20 gives 4, and 6 gives -6.
                            int nOffsetMidnight = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DateBoundaryHour);

                            if (nOffsetMidnight <= 12)
                            {
                                nOffsetMidnight = 0 - nOffsetMidnight;
                            }
                            else
                            {
                                nOffsetMidnight = 24 - nOffsetMidnight;
                            }

                            lstLines[nCurLine] = string.Format("{0} = '{1}'", lstLines[nCurLine].Substring(0, nEqual), nOffsetMidnight);
                        }
                    }
                }
            }
            finally
            {
                // Rejoins with CRLF. Lines that were not rewritten come back as they were, so
                // input without a date block returns the same text.
                strUpdatedSql = string.Join("\r\n", lstLines);

                lstLines.Clear();
            }

            return strUpdatedSql;
        }

        /// <summary>
        /// WaitSqlQuery()
        /// </summary>
        /// <returns></returns>
        public IBrQuery WaitSqlQuery()
        {
            // Disposes the previous query before connecting a new one, so any IBrQuery obtained
            // earlier from this object should not be used after this call.
            mv_brLastQuery = mv_brLastQuery.DisposeObject();
            // The shared factory's WaitQueryConnect supplies the new query, which is also what
            // GetLastSqlQuery returns afterwards.
            mv_brLastQuery = DbSessionFactory().WaitQueryConnect();

            return mv_brLastQuery;
        }

        /// <summary>
        /// WaitSqlQuery()
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public IBrQuery WaitSqlQuery(string sql)
        {
            IBrQuery qry = WaitSqlQuery();
            // Only sets the text; running the query is left to the caller.
            qry.SQL = sql;

            return qry;
        }

        /// <summary>
        /// WaitSqlQuery()
        /// </summary>
        /// <param name="sqlPackage"></param>
        /// <returns></returns>
        public IBrQuery WaitSqlQuery(TSQLPackage sqlPackage)
        {
            IBrQuery qry = WaitSqlQuery();
            // Same as the string overload, but assigns a package instead of plain SQL text.
            qry.SQLPackage = sqlPackage;

            return qry;
        }
    }
}
