/*
 * Reads and writes SOCKS proxy server records, mostly through stored procedures run by the ItemDAO
 * base helpers, and hands out one shared instance through a nested creator class. Add and Update
 * both call CreateInsertUpdateParameters, which appends the @errorcode output as the last
 * parameter, so each reads its result from the end of the list. Add also puts the id output first,
 * so the new id is read from index 0. AddImported sends a guid and no credentials and reads no
 * result. GetAllSocksServerPasswords skips the procedures and runs a direct query on its own
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Entities;

namespace DAL
{
    public sealed class SocksServerDAL : ItemDAO<SocksServer, SocksServerMaterializator>
    {
        #region Singleton

        #region Constructor

        private SocksServerDAL() { }


        /// <summary>
        /// The runtime runs a type initializer at most once, so the static field below is built
        /// once and every caller of Instance gets that same object.
        /// </summary>
        private class SocksServerDALCreator
        {
            internal static readonly SocksServerDAL instance = new SocksServerDAL();

            /// <summary>
            /// The empty static constructor stops the type from being marked beforefieldinit, so
            /// the instance is not created before the nested class is first touched.
            /// </summary>
            static SocksServerDALCreator() { }
        }

        #endregion 

        public static SocksServerDAL Instance
        {
            get { return SocksServerDALCreator.instance; }
        }

        #endregion

        public List<SocksServer> GetSocksServersList()
        {
            var parameters = new List<SqlParameter>();
            List<SocksServer> ret = Execute_GetList("UmpSelectSocksServerList", parameters);
            return ret;
        }

        public Common.Enums.EDBResult Add(SocksServer item)
        {
            var parameters = new List<SqlParameter>();

            // Added before anything else so that, after the call, parameters[0] holds the id the
            // procedure assigned.
            parameters.AddOutputParameter("@socks_proxy_server_id", SqlDbType.Int);

            CreateInsertUpdateParameters(item, parameters);

            Log.Info($"Adding SOCKS proxy server, the server address is: {item.Address}");
            Execute_StoredProcedure("UmpSaveSocksServer", parameters);
            // CreateInsertUpdateParameters appends @errorcode last, so the last parameter holds
            // the procedure's code, cast here to EDBResult.
            var result = (Common.Enums.EDBResult)parameters[parameters.Count - 1].Value;
            if (result == Common.Enums.EDBResult.Success)
            {
                // The id is copied back only on success; on any other code the item keeps its
                // previous Id.
                item.Id = (int)parameters[0].Value;
            }
            return result;
        }

        public void AddImported(SocksServer item)
        {
            var parameters = new List<SqlParameter>();

            // Unlike Add, this passes the item's Guid and leaves out username, password and
            // Kerberos level, and it adds no error-code output, so the caller gets no result to
            // check.
            parameters.AddInputParameter("@socks_proxy_server_guid", SqlDbType.UniqueIdentifier, item.Guid);
            parameters.AddInputParameter("@address", SqlDbType.VarChar, item.Address);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, item.Description);
            parameters.AddInputParameter("@port", SqlDbType.Int, item.Port);
            parameters.AddInputParameter("@type", SqlDbType.Int, item.Type);
            parameters.AddInputParameter("@dns_resolution_type", SqlDbType.Int, item.DnsResolutionType);
            parameters.AddInputParameter("@authentication_type", SqlDbType.Int, item.AuthenticationType);

            Log.Info($"Adding imported SOCKS proxy server, the server address is: {item.Address}");
            Execute_StoredProcedure("UmpAddImportedSocksServer", parameters);
        }

        public Common.Enums.EDBResult Update(SocksServer item)
        {
            var parameters = new List<SqlParameter>();

            // Uses the same procedure as Add, but here the id goes in as an input value rather
            // than coming back as an output.
            parameters.AddInputParameter("@socks_proxy_server_id", SqlDbType.Int, item.Id);

            CreateInsertUpdateParameters(item, parameters);
            
            Log.Info($"Updating SOCKS proxy server, the proxy server id is: {item.Id}");
            Execute_StoredProcedure("UmpSaveSocksServer", parameters);
            // Only the code is returned; the item is not changed.
            var result = (Common.Enums.EDBResult)parameters[parameters.Count - 1].Value;
            return result;
        }

        /// <summary>
        /// Gets the SOCKS server by id
        /// </summary>
        /// <param name="id">SocksServer Id</param>
        /// <returns>SocksServer</returns>
        public SocksServer GetById(int id)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@socks_proxy_server_id", SqlDbType.Int, id);

            SocksServer item = Execute_Get("UmpGetSocksServerById", parameters);
            return item;
        }

        /// <summary>
        /// Deletes the SOCKS servers
        /// </summary>
        /// <param name="ids">List of server IDs to delete.</param>
        public void Delete(List<int> ids)
        {
            var parameters = new List<SqlParameter>();

            // All ids travel as one table-valued parameter, so the whole list is deleted in a
            // single call. An empty list still makes the call with an empty table, and a null list
            // throws before any database work.
            DataTable socksServerIdTable = Utils.ToIdTable(ids.ToArray());

            parameters.AddInputParameter("@socks_proxy_server_ids", SqlDbType.Structured, socksServerIdTable);

            Log.Info($"Deleting SOCKS proxy server, ids are: {string.Join(",", ids)}");
            Execute_StoredProcedure("UmpDeleteSocksServers", parameters);

            parameters.Clear();
        }

        /// <summary>
        /// Gets the proxy server passwords that will be part of backup file
        /// </summary>
        public Dictionary<string, string> GetAllSocksServerPasswords()
        {
            Dictionary<string, string>passwords =  new Dictionary<string, string>();
            // The id is converted to VARCHAR so both columns can be read as strings. Rows with a
            // NULL or zero-length password are excluded. NOLOCK lets the query read uncommitted
            // rows.
            const string query = "SELECT CONVERT(VARCHAR, socks_proxy_server_id) AS socks_proxy_server_id, [password] FROM dbo.zrfx_socks_proxy_server WITH (NOLOCK) WHERE password IS NOT NULL AND LEN(password) > 0";

            // The connection is closed in the finally block even if reading throws.
            SqlConnection dbConnection = DbHelper.GetConnection(null, calledFrom: nameof(GetAllSocksServerPasswords));
            try
            {
                var dataReaderAdapter = DbHelper.ExecuteReaderEx(dbConnection, query);
               
                while (dataReaderAdapter.Read())
                {
                    // Dictionary.Add throws ArgumentException if the same id string were returned
                    // twice.
                    passwords.Add(dataReaderAdapter.GetString("socks_proxy_server_id"), dataReaderAdapter.GetString("password"));
                }
            }
            finally
            {
                dbConnection.Close();
            }

            return passwords;
        }

        /// <summary>
        /// Adds input and output parameters to the <paramref name="parameters"/>
        /// that are needed to create insert or update parameters.
        /// </summary>
        private static void CreateInsertUpdateParameters(SocksServer item, List<SqlParameter> parameters)
        {
            // The order here does not matter to the procedure call, but @errorcode must stay the
            // last parameter added, because Add and Update read it at Count - 1.
            parameters.AddInputParameter("@address", SqlDbType.VarChar, item.Address);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, item.Description);
            parameters.AddInputParameter("@port", SqlDbType.Int, item.Port);
            parameters.AddInputParameter("@type", SqlDbType.Int, item.Type);
            parameters.AddInputParameter("@dns_resolution_type", SqlDbType.Int, item.DnsResolutionType);
            parameters.AddInputParameter("@authentication_type", SqlDbType.Int, item.AuthenticationType);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, item.UserName);
            parameters.AddInputParameter("@password", SqlDbType.VarChar, item.Password);
            parameters.AddInputParameter("@kerberos_protection_level", SqlDbType.Int, item.KerberosProtectionLevel);

            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);
        }
    }
}
