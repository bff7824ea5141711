/*
 * Holds the data shapes a report grid exchanges: the requested view state, the returned rows and
 * page counts, and a tree of per-group record counts with footer summaries. GroupingStatus builds
 * that tree recursively. Each level splits its DataRows by the value of the first grouping column
 * and hands the remaining grouping views down to a child node. The innermost level reads its
 * count, expansion flag and aggregate columns from the first row, which already holds aggregated
 * values. Each level above it merges its children's SummaryValue objects through AppendValue,
 * which adds sums, keeps maxima and minima, weights averages by row count and then re-formats the
 * text shown in the footer.
 */
using Selrifen.Reporting;
using Common;
using Common.Extensions;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Management;
using System.Xml.Serialization;
using System.Data.SqlClient;
using AppServer.FaultContracts;

namespace TormeVan
{
    /// <summary>
    /// Plain property bag with no logic; sortIndex and sortDirection are kept as strings as they
    /// arrive, and filters and selection reuse the request types.
    /// </summary>
    public class GridState
    {
        public Guid windowGuid { get; set; }
        public Guid reportGuid { get; set; }
        public string instanceID { get; set; }
        public Guid cacheGuid { get; set; }
        public string sortIndex { get; set; }
        public string sortDirection { get; set; }
        public GridFilterWebUi filters { get; set; }
        public ReportGridRequest.SelectionRequest selection { get; set; }
    }

    /// <summary>
    /// One output row: d carries the record identity and Cell carries the column values by
    /// position.
    /// </summary>
    public class GridRow
    {
        public class RecordData
        {
            public long Id { get; set; }
            /// <summary>
            /// Nullable, so a row can be sent with no selection value at all.
            /// </summary>
            public long? Sel { get; set; }
        }

        public RecordData d { get; set; }

        public object[] Cell { get; set; }
    }

    public class GridResult
    {
        public long Total { get; set; }
        public long Page { get; set; }
        public long Records { get; set; }
        public GridRow[] Rows { get; set; }
        /// <summary>
        /// The dictionary is created in the constructor and has a private setter, so callers can
        /// add entries but cannot replace it or find it null.
        /// </summary>
        public Dictionary<string, object> UserData { get; private set; }

        public GridResult()
        {
            this.UserData = new Dictionary<string, object>();
        }

        /// <summary>
        /// One node of the grouping tree: the record count, the expanded flag and the footer
        /// summaries for a set of rows, plus child nodes keyed by the grid cell text of the
        /// grouping column.
        /// </summary>
        public class GroupingStatus
        {
            /// <summary>
            /// A single footer aggregate for one column, with the row count that weighted averages
            /// need and the text to display.
            /// </summary>
            public class SummaryValue
            {
                /// <summary>
                /// A null definition marks an empty accumulator; AppendValue then takes over the
                /// definition and value of the first value merged into it.
                /// </summary>
                private FooterItem _summary;
                public object value { get; set; }
                public long count { get; set; }
                public string formattedValue { get; set; }

                public SummaryValue()
                {
                    this._summary = null;
                    this.value = null;
                    this.count = 0;
                    this.formattedValue = null;
                }

                /// <summary>
                /// Gives an accumulator with a definition but a null value, so the first non-null
                /// value appended is copied in as-is.
                /// </summary>
                public SummaryValue(FooterItem summary)
                    : this()
                {
                    this._summary = summary;
                }

                /// <summary>
                /// Reads one footer value from a pre-aggregated row whose columns are named
                /// "_agg:&lt;op&gt;:&lt;col&gt;", as ReportGridRequest names them. For example, op
                /// "sum" on column "Amount" reads "_agg:sum:Amount".
                /// </summary>
                public SummaryValue(FooterItem summary, DataRow row)
                    : this(summary)
                {
                    // The two footer-group-id operators are read from the plain max and sum
                    // columns, so "MaxOfFooterGroupId" on column "Qty" reads "_agg:max:Qty".
                    var colOp = this._summary.footerOp.ToLowerInvariant();
                    if (colOp == "maxoffootergroupid")
                    {
                        colOp = "max";
                    }
                    else if (colOp == "sumoffootergroupid")
                    {
                        colOp = "sum";
                    }
                    var columnName = string.Format("{0}{1}:{2}", "_agg:", colOp, this._summary.colName);
                    // The DataRow indexer throws if the column is absent; a DBNull here is turned
                    // into null by _createFormattedValue.
                    this.value = row[columnName];
                    this.formattedValue = null;
                    // Average values need their row count so that AppendValue can weight them when
                    // groups are merged. The count comes from "_count:<col>", and only "avg…"
                    // and "jtavg" operators read it.
                    if (colOp.StartsWith("avg") || colOp == "jtavg")
                    {
                        this.count = Convert.ToInt64(row["_count:" + this._summary.colName]);
                    }
                    this._createFormattedValue();
                }

                /// <summary>
                /// Chooses the display text from the runtime TypeCode of value; footerFormat is a
                /// composite format string that takes the value as {0}.
                /// </summary>
                private void _createFormattedValue()
                {
                    if (this.value == null)
                    {
                        this.formattedValue = "";
                        return;
                    }
                    var typeCode = Convert.GetTypeCode(this.value);
                    switch (typeCode) {
                        case TypeCode.Int16:
                        case TypeCode.Int32:
                        case TypeCode.Int64:
                            var int64Data = Convert.ToInt64(this.value);
                            var formatI64 = string.IsNullOrWhiteSpace(this._summary.footerFormat) ? "{0}" : this._summary.footerFormat;
                            this.formattedValue = string.Format(formatI64, int64Data);
                            break;
                        case TypeCode.Single:
                        case TypeCode.Double:
                            var doubleData = Convert.ToDouble(this.value);
                            // With no custom format, precision (default "2") becomes a fixed-point
                            // specifier: 3.14159 with neither setting gives "{0:F2}" and "3.14". A
                            // custom format such as "{0:N1}" ignores precision.
                            var precision = string.IsNullOrWhiteSpace(this._summary.footerPrecision) ? "2" : this._summary.footerPrecision;
                            var format = string.IsNullOrWhiteSpace(this._summary.footerFormat) ? "{0}" : this._summary.footerFormat;
                            if (format == "{0}" && !string.IsNullOrWhiteSpace(precision))
                            {
                                format = "{0:F" + precision + "}";
                            }
                            this.formattedValue = string.Format(format, doubleData);
                            break;
                        case TypeCode.DateTime:
                            var dateTimeData = Convert.ToDateTime(this.value);
                            var formatDT = string.IsNullOrWhiteSpace(this._summary.footerFormat) ? "{0}" : this._summary.footerFormat;
                            this.formattedValue = string.Format(formatDT, dateTimeData);
                            break;
                        // Strings are shown as they are; no footerFormat is applied.
                        case TypeCode.String:
                            this.formattedValue = Convert.ToString(this.value);
                            break;
                        case TypeCode.Empty:
                        // A database null is normalized to null, so AppendValue treats this
                        // aggregate as missing rather than as a value.
                        case TypeCode.DBNull:
                            this.value = null;
                            this.formattedValue = "";
                            break;
                        // The earlier null return means any value reaching this case is non-null,
                        // so object-typed values throw. Decimal, Byte and other unlisted type
                        // codes also throw, through the default case.
                        case TypeCode.Object:
                            if (this.value != null)
                            {
                                throw new Exception(string.Format("Unsupported summary value data type '{0}'.", this.value.GetType()));
                            }
                            break;
                        default:
                            throw new Exception(string.Format("Unsupported summary value data type '{0}'.", this.value.GetType()));
                    }
                }

                /// <summary>
                /// Merges another group's aggregate into this one using this definition's operator,
                /// then rebuilds the display text.
                /// </summary>
                public void AppendValue(SummaryValue other)
                {
                    // An empty accumulator copies everything from other, including its formatted
                    // text, so no re-formatting is needed.
                    if (this._summary == null)
                    {
                        this._summary = other._summary;
                        this.value = other.value;
                        this.count = other.count;
                        this.formattedValue = other.formattedValue;
                        return;
                    }
                    // Only the column names are compared; the operators of the two definitions are
                    // not checked.
                    if (this._summary.colName != other._summary.colName)
                    {
                        throw new Exception("Cannot append summary from a different column.");
                    }
                    // A null value in other leaves this value and count unchanged.
                    if (other.value != null)
                    {
                        if (this.value == null)
                        {
                            this._summary = other._summary;
                            this.value = other.value;
                            this.count = other.count;
                            this.formattedValue = other.formattedValue;
                            return;
                        }
                        var colOp = this._summary.footerOp.ToLowerInvariant();
                        switch (colOp)
                        {
                            case "countall":
                            // Counts of subgroups add up just like sums, so both use _addValue.
                            case "count":
                            case "sumall":
                            case "sum":
                            case "sumoffootergroupid":
                                this.value = _addValue(this.value, other.value);
                                break;
                            case "ipmax":
                            case "maxall":
                            case "max":
                            case "maxoffootergroupid":
                                this.value = _maxValue(this.value, other.value);
                                break;
                            case "minall":
                            case "min":
                                this.value = _minValue(this.value, other.value);
                                break;
                            case "jtavg":
                            case "avgall":
                            case "avg":
                                // Averages are weighted by row count: avg 10 over 2 rows merged
                                // with avg 20 over 3 rows gives (20 + 60) / 5 = 16. The result is
                                // always a double, and when both counts are zero it is 0/0, which
                                // is NaN.
                                var value1 = Convert.ToDouble(this.value) * this.count;
                                var value2 = Convert.ToDouble(other.value) * other.count;
                                this.count += other.count;
                                this.value = (value1 + value2) / this.count;
                                break;
                            default:
                                throw new Exception(string.Format("Invalid footer operator '{0}'.", this._summary.footerOp));
                        }
                        this._createFormattedValue();
                    }
                }

                /// <summary>
                /// Picks the type in which two values are combined. Int16 with Int32 gives Int32,
                /// and Int16 with any other type gives Int64. Int32 with anything but Int16 or
                /// Int32, Double included, gives Int64. Single with a non-Single gives Double. For
                /// other types, value1's type wins, so Int64 with Double stays Int64 and Double
                /// with Int32 stays Double.
                /// </summary>
                private static TypeCode _getTypeCode(object value1, object value2)
                {
                    // Use strictest data type (specifically for integer types).
                    var commonType = Convert.GetTypeCode(value1);
                    switch (commonType) {
                        case TypeCode.Int16:
                            switch (Convert.GetTypeCode(value2))
                            {
                                case TypeCode.Int16: break;
                                case TypeCode.Int32: commonType = TypeCode.Int32; break;
                                default: commonType = TypeCode.Int64; break;
                            }
                            break;
                        case TypeCode.Int32:
                            switch (Convert.GetTypeCode(value2)) {
                                case TypeCode.Int16:
                                case TypeCode.Int32: break;
                                default: commonType = TypeCode.Int64; break;
                            }
                            break;
                        case TypeCode.Single:
                            var valueType2 = Convert.GetTypeCode(value2);
                            if (valueType2 != TypeCode.Single)
                            {
                                commonType = TypeCode.Double;
                            }
                            break;
                        case TypeCode.Empty:
                        case TypeCode.Object:
                        case TypeCode.DBNull:
                        case TypeCode.Int64:
                        case TypeCode.Double:
                        case TypeCode.DateTime:
                        case TypeCode.String:
                            break;
                        default:
                            throw new Exception(string.Format("Unsupported summary value data type '{0}'.", value1.GetType()));
                    }
                    return commonType;
                }

                /// <summary>
                /// AppendValue passes only non-null values here; a null value1 returns value2
                /// unchanged.
                /// </summary>
                private static object _addValue(object value1, object value2)
                {
                    object result = null;
                    if (value1 == null)
                    {
                        result = value2;
                    }
                    else if (value2 != null)
                    {
                        var commonType = _getTypeCode(value1, value2);
                        switch (commonType) {
                            case TypeCode.Int16:
                                // C# adds two shorts as int, so the boxed result is an Int32, not
                                // an Int16.
                                result = Convert.ToInt16(value1) + Convert.ToInt16(value2);
                                break;
                            case TypeCode.Int32:
                                result = Convert.ToInt32(value1) + Convert.ToInt32(value2);
                                break;
                            case TypeCode.Int64:
                                result = Convert.ToInt64(value1) + Convert.ToInt64(value2);
                                break;
                            case TypeCode.Single:
                                result = Convert.ToSingle(value1) + Convert.ToSingle(value2);
                                break;
                            case TypeCode.Double:
                                result = Convert.ToDouble(value1) + Convert.ToDouble(value2);
                                break;
                            case TypeCode.DateTime:
                                // A String common type falls to the default case and throws as
                                // well.
                                throw new Exception("Cannot add two date time values.");
                            default:
                                throw new Exception(string.Format("Cannot add data of type '{0}'.", value1.GetType()));
                        }
                    }
                    return result;
                }

                /// <summary>
                /// Same type resolution and null handling as _addValue, keeping the larger value.
                /// </summary>
                private static object _maxValue(object value1, object value2)
                {
                    object result = null;
                    if (value1 == null)
                    {
                        result = value2;
                    }
                    else if (value2 != null)
                    {
                        var commonType = _getTypeCode(value1, value2);
                        switch (commonType) {
                            case TypeCode.Int16:
                                result = Math.Max(Convert.ToInt16(value1), Convert.ToInt16(value2));
                                break;
                            case TypeCode.Int32:
                                result = Math.Max(Convert.ToInt32(value1), Convert.ToInt32(value2));
                                break;
                            case TypeCode.Int64:
                                result = Math.Max(Convert.ToInt64(value1), Convert.ToInt64(value2));
                                break;
                            case TypeCode.Single:
                                result = Math.Max(Convert.ToSingle(value1), Convert.ToSingle(value2));
                                break;
                            case TypeCode.Double:
                                result = Math.Max(Convert.ToDouble(value1), Convert.ToDouble(value2));
                                break;
                            // Strings are compared as dates through Convert.ToDateTime, so text
                            // that does not parse as a date throws. The result is a boxed DateTime
                            // either way.
                            case TypeCode.DateTime:
                            case TypeCode.String:
                                var date1 = Convert.ToDateTime(value1);
                                var date2 = Convert.ToDateTime(value2);
                                result = date1 >= date2 ? date1 : date2;
                                break;
                            default:
                                throw new Exception(string.Format("Cannot add data of type '{0}'.", value1.GetType()));
                        }
                    }
                    return result;
                }

                /// <summary>
                /// Mirror of _maxValue that keeps the smaller value, with the same date handling
                /// for strings.
                /// </summary>
                private static object _minValue(object value1, object value2)
                {
                    object result = null;
                    if (value1 == null)
                    {
                        result = value2;
                    }
                    else if (value2 != null)
                    {
                        var commonType = _getTypeCode(value1, value2);
                        switch (commonType) {
                            case TypeCode.Int16:
                                result = Math.Min(Convert.ToInt16(value1), Convert.ToInt16(value2));
                                break;
                            case TypeCode.Int32:
                                result = Math.Min(Convert.ToInt32(value1), Convert.ToInt32(value2));
                                break;
                            case TypeCode.Int64:
                                result = Math.Min(Convert.ToInt64(value1), Convert.ToInt64(value2));
                                break;
                            case TypeCode.Single:
                                result = Math.Min(Convert.ToSingle(value1), Convert.ToSingle(value2));
                                break;
                            case TypeCode.Double:
                                result = Math.Min(Convert.ToDouble(value1), Convert.ToDouble(value2));
                                break;
                            case TypeCode.DateTime:
                            case TypeCode.String:
                                var date1 = Convert.ToDateTime(value1);
                                var date2 = Convert.ToDateTime(value2);
                                result = date1 <= date2 ? date1 : date2;
                                break;
                            default:
                                throw new Exception(string.Format("Cannot add data of type '{0}'.", value1.GetType()));
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Total records under this node: read from the row at the innermost level, and the sum
            /// of the children's counts above it.
            /// </summary>
            public long numRecords { get; set; }
            public bool expanded { get; set; }
            /// <summary>
            /// Assigned only on levels that still have a grouping view; at the innermost level it
            /// stays null.
            /// </summary>
            public Dictionary<string, GroupingStatus> groupStats { get; set; }
            /// <summary>
            /// Keyed by the column name of each footer definition, so two definitions on the same
            /// column make Add throw.
            /// </summary>
            public Dictionary<string, SummaryValue> summary { get; set; }
            
            /// <summary>
            /// Each recursive level uses the first remaining grouping view and passes the rest to
            /// its children; the recursion ends when no views remain.
            /// </summary>
            public GroupingStatus(IEnumerable<ReportGridRequest.GroupingView> groupingViews, FooterItem[] summaries, IEnumerable<DataRow> rows)
            {
                this.numRecords = 0;
                this.expanded = false;
                this.summary = new Dictionary<string, SummaryValue>();

                if (groupingViews.IsNotNullAndAny())
                {
                    ReportGridRequest.GroupingView groupingView = groupingViews.First();
                    var subGroupingViews = groupingViews.Skip(1);
                    // GroupBy yields one group per distinct cell text, so the dictionary keys are
                    // unique. An empty rows sequence gives no children, a count of zero and
                    // accumulators that keep null values.
                    this.groupStats = rows
                        .GroupBy(row => SelrifenUI.GetGridCell(row[groupingView.groupCol], row.IsNull(groupingView.groupCol)))
                        .ToDictionary(grpRows => grpRows.Key, grpRows => new GroupingStatus(subGroupingViews, summaries, grpRows));
                    this.numRecords = this.groupStats.Sum(kvp => kvp.Value.numRecords);
                    // Expanded when at least one child key is a non-empty string; if every group's
                    // cell text is null or empty, the node stays collapsed.
                    this.expanded = this.groupStats.Keys.Any(key => !string.IsNullOrEmpty(key));

                    if (summaries.IsNotNullAndAny())
                    {
                        foreach (var summary in summaries)
                        {
                            var sumValue = new SummaryValue(summary);
                            // Every child was built with the same summaries, so each one has an
                            // entry for this column; the accumulator starts empty and takes over
                            // the first child's value.
                            foreach (var aggregate in this.groupStats.Select(kvp => kvp.Value.summary[summary.colName]))
                            {
                                sumValue.AppendValue(aggregate);
                            }
                            this.summary.Add(summary.colName, sumValue);
                        }
                    }
                }
                else
                {
                    // First() throws on an empty sequence. Only the first row is read, because at
                    // this level it already carries the aggregated count, flag and summary
                    // columns.
                    var dataRow = rows.First();
                    this.numRecords = Convert.ToInt64(dataRow["__numRecords"]);
                    // Only the value 1 means expanded; any other number, 0 included, is read as
                    // collapsed.
                    this.expanded = 1 == Convert.ToInt64(dataRow["__expanded"]);
                    if (summaries.IsNotNullAndAny())
                    {
                        foreach (var summary in summaries)
                        {
                            // Reads this column's aggregate straight from the row via the "_agg:"
                            // column naming, instead of merging children.
                            var sumValue = new SummaryValue(summary, dataRow);
                            this.summary.Add(summary.colName, sumValue);
                        }
                    }
                }
            }
        }
    }
}
