/*
 * Lists all alert outcome types by running UmpGetAllAlertOutcomeTypes with no parameters, via an
 * instance created on first access to Instance.
 */
using Entities;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertOutcomeTypesDAL : ItemDAO<AlertOutcomeType, AlertOutcomeTypesMaterializator>
    {
        protected AlertOutcomeTypesDAL() : base()
        {
        }

        public static AlertOutcomeTypesDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertOutcomeTypesDAL();
                }

                return _instance as AlertOutcomeTypesDAL;
            }
        }

        /// <summary>
        /// The list holds one AlertOutcomeType per row the procedure returns.
        /// </summary>
        public List<AlertOutcomeType> GetAlertOutcomeTypes()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<AlertOutcomeType> configs = Execute_GetList("UmpGetAllAlertOutcomeTypes", parameters);
            return configs;
        }

    }
}
