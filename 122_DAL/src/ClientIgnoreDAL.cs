/*
 * Reads and saves client ignore windows in SQL Server. Reads go through the inherited ItemDAO list
 * helper, which runs a stored procedure with a table-valued list of client ids and maps the rows
 * with ClientIgnoreMaterializer. Saves build one SQL batch that fills a session temp table row by
 * row, runs UmpSaveClientIgnores over it and drops it, so the table exists only within that
 * command's connection. The save path is static and opens its own connection, so it bypasses the
 * shared instance and its error handler.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Common;
using Entities;

namespace DAL
{
    public class ClientIgnoreDAL : ItemDAO<ClientIgnore, ClientIgnoreMaterializer>
    {
        protected ClientIgnoreDAL()
			: base() { }

        /// <summary>
        /// Lazily creates the object in the static slot inherited from ItemDAO&lt;ClientIgnore,
        /// ClientIgnoreMaterializer&gt;, which is separate for each closed generic type, so every
        /// DAL class here keeps its own instance.
        /// </summary>
        public static ClientIgnoreDAL Instance
        {
            get
            {        
                if (_instance == null)
				    _instance = new ClientIgnoreDAL();

				return (_instance as ClientIgnoreDAL);
            }
        }

        /// <summary>
        /// Sends every id as one row of a table-valued parameter; with no ids an empty table is
        /// sent, and duplicates are sent as separate rows.
        /// </summary>
        public List<ClientIgnore> GetIgnoredClientRanges(params int[] clientIds)
        {
            var inputTable = new DataTable();
            // The single int column must line up with the dbo.zrfx_IdListType table type that the
            // procedure parameter is declared with.
            inputTable.Columns.Add("Id", typeof(int));

            foreach (var clientId in clientIds)
                inputTable.Rows.Add(clientId);

            var parameters = new List<SqlParameter>()
            {
                new SqlParameter("@client_ids", inputTable) 
                { 
                    SqlDbType = SqlDbType.Structured, 
                    TypeName = "dbo.zrfx_IdListType"
                }
            };

            return Execute_GetList("GetIgnoreRanges", parameters);
        }

        public static void SetClientIgnores(List<ClientIgnore> ignores, string requestorName)
        {
            // The batch order is create, insert each ignore, execute, drop; the procedure can read
            // #inp_ignores because it runs in the same session as the batch.
            StringBuilder sql = new StringBuilder("CREATE TABLE #inp_ignores");
            sql.AppendLine("(clientignore_id INT,client_id INT,ignorestartdatetime DATETIME,ignoreenddatetime DATETIME,comment VARCHAR(255) COLLATE database_default,onlyignorealerting bit,commitdata BIT,modifieddatetime DATETIME,EditState INT)");
            List<SqlParameter> commentParameters = new List<SqlParameter>();
            foreach (ClientIgnore ignore in ignores)
            {
                // Minutes are the finest unit kept for the window bounds, so a time of 10:15:42 is
                // stored as 10:15.
                string ignorestartdatetime = ignore.IgnoreStartdatetime.ToString("yyyy-MM-dd HH:mm");
                string ignoreenddatetime = ignore.IgnoreEnddatetime.ToString("yyyy-MM-dd HH:mm");
                // The name is taken from the count before adding, so the first ignore gets
                // @comment0, the second @comment1 and so on; a null comment is sent as DBNull.
                string commentParameter = "@comment" + commentParameters.Count.ToString();
                commentParameters.Add(new SqlParameter(commentParameter, SqlDbType.VarChar) { Value = (object)ignore.Comment ?? System.DBNull.Value });

                // The values follow this INSERT column list, where commitdata comes before
                // onlyignorealerting, not the column order of the CREATE TABLE.
                sql.AppendLine("INSERT INTO #inp_ignores (clientignore_id, client_id, ignorestartdatetime, ignoreenddatetime, comment, commitdata, onlyignorealerting, modifieddatetime, EditState ) VALUES (");
                // Every value except the comment is written into the text: OnlyIgnoreAlerting
                // becomes 1 or 0, EditState its integer value, and modifieddatetime the current
                // UTC time to the second on every row.
                sql.AppendLine(ignore.Id.ToString() + "," + Utils.NInt(ignore.ClientId) + "," + Utils.MakeSqlString(ignorestartdatetime) + "," + Utils.MakeSqlString(ignoreenddatetime) + "," + commentParameter + "," + ignore.CommitData.ToString() + "," + (ignore.OnlyIgnoreAlerting ? "1" : "0") + "," + Utils.MakeSqlString(System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss")) + "," + ((int)ignore.EditState).ToString() + ")");
            }

            sql.AppendLine("EXEC UmpSaveClientIgnores @username=@username");
            sql.AppendLine("DROP TABLE #inp_ignores");
            Log.Debug("SetClientIgnores");
            // The logged text shows comments only by their parameter names, not their values.
            Log.Info(sql.ToString());


            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "SetClientIgnores"), sql.ToString());
            command.Parameters.AddRange(commentParameters.ToArray());
            command.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar) { Value = (object)requestorName ?? System.DBNull.Value });

            // Any exception from opening or executing propagates to the caller; the connection is
            // closed either way.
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
