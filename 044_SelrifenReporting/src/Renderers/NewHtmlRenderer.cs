/*
 * Streams a report out as an HTML document through WriteBuffer. InitializeInstance writes the
 * head, logo, title, optional description and the table header row. RowRender then writes one
 * table row per record: group-by cells come from GroupByStatus trackers, and each other cell
 * becomes either a status icon cell or a plain text cell. RenderSummaryRow can add an aggregate
 * row. CleanUp closes the table and adds the criteria footer that RenderCriteriaExport stored. The
 * shared state is lazily filled: the group trackers, the odd/even flag, the group-column mapping
 * and the highlight settings all carry over from row to row.
 */
using Selrifen.Reporting.Renderers.Icons;
using Entities;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// This Renderer is a HTML version of the NewTextRenderer.
    /// </summary>
    class NewHtmlRenderer : TextRendererBase
    {
        #region Private Members
        /// <summary>
        /// Holds one tracker per GroupByArr entry, in the same order. It is built in
        /// InitializeInstance, and RowRender indexes it by groupLevel, so it must exist before any
        /// row is rendered.
        /// </summary>
        protected List<GroupByStatus> _groupByCurrent;
        protected readonly ICssAppender _cssAppender;
        protected readonly IJsAppender _jsAppender;
        private readonly IReportIconRepository<string> _iconRepository;
        protected string _reportName;
        protected string _reportDescription;
        /// <summary>
        /// Stays empty until RenderCriteriaExport runs. It is only read when the closing markup is
        /// built, so the criteria have to be supplied before CleanUp.
        /// </summary>
        private string _criteriaFooterHtml = string.Empty;
        private string _generatedTimestamp = string.Empty;
        protected bool _isJobTrendsReport;
        /// <summary>
        /// Maps a group-by column name to the record key that holds its group value. It stays null
        /// until BuildGroupMappingIfNecessary first runs.
        /// </summary>
        protected Dictionary<string, string> _groupMapping;
        /// <summary>
        /// Sum of the widths of the visible columns plus the hidden columns that are still
        /// exported. WriteTableHeaders sets it and uses it as the table width.
        /// </summary>
        protected float FullWidth;
        /// <summary>
        /// Flipped after every row; because it starts false, the first row gets the "even" class.
        /// </summary>
        protected bool IsOddRow;
        /// <summary>
        /// Copied from additionalInfo on the first rendered row. It is then used as a bitmask that
        /// the errorset codes are tested against.
        /// </summary>
        protected int? customFailureCode;

        // Highlight config
        private string _highlightColumn;
        /// <summary>
        /// Set before the criteria lookup runs, so the lookup happens once even if it throws.
        /// </summary>
        private bool _highlightColumnResolved;
        private string _highlightCssClass = string.Empty;

        /// <summary>
        /// Tracks one group-by column. The record-only CellHtml emits a single cell with a rowspan
        /// and then returns empty strings until that span is used up. The groupLevel overload emits
        /// an indented cell on every call, for the common-header layout.
        /// </summary>
        protected class GroupByStatus
        {
            #region Attributes
            public string ColName { get; }
            /// <summary>
            /// Number of rows the current merged cell covers, taken from the record's "ColName:nr"
            /// value or 1 if that value is absent.
            /// </summary>
            public long RowSpan { get; private set; }
            /// <summary>
            /// Rows already rendered inside the current span. It equals RowSpan right after the
            /// span's last row.
            /// </summary>
            public long RowCount { get; private set; }
            readonly NewHtmlRenderer _renderer;
            readonly Formatter<string> _cellFormatter;
            #endregion

            #region Constructor
            public GroupByStatus(NewHtmlRenderer renderer, string colName, Formatter<string> formatter)
            {
                ColName = colName;
                RowSpan = 0;
                RowCount = 0;
                _renderer = renderer;
                _cellFormatter = formatter;
            }
            #endregion

            #region Public Members

            /// <summary>
            /// Starts a new merged cell when RowCount has caught up with RowSpan, and otherwise
            /// returns an empty string. For example, with "Client:nr" = 3 the first call emits
            /// rowspan="3", the next two calls return "", and the fourth call starts the next
            /// group.
            /// </summary>
            public string CellHtml(Dictionary<string, object> record)
            {
                string body = string.Empty;

                if (RowCount >= RowSpan)
                {
                    string formatted;
                    if (_cellFormatter != null)
                    {
                        // Values whose text contains "BLL." skip the formatter and are rendered as
                        // their raw text.
                        formatted = (record[ColName] ?? "").ToString();
                        if (!formatted.Contains("BLL."))
                        {
                            formatted = _cellFormatter(record[ColName], record, _renderer, ColName) ?? "";
                        }
                    }
                    else
                    {
                        formatted = (record[ColName] ?? "").ToString();
                    }
                    RowCount = 0;
                    if (record.TryGetValue(ColName + ":nr", out object nr))
                    {
                        // The unboxing cast only succeeds when the stored value is a boxed long.
                        RowSpan = (long)nr;
                    }
                    else
                    {
                        RowSpan = 1;
                    }

                    // Status values become an empty cell whose class names the status, which
                    // renders as an icon. The code "N" is shown as "S".
                    if (FormatterUtils.StatusRegex.IsMatch(formatted))
                    {
                        string statusValue = FormatterUtils.StatusRegex.Matches(formatted)[0].Groups["status"].Value;
                        statusValue = statusValue == "N" ? "S" : statusValue;

                        body = _renderer.GetGroupedStatusCellFormat(RowSpan, statusValue);
                    }
                    else
                    {
                        // Null characters inside the text are replaced with spaces before the text
                        // goes into the markup.
                        formatted = formatted.Replace('\0', ' ');
                        body = string.Format("<td valign=\"top\" rowspan=\"{0}\" style=\"border: 1px solid black;\" class=\"groupbycell\">{1}</td>", RowSpan, formatted);
                    }
                }
                // Counted on every call, including the call that opened the span, so RowCount
                // reaches RowSpan exactly on the span's last row.
                RowCount++;
                return body;
            }
            /// <summary>
            /// Used in the common-header layout: it always returns a cell, indented according to
            /// the row's group level, and it does not touch the rowspan counters.
            /// </summary>
            public string CellHtml(int groupLevel, Dictionary<string, object> record)
            {
                string formatted;
                if (_cellFormatter != null)
                {
                    formatted = _cellFormatter(record[ColName], record, _renderer, ColName) ?? "";
                }
                else
                {
                    formatted = (record[ColName] ?? "").ToString();
                }

                string body;
                string formatted1 = formatted;
                // Rewrites the display text "Missed Window" to the single-token form that
                // GetStatusMouseover also uses as a status key.
                if (formatted1 == "Missed Window")
                {
                    formatted1 = "MissedWindow";
                }

                //Padding of the group will be at least 3.
                int currentPaddingPx = (groupLevel <= 0) ? 3 : (groupLevel * 40);

                if (FormatterUtils.StatusRegex.IsMatch(formatted1))
                {
                    string statusValue = FormatterUtils.StatusRegex.Matches(formatted1)[0].Groups["status"].Value;
                    statusValue = statusValue == "N" ? "S" : statusValue;
                    // Because currentPaddingPx is an int, this call picks the padding overload of
                    // GetGroupedStatusCellFormat, not the rowspan (long) one.
                    body = _renderer.GetGroupedStatusCellFormat(currentPaddingPx, statusValue);
                }
                else
                {
                    formatted1 = formatted1.Replace('\0', ' ');
                    body = string.Format(
                      "<td style=\"padding-left:{0}px; border: 1px solid black;\" class=\"bld groupbycell\">{1}</td>",
                      currentPaddingPx, formatted1);
                }
                return body;
            }
            #endregion
        }
        #endregion //Private Members

        /// <summary>
        /// Turns off group rollup and leaves _groupMapping null so that it is built lazily on the
        /// first status cell.
        /// </summary>
        internal NewHtmlRenderer(
            ICssAppender cssAppender,
            IJsAppender jsAppender,
            IReportIconRepository<string> iconRepo,
            ICellFormatterFactory<string> formatterFactory)
            : base(formatterFactory)
        {
            GroupRollup = false;
            _jsAppender = jsAppender;
            _cssAppender = cssAppender;
            _iconRepository = iconRepo;
            _groupMapping = null;
        }

        /// <summary>
        /// The report name is HTML-encoded once, and the result is used for both the &lt;title&gt;
        /// and the visible heading. CSS and then JS are written inside &lt;head&gt;.
        /// </summary>
        private string BuildDocumentStartHtml(string reportName, string dateString)
        {
            string title = HttpUtility.HtmlEncode(reportName);
            StringBuilder body = new StringBuilder();
            body.AppendLine(Resources.HtmlEmailReports_HtmlStartTags);
            body.AppendLine("<head>");

            _cssAppender.AppendCss(body);
            _jsAppender.AppendJs(body);

            body.AppendLine("<title>" + title + "</title>");
            body.AppendLine("</head>");
            body.AppendLine("<body>");
            // This marker comment is emitted exactly as written.
            body.AppendLine("<!-- MESSAGE PLACEHOLDER -->");
            body.AppendLine("<div>");
            // The logo is embedded as a base64 PNG data URI, so the document needs no external
            // image file.
            body.AppendLine("<img src=\"data:image/png;base64," + _iconRepository.PageLogo + "\" /><br />");
            body.AppendLine("<span>" + title + "</span><br />");

            if (!string.IsNullOrEmpty(_reportDescription))
            {
                // Only reached when InitializeInstance accepted a description, meaning the report
                // flag was on and the text was non-empty.
                body.AppendLine(FormatterUtils.BuildReportDescriptionHtml(_reportDescription));
            }

            return body.ToString();
        }

        private void WriteDocumentStart(string reportName, string dateString)
        {
            var startString = BuildDocumentStartHtml(reportName, dateString);
            WriteBuffer(startString);
            return;
        }

        #region Render Methods

        /// <summary>
        /// Opens the table and writes the header row. The group-by headers come first and the
        /// remaining columns follow in ColumnOrderNames order, which matches the cell order that
        /// RowRender uses.
        /// </summary>
        private void WriteTableHeaders()
        {
            FullWidth = ColumnDescriptors.Values.Where(c => c.IsVisible || c.ExportHiddenColumn).Sum(c => c.Width);
            StringBuilder headers = new StringBuilder();
            headers.AppendLine("<table width=\"" + FullWidth + "\" border=\"0\">");
            headers.Append("<tr class=\"headers-row\">");

            if (GroupByArr.Length > 0)
            {
                // In the common-header layout the visible group columns share one header, with
                // their labels joined by "/" and their widths summed. For example, Client (100)
                // and Policy (80) become "Client/Policy" with width 180.
                if (UseCommonHeader)
                {
                    var groupColumns = ColumnDescriptors.Values.Where(c => c.IsVisible && c.IsGroupByColumn).OrderBy(c => c.GroupByIndex);
                    int commonWidth = groupColumns.Sum(c => c.Width);
                    string commonHeaderLabel = groupColumns.Select(cd => cd.ColumnLabel).Aggregate((i, j) => i + "/" + j);

                    headers.Append(BuildHeaderCell(commonHeaderLabel, commonWidth, "groupbyheader"));
                }
                else
                {
                    // Otherwise each group-by column gets its own header, ordered by GroupByIndex.
                    foreach (var colDescriptor in ColumnDescriptors.Values.Where(c => c.IsGroupByColumn).OrderBy(c => c.GroupByIndex))
                    {
                        headers.Append(BuildHeaderCell(colDescriptor.ColumnLabel, colDescriptor.Width, "groupbyheader"));
                    }
                }
            }

            foreach (string c in ColumnOrderNames)
            {
                if (!ColumnDescriptors[c].IsGroupByColumn)
                {
                    IColumnDescriptor col = ColumnDescriptors[c];
                    headers.Append(BuildHeaderCell(col.ColumnLabel, col.Width));
                }
            }
            headers.Append("</tr>");
            headers.AppendLine();
            WriteBuffer(headers.ToString());
            return;
        }

        /// <summary>
        /// Virtual, so derived renderers can change the header markup. The caption goes into the
        /// cell as given.
        /// </summary>
        protected virtual string BuildHeaderCell(string caption, int width, string cssClass = "")
        {
            return string.Format("<th width=\"{0}\" class=\"{1}\">{2}</th>", width, cssClass, caption);
        }

        /// <summary>
        /// Writes one &lt;tr&gt; for a record. The row's class and top border are decided before
        /// the group cells are rendered, because rendering those cells advances the rowspan
        /// counters.
        /// </summary>
        protected override void RowRender(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            if (!customFailureCode.HasValue)
            {
                customFailureCode = additionalInfo.customFailureErrorCodeWithIcon;
            }

            StringBuilder body = new StringBuilder();

            List<string> rowClasses = new List<string>
            {
                IsOddRow ? "odd" : "even"
            };
            IsOddRow = !IsOddRow;

            bool isBorderTop = false;
            // Gives the row a top border when the innermost tracker has just finished its span.
            // With a span of 2, RowCount is 2 after the second row, so the third row gets the
            // border. Since both counters start at 0, the first row gets it as well.
            if (_groupByCurrent != null && _groupByCurrent.Count > 0 && _groupByCurrent[_groupByCurrent.Count - 1].RowCount == _groupByCurrent[_groupByCurrent.Count - 1].RowSpan)
            {
                isBorderTop = true;
                rowClasses.Add("border-top");
            }

            body.Append(string.Concat("<tr class=\"", string.Join(" ", rowClasses), "\">"));

            if (UseCommonHeader && GroupByArr.Length > 0)
            {
                // In the common-header layout only one group cell is written, the one for this
                // row's level. Rows whose level equals GroupByArr.Length get no group cell.
                if (groupLevel < GroupByArr.Length)
                {
                    body.Append(_groupByCurrent[groupLevel].CellHtml(groupLevel, row));
                }
            }
            else
            {
                // Every tracker is called for every row, even when it returns "", so its counters
                // stay in step with the rows.
                _groupByCurrent.ForEach(cell => body.Append(cell.CellHtml(row)));
            }


            foreach (string c in ColumnOrderNames)
            {
                if (!ColumnDescriptors[c].IsGroupByColumn)
                {
                    string formatted = GetFormattedCellValue(row, c);

                    string extraFormating = GetHTMLCellAttributes(c);

                    // Add different borders at top/bottom if needed
                    Dictionary<string, string> borderStyles = new Dictionary<string, string>();
                    if (isBorderTop)
                    {
                        borderStyles.Add("border-top", "1px solid black");
                    }

                    if (isLastRecord)
                    {
                        borderStyles.Add("border-bottom", "1px solid black");
                    }

                    // A style attribute is always appended, and it is empty when neither border
                    // applies.
                    extraFormating += $" style=\"{string.Join(";", borderStyles.Select(x => x.Key + ": " + x.Value))}\" ";

                    // These row-wide mouseover and bit values are the defaults; the
                    // column-specific keys below can override them inside the status branch.
                    string mouseOver = String.Empty;
                    if (row.ContainsKey("Mouseover"))
                    {
                        mouseOver = Convert.ToString(row["Mouseover"]);
                    }

                    int orangebits = 0;
                    if (row.ContainsKey("orangebit"))
                    {
                        orangebits = Convert.ToInt32(row["orangebit"]);
                    }

                    int errorset = 0;
                    if (row.ContainsKey("errorsetcode"))
                    {
                        errorset = Convert.ToInt32(row["errorsetcode"]);
                    }

                    // A cell is treated as a status cell when its text matches the status regex,
                    // or when it is in the State column and its value is one of the backup states.
                    if (FormatterUtils.StatusRegex.IsMatch(formatted) || ( c == "State" && FormatterUtils.BackupStates.Contains(formatted)) )
                    {
                        BuildGroupMappingIfNecessary();

                        if (row.ContainsKey("OrangeBit_" + c))
                        {
                            orangebits = Convert.ToInt32(row["OrangeBit_" + c]);
                        }
                        if (row.ContainsKey("Errorset_" + c))
                        {
                            errorset = Convert.ToInt32(row["Errorset_" + c]);
                        }

                        // The flag is true when orangebits is non-zero, or when every bit of
                        // errorset is also set in customFailureCode. For example, errorset 0b0110
                        // with code 0b1110 gives 0b0110 & 0b1110 = 0b0110, which is true. If
                        // customFailureCode is null, the lifted & yields null and the comparison
                        // is false.
                        formatted = NormalizeStatusField(formatted, c, (orangebits != 0 || (errorset != 0 && ((int?)errorset & customFailureCode) == (int?)errorset)));

                        //Prepare mouseover according to icon
                        if (!_isJobTrendsReport || (_isJobTrendsReport && groupLevel == GroupByArr.Length - 1))
                        {
                            if (row.ContainsKey("Mouseover_" + c))
                            {
                                // The text is encoded first and the <BR/> tags are inserted
                                // afterwards, so the break tags survive as markup. The
                                // "[Mouseover_Content]" token is removed.
                                mouseOver = HttpUtility.HtmlEncode(Convert.ToString(row["Mouseover_" + c]))?.Replace("[Mouseover_Content]", "")
                                                      ?.Replace("\n", "<BR/>")
                                                      ?.Replace("\r", "<BR/>") ?? mouseOver;
                            }

                        }

                        // Must come after BuildGroupMappingIfNecessary, because the drill-down
                        // attributes read _groupMapping.
                        extraFormating += GetAdditionalDrillDownAttributes(row, c, groupLevel);

                        // if we don't have a status that is defined in the error set, apply the missing status
                        if (!_cssAppender.HasIconNameMapping(formatted))
                        {
                            Trace.TraceWarnLog(string.Format("Status icon for status {0} not mapped, will be missing in exported report.", formatted));
                            formatted = _cssAppender.MissingStatus;
                        }

                        BuildStatusCell(body, formatted, extraFormating, mouseOver);
                    }
                    else
                    {
                        // Adds the configured highlight class to the cell attributes. The class
                        // name is attribute-encoded first.
                        if ( IsHighlightColumn(c) )
                        {
                            extraFormating = AddClass(extraFormating, HttpUtility.HtmlAttributeEncode(_highlightCssClass));
                        }
                        formatted = TextRendererBase.CleanString(formatted);

                        // The cleaned text is used both as the cell content and as its mouseover.
                        BuildCell(body, formatted, extraFormating, formatted);
                    }
                }
            }
            body.AppendLine("</tr>" + "\n");
            WriteBuffer(body.ToString());
            return;
        }

        /// <summary>
        /// Returns drill-down attributes only for job-trend reports and only on date-named columns.
        /// GroupKey joins the mapped group values for levels 0 through groupLevel and always ends
        /// with a comma, so client "A" and policy "P" at level 1 give "A,P,". Group columns that
        /// have no mapping, or whose mapped key is missing from the row, add nothing.
        /// </summary>
        public string GetAdditionalDrillDownAttributes(Dictionary<string, object> row, string columnName, int groupLevel)
        {
            if (_isJobTrendsReport && IsDateColumn(columnName))
            {
                List<string> groupBy = new List<string>();
                if (_groupByCurrent != null && _groupByCurrent.Count > 0)
                {
                    for (int i = 0; i <= groupLevel; i++)
                    {
                        if (i < _groupByCurrent.Count)
                        {
                            string colName = _groupByCurrent[i].ColName;
                            if (_groupMapping.ContainsKey(colName))
                            {
                                string rowIndex = _groupMapping[colName];
                                if (row.ContainsKey(rowIndex))
                                {
                                    groupBy.Add(row[rowIndex].ToString());
                                }
                            }
                        }
                    }
                }
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                attributes.Add("Date", columnName);
                attributes.Add("GroupKey", string.Join(",", groupBy) + ",");
                // Only leaf rows carry the job and byte counts and are marked IsGroupRow="N";
                // higher levels are marked "Y".
                if (groupLevel == GroupByArr.Length - 1)
                {
                    if (row.ContainsKey("JobCount_" + columnName))
                    {
                        attributes.Add("JobCount", row["JobCount_" + columnName].ToString());
                    }
                    if (row.ContainsKey("ByteCount_" + columnName))
                    {
                        attributes.Add("ByteCount", row["ByteCount_" + columnName] != null ? row["ByteCount_" + columnName].ToString() : string.Empty);
                    }
                    attributes.Add("IsGroupRow", "N");
                }
                else
                {
                    attributes.Add("IsGroupRow", "Y");
                }
                return GetAdditionalCellAttributes(attributes);
            }
            else
            {
                return string.Empty;
            }
        }       
        /// <summary>
        /// Writes the aggregate row. Its empty group cells match the header layout: one cell in the
        /// common-header layout, otherwise one cell per tracker.
        /// </summary>
        public override void RenderSummaryRow()
        {
            StringBuilder body = new StringBuilder();
            body.Append("<tr class=\"summary-row\">");

            if (GroupByArr.Length > 0)
            {
                if (UseCommonHeader)
                {
                    body.Append("<td/>");
                }
                else
                {
                    _groupByCurrent.ForEach(cell => body.Append("<td/>"));
                }
            }

            foreach (string c in ColumnOrderNames)
            {
                if (!ColumnDescriptors[c].IsGroupByColumn)
                {
                    IColumnDescriptor col = ColumnDescriptors[c];

                    // A column with no aggregate operation, or one that is neither visible nor
                    // exported, still gets an empty cell so that the cells stay aligned with the
                    // headers.
                    if (!col.HasOp || (!col.IsVisible && !col.ExportHiddenColumn))
                    {
                        BuildCell(body, "", "", "");
                        continue;
                    }

                    // The row count and, for datetime columns, the export's datetime format are
                    // set on the descriptor before it formats its aggregate value.
                    col.TableRowCount = TableRowCount;
                    col.Format = (!string.IsNullOrEmpty(col.Type) && col.Type == "datetime") ? additionalInfo.formatterDatetimeValue : col.Format;

                    string formatted = col.GetFormattedValue();

                    if (Formatters.ContainsKey(c))
                    {
                        // The column formatter receives a one-entry record that holds only this
                        // column's formatted aggregate.
                        Dictionary<string, object> record = new Dictionary<string, object> {
                          { c, formatted }
                        };
                        formatted = Formatters[c](formatted, record, this, c);
                    }

                    var align = col.Alignment == string.Empty ? string.Empty : " align=\"" + col.Alignment + "\"";
                    BuildCell(body, formatted, align, formatted);
                }
            }
            body.Append("</tr>");
            WriteBuffer(body.ToString());
            return;
        }

        protected string GetHTMLCellAttributes(string columnName)
        {
            // The attribute fragment has a space on each side so that it can be concatenated
            // directly with other fragments.
            return string.Concat(" align=\"", ColumnDescriptors[columnName].Alignment, "\" ");
        }

        /// <summary>
        /// Each value is attribute-encoded, but the keys are written as given. For example,
        /// {"IsGroupRow": "Y"} becomes ` IsGroupRow="Y"`.
        /// </summary>
        protected string GetAdditionalCellAttributes(Dictionary<string, string> attributes)
        {
            string additionalAttributes = string.Empty;
            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                additionalAttributes += " " + attribute.Key + "=\"" + HttpUtility.HtmlAttributeEncode(attribute.Value) + "\"";
            }
            return additionalAttributes;
        }

        /// <summary>
        /// Fills the status-cell resource format: the status code is {0}, the attributes are {1},
        /// and the status text plus mouseover is {2}.
        /// </summary>
        protected virtual StringBuilder BuildStatusCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            string statusText = GetStatusMouseover(valueStr, mouseOver);
            return sb.AppendFormat(Resources.HtmlEmailReports_TableStatusCellFormat, valueStr, cellAttributes, statusText);
        }

        /// <summary>
        /// Maps a status code to its readable text and appends the mouseover after a &lt;BR/&gt;
        /// when the mouseover is not blank. An unknown code returns "" even when a mouseover is
        /// present.
        /// </summary>
        private static string GetStatusMouseover(string status, string mouseOver)
        {
            if (!string.IsNullOrWhiteSpace(mouseOver))
            {
                mouseOver = "<BR/>" + mouseOver;
            }

            switch (status)
            {
                case "F":
                    return "Failed Backup" + mouseOver;
                case "S":
                    return "Successful Backup" + mouseOver;
                case "P":
                    return "Partially Successful Backup" + mouseOver;
                case "E":
                    return "E" + mouseOver;
                case "C":
                    return "C" + mouseOver;
                case "FailedIP":
                    return "Failed" + mouseOver;
                case "Pending":
                    return "Pending" + mouseOver;
                case "Running":
                    return "Running" + mouseOver;
                case "MissedWindow":
                    return "Missed Window" + mouseOver;
                case "Future":
                    return "Future" + mouseOver;
                case "Restarted":
                    return "Restarted" + mouseOver;
                case "Severed":
                    return "Severed" + mouseOver;
                case "SuccessIP":
                    return "Success" + mouseOver;
                case "UnexpectedMissing":
                    return "Unexpected missing" + mouseOver;
                case "NotScheduled":
                    return "Not Scheduled" + mouseOver;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Fills the plain-cell resource format: the value is {0}, the attributes are {1}, and the
        /// mouseover is {2}.
        /// </summary>
        protected virtual StringBuilder BuildCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            return sb.AppendFormat(Resources.HtmlEmailReports_TableCellFormat, valueStr, cellAttributes, mouseOver);
        }

        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
            // Only stores the footer markup; it is written later by BuildDocumentCloseHtml.
            _criteriaFooterHtml = "<div>" + FormatterUtils.BuildCriteriaFooterHtml(dateString, criteria, true) + "</div>";
        }

        #endregion

        /// <summary>
        /// Runs before any row. It builds a tracker for each group column using that column's
        /// formatter, and it includes the description only when the report asks for it and the text
        /// is non-empty. It flags a job-trend report by comparing the derived-type GUID, falls back
        /// to the ReportTitle Title attribute in columnsSettings when the saved name is empty, and
        /// then writes the document start and the headers.
        /// </summary>
        protected override void InitializeInstance(Stream output, SavedReport savedReport, XElement columnsSettings, AdditionalInfoExportReport additionalInfo)
        {
            _groupByCurrent = GroupByArr.Select(colName => new GroupByStatus(this, colName, Formatters[colName])).ToList();
            _reportName = savedReport.savedreport_name;
            _reportDescription = savedReport.includeReportDescription && !string.IsNullOrEmpty(savedReport.savedreport_description) ? savedReport.savedreport_description : string.Empty;
            _isJobTrendsReport = savedReport.reportderivedtype_guid == new Guid("48716f07-2850-4670-86d7-c11a5600da67");
            _generatedTimestamp = additionalInfo.timestamp;
            var reportTitle = string.IsNullOrEmpty(savedReport.savedreport_name) ? columnsSettings.XPathSelectElement("//ReportTitle")?.Attribute("Title")?.Value : savedReport.savedreport_name;

            var dateString = Selrifen.Reporting.ReportExporting.ReportExporter.BuildCriteriaDateString(
                 savedReport, additionalInfo.timeZoneID, additionalInfo.timeZoneName, additionalInfo.timeZone, additionalInfo.formatterDatetimeValue);

            WriteDocumentStart(reportTitle, dateString);

            WriteTableHeaders();
        }

        private string BuildDocumentCloseHtml()
        {
            StringBuilder body = new StringBuilder();
            body.AppendLine("</table>");
            // Closes the table opened in WriteTableHeaders. It then writes the generation
            // timestamp, the marker comment, the stored criteria footer and the end tags.
            body.AppendLine($"<div><span>{_generatedTimestamp}</span></div><br/>");
            body.AppendLine("<!-- MESSAGE_RFX_MAILING_REPORT_BODY PLACEHOLDER -->");
            body.AppendLine(_criteriaFooterHtml);
            body.AppendLine(Resources.HtmlEmailReports_HtmlEndTags);
            return body.ToString();
        }

        public override void CleanUp()
        {
            // The closing markup is buffered before the base cleanup runs.
            var body = BuildDocumentCloseHtml();
            WriteBuffer(body);
            base.CleanUp();
        }

        /// <summary>
        /// Chosen when a long row span is passed: it builds a merged, top-aligned status cell.
        /// </summary>
        protected virtual string GetGroupedStatusCellFormat(long rowSpan, string statusValue)
        {
            return string.Format("<td valign=\"top\" rowspan=\"{0}\" style=\"border: 1px solid black;\" class=\"groupbycell {1}\"></td>",
                rowSpan, statusValue);
        }

        /// <summary>
        /// Chosen when an int indentation is passed: it builds an indented status cell for the
        /// common-header layout.
        /// </summary>
        protected virtual string GetGroupedStatusCellFormat(int indentationPx, string statusValue)
        {
            return string.Format("<td style=\"padding-left:{0}px; border: 1px solid black;\" class=\"bld groupbycell {1}\"></td>",
                indentationPx, statusValue);
        }

        protected static bool IsDateColumn(string columnName)
        {
            // True only for names of exactly eight digits. For example, "12345678" passes, while
            // "1234567" and "1234567a" fail.
            return columnName != null && columnName.All(Char.IsDigit) && columnName.Length == 8;
        }

        /// <summary>
        /// Builds the mapping only once. A group column whose model has a groupColId attribute maps
        /// to that id. A column whose model lacks the attribute gets no entry. A column with no
        /// descriptor or no model maps to itself.
        /// </summary>
        protected void BuildGroupMappingIfNecessary()
        {
            if (_groupMapping == null)
            {
                _groupMapping = new Dictionary<string, string>();
                foreach (GroupByStatus gbs in _groupByCurrent)
                {
                    if (ColumnDescriptors.ContainsKey(gbs.ColName))
                    {
                        if (ColumnDescriptors[gbs.ColName]?.Model != null)
                        {
                            XElement model = ColumnDescriptors[gbs.ColName].Model;
                            if ( !model.HasAttributes || model.Attribute("groupColId") == null )
                            {
                                continue;
                            }
                            string groupColId = Common.Utils.GetAttrValue(model, "groupColId");
                            _groupMapping.Add(gbs.ColName, groupColId); 
                            continue;
                        }
                    }
                    _groupMapping.Add(gbs.ColName, gbs.ColName);
                }
            }
        }

        /// <summary>
        /// Reads the first value of the HighlightColumn and HighlightCssClass criteria, trimmed.
        /// Any exception is logged, and the lookup is not retried because the resolved flag is
        /// already set.
        /// </summary>
        private void EnsureHighlightColumnResolved()
        {
            if (_highlightColumnResolved)
                return;

            _highlightColumnResolved = true;
            try
            {
                if (additionalInfo?.sr?.criteria != null &&
                    additionalInfo.sr.criteria.TryGetValue("HighlightColumn", out Entities.QueryCriteriaItem item))
                {
                    if (item?.Values != null && item.Values.Count > 0)
                    {
                        _highlightColumn = Convert.ToString(item.Values[0])?.Trim();
                    }
                }

                if (additionalInfo?.sr?.criteria != null &&
                    additionalInfo.sr.criteria.TryGetValue("HighlightCssClass", out Entities.QueryCriteriaItem classItem))
                {
                    if (classItem?.Values != null && classItem.Values.Count > 0)
                    {
                        _highlightCssClass = Convert.ToString(classItem.Values[0])?.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceWarnLog($"Failed to resolve HighlightColumn criteria, {ex}");
            }
        }

        private bool IsHighlightColumn(string columnName)
        {
            EnsureHighlightColumnResolved();
            if (string.IsNullOrEmpty(_highlightColumn))
                return false;
            // The comparison ignores case; a null column name gives false.
            return columnName?.Equals(_highlightColumn, StringComparison.OrdinalIgnoreCase) == true;
        }

        /// <summary>
        /// Add a CSS class into an existing HTML attribute string (e.g., " align=\"left\" ").
        /// Keeps all other attributes intact.
        /// </summary>
        private static string AddClass(string attrs, string cls)
        {
            // A null or blank class leaves the attributes unchanged.
            if (string.IsNullOrEmpty(cls) || string.IsNullOrWhiteSpace(cls))
                return attrs;

            if (string.IsNullOrEmpty(attrs))
                return " class=\"" + cls + "\" ";

            // If attrs already has a class attribute, append to it. Otherwise add a new one.
            if (attrs.IndexOf("class=", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Appends the class to the value of every class attribute found. For example, `
                // class="x" ` becomes ` class="x hl" `.
                return System.Text.RegularExpressions.Regex.Replace(
                    attrs,
                    @"class\s*=\s*""([^""]*)""",
                    m => "class=\"" + m.Groups[1].Value + " " + cls + "\"");
            }

            // With no existing class, a new attribute is added. For example, ` align="left" `
            // becomes ` align="left"  class="hl" `.
            return attrs + " class=\"" + cls + "\" ";
        }
    }
}
