/*
 * Lists, deletes and inserts the reports attached to a dashboard customization, keyed by its
 * dashboard settings id. The list read uses the inherited Execute_GetList with
 * DashboardCustomizationReportMaterializator. Both writes run through DbHelper.RunTransaction and
 * accept an optional caller transaction, so a caller can delete a dashboard's reports and insert
 * new ones in one transaction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;

    public class DashboardCustomizationReportDAL : DAL.Helpers.ItemDAO<Entities.DashboardCustomizationReport, DashboardCustomizationReportMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardCustomizationReportDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public new static DashboardCustomizationReportDAL Instance
        {
            get
            {
                // The instance is built on the first access and reused afterwards; the cast turns
                // the inherited field back into this type.
                if (_instance == null)
                    _instance = new DashboardCustomizationReportDAL();

                return (DashboardCustomizationReportDAL)_instance;
            }
        }

        /// <summary>
        /// Gets dashboards customization list
        /// </summary>
        public List<DashboardCustomizationReport> GetDashboardCustomizationReportsList(int dashboardSettingsId)
        {
            // The only input is the dashboard settings id.
            return this.Execute_GetList("UmpGetDashboardsCustomizationReports", new List<SqlParameter>() { new SqlParameter("@dashboardsettings_id", dashboardSettingsId) });
        }

        /// <summary>Deletes associated reports for the dashboard</summary>
        /// <param name="dashboardSettingsId">Id</param>
        public void DeleteDashboardCustomizationReports(int dashboardSettingsId, SqlTransaction tx = null)
        {
            // Removes all reports for the given dashboard settings id in a single procedure call.
            // The optional tx is forwarded to the helper with the work.
            DbHelper.RunTransaction((trans) =>
            {
                DbHelper.ExecuteNonQuerySP(trans, "UmpDeleteUserDashboardsCustomizationReports",
                    new List<SqlParameter>() { new SqlParameter("@dashboardsettings_id", dashboardSettingsId) }
                );
            }, tx);
        }

        /// <summary>Insert an associated reports for the dashboard.</summary>
        public void InsertDashboardCustomizationReport(DashboardCustomizationReport dashboardCustomizationReport, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) => {
                // The parameter list is not written out here.
                // DbHelper.ExtractSqlParametersFromObjectAttributeFieldname builds it from the
                // entity, so the procedure's inputs depend on how that helper reads
                // DashboardCustomizationReport.
                DbHelper.ExecuteNonQuerySP(trans, "UmpInsertDashboardsCustomizationReport", DbHelper.ExtractSqlParametersFromObjectAttributeFieldname(dashboardCustomizationReport));
            }, tx);
        }

    }

    public class DashboardCustomizationReportMaterializator : DAL.Helpers.MaterializatorBase<Entities.DashboardCustomizationReport>
    {
        protected override Entities.DashboardCustomizationReport ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DashboardCustomizationReport>();
        }
    }
}
