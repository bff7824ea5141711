/*
 * Reads and bulk-updates V54 saved reports through stored procedures, using the inherited list and
 * procedure helpers with V54SavedReportRawMaterializator. It exposes a lazily created shared
 * instance in the same way as SavedReportDAL. Updates are sent as a single table-valued parameter
 * built from SavedReport objects.
 */
namespace DAL.ReportDAL
{
    using Entities.Reports;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    public class V54SavedReportDAL : ItemDAO<V54SavedReportRaw, V54SavedReportRawMaterializator>
    {
        protected V54SavedReportDAL() { }

        /// <summary>
        /// Stores the instance in the inherited _instance field on first access and returns that
        /// same object afterwards.
        /// </summary>
        public static V54SavedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new V54SavedReportDAL();

                return (V54SavedReportDAL)_instance;
            }
        }

        public List<V54SavedReportRaw> GetAllV54SavedReports(string userSid, bool isAdmin, string role)
        {
            var sqlParams = new List<SqlParameter>();
            return Execute_GetList("UmpGetAllV54SavedReports", sqlParams);
        }

        public List<V54SavedReportRaw> GetAllV54SavedReportsByReportSetId(int reportset_id, string userSid, string role)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);
            return Execute_GetList("UmpGetAllV54SavedReportsByReportSetId", sqlParams);
        }

        /// <summary>
        /// Takes SavedReport objects directly and passes them to GetReportsUpdateInfo, unlike
        /// SavedReportDAL.UpdateSavedReports, which first wraps raw rows.
        /// </summary>
        public void UpadateV54SavedReports(List<SavedReport> savedReports, string userSid, string role)
        {
            var sqlParams = new List<SqlParameter>();
            var reportsUpdateInfo = SavedReport.GetReportsUpdateInfo(savedReports);
            sqlParams.AddInputParameter("@reportsUpdateInfo", SqlDbType.Structured, reportsUpdateInfo);
            Execute_StoredProcedure("UmpUpdateV54SavedReports", sqlParams);
        }

    }
}
