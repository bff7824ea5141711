/*
 * Builds the HTML for one report row per RowRender call on top of NewHtmlRenderer, with the same
 * row logic as AltaVexHtmlRenderer. It writes the group-by cells, then walks the ordered data
 * columns, and plain values become cleaned text cells. Status values are normalized using the
 * row's failure flags and may get a click-through to the detail page. They also get mouseover text
 * and are written as icon cells. The _drilldownIndex field carries across rows so each link on
 * this instance gets its own textid, and each row is sent to WriteBuffer as a single string.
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
    internal class NewAltaVexHtmlRenderer : NewHtmlRenderer
    {
        /// <summary>
        /// Starts at 1 and is incremented before use, giving textids 2, 3, 4 and so on per
        /// instance.
        /// </summary>
        private int _drilldownIndex;
        private readonly string _baseDetailUrl;

        /// <summary>
        /// Becomes the reportid of each detail link; 0 if never set.
        /// </summary>
        internal long SharedReportId { get; set; }

        internal NewAltaVexHtmlRenderer(ICssAppender cssAppender, IJsAppender jsAppender, IReportIconRepository<string> iconRepo, ICellFormatterFactory<string> formatterFactory)
            : base(cssAppender, jsAppender, iconRepo, formatterFactory)
        {
            _baseDetailUrl = "sfdetailv20.php";
            _drilldownIndex = 1;
        }

        /// <summary>
        /// Escapes each key and value with Uri.EscapeDataString and ends every pair with '&amp;';
        /// e.g. {detaildata: "JobDate:Col;Client:A B"} yields
        /// sfdetailv20.php?detaildata=JobDate%3ACol%3BClient%3AA%20B&amp;.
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
            // Filled lazily on the first row; a null code makes the errSet part of the failure
            // test false.
            if (!customFailureCode.HasValue)
                customFailureCode = additionalInfo.customFailureErrorCodeWithIcon;

            var sb = new StringBuilder();

            string currentRowClass = IsOddRow ? "odd" : "even";
            // Flipped on every call so that consecutive rows alternate between odd and even
            // classes.
            IsOddRow = !IsOddRow;

            sb.Append("<tr class=\"" + currentRowClass + "\">");
            // Under a common header only the current level's group cell is emitted, and none when
            // groupLevel is past the last level; otherwise all current group cells are emitted.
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
                // Group-by columns and the grouplevel column are excluded from the data cells;
                // lowercasing catches any casing of grouplevel.
                if (!colName.ToLower().Equals("grouplevel") && !ColumnDescriptors[colName].IsGroupByColumn)
                {
                    var valueStr = GetFormattedCellValue(row, colName);
                    var cellAttributes = GetHTMLCellAttributes(colName);
                    var mouseOver = "";
                    if (row.ContainsKey("Mouseover"))
                    {
                        mouseOver = Convert.ToString(row["Mouseover"]);
                    }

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

                    // Status detection uses the status pattern, plus backup state names for the
                    // State column only.
                    if (FormatterUtils.StatusRegex.IsMatch(valueStr) ||
                        (colName == "State" && FormatterUtils.BackupStates.Contains(valueStr)))
                    {
                        this.BuildGroupMappingIfNecessary();

                        // Column-specific keys, when present, replace the row-wide orangebit and
                        // errorsetcode for this cell only.
                        if (row.ContainsKey("OrangeBit_" + colName))
                        {
                            orangeBit = Convert.ToInt32(row["OrangeBit_" + colName]);
                        }

                        if (row.ContainsKey("Errorset_" + colName))
                        {
                            errSet = Convert.ToInt32(row["Errorset_" + colName]);
                        }

                        // A non-zero orange bit alone is enough; otherwise every errSet bit must
                        // be in customFailureCode, e.g. with code 12, errSet 4 gives 4 & 12 = 4
                        // (true) and errSet 5 gives 5 & 12 = 4 (false).
                        var isFailedSuccessIP = orangeBit != 0 || ((errSet != 0) && ((errSet & customFailureCode) == errSet));
                        valueStr = NormalizeStatusField(valueStr, colName, isFailedSuccessIP);
                        if (HasDrillDownMouseOver)
                        {
                            if (IsDateColumn(colName))
                            {
                                var detailUrlP = new Dictionary<string, string>();
                                detailUrlP.Add("reportid", SharedReportId.ToString());
                                // Each link takes the next index, continuing across rows.
                                detailUrlP.Add("textid", (++_drilldownIndex).ToString());
                                // e.g. date column Mon, backup_id 42 and one group level mapped to
                                // Client=A give detaildata JobDate:Mon;backup_id:42;Client:A and
                                // groupby Client.
                                detailUrlP.Add("detaildata", "JobDate:" + colName);
                                if (row.ContainsKey("backup_id"))
                                {
                                    detailUrlP["detaildata"] += string.Format(";backup_id:{0}", row["backup_id"]);
                                }

                                var groupByCols = new List<string>();
                                // Includes every group level up to and including the current one. Each
                                // group column must have an entry in _groupMapping and in the row,
                                // or the indexer throws.
                                for (int i = 0; i <= groupLevel && i < _groupByCurrent.Count; i++)
                                {
                                    var colNameGroup = _groupByCurrent[i].ColName;
                                    var colGroup = _groupMapping[colNameGroup];
                                    detailUrlP["detaildata"] += string.Format(";{0}:{1}", colGroup, row[colGroup]);
                                    groupByCols.Add(colGroup);
                                }

                                // groupby lists the mapped group columns in level order, joined by
                                // commas, and is empty when no level is covered.
                                detailUrlP.Add("groupby", string.Join(",", groupByCols));
                                var detailUrl = GetAltavexDetailUrl(detailUrlP);
                                cellAttributes += "style=\"cursor: pointer;\" onclick=\"document.location.href='" + detailUrl + "'\"";
                            }
                        }

                        // Outside job-trends reports any row may use its per-column mouseover;
                        // inside them only rows at the last group level do.
                        if (!this._isJobTrendsReport || (this._isJobTrendsReport && groupLevel == this.GroupByArr.Length - 1))
                        {
                            if (row.ContainsKey("Mouseover_" + colName))
                            {
                                // If the column text converts to null, the row-wide mouseover is
                                // kept.
                                mouseOver = System.Convert.ToString(row["Mouseover_" + colName])?.Replace("[Mouseover_Content]", "")?.Replace("\n", "<BR/>")?.Replace("\r", "<BR/>") ?? mouseOver;
                            }
                        }

                        // Further attributes from the base renderer are appended after any onclick
                        // set above.
                        cellAttributes += GetAdditionalDrillDownAttributes(row, colName, groupLevel);

                        // A missing icon mapping is logged as a warning and rendered with
                        // MissingStatus instead.
                        if (!_cssAppender.HasIconNameMapping(valueStr))
                        {
                            Trace.TraceWarnLog("Status icon for status " + valueStr + " not mapped, will be missing in exported report.");
                            valueStr = _cssAppender.MissingStatus;
                        }

                        BuildStatusCell(sb, valueStr, cellAttributes, mouseOver);
                    }
                    else
                    {
                        // The cleaned text is both the cell body and its mouseover.
                        var cleanStr = CleanString(valueStr);
                        BuildCell(sb, cleanStr, cellAttributes, cleanStr);
                    }
                }
            }
            sb.AppendLine("</tr>\n");
            // The row is written only once all its cells are built.
            WriteBuffer(sb.ToString());
        }
    }
}
