using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common.Extensions;

namespace Common
{
    public class GridFilter
    {
        private static readonly Regex FilterFinder = new Regex(@"<Filters><!\[CDATA\[(?<filtersjson>.+)]]></Filters>");
        protected static List<string> stringFieldList = new List<string> { "groupsessionname" };
        private static readonly string[] dateFields = new[] { "start", "end", "queue", "date" };

        /// <summary>
        /// The assumption made is that all string fields to be filtered AND/OR dates are NECESSARILY
        /// stored in reports database as a CADIR field. CADIRs only return as strings not number.
        /// Anyone of those two conditions (string fields OR dates) must be added to the above list.
        /// The date field list has to be consistent with DateTime columns in the dictionary
        /// of report data columns. 
        /// If the next two functions change then module "reportData.js" has to be kept in synch with
        /// changes.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        protected static bool IsStringField(string fieldName)
        {
            if (!String.IsNullOrEmpty(fieldName) && stringFieldList.Contains(fieldName.ToLower()))
                return true;
            return false;
        }

        protected static bool IsDateTimeField(string fieldName)
        {
            // Matching is a case-insensitive substring test, so names like "StartTime" or
            // "updated" count as dates.
            if (!String.IsNullOrEmpty(fieldName))
                foreach (string dateField in dateFields)
                    if (Regex.IsMatch(fieldName, dateField, RegexOptions.IgnoreCase))
                        return true;
            return false;
        }

        public static GridFilter GetFiltersFromViewState(string json)
        {
            // Returns null, not an empty filter, when the view state is blank or holds no Filters
            // CDATA block.
            if (string.IsNullOrWhiteSpace(json)) { return null;}
            var m = FilterFinder.Match(json);
            if (!m.Success) { return null;}
            var g = m.Groups["filtersjson"];
            if (g == null) { return null;}
            GridFilter filters = Utils.ParseJson<GridFilter>(g.Value);
            return filters;
        }

        public string groupOp { get; set; }
        public GridFilterRule[] rules { get; set; }

        /// <summary>
        /// Builds one parenthesised SQL condition for a single rule. Field names have ] doubled so
        /// they stay inside brackets, and values have ' doubled. An alias that is null or blank
        /// defaults to reportData.
        /// </summary>
        public static string ExpressionValue(string aliasIn, string fieldName, string operation, string data)
        {
            var alias = string.IsNullOrWhiteSpace(aliasIn) ? "reportData" : aliasIn;
            if (fieldName != null) { fieldName = fieldName.Replace("]", "]]"); }
            DateTime filterDate;
            if (IsDateTimeField(fieldName) && DateTime.TryParse(data, out filterDate))
            {
                // Dates are rewritten as yyyy-MM-dd HH:mm:ss so that text comparison orders them
                // correctly; a value that does not parse as a date is used unchanged.
                data = filterDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            string safedata = "'" + data.Replace("'", "''") + "'";
            string wildcarddata = SqlUtils.EscapeSqlWildcards(data).Replace("'", "''");

            var expressionSB = new StringBuilder();

            // With empty data, eq and ne also test IS NULL and IS NOT NULL, so eq '' matches both
            // null and empty cells.
            if (safedata == "''")
            {
                switch (operation)
                {
                    case "eq":
                        expressionSB.AppendFormat("({0}.[{1}] IS NULL OR {0}.[{1}] ", alias, fieldName);
                        break;
                    case "ne":
                        expressionSB.AppendFormat("({0}.[{1}] IS NOT NULL AND {0}.[{1}] ", alias, fieldName);
                        break;
                }
            }
            if (expressionSB.Length == 0)
                expressionSB.Append("(" + alias + ".[" + fieldName + "] ");
            if (isStringLikeOperation(operation))
                expressionSB.Insert(0, "(IFNULL").Append(", '')");

            switch (operation)
            {
                case "eq": // =
                    expressionSB.Append(" = " + safedata + " ");
                    break;
                case "ne": // <>
                    expressionSB.Append(" <> " + safedata + " ");
                    break;
                case "lt": // <
                    expressionSB.Append(" < " + safedata + " ");
                    break;
                case "le": // <=
                    expressionSB.Append(" <= " + safedata + " ");
                    break;
                case "gt": // >
                    expressionSB.Append(" > " + safedata + " ");
                    break;
                case "ge": // >=
                    expressionSB.Append(" >= " + safedata + " ");
                    break;
                case "bw": // LIKE data%
                    expressionSB.Append(" LIKE '" + wildcarddata + "%' ESCAPE '^' ");
                    break;
                case "bn": // NOT LIKE data%
                    expressionSB.Append(" NOT LIKE '" + wildcarddata + "%'  ESCAPE '^' ");
                    break;
                case "ew": // LIKE %data
                    expressionSB.Append(" LIKE '%" + wildcarddata + "'  ESCAPE '^' ");
                    break;
                case "en": // NOT LIKE %data
                    expressionSB.Append(" NOT LIKE '%" + wildcarddata + "'  ESCAPE '^' ");
                    break;
                case "cn": // LIKE %data%
                    expressionSB.Append(" LIKE '%" + wildcarddata + "%' ESCAPE '^' ");
                    break;
                case "nc": // NOT LIKE %data%
                    expressionSB.Append(" NOT LIKE '%" + wildcarddata + "%'  ESCAPE '^' ");
                    break;
                case "hc": // EXISTS (SELECT r1.fldName FROM reportData r1 WHERE r1.fldName LIKE %data% AND CHARINDEX(rf1.fldName, r1.fldName,1) = 1)
                    // hc discards the prefix built above and emits its own EXISTS subquery; the
                    // closing parenthesis is added at return.
                    expressionSB.Clear();
                    expressionSB.AppendFormat(" EXISTS (SELECT r1.[{1}] FROM reportData r1 WHERE r1.[{1}] LIKE '%{2}%'  ESCAPE '^' AND CHARINDEX({0}.[{1}], r1.[{1}], 1) = 1 ", alias, fieldName, wildcarddata);
                    break;
                case "bt": // >=  <= filterData is separated by ";"
                    {
                        // Quotes are stripped before splitting on ";". For example, the data
                        // '5;10' gives col >= 5 AND col <= 10.
                        string[] data2val = safedata.Replace("'", "").Split(';');
                        if (data2val.Length != 2)
                        {
                            Log.Warn("GridFilter: bt operation. Unexpected data: " + safedata);
                            // Data that does not split into exactly two parts filters nothing out.
                            expressionSB.Clear().Append("(1=1 ");
                            break;
                        }
                        string cond = " >= " + SqlOperand(data2val[0]) + "  AND " + alias + ".[" + fieldName + "]  <= " + SqlOperand(data2val[1]) + " ";
                        expressionSB.Append(cond);
                        break;
                    }
                case "nb": //  < OR >  filterData is separated by ";"
                    {
                        string[] data2val = safedata.Replace("'", "").Split(';');
                        if (data2val.Length != 2)
                        {
                            Log.Warn("GridFilter: nb operation. Unexpected data: " + safedata);
                            // As for bt, data that does not split into exactly two parts filters
                            // nothing out.
                            expressionSB.Clear().Append("(1=1 ");
                            break;
                        }
                        string cond = " < " + SqlOperand(data2val[0]) + "  OR " + alias + ".[" + fieldName + "]  > " + SqlOperand(data2val[1]) + " ";
                        expressionSB.Append(cond);
                        break;
                    }
            }
            return expressionSB + ")";
        }

        /// <summary>
        /// Keeps numeric operands as they are and quotes any other value as a string literal.
        /// </summary>
        private static string SqlOperand(string value)
        {
            decimal number;
            if (decimal.TryParse(value,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out number))
            {
                // The numeric text is returned exactly as given, not reformatted.
                return value;
            }
            return "'" + value.Replace("'", "''") + "'";
        }

        private static string GroupOperator(string op)
        {
            // Any group operator other than OR, including null, is treated as AND.
            return string.Equals((op ?? string.Empty).Trim(), "OR", StringComparison.OrdinalIgnoreCase) ? "OR" : "AND";
        }

        private static bool isStringLikeOperation(string operation)
        {
            if (operation == "bw" || operation == "bn" || operation == "ew" || operation == "en" || operation == "cn" || operation == "nc")
                return true;
            return false;
        }

        public override string ToString()
        {
            return ToString(null);
        }


        public virtual string ToString(string alias)
        {
            // Throws if rules is null; an empty rules array gives an empty string.
            return string.Join(" " + GroupOperator(groupOp) + " ",
                                                                           rules.Select
                                                                               (
                                                                                rule => ExpressionValue(alias, rule.field, rule.op, rule.data)
                                                                               ).ToArray()
                                                                          );
        }

        /// <summary>
        /// Converts expression to a string that can be used in SQL sentence.
        /// Usefull when filters are pasted as fields in data SELECT statements.
        /// </summary>
        /// <param name="alias"></param>
        /// <returns></returns>
        public virtual string ToSqlSentece(string alias)
        {
            // Removes every ESCAPE '^' clause, so a ^ in the data is then matched literally rather
            // than acting as an escape character.
            return ToString(alias).Replace("ESCAPE '^'","");
        }
    }

    public class GridFilterRule
    {
        public string field { get; set; }
        public string op { get; set; }
        public string data { get; set; }
    }

}
