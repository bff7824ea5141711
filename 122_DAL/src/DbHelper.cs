using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Common;
using Common.Crypto;
using Crypto = Common.Crypto;
using System.Runtime.CompilerServices;

namespace DAL
{
    /// <summary>
    /// Static helpers for SQL Server access; the private constructor keeps the type from being
    /// instantiated.
    /// </summary>
    public sealed class DbHelper
    {
        /// <summary>
        /// Name of the integer output parameter that stored procedures use to report an error code;
        /// CreateErrorParameter and GetErrorCode must agree on it.
        /// </summary>
        private const string ERROR_ID = "ERROR_ID";

        /// <summary>
        /// Work to run inside a transaction; the delegate gets the live transaction, whose
        /// Connection is already open.
        /// </summary>
        public delegate void DelegateTransaction(SqlTransaction transaction);

        private DbHelper()
        {
        }

        #region ADO.Net helpers

        /// <summary>
        /// Runs a stored procedure and fills every result set into a new DataSet; the connection is
        /// opened and disposed here, so callers own nothing afterwards.
        /// </summary>
        public static DataSet ExecuteDataSet(string storedProcedureName, List<SqlParameter> parameters = null, int? timeOutSeconds = null)
        {
            SqlConnection sqlConnection = null;
            DataSet dataSet = new DataSet();

            try
            {
                sqlConnection = GetConnection();
                sqlConnection.Open();
                SqlCommand cmd = sqlConnection.CreateCommand();
                cmd.CommandText = storedProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;

                // Only timeouts above 30 seconds are applied, so a smaller value, zero or a
                // negative one leaves the command's default timeout in place.
                if (timeOutSeconds != null && timeOutSeconds > 30)
                    cmd.CommandTimeout = timeOutSeconds.Value;

                if (parameters != null)
                    cmd.Parameters.AddRange(parameters.ToArray());

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(dataSet);
            }
            catch { throw; }
            finally
            {
                // Disposing closes the connection even when Fill throws; the rethrow above keeps
                // the original exception.
                if (sqlConnection != null)
                    sqlConnection.Dispose();
            }

            return dataSet;
        }

        #region RunTransaction

        /// <summary>
        /// Passing a transaction makes this method a pass-through that never commits, rolls back or
        /// disposes it; only a transaction created here is finished here.
        /// </summary>
        public static void RunTransaction(DelegateTransaction del, SqlTransaction tx = null)
        {
            // If the transaction passed in is not null, then don't use create a new one.  Just
            //  pass it to the delegate.  If you do use a new one, the atomicity of a larger transaction
            //  may be compromised. Fewer connections are better for application performance, too.
            // If the transaction passed into the method is null, then we need to create a new connection
            //  to execute the delegate.
            //
            //  Q: Why don't we need a new connection when there's a transaction already?
            //  A: Because the SqlTransaction object has already been spawned by a connection that
            //     we can use to execute the transaction.
            var trans = tx;
            SqlConnection conn = null;

            try
            {
                // A transaction created here also holds a new open connection.
                if (trans == null)
                {
                    conn = GetConnection();
                    conn.Open();
                    trans = conn.BeginTransaction();
                }

                // A null delegate with no transaction passed in still opens a connection and
                // commits an empty transaction.
                if (del != null)
                    del(trans);

                //
                // If we weren't given a transaction, then we want to commit what we did and dispose of it.
                //
                if (tx == null)
                    trans.Commit();
            }
            catch (Exception)
            {
                //
                // If the transaction we were passed is null, that means we created it.  We should rollback
                //  and dispose of it, since we were the creators.
                //
                if (tx == null && trans != null)
                    trans.Rollback();

                // Rethrowing after the rollback lets the caller see the delegate's original error.
                throw;
            }
            finally
            {
                //
                // We were the creator, we should then dispose of the object.
                //
                if (tx == null && trans != null)
                    trans.Dispose();
                if (conn != null)
                    conn.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Coverts an instance of certain object type into a list of SqlParameters corresponding
        /// to all the public properties of that passed object.  E.g., if the passed in obj contained
        /// a public int property called MyValue with a value of 1, that would make a variable named
        /// @MyValue with a value of 1.
        /// </summary>
        public static List<SqlParameter> ExtractSqlParametersFromObject(object obj)
        {
            // Properties whose value is null are skipped rather than sent as DBNull, so the
            // procedure's own parameter defaults apply to them.
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            if (obj == null)
                throw new ArgumentNullException("obj");

            try
            {
                //
                // Get the properties of the object.
                //
                var properties =
                    obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                //
                // Loop through them adding them to a collection for each
                //
                foreach (var position in properties)
                {
                    // a position with a value?  Add a SqlParameter with the same exact name as
                    // the property, but add the @ symbol to the front.
                    object value = position.GetValue(obj);
                    // Only non-null values become parameters; a null property leaves no parameter
                    // at all.
                    if (value != null)
                        sqlParameters.Add(new SqlParameter("@" + position.Name, value));
                }
            }
            catch (Exception ex)
            {
                // Wraps reflection or getter failures with the object's ToString text, keeping the
                // cause as InnerException.
                throw new Exception(
                    "Error while trying to extract parameters from the object " + obj + ". Details: " + ex.Message, ex);
            }
            return sqlParameters;
        }
        /// <summary>
        /// Like ExtractSqlParametersFromObject, but only properties marked with FieldNameAttribute
        /// are used, and the parameter takes the attribute's field name, not the property name.
        /// </summary>
        public static List<SqlParameter> ExtractSqlParametersFromObjectAttributeFieldname(object obj)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();

            if (obj == null)
                throw new ArgumentNullException("obj");

            try
            {
                //
                // Get the properties of the object.
                //
                var properties =
                    obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                //
                // Loop through them adding them to a collection for each
                //
                foreach (var position in properties)
                {

                    FieldNameAttribute attribute = (FieldNameAttribute)position.GetCustomAttribute(typeof(FieldNameAttribute));
                    // Properties without the attribute are left out of the parameter list
                    // entirely.
                    if (attribute == null) continue;
                    // a position with a value?  Add a SqlParameter named after the
                    // attribute's field name, with the @ symbol at the front.
                    object value = position.GetValue(obj);
                    if (value != null)
                        sqlParameters.Add(new SqlParameter("@" + attribute.FieldName, value));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(
                    "Error while trying to extract parameters from the object " + obj + " attributes. Details: " + ex.Message, ex);
            }
            return sqlParameters;
        }

        /// <summary>
        /// Returns an empty string rather than throwing when the SelrifenODBC entry is absent, so
        /// callers must handle an empty connection string.
        /// </summary>
        public static string GetOdbcConnectionString()
        {
            if (ConfigurationManager.ConnectionStrings["SelrifenODBC"] == null)
            {
                Log.Info("No Odbc connection found for SelrifenODBC");
                return ("");
            }
            else
            {
                return ConfigurationManager.ConnectionStrings["SelrifenODBC"].ConnectionString;
            }
        }

        /// <summary>
        /// Order of sources: the remote WCF string wins when it is non-empty; otherwise the
        /// SelrifenDBSecondary config entry is used with its password decrypted. A missing entry
        /// gives an empty string.
        /// </summary>
        public static string GetSecondaryConnectionString()
        {
            var remoteWcfParameters = Common.RemoteWcf.RemoteWcfHelpers.GetConnectionString();
            if (!string.IsNullOrEmpty(remoteWcfParameters)) return remoteWcfParameters;

            if (ConfigurationManager.ConnectionStrings["SelrifenDBSecondary"] == null)
            {
                Log.Info("No string found for SelrifenDBSecondary");
                return ("");
            }

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SelrifenDBSecondary"].ConnectionString);
            try
            {
                // The stored password is encrypted; decryption is always attempted here, whatever
                // the authentication mode.
                builder.Password = Crypto.AESEncryption.Decrypt(builder.Password, "<ENCRYPTION_KEY>");
            }
            catch (Exception ex)
            {
                Log.Error("Failed to decrypt password: " + ex?.ToString());
                throw;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same source order as GetSecondaryConnectionString, but a missing SelrifenDB entry throws
        /// instead of returning empty, since this is the main database.
        /// </summary>
        public static string GetConnectionString()
        {
            var remoteWcfParameters = Common.RemoteWcf.RemoteWcfHelpers.GetConnectionString();
            if (!string.IsNullOrEmpty(remoteWcfParameters)) return remoteWcfParameters;

            if (ConfigurationManager.ConnectionStrings["SelrifenDB"] == null)
            {
                throw new ApplicationException("Warning: SelrifenDB database connection not set in executable .config file");
            }


           SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SelrifenDB"].ConnectionString);

            // With integrated security any stored credentials are dropped, so a leftover encrypted
            // password is never decrypted or sent.
            if (builder.IntegratedSecurity)
            {
                builder.Remove("Password");
                builder.Remove("UserID");
            }
            else
            {
                try
                {
                    builder.Password = Crypto.AESEncryption.Decrypt(builder.Password, "<ENCRYPTION_KEY>");
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to decrypt password: " + ex?.ToString());
                    throw;
                }
            }

            return builder.ToString();
        }

#pragma warning disable 612
        /// <summary>
        /// The returned wrapper's connection is already open; closing it is up to the caller.
        /// </summary>
        public static OdbcConnection GetOdbcConnection()
        {
            IOdbcConnection odbcConnection = new SqlOdbcConnection();

            string OdbcConnectionString = GetOdbcConnectionString();
            var conn = odbcConnection.GetOdbcConnection(OdbcConnectionString);
            conn.Connection.Open();
            return conn ;
        }
#pragma warning restore 612

        /// <summary>
        /// Returns an already opened connection to the secondary database; the caller must dispose
        /// it.
        /// </summary>
        public static SqlConnection GetSecondAdoDotNetConnection(string context = null, [CallerMemberName] string caller = null)
        {
            WriteConnectionCount("+AZ", caller, context);

            string connectionString = GetSecondaryConnectionString();
            var conn = new SqlConnection(connectionString);
            conn.Open();
            return conn;
        }
        /// <summary>
        /// Length in seconds of the window over which connections are counted for console
        /// diagnostics.
        /// </summary>
        private const int CountWindow = 30;
        private static DateTime ExpiredCount { get; set; } = DateTime.Now.AddSeconds(CountWindow);
        private static int _connectionCount = 0;

        private static int ConnectionCount
        {
            get
            {
                // Within the window each read increments the count, so reading this property has a
                // side effect. For example, the third connection in a window prints 0003.
                if (ExpiredCount > DateTime.Now) return ++_connectionCount;

                // When the window has passed, a new 30 second window starts and the count resets
                // to 0. Blank lines on the console mark the boundary.
                ExpiredCount = DateTime.Now.AddSeconds(CountWindow);
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                return _connectionCount = 0;
            }
        }
        /// <summary>
        /// Console trace of connection creation, tagged by source, call site and optional context.
        /// </summary>
        private static void WriteConnectionCount(string source, string caller, string context)
        {
            Console.WriteLine($"{source} {ConnectionCount:D4}:{caller} {context}");
        }
        /// <summary>
        /// Returns an unopened connection; the caller opens and disposes it. The caller name is
        /// filled in by the compiler for the trace.
        /// </summary>
        public static SqlConnection GetConnection(string commandInfo = null, [CallerMemberName] string caller = null)
        {
            WriteConnectionCount("+DB", caller, commandInfo);
            return new SqlConnection(GetConnectionString());
        }

        public static void OpenConnection(SqlConnection connection)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
        }

        /// <summary>
        /// Null-tolerant: closes only a connection that is not already closed.
        /// </summary>
        public static void CloseConnection(SqlConnection connection)
        {
            if (connection != null)
                if (connection.State != ConnectionState.Closed)
                    connection.Close();
        }

        /// <summary>
        /// Builds a pooled connection string from the given settings, tests it and then saves it as
        /// SelrifenDB. Nothing is saved if the test connection throws.
        /// </summary>
        public static void TestAndSaveConnectionString(string serverName, string databaseName,
            bool winAuth, string login, string password, int timeout, int maxConnections)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                InitialCatalog = databaseName,
                ConnectTimeout = timeout,
                MaxPoolSize = maxConnections,
                IntegratedSecurity = winAuth,
                Pooling = true,
                AsynchronousProcessing = true
            };

            // Login and password are set only for SQL authentication; with Windows authentication
            // they are ignored.
            if (!winAuth)
            {
                builder.UserID = login;
                builder.Password = password;
            }

            TestConnectionString(builder.ToString());
            SaveConnectionString(builder.ToString());
        }

        private static void TestConnectionString(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            // The test uses its own 10 second timeout; the saved string keeps the caller's
            // timeout.
            builder.ConnectTimeout = 10; // testing connection should not take long
            var conn = new SqlConnection(builder.ToString());
            conn.Open();
            if (conn.State == ConnectionState.Open)
                conn.Close();
        }

        /// <summary>
        /// Writes the string into the executable's config. The password is encrypted so that
        /// GetConnectionString can decrypt it later, and SelrifenDB must already exist in the file.
        /// </summary>
        private static void SaveConnectionString(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            if (builder.IntegratedSecurity)
            {
                builder.Remove("Password");
                builder.Remove("UserID");
            }
            else
            {
                try
                {
                    // The EnableSHA256Encryption config parameter is compared case-insensitively
                    // with TRUE; any other value, or no value, turns the flag off.
                    var useSHA256 = string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase);
                    builder.Password = Crypto.AESEncryption.Encrypt(builder.Password, "<ENCRYPTION_KEY>", useSHA256);
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to encrypt password: " + ex?.ToString());
                    throw;
                }
            }
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings["SelrifenDB"].ConnectionString = builder.ToString();
            config.Save();
            // Refreshing the section makes later reads from ConfigurationManager pick up the saved
            // string instead of the cached one.
            ConfigurationManager.RefreshSection("connectionStrings");
        }
        #endregion

        #region SqlCommand helpers

        /// <summary>
        /// Create a SqlCommand for a text command given a SqlConnection.
        /// The newly created SqlCommand is returned.
        /// </summary>
        /// <param name="connection">The connection to create the command</param>
        /// <param name="commandText"></param>
        /// <returns>the newly created SqlCommand</returns>
        public static SqlCommand CreateSqlCommand(SqlConnection connection, string commandText)
        {
            // The command timeout reuses the connection's connect timeout value.
            return new SqlCommand
            {
                CommandText = commandText,
                Connection = connection,
                CommandType = CommandType.Text,
                CommandTimeout = connection.ConnectionTimeout
            };
        }

        /// <summary>
        /// Opens the transaction's connection if it is not open yet. The command text defaults to
        /// empty and can be set later, as ExecuteNonQuerySP does.
        /// </summary>
        public static SqlCommand CreateSqlCommand(SqlTransaction transaction, string commandText = "")
        {
            var command = new SqlCommand();
            command.CommandText = commandText;
            command.Transaction = transaction;
            command.Connection = transaction.Connection;
            command.CommandType = CommandType.Text;
            command.CommandTimeout = transaction.Connection.ConnectionTimeout;
            if (transaction.Connection.State != ConnectionState.Open)
                transaction.Connection.Open();

            return command;
        }

        /// <summary>
        /// Create a stored procedure command and add its input, output and error parameters
        /// </summary>
        public static SqlCommand CreateSqlCommand(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            var command = new SqlCommand
            {
                CommandText = procedureName,
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandTimeout = connection.ConnectionTimeout
            };
            // Null input values are turned into DBNull here; the caller's parameter objects are
            // changed in place.
            ApplyParameters(command, parameters);
            return command;
        }

        /// <summary>
        /// Execute stored procedure without retrieving the result
        /// </summary>
        public static int ExecuteProcedure(SqlConnection connection, string procedureName, IList<SqlParameter> parameters, int? commandTimeout = null)
        {
            // The connection is always closed afterwards, even though the caller passed it in, so
            // it is not left open for more work.
            try
            {
                var command = CreateSqlCommand(connection, procedureName, parameters);
                // A timeout is applied only if it is greater than the connection's timeout, so it
                // can raise the command timeout but never lower it.
                if (commandTimeout != null && commandTimeout > connection.ConnectionTimeout)
                    command.CommandTimeout = commandTimeout.Value;
                OpenConnection(connection);
                return command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        /// <summary>
        /// The cast throws if the query returns DBNull or a value of another type. It gives null
        /// only when T is a reference type and there are no rows.
        /// </summary>
        public static T ExecuteScalarProcedure<T>(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                var command = CreateSqlCommand(connection, procedureName, parameters);
                OpenConnection(connection);
                return (T)command.ExecuteScalar();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        public static T ExecuteScalarCommand<T>(SqlConnection connection, string commandText)
        {
            try
            {
                var command = CreateSqlCommand(connection, commandText);
                OpenConnection(connection);
                return (T)command.ExecuteScalar();
            }
            finally
            {
                CloseConnection(connection);
            }
        }
        /// <summary>
        /// Does not open or close the connection; the caller must pass one that is already open.
        /// </summary>
        public static int ExecuteNonQuery(
            SqlConnection connection,
            string commandText,
            List<SqlParameter> sqlParameters = null)
        {
            SqlCommand command =
                CreateSqlCommand(connection, commandText);

            if (sqlParameters != null)
                command.Parameters.AddRange(sqlParameters.ToArray());

            return command.ExecuteNonQuery();
        }

        public static int ExecuteNonQuerySP(SqlTransaction transaction,
            string storedProcedureName,
            List<SqlParameter> sqlParameters = null)
        {
            SqlCommand command =
                CreateSqlCommand(transaction, storedProcedureName);

            // Switched to a stored procedure after creation because the transaction overload
            // always builds text commands.
            command.CommandType = CommandType.StoredProcedure;

            if (sqlParameters != null)
                command.Parameters.AddRange(sqlParameters.ToArray());

            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// On success the connection closes when the reader is closed, so the caller must close the
        /// reader. On failure it is closed here.
        /// </summary>
        public static SqlDataReader ExecuteReader(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                OpenConnection(connection);
                return CreateSqlCommand(connection, procedureName, parameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }
        /// <summary>
        /// The connection stays open after the reader closes, for callers that run further commands
        /// on it; they must close it themselves.
        /// </summary>
        public static SqlDataReader ExecuteReaderKeepingConnectionOpened(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                OpenConnection(connection);
                return CreateSqlCommand(connection, procedureName, parameters).ExecuteReader(CommandBehavior.Default);
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }

        public static SqlDataReader ExecuteReader(SqlConnection connection, string commandText, int? commandTimeout = null)
        {
            try
            {
                var command = CreateSqlCommand(connection, commandText);
                if (commandTimeout != null && commandTimeout > connection.ConnectionTimeout)
                    command.CommandTimeout = commandTimeout.Value;
                OpenConnection(connection);
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }

        /// <summary>
        /// Blocks the caller while polling every 100 ms. Signalling cancelEvent asks the server to
        /// cancel, and EndExecuteReader then surfaces the outcome. The connection is handed out so
        /// the caller can dispose it.
        /// </summary>
        public static SqlDataReader ExecuteReaderAsyncAndWait(string commandText, System.Threading.AutoResetEvent cancelEvent,out SqlConnection connection)
        {
            // No "Asynchronous Processing" keyword: the Framework ignores it since 4.5 and Mono's
            // SqlClient rejects it.
            var secondConnectionString = GetConnectionString();
            connection = new SqlConnection(secondConnectionString);
            var command = new SqlCommand(commandText, connection);
            // Without a caller's event, a fresh one that nobody can signal means the query simply
            // runs to completion.
            if (cancelEvent == null)
                cancelEvent = new System.Threading.AutoResetEvent(false);
            OpenConnection(connection);
            var reader = command.BeginExecuteReader();

            while (!reader.IsCompleted)
            {
                if (!cancelEvent.WaitOne(100, false)) continue;
                command.Cancel();
            }

            return command.EndExecuteReader(reader);
        }

        public static DataReaderAdapter ExecuteReaderEx(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            return new DataReaderAdapter(ExecuteReader(connection, procedureName, parameters));
        }

        public static DataReaderAdapter ExecuteReaderExKeepingConnectionOpened(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            return new DataReaderAdapter(ExecuteReaderKeepingConnectionOpened(connection, procedureName, parameters));
        }

        public static DataReaderAdapter ExecuteReaderEx(SqlConnection connection, string commandText)
        {
            return new DataReaderAdapter(ExecuteReader(connection, commandText));
        }

        #endregion

        #region SqlParameter helpers

        /// <summary>
        /// Create a parameter of type SqlParameter.
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterType">SQL data type of the parameter that this SqlParameter represents</param>
        /// <param name="parameterValue">Value the parameter should have</param>
        /// <returns>The newly created SqlParameter</returns>
        public static SqlParameter CreateInputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.Input);
        }

        /// <summary>
        /// Create an output SqlParameter
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterType">SQL data type of the parameter that this SqlParameter represents</param>
        /// <param name="parameterValue">Value the parameter should have</param>
        /// <returns>The newly created SqlParameter</returns>
        public static SqlParameter CreateOutputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.Output);
        }

        /// <summary>
        /// Create an InputOutput SqlParameter
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterType">SQL data type of the parameter that this SqlParameter represents</param>
        /// <param name="parameterValue">Value the parameter should have</param>
        /// <returns>The newly created SqlParameter</returns>
        public static SqlParameter CreateInputOutputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.InputOutput);
        }

        /// <summary>
        /// Create a parameter of type SqlParameter.
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterType">SQL data type of the parameter that this SqlParameter represents</param>
        /// <param name="parameterValue">Value the parameter should have</param>
        /// <param name="parameterDirection">Parameter direction</param>
        /// <returns>The newly created SqlParameter</returns>
        public static SqlParameter CreateParameter(
            string parameterName, SqlDbType parameterType, object parameterValue, ParameterDirection parameterDirection)
        {
            return new SqlParameter
            {
                ParameterName = parameterName,
                SqlDbType = parameterType,
                Direction = parameterDirection,
                Value = parameterValue
            };
        }

        /// <summary>
        /// Create the error output parameter
        /// </summary>
        public static SqlParameter CreateErrorParameter()
        {
            // The int 4 is only the initial value; the procedure writes the error code into this
            // output parameter.
            return CreateOutputParameter(ERROR_ID, SqlDbType.Int, 4);
        }

        private static void ApplyParameters(SqlCommand dbCommand, IList<SqlParameter> parameters)
        {
            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    // Output parameters are left as they are; inputs and InputOutput parameters
                    // with a null value become DBNull, as ADO.NET requires.
                    if (parameter.Direction != ParameterDirection.Output && parameter.Value == null)
                        parameter.Value = DBNull.Value;
                    dbCommand.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Get the error code from a command instance
        /// </summary>
        public static int GetErrorCode(SqlCommand dbCommand)
        {
            return GetParameterValue<int>(dbCommand, ERROR_ID);
        }

        /// <summary>
        /// Get the error code from a collection of parameters
        /// </summary>
        public static int GetErrorCode(IList<SqlParameter> parameters)
        {
            return GetParameterValue<int>(parameters, ERROR_ID);
        }

        /// <summary>
        /// Search for a parameter object by its name and get the parameter value
        /// if the parameter's value is DBNull, the return value would be type default.
        /// </summary>
        public static T GetParameterValue<T>(IList<SqlParameter> parameters, string parameterName)
        {
            // Matching is exact and case-sensitive; a duplicate name throws, and a missing one
            // throws ArgumentNullException below.
            return GetParameterValue<T>(parameters.SingleOrDefault(a => a.ParameterName.Equals(parameterName)));
        }

        /// <summary>
        /// Search for a parameter object by its name and get the parameter value
        /// if the parameter's value is DBNull, the return value would be type default.
        /// </summary>
        public static T GetParameterValue<T>(SqlCommand cmd, string parameterName)
        {
            return GetParameterValue<T>(cmd.Parameters[parameterName]);
        }

        /// <summary>
        /// Get a parameter's value, if the parameter's value is DBNull, the return value would
        /// be type default.
        /// </summary>
        private static T GetParameterValue<T>(SqlParameter parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            if (parameter.Value == DBNull.Value)
                return default(T);

            // The value is cast, not converted, so T must match the boxed type exactly; an int
            // value read as long throws.
            return (T)parameter.Value;
        }

        #endregion
    }
}
