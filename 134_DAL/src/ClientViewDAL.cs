/*
 * Fetches the client views for one server by passing the server id and the user SIDs to
 * UmpGetClientViewList. Each returned row is mapped through ClientViewMaterializer.
 */
using System.Collections.Generic;
using Entities;
using System.Data.SqlClient;
using System.Data;

using Common;
using Standard;

namespace DAL
{
    public class ClientViewDAL : ItemDAO<ClientView, ClientViewMaterializer>
    {
        protected ClientViewDAL()
        {

        }

        public static ClientViewDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClientViewDAL();
                }
                return (ClientViewDAL)_instance;
            }
        }

        public List<ClientView> GetClientViewList(int serverId, string sidsXml)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            // sidsXml is passed as given in an Xml-typed parameter. Execute_GetList closes the
            // connection and rethrows SQL errors, because this singleton has no error handler.
            commandParameters.AddInputParameter("@UserSids", SqlDbType.Xml, sidsXml);

            return Execute_GetList("UmpGetClientViewList", commandParameters);
        }
    }
}
