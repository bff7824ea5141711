namespace SharedCommon.Constants
{
    /// <summary>
    /// Enumerated type for the top X list controls known as "trends" group by type
    /// </summary>
    public static class TrendsGroupingUnits
    {
        /// <summary>
        /// enumerated grouping by type constants for used by the UMP Trends Display on the report wizard
        /// </summary>
        public enum ETrendsGroupingUnits
        {
            /// <summary>
            /// Values start at 1, so a default of 0 matches no grouping unit. Stored values depend
            /// on these numbers, so keep them as they are.
            /// </summary>
            Days = 1,
            Weeks = 2,
            Months = 3
        }
    }
}
