/*
 * Reads and replaces the set of reports a user group may not open, and looks up allowed reports by
 * group name, all through stored procedures. Replacing works in two stages: one call clears the
 * group's disallowed entries, then each dictionary entry is inserted by its own procedure call on
 * its own connection.
 */
using System;
using System.Collections.Generic;

using Entities;

using System.Data.SqlClient;

namespace DAL
{
    public class ReportSecurityDAL : ItemDAO<ReportSecurity, ReportSecurityMaterializator>
    {
        #region Constructor
        protected ReportSecurityDAL()
        {
        }
        #endregion
        #region Singleton
        public new static ReportSecurityDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ReportSecurityDAL();

                return (ReportSecurityDAL)_instance;
            }
        }
        #endregion

        public List<ReportSecurity> GetDisallowedReports(int userGroup)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@usergroup", System.Data.SqlDbType.Int, userGroup);

            return Execute_GetList("UmpGetDisallowedActionsByRole", sqlParameters);
        }

    
        /// <summary>
        /// disallowedReports maps each report Guid to the action name stored with it; an empty
        /// dictionary leaves the group with nothing disallowed, and a null one throws only after
        /// the clear has run.
        /// </summary>
        public void SetDisallowedReports(int userGroup, Dictionary<Guid, string> disallowedReports)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.AddInputParameter("@usergroup", System.Data.SqlDbType.Int, userGroup);

            // The clear runs first and apart from the inserts, so a failure partway through leaves
            // the group with only the entries inserted before it.
            Execute_StoredProcedure("UmpClearDisallowedReportsForRole", sqlParameters);

            foreach (Guid guid in disallowedReports.Keys)
            {
                List<SqlParameter> internalSqlParameters = new List<SqlParameter>();

                internalSqlParameters.AddInputParameter("@usergroup", System.Data.SqlDbType.Int, userGroup);
                internalSqlParameters.AddInputParameter("@actionname", System.Data.SqlDbType.VarChar, disallowedReports[guid]);
                internalSqlParameters.AddInputParameter("@derivedreportguid", System.Data.SqlDbType.UniqueIdentifier, guid);

                // A fresh connection is opened for each entry and closed in the finally, whether
                // or not the procedure succeeds.
                System.Data.SqlClient.SqlConnection connection = DbHelper.GetConnection(null, "SetDisallowedReports");


                try
                {
                    DbHelper.ExecuteProcedure(connection, "UmpSetDisallowedActionsByRole", internalSqlParameters);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Takes the group's name rather than its numeric id, unlike the other methods here.
        /// </summary>
        public List<ReportSecurity>  GetAllowedReports(string userGroupName)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@usergroupName", System.Data.SqlDbType.VarChar, userGroupName);

            return Execute_GetList("UmpGetAllowedActionsByRole", sqlParameters);
        }

        public void DeleteDisallowedReports(int userGroup)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@usergroup", System.Data.SqlDbType.Int, userGroup);

            Execute_GetList("UmpDeleteDisallowedActionsByRole", sqlParameters);
        }

    }
}
