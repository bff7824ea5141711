using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    /// <summary>
    /// Access for ReportSecurity classes
    /// </summary>
    public class ReportSecurityDAL : ItemDAO<ReportSecurity, ReportSecurityMaterializator>
    {
        protected ReportSecurityDAL() { }

        /// <summary>
        /// Static instance.
        /// </summary>
        public static ReportSecurityDAL Instance
        {
            get
            {
                // Lazy creation with no lock, so concurrent first calls may each create an
                // instance.
                if ( _instance == null )
                {
                    _instance = new ReportSecurityDAL();
                }
                return (ReportSecurityDAL)_instance;
            }
        }
		 
		#region Public methods

        /// <summary>
        /// Gets disallowed reports by user group id
        /// </summary>
        /// <param name="userGroup">User group ID</param>
        /// <returns>List of disallowed reports</returns>
        public List<ReportSecurity> GetDisallowedReports(int userGroup)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@usergroup", SqlDbType.Int, userGroup);
            return Execute_GetList("UmpGetDisallowedActionsByRole", parameters);
        }

        /// <summary>
        /// Sets dissallowed reports
        /// </summary>
        /// <param name="userGroup">User group Id</param>
        /// <param name="disallowedReports">List of disallowed reports</param>
        public void SetDisallowedReports(int userGroup, Dictionary<Guid, string> disallowedReports)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@usergroup", SqlDbType.Int, userGroup);
            
            // Existing entries for the group are cleared first, so the dictionary fully replaces
            // them. An empty dictionary leaves the group with nothing disallowed. The clear and the
            // inserts share one transaction, so a failure partway keeps the earlier list.
            DbHelper.RunTransaction(delegate(SqlTransaction trans)
            {
                DbHelper.ExecuteNonQuerySP(trans, "UmpClearDisallowedReportsForRole", parameters);

                foreach (Guid reportGuid in disallowedReports.Keys)
                {
                    // A new parameter list is built for each report, because one SqlParameter cannot
                    // belong to two commands.
                    List<SqlParameter> paramenters2 = new List<SqlParameter>();
                    paramenters2.AddInputParameter("@usergroup", SqlDbType.Int, userGroup);
                    paramenters2.AddInputParameter("@actionname", SqlDbType.VarChar, disallowedReports[reportGuid]);
                    paramenters2.AddInputParameter("@derivedreportguid", SqlDbType.UniqueIdentifier, reportGuid);

                    DbHelper.ExecuteNonQuerySP(trans, "UmpSetDisallowedActionsByRole", paramenters2);
                }
            });
        }

        /// <summary>
        /// Gets allowed reports by user group name
        /// </summary>
        /// <param name="userGroupName">User group name</param>
        /// <returns>List of allowed reports</returns>
        public List<ReportSecurity> GetAllowedReports(string userGroupName)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@usergroupName", SqlDbType.VarChar, userGroupName);
            return Execute_GetList("UmpGetAllowedActionsByRole", parameters);
        }

        /// <summary>
        /// Deletes disallowed reports by user group Id
        /// </summary>
        /// <param name="userGroup">User group Id</param>
        public void DeleteDisallowedReports(int userGroup)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@usergroup", SqlDbType.Int, userGroup);
            // The rows returned are ignored; the list call is used only to run the procedure.
            Execute_GetList("UmpDeleteDisallowedActionsByRole", parameters);
        }
        #endregion
    }
}
