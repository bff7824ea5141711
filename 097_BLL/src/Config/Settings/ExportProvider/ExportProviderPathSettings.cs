/*
 * Holds the export provider and SharePoint settings that ManageExportProviderPathSettingsBLL reads
 * from and writes to config parameters, together with the export prune options.
 */
using BLL.ReportExp;

namespace BLL.Config.Settings.ExportProvider
{
    public class ExportProviderPathSettings
    {
        /// <summary>
        /// Used by Clear, and by the manager's Read when no prune days value is stored.
        /// </summary>
        public const int DefaultPruneDays = 32; // 32 days

        public bool IsExportPruneEnabled { get; set; }
        public int ExportPruneDays { get; set; }

        public string ExportProvider { get; set; }
        public bool ExportProviderEnabled { get; set; } = false;

        // SharePoint settings 
        public string ExportSharePointTenantId { get; set; }
        public string ExportSharePointClientId { get; set; }
        public string ExportSharePointClientSecret { get; set; }
        public string ExportSharePointSiteId { get; set; }
        public string ExportSharePointDriverId { get; set; }
        public string ExportSharePointFolderPath { get; set; }
        public string ExportSharePointFolderLink { get; set; }

        /// <summary>
        /// Resets to a disabled NONE provider with empty SharePoint fields and pruning off at
        /// DefaultPruneDays; the manager's Save puts the caller's prune values back after calling
        /// this.
        /// </summary>
        public void Clear()
        {
            ExportProviderEnabled = false;
            ExportProvider = EnumExportProvider.NONE.ToString();
            ExportSharePointTenantId = "";
            ExportSharePointClientId = "";
            ExportSharePointClientSecret = "";
            ExportSharePointSiteId = "";
            ExportSharePointDriverId = "";
            ExportSharePointFolderPath = "";
            ExportSharePointFolderLink = "";
            IsExportPruneEnabled = false;
            ExportPruneDays = DefaultPruneDays;
        }
    }
}
