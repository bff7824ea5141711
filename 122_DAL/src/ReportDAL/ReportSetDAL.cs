/*
 * Gives read-only access to report sets through the ItemDAO base, with ReportSetMaterializator
 * turning result rows into ReportSet objects. The list query is filtered per user by id, SID, role
 * and an admin flag. The single lookup takes only the set's id.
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
    public class ReportSetDAL : ItemDAO<ReportSet, ReportSetMaterializator>
    {
        protected ReportSetDAL() { }

        /// <summary>
        /// Created on first access and held in the static _instance slot from ItemDAO, then cast
        /// back to this class.
        /// </summary>
        public static ReportSetDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ReportSetDAL();
                }

                return (ReportSetDAL)_instance;
            }
        }

        public List<ReportSet> GetAllReportSetsForZUser(int user_id, string userSid, bool isAdmin, string role)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@user_id", SqlDbType.Int, user_id);
            // The admin flag is sent to the procedure as a SQL bit.
            paramList.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
            paramList.AddInputParameter("@role", SqlDbType.VarChar, role);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);

            return this.Execute_GetList("UmpGetAllReportSetsForUser", paramList);
        }

        public ReportSet GetReportSetById(int reportset_id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);

            // Execute_Get yields one materialized ReportSet for the id.
            return this.Execute_Get("UmpGetReportSetById", paramList);
        }
    }


}
