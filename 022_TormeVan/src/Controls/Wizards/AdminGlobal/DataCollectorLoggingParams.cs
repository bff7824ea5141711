namespace TormeVan.Controls.Wizards.AdminGlobal
{
    /// <summary>
    /// The data collector's trace switches as posted by the DataCollector page, one flag a checkbox.
    /// </summary>
    public class DataCollectorLoggingParams
    {
        public bool TraceDusEnabled { get; set; }
        public bool TracePruneEnabled { get; set; }
        public bool TraceReportGen { get; set; }
        public bool TraceSlaCompliance { get; set; }
        public bool TraceApplyRules { get; set; }
        public bool TraceClientIgnoreUpdate { get; set; }
        public bool TraceLevelExtInfo { get; set; }
    }
}
