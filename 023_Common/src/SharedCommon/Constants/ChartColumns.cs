namespace SharedCommon.Constants
{
    /// <summary>
    /// Names of the chart data columns that carry ids for drill-down rather than values to plot.
    /// </summary>
    public static class ChartColumns
    {
        public const string DrilldownId = "DrilldownId";
        public const string LabelId = "LabelId";
    }
}
