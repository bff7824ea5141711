/*
 * Wraps one SQL Server connection, opened in the constructor and kept in Connection for the
 * object's lifetime, and runs administrative and query commands on it. Every command goes through
 * CreateCommand, which applies the static connectTimeout as its command timeout. Existence checks
 * pass values as NVarChar parameters and bracket-quote any identifier spliced into the text, and
 * the create and drop methods call those checks first, so repeating one after it has taken effect
 * does nothing. The static GetConnectionString assembles the connection string, and two static
 * helpers copy reader rows into lists of objects by property name.
 */
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.IO.Compression;
using System.Text;
using System.Threading;

namespace Selrifen.ManagedAPI
{
    public class SQLUtils
    {
        /// <summary>
        /// Exit codes of the SQL dump helpers (PellaRaSql.exe, PelveVelSql.exe); the plugins that
        /// start them turn 100 to 103 into the matching error.
        /// </summary>
        public enum ExitPoint
        {
            BadParameter = 87,
            AuthenticationFailed = 100,
            FailedToConnect = 101,
            ExecutePermissionDenied = 102,
            QueryTimeout = 103,
            UnknownFailure = 104
        }

        /// <summary>
        /// Shared by all instances: it is both the default Connect Timeout in GetConnectionString
        /// and the CommandTimeout of every command, in seconds, so changing it affects all later
        /// connections and commands.
        /// </summary>
        public static int connectTimeout = 7200;//~2 hours
        public string Username { get; set; }
        public string Password { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public SqlConnection Connection { get; private set; }
        /// <summary>
        /// Opens the connection immediately; a null or non-positive timeout falls back to
        /// connectTimeout. Any failure is rethrown as a plain Exception naming server, database and
        /// user, with the original kept as InnerException, so callers cannot catch SqlException
        /// directly.
        /// </summary>
        public SQLUtils(string serverName, string databaseName, string username, string password, int? connectionTimeoutInSeconds = null)
        {
            try
            {
                ServerName = serverName;
                DatabaseName = databaseName;
                Username = username;
                Password = password;

                string cs = GetConnectionString(ServerName, DatabaseName, username, password, connectionTimeoutInSeconds);

                Connection = new SqlConnection(cs);
                Connection.Open();
            }
            catch (SqlException ex)
            {
                throw new Exception(string.Format("Failed to open connection to SQL engine {0}, database {1} with username {2}.", serverName, databaseName, username), ex);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Unknown exception enountered while attempting to open connection to SQL engine {0}, database {1} with username {2}.",
                    serverName, databaseName, username), ex);
            }
        }

        # region Metadata/query

        public void ExecuteCommand(string commandText)
        {
            object dummy = null;
            Execute(commandText, false, ref dummy);
        }

        public object ExecuteScalarQuery(string commandText)
        {
            object result = null;
            Execute(commandText, true, ref result);
            return result;
        }

        /// <summary>
        /// Shared body of ExecuteCommand and ExecuteScalarQuery: scalarObject is written only for
        /// scalar queries, which is why ExecuteCommand can pass a throwaway variable.
        /// </summary>
        private void Execute(string commandText, bool scalarQuery, ref object scalarObject)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = commandText;
                if (scalarQuery)
                {
                    scalarObject = cmd.ExecuteScalar();
                }
                else
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private object ExecuteParameterizedQuery(string commandText, bool scalarQuery, params SqlParameter[] parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.Parameters.AddRange(parameters);
                if (scalarQuery)
                {
                    return cmd.ExecuteScalar();
                }
                cmd.ExecuteNonQuery();
                return null;
            }
        }

        private static SqlParameter CreateParameter(string name, string value)
        {
            // Typed as NVarChar so names compare as Unicode text; a null value is sent as DBNull,
            // so the equality test in the query matches no row.
            return new SqlParameter(name, SqlDbType.NVarChar) { Value = (object)value ?? DBNull.Value };
        }

        private static string QuoteIdentifier(string name)
        {
            // Brackets a name and doubles any closing bracket, so "a]b" becomes "[a]]b]" and null
            // becomes "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        public bool DatabaseExists(string dbName)
        {
            try
            {
                // Any count above zero means the database exists. A SqlException, such as a
                // permission error, is logged and reported as false.
                return (Convert.ToInt32(ExecuteParameterizedQuery("SELECT COUNT(*) FROM master..sysdatabases WHERE name = @name", true, CreateParameter("@name", dbName))) == 0) ? false : true;
            }
            catch (SqlException ex)
            {
                Logger.LogDebug(ex.ToString());//ignore, just cant do it
                return false;
            }
        }

        public bool TableExists(string tabName)
        {
            return TableExists(this.DatabaseName, tabName);
        }

        public bool TableExists(string dbname, string tabName)
        {
            try
            {
                if (!DatabaseExists(dbname)) { return false; }
                // The database name is part of a three-part name and can't be a parameter, so it
                // is bracket-quoted; the table is matched by name alone, in any schema.
                return Convert.ToInt32(ExecuteParameterizedQuery(string.Format("SELECT COUNT(*) FROM {0}.INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tabName", QuoteIdentifier(dbname)), true, CreateParameter("@tabName", tabName))) == 0 ? false : true;
            }
            catch (SqlException ex)
            {
                Logger.LogDebug(ex.ToString());//ignore, just cant do it
                return false;
            }
        }

        public bool ColumnExists(string dbname, string tabName, string column)
        {
            try
            {
                if (!DatabaseExists(dbname)) { return false; }
                string query = string.Format(@"SELECT COUNT(*) FROM {0}.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG=@dbname AND 
                            TABLE_NAME=@tabName AND COLUMN_NAME=@column", QuoteIdentifier(dbname));
                return Convert.ToInt32(ExecuteParameterizedQuery(query, true, CreateParameter("@dbname", dbname), CreateParameter("@tabName", tabName), CreateParameter("@column", column))) == 0 ? false : true;
            }
            catch (SqlException ex)
            {
                Logger.LogDebug(ex.ToString());//ignore, just cant do it
                return false;
            }
        }

        public bool LinkedServerExists(string linkedServer)
        {
            // server_id 0 is the local server's own row in sys.servers, so only linked or remote
            // servers count. Unlike the other checks, a SqlException propagates to the caller.
            return Convert.ToInt32(ExecuteParameterizedQuery("SELECT COUNT(*) FROM master.sys.servers srv WHERE srv.server_id != 0 AND srv.name = @linkedServer", true, CreateParameter("@linkedServer", linkedServer))) == 0 ? false : true;
        }

        /// <summary>
        /// Existence is checked in DatabaseName while the unqualified DROP runs in the connection's
        /// current database; both name the same catalog as long as the connection stays in
        /// DatabaseName.
        /// </summary>
        public void DropTable(string tabName)
        {
            if (TableExists(tabName))
            {
                ExecuteCommand(string.Format("DROP TABLE {0}", QuoteIdentifier(tabName)));
            }
        }

        public void TruncateTable(string tabName)
        {
            if (TableExists(tabName))
            {
                ExecuteCommand(string.Format("TRUNCATE TABLE {0}", QuoteIdentifier(tabName)));
            }
        }

        public void CreateDatabase(string dbName)
        {
            if (DatabaseExists(dbName))
            {
                return;
            }
            ExecuteCommand("CREATE DATABASE " + QuoteIdentifier(dbName));
        }

        public void DropDatabase(string dbName)
        {
            if (!DatabaseExists(dbName))
            {
                return;
            }
            // Single-user mode with immediate rollback ends other sessions' transactions and
            // disconnects them, which DROP DATABASE needs because it fails while the database is
            // in use.
            ExecuteCommand(@"ALTER DATABASE " + QuoteIdentifier(dbName) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
            ExecuteCommand("DROP DATABASE " + QuoteIdentifier(dbName));
        }

        /// <summary>
        /// Drops and then creates, leaving an empty database under the same name; the drop must
        /// come first or CreateDatabase would find the database and return.
        /// </summary>
        public void RecreateDatabase(string dbName)
        {
            DropDatabase(dbName);
            CreateDatabase(dbName);
        }

        /// <summary>
        /// Creates and sets the logins for a linked server
        /// </summary>
        /// <param name="linkedServer"></param>
        public void CreateLinkedServer(string linkedServer)
        {
            if (LinkedServerExists(linkedServer))
            {
                return;
            }
            var sql = "EXEC sp_addlinkedserver @server = @linkedServer, @srvproduct=N'SQL Server'; EXEC sp_addlinkedsrvlogin @rmtsrvname=@linkedServer,@useself=N'True',@locallogin=@localLogin,@rmtuser=NULL,@rmtpassword=NULL";
            ExecuteParameterizedQuery(sql, false, CreateParameter("@linkedServer", linkedServer),
                CreateParameter("@localLogin", Environment.UserDomainName + "\\" + Environment.UserName));
        }

        /// <summary>
        /// Deletes the logins and linked server
        /// </summary>
        /// <param name="linkedServer"></param>
        public void DropLinkedServer(string linkedServer)
        {
            if (!LinkedServerExists(linkedServer))
            {
                return;
            }
            // 'droplogins' also removes the login mappings, without which sp_dropserver refuses to
            // drop a server that still has them.
            ExecuteParameterizedQuery("EXEC sp_dropserver @server=@linkedServer, @droplogins='droplogins'", false, CreateParameter("@linkedServer", linkedServer));
        }

        /// <summary>
        /// Deletes and creates a linked server with the given name
        /// </summary>
        /// <param name="linkedServer"></param>
        public void RecreateLinkedServer(string linkedServer)
        {
            DropLinkedServer(linkedServer);
            CreateLinkedServer(linkedServer);
        }

        /// <summary>
        /// Dictionary keys are used verbatim as parameter names, AddWithValue infers each type from
        /// its value, and null values are sent as DBNull.
        /// </summary>
        public void ExecuteStoredProcedure(string storedProcedureName, Dictionary<string, object> parameterNameValuePairs)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = storedProcedureName;

                foreach (KeyValuePair<string, object> kvp in parameterNameValuePairs)
                {
                    cmd.Parameters.AddWithValue(kvp.Key, kvp.Value ?? DBNull.Value);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A server already starting with "Server=" is copied as is, and an empty username or
        /// password switches to Windows integrated security. For server srv, database db, no
        /// credentials and no timeout the result is Server=srv;Initial Catalog=db;Integrated
        /// Security=SSPI;Packet Size=4096;Pooling=False;Connect Timeout=7200;
        /// </summary>
        public static string GetConnectionString(string server, string db, string username, string password, int? timeoutInSeconds = null)
        {
            if ((timeoutInSeconds == null) || (timeoutInSeconds.Value < 1))
            {
                timeoutInSeconds = connectTimeout;
            }

            var cs = new StringBuilder(512);
            if (server.StartsWith("Server="))
            {
                cs.Append(server);
            }
            else
            {
                cs.Append("Server=").Append(server).Append(";");
            }
            cs.Append("Initial Catalog=").Append(db).Append(";");
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                cs.Append("Integrated Security=SSPI;");
            }
            else
            {
                cs.Append("User ID=").Append(username).Append(";");
                var normalizedPwd = NormalizePassword(password);
                cs.Append("Password=").Append(normalizedPwd).Append(";");
            }
            // With pooling off every SQLUtils opens its own physical connection, and closing it
            // ends that session.
            cs.Append("Packet Size=4096;Pooling=False;Connect Timeout=")
                .Append(timeoutInSeconds)
                .Append(";");

            return cs.ToString();
        }

        /// <summary>
        /// Lets SqlConnectionStringBuilder escape the password as a connection-string value and
        /// strips the key, so a password such as a;b comes back quoted as "a;b" and cannot split
        /// the string; if the builder output is blank the raw password is used.
        /// </summary>
        private static string NormalizePassword(string password)
        {
            string dummyPwd = password;
            var sb = new SqlConnectionStringBuilder { Password = password };
            string normalizedPwd = sb.ToString();
            if (!string.IsNullOrWhiteSpace(normalizedPwd))
            {
                dummyPwd = normalizedPwd.Replace("Password=", string.Empty);
            }
            return dummyPwd;
        }

        #endregion metadata/query

        #region IO

        # region output (saving as .sql of csv)

        /// <summary>
        /// Every command runs on the shared Connection, which must still be open.
        /// </summary>
        public SqlCommand CreateCommand()
        {

            SqlCommand command = Connection.CreateCommand();
            command.CommandTimeout = connectTimeout;
            return command;
        }

        #endregion
        #region input

        /// <summary>
        /// Creates one T per row through its parameterless constructor and reads, for every public
        /// property, the column of the same name, so each property needs a matching column or the
        /// reader's name lookup fails. Values are assigned without conversion, and DBNull leaves
        /// the property at its default.
        /// </summary>
        public static List<T> DataReaderMapToList<T>(DbDataReader dataReader)
        {
            List<T> list = new List<T>();
            while (dataReader.Read())
            {
                T item = Activator.CreateInstance<T>();
                foreach (PropertyInfo prop in item.GetType().GetProperties())
                {
                    if (!object.Equals(dataReader[prop.Name], DBNull.Value))
                    {
                        prop.SetValue(item, dataReader[prop.Name], null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// Same mapping as DataReaderMapToList, but converts each value to the property type after
        /// unwrapping Nullable&lt;T&gt;: an Int64 cell of 5 for an int? property goes through
        /// Convert.ChangeType to Int32 5.
        /// </summary>
        public static List<T> DataReaderMapToListWithConvert<T>(DbDataReader dataReader)
        {
            List<T> list = new List<T>();
            while (dataReader.Read())
            {
                T item = Activator.CreateInstance<T>();
                foreach (PropertyInfo prop in item.GetType().GetProperties())
                {
                    if (!object.Equals(dataReader[prop.Name], DBNull.Value))
                    {
                        var propType = prop.PropertyType;
                        var t = IsNullableType(propType) ? Nullable.GetUnderlyingType(propType) : propType;
                        object safeValue = null;
                        // String properties take the value's ToString result, so a number or date
                        // is stored as text.
                        if (t.Name == "String")
                        {
                            safeValue = dataReader[prop.Name].ToString();
                        }
                        else if ((dataReader.GetType() == typeof(System.Data.SQLite.SQLiteDataReader)) &&
                            (t == typeof(DateTime)))
                        {
                            // For an SQLite reader the cell's text form is parsed with this exact
                            // invariant format, month first and milliseconds required; text in any
                            // other layout throws FormatException.
                            safeValue = DateTime.ParseExact(dataReader[prop.Name].ToString(), "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture); ;
                        }
                        else
                        {
                            safeValue = Convert.ChangeType(dataReader[prop.Name], t);
                        }
                        prop.SetValue(item, safeValue, null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
        private static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }
    }

    #endregion
    #endregion
}
