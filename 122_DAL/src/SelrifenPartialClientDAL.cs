/*
 * Reads Selrifen-side client records and changes how they map to CMDB clients. Lookups go through
 * the inherited list helper, two of them copied into arrays. The two mapping methods and the
 * ignore/restore builder each send one batch that loads ids into a session temp table, runs a
 * procedure that reads it, and drops the table. The mapping procedures also take the target client
 * id as a positional argument written into the text.
 */
using Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Entities;

namespace DAL
{
    public class SelrifenPartialClientDAL : ItemDAO<SelrifenPartialClient, SelrifenPartialClientMaterializator>
    {
        protected SelrifenPartialClientDAL()
            : base() { }

        /// <summary>
        /// Singleton
        /// </summary>
        public static SelrifenPartialClientDAL Instance
        {
            // Lazily creates the object in the ItemDAO<SelrifenPartialClient,
            // SelrifenPartialClientMaterializator> static slot and casts it back.
            get
            {
                if (_instance == null)
                    _instance = new SelrifenPartialClientDAL();

                return (_instance as SelrifenPartialClientDAL);
            }
        }

        public List<SelrifenPartialClient> GetSelrifenPartialClients()
        {
            // An empty list is passed because the procedure takes no parameters.
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            return this.Execute_GetList("UmpGetSelrifenPartialClients", commandParameters);
        }
        /// <summary>
        /// Looks up by CMDB client id and copies the returned list into an array.
        /// </summary>
        public SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@cmdb_client_id", SqlDbType.Int, cmdb_client_id);

            return this.Execute_GetList("UmpGetCurrentMappedSelrifenClients", commandParameters).ToArray();
        }

        public SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@client_id", SqlDbType.Int, client_id);

            return this.Execute_GetList("UmpGetSelrifenClientsNotMappedToCmdbClientAndUnmapped", commandParameters).ToArray();
        }

        /// <summary>
        /// Every id in clientIds becomes a row of #clients_to_map and clientId is the procedure's
        /// single argument: ids {4, 9} with clientId 7 insert two rows and run
        /// SetCmdbToSelrifenClientMapping 7. An empty array runs the procedure over an empty table.
        /// </summary>
        public void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE #clients_to_map");
            sql.AppendLine("(client_id INT)");
            foreach (int id in clientIds)
            {
                sql.AppendLine("INSERT INTO #clients_to_map (client_id) VALUES (");
                sql.AppendLine(Utils.NInt(id) + ")");
            }
            // clientId is an int, so string.Format writes only its digits into the EXEC line.
            sql.AppendLine(string.Format("EXEC {0} {1}", "SetCmdbToSelrifenClientMapping", clientId));
            sql.AppendLine("DROP TABLE #clients_to_map");

            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "SetCmdbToSelrifenClientMapping"), sql.ToString());

            // Errors propagate after the connection is closed; the error handler is not consulted.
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
        /// <summary>
        /// This mirrors SetCmdbToSelrifenClientMapping: same temp table name and shape, but the
        /// opposite direction of mapping.
        /// </summary>
        public void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE #clients_to_map");
            sql.AppendLine("(client_id INT)");
            foreach (int id in clientIds)
            {
                sql.AppendLine("INSERT INTO #clients_to_map (client_id) VALUES (");
                sql.AppendLine(Utils.NInt(id) + ")");
            }
            // clientId is passed positionally, written the same way as in the opposite-direction
            // method.
            sql.AppendLine(string.Format("EXEC {0} {1}", "SetSelrifenToCmdbClientMapping", clientId));
            sql.AppendLine("DROP TABLE #clients_to_map");

            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "SetSelrifenToCmdbClientMapping"), sql.ToString());

            // Errors propagate after the connection is closed; the error handler is not consulted.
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

        /// <summary>
        /// Both wrappers hand a fixed Selrifen-side procedure to the shared builder, which differs
        /// from the CMDB class only in those procedure names.
        /// </summary>
        public void IgnoreClientMappings(int[] clientIds)
        {
            IgnoreRestoreSqlBuilder(clientIds, "UmpIgnoreSelrifenClients");
        }
        public void RestoreClientMappings(int[] clientIds)
        {
            IgnoreRestoreSqlBuilder(clientIds, "UmpRestoreSelrifenClients");
        }

        /// <summary>
        /// Builds create, one INSERT per id, EXEC and drop, and runs them as one command so the
        /// procedure sees the table in the same session; duplicate ids become duplicate rows.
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
            sql.AppendLine(string.Format("EXEC {0}", storedProcedure));
            sql.AppendLine("DROP TABLE #clients_to_ignore");

            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "IgnoreRestoreSqlBuilder"), sql.ToString());

            // Errors propagate after the connection is closed; no result is returned.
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
