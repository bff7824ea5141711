namespace SharedCommon.Constants
{
    /// <summary>
    /// Settings and constants for data zone Domains
    /// </summary>
    public static class ZoneConstants
    {
        /// <summary>
        /// MAXIMUM OF 100 NESTED ZONES PER DATA ZONE FOR SEARCHING
        /// </summary>
        public const int MAX_TREE_DEPTH = 100;
    }

    /// <summary>
    /// Flags are kept as the strings "0" and "1" rather than a bool, to match stored text values.
    /// </summary>
    public static class criteriaChangedFlagConstants
    {
        public const string NOTCHANGED = "0";
        public const string CHANGED = "1";
    }
}
