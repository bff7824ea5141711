/*
 * Builds and maintains the SQLite row index behind a paged, sortable, filterable and groupable
 * report grid. The request carries the grid's sort, filter, footer and grouping settings.
 * GetCriteria turns those settings into a signature string. UpdatePageIndex compares that
 * signature and the ReportData row count with the stored ReportStatus, and rebuilds only when they
 * differ. A rebuild rewrites reportDataIndex, plus expandedGroups and reportDataGroups for
 * grouping and reportDataSummary for footers, then returns a status whose SelectQuery reads the
 * grid rows; in most paths those rows are windowed by index_id through @minRow and @maxRow.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SharedCommon;
using System.Data.SQLite;
using System.Web.Script.Serialization;
using Common.Extensions;
using Common;

namespace TormeVan
{
    /// <summary>
    /// Holds one grid request. The lowercase property names are the shape the request is bound
    /// from, and ScriptIgnore on GroupingView.ColumnInfo keeps that property out of
    /// JavaScriptSerializer output.
    /// </summary>
    public class ReportGridRequest
    {
        /// <summary>
        /// Prefix on every footer aggregate column alias. For example, footerOp "Sum" on column
        /// Amount yields the column [_agg:sum:Amount] in reportDataSummary or reportDataGroups.
        /// </summary>
        public const string const_SummaryPrefix = "_agg:";
        /// <summary>
        /// Prefix for the companion count columns added beside avg, ipmax and jtavg footers. For
        /// example, an avg footer on Amount also produces [_count:Amount].
        /// </summary>
        public const string const_CountPrefix = "_count:";

        public string selectQuery { get; set; }
        public Guid windowGuid { get; set; }
        public Guid reportGuid { get; set; }
        public string instanceID { get; set; }
        public Guid cacheGuid { get; set; }
        public long page { get; set; }
        public long rows { get; set; }
        public long totalrows { get; set; }

        public SelectionRequest selection { get; set; }
        /// <summary>
        /// Sort list, which may name several comma-separated columns, each optionally followed by
        /// asc or desc. UpdatePageIndex appends sord to the whole string before splitting, so "Name
        /// asc, Date" with sord "desc" becomes the two entries "Name asc" and " Date desc".
        /// </summary>
        public string sidx { get; set; }
        public string sord { get; set; }
        /// <summary>
        /// Footer aggregate requests. Only entries whose colName is a report column produce SQL. A
        /// non-blank footerGroupId must also be a report column, or UpdatePageIndex throws before
        /// building anything.
        /// </summary>
        public FooterItem[] summary { get; set; }
        /// <summary>
        /// Single-level grouping with per-column aggregate operators. It is used only when sidx is
        /// set and no groupingViews are present.
        /// </summary>
        public GroupByParamsView group { get; set; }
        /// <summary>
        /// Multi-level expandable grouping. Array order is nesting order, with index 0 as the
        /// outermost level. The same order defines the columns of the expandedGroups table.
        /// </summary>
        public GroupingView[] groupingViews { get; set; }

        /// <summary>
        /// _filterCriteria caches the WHERE fragment built by GetFilterCriteria. The cache ignores
        /// the alias passed on later calls, and every caller in this class passes "rd".
        /// </summary>
        private GridFilterWebUi _filters = null;
        private string _filterCriteria = null;
        public GridFilterWebUi filters
        {
            get
            {
                return _filters;
            }
            set
            {
                // Clearing the cache before assigning makes the next GetFilterCriteria call
                // rebuild the fragment from the new filter instead of returning the old one.
                _filterCriteria = null;
                _filters = value;
            }
        }

        /// <summary>
        /// Returns the filter as a SQL boolean expression, computing it once per filters
        /// assignment. The result is spliced directly after WHERE in every rebuild query and is
        /// also the first part of the GetCriteria signature.
        /// </summary>
        public string GetFilterCriteria(string alias)
        {
            if (_filterCriteria == null)
            {
                // Both a null filter and blank output fall through to the tautology below, so
                // "WHERE {criteria}" always stays valid SQL.
                _filterCriteria = (filters == null ? string.Empty : filters.ToString(alias)).Trim();
                if (String.IsNullOrWhiteSpace(_filterCriteria))
                {
                    _filterCriteria = "(1=1)";
                }
                // When the text contains a not-equal test on the Error Codes column, the last
                // character is removed and " OR rd.[Error Codes] IS NULL)" is appended in its
                // place. Rows whose value is NULL then pass too; a plain <> comparison with NULL
                // is never true in SQL. The next check does the same for Error Sets.
                if (_filterCriteria.Contains("rd.[Error Codes]  <>"))
                    _filterCriteria = _filterCriteria.Substring(0, _filterCriteria.Length - 1) + " OR rd.[Error Codes] IS NULL)";
                if (_filterCriteria.Contains("rd.[Error Sets]  <>"))
                    _filterCriteria = _filterCriteria.Substring(0, _filterCriteria.Length - 1) + " OR rd.[Error Sets] IS NULL)";
            }
            return _filterCriteria;
        }

        /// <summary>
        /// Builds a signature of everything that decides which rows are indexed and in what order.
        /// UpdatePageIndex compares it with the Criteria stored by the last rebuild. Paging values
        /// are not part of it, so moving to another page alone never rebuilds. For example, no
        /// filter, sidx "Name" and sord "asc" give "(1=1):si:Name:soa:Name".
        /// </summary>
        public string GetCriteria()
        {
            StringBuilder criteriaDescription = new StringBuilder(string.Empty);

            criteriaDescription.Append(GetFilterCriteria("rd"));

            if (!String.IsNullOrEmpty(sidx))
            {
                criteriaDescription.Append(":si:");
                criteriaDescription.Append(sidx.Trim());
            }

            if (!String.IsNullOrEmpty(sord))
            {
                criteriaDescription.Append(":so");
                // Any sord other than "asc", compared case-insensitively, is recorded as "d".
                criteriaDescription.Append(sord.Equals("asc", StringComparison.InvariantCultureIgnoreCase) ? "a" : "d");
                criteriaDescription.Append(":");
                criteriaDescription.Append(sidx.Trim());
            }

            // Each grouping level contributes its groupBy text when set and its groupCol
            // otherwise, followed by ';'. A change in level order therefore changes the signature.
            if (groupingViews.IsNotNullAndAny())
            {
                criteriaDescription.Append(":gv:");
                foreach (GroupingView gvThis in groupingViews)
                {
                    if (String.IsNullOrWhiteSpace(gvThis.groupBy))
                    {
                        criteriaDescription.Append(gvThis.groupCol.Trim()).Append(";");
                    }
                    else
                    {
                        criteriaDescription.Append(gvThis.groupBy.Trim()).Append(";");
                    }
                }
            }

            if (group != null)
            {
                criteriaDescription.Append(":g:");
                if (String.IsNullOrWhiteSpace(group.groupBy))
                {
                    criteriaDescription.Append(group.groupCol.Trim()).Append(";");
                }
                else
                {
                    criteriaDescription.Append(group.groupBy.Trim()).Append(";");
                }
            }

            return criteriaDescription.ToString();
        }

        /// <summary>
        /// True as soon as any grouping level carries at least one expansion change. Such requests
        /// must skip the cache check, because expand and collapse edits alter expandedGroups while
        /// leaving the signature unchanged.
        /// </summary>
        public bool HasExpansionChanges()
        {
            bool bRet = false;
            if (groupingViews.IsNotNullAndAny())
            {
                foreach (GroupingView gvThis in groupingViews)
                {
                    if (gvThis.expansionChanges.IsNotNullAndAny())
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Rebuilds the index tables for this request, or returns the loaded status unchanged when
        /// nothing relevant moved. Steps run in a fixed order. First the cache check, then
        /// validation of grouping and footer column names before any of them is written into
        /// bracketed SQL identifiers. Then the index rebuild for one of four paths (multi-level
        /// groups, single group, plain sort, no sort), then the numRecords refresh, then footers,
        /// and finally SelectQuery and Criteria.
        /// </summary>
        public ReportStatus UpdatePageIndex(System.Data.SQLite.SQLiteConnection db, global::Entities.Reports.Report report)
        {
            ReportStatus cacheStatus = new ReportStatus(db);
            // Captured before any rebuild. Only a status that was Ready at entry gets the new
            // signature saved at the end.
            var oldCacheStatus = cacheStatus.LoadCacheStatus;
            // Current ReportData row count. Below it is compared with NumRecords, which each
            // rebuild sets from changes() through reportStatus; any mismatch forces a rebuild.
            int prevNumRecords = 0;
            using (var prevNumCmd = db.CreateCommand())
            {
                prevNumCmd.CommandText = "SELECT COUNT(*) FROM ReportData";
                using (var reader = prevNumCmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        prevNumRecords = reader.GetInt32(0);
                    }
                }
            }
            var criteria = GetCriteria();
            // Reuses the cache only when all four conditions hold: there are no expansion edits,
            // the signature matches by ordinal comparison, the row counts match, and the report is
            // not the IgnoredClientsDrilldown report, which is rebuilt on every call.
            if (!HasExpansionChanges() && string.Compare(cacheStatus.Criteria, criteria) == 0 && prevNumRecords == cacheStatus.NumRecords && report.GUID != SharedCommon.Constants.ReportGUIDs.IgnoredClientsDrilldown)
            {
                return cacheStatus;
            }

            var columns = Utils.GetOrderedColumns(db, report?.SharedMetadataXml);
            // Keyed by exact column name with the default comparer. A duplicate column name would
            // make ToDictionary throw here.
            var columnByName = columns.ToDictionary(col => col.Name);
            // Takes this shortcut when there is at most one column and one of them has a name
            // starting with "error" in any case. Criteria is not saved on this path, so the next
            // call evaluates the cache check again.
            if (columns.Count <= 1 && columns.Any(ci => ci.Name.ToLowerInvariant().StartsWith("error")))
            {
                // We don't need an index.  We can just return all 1 row.
                cacheStatus.SelectQuery = "SELECT * FROM reportData rd";
                cacheStatus.TotalRecords = 1;
                cacheStatus.NumRecords = 1;
                return cacheStatus;
            }

            // Validation set, compared case-insensitively. The same groupCol, group.groupCol and
            // footerGroupId values are later written into SQL inside brackets.
            var knownColumns = new HashSet<string>(columns.Select(col => col.Name), StringComparer.OrdinalIgnoreCase);
            if (groupingViews.IsNotNullAndAny())
            {
                foreach (GroupingView gvThis in groupingViews)
                {
                    // Every grouping level must name an existing column. A null groupCol throws as
                    // well.
                    if (gvThis.groupCol == null || !knownColumns.Contains(gvThis.groupCol))
                    {
                        throw new Exception(string.Format("Invalid group column '{0}'.", gvThis.groupCol));
                    }
                }
            }
            // Unlike the grouping levels, the single group's column may be blank; only a non-blank
            // unknown name throws.
            if (group != null && !string.IsNullOrWhiteSpace(group.groupCol) && !knownColumns.Contains(group.groupCol))
            {
                throw new Exception(string.Format("Invalid group column '{0}'.", group.groupCol));
            }
            if (summary.IsNotNullAndAny())
            {
                foreach (var so in summary)
                {
                    if (!string.IsNullOrWhiteSpace(so.footerGroupId) && !knownColumns.Contains(so.footerGroupId))
                    {
                        throw new Exception(string.Format("Invalid footer group column '{0}'.", so.footerGroupId));
                    }
                }
            }

            // Produces the SQL text CHAR(8203). Besides the uses the note describes, IFNULL with
            // this marker makes a NULL group value equal to itself in joins and comparisons, which
            // plain NULL = NULL never is.
            string nullReplacement = "CHAR(" + (int)"\u200B"[0] + ")"; // We concat in a UNICODE ZERO WIDTH SPACE character.  Usually as a separator but occasionally to make all strings non-null by concating it in-front of strings and removing it when fetching the actual string values back.  WE assume this will not be used in real data

            StringBuilder columnSelect = new StringBuilder();
            // Selects every in-use column except the special ones. Columns used as grouping levels
            // are wrapped in IFNULL, giving for example "IFNULL(rd.[Region], CHAR(8203)) AS
            // [Region],rd.[Amount] AS [Amount]".
            columnSelect.Append(columns
                .Where(col => col.InUse && !col.Name.IsOneOf(true, Utils.ReportData_SpecialColumns))
                .Select(col =>
                {
                    if (groupingViews.IsNotNullAndAny() && groupingViews.Any(gv => gv.groupCol.Equals(col.Name, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        return string.Format("IFNULL(rd.[{0}], {1}) AS [{0}]", col.Name, nullReplacement);
                    }
                    else
                    {
                        return string.Format("rd.[{0}] AS [{0}]", col.Name);
                    }
                }).ToSeries(","));

            // Default page query. It joins the index to the data and keeps index_id between
            // @minRow and @maxRow, where a NULL parameter removes that bound. Ordering by index_id
            // returns rows in the order the rebuild inserted them into reportDataIndex.
            var cridSelect = string.Format(@"
                SELECT rd.{1}, rd.{2}, {0}
                FROM reportDataIndex    ri
                JOIN reportData         rd ON rd.{1} = ri.{1}
                WHERE   ((@minRow IS NULL) OR (ri.index_id >= @minRow))
                AND     ((@maxRow IS NULL) OR (ri.index_id <= @maxRow))
                ORDER BY index_id
            ", columnSelect, "__reportdataId", "__sel");


            string footerSelect = string.Empty;
            if (summary.IsNotNullAndAny())
            {
                // Footers whose colName is not a report column are silently dropped. The rest
                // become comma-separated aggregate expressions evaluated over the filtered rows.
                footerSelect = summary
                    .Where(so => columnByName.ContainsKey(so.colName))
                    .Select(so =>
                    {
                        string footerValue = string.Empty;
                        // Matching is case-insensitive, and any operator not listed throws.
                        switch (so.footerOp.ToLowerInvariant())
                        {
                            // Distinct count over footerGroupId when it is set and over colName
                            // otherwise, negative values included.
                            case "countall":
                                string countColName = string.IsNullOrWhiteSpace(so.footerGroupId) ? so.colName : so.footerGroupId;
                                footerValue = string.Format("COUNT(DISTINCT rd.[{1}])", so.footerOp, countColName);
                                break;
                            case "maxall":
                            case "minall":
                            case "avgall":
                            case "sumall":
                                // The operator name itself is emitted as the SQL function, for
                                // example "sumall(rd.[Amount])". The connection must therefore
                                // provide a function of that name, and negative values are
                                // included.
                                footerValue = string.Format("{0}(rd.[{1}])", so.footerOp, so.colName);
                                break;
                            case "count":
                                string colName = string.IsNullOrWhiteSpace(so.footerGroupId) ? so.colName : so.footerGroupId;
                                // Counts distinct non-negative values only, so negative entries
                                // drop out of the count.
                                footerValue = string.Format("COUNT(DISTINCT CASE WHEN rd.[{1}] >= 0 THEN rd.[{1}] ELSE NULL END)", so.footerOp, colName);
                                break;
                            case "ipmax":
                            case "max":
                            case "min":
                            case "avg":
                            case "sum":
                                string op = so.footerOp;
                                // ipmax is computed as a plain max over non-negative values. The
                                // REAL cast makes avg and sum floating point even on integer
                                // columns.
                                if (so.footerOp.ToLowerInvariant() == "ipmax") {
                                    op = "max";
                                }
                                footerValue = string.Format("{0}(CASE WHEN rd.[{1}] >= 0 THEN CAST(rd.[{1}] AS REAL) ELSE NULL END)", op, so.colName);
                                break;
                            case "maxoffootergroupid":
                                string sqlOp = "max";
                                // Aggregates the footerGroupId column when it is set, yet the
                                // alias below still uses colName and the name max.
                                string footerColName = string.IsNullOrWhiteSpace(so.footerGroupId) ? so.colName : so.footerGroupId;
                                footerValue = string.Format("{0}(CASE WHEN rd.[{1}] >= 0 THEN rd.[{1}] ELSE NULL END)", sqlOp, footerColName);
                                break;
                            case "sumoffootergroupid":
                                sqlOp = "sum";
                                footerColName = string.IsNullOrWhiteSpace(so.footerGroupId) ? so.colName : so.footerGroupId;
                                footerValue = string.Format("{0}(CASE WHEN rd.[{1}] >= 0 THEN rd.[{1}] ELSE NULL END)", sqlOp, footerColName);
                                break;
                            case "jtavg":
                                // Averages only values in [0, 2). For example, the values 0, 1, 1,
                                // 5 and -1 give avg(0, 1, 1) = 0.667.
                                footerValue = string.Format("{0}(CASE WHEN rd.[{1}] >= 0 AND rd.[{1}] < 2 THEN rd.[{1}] ELSE NULL END)", "avg", so.colName);
                                break;
                            default:
                                throw new Exception(string.Format("Invalid footer operator '{0}'.", so.footerOp));
                        }

                        // Create an unique identifier for this column/footerOp
                        string footerOp = so.footerOp.ToLowerInvariant();
                        // The two of-footer-group operators are renamed to max and sum for the
                        // alias only, so "MaxOfFooterGroupId" on Total yields [_agg:max:Total].
                        if (footerOp == "maxoffootergroupid")
                        {
                            footerOp = "max";
                        }
                        else if (footerOp == "sumoffootergroupid")
                        {
                            footerOp = "sum";
                        }
                        // If footer value is avg, sum, avgall, sumall or jtavg round it to the requested precision.
                        string lowerFooterOp = so.footerOp.ToLowerInvariant();
                        // Rounding applies only when footerPrecision parses as an integer. For
                        // example, "2" turns avg(...) into round(avg(...),2), while a blank or
                        // non-numeric value leaves the aggregate unrounded.
                        if (lowerFooterOp == "avgall" || lowerFooterOp == "sumall" || lowerFooterOp == "avg" || lowerFooterOp == "sum" || lowerFooterOp == "jtavg")
                        {
                            int precision;
                            if (int.TryParse(so.footerPrecision, out precision))
                                footerValue = string.Format("round({0},{1})", footerValue, precision);
                        }
                        footerValue += string.Format(" AS [{0}{1}:{2}]", const_SummaryPrefix, footerOp, so.colName);

                        footerOp = so.footerOp.ToLowerInvariant();
                        switch (footerOp)
                        {
                            case "avg":
                            case "ipmax":
                                // The count of non-negative values beside avg and ipmax gives the
                                // number of values that fed the aggregate. The jtavg variant below
                                // counts only values in [0, 2).
                                footerValue += string.Format(", COUNT(CASE WHEN rd.[{1}] >= 0 THEN rd.[{1}] ELSE NULL END) AS [{0}{1}]", const_CountPrefix, so.colName);
                                break;
                            case "jtavg":
                                footerValue += string.Format(", COUNT(CASE WHEN rd.[{1}] >= 0 AND rd.[{1}] < 2 THEN rd.[{1}] ELSE NULL END) AS [{0}{1}]", const_CountPrefix, so.colName);
                                break;
                        }
                        return footerValue;
                    }).ToSeries(", ");
            }


            //-----------------------------
            // GroupBy columns
            //-----------------------------
            string groupCols = string.Empty;
            string groupOpCols = string.Empty;
            if (summary.IsNotNullAndAny())
            {
                // Collects the distinct footerGroupId columns of footers other than the two
                // of-footer-group ones. When any exist, footers are computed over a subquery with
                // one row per group key.
                groupCols = summary.Where(so => columnByName.ContainsKey(so.colName) && !string.IsNullOrWhiteSpace(so.footerGroupId) &&
                                                so.footerOp.ToLowerInvariant() != "maxoffootergroupid" && so.footerOp.ToLowerInvariant() != "sumoffootergroupid")
                                                .Select(so => string.Format("[{0}]", so.footerGroupId)).Distinct().ToSeries(", ");
                if (!string.IsNullOrEmpty(groupCols))
                {
                    // In that subquery each footer column keeps MAX of its values per group. For
                    // example, a sum footer on Amount grouped by OrderId adds each order's amount
                    // once, no matter how many rows the order has.
                    groupOpCols = summary.Where(so => columnByName.ContainsKey(so.colName)).Select(so =>
                    {
                        return string.Format("MAX([{0}]) AS [{0}]", so.colName);
                    }).ToSeries(", ");
                }
            }

            // One command is reused for the DDL and index statements below, and CommandText is
            // replaced before each execution.
            using (var command = db.CreateCommand())
            {
                var filterCriteria = GetFilterCriteria("rd");

                if (!string.IsNullOrWhiteSpace(sidx))
                {
                    // Splits the combined sort text and drops entries without a column name, such
                    // as a bare "asc".
                    List<SortColumn> orderByColumns = (sidx + " " + sord).Split(',').Select(sc => new SortColumn(sc))
                        .Where(sc => sc.IsValid).ToList();

                    // Keeps only entries whose name equals a report column exactly, using a
                    // case-sensitive comparison.
                    orderByColumns.RemoveAll(sc => !columns.Any(col => col.Name == sc.ColumnName));

                    //-----------------------------
                    // Sort based on sort columns
                    //-----------------------------
                    string orderByStr = "";
                    if (orderByColumns.Count > 0)
                    {
                        // A single group column that is missing from the sort is placed first,
                        // ascending, so rows of one group stay together. IsSpecified false keeps
                        // GetResultsSortBy from treating it as a user choice.
                        if (group != null && !string.IsNullOrWhiteSpace(group.groupCol))
                        {
                            if (!orderByColumns.Any(sc => string.Compare(group.groupCol, sc.ColumnName, true) == 0))
                            {
                                orderByColumns.Insert(0, new SortColumn(group.groupCol + " asc") { IsSpecified = false });
                            }
                        }
                        // Produces, for example, "rd.[Region] COLLATE NOCASE ASC,rd.[Amount]
                        // COLLATE NOCASE DESC".
                        orderByStr = orderByColumns.Select(sc => string.Format("rd.[{0}] COLLATE NOCASE {1}", sc.ColumnName, sc.IsAssending ? "ASC" : "DESC")).ToSeries(",");

                        //-----------------------------
                        // Add an index on the column we are sorting on for faster results.
                        //-----------------------------
                        command.CommandType = System.Data.CommandType.Text;
                        // Names the index from the length and hash code of the ordering text. IF
                        // NOT EXISTS lets a repeated sort reuse the index. Stripping "rd." leaves
                        // bare bracketed column names, which CREATE INDEX on reportData requires.
                        command.CommandText = string.Format("CREATE INDEX IF NOT EXISTS [reportData_{0}_{1}] ON reportData({2});", orderByStr.Length, orderByStr.GetHashCode(), orderByStr.Replace("rd.[", "["));
                        command.ExecuteNonQuery();
                    }

                    // Multi-level grouping is reached only inside the sidx branch. With no sort
                    // text, the final else path indexes rows in id order without grouping.
                    if (groupingViews.IsNotNullAndAny())
                    {
                        foreach (var gv in groupingViews)
                        {
                            ColumnInfo ci;
                            // Attaches each level's column metadata so ConvertValue and
                            // CreateSQLiteParameter can convert text values to that column's
                            // SQLite type.
                            if (columnByName.TryGetValue(gv.groupCol, out ci))
                            {
                                gv.ColumnInfo = ci;
                            }
                        }
                        //-----------------------------
                        // Group values that have been modified by hand.
                        //-----------------------------
                        {
                            // expandedGroups holds one row per expanded group path, with one
                            // column per level in grouping order. ExpandAll writes NULL into
                            // levels deeper than the one expanded.
                            var groupTable = new SQLiteTable(db, "expandedGroups");
                            // The table is dropped and recreated when its columns no longer match
                            // the levels by name and position. All stored expansion state is lost
                            // when that happens.
                            if (GroupingOrderChanged(groupTable.Columns.ToArray(), groupingViews) ||
                                groupingViews.Any(gv => !groupTable.ColumnsByName.ContainsKey(gv.groupCol)))
                            {
                                string groupColumnCreateSql = groupingViews.Select(gv => "[" + gv.groupCol + "] text").ToSeries(",");
                                string expandedGroupKeys = groupingViews.Select(gv => "[" + gv.groupCol + "]").ToSeries(",");
                                command.CommandType = System.Data.CommandType.Text;
                                command.CommandText = string.Format(@"
                                    DROP TABLE IF EXISTS expandedGroups;
                                    CREATE TABLE expandedGroups ( {0}, PRIMARY KEY ( {1} ) );
                                ", groupColumnCreateSql, expandedGroupKeys);
                                command.ExecuteNonQuery();
                            }

                            {
                                using (var deleteExCommand = db.CreateCommand())
                                using (var deleteCollapsed = db.CreateCommand())
                                {
                                    // Creates one parameter per level, named @value0, @value1 and
                                    // so on, with SourceColumn set to that level's column.
                                    var @params = groupingViews.Select((gv, idx) => gv.CreateSQLiteParameter(string.Format("@value{0}", idx), gv.groupCol)).ToList();
                                    // For two levels this gives "@value0 AS [Region], @value1 AS
                                    // [City]".
                                    var expandedValueSelect = @params.Select(pv => string.Format("{0} AS [{1}]", pv.ParameterName, pv.SourceColumn)).ToSeries(", ");
                                    // A NULL parameter matches any value in its column, so the
                                    // condition selects a group together with every path beneath
                                    // it.
                                    var expandedValueEqualify = @params.Select(pv => string.Format("(({0} IS NULL) OR ([{1}] = {0}))", pv.ParameterName, pv.SourceColumn)).ToSeries(" AND ");

                                    deleteExCommand.CommandType = System.Data.CommandType.Text;
                                    deleteExCommand.CommandText = string.Format(@"
                                INSERT INTO expandedGroups
                                SELECT {0}
                                WHERE NOT EXISTS (SELECT 1 FROM expandedGroups WHERE {1});
                            ", expandedValueSelect, expandedValueEqualify);

                                    deleteCollapsed.CommandType = System.Data.CommandType.Text;
                                    deleteCollapsed.CommandText = string.Format("DELETE FROM expandedGroups WHERE {0};", expandedValueEqualify);

                                    // The same parameter objects go into both commands, so setting
                                    // a Value once below affects the insert and the delete alike.
                                    foreach (var pv in @params)
                                    {
                                        deleteExCommand.Parameters.Add(pv);
                                        deleteCollapsed.Parameters.Add(pv);
                                    }


                                    // Because values for the groups have been changed by hand, we need to make changes to the underluying string
                                    // That will affect the query until the next time they group a column.
                                    for (int groupIdx = 0; groupIdx < groupingViews.Length; groupIdx++)
                                    {
                                        var gv = groupingViews[groupIdx];
                                        if (gv.expansionChanges != null)
                                        {
                                            // ExpandAll on level groupIdx inserts every distinct
                                            // path of levels 0 to groupIdx that is not already
                                            // stored, with NULL in deeper levels. For groupIdx >
                                            // 0, the join limits the insert to parents whose path
                                            // is already in expandedGroups.
                                            if (gv.expansionChanges.Any(xc => xc.changes == ExpansionChangeSettings.ExpandAll))
                                            {
                                                // All we need to do is go 1 more grouping deeper and expand everything.  It will automatically get taken care
                                                // of when we excute the UpdatePageIndex
                                                // We could put this recusion in the reportDataGroup, but then we would just be doing the same query again except collapsing everything that was expanded

                                                var groupSel = groupingViews.Select((sgv, idx) => idx <= groupIdx ? string.Format("{0} AS [{1}]", sgv.GetGroupSelect("rd"), sgv.groupCol) : string.Format("NULL AS [{0}]", sgv.groupCol)).ToSeries(",");
                                                var joinClause = string.Empty;
                                                if (groupIdx > 0)
                                                {
                                                    var joinGroup = groupingViews.Take(groupIdx).Select(sgv => string.Format("({0} = {1})", sgv.GetGroupBy("xg"), sgv.GetGroupBy("rd"))).ToSeries(" AND ");
                                                    joinClause = "JOIN expandedGroups xg ON " + joinGroup;
                                                }
                                                var groupByCols = groupingViews.Take(groupIdx + 1).Select(sgv => sgv.GetGroupBy("rd")).ToSeries(",");
                                                // The WHERE clause skips paths already stored at
                                                // exactly this depth, meaning equal shallower values
                                                // and a NULL deeper column.
                                                var whereClause = groupingViews.Select((sgv, idx) => idx <= groupIdx ? string.Format("({0} = {1})", sgv.GetGroupBy("cg"), sgv.GetGroupBy("rd")) : string.Format("({0} IS NULL)", sgv.GetGroupBy("cg"))).ToSeries(" AND ");

                                                command.CommandType = System.Data.CommandType.Text;
                                                command.CommandText = string.Format(@"
                                            INSERT INTO expandedGroups
                                            SELECT {0}
                                            FROM reportData rd
                                            {1}
                                            WHERE NOT EXISTS (SELECT 1 FROM expandedGroups cg WHERE {2})
                                            GROUP BY {3}
                                        ", groupSel, joinClause, whereClause, groupByCols);
                                                command.ExecuteNonQuery();
                                            }
                                            else if (gv.expansionChanges.Any(xc => xc.changes == ExpansionChangeSettings.CollapseAll))
                                            {
                                                // CollapseAll on the outermost level empties the
                                                // table. On a deeper level it deletes only rows that
                                                // have a value at that level, leaving the expansions
                                                // of the levels above.
                                                if (groupIdx <= 0)
                                                {
                                                    command.CommandType = System.Data.CommandType.Text;
                                                    command.CommandText = "DELETE FROM expandedGroups";
                                                    command.ExecuteNonQuery();
                                                }
                                                else
                                                {
                                                    command.CommandText = string.Format("DELETE FROM expandedGroups WHERE [{0}] IS NOT NULL;", gv.groupCol);
                                                    command.ExecuteNonQuery();
                                                }
                                                // We have to clear all the values that are lower.
                                            }
                                            else
                                            {
                                                // Handles individual Expand and Collapse edits. Each
                                                // values array gives a group path starting at the
                                                // outermost level.
                                                foreach (var tableGroup in gv.expansionChanges)
                                                {
                                                    if (tableGroup.values.IsNotNullAndAny())
                                                    {
                                                        for (int i = 0; i < @params.Count; i++)
                                                        {
                                                            if (i < tableGroup.values.Length)
                                                            {
                                                                // The marker character is stored unchanged, while
                                                                // other values are converted to the level's column
                                                                // type. Levels beyond the supplied values get null.
                                                                @params[i].Value = tableGroup.values[i] == "\u200B" ? "\u200B" : groupingViews[i].ConvertValue(tableGroup.values[i]);
                                                            }
                                                            else
                                                            {
                                                                @params[i].Value = null;
                                                            }
                                                            // A null value is replaced by an empty string typed
                                                            // as String. The "IS NULL" wildcard therefore does
                                                            // not apply to it in the insert command.
                                                            if (@params[i].Value == null)
                                                            {
                                                                @params[i].DbType = System.Data.DbType.String;
                                                                @params[i].Value = "";
                                                            }
                                                        }
                                                        switch (tableGroup.changes)
                                                        {
                                                            case ExpansionChangeSettings.Expand:
                                                                deleteExCommand.ExecuteNonQuery();
                                                                break;
                                                            case ExpansionChangeSettings.Collapse:
                                                                // For Collapse, the condition is rebuilt so empty
                                                                // levels match every row. For example, values
                                                                // ["East"] on two levels produce a condition that
                                                                // deletes East and every East/City expansion.
                                                                expandedValueEqualify = @params.Select(pv => pv.Value != null && !string.IsNullOrEmpty(pv.Value.ToString()) ? string.Format("(({0} IS NULL) OR ([{1}] = {0}))", pv.ParameterName, pv.SourceColumn) : "(1=1)").ToSeries(" AND ");
                                                                deleteCollapsed.CommandText = string.Format("DELETE FROM expandedGroups WHERE {0};", expandedValueEqualify);
                                                                deleteCollapsed.ExecuteNonQuery();
                                                                break;
                                                            default:
                                                                // Only Expand and Collapse can reach this switch,
                                                                // because lists containing ExpandAll or CollapseAll
                                                                // took the earlier branches. A NoAdjustments entry
                                                                // that carries values throws.
                                                                throw new Exception(string.Format("Expansion change values specified with invalid change settings of '{0}'.", tableGroup.changes.ToString()));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Build the columns for both the group by and the "Expanded Row Columns"
                            // For the xg, we outer join based on the group columns.  Then our case will
                            // pass thru the NULL.  If the columns match, then the mulitple groups that didn't
                            // expand will combine and the multiple groups that have expanded, but are the same will combine.
                            // The distinction is the other columns, and that's what the GROUP BY handles.
                            var groupingViewCols = groupingViews.Select(gv => string.Format("{0} AS [{1}]", gv.GetGroupSelect("rd"), gv.groupCol)).ToSeries(",");

                            // Level 0 always yields its value as text, with the marker for NULL. A
                            // deeper level yields its value only when the parent path exists in
                            // xg{idx}; otherwise it yields NULL. For example, with East expanded
                            // and West not, East rows keep their City values while all West rows
                            // share NULL City and fold into one group.
                            var groupBySelect = groupingViews.Select((gv, idx) => new { cur = gv, prev = idx > 0 ? groupingViews[idx - 1] : null }).Select((gv, idx) =>
                                    idx <= 0 ? string.Format("IFNULL(CAST({0} AS TEXT), {1}) AS [{2}]", gv.cur.GetGroupSelect("rd"), nullReplacement, gv.cur.groupCol) :
                                    string.Format("CASE WHEN {0} IS NULL THEN NULL ELSE IFNULL(CAST({1} AS TEXT), {2}) END AS [{3}]", gv.prev.GetGroupSelect("xg" + idx), gv.cur.GetGroupSelect("rd"), nullReplacement, gv.cur.groupCol));

                            // __expanded is 1 when the full deepest-level path is present in
                            // expandedGroups. Such a group has its detail rows added to the index
                            // below.
                            string[] groupList = new string[] { string.Format("CASE WHEN {0} IS NULL THEN 0 ELSE 1 END AS __expanded", groupingViews.Last().GetGroupSelect("xg" + groupingViews.Length)) };

                            var allGroupBy = groupBySelect.Concat(groupList).ToSeries(",");
                            if (!string.IsNullOrWhiteSpace(footerSelect))
                            {
                                groupingViewCols += ", " + footerSelect;
                                // Carries footer columns and their footerGroupId columns into the
                                // subquery, leaving out grouping columns that are already
                                // selected, so the footer aggregates can run once per group row.
                                allGroupBy += ", " + summary.SelectMany(so => string.IsNullOrEmpty(so.footerGroupId) ? new string[] { so.colName } : new string[] { so.colName, so.footerGroupId }).GroupBy(colName => colName).Where(colName => columnByName.ContainsKey(colName.Key) && !groupingViews.Any(gv => gv.groupCol == colName.Key)).Select(colName => string.Format("rd.[{0}] AS [{0}]", colName.Key)).ToSeries(",");
                            }
                            // One LEFT JOIN per level, matching on all levels up to that one. For
                            // level 0: "LEFT JOIN (SELECT [Region] FROM expandedGroups GROUP BY
                            // [Region]) AS xg1 ON xg1.[Region] = IFNULL(rd.[Region], CHAR(8203))".
                            var columnJoin = groupingViews.Select((gv, idx) => string.Format("LEFT JOIN (SELECT {0} FROM expandedGroups GROUP BY {0}) AS xg{1} ON {2}",
                                groupingViews.Take(idx + 1).Select(sgv => string.Format("[{0}]", sgv.groupCol)).ToSeries(","),
                                idx + 1,
                                groupingViews.Take(idx + 1).Select(sgv => string.Format("xg{0}.[{1}] = IFNULL(rd.[{1}], {2})", idx + 1, sgv.groupCol, nullReplacement)).ToSeries(" AND ")
                                )).ToSeries(" ");
                            var groupBy = groupingViews.Select(gv => gv.GetGroupBy("rd")).ToSeries(",");
                            var orderBy = groupingViews.Select(gv => string.Format("{0} COLLATE NOCASE ASC", gv.GetGroupBy("rd"))).ToSeries(",");
                            command.CommandType = System.Data.CommandType.Text;
                            // reportDataGroups gets one row per visible group, holding its record
                            // count, its smallest data id as the representative row, and an
                            // __index_id placeholder that the next statement fills.
                            command.CommandText = string.Format(@"
                                DROP TABLE IF EXISTS reportDataGroups;
                                CREATE TABLE reportDataGroups AS
                                    SELECT {0}
                                    , rd.__expanded AS __expanded
                                    , COUNT(*) AS __numRecords
                                    , MIN(rd.{1}) AS {1}
                                    , CAST(0 AS bigint) AS __index_id
                                    FROM (SELECT rd.{1} AS {1}, {2} FROM reportData rd
                                          {3}
                                          WHERE {4}
                                         ) AS rd
                                    GROUP BY {5}, rd.__expanded
                                    ORDER BY {6}, rd.__expanded ;",
                                   groupingViewCols /* 0 */,
                                    "__reportdataId" /*1*/,
                                    allGroupBy /*2*/,
                                    columnJoin /*3*/,
                                    filterCriteria /*4*/,
                                    groupBy /*5*/,
                                    orderBy /*6*/);

                            command.ExecuteNonQuery();
                            // Matches a detail row to its group by comparing text values, with
                            // NULL replaced by the marker on the data side, as in the group row.
                            var groupByWhere = groupingViews.Select((gv, idx) => string.Format("(IFNULL(CAST(rd.[{0}] AS TEXT), {1}) = rdg.[{0}])", gv.groupCol, nullReplacement)).ToSeries(" AND ");

                            command.CommandType = System.Data.CommandType.Text;
                            // Indexes each group's representative row and, for expanded groups,
                            // every matching detail row, then records the inserted count in
                            // reportStatus. Finally each group row learns the index position of
                            // its representative row.
                            command.CommandText = string.Format(@"
                                DELETE FROM reportDataIndex;
                                INSERT INTO reportDataIndex ({0})
                                    SELECT rd.{0}
                                    FROM reportDataGroups   rdg
                                    JOIN reportData         rd
                                        ON ((rd.{0} = rdg.{0}) OR ((rdg.__expanded = 1) AND {1}))
                                    WHERE {2}
                                    ORDER BY {3};
                                UPDATE reportStatus SET numRecords = changes();
                                UPDATE reportDataGroups SET __index_id = (SELECT index_id FROM reportDataIndex ri WHERE ri.{0} = reportDataGroups.{0})
                            ", "__reportdataId", groupByWhere, filterCriteria, orderByStr);
                            command.ExecuteNonQuery();
                        }
                    }
                    else if (group != null && !string.IsNullOrWhiteSpace(group.groupCol))
                    {
                        // Single-group path. GetGroupSelect gives each column an aggregate, a
                        // plain value or NULL, so the group rows keep the full column shape.
                        var joinCol = columns.Select(col => new { Name = col.Name, Select = group.GetGroupSelect("rd", col.Name) })
                            .Where(col => !string.IsNullOrWhiteSpace(col.Select)).ToList();
                        var joinColSelect = joinCol.Select(col => col.Select).ToSeries(",");
                        // Group keys are taken from the sort columns only. Since the group column
                        // is inserted into the sort above, it is always among them.
                        var colGroup = orderByColumns.Select(col => group.GetGroupBy("rd", col.ColumnName)).Where(groupExpr => !string.IsNullOrWhiteSpace(groupExpr)).ToSeries(",");

                        command.CommandType = System.Data.CommandType.Text;
                        // Clears reportDataIndex and builds one reportDataGroups row per group,
                        // keeping the smallest data id and the largest __sel value.
                        command.CommandText = string.Format(@"
                            DELETE FROM reportDataIndex;
                            DROP TABLE IF EXISTS reportDataGroups;
                            CREATE TABLE reportDataGroups AS
                                SELECT {0}
                                , COUNT(*) AS __numRecords
                                , MIN(rd.{1}) AS {1}
                                , MAX(rd.{2}) AS {2}
                                FROM reportData rd
                                WHERE {3}
                                GROUP BY {4}
                                ORDER BY {5};
                            UPDATE reportStatus SET numRecords = changes();
                        ",
                            joinColSelect, "__reportdataId", "__sel", filterCriteria, colGroup, orderByStr);
                        command.ExecuteNonQuery();

                        // The follow-up query reads the grouped columns by their bare names from
                        // reportDataGroups.
                        joinColSelect = joinCol.Select(scol => string.Format("rd.[{0}]", scol.Name)).ToSeries(",");
                        // Sorts by user-specified, non-aggregated columns first. When there are
                        // none, it falls back to the group column.
                        orderByStr = orderByColumns.Select(scol => group.GetResultsSortBy("rd", scol)).Where(colSort => !string.IsNullOrWhiteSpace(colSort)).ToSeries(",");
                        if (string.IsNullOrWhiteSpace(orderByStr))
                        {
                            orderByStr = group.GetSortByUsingGroupColumn("rd", orderByColumns);
                        }
                        if (!string.IsNullOrWhiteSpace(orderByStr))
                        {
                            orderByStr = string.Format("ORDER BY {0}", orderByStr);
                        }
                        else
                        {
                            // Only logs, so the query below runs without an ORDER BY.
                            Log.Error(string.Format("Error: Can't find sort order for group by '{0}'", group.groupCol));
                        }
                        // Replaces the default page query. This one reads reportDataGroups
                        // directly and has no @minRow or @maxRow window.
                        cridSelect = string.Format("SELECT rd.{0}, rd.{1}, {2} FROM reportDataGroups rd {3}", "__reportdataId", "__sel", joinColSelect, orderByStr);
                    }
                    else
                    {
                        //-----------------------------
                        // Just sort by the selected columns.
                        //-----------------------------
                        command.CommandType = System.Data.CommandType.Text;
                        // orderByStr is empty when no sort entry survived validation, and rows are
                        // then indexed in the order the SELECT returns them.
                        if (orderByStr.IsNullOrEmpty())
                        {
                            command.CommandText = string.Format(
                                @"
                            DELETE FROM reportDataIndex;
                            INSERT INTO reportDataIndex ({0})
                                SELECT {0} FROM reportData rd
                                WHERE {1};
                            UPDATE reportStatus SET numRecords = changes();
                            ", "__reportdataId", filterCriteria);
                        }
                        else
                        {
                            command.CommandText = string.Format(
                                @"
                            DELETE FROM reportDataIndex;
                            INSERT INTO reportDataIndex ({0})
                                SELECT {0} FROM reportData rd
                                WHERE {1}
                                ORDER BY {2};
                            UPDATE reportStatus SET numRecords = changes();
                            ", "__reportdataId", filterCriteria, orderByStr);
                        }

                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Without a sort, rows are indexed by data id, and the grouping settings are
                    // not applied.
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = string.Format(
                        @"
                        DELETE FROM reportDataIndex;
                        INSERT INTO reportDataIndex ({0})
                            SELECT {0} FROM reportData rd
                            WHERE {1}
                            ORDER BY {0};
                        UPDATE reportStatus SET numRecords = changes();
                    ", "__reportdataId", filterCriteria);
                    command.ExecuteNonQuery();
                }

                // Reloads numRecords into the status object after the SQL statements updated the
                // reportStatus table.
                cacheStatus.UpdateLocalValues("numRecords");

                if (!string.IsNullOrWhiteSpace(footerSelect))
                {
                    // Chooses between footers computed over one row per footerGroupId and footers
                    // computed over all filtered rows.
                    if (!string.IsNullOrWhiteSpace(groupCols))
                    {
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = string.Format(
                            @"
                        DROP TABLE IF EXISTS reportDataSummary;
                        CREATE TABLE reportDataSummary AS
                            SELECT {0}
                            FROM (SELECT {2}, {1}
                            FROM reportData         rd
                            WHERE {3}
                            GROUP BY {2}) AS rd
                        ", footerSelect, groupOpCols, groupCols, filterCriteria);
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        command.CommandType = System.Data.CommandType.Text;
                        command.CommandText = string.Format(
                            @"
                        DROP TABLE IF EXISTS reportDataSummary;
                        CREATE TABLE reportDataSummary AS
                            SELECT {0}
                            FROM reportData         rd
                            WHERE {1}
                        ", footerSelect, filterCriteria);
                        command.ExecuteNonQuery();
                    }
                }                
            }
            // Set on every rebuild path. The single-group path has already replaced the default
            // query.
            cacheStatus.SelectQuery = cridSelect;

            // If the status was not Ready at entry, the old signature stays stored, so the next
            // request sees a mismatch and rebuilds again.
            if (oldCacheStatus == ReportStatus.LoadStatuses.Ready)
            {
                cacheStatus.Criteria = criteria;
            }

            return cacheStatus;
        }

        /// <summary>
        /// Compares the current expandedGroups columns with the requested levels by count and then
        /// by name at each position, case-sensitively. Columns [Region, City] against levels [City,
        /// Region] return true.
        /// </summary>
        private bool GroupingOrderChanged(SQLiteTable.SQLiteColumn[] newColumns, GroupingView[] oldColumns)
        {
            if (newColumns.Length != oldColumns.Length)
            {
                return true;
            }
            else
            {
                for (int i = 0; i < newColumns.Length; i++)
                {
                    if (newColumns[i].Name != oldColumns[i].groupCol)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// One level of multi-level grouping. Its expansion edits and column metadata drive the
        /// parameter values and SQL built in UpdatePageIndex.
        /// </summary>
        public class GroupingView
        {
            public string groupCol { get; set; }
            public string groupBy { get; set; }
            public ExpansionChanges[] expansionChanges { get; set; }

            [ScriptIgnore]
            public ColumnInfo ColumnInfo { get; set; }

            /// <summary>
            /// Returns alias.[groupCol]; for example, "xg2" with City gives "xg2.[City]".
            /// GetGroupBy below returns the same text.
            /// </summary>
            public string GetGroupSelect(string alias)
            {
                return string.Format("{0}.[{1}]", alias, groupCol);
            }

            public string GetGroupBy(string alias)
            {
                return string.Format("{0}.[{1}]", alias, groupCol);
            }

            /// <summary>
            /// The starting value is whatever ConvertValue yields for null. UpdatePageIndex
            /// overwrites Value before each execution.
            /// </summary>
            public SQLiteParameter CreateSQLiteParameter(string parameterName, string sourceColumn = null)
            {
                object value = ConvertValue(null);
                SQLiteParameter ret = new SQLiteParameter(parameterName, value) { SourceColumn = sourceColumn };
                return ret;
            }

            /// <summary>
            /// Without ColumnInfo the raw string is returned as is. With it, ReportStream converts
            /// the string to the column's SQLite type.
            /// </summary>
            public object ConvertValue(string strValue)
            {
                object value = strValue;

                if (ColumnInfo != null)
                {
                    value = ReportStream.ConvertValueForSqliteType(ColumnInfo.DataType, strValue);
                }

                return value;
            }

            /// <summary>
            /// One expand or collapse edit. values holds the group path from the outermost level,
            /// and changes defaults to NoAdjustments.
            /// </summary>
            public class ExpansionChanges
            {
                public ExpansionChanges()
                {
                    changes = ExpansionChangeSettings.NoAdjustments;
                }
                public string[] values { get; set; }
                public ExpansionChangeSettings changes { get; set; }
            }
        }


        /// <summary>
        /// SQL builders for the single-level group, driven by the per-column operators in groupOps
        /// and the groupCol it inherits.
        /// </summary>
        public class GroupByParamsView : GroupByParams
        {
            /// <summary>
            /// Returns a select expression for any column. An aggregated operator gives an
            /// aggregate, a non-aggregated operator or the group column gives the plain value, and
            /// any other column gives NULL under its own name.
            /// </summary>
            public string GetGroupSelect(string alias, string colName)
            {
                string ret = null;
                ColumnProperties op = null;
                if (groupOps.TryGetValue(colName, out op))
                {
                    if (op.IsAggregatedField)
                    {
                        string opString = op.AggregateFunctionName;
                        if (opString == "IPMAX")
                        {
                            // Uses MAX when it exceeds 1 and otherwise the average of non-negative
                            // values. Values 0 and 1 give 0.5, while 0 and 3 give 3.
                            ret = string.Format("CASE WHEN MAX({0}.[{1}]) > 1 THEN MAX({0}.[{1}]) ELSE AVG(CASE WHEN {0}.[{1}] >= 0 THEN {0}.[{1}] ELSE NULL END) END AS [{1}]", alias, colName);
                        }
                        else if (opString == "JTAVG" || opString == "AVG")
                        {
                            // Uses the average of values in [0, 2) when it is below 1, and
                            // otherwise the minimum of all values. Values 0, 1, 1 give 0.667;
                            // values 1 and 1 average to exactly 1 and so give MIN = 1.
                            ret = string.Format("CASE WHEN AVG(CASE WHEN {0}.[{1}] >= 0 AND {0}.[{1}] < 2 THEN {0}.[{1}] ELSE NULL END) < 1 THEN AVG(CASE WHEN {0}.[{1}] >= 0 AND {0}.[{1}] < 2 THEN {0}.[{1}] ELSE NULL END) ELSE MIN({0}.[{1}]) END AS [{1}]", alias, colName);
                        }
                        else if (opString == "MIN")
                        {
                            // Returns the minimum of values in [0, 2) when it is below 1, and
                            // otherwise the minimum of all values, negatives included.
                            ret = string.Format("CASE WHEN MIN(CASE WHEN {0}.[{1}] >=0 AND {0}.[{1}] < 2 THEN {0}.[{1}] ELSE NULL END) < 1 THEN MIN(CASE WHEN {0}.[{1}] >=0 AND {0}.[{1}] < 2 THEN {0}.[{1}] ELSE NULL END) ELSE MIN({0}.[{1}]) END AS [{1}]", alias, colName);
                        }
                        else
                            ret = string.Format("{2}({0}.[{1}]) AS [{1}]", alias, colName, opString);
                    }
                    else
                    {
                        ret = string.Format("{0}.[{1}] AS [{1}]", alias, colName);
                    }
                }
                else if (string.Compare(colName, groupCol, true) == 0)
                {
                    ret = string.Format("{0}.[{1}] AS [{1}]", alias, colName);
                }
                else
                {
                    ret = string.Format("NULL AS [{0}]", colName);
                }
                return ret;
            }

            /// <summary>
            /// Returns a GROUP BY key only for non-aggregated operator columns and the group
            /// column. Null for any other column tells the caller to leave it out.
            /// </summary>
            public string GetGroupBy(string alias, string colName)
            {
                string ret = null;
                ColumnProperties op = null;
                if (groupOps.TryGetValue(colName, out op))
                {
                    if (!op.IsAggregatedField)
                    {
                        ret = string.Format("{0}.[{1}]", alias, colName);
                    }
                }
                else if (string.Compare(colName, groupCol, true) == 0)
                {
                    ret = string.Format("{0}.[{1}]", alias, colName);
                }
                return ret;
            }

            /// <summary>
            /// Produces a sort term only for entries the user specified that map to a
            /// non-aggregated operator. The group column inserted by UpdatePageIndex has
            /// IsSpecified false and is skipped here.
            /// </summary>
            public string GetResultsSortBy(string alias, SortColumn sortCol)
            {
                string ret = null;
                ColumnProperties op = null;

                if (sortCol.IsSpecified && groupOps.TryGetValue(sortCol.ColumnName, out op))
                {
                    if (!op.IsAggregatedField)
                    {
                        ret = string.Format("{0}.[{1}] COLLATE NOCASE {2}", alias, sortCol.ColumnName, sortCol.IsAssending ? "ASC" : "DESC");
                    }
                }
                return ret;
            }

            /// <summary>
            /// Scans from the last sort entry backwards, so the last entry naming the group column
            /// (compared case-sensitively) decides the direction. Without one, it returns a term
            /// with no direction, which SQLite sorts ascending.
            /// </summary>
            public string GetSortByUsingGroupColumn(string alias, List<SortColumn> sortColumns)
            {
                if (!string.IsNullOrWhiteSpace(groupCol) && sortColumns != null)
                {
                    for (int i = sortColumns.Count; i > 0; i--)
                    {
                        var sc = sortColumns[i - 1];
                        if (string.Compare(groupCol, sc.ColumnName) == 0)
                        {
                            return string.Format("{0}.[{1}] COLLATE NOCASE {2}", alias, sc.ColumnName, sc.IsAssending ? "ASC" : "DESC");
                        }
                    }
                    return string.Format("{0}.[{1}] COLLATE NOCASE ", alias, groupCol);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Parses one sort entry such as "Name desc" into a column name and a direction. With no
        /// direction given, the entry sorts ascending.
        /// </summary>
        public class SortColumn
        {
            public SortColumn(string sortCol)
            {
                ColumnName = sortCol.Trim();
                IsAssending = true;
                IsSpecified = true;
                foreach (string sd in const_SortDirections)
                {
                    // A direction counts only when a space precedes it. "Name desc" gives Name,
                    // descending, while "Namedesc" keeps the whole text as the column name.
                    if (sortCol.EndsWith(" " + sd, StringComparison.InvariantCultureIgnoreCase))
                    {
                        ColumnName = sortCol.Substring(0, sortCol.Length - sd.Length).Trim();
                        IsAssending = sd.EndsWith("asc");
                        // Because of strange colno issues mixed with navagating thru the grids, check if it still end with the sort direction.
                        //   This should not be a perfect fix, but should fix most issues
                        foreach (string sd2 in const_SortDirections)
                        {
                            if (ColumnName.EndsWith(sd2))
                            {
                                ColumnName = sortCol.Substring(0, ColumnName.Length - sd2.Length).Trim();
                            }
                        }
                        return;
                    }
                    else if (string.Compare(ColumnName, sd, true) == 0)
                    {
                        ColumnName = null;
                        return;
                    }
                }
                return;
            }
            public string ColumnName { get; private set; }
            public bool IsAssending { get; private set; }
            public bool IsSpecified { get; set; }
            public bool IsValid { get { return !String.IsNullOrWhiteSpace(ColumnName); } }
            static readonly private string[] const_SortDirections = new string[] { "asc", "desc" };
        }


        public class SelectionRequest
        {
            public bool selectAll { get; set; }
            public bool deSelectAll { get; set; }
            public string[] selRecordIds { get; set; }
            public string[] unselRecordIds { get; set; }
            public Dictionary<string, int> selectedRanges { get; set; }
        }

        /// <summary>
        /// Expand and Collapse act on one given group path. ExpandAll and CollapseAll act on a
        /// whole level, and NoAdjustments is the default for a new ExpansionChanges.
        /// </summary>
        public enum ExpansionChangeSettings
        {
            NoAdjustments,
            Expand,
            Collapse,
            ExpandAll,
            CollapseAll
        }
    }
}
