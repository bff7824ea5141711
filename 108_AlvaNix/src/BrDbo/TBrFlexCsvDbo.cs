/*
 * Writes flexible tabular data as CSV lines into a string list. Any warning lines come first, then
 * one header line of column titles, then one line per row. Each cell is rendered by its column's
 * FormatCell and then escaped by FormatCSVValue.
 */
using System;
using System.Linq;

using AlvaNix.Common;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    public class TBrFlexCsvDbo : IFlexExport
    {
        /// <summary>
        /// Formatted with the row count actually held, so a result capped at 500 rows reads
        /// "results truncated to 500 rows".
        /// </summary>
        private const string uc_strTruncWarning_dRows = "* * * results truncated to {0} rows * * *";
        private const string uc_strNoRecordsWarning = "* * * no records * * *";

        /// <summary>
        /// Quotes a value only when it holds a quote, a comma or a line break; embedded quotes are doubled, so
        /// a"b,c becomes "a""b,c".
        /// </summary>
        public string FormatCSVValue(string strValue)
        {
            string strRet = String.Empty;

            // Trimming happens before the quote check, so leading and trailing spaces are dropped
            // even from values that end up quoted.
            strValue = strValue.Trim();

            // Line breaks also cause quoting, so a multi-line value stays in one CSV row.
            if (strValue.Contains("\"") || strValue.Contains(",") || strValue.Contains("\r") || strValue.Contains("\n"))
            {
                strValue = strValue.Replace("\"", "\"\"");
                strRet = String.Format("\"{0}\"", strValue);
            }
            else
                strRet = strValue;

            return strRet;
        }

        public void ExportToStrings(IBrFlexData flexData, IStringList strings, bool isFileExport)
        {
            // Warnings are added as ordinary lines ahead of the header, so an empty result still
            // yields the no-records line followed by a header line.
            int dRows = flexData.CountRows();
            if (dRows == 0)
                strings.Add(new string[] { uc_strNoRecordsWarning });

            if (flexData.WasTruncated)
                strings.Add(new string[] { String.Format(uc_strTruncWarning_dRows, dRows) });

            //------------------
            // Create headers.
            //------------------
            string strLine = String.Empty;

            int dColumns = flexData.CountColumns();
            for (int cr = 0; cr < dColumns; cr++)
            {
                if (cr > 0)
                    strLine += ",";

                // Columns are read through TBrFlexData, so flexData must be that concrete type.
                strLine += FormatCSVValue((flexData as TBrFlexData).GetColumn(cr).Title);
            }

            strings.Add(new string[] { strLine });

            //------------------
            // Fill in detail.
            //------------------
            for (int rc = 0; rc < dRows; rc++)
            {
                strLine = String.Empty;

                for (int cr = 0; cr < dColumns; cr++)
                {
                    if (cr > 0)
                        strLine += ",";

                    var flexColumn = (flexData as TBrFlexData).GetColumn(cr);
                    // Cells are held per column, so row rc is built by reading the rc-th cell of
                    // each column in turn.
                    var flexCell = flexColumn.Cells[rc];

                    strLine += FormatCSVValue(flexColumn.FormatCell(flexCell));
                }

                strings.Add(new string[] { strLine });
            }
        }
    }
}
