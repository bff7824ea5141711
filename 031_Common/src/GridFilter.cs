/*
 * Turns a set of grid filter rules into one SQL boolean expression. ExpressionValue renders each
 * rule as a parenthesized predicate on a column of the given alias, choosing the form from the
 * operation code and quoting or escaping the value. ToString joins these predicates with groupOp.
 * Values for date-like columns are first trimmed to whole seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    ///     <para>Container for an array of GridFilterRule objects. Each rule contains a column
    ///         name, comparison operator, 
    ///         and value argument.
    ///     </para>
    /// </summary>
    public class GridFilter
    {
        /// <summary>
        /// Null or empty means AND when the rules are joined.
        /// </summary>
        public string groupOp { get; set; } //AND/OR
        public GridFilterRule[] rules { get; set; }

        /// <summary>
        /// Captures the text inside the CDATA section of a Filters element as the named group
        /// filtersjson.
        /// </summary>
        private static readonly Regex FilterFinder =
            new Regex("<Filters><!\\[CDATA\\[(?<filtersjson>.+)]]></Filters>");

        #region strings
        protected static List<string> stringFieldList = new List<string> { "groupsessionname" };
        protected static bool IsStringField(string fieldName) 
        {
            // Exact name lookup that ignores case, e.g. GroupSessionName matches.
            if (!string.IsNullOrEmpty(fieldName) && stringFieldList.Contains(fieldName.ToLower())) {
                return true;
            }

            return false;
        }
        #endregion

        #region datetimes

        private static readonly string[] dateFields = new[] { "start", "end", "queue", "date" };
        protected static bool IsDateTimeField(string fieldName)
        {
            if (!string.IsNullOrEmpty(fieldName))
            {
                foreach (var dateField in dateFields)
                {
                    // Each entry is a regex matched anywhere in the name, ignoring case, so
                    // StartTime, QueueLength and LastUpdated all count as date fields.
                    if (System.Text.RegularExpressions.Regex.IsMatch(fieldName, dateField, RegexOptions.IgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        private static bool IsNumber(string value)
        {
            // Invariant culture with Float style: 1.5, -2 and 1e3 pass, 1,000 does not. This keeps
            // the bt and nb bounds, which are inserted unquoted, to plain numbers.
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        public static string ExpressionValue(string aliasIn, string fieldName, string operation, string data)
        {
            string alias = string.IsNullOrWhiteSpace(aliasIn) ? "reportData" : aliasIn;//use if given

            //normalize dates to whole seconds, to avoid compare against '2014-10-07 11:08:53.040' where .040 vs .000 cause mismatch
            if (IsDateTimeField(fieldName))
            {
                // Parsed with the current culture; text that doesn't parse is passed on unchanged.
                if (DateTime.TryParse(data, out var date1))
                {
                    data = date1.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }

            // e.g. a]b becomes a]]b, rendered as [a]]b]; a null name stays null.
            fieldName = fieldName?.Replace("]", "]]");//escape bracketed identifier

            // data must not be null here. e.g. O'Brien becomes 'O''Brien'.
            var data1 = $"'{data.Replace("'", "''")}'";//quote
            var safedata = SqlUtils.EscapeSqlWildcards(data).Replace("'", "''"); //escape chars like '^' '%' '_' '[' ']'
            var filterExpression = new StringBuilder();

            // For empty data, eq and ne also test for NULL. eq yields (reportData.[f] IS NULL OR
            // reportData.[f]  = '' ), so both NULL and empty values match. Other operations take
            // the plain prefix.
            if (data1 == "''")
            {//coalesce
                switch (operation)
                {
                    case "eq": { filterExpression.AppendFormat("({0}.[{1}] IS NULL OR {0}.[{1}] ", alias, fieldName); break; }
                    case "ne": { filterExpression.AppendFormat("({0}.[{1}] IS NOT NULL AND {0}.[{1}] ", alias, fieldName); break; }
                }
            }

            if (filterExpression.Length == 0)
            {// (reportData.fieldName
                filterExpression.Append("(" + alias + ".[" + fieldName + "] ");
            }

            switch (operation)
            {
                case "eq":
                    filterExpression.Append(" = " + data1 + " ");
                    break;
                case "ne":
                    filterExpression.Append(" <> " + data1 + " ");
                    break;
                case "lt":
                    filterExpression.Append(" < " + data1 + " ");
                    break;
                case "le":
                    filterExpression.Append(" <= " + data1 + " ");
                    break;
                case "gt":
                    filterExpression.Append(" > " + data1 + " ");
                    break;
                case "ge":
                    filterExpression.Append(" >= " + data1 + " ");
                    break;
                case "bw":
                    filterExpression.Append(" LIKE '" + safedata + "%' ESCAPE '^' ");
                    break;
                case "bn":
                    filterExpression.Append(" NOT LIKE '" + safedata + "%'  ESCAPE '^' ");
                    break;
                case "ew":
                    filterExpression.Append(" LIKE '%" + safedata + "'  ESCAPE '^' ");
                    break;
                case "en":
                    filterExpression.Append(" NOT LIKE '%" + safedata + "'  ESCAPE '^' ");
                    break;
                case "cn":
                    // e.g. field Name with data 50% gives (reportData.[Name]  LIKE '%50^%%' ESCAPE
                    // '^' ).
                    filterExpression.Append(" LIKE '%" + safedata + "%' ESCAPE '^' ");
                    break;
                case "nc":
                    filterExpression.Append(" NOT LIKE '%" + safedata + "%'  ESCAPE '^' ");
                    break;
                case "hc": //https://stackoverflow.com/a/16249322/891830
                    filterExpression.Clear();
                    // Replaces the prefix with a subquery over reportData. It is true when some
                    // row's value contains the text and starts with the current row's value, since
                    // CHARINDEX returning 1 means a match at the start. The ) added at the end
                    // closes EXISTS.
                    filterExpression.AppendFormat(" EXISTS (SELECT r1.[{1}] FROM reportData r1 WHERE r1.[{1}] LIKE '%{2}%'  ESCAPE '^' AND CHARINDEX({0}.[{1}], r1.[{1}], 1) = 1 ", alias, fieldName, safedata);
                    break;
                case "bt": //between [{x};{y})
                    // Quotes are stripped and the value is split on ';'. e.g. 10;20 gives
                    // (alias.[f]  >= 10  AND alias.[f]  <= 20 ), with both bounds inclusive.
                    // Malformed data logs a warning and becomes (1=1 ), which matches every row.
                    var brack = data1.Replace("'", "").Split(';');
                    if (brack.Length != 2 || !IsNumber(brack[0]) || !IsNumber(brack[1])) { Log.Warn($"GridFilter: bt operation. Unexpected data: {data1}"); filterExpression.Clear().Append("(1=1 "); break; }
                    var bw = $" >= {brack[0]}  AND {alias}.[{fieldName}]  <= {brack[1]} ";
                    filterExpression.Append(bw);
                    break;
                case "nb": //not between [{x};{y})
                    var brack1 = data1.Replace("'", "").Split(';');
                    if (brack1.Length != 2 || !IsNumber(brack1[0]) || !IsNumber(brack1[1])) { Log.Warn($"GridFilter: nb operation. Unexpected data: {data1}"); break; }
                    // e.g. 10;20 gives (alias.[f]  < 10  OR alias.[f]  > 20 ).
                    var nb = $" < {brack1[0]}  OR {alias}.[{fieldName}]  > {brack1[1]} ";
                    filterExpression.Append(nb);
                    break;

            }

            // Closes the ( opened by the prefix, by the NULL test or by EXISTS.
            return filterExpression + ")";
        }

        public override string ToString()
        {
            return ToString(null);
        }
        public virtual string ToString(string? alias)
        {
            // An empty rules array gives an empty string; e.g. two rules with groupOp OR give
            // (...) OR (...).
            return string.Join(" " + (string.IsNullOrEmpty(groupOp) ? "AND" : groupOp) + " ",
                              rules.Select(rule => ExpressionValue(alias, rule.field, rule.op, rule.data)).ToArray());

        }

        public virtual string ToSqlSentece(string? alias)
        {
            // Same text as ToString(alias), with every ESCAPE '^' clause removed.
            return ToString(alias).Replace("ESCAPE '^'", "");
        }
    }
}
