/*
 * Reads and writes mappings between Selrifen and CMDB clients and cancels pending mapping tasks.
 * Reads use the inherited list helper with no parameters. Adds send one batch that fills a session
 * temp table with each mapping, runs UmpAddSelrifenCmdbClientMappings over it and drops it.
 * Cancellation runs a procedure and returns its output error code as an EDBResult.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

using Common;
using Entities;

namespace DAL
{
    public class SelrifenCmdbClientMappingDAL : ItemDAO<SelrifenCmdbClientMapping, SelrifenCmdbClientMappingMaterializator>
    {
        protected SelrifenCmdbClientMappingDAL() { }

        /// <summary>
        /// Lazily creates the object in the ItemDAO&lt;SelrifenCmdbClientMapping,
        /// SelrifenCmdbClientMappingMaterializator&gt; static slot.
        /// </summary>
        public static SelrifenCmdbClientMappingDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SelrifenCmdbClientMappingDAL();
                return (_instance as SelrifenCmdbClientMappingDAL);
            }
        }

        public List<SelrifenCmdbClientMapping> GetSelrifenCmdbClientMappings()
        {
            // An empty list is passed because the procedure takes no parameters.
            List<SqlParameter> commandParameters = new List<SqlParameter>();

            return Execute_GetList("UmpGetSelrifenCmdbClientMapping", commandParameters);
        }

        /// <summary>
        /// The HashSet holds no two mappings equal under the type's own equality; an empty set
        /// still runs the procedure over an empty table.
        /// </summary>
        public void AddSelrifenCmdbClientMappings(HashSet<SelrifenCmdbClientMapping> mappings)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE #new_mappings");
            sql.AppendLine("(bocadaclient_id INT,cmdbclient_id INT,manually_mapped BIT)");
            foreach (SelrifenCmdbClientMapping mapping in mappings)
            {
                sql.AppendLine("INSERT INTO #new_mappings (bocadaclient_id, cmdbclient_id, manually_mapped) VALUES (");
                // ManuallyMapped is written as quoted text into the BIT column, leaving SQL Server
                // to convert it.
                sql.AppendLine(mapping.SelrifenClientId.ToString() + "," + mapping.CmdbClientId.ToString() + ",'" + mapping.ManuallyMapped.ToString() + "')");
            }
            // UmpAddSelrifenCmdbClientMappings reads #new_mappings and receives the literal
            // argument 0.
            sql.AppendLine("EXEC UmpAddSelrifenCmdbClientMappings 0");
            sql.AppendLine("DROP TABLE #new_mappings");

            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "AddSelrifenCmdbClientMappings"), sql.ToString());

            // Errors propagate to the caller after the connection is closed; the error handler is
            // not involved.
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
        /// Cancels the client mapping tasks waiting to run (status 0); with forceCancel also the running one (status 1).
        /// </summary>
        public Common.Enums.EDBResult CancelClientMappingTask(bool forceCancel)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@forceCancel", System.Data.SqlDbType.Bit, forceCancel);
            // Kept last, since the result is read from the final list position after the run.
            sqlParams.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int);

            Execute_StoredProcedure("UmpCancelClientMappingTask", sqlParams);

            // The output value is unboxed straight into EDBResult.
            return (Common.Enums.EDBResult)sqlParams[sqlParams.Count - 1].Value;
        }
    }
}
