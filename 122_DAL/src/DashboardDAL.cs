/*
 * Looks up a dashboard by name or by id, and saves one, through stored procedures behind a lazily
 * created shared instance. A save writes the id the procedure returns back onto the passed
 * dashboard.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class DashboardDAL : ItemDAO<Dashboard, DashboardMaterializator>
    {
        protected DashboardDAL() { }

        public static DashboardDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DashboardDAL();
                }

                return (DashboardDAL)_instance;
            }
        }

        public Dashboard GetDashboardByName(string name)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, name);

            return Execute_Get("UmpSelectDashboardByName", parameters);
        }

        public Dashboard GetDashboardById(int commandObjectId)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@commandobject_id", SqlDbType.VarChar, commandObjectId);

            return Execute_Get("UmpSelectDashboardById", parameters);
        }

        public void SetDashboard(Dashboard dashboard)
        {
            var parameters = new List<SqlParameter>();

            // Input/output parameter: the procedure can return an id, which is copied back after
            // the call. Because it is read as parameters[0], it must stay the first entry.
            parameters.AddInputOutputParameter("@commandobject_id", SqlDbType.Int, dashboard.СommandObjectId);
            parameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, dashboard.Name);
            parameters.AddInputParameter("@email_addresses", SqlDbType.VarChar, dashboard.EmailAddresses);

            // Execute_Get is called only for the procedure's effect; the returned object is
            // discarded.
            Execute_Get("UmpUpdateDashboard", parameters);

            // The unboxing cast needs the procedure to leave an int in the output value.
            dashboard.СommandObjectId = (int)parameters[0].Value;
        }
    }
}
