/*
 * Starts product-metrics maintenance and the backup statistics rollup. Each method loads the same
 * saved report by a fixed GUID and hands it, with the request id, to the data layer.
 */
using System;

namespace BLL.ProductMetrics
{
    using BLL.Reports;
    using DAL.ProductMetricsDAL;
    using Entities.Reports;

    public class ProductMetricsMaintenanceBLL
    {
        public static int LaunchProductMetricsMaintenance(int requestId)
        {
            int maintenanceWindow;
            // The two null arguments are passed through to the saved-report lookup as given.
            SavedReport savedReport = SavedReportBLL.GetSavedReportByGuid(new Guid("062EEBB9-3E52-4502-A266-53A0AB5527FE"), null, null);

            // When the DbMaintenanceWindow setting does not parse as an integer, the window falls
            // back to 2; for example, "abc" gives 2 and "5" gives 5.
            if (!int.TryParse(ConfigParamBLL.GetConfigParam("DbMaintenanceWindow", false), out maintenanceWindow) )
            {
                maintenanceWindow = 2;
            }

            return ProductMetricsMaintenanceDAL.Instance.LaunchProductMetricsMaintenance(requestId, maintenanceWindow, savedReport);
        }

        public static int LaunchBackupProductStatisticsRollup(int requestId)
        {
            SavedReport savedReport = SavedReportBLL.GetSavedReportByGuid(new Guid("062EEBB9-3E52-4502-A266-53A0AB5527FE"), null, null);

            return ProductMetricsMaintenanceDAL.Instance.LaunchBackupProductStatisticsRollup(requestId, savedReport);
        }
    }
}
