/*
 * Reads the default dashboard customizations and sets a dashboard as default, each through one
 * stored procedure. Reads go through the inherited Execute_GetList, with rows mapped by
 * DashboardCustomizationDefaultMaterializator. The write runs inside DbHelper.RunTransaction and
 * forwards the optional caller transaction to it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;

    public class DashboardCustomizationDefaultDAL : DAL.Helpers.ItemDAO<Entities.DashboardCustomizationDefault, DashboardCustomizationDefaultMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardCustomizationDefaultDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public new static DashboardCustomizationDefaultDAL Instance
        {
            get
            {
                // The instance is built on the first read and reused afterwards; the cast turns
                // the inherited field back into this type.
                if (_instance == null)
                    _instance = new DashboardCustomizationDefaultDAL();

                return (DashboardCustomizationDefaultDAL)_instance;
            }
        }

        /// <summary>
        /// Gets dashboards customization list
        /// </summary>
        public List<DashboardCustomizationDefault> GetDashboardCustomizationDefault()
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            // The procedure takes no parameters, so an empty list is passed.
            return this.Execute_GetList("GetDashboardsCustomizationGetDefaults", listParameters);
        }

        /// <summary>
        /// Sets the default dashboard
        /// </summary>
        public void SetDashboardDefault(String sid, string rolename, int idDashboard, bool defaultForMe, bool defaultForEveryone, SqlTransaction tx = null)
        {
            // The optional tx goes to DbHelper.RunTransaction together with the work; the
            // procedure runs on the transaction the helper hands to the lambda.
            DbHelper.RunTransaction((trans) =>
            {
                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@sid", sid));
                parameters.Add(new SqlParameter("@rolename", rolename));
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));
                // The two flags are sent as separate bit inputs, so a caller can set both, either
                // or neither in one call.
                parameters.Add(new SqlParameter("@defaultForMe", defaultForMe));
                parameters.Add(new SqlParameter("@defaultForEveryone", defaultForEveryone));
                DbHelper.ExecuteNonQuerySP(trans, "SetDashboardsCustomizationDefault", parameters);
            }, tx);
        }
    }

    public class DashboardCustomizationDefaultMaterializator : DAL.Helpers.MaterializatorBase<Entities.DashboardCustomizationDefault>
    {
        /// <summary>
        /// Each row is mapped by the adapter's generic ReadObject into one entity.
        /// </summary>
        protected override Entities.DashboardCustomizationDefault ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DashboardCustomizationDefault>();
        }
    }
}
