/*
 * Writes a report as an Excel workbook with EPPlus into the stream passed to Initialize.
 * Initialize creates a single sheet and lays out the top block: logo, title, timestamp, optional
 * description and a styled column header row. Each RenderRow call then writes one data row,
 * picking a formatter per column to turn the value into text and recording the longest text per
 * column. Dispose must come last, because through CleanUp it adds an autofilter on the header row,
 * autofits short columns, saves and disposes the package, and stores the output as base64.
 * excelRowIndex is the shared cursor that every writer advances.
 */
using Common;
using Entities.Reports;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Selrifen.Reporting.Renderers
{
   internal class ExcelRenderer : OldRenderer
    {
        /// <summary>
        /// Package bound to the output stream; it is created in Initialize, then saved and disposed
        /// in CleanUp.
        /// </summary>
        private ExcelPackage excelWriter;
        private ExcelWorksheet excelWorksheet;
        /// <summary>
        /// 1-based number of the next sheet row to write; every method that writes moves it
        /// forward.
        /// </summary>
        private int excelRowIndex = 1;
        /// <summary>
        /// Row holding the column captions, used for the autofilter range.
        /// </summary>
        private int excelColumnsHeaderRowIndex = 0;

        private const string headerBackgroundColor = "#F1F2F1";

        internal delegate ExcelRange Formatter(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName);

        /// <summary>
        /// Longest text length seen per column, keyed by column number as a string;
        /// AutofixColumnsThatIsNotTooBig reads it.
        /// </summary>
        Dictionary<string, int> columnsMaxWidths;

        private readonly string logoBase64;

        public ExcelRenderer(string logoBase64)
        {
            this.logoBase64 = logoBase64;
        }

        /// <summary>
        /// Must run before any row is written. With a description, the logo is in row 1, title in
        /// 2, timestamp in 3, row 4 blank, description label in 5, text in 6, row 7 blank, captions
        /// in 8 and data from 9. Without a description, captions go in row 5 and data starts at 6.
        /// </summary>
        public override void Initialize(Stream output, SavedReport savedReport, XElement metadata, AdditionalInfoExportReport additionalInfo)
        {
            excelWriter = new ExcelPackage(output);
            excelWorksheet = excelWriter.Workbook.Worksheets.Add("Sheet1"); //workbook, sheet name
            columnsMaxWidths = new Dictionary<string, int>();
            // Runs before AddLogo and the header rows, whose merges span CaptionsFull.Length
            // columns.
            base.Initialize(output, savedReport, metadata, additionalInfo);

            excelRowIndex = 1;

            AddLogo();
            AddHeader(additionalInfo.timestamp);

            excelRowIndex++;

            // Captions go one per column starting at A, each with a thin border on all four sides,
            // bold text and the solid header fill.
            int excelColumns = 0;
            foreach (var caption in CaptionsFull)
            {
                excelColumns++;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Value = caption;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Font.Bold = true;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                excelWorksheet.Cells[excelRowIndex, excelColumns].Style.Fill.BackgroundColor.SetColor(ColorTranslator.FromHtml(headerBackgroundColor));
            }
            excelColumnsHeaderRowIndex = excelRowIndex;
            excelRowIndex++;
        }
        /// <summary>
        /// Places the logo 8 pixels below the top of row 1, grows row 1 to fit it, then merges row
        /// 1 across all columns. When the base64 converts to null, nothing is added, not even the
        /// merge.
        /// </summary>
        private void AddLogo()
        {
            byte[] logoBytes = FormatterUtils.ConvertImageToByteArray(logoBase64);
            if (logoBytes == null)
            {
                return;
            }
            using (Stream logoStreams = new MemoryStream(logoBytes))
            {
                int top = 8;
                System.Drawing.Image logo = System.Drawing.Image.FromStream(logoStreams);
                excelWorksheet.Drawings.AddPicture("Logo", logo).SetPosition(0, top, 0, 0);
                excelWorksheet.Row(1).Height = logo.Height + top;
            }
            MergeCells(1);
        }


        private void AddHeader(string timestamp)
        {
            AddReportName(timestamp);
            AddReportDescription(ReportDescription);
        }

        /// <summary>
        /// Moves past the current row, then writes the bold title and the timestamp on the next two
        /// rows, each merged across all columns. The cursor is left on the row after the timestamp.
        /// </summary>
        private void AddReportName(string timestamp)
        {
            excelRowIndex++;
            var reportNameCell = excelWorksheet.Cells[excelRowIndex, 1];
            reportNameCell.Value = Title;
            reportNameCell.Style.Font.Bold = true;
            MergeCells(excelRowIndex);
            excelRowIndex++;
            excelWorksheet.Cells[excelRowIndex, 1].Value = timestamp;
            MergeCells(excelRowIndex);
            excelRowIndex++;
        }

        /// <summary>
        /// Does nothing when ReportDescription is null or empty. Otherwise it follows the same
        /// pattern as AddReportName: one row skipped, then a bold label row and a text row.
        /// </summary>
        private void AddReportDescription(string reportDescription)
        {
            if (string.IsNullOrEmpty(ReportDescription)) return;

            excelRowIndex++;
            var reportDescriptionCell = excelWorksheet.Cells[excelRowIndex, 1];
            reportDescriptionCell.Value = "Report Description:";
            reportDescriptionCell.Style.Font.Bold = true;
            MergeCells(excelRowIndex);
            excelRowIndex++;
            excelWorksheet.Cells[excelRowIndex, 1].Value = reportDescription;
            MergeCells(excelRowIndex);
            excelRowIndex++;
        }

        /// <summary>
        /// Sections are ignored; every row lands on the one sheet under the one header row.
        /// </summary>
        public override void NewSection(string title, IEnumerable<float> widths, IEnumerable<string> captions)
        {
        }

        /// <summary>
        /// Case-insensitive linear search of ColumnsNames. Returns the 0-based position of the
        /// first match, or -1 when key names no column.
        /// </summary>
        int GetColumnIndexFromColumnNamesArray(string key)
        {
            int ret = -1;

            for (int i = 0; i < ColumnsNames.Length; i++)
            {
                if (ColumnsNames[i].ToUpper() == key.ToUpper())
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes one row at the cursor and moves the cursor down one. Grand-total rows, at level
        /// GroupByArr.Length + 1, return before anything is written. Keys named grouplevel in any
        /// case, and keys not in ColumnsNames, are skipped. The sheet column comes from the key's
        /// place in ColumnsNames, not its place in row.
        /// </summary>
        public override void RenderRow(int groupLevel, Dictionary<string, object> row, bool isLastRecord)
        {
            // The base sees every row, totals included, before the Excel-specific checks.
            base.RenderRow(groupLevel, row, isLastRecord);

            bool totalLevelRow = groupLevel == GroupByArr.Length + 1;
            bool leaveRecord = (groupLevel >= 0 && groupLevel <= GroupByArr.Length - 1);
            int recordLevel = GroupByArr.Length;

            if (totalLevelRow)   // skip total values on excel output 
            {
                return;
            }


            foreach (string key in row.Keys)
            {
                if (!key.ToLower().Equals("grouplevel"))
                {
                    object value = row[key];
                    int excelColumns = GetColumnIndexFromColumnNamesArray(key);

                    if (excelColumns != -1)
                    {

                        if (!columnsMaxWidths.ContainsKey(excelColumns.ToString())) columnsMaxWidths.Add(excelColumns.ToString(), 0);

                        excelColumns++;

                        ExcelRange cell = excelWorksheet.Cells[excelRowIndex, excelColumns];
                        // The raw text goes in first, and the formatter chosen below then
                        // overwrites it.
                        cell.Value = Convert.ToString(value);
                        string cellLength = "";
                        Formatter formatter = (Formatter)CellFormatters[key];
                        // Dispatch order: null uses the column formatter or Default; a DateTime
                        // always uses DateTimeValue, even when the column has a formatter; other
                        // values use the formatter if there is one, else Default. Convert.ToString
                        // of null gives an empty string, so a null cell counts as length 0.
                        if (value == null)
                        {
                            cellLength = Convert.ToString(value);
                            if (formatter != null)
                            {
                                formatter(cell, value, row, this, key);
                            }
                            else
                            {
                                Formatters.Default(cell, value, row, this, key);
                            }
                        }
                        else if (value is DateTime)
                        {
                            cellLength = Convert.ToString(value);
                            Formatters.DateTimeValue(cell, value, row, this, key, this.additionalInfo.formatterShortDatetimeValue, this.additionalInfo.formatterDatetimeValue);
                        }
                        else if (formatter != null)
                        {
                            // A column descriptor reaches the formatter as its formatted text, or
                            // as empty text when HasOp is false. A descriptor whose Type is
                            // "datetime" is given the report's full date-time format first.
                            IColumnDescriptor colDesc = value as IColumnDescriptor;
                            if (colDesc != null)
                            {
                                colDesc.TableRowCount = TableRowCount - 1;

                                if (colDesc.HasOp)
                                {
                                    colDesc.Format = String.IsNullOrEmpty(colDesc.Type) || !colDesc.Type.Equals("datetime") ? colDesc.Format : this.additionalInfo.formatterDatetimeValue;
                                    var result = colDesc.GetFormattedValue();
                                    cellLength = result;
                                    formatter(cell, result, row, this, key);
                                }
                                else
                                {
                                    cellLength = "";
                                    formatter(cell, String.Empty, row, this, key);
                                }
                            }
                            else
                            {
                                cellLength = Convert.ToString(value);
                                formatter(cell, value, row, this, key);
                            }
                        }
                        else
                        {
                            cellLength = Convert.ToString(value);
                            Formatters.Default(cell, value, row, this, key);
                        }

                        // Keeps the longest text length under the column's 1-based number, the key
                        // AutofixColumnsThatIsNotTooBig looks up. A missing entry reads as 0
                        // through TryGetValue.
                        int currentWidth;
                        columnsMaxWidths.TryGetValue(excelColumns.ToString(), out currentWidth);
                        columnsMaxWidths[excelColumns.ToString()] = Math.Max(currentWidth, cellLength.Length);
                    }
                }
            }
            excelRowIndex++;
        }

        /// <summary>
        /// Merges column A through the last caption column on one row; with 3 captions and row 2
        /// the range is "A2:C2".
        /// </summary>
        private void MergeCells(int rowNumber)
        {
            var lastColumn = GetLastColumn();
            excelWorksheet.Cells[string.Format("A{0}:{1}{2}", rowNumber, lastColumn, rowNumber)].Merge = true;
        }

        /// <summary>
        /// All formatters share the Formatter signature except DateTimeValue, which also takes two
        /// format strings. Each one sets the cell value to text and returns the same cell.
        /// </summary>
        internal static class Formatters
        {
            /// <summary>
            /// Null becomes empty text, and the ≥ and ≤ signs are spelled out as &gt;= and &lt;=.
            /// </summary>
            public static ExcelRange Default(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                var result = (value ?? "").ToString();
                result = result.Replace("≥", ">=");
                result = result.Replace("≤", "<=");
                cell.Value = result;

                return cell;
            }

            /// <summary>
            /// Maps status codes to labels. "0" and "1000" both read Successful, and any code not
            /// listed, including null and "4", reads Never Processed.
            /// </summary>
            public static ExcelRange DataCollectionStatus(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = (value ?? "").ToString();

                switch (ret)
                {
                    case "-1":
                        ret = "All";
                        break;
                    case "0":
                        ret = "Successful";
                        break;
                    case "1":
                        ret = "In Progress";
                        break;
                    case "2":
                        ret = "Failed";
                        break;
                    case "3":
                        ret = "Pending";
                        break;
                    case "5":
                        ret = "Stopped";
                        break;
                    case "1000":
                        ret = "Successful";
                        break;
                    case "1001":
                        ret = "Archive File Not Found";
                        break;
                    default:
                        ret = "Never Processed";
                        break;
                }

                cell.Value = ret;

                return cell;
            }

            /// <summary>
            /// Gives the same text as DataCollectionStatus.
            /// </summary>
            public static ExcelRange DataCollectionStatusNoLink(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {

                return DataCollectionStatus(cell, value, row, r, colName);

            }

            public static ExcelRange ErrorText(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                cell.Value = (value ?? "").ToString();

                return cell;
            }

            /// <summary>
            /// "1" is Error and "2" is Warning. Anything else, null included, reads Info.
            /// </summary>
            public static ExcelRange Severity(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = (value ?? "").ToString();

                switch (ret)
                {
                    case "1":
                        ret = "Error";
                        break;
                    case "2":
                        ret = "Warning";
                        break;
                    default:
                        ret = "Info";
                        break;

                }
                cell.Value = ret;

                return cell;
            }

            /// <summary>
            /// Writes the value's text; no image is placed in the sheet.
            /// </summary>
            public static ExcelRange ImageMapping(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                cell.Value = value?.ToString() ?? "";

                return cell;
            }

            public static ExcelRange DPMRPStatus(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.DPMRPStatus(value, row, r, colName);

                cell.Value = result;

                return cell;
            }
            /// <summary>
            /// The ByteCount variants differ only in the fallback text given to
            /// FormatterUtils.ByteCount (Unavailable, empty or Unlimited) and in its last flag,
            /// which is false only in ByteCountNegativeUnavailable. The two Unavailable variants
            /// pass empty text in place of null.
            /// </summary>
            public static ExcelRange ByteCount(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.ByteCount(value, row, r, colName, "Unavailable", true);

                cell.Value = result;

                return cell;
            }

            public static ExcelRange ByteCountNullBlank(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.ByteCount(value, row, r, colName, string.Empty, true);

                cell.Value = result;

                return cell;
            }


            public static ExcelRange ByteCountUnlimited(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.ByteCount(value, row, r, colName, "Unlimited", true);

                cell.Value = result;

                return cell;
            }

            public static ExcelRange ByteCountUnavailable(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", true);

                cell.Value = result;

                return cell;
            }

            public static ExcelRange ByteCountNegativeUnavailable(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", false);

                cell.Value = result;

                return cell;
            }

            public static ExcelRange MegaByteCount(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string result = FormatterUtils.MegaByteCount(value, row, r, colName, "Unavailable");

                cell.Value = result;

                return cell;
            }

            /// <summary>
            /// Only the exact text "-1" becomes "unavailable", in lower case; other values pass
            /// through unchanged.
            /// </summary>
            public static ExcelRange FileCount(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = (value ?? "").ToString();

                if (ret == "-1")
                {
                    ret = "unavailable";
                }

                cell.Value = ret;

                return cell;
            }

            public static ExcelRange Minutes(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = FormatterUtils.Minutes(value, row, r, colName);

                cell.Value = ret;
                return cell;
            }

            public static ExcelRange DurationNumber(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = FormatterUtils.DurationNumber(value, row, r, colName);

                cell.Value = ret;
                return cell;
            }

            /// <summary>
            /// Null gives an empty cell. Columns picked by FormatterUtils.IsBackupDayColumn get the
            /// short format and all others the full one. A non-null value must be a DateTime, or
            /// the cast throws.
            /// </summary>
            public static ExcelRange DateTimeValue(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName, string formatterShortDatetimeValue, string formatterDatetimeValue)
            {
                string ret = "";
                if (value != null)
                {
                    if (FormatterUtils.IsBackupDayColumn(colName))
                    {
                        ret = ((DateTime)value).ToString(formatterShortDatetimeValue);
                    }
                    else
                    { ret = ((DateTime)value).ToString(formatterDatetimeValue); }
                }

                cell.Value = ret;
                return cell;
            }

            /// <summary>
            /// This and CountUnavailable both call FormatterUtils.UnavailableFormat and differ only
            /// in the fallback text they pass.
            /// </summary>
            public static ExcelRange PercentageUnlimitedFormat(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = FormatterUtils.UnavailableFormat(value, row, r, colName, "Unlimited");

                cell.Value = ret;
                return cell;
            }

            public static ExcelRange CountUnavailable(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = FormatterUtils.UnavailableFormat(value, row, r, colName, "Unavailable");

                cell.Value = ret;
                return cell;
            }

            public static ExcelRange RetentionCount(ExcelRange cell, object value, Dictionary<string, object> row, ExcelRenderer r, string colName)
            {
                string ret = FormatterUtils.RetentionCount(value, row, r, colName);

                cell.Value = ret;
                return cell;
            }
        }

        /// <summary>
        /// Appends the criteria block at the cursor, after any rows already written. It skips a
        /// row, then writes a bold Report Criteria label, the date line, one merged row per
        /// criterion sorted by key, and a trailing blank row. Each criterion row is the key and
        /// value joined with nothing between them.
        /// </summary>
        public override void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria)
        {
            excelRowIndex++;
            var reportCriteriaCell = excelWorksheet.Cells[this.excelRowIndex, 1];
            reportCriteriaCell.Value = "Report Criteria";
            reportCriteriaCell.Style.Font.Bold = true;
            MergeCells(excelRowIndex);
            excelRowIndex++;
            excelWorksheet.Cells[excelRowIndex, 1].Value = dateString;
            MergeCells(excelRowIndex);
            excelRowIndex++;
            foreach (var item in criteria.OrderBy(x => x.Key))
            {
                excelWorksheet.Cells[excelRowIndex, 1].Value = item.Key + item.Value;
                MergeCells(excelRowIndex);
                excelRowIndex++;
            }
            excelRowIndex++;
        }

        /// <summary>
        /// Disposing is what finishes the workbook, because it runs CleanUp.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the explicit Dispose path cleans up. From the finalizer nothing happens, so a
        /// renderer that is never disposed never saves its workbook.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }

        /// <summary>
        /// The filter and the autofit must run before Save to end up in the file. OutputBase64 is
        /// read from Output only after Save has written the package and it has been disposed.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
            ApplyFilter();
            AutofixColumnsThatIsNotTooBig();
            excelWriter.Save();
            excelWriter.Dispose();
            OutputBase64= Common.UtilIO.StreamToBase64(Output);
        }

        private void ApplyFilter()
        {
            // The filter spans the header row; with captions in row 5 over 3 columns the range is
            // "A5:C5".
            excelWorksheet.Cells[GetAutoFilterRange()].AutoFilter = true;
        }

        /// <summary>
        /// Letter name of the last caption column, for example "C" for 3 captions or "AB" for 28.
        /// </summary>
        private string GetLastColumn()
        {
            return GetExcelColumns(this.CaptionsFull.Length).Last();
        }

        private string GetAutoFilterRange()
        {
            var lastColumn = GetLastColumn();
            return string.Format("A{0}:{1}{2}", excelColumnsHeaderRowIndex, lastColumn, excelColumnsHeaderRowIndex);
        }

        /// <summary>
        /// Lists the first size column names in sheet order: A to Z with an empty prefix, then AA
        /// to AZ, BA to BZ and so on. The prefix moves on one letter each time all 26 letters are
        /// used, so for size 28 the list ends A to Z, AA, AB. A size of 0 or less gives an empty
        /// list.
        /// </summary>
        private List<string> GetExcelColumns(int size)
        {
            List<string> az = "a,b,c,d,e,f,g,h,i,j,k,l,m,n,o,p,q,r,s,t,u,v,w,x,y,z".ToUpper().Split(',').ToList();
            List<string> addToLoop = new List<string>();
            List<string> ret = new List<string>();
            addToLoop.Add("");
            addToLoop.AddRange(az);

            int indexAddToLoop = 0;

            while (size > 0)
            {
                for (int index = 0; index < az.Count(); index++)
                {
                    ret.Add(addToLoop[indexAddToLoop] + az[index]);
                    size--;
                    if (size == 0)
                    {
                        break;
                    }
                }
                indexAddToLoop++;
                if (size == 0)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Autofits only columns 1 to CaptionsFull.Length whose longest recorded text is at most
        /// 100 characters. Columns with longer text, or with no recorded width, keep their default
        /// width.
        /// </summary>
        private void AutofixColumnsThatIsNotTooBig()
        {
            int maxSize = 100;
            for (int index = 1; index <= this.CaptionsFull.Length; index++)
            {
                if (columnsMaxWidths.ContainsKey(index.ToString()) && columnsMaxWidths[index.ToString()] <= maxSize)
                {
                    excelWorksheet.Column(index).AutoFit();
                }
            }
        }

        ~ExcelRenderer()
        {
            Dispose(false);
        }
    }
}
