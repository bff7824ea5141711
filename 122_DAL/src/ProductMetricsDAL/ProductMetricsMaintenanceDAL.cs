/*
 * Runs the product-metrics maintenance and rollup stored procedures and reads the rollup report
 * lookup, each on its own connection that is closed in a finally block. Both Launch methods pass
 * their criteria through CriteriaMetadataDAL. The maintenance launch first adds requestId and
 * maintenanceWindowHours entries to the caller's SavedReport criteria and derives a command
 * timeout from the window. The Launch methods log errors and rethrow them, while the other two
 * methods let exceptions propagate without logging.
 */
using DAL.ReportDAL;
using Common;
using Entities;
using Entities.Reports;
using Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using Common.LogHelpers;

namespace DAL.ProductMetricsDAL
{
    public class ProductMetricsMaintenanceDAL
    {
        static ProductMetricsMaintenanceDAL singleton;

        public static ProductMetricsMaintenanceDAL Instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new ProductMetricsMaintenanceDAL();
                }
                return singleton;
            }
        }

        private ProductMetricsMaintenanceDAL() { /* NOP */ }

        public int LaunchProductMetricsMaintenance(int requestId, int pmMaintenanceWindowInHours, SavedReport savedReport)
        {
            Log.Info(string.Format("Launching product metrics with request id:{0}", requestId));
            ActivityLog.AddActivityLog("Launching product metrics", requestId, ActivityLog.LevelCode.informational, "PU00");

            if (pmMaintenanceWindowInHours <= 0)
            {
                //falling back on 2 hours in case we are handed a bit flip
                pmMaintenanceWindowInHours = 2;
            }
            // For the 2-hour fallback this gives (2 * 60 + 10) * 60 = 7800 seconds, and a 3-hour
            // window gives (180 + 10) * 60 = 11400 seconds.
            int? timeout = (pmMaintenanceWindowInHours * 60 + 10) * 60; //converting window into seconds with a cusion of 10 mins

            SqlConnection cnn = DbHelper.GetConnection(null, "LaunchProductMetricsMaintenance");
            try
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.Add(requestId);
                // These Add calls change the caller's SavedReport criteria in place, so the
                // procedure receives the request id and window alongside whatever criteria the
                // report already held.
                savedReport.criteria.Add("requestId", criteriaItem);

                criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.Add(pmMaintenanceWindowInHours);
                savedReport.criteria.Add("maintenanceWindowHours", criteriaItem);

                // Only this call passes the computed timeout; the rollup launch below uses the
                // overload without one.
                CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(cnn, "ProductMetricsDbMaintenance", "", savedReport.criteria, null, null, timeout);

            }
            catch (Exception e)
            {

                Log.Error("Error in LaunchProductMetricsMaintenance for request:" + requestId + " with message:" + e.Message);
                throw;
            }
            finally
            {
                cnn.Close();
            }

            Log.Info(string.Format("Product metrics maintenance completed with request id:{0}", requestId));
            ActivityLog.AddActivityLog("Product metrics maintenance completed", requestId, ActivityLog.LevelCode.informational, "PU00");
            // Returns 0 only after the procedure completes, because any failure leaves through the
            // rethrow above.
            return 0;
        }

        public int LaunchBackupProductStatisticsRollup(int requestId, SavedReport savedReport)
        {
            SqlConnection cnn = DbHelper.GetConnection(null, "LaunchBackupProductStatisticsRollup");
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list                                          
            paramsList.AddOutputParameter("@errorFound", System.Data.SqlDbType.Int);
            try
            {
                // The rollup runs with the caller's criteria unchanged and without an explicit
                // timeout.
                CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(cnn, "pmBackupProductStatisticsRollup", "", savedReport.criteria, null, null);
            }
            catch (Exception e)
            {
                Log.Error("Error in LaunchBackupProductStatisticsRollup for request:" + requestId + " and message:" + e.Message);
                throw;
            }
            finally
            {
                cnn.Close();
            }
            return 0;
        }


        public Dictionary<string, int> GetUsageRollupReportInfo()
        {
            Dictionary<string, int> reportInfo = new Dictionary<string, int>();
            SqlConnection cnn = DbHelper.GetConnection(null, "GetUsageRollupReportInfo");
            try
            {
                List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
                DataReaderAdapter dr = DbHelper.ExecuteReaderEx(cnn, "UmpGetRollupReportsInfo", paramsList);
                while (dr.Read())
                {
                    // Builds a map from report derived type name to its id, one entry per row. A
                    // repeated name makes Dictionary.Add throw, and with no catch that exception
                    // ends the call after the connection is closed.
                    reportInfo.Add(dr.GetString("reportderivedtype_name"), dr.GetInt32("reportderivedtype_id"));
                }
            }
            finally
            {
                cnn.Close();
            }
            return reportInfo;

        }

        public void RollupMetricsData()
        {
            SqlConnection cnn = DbHelper.GetConnection(null, "RollupMetricsData");
            List<SqlParameter> paramsList = new List<SqlParameter>();
            try
            {

                paramsList.AddOutputParameter("@errorFound", System.Data.SqlDbType.Int);
                // @errorFound is registered as an output parameter for the procedure, and its
                // value is not examined after the call.
                DbHelper.ExecuteProcedure(cnn, "pmReportDataRollup", paramsList);
            }
            finally
            {
                cnn.Close();
            }
        }
    }
}
