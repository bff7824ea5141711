using Common;
using Common.Enums;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DAL
{
    /// <summary>
    /// Access to SOCKS proxy servers
    /// </summary>
    public sealed class SocksServerDAL : ItemDAO<SocksServer, SocksServerMaterializator>
    {
        /// <summary>
        /// Private so the only instance is the one held by the nested creator class.
        /// </summary>
        private SocksServerDAL()
        {
        }

        /// <summary>
        /// Static instance.
        /// </summary>
        public static SocksServerDAL Instance
        {
            get
            {
                // The nested class has an explicit static constructor, so this instance is built
                // on the first read of this property and not earlier.
                return SocksServerDALCreator.instance;
            }
        }

        #region Public methods

        /// <summary>
        /// Get ID's and description of all SOCKS proxy servers
        /// </summary>
        /// <returns>List of SOCKS proxy servers</returns>
        public List<SocksServer> GetSocksServersList()
        {
            // The procedure takes no arguments; an empty list is passed only because the helper
            // requires one.
            List<SqlParameter> parameters = new List<SqlParameter>();
            return Execute_GetList("UmpSelectSocksServerList", parameters);
        }

        /// <summary>
        /// Adds SOCKS proxy server
        /// </summary>
        /// <param name="item">Server item</param>
        /// <returns>EDBResult code; on success the ID of the new server is set on the item</returns>
        public EDBResult Add(SocksServer item)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The ID output must stay at index 0, because the new ID is read back from
            // parameters[0] after the call.
            parameters.AddOutputParameter("@socks_proxy_server_id", SqlDbType.Int);

            // This appends @errorcode as the last parameter, so the result below is read from the
            // end of the list.
            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Adding SOCKS proxy server, the server address is: " + item.Address);
            Execute_StoredProcedure("UmpSaveSocksServer", parameters);

            // The error code is read only after the procedure has run, because output values are
            // filled in during execution.
            EDBResult result = (EDBResult)parameters[parameters.Count - 1].Value; // ErrorCode

            if (result == EDBResult.Success)
            {
                // The ID is copied onto the item only on success; on any other result the item
                // keeps its previous Id.
                item.Id = (int)parameters[0].Value;
            }

            return result;
        }

        /// <summary>
        /// Adds imported SOCKS proxy server.
        /// </summary>
        /// <param name="item">SOCKS proxy server entity</param>
        public void AddImported(SocksServer item)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The GUID is passed as given, so the imported row keeps the identity it had at the
            // source. Unlike Add, no user name, password or Kerberos level is sent and no error
            // code is read back.
            parameters.AddInputParameter("@socks_proxy_server_guid", SqlDbType.UniqueIdentifier, item.Guid);
            parameters.AddInputParameter("@address", SqlDbType.VarChar, item.Address);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, item.Description);
            parameters.AddInputParameter("@port", SqlDbType.Int, item.Port);
            parameters.AddInputParameter("@type", SqlDbType.Int, item.Type);
            parameters.AddInputParameter("@dns_resolution_type", SqlDbType.Int, item.DnsResolutionType);
            parameters.AddInputParameter("@authentication_type", SqlDbType.Int, item.AuthenticationType);

            Log.Info("Adding imported SOCKS proxy server, the server address is: " + item.Address);
            Execute_StoredProcedure("UmpAddImportedSocksServer", parameters);
        }

        /// <summary>
        /// Updates SOCKS proxy server
        /// </summary>
        /// <param name="item">Server item</param>
        /// <returns>EDBResult code</returns>
        public EDBResult Update(SocksServer item)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // @socks_proxy_server_id is an input here, where Add declares it as an output. This
            // lets one save procedure serve both insert and update.
            parameters.AddInputParameter("@socks_proxy_server_id", SqlDbType.Int, item.Id);

            CreateInsertUpdateParameters(item, parameters);

            Log.Info("Updating SOCKS proxy server, the proxy server id is: " + item.Id.ToString());
            Execute_StoredProcedure("UmpSaveSocksServer", parameters);

            // Like Add, this relies on @errorcode being the last parameter appended.
            EDBResult result = (EDBResult)parameters[parameters.Count - 1].Value; // ErrorCode

            return result;
        }

        /// <summary>
        /// Get server by Id
        /// </summary>
        /// <param name="id">Server Id</param>
        /// <returns>Found entity or null</returns>
        public SocksServer GetById(int id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@socks_proxy_server_id", SqlDbType.Int, id);
            return Execute_Get("UmpGetSocksServerById", parameters);
        }

        /// <summary>
        /// Delete SOCKS proxy servers based on their IDs
        /// </summary>
        /// <param name="ids">IDs of SOCKS proxy servers to delete</param>
        public void Delete(List<int> ids)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The IDs go in as a table-valued parameter, so any number of servers is deleted in a
            // single call.
            DataTable dt = Utils.ToIdTable(ids.ToArray());

            parameters.AddInputParameter("@socks_proxy_server_ids", SqlDbType.Structured, dt);

            Log.Info($"Deleting SOCKS proxy server, ids are: {string.Join(",", ids)}");
            Execute_StoredProcedure("UmpDeleteSocksServers", parameters);
            parameters.Clear();
        }

        /// <summary>
        /// Gets all SOCKS server passwords by server ID for all SOCKS proxies which have password
        /// </summary>
        /// <returns>Dictionary, whereas key = SOCKS proxy ID, value = password</returns>
        public Dictionary<string, string> GetAllSocksServerPasswords()
        {
            var result = new Dictionary<string, string>();

            // The ID is converted to text in SQL because the dictionary is keyed by string. Empty
            // and NULL passwords are filtered out, so every value returned is a non-empty
            // password.
            var cmdText = "SELECT CONVERT(VARCHAR, socks_proxy_server_id) AS socks_proxy_server_id, [password] FROM dbo.zrfx_socks_proxy_server WITH (NOLOCK) WHERE password IS NOT NULL AND LEN(password) > 0";

            var connection = DbHelper.GetConnection(null, nameof(GetAllSocksServerPasswords));

            try
            {
                var reader = DbHelper.ExecuteReaderEx(connection, cmdText);
                while (reader.Read())
                {
                    // Dictionary.Add throws if a key repeats. Server IDs are expected to be
                    // unique, so this should not happen.
                    result.Add(reader.GetString("socks_proxy_server_id"), reader.GetString("password"));
                }
            }
            finally
            {
                // The connection is closed even if the reader or a row read fails.
                connection.Close();
            }

            return result;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Create SqlParameters for Insert and Update an SOCKS proxy server
        /// </summary>
        /// <param name="item">Entity with data</param>
        /// <param name="parameters">List of SqlParameter</param>
        private static void CreateInsertUpdateParameters(SocksServer item, List<SqlParameter> parameters)
        {
            parameters.AddInputParameter("@address", SqlDbType.VarChar, item.Address);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, item.Description);
            parameters.AddInputParameter("@port", SqlDbType.Int, item.Port);
            parameters.AddInputParameter("@type", SqlDbType.Int, item.Type);
            parameters.AddInputParameter("@dns_resolution_type", SqlDbType.Int, item.DnsResolutionType);
            parameters.AddInputParameter("@authentication_type", SqlDbType.Int, item.AuthenticationType);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, item.UserName);
            parameters.AddInputParameter("@password", SqlDbType.VarChar, item.Password);
            parameters.AddInputParameter("@kerberos_protection_level", SqlDbType.Int, item.KerberosProtectionLevel);
            // This must stay the last parameter, because callers read the result from
            // parameters[Count - 1].
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);
        }
        #endregion

        #region UmpDALCreator-class

        /// <summary>
        /// SingleTonUmpDALCreator
        /// </summary>
        private class SocksServerDALCreator
        {
            //Explicit static constructor to tell C# compiler
            //not to mark type as beforefieldinit
            static SocksServerDALCreator()
            {
            }
            internal static readonly SocksServerDAL instance = new SocksServerDAL();
        }
        #endregion
    }
}
