/*
 * Handles shared reports through stored procedures: fetching all of them, fetching one by id, and
 * writing output text for one report. Rows are mapped to SharedReportRaw objects by
 * SharedReportRawMaterializator through the ItemDAO base.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using Entities.Reports;
using Extensions = Common.Extensions;

namespace DAL.ReportDAL
{
    public class SharedReportDAL : ItemDAO<SharedReportRaw, SharedReportRawMaterializator>
    {
        protected SharedReportDAL() { }

        /// <summary>
        /// Created on first access and kept in ItemDAO's static _instance slot, then cast back to
        /// this class.
        /// </summary>
        public static SharedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SharedReportDAL();
                }

                return (SharedReportDAL)_instance;
            }
        }

        /// <summary>
        /// Get all Shared Reports
        /// </summary>
        public List<SharedReportRaw> GetAllSharedReports()
        {
            // The procedure receives an empty parameter list, so no filter is applied on this
            // side.
            List<SqlParameter> paramList = new List<SqlParameter>();
            return this.Execute_GetList("UmpGetAllSharedReports", paramList);
        }

        /// <summary>
        /// Get the shared report for a given id
        /// </summary>
        /// <returns>SharedReportRaw object</returns>
        public SharedReportRaw GetSharedReport(int sharedReport_id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@sharedReport_id", SqlDbType.Int, sharedReport_id);
            // Execute_Get yields a single materialized SharedReportRaw for the given id.
            return this.Execute_Get("UmpGetSharedReportById", paramList);
        }

        /// <summary>
        /// Update report text in shared report table 
        /// </summary>
        public void UpdateSharedReportOutputText(int sharedReport_id, string fileType, int index, string reportText)
        {
            SqlConnection conn = DbHelper.GetConnection(null, "UpdateSharedReportOutputText");
            try
            {
                List<SqlParameter> paramList = new List<SqlParameter>();
                paramList.AddInputParameter("@sharedreport_id", SqlDbType.Int, sharedReport_id);
                paramList.AddInputParameter("@index", SqlDbType.Int, index);
                paramList.AddInputParameter("@filetype", SqlDbType.VarChar, fileType);
                paramList.AddInputParameter("@reporttext", SqlDbType.VarChar, reportText);
                // The report id, index, file type and text are sent as typed parameters, with the
                // text sent as VarChar.
                this.Execute_StoredProcedure("UmpUpdateSharedReportOutputText", paramList);
            }
            finally
            {
                // The connection obtained above is closed here whether or not the procedure call
                // throws.
                conn.Close();
            }
        }
    }
}
