/*
 * Fetches Request rows through two stored procedures, through the lazily created Instance: either
 * a list for one server and command type, or a single request by id.
 */
using System.Collections.Generic;

using Entities;

using System.Data.SqlClient;

namespace DAL
{
    public class RequestDAL : ItemDAO<Request, RequestMaterializator>
    {
        #region Constructor
        protected RequestDAL()
        {
        }
        #endregion
        #region Singleton
        /// <summary>
        /// Created on first access and reused, and cast back because _instance is declared in the
        /// base.
        /// </summary>
        public new static RequestDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RequestDAL();

                return (RequestDAL)_instance;
            }
        }
        #endregion

        public List<Request> GetRequestsByServerIdAndCommandType(int serverId, string commandType)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            // These parameter names use underscores and must match the procedure's declaration.
            sqlParameters.AddInputParameter("@server_id", System.Data.SqlDbType.Int, serverId);
            sqlParameters.AddInputParameter("@commandtype", System.Data.SqlDbType.VarChar, commandType);

            return Execute_GetList("UmpSelectRequestListForServer", sqlParameters);
        }

        public Request GetRequestById(int requestId)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            sqlParameters.AddInputParameter("@request_id", System.Data.SqlDbType.Int, requestId);

            // Execute_Get yields one Request built by RequestMaterializator.
            return Execute_Get("UmpSelectRequestById", sqlParameters);
        }
    }
}
