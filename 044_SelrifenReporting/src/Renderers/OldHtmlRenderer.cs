/*
 * Writes a report as one HTML table to the Output stream, sending each piece as UTF-8 bytes as
 * soon as it is built. Initialize writes the document head and the caption row, RenderRow writes
 * one table row per call, and CleanUp writes the closing markup with the criteria footer.
 * RenderCriteriaExport must run before CleanUp, or the footer stays empty. Group-by columns are
 * drawn through one OldGroupByStatus per column, which keeps rowspan state across successive
 * RenderRow calls. Cell text that is a status is turned into a CSS class on an empty cell instead
 * of being shown as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Common;
using System.Xml.XPath;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Renderer of reports in HTML format.
    /// </summary>
    [Obsolete("Not used any more")]
    class OldHtmlRenderer : OldBaseTextHtmlRenderer
    {
        #region Nested type: GroupByStatus

        /// <summary>
        /// One instance per group-by column. Its RowSpan and RowCount persist between rows so that
        /// each run of equal values is covered by a single cell.
        /// </summary>
        public class OldGroupByStatus
        {
            /// <summary>
            /// Column name
            /// </summary>
            public string ColName { get; set; }

            /// <summary>
            /// The number of groups by this column
            /// </summary>
            public long RowSpan { get; set; }

            /// <summary>
            /// Number of running repetition of the same value
            /// </summary>
            public long RowCount { get; set; }

            private readonly IRenderer _renderer;
            private readonly OldBaseTextHtmlRenderer.Formatter _cellFormatter;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="renderer">Renderer</param>
            /// <param name="colName">Column name</param>
            public OldGroupByStatus(IRenderer renderer, string colName)
            {
                ColName = colName;
                RowSpan = 0;
                RowCount = 0;
                _renderer = renderer;
                // Takes the column's formatter from the renderer's CellFormatters; the cast
                // through object throws InvalidCastException if the stored value is non-null and
                // not a Formatter.
                _cellFormatter = (OldBaseTextHtmlRenderer.Formatter)(object)renderer.CellFormatters[colName];
            }

            /// <summary>
            /// Emits a cell only when a run starts and returns "" for the rest of the run, leaving
            /// the rowspan of the first cell to cover those rows. For example, if the first row
            /// carries "Col:nr" = 3, RowCount 0 is at least RowSpan 0, so a cell with rowspan 3 is
            /// written. The next two rows return "", and the fourth row starts a new cell.
            /// </summary>
            public string CellHtml(Dictionary<string, object> record)
            {
                string cellHtml = "";
                if (RowCount >= RowSpan)
                {
                    string cellText = (record[ColName] ?? "").ToString();

                    // Values whose text contains "BLL." skip the formatter and are shown raw.
                    if (_cellFormatter != null && !cellText.Contains("BLL."))
                    {
                        cellText = _cellFormatter(
                            record[ColName], record, _renderer, ColName) ?? "";
                    }

                    RowCount = 0;
                    // The run length comes from the companion key ColName + ":nr", and unboxing it
                    // needs a boxed long. Without that key the span is 1, so every row gets its
                    // own cell.
                    if (record.TryGetValue(ColName + ":nr", out object nr))
                    {
                        RowSpan = (long)nr;
                    }
                    else
                    {
                        RowSpan = 1;
                    }

                    // A status match becomes an empty cell whose class is the captured status,
                    // with "N" drawn using the "S" class.
                    if (FormatterUtils.StatusRegex.IsMatch(cellText))
                    {
                        string status = FormatterUtils.StatusRegex.Matches(cellText)[0].Groups["status"].Value;
                        cellHtml = String.Format(
                            "<td valign=\"top\" rowspan=\"{0}\" class=\"{1}\"></td>", RowSpan, status == "N" ? "S" : status
                        );
                    }
                    else
                    {
                        cellHtml = String.Format(
                            "<td valign=\"top\" rowspan=\"{0}\">{1}</td>", RowSpan, HttpUtility.HtmlEncode(cellText.Replace((char)0, ' '))
                        );
                    }
                }

                // The count also increases on rows that emitted nothing, because it tracks the
                // position within the current run.
                RowCount += 1;
                return cellHtml;
            }

            /// <summary>
            /// Used in the common-header layout. It keeps no rowspan state, and each call returns
            /// one bold cell indented by the group level.
            /// </summary>
            public string CellHtml(int groupLevel, Dictionary<string, object> record)
            {
                string cellHtml = "";

                string cellText;
                if (_cellFormatter != null)
                {
                    cellText = _cellFormatter(
                        record[ColName], record, _renderer, ColName) ?? "";
                }
                else
                {
                    cellText = (record[ColName] ?? "").ToString();
                }

                // "Missed Window" is joined into one word before the status check, so it can serve
                // as a single class name.
                if (cellText == "Missed Window")
                {
                    cellText = "MissedWindow";
                }

                // A level of 0 or less gives 3px; higher levels give 40px each, so level 2 gives
                // 80px.
                int padding = groupLevel <= 0 ? 3 : groupLevel * 40;
                if (FormatterUtils.StatusRegex.IsMatch(cellText))
                {
                    string status = FormatterUtils.StatusRegex.Matches(cellText)[0].Groups["status"].Value;
                    cellHtml = String.Format(
                        "<td style=\"padding-left:{0}px\" class=\"bld {1}\"></td>", padding, status == "N" ? "S" : status);
                }
                else
                {
                    cellHtml = String.Format(
                        "<td style=\"padding-left:{0}px\" class=\"bld\">{1}</td>", padding, HttpUtility.HtmlEncode(cellText.Replace((char)0, ' ')));
                }

                return cellHtml;
            }
        }

        #endregion

        /// <summary>
        /// Filled in Initialize with one entry per GroupByArr column, in the same order, so
        /// RenderRow can index it by group level.
        /// </summary>
        private List<OldGroupByStatus> _groupByCurrent;

        private static readonly Regex NumberRegex = new Regex("^[0-9]+\\.*[0-9]*$", RegexOptions.Compiled);
        /// <summary>
        /// Used only for the "State" column; the listed values include "Missed Window" with its
        /// space.
        /// </summary>
        private static readonly Regex IpStatusRegex = new Regex(
            "^(Pending|Running|FailedIP|Future|Missed Window|SuccessIP|Restarted|Severed){1}$",
            RegexOptions.Compiled
        );

        /// <summary>
        /// Set by RenderCriteriaExport and substituted into the closing markup by CleanUp.
        /// </summary>
        private string criteriaFooterHtml = String.Empty;

        internal OldHtmlRenderer()
        {
            GroupRollup = false;
        }

        public override void RenderRow(
            int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            StringBuilder html = new StringBuilder();

            html.Append("<tr>");
            bool foundGroup = false;
            // With a common header, a row whose groupLevel is below the number of group columns
            // gets one indented group cell and then only its GroupVisibleCols. Deeper rows get no
            // group cell. Without a common header, each group column adds its rowspan cell, or
            // nothing while a run continues.
            if (UseCommonHeader && GroupByArr.Length != 0)
            {
                if (groupLevel < GroupByArr.Length)
                {
                    foundGroup = true;
                    html.Append(_groupByCurrent[groupLevel].CellHtml(groupLevel, row));
                }
            }
            else
            {
                _groupByCurrent.ForEach(cell => html.Append(cell.CellHtml(row)));
            }

            foreach (string key in row.Keys)
            {
                // The key is compared case-insensitively. Cells follow the order of row.Keys, and
                // group-by columns are skipped because they were drawn above.
                if (key.ToLower().Equals("grouplevel"))
                {
                    continue;
                }
                if (!VisibleCols.Contains(key) && !ExportHiddenCols.Contains(key))
                {
                    continue;
                }
                if (GroupBy.Contains(key))
                {
                    continue;
                }
                if (foundGroup && !GroupVisibleCols.Contains(key))
                {
                    continue;
                }

                html.Append("<td");
                
                string cellContent = String.Empty;
                object rawCellContent = row[key];

                OldBaseTextHtmlRenderer.Formatter cellFormatter = CellFormatters[key] as OldBaseTextHtmlRenderer.Formatter;
                // A null value gives an empty cell unless the column has a formatter, which then
                // receives null; DataCollectionStatus, for example, would show "Never Processed".
                if (rawCellContent == null)
                {
                    if (cellFormatter != null)
                    {
                        cellContent = cellFormatter(null, row, this, key) ?? String.Empty;
                    }
                }
                else if (rawCellContent is DateTime)
                {
                    // DateTime values bypass the column's formatter.
                    cellContent = Formatters.DateTimeValue(
                        rawCellContent,
                        row, this, key,
                        additionalInfo.formatterShortDatetimeValue,
                        additionalInfo.formatterShortDatetimeValue);
                    // The width attribute is written inside the opening td because ">" has not
                    // been appended yet.
                    if (FormatterUtils.IsBackupDayColumn(key))
                    {
                        html.Append(" width = 100px ");
                    }
                }
                else if (cellFormatter != null)
                {
                    if (rawCellContent is IColumnDescriptor columnDescriptor)
                    {
                        // A column descriptor goes to the formatter as its formatted value when
                        // HasOp is true, and as an empty string otherwise.
                        if (columnDescriptor.HasOp)
                        {
                            string valueBefore = columnDescriptor.GetFormattedValue();
                            cellContent = cellFormatter(valueBefore, row, this, key) ?? String.Empty;
                        }
                        else
                        {
                            cellContent = cellFormatter(String.Empty, row, this, key) ?? String.Empty;
                        }
                    }
                    else
                    {
                        cellContent = cellFormatter(rawCellContent, row, this, key) ?? String.Empty;
                    }
                }
                else
                {
                    cellContent = (rawCellContent ?? String.Empty).ToString();
                }

                // A captured status has any "ipt_" prefix stripped, so "ipt_Running" gives class
                // "Running". The cell text is then cleared so that only the class image shows.
                if (FormatterUtils.StatusRegex.IsMatch(cellContent))
                {
                    string status = FormatterUtils.StatusRegex.Matches(cellContent)[0].Groups["status"].Value;
                    if (status.StartsWith("ipt_")) { status = status.Substring(4); }
                        html.Append(" class=\"" + (status == "N" ? "S" : status) + "\"");
                    cellContent = String.Empty;
                }
                else if (key == "State" && IpStatusRegex.IsMatch(cellContent))
                {
                    if (cellContent == "Missed Window") { cellContent = "MissedWindow"; }
                    html.Append(" class=\"" + cellContent + "\"");
                    cellContent = String.Empty;
                }
                // Null characters are replaced with spaces before HTML encoding.
                html.Append(">").Append(HttpUtility.HtmlEncode(cellContent.Replace((char)0, ' '))).Append("</td>");
            }
            html.AppendLine("</tr>");

            string htmladd = html.ToString();
            // These characters are replaced with their entity forms after encoding, because
            // HtmlEncode leaves them unchanged.
            htmladd = htmladd.Replace("≥", "&gt;=");
            htmladd = htmladd.Replace("≤", "&lt;=");

            byte[] data = Encoding.UTF8.GetBytes(htmladd);
            Output.Write(data, 0, data.Length);
        }

        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
            criteriaFooterHtml = "<div>" + FormatterUtils.BuildCriteriaFooterHtml(dateString, criteria, false) + "</div>";
        }

        public override void Initialize(
            Stream output, Entities.Reports.SavedReport savedReport, XElement columnsSettings, Entities.Reports.AdditionalInfoExportReport additionalInfo)
        {
            // Set before any row is rendered, so that ImageMapping adds its markers to this
            // renderer's cells.
            UseHtmlRendering = true;

            base.Initialize(output, savedReport, columnsSettings, additionalInfo);
            // Built after base.Initialize has run, with one OldGroupByStatus per group column.
            _groupByCurrent = GroupByArr.Select(
                colName => new OldGroupByStatus(this, colName)
            ).ToList();

            string timeStamp = additionalInfo.timestamp;

            // With no saved name, the title comes from the ReportTitle element's Title attribute;
            // a missing element or attribute throws NullReferenceException.
            string reportName = String.IsNullOrEmpty(savedReport.savedreport_name)
    ? columnsSettings.XPathSelectElement("//ReportTitle").Attribute("Title").Value
    : savedReport.savedreport_name;

            string dateString = Selrifen.Reporting.ReportExporting.ReportExporter.BuildCriteriaDateString(
                savedReport,
                additionalInfo.timeZoneID,
                additionalInfo.timeZoneName,
                additionalInfo.timeZone,
                additionalInfo.formatterDatetimeValue);

            // The head comes first and the caption row second; RenderRow output follows after
            // these.
            WriteDocumentStart(reportName, timeStamp, dateString);
            WriteTableHeaders();
        }

        public override void CleanUp()
        {
            // Only the criteria footer placeholder is replaced; the other placeholder comment
            // stays in the output.
            var htmlClose = BuildDocumentCloseHtml().Replace("<!-- CRITERIA FOOTER PLACEHOLDER -->",
            criteriaFooterHtml);
            byte[] data = Encoding.UTF8.GetBytes(htmlClose);
            Output.Write(data, 0, data.Length);

            base.CleanUp();
        }

        private static string BuildDocumentStartHtml(
            string reportName, 
            string timestamp,
            string dateString, 
            string logoBase64
        ) {
            using (new OldHtmlRenderer()) {
                string title = reportName + timestamp;
                // Fills the CSS template's placeholders, in order, with the thirteen image values.
                string styles = String.Format(Resources.HtmlEmailReports_CssStyleBlock, FormatterUtils.RedXBase64,
                    FormatterUtils.GreenCheckBase64, FormatterUtils.YellowDashBase64, FormatterUtils.GreyCheckBase64,
                    FormatterUtils.NoteBase64, FormatterUtils.IpFailedBase64, FormatterUtils.IpQueuedBase64,
                    FormatterUtils.IpInProgressBase64, FormatterUtils.IpMissedWindowBase64, FormatterUtils.IpFutureBase64,
                    FormatterUtils.IpRestartedBase64, FormatterUtils.IpSeveredBase64, FormatterUtils.IpSuccessBase64
                );

                StringBuilder html = new StringBuilder();

                html.AppendLine(Resources.HtmlEmailReports_HtmlStartTags);
                html.AppendLine("<head>");
                html.AppendLine(styles);
                // The title is the report name joined directly to the timestamp with no separator,
                // and it is encoded wherever it is written.
                html.AppendLine("<title>" + HttpUtility.HtmlEncode(title) + "</title>");
                html.AppendLine("</head>");
                html.AppendLine("<body>");
                html.AppendLine("<!-- MESSAGE PLACEHOLDER -->");
                html.AppendLine("<div>");
                html.AppendLine("<img src=\"" + logoBase64 + "\" /><br />");
                html.AppendLine("<span>" + HttpUtility.HtmlEncode(title) + "</span><br />");
                html.AppendLine("<table border=\"0\">");
                return html.ToString();
            }
        }

        private static string BuildDocumentCloseHtml()
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("</table>");
            html.AppendLine("<!-- MESSAGE_RFX_MAILING_REPORT_BODY PLACEHOLDER -->");
            html.AppendLine("<!-- CRITERIA FOOTER PLACEHOLDER -->");
            html.AppendLine(Resources.HtmlEmailReports_HtmlEndTags);

            return html.ToString();
        }

        private void WriteDocumentStart(string reportName, string timestamp, string dateString)
        {
            string html = BuildDocumentStartHtml(reportName, timestamp, dateString, additionalInfo.logoBase64);
            byte[] data = Encoding.UTF8.GetBytes(html);
            Output.Write(data, 0, data.Length);
        }

        private void WriteTableHeaders()
        {
            StringBuilder html = new StringBuilder();
            html.Append("<tr>");
            // One encoded th per caption, in the order of Captions, so the captions line up with
            // the data cells only if they follow the same column order.
            foreach (string caption in Captions)
            {
                html.Append("<th>" + HttpUtility.HtmlEncode(caption) + "</th>");
            }
            html.Append("</tr>");
            html.AppendLine();

            byte[] data = Encoding.UTF8.GetBytes(html.ToString());
            Output.Write(data, 0, data.Length);
        }
    }
}
