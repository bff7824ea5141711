using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Common;
using Common.Enums;

namespace DAL
{
    /// <summary>
    /// Data access for annotations: saving one with its client and backup links, fetching,
    /// deleting, and listing by clients and date range.
    /// </summary>
    public class AnnotationDAL : ItemDAO<Entities.Annotation, AnnotationMaterializator>
    {
        #region Constructors
        /// <summary>
        /// Default constructor for stateless AnnotationDAL instances
        /// </summary>
        protected AnnotationDAL() { }
        #endregion

        #region Singleton
        /// <summary>
        /// Instance creation for the this class (should be singleton, although DAO itself can can potentially
        /// support multiple instances)
        /// </summary>
        public static AnnotationDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AnnotationDAL();

                return (AnnotationDAL)_instance;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Insert single item into the Annotation table
        /// </summary>
        /// <param name="annt">annotation object</param>
        /// <param name="clientIds">client ids</param>
        /// <param name="backupIds">server ids</param>
        /// <returns>SUCCESS is successfully updated; otherwise a database error</returns>
        public EDBResult AddAnnotation(Entities.Annotation annt, int[] clientIds, long[] backupIds)
        {
            EDBResult res = EDBResult.SUCCESS;
            // The command's connection is closed in the finally block below, after the error code
            // has been read.
            SqlCommand sqlCommand = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "AddAnnotation"), "UmpSaveAnnotation", null);
            sqlCommand.Connection.Open();
            // A null address list becomes an empty string. Two addresses become one
            // comma-separated value.
            string email = annt.EmailAddresses == null ? String.Empty : String.Join(",",annt.EmailAddresses);

            try
            {
                // Id arrays become DataTables, which AddWithValue sends as structured parameters.
                DataTable dtClients = Utils.ToIdTable(clientIds);
                DataTable dtServers = Utils.ToIdTable(backupIds);

                //Create Params and add
                sqlCommand.Parameters.AddWithValue("@annotation_id", null);
                sqlCommand.Parameters.AddWithValue("@ticket_id", annt.TicketId);
                sqlCommand.Parameters.AddWithValue("@ticket_string", annt.Ticket);
                sqlCommand.Parameters.AddWithValue("@created_by", annt.CreatedBy);
                sqlCommand.Parameters.AddWithValue("@title", annt.Title);
                sqlCommand.Parameters.AddWithValue("@description", annt.Description);
                sqlCommand.Parameters.AddWithValue("@date_from", annt.StartDate);
                sqlCommand.Parameters.AddWithValue("@date_to", annt.EndDate);
                sqlCommand.Parameters.AddWithValue("@client_ids", dtClients);
                sqlCommand.Parameters.AddWithValue("@backup_ids", dtServers);
                sqlCommand.Parameters.AddWithValue("@emailAddresses", email);
                // @errorcode starts at 0 and is InputOutput. The procedure's value written back
                // here is what this method returns.
                sqlCommand.Parameters.AddWithValue("@errorcode", 0);
                sqlCommand.Parameters["@errorcode"].Direction = ParameterDirection.InputOutput;

                //Execute the command
                sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // Logged and rethrown, so callers still receive the SqlException.
                Common.Log.Error(e.Message);
                throw;
            }
            finally
            {
                // The result code is read before the connection is closed.
                res = (EDBResult)sqlCommand.Parameters["@errorcode"].Value;
                sqlCommand.Connection.Close();
            }
            return res;
        }

        /// <summary>
        /// Get an annotation by id
        /// </summary>
        /// <param name="annId">annotation id</param>
        /// <returns>Annotation object</returns>
        public Entities.Annotation GetAnnotationById(int annId)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@annotation_id", SqlDbType.Int, annId);
            return Execute_Get("UmpGetAnnotationById", parameterList);
        }

        /// <summary>
        /// Delete a single item from the Annotation table
        /// </summary>
        /// <param name="annId">Annotation id</param>
        public void DeleteAnnotation(int annId)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@annotation_id", SqlDbType.Int, annId);
            Execute_StoredProcedure("UmpDeleteAnnotation", parameterList);
        }

        /// <summary>
        /// Gets a list of annotations based on time range and client ids
        /// </summary>
        /// <param name="clientIds">client id collection</param>
        /// <param name="dateFrom">start date</param>
        /// <param name="dateTo">end date</param>
        /// <returns>List of Annotations</returns>
        public List<Entities.Annotation> GetAnnotationsByClientIdAndDateRange(int[] clientIds, DateTime dateFrom, DateTime dateTo)
        {
            // A temp table created in this batch is visible to the procedure it executes. The
            // doubled braces escape string.Format and yield ODBC {ts '...'} literals.
            string sql = @"CREATE TABLE #client_ids (client_id INT)
{0}
EXEC {1} @date_from = {{ts '{2}' }} ,
@date_to = {{ts '{3}' }}
DROP TABLE #client_ids";

            string clientIdInsert = "INSERT INTO #client_ids (client_id) VALUES ({0})\n";
            // 24-hour clock, to the second: 2:05:09 PM becomes 14:05:09, and milliseconds are
            // dropped.
            string dateFormat = "yyyy-MM-dd HH:mm:ss";
            StringBuilder inserts = new StringBuilder();
            // One INSERT per id. An empty array leaves the temp table empty.
            for (int i = 0; i < clientIds.Length; i++)
                inserts.Append(string.Format(clientIdInsert, clientIds[i]));

            sql = string.Format(sql, inserts.ToString(), 
                                    "UmpGetAnnotationsByClientIdAndDateRange",
                                    dateFrom.ToString(dateFormat),
                                    dateTo.ToString(dateFormat));

            return Execute_GetList(sql);
        }

        #endregion
    }
}
