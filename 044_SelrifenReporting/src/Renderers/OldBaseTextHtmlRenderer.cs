/*
 * Supplies text-and-HTML report renderers with a flag for HTML output and a set of static
 * formatters that turn a raw cell value into display text. Every formatter in Formatters except
 * DateTimeValue has the Formatter delegate's shape: it receives the value, the whole row, the
 * calling renderer and the column name, and most of them use only the value. ImageMapping is the
 * one that reads renderer state. When it is given a renderer of this type with UseHtmlRendering
 * on, it wraps recognised status tokens in "~!" and "!~". Null values turn into empty text before
 * any mapping.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Selrifen.Reporting.Renderers {
    /// <summary>
    ///     Renderer of reports in HTML format.
    /// </summary>
    [Obsolete("To be retired")]
    internal abstract class OldBaseTextHtmlRenderer : OldRenderer {
        /// <summary>
        /// ImageMapping reads this through its renderer argument to decide whether to add status
        /// markers; OldHtmlRenderer switches it on in Initialize.
        /// </summary>
        protected bool UseHtmlRendering { get; set; }

        protected OldBaseTextHtmlRenderer() {}

        #region Nested type: Formatters

        /// <summary>
        /// DateTimeValue takes two extra format strings, so unlike the other methods here it does
        /// not fit the Formatter delegate.
        /// </summary>
        internal static class Formatters {
            public static string Default(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return (value ?? "").ToString();
            }

            public static string BackupDate(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                // Keeps only the text before the first space, so "a b c" gives "a"; a null value
                // becomes "" and Split returns [""], so the result is "".
                return (value ?? "").ToString().Split(new[] { ' ' })[0];
            }

            public static string DataCollectionStatus(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                string status = (value ?? "").ToString();

                // The value is compared as a string, so int 0 matches "0" but "0.0" does not. Both
                // "0" and "1000" give "Successful". Every unlisted value, including null, gives
                // "Never Processed".
                switch (status) {
                    case "-1":
                        return "All";
                    case "0":
                        return "Successful";
                    case "1":
                        return "In Progress";
                    case "2":
                        return "Failed";
                    case "3":
                        return "Pending";
                    case "5":
                        return "Stopped";
                    case "1000":
                        return "Successful";
                    case "1001":
                        return "Archive File Not Found";
                    default:
                        return "Never Processed";
                }
            }

            public static string DataCollectionStatusNoLink(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                // Gives exactly the same result as DataCollectionStatus.
                return DataCollectionStatus(value, row, r, colName);
            }

            public static string ErrorText(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return Default(value, row, r, colName);
            }

            public static string Severity(object value, Dictionary<string, object> row, IRenderer r, string colName) {
                string severity = (value ?? "").ToString();
                // Only "1" and "2" get their own labels; any other value, including null or empty,
                // becomes "Info".
                switch (severity) {
                    case "1":
                        return "Error";
                    case "2":
                        return "Warning";
                    default:
                        return "Info";
                }
            }

            public static string ImageMapping(
                object value, Dictionary<string, object> row, IRenderer renderer, string colName) {
                string img = (value ?? "").ToString();
                // A column named "!" takes only this yes/no branch: "1" gives "yes" and any other
                // value gives "no", with no status mapping and no markers.
                if (colName == "!") {
                    return img == "1" ? "yes" : "no";
                }

                // "P" stays as the result for numeric values with no case of their own, such as 10
                // or 1.5. Text that does not parse passes through unchanged, so "E" stays "E".
                // Parsing as double means "1.0" maps to "S" just as "1" does.
                string status = "P";
                double s;
                if (!double.TryParse(img, out s)) {
                    status = img;
                } else if (s == 0) {
                    status = "F";
                } else if (s == 1) {
                    status = "S";
                } else if (s == 99) {
                    status = "C";
                } else if (s == 2) {
                    status = "ipt_Future";
                } else if (s == 3) {
                    status = "ipt_Pending";
                } else if (s == 4) {
                    status = "ipt_Running";
                } else if (s == 5) {
                    status = "ipt_SuccessIP";
                } else if (s == 6) {
                    status = "ipt_FailedIP";
                } else if (s == 7) {
                    status = "ipt_MissedWindow";
                } else if (s == 8) {
                    status = "ipt_Restarted";
                } else if (s == 9) {
                    status = "ipt_Severed";
                } else if (s == -999) {
                    status = "UnexpectedMissing";
                }

                // Markers are added only when all three hold: the renderer is of this type, its
                // flag is on, and the whole status equals one listed token. For example 0 maps to
                // "F" and comes out as "~!F!~", while "Pending" stays plain.
                OldBaseTextHtmlRenderer htmlRenderer = renderer as OldBaseTextHtmlRenderer;
                if (htmlRenderer != null &&
                    htmlRenderer.UseHtmlRendering &&
                    Regex.IsMatch(
                        status,
                        "^(F|S|P|E|N|C|UnexpectedMissing|ipt_Pending|ipt_Running|ipt_FailedIP|ipt_Future|ipt_MissedWindow|ipt_SuccessIP|ipt_Restarted|ipt_Severed){1}$"
                    )) {
                    status = "~!" + status + "!~";
                }

                return status;
            }

            public static string DPMRPStatus(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                // FormatterUtils converts the value first, and its result then goes through
                // ImageMapping, so the same mapping and marker rules apply.
                return ImageMapping(FormatterUtils.DPMRPStatus(value, row, r, colName), row, r, colName);
            }

            public static string ByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName) {
                // ByteCount and ByteCountNullBlank differ only in the fallback text they pass:
                // "Unavailable" here and an empty string in the next method.
                return FormatterUtils.ByteCount(value, row, r, colName, "Unavailable", true);
            }

            public static string ByteCountNullBlank(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return FormatterUtils.ByteCount(value, row, r, colName, String.Empty, true);
            }

            public static string MegaByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return FormatterUtils.MegaByteCount(value, row, r, colName, "Unavailable");
            }

            public static string FileCount(object value, Dictionary<string, object> row, IRenderer r, string colName) {
                string res = (value ?? "").ToString();
                // Only the exact text "-1" is replaced; an int -1 also matches because it prints
                // as "-1".
                if (res == "-1") {
                    res = "unavailable";
                }

                return res;
            }

            public static string Minutes(object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return FormatterUtils.Minutes(value, row, r, colName);
            }

            public static string DurationNumber(
                object value, Dictionary<string, object> row, IRenderer r, string colName) {
                return FormatterUtils.DurationNumber(value, row, r, colName);
            }

            /// <summary>
            ///     Formats a DateTime value, using the short format for backup day columns.
            /// </summary>
            /// <param name="value">DataTime value</param>
            public static string DateTimeValue(
                object value,
                Dictionary<string, object> row,
                IRenderer r,
                string colName,
                string formatterShortDatetimeValue,
                string formatterDatetimeValue) {
                // A null value gives an empty string, while a non-null value that is not a
                // DateTime throws InvalidCastException at the cast. Columns that IsBackupDayColumn
                // accepts use the short format.
                string result = String.Empty;
                if (value != null) {
                    result = FormatterUtils.IsBackupDayColumn(colName)
                        ? ((DateTime)value).ToString(formatterShortDatetimeValue)
                        : ((DateTime)value).ToString(formatterDatetimeValue);
                }

                return result;
            }

            #endregion
        }

        /// <summary>
        /// Shared cell-formatter signature: it takes the raw value, the full row, the renderer and
        /// the column name, and returns display text.
        /// </summary>
        internal delegate string Formatter(object value, Dictionary<string, object> row, IRenderer renderer, string colName);
    }
}
