/*
 * Wraps an Npgsql connection to a PostgreSQL database and turns query results into typed values.
 * GetInstance checks the connection parameters and builds the data source, whose constructor
 * assembles a connection string with the password escaped by Npgsql's own builder. GetResult opens
 * the connection on demand and fills a DataSet, and TestConnection runs a one-row probe through
 * it. The DataRow helpers map DBNull to null or to default values, and Dispose closes the
 * connection and drops it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Reflection;
using System.Text;

using Npgsql;

using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;


namespace Veeam
{
    /// <summary>
    /// Connection settings as entered. GetInstance requires Server, Database and UserName to be
    /// non-empty and Port to be above zero, and it turns a null Password into an empty one.
    /// </summary>
    class VeeamPostgreSqlParameters
    {
        public string Server { get; set; }
        public int Port { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// An enum member whose DefaultValue attribute supplies the timeout written into the
        /// connection string.
        /// </summary>
        public ConnectionTimeouts ConnectionTimeout { get; set; }
    }
    class VeeamPostgreSqlDataSource
    {
        protected VeeamPostgreSqlParameters Properties { get; set; }
        public NpgsqlConnection Connection { get; set; }
        /// <summary>
        /// Only whether the query runs matters: a table with zero rows still counts as success.
        /// </summary>
        private readonly string TestConnectionSql = "SELECT 1 FROM bobjects limit 1;";
        private string GetServerIpAddress()
        {
            string ipAddress = null;
            IPAddress[] ips = Dns.GetHostAddresses(Properties.Server);
            foreach (IPAddress ip in ips)
            {
                ipAddress = ip.ToString();
                break;
            }
            return ipAddress ?? Properties.Server;
        }
        public string Database { get { return Properties.Database; } }
        public string Server { get { return Properties.Server; } }
        public int Port { get { return Properties.Port; } }
        public string UserName { get { return Properties.UserName; } }
        /// <summary>
        /// Returns null rather than throwing when a required setting is missing or building the
        /// connection fails; the error is logged in the latter case.
        /// </summary>
        public static VeeamPostgreSqlDataSource GetInstance(VeeamPostgreSqlParameters properties)
        {
            VeeamPostgreSqlDataSource vdb = null;
            if (properties != null && !string.IsNullOrEmpty(properties.Server) && properties.Port > 0 && !string.IsNullOrEmpty(properties.Database) && !string.IsNullOrEmpty(properties.UserName))
            {
                // This writes into the caller's parameter object, so the caller sees the empty
                // password afterwards.
                if (properties.Password == null)
                {
                    properties.Password = string.Empty;
                }
                try
                {
                    vdb = new VeeamPostgreSqlDataSource(properties);
                }
                catch (Exception e)
                {
                    vdb = default;
                    Logger.LogDomError("Error while connecting to Veeam PostgreSQL data base:'{0}'", e.Message);
                }

            }
            return vdb;
        }
        /// <summary>
        /// The connection is created but not opened here; OpenConnection or GetResult opens it
        /// later.
        /// </summary>
        protected VeeamPostgreSqlDataSource(VeeamPostgreSqlParameters properties)
        {
            Logger.LogInfo("Initializing Veeam PostgreSQL database connection.");
            this.Properties = properties; 
            Connection = new NpgsqlConnection(ConnectionString);
            if (Connection == null)
            {
                throw new ApplicationException("Failed to create Veeam PostgreSQL database connection");
            }
        }
        private string ConnectionString
        {
            get
            {
                StringBuilder connectionTimeoutBuilder = new StringBuilder(string.Empty);
                // Timeout comes from the DefaultValue attribute on the enum member, falling back
                // to timeout_Default's attribute; the value must be an int or the cast throws.
                DefaultValueAttribute defaultValueAttribute = Properties.ConnectionTimeout.GetMemberInfo().GetCustomAttribute<DefaultValueAttribute>();
                if (defaultValueAttribute == null)
                {
                    defaultValueAttribute = ConnectionTimeouts.timeout_Default.GetMemberInfo().GetCustomAttribute<DefaultValueAttribute>();
                }
                int connectionTimeoutValue = (int)defaultValueAttribute.Value;
                connectionTimeoutBuilder.Append("Server=").Append(Properties.Server).Append(";");
                connectionTimeoutBuilder.Append("Port=").Append(Properties.Port).Append(";");
                connectionTimeoutBuilder.Append("User Id=").Append(Properties.UserName).Append(";");
                // The placeholder keeps the real password out of the debug log written below; it
                // is replaced only after logging.
                connectionTimeoutBuilder.Append("Password=").Append("$$$$$$$$").Append(";");
                connectionTimeoutBuilder.Append("Database=").Append(Properties.Database).Append(";");
                // The same value sets both the connect timeout and the command timeout, e.g. an
                // attribute value of 30 gives Timeout=30;CommandTimeout=30;.
                connectionTimeoutBuilder.Append("Timeout=").Append(connectionTimeoutValue).Append(";");
                connectionTimeoutBuilder.Append("CommandTimeout=").Append(connectionTimeoutValue).Append(";");

                Logger.LogDebug("   Connection: {0}", connectionTimeoutBuilder);
                string normalizedPassword = NormalizePassword(Properties.Password);
                return connectionTimeoutBuilder.Replace("$$$$$$$$", normalizedPassword).ToString();
            }
        }

        private static string NormalizePassword(string password)
        {
            string normalizedPassword = password;

            //Getting password previusly normalized (escaped) from NpgsqlConnectionStringBuilder class
            //e.g.: Password  = p"a|^ss=w.rd (raw string from file) --> Password=p"a|^ss=w.rd (normalized string. 'ToString()' method was called internally by NpgsqlConnectionStringBuilder.)
            string passwordEscapedViaNpgsql = new NpgsqlConnectionStringBuilder { Password = password }.ToString();
            // If the builder produced nothing usable, the raw password is kept. Otherwise the
            // Password= key is stripped, leaving Npgsql's quoted or escaped form for splicing into
            // the connection string.
            if (!string.IsNullOrWhiteSpace(passwordEscapedViaNpgsql))
            {
                normalizedPassword = passwordEscapedViaNpgsql.Replace("Password=", string.Empty);
            }
            return normalizedPassword;
        }

        /// <summary>
        /// Opens only when the connection is not already open. A connection still not open
        /// afterwards is logged, not thrown, so callers must check State themselves, as GetResult
        /// does.
        /// </summary>
        public void OpenConnection()
        {
            if (Connection != null && Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
            if (Connection.State != ConnectionState.Open)
            {
                Logger.LogError("Failed to open connection to Veeam PostgreSQL database");
            }
        }
        /// <summary>
        /// Close errors are logged and swallowed so Dispose can finish.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                {
                    Connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Connection close error:'{0}'", ex.Message);
            }
        }
        /// <summary>
        /// Converts to UTC first, treating an Unspecified kind as local time, then formats to whole
        /// seconds with no zone marker, so the text alone does not say it is UTC.
        /// </summary>
        public string DateTimeToUTCString(DateTime dateTime)
        {
            return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }
        /// <summary>
        /// DBNull becomes default(T). Any other value is cast directly, so the stored type must
        /// match T exactly; e.g. an int column read as long throws InvalidCastException.
        /// </summary>
        public T GetDBValue<T>(DataRow row, string columnName) where T : new()
        {
            object obj = row[columnName];
            return obj == DBNull.Value ? default(T) : (T)obj;
        }
        /// <summary>
        /// Null for DBNull, otherwise the value's text form.
        /// </summary>
        public string GetDBStringValue(DataRow row, string columnName)
        {
            object obj = GetDBValue<object>(row, columnName);
            return obj == null ? null : obj.ToString();
        }
        /// <summary>
        /// The value is turned into text and parsed back with the current culture; DBNull or
        /// unparsable text gives null.
        /// </summary>
        public DateTime? GetDateTime(DataRow row, string columnName)
        {
            object obj = GetDBValue<object>(row, columnName);
            DateTime? returnValue = null;

            if (obj != null && DateTime.TryParse(obj.ToString(), out DateTime dt))
            {
                returnValue = dt;
            }
            return returnValue;
        }
        /// <summary>
        /// E.g. "42" gives 42, while "4.2", an empty string or a number beyond long range gives
        /// null.
        /// </summary>
        public long? ToLong(string str)
        {
            long? returnValue = null;
            if (!string.IsNullOrEmpty(str) && long.TryParse(str, out long o))
            {
                returnValue = o;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns null for empty SQL and an empty DataSet with no tables when the connection does
        /// not open. When the query fails, it logs and rethrows. Fill adds one table per result
        /// set.
        /// </summary>
        public DataSet GetResult(string sqlString)
        {
            if (string.IsNullOrEmpty(sqlString))
            {
                Logger.LogError("SQL is empty. No result from data source.");
                return null;
            }
            Logger.LogInfo("Running SQL:'{0}'", sqlString);
            DataSet ds = new DataSet();
            OpenConnection();
            if (Connection.State == ConnectionState.Open)
            {
                try
                {
                    new NpgsqlDataAdapter(sqlString, Connection).Fill(ds);
                }
                catch (Exception e)
                {
                    Logger.LogDomError("Error while running SQL:{0}", e.Message);
                    throw; // exception is logged, so not to make us look like an error reported in the collector.log file.
                }
            }
            return ds;
        }
        /// <summary>
        /// The command is bound to Connection but does not open it, so OpenConnection must run
        /// before the command executes.
        /// </summary>
        internal NpgsqlCommand CreateCommand()
        {
            return Connection.CreateCommand();
        }

        /// <summary>
        /// Tables.Count is above zero once the probe query runs, even with no rows; a failing query
        /// throws out of GetResult instead of returning false.
        /// </summary>
        public bool TestConnection()
        {
            Logger.LogInfo("Testing Connection To Veeam PostgreSQL Database. Server:'{0}', DB:'{1}', Port:'{2}', Username:'{3}'", Properties.Server, Properties.Database, Properties.Port, Properties.UserName);
            bool ranOk = false;
            DataSet ds = GetResult(TestConnectionSql);
            if (((ds.Tables != null) && (ds.Tables.Count > 0)))
            {
                ranOk = true;
            }
            return ranOk;
        }
        private bool dataSetHasData(DataSet ds)
        {
            return (((ds != null))
                        && ds.Tables != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0] != null
                        && ds.Tables[0].Rows != null
                        && ds.Tables[0].Rows.Count > 0);
        }
        #region IDisposable Support
        /// <summary>
        /// Makes a second Dispose do nothing.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Only an explicit Dispose closes and drops the connection. From the finalizer, disposing
        /// is false and only the flag is set, leaving the managed connection alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    CloseConnection();
                    Connection = null;
                }
                disposed = true;
            }
        }
        ~VeeamPostgreSqlDataSource()
        {
            Dispose(false);
        }
        #endregion
    }
}
