using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    /// <summary>
    /// Access for requests.
    /// </summary>
    public class RequestDAL : ItemDAO<Request, RequestMaterializator>
    {
        protected RequestDAL() { }

        /// <summary>
        /// Static instance.
        /// </summary>
        public static RequestDAL Instance
        {
            get
            {
                // Lazy creation with no lock, so concurrent first calls may each create an
                // instance.
                if (_instance == null)
                {
                    _instance = new RequestDAL();
                }
                return (RequestDAL)_instance;
            }
        }
		
		#region Public methods

        /// <summary>
        /// Gets request list by server Id and request type
        /// </summary>
        /// <param name="serverId">Server Id</param>
        /// <param name="commandType">Request type</param>
        /// <returns>Request list</returns>
        public List<Request> GetRequestsByServerIdAndCommandType(int serverId, string commandType)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            parameters.AddInputParameter("@commandtype", SqlDbType.VarChar, commandType);
            return Execute_GetList("UmpSelectRequestListForServer", parameters);
        }

        /// <summary>
        /// Gets request by Id
        /// </summary>
        /// <param name="requestId">Request Id</param>
        /// <returns>Request</returns>
        public Request GetRequestById(int requestId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@request_id", SqlDbType.Int, requestId);
            return Execute_Get("UmpSelectRequestById", parameters);
        }
        #endregion
    }
}
