namespace SharedCommon.Constants
{
    /// <summary>
    /// Status series names of the backup status charts.
    /// </summary>
    public static class ReportStatus
    {
        public const string Success = "Success";
        public const string Failure = "Failure";
    }
}
