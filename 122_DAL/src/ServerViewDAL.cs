/*
 * Fetches the server view list from the UmpGetServerViewList procedure, passing the caller's XML
 * of user SIDs as an Xml-typed parameter. Rows are materialized by ServerViewMaterializer, and the
 * single instance is created on first access.
 */
using Common;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class ServerViewDAL : ItemDAO<ServerView, ServerViewMaterializer>
    {
        protected ServerViewDAL() {}

        public static ServerViewDAL Instance => (ServerViewDAL)(_instance ?? (_instance = new ServerViewDAL()));

        public List<ServerView> GetServerViewList(string sidsXml)
        {
            var sqlParameters = new List<SqlParameter>();
            sqlParameters.AddInputParameter("@UserSids", SqlDbType.Xml, sidsXml);
            return Execute_GetList("UmpGetServerViewList", sqlParameters);
        }
    }
}
