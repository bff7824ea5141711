namespace AlvaNix.Imports
{
    /// <summary>
    /// Backup target (file system, database, VM) names as the reports show them.
    /// </summary>
    public static class TBrTargetUtils
    {
        /// <summary>
        /// The name without surrounding blanks, with a tab-separated suffix (the product's own
        /// detail) cut off; empty for null.
        /// </summary>
        public static string FormatTargetName(string strTargetName)
        {
            if (strTargetName == null)
                return string.Empty;
            int nTab = strTargetName.IndexOf('\t');
            return (nTab >= 0 ? strTargetName.Substring(0, nTab) : strTargetName).Trim();
        }
    }
}
