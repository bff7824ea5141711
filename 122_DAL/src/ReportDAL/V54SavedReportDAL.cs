/*
 * Data access for V54 saved reports, built like SavedReportDAL: a lazily created instance, list
 * reads through Execute_GetList mapped by V54SavedReportRawMaterializator, and a bulk update that
 * sends one structured parameter to a stored procedure.
 */
using Entities.Reports;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DAL.ReportDAL
{
    public class V54SavedReportDAL : ItemDAO<V54SavedReportRaw, V54SavedReportRawMaterializator>
    {
        protected V54SavedReportDAL()
        {
        }

        /// <summary>
        /// Creates the instance on first access in the inherited _instance field and casts it back
        /// to this type.
        /// </summary>
        public static V54SavedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new V54SavedReportDAL();
                }
                return (V54SavedReportDAL)_instance;
            }
        }

        /// <summary>
        /// Calls the procedure with an empty parameter list.
        /// </summary>
        public List<V54SavedReportRaw> GetAllV54SavedReports(string userSid, bool isAdmin, string role)
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("UmpGetAllV54SavedReports", parameters);
        }

        public List<V54SavedReportRaw> GetAllV54SavedReportsByReportSetId(int reportset_id, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);
            return Execute_GetList("UmpGetAllV54SavedReportsByReportSetId", parameters);
        }

        /// <summary>
        /// Takes SavedReport objects directly, unlike SavedReportDAL.UpdateSavedReports, which
        /// wraps raw rows first; nothing is read back.
        /// </summary>
        public void UpadateV54SavedReports(List<SavedReport> savedReports, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            var reportsUpdateInfo = SavedReport.GetReportsUpdateInfo(savedReports);
            parameters.AddInputParameter("@reportsUpdateInfo", SqlDbType.Structured, reportsUpdateInfo);
            Execute_StoredProcedure("UmpUpdateV54SavedReports", parameters);
        }
    }
}
