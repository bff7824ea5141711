/*
 * Reads alert configuration types, either all of them or one by id, through stored procedures on a
 * single instance that Instance creates on first access.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertConfigTypeDAL : ItemDAO<AlertConfigType, AlertConfigTypeMaterializator>
    {
        protected AlertConfigTypeDAL() : base()
        {
        }

        public static AlertConfigTypeDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertConfigTypeDAL();
                }

                return _instance as AlertConfigTypeDAL;
            }
        }

        /// <summary>
        /// Returns one AlertConfigType per row of UmpGetAllAlertConfigType, sending no parameters.
        /// </summary>
        public List<AlertConfigType> GetAlertConfigTypes(string userSid)
        {
            List<AlertConfigType> types = Execute_GetList("UmpGetAllAlertConfigType", new List<SqlParameter>());
            return types;
        }

        /// <summary>
        /// Passes the type id as an Int parameter and returns the single AlertConfigType that
        /// Execute_Get reads for it.
        /// </summary>
        public AlertConfigType GetAlertConfigTypeById(int alertconfig_type_id, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@alertconfig_type_id", SqlDbType.Int, alertconfig_type_id);

            AlertConfigType type = Execute_Get("UmpGetAlertConfigTypeById", parameters);

            return type;
        }
    }
}
