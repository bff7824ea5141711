/*
 * Reads and saves client ignore ranges. Reading sends the client ids as a table-valued parameter
 * to GetIgnoreRanges, and ItemDAO's Execute_GetList maps each row through
 * ClientIgnoreMaterializer. Saving builds one SQL batch that fills a temporary table with one row
 * per ignore, runs UmpSaveClientIgnores against it and drops it. The singleton lives in ItemDAO's
 * static _instance field, which has one copy per closed generic type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using Common;
using Entities;

namespace DAL
{
    public class ClientIgnoreDAL : ItemDAO<ClientIgnore, ClientIgnoreMaterializer>
    {
        /// <summary>
        /// Protected so callers go through Instance. The base constructor leaves the error handler
        /// null, so SQL errors in the base helpers are rethrown as Exception.
        /// </summary>
        protected ClientIgnoreDAL()
        {
        }

        public static ClientIgnoreDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClientIgnoreDAL();
                }
                return (ClientIgnoreDAL)_instance;
            }
        }

        /// <summary>
        /// Because the parameter uses params, calls such as GetIgnoredClientRanges(3, 7) work. No
        /// ids sends an empty table.
        /// </summary>
        public List<ClientIgnore> GetIgnoredClientRanges(params int[] clientIds)
        {
            DataTable dtClients = new DataTable();
            // The single int column has to match the layout of the server-side table type named
            // below.
            dtClients.Columns.Add("Id", typeof(int));

            foreach (int clientId in clientIds)
            {
                dtClients.Rows.Add(clientId);
            }

            // Structured with a TypeName sends the DataTable as a table-valued parameter.
            List<SqlParameter> @params = new List<SqlParameter>
            {
                new SqlParameter("@client_ids", dtClients) { SqlDbType = SqlDbType.Structured, TypeName = "dbo.zrfx_IdListType" }
            };

            return Execute_GetList("GetIgnoreRanges", @params);
        }

        /// <summary>
        /// Saves all additions, modifications and deletions of client ignores in one single batch.
        /// </summary>
        public static void SetClientIgnores(List<ClientIgnore> ignores, string requestorName)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE #inp_ignores");
            // COLLATE database_default makes the temporary comment column use the current
            // database's collation instead of tempdb's.
            sql.AppendLine("(clientignore_id INT,client_id INT,ignorestartdatetime DATETIME,ignoreenddatetime DATETIME,comment VARCHAR(255) COLLATE database_default,onlyignorealerting bit,commitdata BIT,modifieddatetime DATETIME,EditState INT)");
            List<SqlParameter> commentParameters = new List<SqlParameter>();

            foreach (ClientIgnore ignore in ignores)
            {
                // The dates are cut to minutes, so a start of 14:05:59 is stored as 14:05.
                string start = ignore.IgnoreStartdatetime.ToString("yyyy-MM-dd HH:mm");
                string end = ignore.IgnoreEnddatetime.ToString("yyyy-MM-dd HH:mm");
                // Each comment is bound as @comment0, @comment1 and so on, by list position. A
                // null Comment becomes DBNull.
                string commentParameterName = "@comment" + commentParameters.Count.ToString();
                commentParameters.Add(new SqlParameter(commentParameterName, SqlDbType.VarChar) { Value = (object)ignore.Comment ?? DBNull.Value });

                // This column list puts commitdata before onlyignorealerting, unlike the table
                // definition. The values below follow this list.
                sql.AppendLine("INSERT INTO #inp_ignores (clientignore_id, client_id, ignorestartdatetime, ignoreenddatetime, comment, commitdata, onlyignorealerting, modifieddatetime, EditState ) VALUES (");
                sql.AppendLine(
                    ignore.Id.ToString() + "," +
                    Utils.NInt(ignore.ClientId) + "," +
                    Utils.MakeSqlString(start) + "," +
                    Utils.MakeSqlString(end) + "," +
                    commentParameterName + "," +
                    ignore.CommitData.ToString() + "," +
                    (ignore.OnlyIgnoreAlerting ? "1" : "0") + "," +
                    Utils.MakeSqlString(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")) + "," +
                    ((int)ignore.EditState).ToString() + ")");
            }

            // The procedure reads #inp_ignores, which it can see because it runs in the same batch
            // and session that created it.
            sql.AppendLine("EXEC UmpSaveClientIgnores @username=@requestorName");
            sql.AppendLine("DROP TABLE #inp_ignores");

            Log.Debug("SetClientIgnores");
            // The logged text holds the comment parameter names, not their values.
            Log.Info(sql.ToString());

            // SqlException is not wrapped here and reaches the caller unchanged. The connection is
            // closed in finally either way.
            SqlCommand cmd = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "SetClientIgnores"), sql.ToString());
            cmd.Parameters.AddRange(commentParameters.ToArray());
            cmd.Parameters.Add(new SqlParameter("@requestorName", SqlDbType.VarChar) { Value = (object)requestorName ?? DBNull.Value });
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
        }
    }
}
