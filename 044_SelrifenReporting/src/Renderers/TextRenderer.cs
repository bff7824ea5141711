/*
 * Writes a report as delimited text: CSV with quoted cells when the separator is a comma, unquoted
 * cells otherwise. Initialization writes the title, an optional description and a header row. Each
 * data row and the summary row then list group-by columns in GroupByIndex order, followed by the
 * other columns in ColumnOrderNames order, and leave out any column named grouplevel. Every cell
 * passes through AppendWrappedTableCell, and WriteBuffer writes all text to the output as UTF-8.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Entities.Reports;

namespace Selrifen.Reporting.Renderers
{
    internal class TextRenderer : TextRendererBase
    {
        private string QuoteWrap { get; }
        private bool HideRollUpRows { get; }
        /// <summary>
        /// Only a comma separator turns on double-quote wrapping; any other separator, such as a
        /// tab, leaves cells unquoted.
        /// </summary>
        public TextRenderer(ICellFormatterFactory<string> formatterFactory, string fieldSeparater, bool hideRollUpRows = false) : base(formatterFactory)
        {
            FieldSeparator = fieldSeparater;
            QuoteWrap = FieldSeparator == ","
                            ? "\""
                            : "";
            HideRollUpRows = hideRollUpRows;
        }


        /// <summary>
        /// Writes the three header blocks in file order. The saved report name wins, and the
        /// metadata ReportTitle Title attribute is used only when that name is null or empty, which
        /// can leave the title null.
        /// </summary>
        protected override void InitializeInstance(System.IO.Stream output, SavedReport savedReport, XElement metadata, AdditionalInfoExportReport additionalInfo)
        {
            var timestamp = additionalInfo.timestamp;

            var reportName = string.IsNullOrEmpty(savedReport.savedreport_name)
                                ? metadata.XPathSelectElement("//ReportTitle")?.Attribute("Title")?.Value
                                : savedReport.savedreport_name;

            AddTitle(reportName, timestamp);
            AddReportDescription(savedReport.includeReportDescription, savedReport.savedreport_description);
            FetchCaptions();
        }

        private void AddTitle(string reportName, string timestamp)
        {
            var sbHeader = new StringBuilder();
            // The timestamp follows the name directly, with no space between them.
            sbHeader.AppendLine(reportName + timestamp);
            sbHeader.AppendLine("=============================================");
            WriteBuffer(sbHeader.ToString());
        }

        private void AddReportDescription(bool includeReportDescription, string reportDescription)
        {
            // Nothing is written when the description is turned off or is null or empty.
            if (!includeReportDescription || string.IsNullOrEmpty(reportDescription))
            {
                return;
            }

            var sbHeader = new StringBuilder();
            sbHeader.AppendLine("Report Description: " + reportDescription);
            sbHeader.AppendLine("=============================================");
            WriteBuffer(sbHeader.ToString());
        }

        private void FetchCaptions()
        {
            StringBuilder sb = new StringBuilder();

            // The separator starts empty and becomes FieldSeparator after the first written cell,
            // so no line begins with a separator.
            string separator = "";
            foreach (var descriptor in ColumnDescriptors.Values.Where(c => c.IsGroupByColumn).OrderBy(c => c.GroupByIndex))
            {
                // A column with a null label still gets an empty header cell.
                var columnText = descriptor.ColumnLabel??"";
                if (!columnText.ToLower().Equals("grouplevel"))
                {
                    AppendWrappedTableCell(sb, columnText, separator);
                    separator = FieldSeparator;
                }
            }

            foreach (var caption in ColumnOrderNames)
            {
                if (!ColumnDescriptors[caption].IsGroupByColumn)
                {
                    var columnText = ColumnDescriptors[caption].ColumnLabel??"";
                    if (!columnText.ToLower().Equals("grouplevel"))
                    {
                        AppendWrappedTableCell(sb, columnText, separator);
                        separator = FieldSeparator;
                    }
                }
            }
            sb.AppendLine();
            WriteBuffer(sb.ToString());
        }

        protected override void RowRender(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            StringBuilder sb = new StringBuilder();

            string separator = "";

            // With HideRollUpRows, roll-up rows above the detail level are dropped. Example: with
            // two group-by columns and no common header, levels 0 and 1 return early and level 2
            // is written; with a common header, only level 0 returns early.
            if (HideRollUpRows && GroupByArr.Length > 0)
            {
                if (!UseCommonHeader && groupLevel < GroupByArr.Length|| UseCommonHeader && groupLevel < GroupByArr.Length-1)
                {
                    return;
                }
            }

            foreach (var col in ColumnDescriptors.Values.Where(c => c.IsGroupByColumn).OrderBy(c => c.GroupByIndex))
            {
                if (!col.ColName.ToLower().Equals("grouplevel"))
                {
                    FormatCell(sb, row, col.ColName, separator);
                    separator = FieldSeparator;
                }
            }

            foreach (var caption in ColumnOrderNames.Where(cn => !ColumnDescriptors[cn].IsGroupByColumn))
            {
                //data rows does not require label filter
                if (!caption.ToLower().Equals("grouplevel"))
                {
                    FormatCell(sb, row, caption, separator);
                    separator = FieldSeparator;
                }
            }
            sb.AppendLine();
            //Don't write ≥ ≤ in CSV: this is not supported by Excel
            sb.Replace("≥", ">=")
              .Replace("≤", "<=");
            WriteBuffer(sb.ToString());
        }

        private void FormatCell(StringBuilder sb, Dictionary<string, object> row, string columnName, string separator)
        {
            // Formats the raw value, then reduces compound status values to their bare status
            // code, where N becomes S, before the cell is wrapped.
            string cellValue = GetFormattedCellValue(row, columnName);

            //Convert ipswitch severity to just statuses
            cellValue = NormalizeStatusField(cellValue, columnName);

            AppendWrappedTableCell(sb, cellValue, separator);
        }

        

        public override void RenderSummaryRow()
        {
            // Builds one line in the same column order as the data rows, but takes each value from
            // the column descriptor's own aggregate instead of from a row.
            var sbRow = new StringBuilder();

            string separator = "";

            foreach (var col in ColumnDescriptors.Values.Where(c => c.IsGroupByColumn).OrderBy(c => c.GroupByIndex))
            {
              
                if (!col.ColName.ToLower().Equals("grouplevel"))
                {
                    FormatSummaryCell(sbRow, col.ColName, separator);
                    separator = FieldSeparator;
                }
            }

            foreach (var caption in ColumnOrderNames.Where(cn => !ColumnDescriptors[cn].IsGroupByColumn))
            {
                if (!caption.ToLower().Equals("grouplevel"))
                {
                    FormatSummaryCell(sbRow, caption, separator);
                    separator = FieldSeparator;
                }
            }

            WriteBuffer(sbRow.ToString());
        }

        private void FormatSummaryCell(StringBuilder sb, string columnName, string separator)
        {
            IColumnDescriptor cd = ColumnDescriptors[columnName];
            // Sets the descriptor's Format property itself, so a datetime column keeps the export
            // datetime format for later calls as well.
            cd.Format = !string.IsNullOrEmpty(cd.Type) && cd.Type == "datetime" ? additionalInfo.formatterDatetimeValue : cd.Format;
            // A column without an aggregate operation gets an empty cell.
            string strValue = cd.HasOp ? cd.GetFormattedValue() : string.Empty;

            if (Formatters.ContainsKey(columnName))
            {
                // The formatter expects a row, so the summary value is wrapped in a one-entry
                // dictionary keyed by the column name.
                var row = new Dictionary<string, object> { { columnName, strValue } };
                strValue = Formatters[columnName].Invoke(strValue, row, this, columnName);
            }

            //Convert ipswitch severity to just statuses
            strValue = NormalizeStatusField(strValue, columnName);

            AppendWrappedTableCell(sb, strValue, separator);
        }


        private void AppendWrappedTableCell(StringBuilder sb, string strValue, string separator)
        {
            sb.Append(separator);
            sb.Append(QuoteWrap);
            // CleanString turns null or empty into an empty string, replaces NUL characters and
            // HTML-encodes the text before the quote and NUL replacements on this line.
            sb.Append(CleanString(strValue).Replace("\"", "\"\"").Replace('\0',' '));
            sb.Append(QuoteWrap);
        }

        /// <summary>
        /// Text output writes no criteria block; the override is left empty.
        /// </summary>
        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
           
        }

    }
}
