using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;

using DAL.DBAdapter;
using Common;
using System.Linq;

namespace DAL
{
    public class ItemDAO<T, M> where T : class
                               where M : class, IMaterializator<T>, new()
    {
        protected M _materializer;
        protected IDatabaseErrorHandler _errorHandler;
        /// <summary>
        /// One static field per closed generic type, so every subclass that shares the same T and M
        /// also shares this instance.
        /// </summary>
        protected static ItemDAO<T, M> _instance;

        public M Materializer
        {
            get { return _materializer; }
        }

        public ItemDAO()
        {
            _materializer = new M();
            _errorHandler = null;
        }

        /// <summary>
        /// Constructor with an error handler as a single parameter.
        /// </summary>
        /// <param name="errorHandler">The handler that receives database errors</param>
        public ItemDAO(IDatabaseErrorHandler errorHandler)
        {
            _materializer = new M();
            _errorHandler = errorHandler;            
        }        

        /// <summary>
        /// Instance method without any custom parameter. Initializes DAL without
        /// an error handler.
        /// </summary>
        /// <returns>An existing instance or a new instance of DAL</returns>
        public static ItemDAO<T, M> Instance()
        {
            // Lazy creation without locking; two threads calling at once may each build an
            // instance, and the last one assigned is kept.
            return ItemDAO<T, M>._instance ?? (ItemDAO<T, M>._instance = new ItemDAO<T, M>());
        }

        /// <summary>
        /// Instance method with an error handler. Initializes DAL for specified
        /// error handler.
        /// </summary>
        /// <returns>An existing instance or a new instance of DAL</returns>
        public static ItemDAO<T, M> Instance(string databaseAlias, IDatabaseErrorHandler errorHandler)
        {
            // The alias is not used. A caller asking for another handler than the existing
            // instance's gets a separate instance with that handler.
            if (ItemDAO<T, M>._instance != null && ItemDAO<T, M>._instance._errorHandler != errorHandler)
                return new ItemDAO<T, M>(errorHandler);
            return ItemDAO<T, M>._instance ?? (ItemDAO<T, M>._instance = new ItemDAO<T, M>(errorHandler));
        }

        /// <summary>
        /// Helper method to execute a stored procedure while materializes a given item,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        /// <param name="procedureName">The name of the stored procedure</param>
        /// <returns>The materialized item</returns>
        protected T Execute_Get(string procedureName, IList<SqlParameter> commandParameters)
        {
            if (procedureName == null)
            {
                throw new ArgumentNullException("procedureName");
            }

            // The procedure name and parameters are passed only as a label for the connection;
            // here commandParameters must not be null.
            SqlConnection conn = DbHelper.GetConnection(
                procedureName + " " + commandParameters.ToStringSingleLine(), "Execute_Get");

            T result = null;
            try
            {
                using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, procedureName, commandParameters))
                {
                    result = Materializer.Materialize(dr);
                }
            }
            catch (SqlException exc)
            {
                // With no error handler this throws; with a handler the method continues and
                // returns a null result.
                HandleSqlException(exc, procedureName, commandParameters);
            }
            finally
            {
                // Closed in finally so the connection goes back to the pool even when
                // materializing throws.
                conn.Close();
            }

            // Runs after every call, even a successful one, so the handler can react to an error
            // code carried in the parameters.
            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Helper method to execute a query while materializes a given item,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        /// <param name="commandText">The command text</param>        
        /// <returns>The materialized item</returns>
        protected T Execute_Get(string commandText)
        {
            if (commandText == null)
            {
                throw new ArgumentNullException("commandText");
            }

            SqlConnection conn = DbHelper.GetConnection(commandText, "Execute_Get");

            T result = null;
            try
            {
                using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, commandText))
                {
                    result = Materializer.Materialize(dr);
                }
            }
            catch (SqlException exc)
            {
                HandleSqlException(exc, commandText, null);
            }
            finally
            {
                conn.Close();
            }
                        
            return result;
        }

        /// <summary>
        /// Helper method to execute a stored procedure while materializes a list of an item,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        protected List<T> Execute_GetList(string procedureName, List<SqlParameter> commandParameters)
        {
            if (procedureName == null)
            {
                throw new ArgumentNullException("procedureName");
            }

            // Unlike the other overload, only the procedure name labels the connection.
            SqlConnection conn = DbHelper.GetConnection(procedureName, "Execute_GetList");

            List<T> result = new List<T>();
            try
            {
                using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, procedureName, commandParameters))
                {
                    result = Materializer.Materialize_List(dr);
                }
            }
            catch (SqlException exc)
            {
                HandleSqlException(exc, procedureName, commandParameters);
            }
            finally
            {
                conn.Close();
            }

            // The handler receives a null message here but an empty string in Execute_Get.
            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }

            return result;
        }

        /// <summary>
        /// Helper method to execute a query command text while materializes a list of an item,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        protected List<T> Execute_GetList(string commandText)
        {
            List<T> result = new List<T>();
            SqlConnection conn = DbHelper.GetConnection(commandText, "Execute_GetList");
            try
            {
                using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, commandText))
                {
                    result = Materializer.Materialize_List(dr);
                }
            }

            catch (SqlException exc)
            {
                HandleSqlException(exc, commandText, null);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Helper method to execute a query command text while materializes a list of an item,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        /// <param name="commandText">The command text</param>
        /// <param name="connection">The connection to use; a new one is created when null</param>
        protected List<T> Execute_GetList(string commandText, SqlConnection connection = null)
        {
            List<T> listResult = new List<T>();

            // A connection supplied by the caller is also closed in finally, so it cannot be
            // reused after this call.
            if (connection == null)
            {
                connection = DbHelper.GetConnection(commandText, "Execute_GetList");
            }

            try
            {
                using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(connection, commandText))
                {
                    listResult = Materializer.Materialize_List(dr);
                }
            }

            catch (SqlException exc)
            {
                HandleSqlException(exc, commandText, null);
            }
            finally
            {
                connection.Close();
            }

            return listResult;
        }


        /// <summary>
        /// Helper method to materialize a list of an item from an open data reader,
        /// handling errors according to settings: if no error handler is set, then
        /// an exception will be thrown.
        /// </summary>
        /// <param name="dr">The data reader to read from</param>
        protected List<T> Execute_GetList(SqlDataReader dr)
        {
            List<T> listResult = new List<T>();
            try
            {
                // Disposing the adapter may also dispose the wrapped reader; callers should not
                // read from dr afterwards.
                using (DataReaderAdapter reader = new DataReaderAdapter(dr))
                {
                    listResult = Materializer.Materialize_List(reader);
                }
            }

            catch (SqlException exc)
            {
                // Only the SQL error is reported here; the reader's connection remains the
                // caller's to close.
                HandleSqlException(exc, "data reader exception", null);
            }

            return listResult;
        }
        
        /// <summary>
        /// Helper method to execute a stored procedure that only returns an error code as the result 
        /// (and/or only sets output parameters). Raises exception according to error handler, if there is 
        /// one, and if server side code returns an error code != 0.
        /// </summary>
        /// <param name="procedureName">The name of the stored procedure</param>
        /// <returns>The error code return by the server-side procedure</returns>
        protected int Execute_StoredProcedure(string procedureName, IList<SqlParameter> commandParameters, int? commandTimeout = null)
        {
            int result = 0;
            // No label is given for this connection, and the result is the return value of
            // ExecuteProcedure.
            SqlConnection conn = DbHelper.GetConnection(null, "Execute_StoredProcedure");
            try
            {
                result = DbHelper.ExecuteProcedure(conn, procedureName, commandParameters, commandTimeout);
            }
            catch (SqlException exc)
            {
                HandleSqlException(exc, procedureName, commandParameters);
            }
            finally
            {
                conn.Close();
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }

            return result;
        }
        
        /// <summary>
        /// Helper method to execute a stored procedure with a single parameter asynchronously.
        /// Raises exception according to error handler, if there is one, and if server side code
        /// returns an error code != 0.
        /// </summary>
        /// <param name="procedureName">The name of the stored procedure</param>
        /// <returns>The number of rows affected</returns>
        protected async Task<int> Execute_StoredProcedureAsync(string procedureName, object param, string paramName, int? commandTimeout = null)
        {
            int result = 0;
            SqlConnection connection = DbHelper.GetConnection(null, "Execute_StoredProcedureAsync");
            SqlCommand sqlcommand = new SqlCommand(procedureName, connection);
            // Only a timeout above the connection timeout is applied; a smaller value leaves the
            // command at its default of 30 seconds.
            if(commandTimeout != null && commandTimeout.Value > connection.ConnectionTimeout)
            {
                sqlcommand.CommandTimeout = commandTimeout.Value;
            }
            sqlcommand.CommandType = CommandType.StoredProcedure;
            sqlcommand.Parameters.AddWithValue(paramName, param);            

            try
            {                
                // Opened here because this method builds its own command instead of going through
                // DbHelper.
                connection.Open();                
                result = await sqlcommand.ExecuteNonQueryAsync();                
            }
            catch (SqlException exc)
            {
                HandleSqlException(exc, procedureName, null);
            }
            finally
            {
                connection.Close();
            }

            if (_errorHandler != null)
            {
                // The error code is read from the command's parameters; the only one added is the
                // input, so no output code is added here.
                _errorHandler.RaiseException(DbHelper.GetErrorCode(sqlcommand), null);
            }

            return result;
        }



        /// <summary>
        /// Helper method to execute a stored procedure that returns a scalar value. Raises exception
        /// according to error handler, if there is one, and if server side code returns an error code != 0.
        /// </summary>
        /// <param name="procedureName">The name of the stored procedure</param>
        /// <returns>The scalar value returned by the server-side procedure</returns>
        protected V Execute_ScalarStoredProcedure<V>(string procedureName, IList<SqlParameter> commandParameters)
        {
            // Stays default(V) when the call fails and the error handler swallows the exception.
            V result = default(V); // Use null for Ref Types, and default(T) for struct
            SqlConnection conn = DbHelper.GetConnection(null, "Execute_ScalarStoredProcedure");
            try
            {
                result = DbHelper.ExecuteScalarProcedure<V>(conn, procedureName, commandParameters);
            }
            catch (SqlException exc)
            {
                HandleSqlException(exc, procedureName, commandParameters);
            }
            finally
            {
                conn.Close();
            }

            
            if (_errorHandler != null)
            {                
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }
            return result;
        }

        

        private void HandleSqlException(SqlException exc, string procedureName, IList<SqlParameter> commandParameters)
        {
            // The message is appended with no separator, so the text runs straight on from
            // exc.Message.
            StringBuilder innerExc = new StringBuilder(exc.Message);
            innerExc.AppendFormat("Failure to execute procedure: {0}", procedureName);

            if (commandParameters == null)
            {
                innerExc.Append(" Parameters are null or empty ");
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(exc.Number, innerExc.ToString());
            }
            else
            {
                // The original SqlException is kept as the inner exception so its Number and stack
                // trace are preserved.
                throw new Exception(innerExc.ToString(), exc);
            }
        }

        
    }
}
