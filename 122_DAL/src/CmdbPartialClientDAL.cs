/*
 * Reads and updates CMDB-side client records. The three lookups run stored procedures through the
 * inherited list helper, two of them copying the result into an array. Ignore and restore share
 * one builder that loads the given ids into a session temp table and then runs the named
 * procedure, which takes no arguments and reads that table.
 */
using Common;
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DAL
{
    public class CmdbPartialClientDAL : ItemDAO<CmdbPartialClient, CmdbPartialClientMaterializator>
    {
        protected CmdbPartialClientDAL()
            : base() { }

        /// <summary>
        /// Lazily creates the object in the ItemDAO&lt;CmdbPartialClient,
        /// CmdbPartialClientMaterializator&gt; static slot.
        /// </summary>
        public static CmdbPartialClientDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CmdbPartialClientDAL();

                return (_instance as CmdbPartialClientDAL);
            }
        }

        public List<CmdbPartialClient> GetCmdbPartialClients(int server_id)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@server_id", SqlDbType.Int, server_id);

            return this.Execute_GetList("UmpGetCmdbPartialClients", commandParameters);
        }
        /// <summary>
        /// Looks up by client id and copies the returned list into an array.
        /// </summary>
        public CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@client_id", SqlDbType.Int, client_id);

            return this.Execute_GetList("UmpGetCurrentMappedCmdbClients", commandParameters).ToArray();
        }

        public CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@client_id", SqlDbType.Int, client_id);
            return this.Execute_GetList("UmpGetCmdbClientsNotMappedToSelrifenClientAndUnmapped", commandParameters).ToArray();
        }

        /// <summary>
        /// The two public wrappers differ only in the procedure handed to the shared builder.
        /// </summary>
        public void IgnoreClientMappings(int[] clientIds)
        {
            IgnoreRestoreSqlBuilder(clientIds, "UmpIgnoreCmdbClients");
        }

        public void RestoreClientMappings(int[] clientIds)
        {
            IgnoreRestoreSqlBuilder(clientIds, "UmpRestoreCmdbClients");
        }

        /// <summary>
        /// With an empty array the procedure still runs, over an empty #clients_to_ignore;
        /// duplicate ids are inserted as duplicate rows.
        /// </summary>
        private void IgnoreRestoreSqlBuilder(int[] clientIds, string storedProcedure)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE #clients_to_ignore");
            sql.AppendLine("(client_id INT)");
            foreach (int clientId in clientIds)
            {
                sql.AppendLine("INSERT INTO #clients_to_ignore (client_id) VALUES (");
                sql.AppendLine(Utils.NInt(clientId) + ")");
            }
            // The procedure name is spliced into the text, and only the two fixed names from the
            // wrappers reach it.
            sql.AppendLine(string.Format("EXEC {0}", storedProcedure));
            sql.AppendLine("DROP TABLE #clients_to_ignore");

            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "IgnoreRestoreSqlBuilder"), sql.ToString());

            // Errors from the batch are not routed through HandleSqlException or the error
            // handler; they propagate after the connection is closed.
            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
            }
        }
    }
}
