/*
 * Renders one HTML table row per RowRender call for the AltaVex report view on top of
 * HtmlRenderer. It writes the group-by cells first, then each data column, either as a plain
 * cleaned cell or, when its formatted value is a status, as a status icon cell. Status cells take
 * failure flags from the row and may gain a click-through link to a detail page built by
 * GetAltavexDetailUrl. They also get per-column mouseover text. Each finished row goes out through
 * WriteBuffer as one string, and a counter field numbers drill-down links across all rows of the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selrifen.Reporting.Renderers.Icons;
using Common;
using Entities.Reports;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Same row logic as NewAltaVexHtmlRenderer, but built on HtmlRenderer. Changes to drill-down or
    /// status handling need making in both places.
    /// </summary>
    internal class AltaVexHtmlRenderer : HtmlRenderer
    {
        /// <summary>
        /// Pre-incremented before each use, so the first drill-down link on this instance gets
        /// textid 2, the next 3, and so on across all rows.
        /// </summary>
        private int _drilldownIndex;
        private readonly string _baseDetailUrl;

        /// <summary>
        /// Sent as the reportid parameter of every drill-down link; stays 0 unless set.
        /// </summary>
        internal long SharedReportId { get; set; }

        internal AltaVexHtmlRenderer(ICssAppender cssAppender, IJsAppender jsAppender, IReportIconRepository<string> iconRepo, ICellFormatterFactory<string> formatterFactory)
            : base(cssAppender, jsAppender, iconRepo, formatterFactory)
        {
            _baseDetailUrl = "sfdetailv20.php";
            _drilldownIndex = 1;
        }

        /// <summary>
        /// Joins every pair as escaped key=value followed by '&amp;' onto the base page, sending a
        /// null value as empty; e.g. {reportid: 7, textid: 2} gives
        /// sfdetailv20.php?reportid=7&amp;textid=2&amp;.
        /// </summary>
        private string GetAltavexDetailUrl(Dictionary<string, string> urlParameters)
        {
            var urlString = string.Empty;
            foreach (var pair in urlParameters)
            {
                urlString += Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty) + "&";
            }
            return _baseDetailUrl + "?" + urlString;
        }

        protected override void RowRender(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            // Read from additionalInfo on the first row and then kept; if it is still null, the
            // errSet test below is false because the lifted & yields null.
            if (!customFailureCode.HasValue)
                customFailureCode = additionalInfo.customFailureErrorCodeWithIcon;

            var sb = new StringBuilder();

            // The class flips on every call, so consecutive rows alternate between odd and even.
            string currentRowClass = IsOddRow ? "odd" : "even";
            IsOddRow = !IsOddRow;

            sb.Append("<tr class=\"" + currentRowClass + "\">");
            // With a common header, only the group cell for this row's level is written, and none
            // when groupLevel is past the last level; otherwise every current group cell is
            // written.
            if (UseCommonHeader && GroupByArr.Length > 0)
            {
                if (groupLevel < GroupByArr.Length)
                    sb.Append(_groupByCurrent[groupLevel].CellHtml(groupLevel, row));
            }
            else
            {
                _groupByCurrent.ForEach(cell => sb.Append(cell.CellHtml(row)));
            }

            foreach (var colName in ColumnOrderNames)
            {
                // The grouplevel column, in any casing, and the group-by columns are not rendered
                // as data cells.
                if (!colName.ToLower().Equals("grouplevel") && !ColumnDescriptors[colName].IsGroupByColumn)
                {
                    var valueStr = GetFormattedCellValue(row, colName);
                    var cellAttributes = GetHTMLCellAttributes(colName);
                    var mouseOver = "";
                    if (row.ContainsKey("Mouseover"))
                    {
                        mouseOver = Convert.ToString(row["Mouseover"]);
                    }

                    // Row-wide flags act as defaults; a status column can override them with its
                    // own OrangeBit_ and Errorset_ keys below.
                    int orangeBit = 0;
                    if (row.ContainsKey("orangebit"))
                    {
                        orangeBit = Convert.ToInt32(row["orangebit"]);
                    }

                    int errSet = 0;
                    if (row.ContainsKey("errorsetcode"))
                    {
                        errSet = Convert.ToInt32(row["errorsetcode"]);
                    }

                    // A cell counts as a status if its text matches the status pattern, or if it
                    // is in the State column and names a backup state.
                    if (FormatterUtils.StatusRegex.IsMatch(valueStr) ||
                        (colName == "State" && FormatterUtils.BackupStates.Contains(valueStr)))
                    {
                        // Runs before the drill-down loop below, which reads _groupMapping.
                        this.BuildGroupMappingIfNecessary();

                        if (row.ContainsKey("OrangeBit_" + colName))
                        {
                            orangeBit = Convert.ToInt32(row["OrangeBit_" + colName]);
                        }

                        if (row.ContainsKey("Errorset_" + colName))
                        {
                            errSet = Convert.ToInt32(row["Errorset_" + colName]);
                        }

                        // True when the orange bit is set, or when errSet is non-zero and all its
                        // bits lie inside customFailureCode; e.g. with code 6, errSet 2 gives 2 &
                        // 6 = 2 (true), but errSet 3 gives 3 & 6 = 2 (false).
                        var isFailedSuccessIP = orangeBit != 0 || ((errSet != 0) && ((errSet & customFailureCode) == errSet));
                        valueStr = NormalizeStatusField(valueStr, colName, isFailedSuccessIP);
                        if (HasDrillDownMouseOver)
                        {
                            // Links go only on date columns of reports with drill-down mouseover;
                            // detaildata starts as JobDate:<column>, then gains ;backup_id:<id>
                            // and one ;name:value per covered group level.
                            if (IsDateColumn(colName))
                            {
                                var detailUrlP = new Dictionary<string, string>();
                                detailUrlP.Add("reportid", SharedReportId.ToString());
                                detailUrlP.Add("textid", (++_drilldownIndex).ToString());
                                detailUrlP.Add("detaildata", "JobDate:" + colName);
                                if (row.ContainsKey("backup_id"))
                                {
                                    detailUrlP["detaildata"] += string.Format(";backup_id:{0}", row["backup_id"]);
                                }

                                var groupByCols = new List<string>();
                                // Levels 0 through groupLevel that exist are appended to detaildata. A
                                // missing mapping or row key throws.
                                for (int i = 0; i <= groupLevel && i < _groupByCurrent.Count; i++)
                                {
                                    var colNameGroup = _groupByCurrent[i].ColName;
                                    var colGroup = _groupMapping[colNameGroup];
                                    detailUrlP["detaildata"] += string.Format(";{0}:{1}", colGroup, row[colGroup]);
                                    groupByCols.Add(colGroup);
                                }

                                detailUrlP.Add("groupby", string.Join(",", groupByCols));
                                var detailUrl = GetAltavexDetailUrl(detailUrlP);
                                // The escaped URL is placed in an inline onclick, concatenated
                                // directly onto the attributes from GetHTMLCellAttributes.
                                cellAttributes += "style=\"cursor: pointer;\" onclick=\"document.location.href='" + detailUrl + "'\"";
                            }
                        }

                        // In a job-trends report the per-column mouseover is used only at the
                        // deepest group level (GroupByArr.Length - 1); other levels keep the
                        // row-wide text.
                        if (!this._isJobTrendsReport || (this._isJobTrendsReport && groupLevel == this.GroupByArr.Length - 1))
                        {
                            if (row.ContainsKey("Mouseover_" + colName))
                            {
                                // The content marker is removed, and \n and \r each become <BR/>,
                                // so a \r\n pair yields two breaks.
                                mouseOver = System.Convert.ToString(row["Mouseover_" + colName])?.Replace("[Mouseover_Content]", "")?.Replace("\n", "<BR/>")?.Replace("\r", "<BR/>") ?? mouseOver;
                            }
                        }

                        cellAttributes += GetAdditionalDrillDownAttributes(row, colName, groupLevel);

                        // An unmapped status is logged and swapped for the missing-status value so
                        // the cell still gets an icon class.
                        if (!_cssAppender.HasIconNameMapping(valueStr))
                        {
                            Trace.TraceWarnLog("Status icon for status " + valueStr + " not mapped, will be missing in exported report.");
                            valueStr = _cssAppender.MissingStatus;
                        }

                        BuildStatusCell(sb, valueStr, cellAttributes, mouseOver);
                    }
                    else
                    {
                        // Non-status text is cleaned once and used as both the cell content and
                        // its mouseover.
                        var cleanStr = CleanString(valueStr);
                        BuildCell(sb, cleanStr, cellAttributes, cleanStr);
                    }
                }
            }
            sb.AppendLine("</tr>\n");
            WriteBuffer(sb.ToString());
        }
    }
}
