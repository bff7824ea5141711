/*
 * Reads, deletes and inserts the report customizations that belong to one dashboard settings id,
 * using stored procedures and a lazily created shared instance. Delete and insert each wrap their
 * single procedure call in DbHelper.RunTransaction and accept an optional caller transaction. This
 * lets a caller replace a dashboard's report set, deleting the old rows and then inserting the new
 * ones, within one transaction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class DashboardCustomizationReportDAL : ItemDAO<DashboardCustomizationReport, DashboardCustomizationReportMaterializator>
    {
        protected DashboardCustomizationReportDAL() { }
        
        /// <summary>
        /// The instance is created on first access and cached in _instance; the cast relies on
        /// _instance holding this type.
        /// </summary>
        public static DashboardCustomizationReportDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DashboardCustomizationReportDAL();
                }

                return (DashboardCustomizationReportDAL)_instance;
            }
        }
        
        /// <summary>
        /// Returns every row the procedure yields for the settings id, as a list.
        /// </summary>
        public List<DashboardCustomizationReport> GetDashboardCustomizationReportsList(int dashboardSettingsId)
        {
            return Execute_GetList("UmpGetDashboardsCustomizationReports", new List<SqlParameter> { new SqlParameter("@dashboardsettings_id", dashboardSettingsId)});
        }

        /// <summary>
        /// Passes tx through to RunTransaction, so the delete can share the caller's
        /// transaction with the inserts that follow.
        /// </summary>
        public void DeleteDashboardCustomizationReports(int dashboardSettingsId, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction(delegate(SqlTransaction trans)
                {
                    DbHelper.ExecuteNonQuerySP(trans, "UmpDeleteUserDashboardsCustomizationReports", new List<SqlParameter>
                    {
                        new SqlParameter("@dashboardsettings_id", dashboardSettingsId)
                    });
                }
                , tx);
        }

        /// <summary>
        /// No parameters are listed here; they are all extracted from the report object itself, so
        /// changing the entity's fields can change what the procedure receives.
        /// </summary>
        public void InsertDashboardCustomizationReport(DashboardCustomizationReport dashboardCustomizationReport, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction(delegate(SqlTransaction trans)
                {
                    DbHelper.ExecuteNonQuerySP(trans, "UmpInsertDashboardsCustomizationReport", DbHelper.ExtractSqlParametersFromObjectAttributeFieldname(dashboardCustomizationReport));
                }
                , tx);
        }
    }
}
