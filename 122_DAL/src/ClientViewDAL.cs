/*
 * Fetches the client view list for one server through the inherited ItemDAO list helper, which
 * maps rows with ClientViewMaterializer.
 */
using System.Collections.Generic;
using Common;
using Entities;
using System.Data.SqlClient;
using System.Data;

namespace DAL
{
    public class ClientViewDAL : ItemDAO<ClientView, ClientViewMaterializer>
    {
        protected ClientViewDAL()
            : base() { }

        /// <summary>
        /// Lazily creates the object in the ItemDAO&lt;ClientView, ClientViewMaterializer&gt;
        /// static slot and casts it back to this type.
        /// </summary>
        public static ClientViewDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ClientViewDAL();

                return (_instance as ClientViewDAL);
            }
        }

        public List<ClientView> GetClientViewList(int serverId, string sidsXml)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            // sidsXml is passed unchanged as an Xml-typed parameter alongside the server id.
            commandParameters.AddInputParameter("@UserSids", SqlDbType.Xml, sidsXml);

            return this.Execute_GetList("UmpGetClientViewList", commandParameters);
        }
    }
}
