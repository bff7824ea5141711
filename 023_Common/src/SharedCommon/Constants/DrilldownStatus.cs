namespace SharedCommon.Constants
{
    /// <summary>
    /// Status code a chart passes to its drill-down click handler for a status series.
    /// </summary>
    public enum DrilldownStatus
    {
        Failure = 0,
        Partial = 1,
        Success = 2
    }
}
