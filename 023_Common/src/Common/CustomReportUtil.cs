/*
 * Reads report settings embedded in a report's SQL text: criteria names from criterianame = '...'
 * comparisons, marker strings that switch on time controls, '--#name value' option comments, and
 * $-keywords that are rewritten into subqueries against the #criteria table. Every method is
 * static and reads only constant tables, so the class keeps no per-call state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Common
{
    public class CustomReportUtil
    {
        /// <summary>
        /// Group 1 captures the name in text such as criterianame = 'FromDatetime', giving
        /// FromDatetime; spaces or tabs may surround the '='.
        /// </summary>
        private const string CRITERIA_PATTERN = "criterianame[ \\t]*=[ \\t]*'+([A-Za-z0-9_]+)'";
        private static char[] NEW_LINE_SPLITTER = { '\r', '\n' };
        private const string INCLUDE_BACKUP_SERVER_TIME = "IncludeBackupServerTimeSelrifen";
        private const string TIME_ENABLE = "TimeEnableSelrifen";
        private const string TIME_ZONE_ENABLE = "TimeZoneEnableSelrifen";
        public const string STYLE_OPTION = "style";
        public const string STYLE_OPTION_TABULAR = "tabular";
        public const string STYLE_OPTION_TRENDS = "trends";
        public const string PAGING_OPTION = "paging";
        public const string PAGING_OPTION_OFF = "off";

        /// <summary>
        /// Returns all unique criteria names in sqlText
        /// </summary>
        public static HashSet<string> GetCriteriaNames(string sqlText)
        {
            HashSet<string> ret = new HashSet<string>();
            if (string.IsNullOrEmpty(sqlText)) return ret;
            // A criterion compared several times in the SQL still yields one set entry, because
            // the HashSet ignores repeats.
            foreach (Match m in Regex.Matches(sqlText, CRITERIA_PATTERN))
            {
                string criteria = m.Groups[1].Value;
                ret.Add(criteria);
            }
            return ret;
        }

        /// <summary>
        /// These marker checks are case-sensitive substring tests; unlike GetCriteriaNames, they do
        /// not handle a null sqlText, which throws.
        /// </summary>
        public static bool IncludeBackupServerTime(string sqlText)
        {
            return sqlText.Contains(INCLUDE_BACKUP_SERVER_TIME);
        }

        public static bool IncludeTimeControls(string sqlText)
        {
            return sqlText.Contains(TIME_ENABLE);
        }

        public static bool EnableTimeZone(string sqlText)
        {
            return sqlText.Contains(TIME_ZONE_ENABLE);
        }

        public static bool HasDateRangeCriteria(string sqlText)
        {
            HashSet<string> set = GetCriteriaNames(sqlText);
            // Matching is case-sensitive, so 'fromdatetime' in the SQL does not count.
            return set.Contains("FromDatetime") || set.Contains("ToDatetime");
        }

        /// <summary>
        /// Set of criteria that should enable datetime range picker in custom report page
        /// </summary>
        public static readonly string[] DATE_RANGE_CRITERIA = { "DurationDays", "DurationHours", "DateRangeType", "TimeZone" };
        private static readonly string CRITERIA_VALUE_PATTERN = "SELECT {0} FROM #criteria WHERE criterianame = '{1}'";
        /// <summary>
        /// Date need to reformatted for comparision 
        /// </summary>
        private static readonly string CRITERIA_VALUE_DATETIME = string.Format("CONVERT(VARCHAR, ({0}), 101)", CRITERIA_VALUE_PATTERN);
        /// <summary>
        /// Each key is a case-insensitive pattern for a $-keyword. For example, $FromDate becomes
        /// CONVERT(VARCHAR, (SELECT value_datetime FROM #criteria WHERE criterianame =
        /// 'FromDatetime'), 101), and the Local and MidnightUTC forms map to the same subqueries as
        /// the plain ones.
        /// </summary>
        private static readonly Dictionary<string, string> SUPPORTED_DOLLAR_KEYWORD = new Dictionary<string, string>()
        {
            {"\\$FromDate\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "FromDatetime")},
            {"\\$ToDate\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "ToDatetime")},
            {"\\$FromDateLocal\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "FromDatetime")},
            {"\\$ToDateLocal\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "ToDatetime")},
            {"\\$FromDateMidnightUTC\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "FromDatetime")},
            {"\\$ToDateMidnightUTC\\b", string.Format(CRITERIA_VALUE_DATETIME, "value_datetime", "ToDatetime")},
            {"\\$BackupProducts\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "BackupProducts")},
            {"\\$Clients\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "BackupClients")},
            {"\\$JobGroups\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "JobGroups")},
            {"\\$Levels\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_string", "BackupLevels")},
            {"\\$MediaLibraries\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "MediaLibraries")},
            {"\\$MediaServers\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "MediaServers")},
            {"\\$Servers\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "BackupServers")},
            {"\\$Zones\\b", string.Format(CRITERIA_VALUE_PATTERN, "value_bigint", "Zones")},
        };

        /// <summary>
        /// Returns Options defined in sqlText
        /// </summary>
        public static Dictionary<string, string> GetOptions(string sqlText)
        {
            // Both keys are always present, with an empty string when the SQL does not set that
            // option.
            Dictionary<string, string> options = new Dictionary<string, string>();
            options.Add(STYLE_OPTION, GetOneOption(sqlText, STYLE_OPTION));
            options.Add(PAGING_OPTION, GetOneOption(sqlText, PAGING_OPTION));         
            return options;
        }

        public static string ProcessDollarValue(string sqlText)
        {
            if (string.IsNullOrEmpty(sqlText)) return sqlText;
            string rs = string.Copy(sqlText);            
            // The trailing \b in each key stops $FromDate from matching inside $FromDateLocal,
            // since 'L' continues the word; without it the shorter keyword would rewrite part of
            // the longer one.
            foreach (KeyValuePair<string, string> entry in SUPPORTED_DOLLAR_KEYWORD)
            {
                rs = Regex.Replace(rs, entry.Key, entry.Value, RegexOptions.IgnoreCase);
            }
            return rs;
        }

        private static string GetOneOption(string sqlText, string optionName)
        {
            if (string.IsNullOrEmpty(sqlText) || string.IsNullOrEmpty(optionName))
            {
                return "";
            }

            // Only the first occurrence counts, and the value is the rest of that line, trimmed:
            // '--#style tabular\r\n' gives 'tabular'. The tag need not be followed by a space, so
            // '--#stylex' gives 'x'.
            string tag = "--#" + optionName;
            int idx = sqlText.IndexOf(tag);
            if (idx < 0) return "";
            return sqlText.Substring(idx + tag.Length).Split(NEW_LINE_SPLITTER, 2)[0].Trim();
        }
    }
}
