namespace AlvaNix.Imports.BrSqlGeneratorUtils
{
    /// <summary>
    /// Helpers of the report SQL generators.
    /// </summary>
    public static class TBrSqlGeneratorUtils
    {
        /// <summary>
        /// A user's search text as a LIKE pattern: the wildcards * and ? become % and _, and the
        /// LIKE characters % _ [ typed by the user are matched literally. Text without a wildcard
        /// matches anywhere in the value ("abc" gives "%abc%").
        /// </summary>
        public static string FormatSearchForSql(string strSearch)
        {
            string text = (strSearch ?? string.Empty).Trim();
            bool bHasWildcard = text.IndexOfAny(new[] { '*', '?' }) >= 0;
            text = text.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]").Replace('*', '%').Replace('?', '_');
            return bHasWildcard ? text : "%" + text + "%";
        }
    }
}
