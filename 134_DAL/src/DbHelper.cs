/*
 * Static data-access helpers over SqlClient. They resolve a connection string (registry first
 * through RemoteWcfHelpers, then the exe config), create connections, build commands and
 * parameters, and run procedures, readers and transactions. They also run work under domain
 * impersonation when the configured auth type is integrated. Each connection made by GetConnection
 * is logged to the console with a running count that resets every CountWindow seconds. Ownership
 * of a passed SqlConnection differs by helper: ExecuteProcedure and the scalar helpers open it and
 * then close it, the CloseConnection readers close it with the reader, and ExecuteNonQuery expects
 * it already open. Output values, including ERROR_ID, are read back through GetParameterValue
 * after execution.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Crypto;
using Common;

namespace DAL
{
    public sealed class DbHelper
    {
        /// <summary>
        /// Marks the end of the current counting window. It starts CountWindow (30) seconds after
        /// the type is first used.
        /// </summary>
        private static DateTime ExpiredCount { get; set; } = DateTime.Now.AddSeconds(CountWindow);

        public delegate void DelegateTransaction(SqlTransaction transaction);

        /// <summary>
        /// This is the output parameter's name exactly as sent, with no "@" prefix.
        /// CreateErrorParameter and GetErrorCode must keep using the same name.
        /// </summary>
        private const string ERROR_ID = "ERROR_ID";

        private DbHelper()
        {

        }

        /// <summary>
        /// Opens its own connection, fills a DataSet from the stored procedure and disposes the
        /// connection in finally, so nothing stays open for the caller.
        /// </summary>
        public static DataSet ExecuteDataSet(string storedProcedureName, List<SqlParameter> parameters = null, int? timeOutSeconds = null)
        {
            SqlConnection connection = null;
            var result = new DataSet();
            try
            {
                connection = GetConnection();
                connection.Open();
                var cmd = connection.CreateCommand();
                cmd.CommandText = storedProcedureName;
                cmd.CommandType = CommandType.StoredProcedure;
                if (timeOutSeconds != null)
                {
                    // The value is applied only when it is above 30, the SqlCommand default.
                    // Passing 10 or 30 leaves the default of 30 seconds.
                    if (timeOutSeconds > 30)
                    {
                        cmd.CommandTimeout = (int)timeOutSeconds;
                    }
                }
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters.ToArray());
                }
                var adapter = new SqlDataAdapter(cmd);
                adapter.Fill(result);
            }
            catch
            {
                throw;
            }
            finally
            {
                connection?.Dispose();
            }
            return result;
        }

        /// <summary>
        /// When tx is given, the delegate runs inside it and the caller keeps commit, rollback and
        /// disposal. This lets nested calls share one outer transaction. Otherwise a new connection
        /// and transaction are opened, committed after the delegate, rolled back on any exception
        /// and disposed.
        /// </summary>
        public static void RunTransaction(DelegateTransaction del, SqlTransaction tx = null)
        {
            var transaction = tx;
            SqlConnection connection = null;
            try
            {
                if (transaction == null)
                {
                    connection = GetConnection();
                    connection.Open();
                    transaction = connection.BeginTransaction();
                }
                del?.Invoke(transaction);

                // The check uses tx rather than transaction, because transaction is non-null in
                // both paths by this point.
                if (tx == null)
                {
                    transaction.Commit();
                }
            }
            catch (Exception)
            {
                if (tx == null && transaction != null)
                    transaction.Rollback();
                throw;
            }
            finally
            {
                if (tx == null && transaction != null)
                    transaction.Dispose();
                if (connection != null)
                    connection.Dispose();
            }
        }

        public static List<SqlParameter> ExtractSqlParametersFromObject(object obj)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            if (obj == null)
                throw new ArgumentNullException("obj");

            try
            {
                foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var propertyValue = property.GetValue(obj);
                    if (propertyValue != null)
                        parameters.Add(new SqlParameter("@" + property.Name, propertyValue));
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error while trying to extract parameters from the object " + obj.ToString() + ". Details: " + e.Message, e);
            }

            return parameters;
        }

        /// <summary>
        /// Like ExtractSqlParametersFromObject, but only properties carrying FieldNameAttribute are
        /// used, and they are named "@" plus the attribute's FieldName instead of the property
        /// name.
        /// </summary>
        public static List<SqlParameter> ExtractSqlParametersFromObjectAttributeFieldname(object obj)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            if (obj == null)
                throw new ArgumentNullException("obj");

            try
            {
                foreach (var property in (obj.GetType()).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var attr = property.GetCustomAttribute<FieldNameAttribute>();
                    if (attr != null)
                    {
                        var propertyValue = property.GetValue(obj);
                        if (propertyValue != null)
                            parameters.Add(new SqlParameter("@" + attr.FieldName, propertyValue));
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception("Error while trying to extract parameters from the object " + obj.ToString() + " attributes. Details: " + e.Message, e);
            }

            return parameters;
        }

        /// <summary>
        /// The registry is read on every call. The action runs under the domain account only when
        /// the auth type is 0, and directly otherwise.
        /// </summary>
        public static void RunWithImpersonation(Action action)
        {
            var loginInformation = RemoteWcfHelpers.GetDomainLoginInformation();
            if (loginInformation.IsIntegratedSecurity)
            {
                Standard.BaseDAL.Impersonation.DoImpersonation(loginInformation.DomainName, loginInformation.DomainUser, loginInformation.DomainPassword, action);
            }
            else
            {
                action.Invoke();
            }
        }


        public static T RunWithImpersonation<T>(Func<T> func)
        {
            T result = default(T);
            var loginInformation = RemoteWcfHelpers.GetDomainLoginInformation();
            if (loginInformation.IsIntegratedSecurity)
            {
                Standard.BaseDAL.Impersonation.DoImpersonation(loginInformation.DomainName, loginInformation.DomainUser, loginInformation.DomainPassword,
                    () =>
                    {
                        // The result is captured through the closure, since DoImpersonation takes
                        // an Action and returns nothing.
                        result = func();
                    });
                return result;
            }

            return func();
        }

        /// <summary>
        /// The registry takes precedence; the SelrifenDB entry in the app config is used only when
        /// the registry gives an empty string.
        /// </summary>
        public static string GetConnectionString()
        {
            // RemoteWcfHelpers returns empty only when a registry key is missing. If the keys
            // exist, the config entry is never consulted.
            var connectionString = RemoteWcfHelpers.GetConnectionString();

            if (!string.IsNullOrEmpty(connectionString))
                return connectionString;

            if (ConfigurationManager.ConnectionStrings["SelrifenDB"] == null)
            {
                throw new ApplicationException("Warning: SelrifenDB database connection not set in executable .config file");
            }
      
            connectionString = ConfigurationManager.ConnectionStrings["SelrifenDB"].ConnectionString;
            var otpConnection = new SqlConnectionStringBuilder(connectionString);
            // For integrated security any stored credentials are removed. Otherwise the password
            // in the config is expected to be AES-encrypted, and it is replaced with its decrypted
            // form before the string is returned.
            if (otpConnection.IntegratedSecurity)
            {
                //remove unnecessary values for integreted security
                otpConnection.Remove("Password");
                otpConnection.Remove("UserID");
            }
            else
            {
                try
                {
                    otpConnection.Password = AESEncryption.Decrypt(otpConnection.Password, "ENCRYPTION_KEY_PLACEHOLDER");
                }                
                catch (Exception)
                {                   
                    throw;
                }
            }
            
            return otpConnection.ToString();
        }


        private static int connectionCount = 0;


        /// <summary>
        /// Each read within the window pre-increments and returns the count. The first read after
        /// the window ends restarts the window, prints three blank lines as a separator and returns
        /// 0. For example, reads at 1s, 2s and 31s return 1, 2 and 0, and the next read returns 1.
        /// </summary>
        private static int ConnectionCount
        {
            get
            {
                if (ExpiredCount > DateTime.Now)
                {
                    return ++connectionCount;
                }
                else
                {
                    ExpiredCount = DateTime.Now.AddSeconds(CountWindow);
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine();
                    return connectionCount = 0;
                }
            }
        }

        private static void WriteConnectionCount(string source, string caller, string context)
        {
            // D4 pads the count to four digits. For example, the seventh connection from
            // ExecuteDataSet logs "+DB 0007:ExecuteDataSet " followed by the context.
            Console.WriteLine($"{source} {ConnectionCount:D4}:{caller} {context}");
        }

        /// <summary>
        /// CallerMemberName fills caller with the calling method's name for the log line. The
        /// connection is returned unopened, and the caller owns its disposal.
        /// </summary>
        public static SqlConnection GetConnection(string context = null, [CallerMemberName] string caller = null)
        {
            WriteConnectionCount("+DB", caller, context);
            return new SqlConnection(GetConnectionString());
        }

        public static void OpenConnection(SqlConnection connection)
        {
            // Open is called only when the state is not already Open, so helpers can be given
            // either an open or a closed connection.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
        }

        public static void CloseConnection(SqlConnection connection)
        {
            if (connection != null && connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }
        }


        /// <summary>
        /// The string is tested before it is saved, so a failed Open throws and nothing is written
        /// to the config.
        /// </summary>
        public static void TestAndSaveConnectionString(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections)
        {
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
            connBuilder.DataSource = serverName;
            connBuilder.InitialCatalog = databaseName;
            connBuilder.ConnectTimeout = timeout;
            connBuilder.MaxPoolSize = maxConnections;
            connBuilder.IntegratedSecurity = winAuth;
            connBuilder.Pooling = true;

            if (!winAuth)
            {
                connBuilder.UserID = login;
                connBuilder.Password = password;
            }

            TestConnectionString(connBuilder.ToString());
            SaveConnectionString(connBuilder.ToString());
        }

        private static void TestConnectionString(string connectionString)
        {
            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(connectionString);
            // The test uses a 10-second connect timeout whatever timeout is being saved. That
            // timeout is not carried into the saved string.
            connBuilder.ConnectTimeout = 10;
            var conn = new SqlConnection(connBuilder.ToString());
            conn.Open();

            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }

        private static void SaveConnectionString(string connectionString)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            if (connectionStringBuilder.IntegratedSecurity)
            {
                //remove unnecessary values for integreted security
                connectionStringBuilder.Remove("Password");
                connectionStringBuilder.Remove("UserID");
            }
            else
            {
                try
                {
                    // The EnableSHA256Encryption config value, compared case-insensitively to
                    // "TRUE", selects the Encrypt variant through its third argument. The
                    // encrypted password is what GetConnectionString later decrypts.
                    var isLongerPeriod = (string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase));
                    connectionStringBuilder.Password = AESEncryption.Encrypt(connectionStringBuilder.Password, "ENCRYPTION_KEY_PLACEHOLDER", isLongerPeriod);
                }
                catch (Exception)
                {                   
                    throw;
                }
            }

            System.Configuration.Configuration currentConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // This assumes a SelrifenDB entry already exists in the exe config file.
            currentConfig.ConnectionStrings.ConnectionStrings["SelrifenDB"].ConnectionString = connectionStringBuilder.ToString();
            currentConfig.Save();
            // RefreshSection makes the next ConfigurationManager read see the new value.
            // GetConnectionString still prefers the registry whenever it yields a non-empty
            // string.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        public static SqlCommand CreateSqlCommand(SqlConnection connection, string commandText)
        {
            return new SqlCommand
            {
                CommandText = commandText,
                Connection = connection,
                CommandType = CommandType.Text,
                CommandTimeout = connection.ConnectionTimeout
            };
        }


        public static SqlCommand CreateSqlCommand(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            SqlCommand cmd = new SqlCommand
            {
                CommandText = procedureName,
                Connection = connection,
                CommandType = CommandType.StoredProcedure,
                CommandTimeout = connection.ConnectionTimeout
            };

            // ApplyParameters changes the caller's parameter objects, turning null input values
            // into DBNull.
            ApplyParameters(cmd, parameters);
            return cmd;
        }

        public static int ExecuteProcedure(SqlConnection connection, string procedureName, IList<SqlParameter> parameters, int? commandTimeout = null)
        {
            int recordsAffected;
            try
            {
                SqlCommand cmd = CreateSqlCommand(connection, procedureName, parameters);

                if (commandTimeout != null)
                {
                    // An explicit timeout only ever raises the limit. For example, 600 against a
                    // connect timeout of 1800 is ignored.
                    if (commandTimeout > connection.ConnectionTimeout)
                    {
                        cmd.CommandTimeout = (int)commandTimeout;
                    }
                }

                OpenConnection(connection);
                recordsAffected = cmd.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed even if the caller opened it beforehand, so later work
                // on it must reopen it.
                CloseConnection(connection);
            }

            return recordsAffected;
        }

        public static T ExecuteScalarProcedure<T>(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                SqlCommand cmd = CreateSqlCommand(connection, procedureName, parameters);
                OpenConnection(connection);

                // This is an unboxing cast, so T must match the returned CLR type exactly. For
                // example, a bigint result read as int throws InvalidCastException.
                return (T)cmd.ExecuteScalar();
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
                SqlCommand cmd = CreateSqlCommand(connection, commandText);
                OpenConnection(connection);

                return (T)cmd.ExecuteScalar();
            }
            finally
            {
                CloseConnection(connection);
            }
        }

        /// <summary>
        /// The command is tied to the transaction's connection, and that connection is opened if
        /// needed, so callers need only the transaction.
        /// </summary>
        public static SqlCommand CreateSqlCommand(SqlTransaction transaction, string commandText = "")
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = commandText;
            cmd.Transaction = transaction;
            cmd.Connection = transaction.Connection;
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = transaction.Connection.ConnectionTimeout;
            if (transaction.Connection.State != ConnectionState.Open)
            {
                transaction.Connection.Open();
            }
            return cmd;
        }

        public static int ExecuteNonQuery(SqlConnection connection, string commandText, List<SqlParameter> sqlParameters = null)
        {
            // The connection is neither opened nor closed here, so it must already be open.
            // Parameters are added as given, without the null-to-DBNull mapping of
            // ApplyParameters.
            SqlCommand cmd = CreateSqlCommand(connection, commandText);
            if (sqlParameters != null)
            {
                cmd.Parameters.AddRange(sqlParameters.ToArray());
            }
            return cmd.ExecuteNonQuery();
        }

        public static int ExecuteNonQuerySP(SqlTransaction transaction, string storedProcedureName, List<SqlParameter> sqlParameters = null)
        {
            SqlCommand cmd = CreateSqlCommand(transaction, storedProcedureName);
            // This runs in the transaction, so the caller decides commit or rollback.
            cmd.CommandType = CommandType.StoredProcedure;
            if (sqlParameters != null)
            {
                cmd.Parameters.AddRange(sqlParameters.ToArray());
            }
            return cmd.ExecuteNonQuery();
        }

        //attention: consider use using with method
        public static SqlDataReader ExecuteReader(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                OpenConnection(connection);
                // With CommandBehavior.CloseConnection, closing or disposing the reader also
                // closes the connection. A failure before the reader is returned closes it here.
                var reader = CreateSqlCommand(connection, procedureName, parameters).ExecuteReader(CommandBehavior.CloseConnection);
                return reader;
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }

        //attention: consider use using with method
        public static SqlDataReader ExecuteReaderKeepingConnectionOpened(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            try
            {
                OpenConnection(connection);
                // CommandBehavior.Default leaves the connection open after the reader closes, so
                // the caller must close it separately.
                var reader = CreateSqlCommand(connection, procedureName, parameters).ExecuteReader(CommandBehavior.Default);
                return reader;
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }

        //attention: consider use using with method
        public static SqlDataReader ExecuteReader(SqlConnection connection, string commandText, int? commandTimeout = null)
        {
            try
            {
                SqlCommand cmd = CreateSqlCommand(connection, commandText);

                // As in ExecuteProcedure, the timeout is changed only when it exceeds the connect
                // timeout.
                if (commandTimeout != null)
                {
                    if (commandTimeout > connection.ConnectionTimeout)
                    {
                        cmd.CommandTimeout = (int)commandTimeout;
                    }
                }

                OpenConnection(connection);

                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                CloseConnection(connection);
                throw;
            }
        }

        //attention: consider use using with method
        public static SqlDataReader ExecuteReaderAsyncAndWait(string commandText, AutoResetEvent cancelEvent, out SqlConnection connection)
        {
            String connectionString = GetConnectionString();
            // The keyword is added to whatever string GetConnectionString resolved, and the new
            // connection goes back through the out parameter for the caller to close.
            connectionString += ";Asynchronous Processing=true";
            connection = new SqlConnection(connectionString);

            SqlCommand myCommand = new SqlCommand(commandText, connection);

            // Without a caller event, a fresh unsignalled one makes the loop just wait for
            // completion.
            if (cancelEvent == null)
            {
                cancelEvent = new AutoResetEvent(false);
            }

            OpenConnection(connection);

            IAsyncResult result = myCommand.BeginExecuteReader();

            // Polls every 100 ms. A signalled AutoResetEvent resets itself after WaitOne succeeds,
            // so each signal issues one Cancel.
            while (!result.IsCompleted)
            {
                if (cancelEvent.WaitOne(100, false))
                {
                    myCommand.Cancel();
                }
            }

            // The reader uses default behavior, so closing it does not close the out connection.
            return myCommand.EndExecuteReader(result);
        }

        public static DataReaderAdapter ExecuteReaderEx(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            // Wraps the reader from the CloseConnection overload, so disposing the underlying
            // reader also closes the connection.
            return new DataReaderAdapter(ExecuteReader(connection, procedureName, parameters));
        }

        public static DataReaderAdapter ExecuteReaderExKeepingConnectionOpened(SqlConnection connection, string procedureName, IList<SqlParameter> parameters)
        {
            // Wraps the reader that leaves the connection open after it closes.
            return new DataReaderAdapter(ExecuteReaderKeepingConnectionOpened(connection, procedureName, parameters));
        }

        public static DataReaderAdapter ExecuteReaderEx(SqlConnection connection, string commandText)
        {
            return new DataReaderAdapter(ExecuteReader(connection, commandText));
        }


        public static SqlParameter CreateInputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.Input);
        }

        public static SqlParameter CreateOutputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.Output);
        }

        public static SqlParameter CreateInputOutputParameter(string parameterName, SqlDbType parameterType, object parameterValue)
        {
            return CreateParameter(parameterName, parameterType, parameterValue, ParameterDirection.InputOutput);
        }

        public static SqlParameter CreateParameter(string parameterName, SqlDbType parameterType, object parameterValue, ParameterDirection parameterDirection)
        {
            return new SqlParameter
            {
                ParameterName = parameterName,
                SqlDbType = parameterType,
                Direction = parameterDirection,
                Value = parameterValue
            };
        }

        public static SqlParameter CreateErrorParameter()
        {
            // Builds an Int output parameter named ERROR_ID that a procedure sets and GetErrorCode
            // reads back.
            return CreateOutputParameter(ERROR_ID, SqlDbType.Int, 4);
        }

        private static void ApplyParameters(SqlCommand dbCommand, IList<SqlParameter> parameters)
        {
            if (parameters != null)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    // Input and input-output values that are null become DBNull so they are sent
                    // as SQL NULL. Output parameters are left as they are.
                    if (!(parameter.Direction == ParameterDirection.Output) && parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    dbCommand.Parameters.Add(parameter);
                }
            }
        }

        public static int GetErrorCode(SqlCommand dbCommand)
        {
            return GetParameterValue<int>(dbCommand, ERROR_ID);
        }

        public static int GetErrorCode(IList<SqlParameter> parameters)
        {
            return GetParameterValue<int>(parameters, ERROR_ID);
        }

        public static T GetParameterValue<T>(IList<SqlParameter> parameters, string parameterName)
        {
            // SingleOrDefault matches names exactly and case-sensitively. A duplicate name throws
            // InvalidOperationException, and a missing one reaches the null check below.
            return GetParameterValue<T>(parameters.SingleOrDefault(a => a.ParameterName.Equals(parameterName)));
        }

        public static T GetParameterValue<T>(SqlCommand cmd, string parameterName)
        {
            // The string indexer of SqlParameterCollection throws IndexOutOfRangeException when no
            // parameter has that name.
            return GetParameterValue<T>(cmd.Parameters[parameterName]);
        }

        private static T GetParameterValue<T>(SqlParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            T returnObject;
            // A DBNull value, such as an output the procedure never set, becomes default(T): 0 for
            // int and null for reference types. Any other value is unboxed and must match T
            // exactly.
            if (parameter.Value == DBNull.Value)
            {
                returnObject = default(T); //it's value type return default value e.g. int result = default(int), it's reference type it returns null
            }
            else
            {
                returnObject = (T)parameter.Value;
            }

            return returnObject;
        }

        /// <summary>
        /// This is the length in seconds of the console connection-count window.
        /// </summary>
        private const int CountWindow = 30;
    }
}
