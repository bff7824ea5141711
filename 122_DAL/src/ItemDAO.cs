/*
 * Base data-access class that the DAL classes derive from to run SQL and turn reader rows into
 * entities. Each helper gets a connection from DbHelper, executes, hands the reader to the
 * materializer of type M, and closes the connection in a finally block. SQL errors go to
 * HandleSqlException, which either reports them to an optional IDatabaseErrorHandler or rethrows
 * them wrapped. When a handler is set, most helpers also call it after every run with the error
 * code DbHelper derives from the parameters. Instances are cached in a static field that is
 * separate for each closed generic type.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Common;
using DAL.DBAdapter;

namespace DAL
{
    /// <summary>
    /// Universal Data Access object
    /// </summary>
    /// <typeparam name="T">model type</typeparam>
    /// <typeparam name="M">Materializator type</typeparam>
    public class ItemDAO<T, M> where T : class
        where M : class, IMaterializator<T>, new()
    {
        /// <summary>
        /// Created once per instance through the new() constraint on M; every helper reads rows
        /// through it.
        /// </summary>
        protected M _materializer;
        /// <summary>
        /// When null, SQL errors are thrown as wrapped exceptions; when set, errors and post-run
        /// error codes are reported to it instead.
        /// </summary>
        protected IDatabaseErrorHandler _errorHandler;

        /// <summary>
        /// Shared by the subclasses' Instance properties; because it is typed as the base, each
        /// subclass casts it back with as.
        /// </summary>
        protected static ItemDAO<T, M> _instance;

        public M Materializer { get { return _materializer; } }

        public ItemDAO()
        {
            _materializer = new M();
            _errorHandler = null;
        }

        public ItemDAO(IDatabaseErrorHandler errorHandler)
        {
            _materializer = new M();
            _errorHandler = errorHandler;
        }

        /// <summary>
        /// Creates a plain ItemDAO with no error handler on the first call and returns that cached
        /// object afterwards.
        /// </summary>
        public static ItemDAO<T, M> Instance()
        {
            return _instance ?? (_instance = new ItemDAO<T, M>());
        }

        /// <summary>
        /// databaseAlias is never read. The cached instance is returned when its errorHandler is the
        /// one requested; otherwise a separate instance with the requested handler is returned.
        /// </summary>
        public static ItemDAO<T, M> Instance(string databaseAlias, IDatabaseErrorHandler errorHandler)
        {
            // For example, with the cache holding handler A, a call with handler B or with null
            // gets a new uncached object, and the cache keeps A.
            if (_instance != null && _instance._errorHandler != errorHandler)
                return new ItemDAO<T, M>(errorHandler);
            return _instance ?? (_instance = new ItemDAO<T, M>(errorHandler));
        }

        // Helper function which executes a stored procedure
        // with given command parameters
        protected T Execute_Get(string procedureName, IList<SqlParameter> commandParameters)
        {
            if (procedureName == null)
                throw new System.ArgumentNullException("procedureName");

            // The connection label carries the procedure name and the parameters on one line,
            // while the list helper passes only the name.
            SqlConnection connection = DbHelper.GetConnection(procedureName + " " + commandParameters.ToStringSingleLine(), "Execute_Get");
            T item = null;

            try
            {
                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(connection, procedureName, commandParameters))
                {
                    item = Materializer.Materialize(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                // With a handler set, control continues after this call, item stays null, and the
                // handler is called again below.
                HandleSqlException(sqlExc, procedureName, commandParameters);
            }
            finally
            {
                connection.Close();
            }

            // Runs on success too, so the handler can act on an error code returned through the
            // parameters.
            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), string.Empty);
            }

            return item;
        }

        /// <summary>
        /// Runs raw command text rather than a procedure and does not call the error handler after
        /// the run.
        /// </summary>
        protected T Execute_Get(string commandText)
        {
            if (commandText == null)
                throw new System.ArgumentNullException("commandText");

            SqlConnection connection = DbHelper.GetConnection(commandText, "Execute_Get");

            T item = null;
            try
            {
                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(connection, commandText))
                {
                    item = Materializer.Materialize(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, commandText, null);
            }
            finally
            {
                connection.Close();
            }

            return item;
        }

        protected List<T> Execute_GetList(string procedureName, List<SqlParameter> commandParameters)
        {
            if (procedureName == null)
                throw new System.ArgumentNullException("procedureName");

            SqlConnection connection = DbHelper.GetConnection(procedureName, "Execute_GetList");

            // Starts as an empty list, so a handled SQL error returns an empty list rather than
            // null.
            List<T> itemList = new List<T>();
            try
            {
                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(connection, procedureName, commandParameters))
                {
                    itemList = Materializer.Materialize_List(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, procedureName, commandParameters);
            }
            finally
            {
                connection.Close();
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }

            return itemList;
        }

        /// <summary>
        /// A call with one string argument binds to this overload, since C# prefers the candidate
        /// that needs no omitted optional parameter.
        /// </summary>
        protected List<T> Execute_GetList(string commandText)
        {
            List<T> moneyTransactions = new List<T>();
            SqlConnection connection = DbHelper.GetConnection(commandText, "Execute_GetList");

            try
            {
                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(connection, commandText))
                {
                    moneyTransactions = Materializer.Materialize_List(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, commandText, null);
            }
            finally
            {
                connection.Close();
            }

            return moneyTransactions;
        }

        // This helper version also accepts an existing connection 
        protected List<T> Execute_GetList(string commandText, SqlConnection connection = null)
        {
            List<T> commandList = new List<T>();
            if (connection == null)
                connection = DbHelper.GetConnection(commandText, "Execute_GetList");

            try
            {
                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(connection, commandText))
                {
                    commandList = Materializer.Materialize_List(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, commandText, null);
            }
            finally
            {
                // Closes the connection even when the caller supplied it, so a passed connection
                // must be reopened before it is used again.
                connection.Close();
            }

            return commandList;
        }

        //This helper accepts a sql data reader
        protected List<T> Execute_GetList(SqlDataReader dr)
        {
            List<T> commandList = new List<T>();

            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(dr))
                {
                    commandList = Materializer.Materialize_List(dataReader);
                }
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, "data reader exception", null);
            }

            return commandList;
        }

        // Helper function which executes a stored procedure
        // with given parameters
        protected int Execute_StoredProcedure(string procedureName, IList<SqlParameter> commandParameters = null, int? commandTimeout = null)
        {
            // Returns what DbHelper.ExecuteProcedure reports, or 0 when a handled SQL error stops
            // it; callers read output parameters back from their own list.
            int result = 0;
            SqlConnection connection = DbHelper.GetConnection(null, "Execute_StoredProcedure");
            try
            {
                result = DbHelper.ExecuteProcedure(connection, procedureName, commandParameters, commandTimeout);
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, procedureName, commandParameters);
            }
            finally
            {
                connection.Close();
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }
            
            return result;
        }

        /// <summary>
        /// The single parameter is added with AddWithValue, so its SQL type is inferred from the
        /// runtime type of param.
        /// </summary>
        protected async Task<int> Execute_StoredProcedureAsync(string procedureName, object param, string paramName, int? commandTimeout = null)
        {
            int result = 0;
            SqlConnection connection = DbHelper.GetConnection(null, "Execute_StoredProcedureAsync");
            SqlCommand sqlcommand = new SqlCommand(procedureName, connection);
            // A requested timeout is applied only when it exceeds the connection's
            // ConnectionTimeout: with 15 there, 60 is applied, while 10 is ignored and the command
            // keeps its default.
            if (commandTimeout.HasValue)
            {
                if (commandTimeout.Value > connection.ConnectionTimeout)
                    sqlcommand.CommandTimeout = (int)commandTimeout;
            }
            sqlcommand.CommandType = CommandType.StoredProcedure;
            sqlcommand.Parameters.AddWithValue(paramName, param);
            try
            {
                connection.Open();
                result = await sqlcommand.ExecuteNonQueryAsync();
            }
            catch (SqlException sqlExc)
            {
                // Passes null parameters, so the message reports them as null or empty even though
                // one was sent.
                HandleSqlException(sqlExc, procedureName, null);
            }
            finally
            {
                connection.Close();
            }

            if (_errorHandler != null)
            {
                // The error code is read from the command itself, since no separate parameter list
                // exists here.
                _errorHandler.RaiseException(DbHelper.GetErrorCode(sqlcommand), null);
            }

            return result;
        }

        // Helper function which executes a stored procedure
        // with given parameters and returns a scalar value
        protected V Execute_ScalarStoredProcedure<V>(string procedureName, IList<SqlParameter> commandParameters)
        {
            // Stays default(V) when a handled SQL error prevents the read, for example 0 for int
            // or null for a reference type.
            V result = default(V);
            SqlConnection connection = DbHelper.GetConnection(null, "Execute_ScalarStoredProcedure");
            try
            {
                result = DbHelper.ExecuteScalarProcedure<V>(connection, procedureName, commandParameters);
            }
            catch (SqlException sqlExc)
            {
                HandleSqlException(sqlExc, procedureName, commandParameters);
            }
            finally
            {
                connection.Close();
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(DbHelper.GetErrorCode(commandParameters), null);
            }

            return result;
        }

        void HandleSqlException(SqlException exc, string procedureName, IList<SqlParameter> commandParameters)
        {
            // The message starts with the SQL error text followed directly by the procedure name
            // or command text; the parameter note is added only for null, not for an empty list.
            System.Text.StringBuilder msg = new System.Text.StringBuilder(exc.Message);
            msg.AppendFormat("Failure to execute procedure: {0}", procedureName);
            if (commandParameters == null)
            {
                msg.Append(" Parameters are null or empty ");
            }

            if (_errorHandler != null)
            {
                _errorHandler.RaiseException(exc.Number, msg.ToString());
            }
            else
            {
                // The SqlException becomes the inner exception, and the caller's finally still
                // closes the connection as this propagates.
                System.Exception e = new System.Exception(msg.ToString(), exc);
                throw e;
            }
        }
    }
}
