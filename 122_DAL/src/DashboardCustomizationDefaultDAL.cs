/*
 * Lists the default dashboard settings, and marks a dashboard as the default for the caller, for
 * everyone, or for both; each action is one stored procedure. The write runs inside
 * DbHelper.RunTransaction, which receives the caller's optional transaction. A shared instance is
 * built on first use.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class DashboardCustomizationDefaultDAL :
        ItemDAO<DashboardCustomizationDefault, DashboardCustomizationDefaultMaterializator>
    {
        protected DashboardCustomizationDefaultDAL()
        {
        }

        public static new DashboardCustomizationDefaultDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DashboardCustomizationDefaultDAL();
                return (DashboardCustomizationDefaultDAL) _instance;
            }
        }


        /// <summary>
        /// The procedure takes no arguments, so an empty parameter list is passed.
        /// </summary>
        public List<DashboardCustomizationDefault> GetDashboardCustomizationDefault()
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("GetDashboardsCustomizationGetDefaults", parameters);
        }

        
        /// <summary>
        /// The sid and rolename identify the caller, and the two flags are sent unchanged in a
        /// single call, so every combination, including both false, reaches the procedure.
        /// </summary>
        public void SetDashboardDefault(string sid, string rolename, int idDashboard, bool defaultForMe, bool defaultForEveryone, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {

                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@sid", sid));
                parameters.Add(new SqlParameter("@rolename", rolename));
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));
                parameters.Add(new SqlParameter("@defaultForMe", defaultForMe));
                parameters.Add(new SqlParameter("@defaultForEveryone", defaultForEveryone));

                DbHelper.ExecuteNonQuerySP(trans, "SetDashboardsCustomizationDefault", parameters);
            }, tx);
        }
    }
}
