using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Shared cell formatting, status normalisation and UTF-8 output for the text renderers.
    /// </summary>
    internal abstract class TextRendererBase : RendererBase<string>
    {
        protected TextRendererBase(ICellFormatterFactory<string> formatterFactory) : base(formatterFactory)
        {
        }

        protected string GetFormattedCellValue(Dictionary<string, object> row, string columnName)
        {
            string cellValue = string.Empty;
            var cellData = row[columnName];
            // Formatters must hold an entry for every rendered column, or the indexer throws even
            // for null cells.
            var formatter = Formatters[columnName];

            if (cellData == null)
            {
                if (formatter != null)
                {
                    cellValue = formatter(null, row, this, columnName) ?? string.Empty;
                }
                return cellValue;
            }

            // DateTime values always use the DateTimeValue formatter, overriding any
            // column-specific one.
            if (cellData is DateTime)
            {
                formatter = FormatterFactory["DateTimeValue"];
                cellValue = formatter(cellData, row, this, columnName);
            }
            else if (formatter != null)
            {
                // Aggregate cells hold a descriptor rather than a value; its computed value goes
                // to the formatter, or an empty string when it has no aggregate.
                if (cellData is IColumnDescriptor column)
                {
                    if (column.HasOp)
                    {
                        column.Format = !string.IsNullOrEmpty(column.Type) && column.Type == "datetime"
                                            ? additionalInfo.formatterDatetimeValue
                                            : column.Format;
                        var columnValue = column.GetFormattedValue();
                        cellValue = formatter(columnValue, row, this, columnName) ?? string.Empty;
                    }
                    else
                    {
                        cellValue = formatter(string.Empty, row, this, columnName) ?? string.Empty;
                    }
                }
                else
                {
                    cellValue = formatter(cellData, row, this, columnName) ?? string.Empty;
                }
            }
            else
            {
                // With no formatter, the raw ToString is used, which depends on the current
                // culture.
                cellValue = cellData.ToString();
            }

            return cellValue;
        }

        // Sanitize the status field to remove Ipswitch tags.  We can't do this at DB level
        // because there might be other uses of that data that need the full value.
        protected string NormalizeStatusField(string strValue, string columnName, bool isCustomFailure = false)
        {
            // The "state" column has a different compound structure with no encapsulating tag.
            if (columnName == "State" && strValue == "Missed Window")
            {
                // Remvoe the space for consistency
                strValue = "MissedWindow";
            }

            if (string.IsNullOrEmpty(strValue) || !FormatterUtils.StatusRegex.IsMatch(strValue))
            {
                return strValue;
            }

            // Only the first match's "status" group is used.
            var extraValue = FormatterUtils.StatusRegex.Matches(strValue)[0].Groups["status"].Value;
            // Bug 26659 - some Ipswitch values have "ipt_" prefixed to the status
            if (extraValue.StartsWith("ipt_"))
                extraValue = extraValue.Substring(4);

            if (isCustomFailure)
            {
                extraValue = "CustomF";
            }
 

            // "N" in any case becomes "S", so it shares the success icon key.
            strValue = extraValue.ToUpper() == "N" ? "S" : extraValue;
            

            // The status is cleaned a second time here, so callers that clean again, such as
            // AppendWrappedTableCell, encode it twice.
            return CleanString(strValue);
        }

        protected static string CleanString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            //cleaning nulls is a result of weird bug that replaces useful chars at end of field to nulls
            return HttpUtility.HtmlEncode(str.Replace('\0',' ')).Replace("≥", "&gt;=").Replace("≤", "&lt;=");
        }

        protected void WriteBuffer(string buffer)
        {
            // Each buffer is written as UTF-8 with no byte-order mark.
            byte[] data = Encoding.UTF8.GetBytes(buffer);
            Output.Write(data, 0, data.Length);
        }
    }
}
