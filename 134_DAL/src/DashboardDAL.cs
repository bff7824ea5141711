/*
 * Reads a Dashboard by name or by command object id, and saves one, through stored procedures.
 * Rows are mapped by DashboardMaterializator. SetDashboard sends the id as input/output and copies
 * the returned value back onto the dashboard, so callers see the id the procedure produced.
 */
using DAL.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    using Common;
    using Common.Enums;
    using Entities;

    public class DashboardDAL : ItemDAO<Dashboard, DashboardMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public static new DashboardDAL Instance
        {
            get
            {
                // The instance is built on the first access and reused afterwards; the cast turns
                // the inherited field back into this type.
                if (_instance == null)
                    _instance = new DashboardDAL();

                return (DashboardDAL)_instance;
            }
        }

        public Dashboard GetDashboardByName(string name)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, name);

            // Execute_Get returns a single Dashboard rather than a list.
            return this.Execute_Get("UmpSelectDashboardByName", parameters);
        }

        public Dashboard GetDashboardById(int commandObjectId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@commandobject_id", SqlDbType.VarChar, commandObjectId);

            return this.Execute_Get("UmpSelectDashboardById", parameters);
        }

        public void SetDashboard(Dashboard dashboard)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            // The id is the first parameter added, because the value is later read back from index
            // 0.
            parameters.AddInputOutputParameter("@commandobject_id", SqlDbType.Int, dashboard.СommandObjectId);
            parameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, dashboard.Name);
            parameters.AddInputParameter("@email_addresses", SqlDbType.VarChar, dashboard.EmailAddresses);

            this.Execute_Get("UmpUpdateDashboard", parameters);

            // The id returned by the procedure is copied onto the dashboard passed in, so the
            // caller's object carries the saved id.
            dashboard.СommandObjectId = (int)parameters[0].Value;
        }
    }

    public class DashboardMaterializator : MaterializatorBase<Dashboard>
    {
        /// <summary>
        /// Each row is mapped by the adapter's generic ReadObject.
        /// </summary>
        protected override Dashboard ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Dashboard>();
        }
    }
}
