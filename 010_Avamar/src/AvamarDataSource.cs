using Selrifen;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Npgsql;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Avamar
{
    /// <summary>
    ///  Data Source for fetching data form Avamar DB
    /// </summary>
    /// 
    internal class AvamarDataSource : IBackupProductDataSource, IDisposable
    {
        #region Private Properties
        private readonly string TestConnectionSql = "SELECT 1 FROM v_activities_2 limit 1;";
        /// <summary>
        /// The two placeholders are filled with string.Format, so callers must pass values through
        /// EscapeSqlLiteral first; a bare quote in a server name would otherwise end the literal.
        /// </summary>
        private readonly string AgentVersionSql = "SELECT agent_version FROM v_clients_2 WHERE client_name = '{0}' or client_addr = '{1}'";
        private readonly string PluginVersionSql = "SELECT version  FROM v_plugins WHERE client_name = '{0}' LIMIT 1";
        private readonly string DbSchemaVersionSql = "SELECT version FROM v_compatibility WHERE component = 'db_schema_version';";
        #endregion

        #region Protected Properties
        /// <summary>
        /// Product data or connection properties
        /// </summary>
        protected AvamarProperties Properties { get; set; }

        /// <summary>
        /// Stores Product Version returned from Product
        /// </summary>
        protected string ProductVersion { get; set; }
        #endregion


        #region Private Properties
        private NpgsqlConnection Connection { get; set; }

        private bool disposed = false;
        #endregion


        #region Singleton Patern
        /// <summary>
        /// Get singleton instance of Data source
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        /// 
        public static AvamarDataSource GetInstance(AvamarProperties properties)
        {
            AvamarDataSource dataSource = null;
            // Any missing connection field returns null rather than throwing; callers must check
            // for null.
            if (properties != null
                && !string.IsNullOrEmpty(properties.Server)
                && !string.IsNullOrEmpty(properties.Port)
                && !string.IsNullOrEmpty(properties.Database)
                && !string.IsNullOrEmpty(properties.UserName))
            {
                // A null password becomes empty because the connection string builder later calls
                // Replace with it, and a null value would remove the placeholder instead of
                // filling it.
                if (properties.Password == null)
                {
                    //It is possible to not have a username and no password
                    properties.Password = string.Empty;
                }
                try
                {
                    dataSource = new AvamarDataSource(properties);
                }
                catch (Exception e)
                {
                    //log the exception
                    dataSource = null;
                    Logger.LogDomError("Error while connecting to Avamar data base:'{0}'", e.Message);
                }

            }

            return dataSource;
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="properties"></param>
        protected AvamarDataSource(AvamarProperties properties)
        {
            Logger.LogInfo("Initializing Avamar database connection.");
            Properties = properties;
            Connection = new NpgsqlConnection(this.ConnectionString);
            if (Connection == null)
            {
                throw new ApplicationException("Failed to create Avamar database connection");
            }
        }
        #endregion

        #region Avamar Specific

        protected string GetClientColumnName()
        {
            return Properties.UseDisplayClientName ? "display_name" : "client_name";
        }

        protected string GetClientColumnName2()
        {
            return Properties.UseDisplayClientName ?
                " CASE WHEN cl.client_name IS NOT NULL THEN cl.display_client_name ELSE ac.client_name END" :
                " ac.client_name";
        }
        #endregion

        #region ADO .Net Components

        /// <summary>
        /// connection string 
        /// </summary>
        private String ConnectionString
        {
            get
            {
                StringBuilder sb = new StringBuilder(string.Empty);

                //Build a connection string
                DefaultValueAttribute timeoutAttribute = ((ConnectionTimeouts)Properties.ConnectionTimeout).GetMemberInfo().GetCustomAttribute<DefaultValueAttribute>();
                if(timeoutAttribute == null)
                {
                    // An enum value with no DefaultValue attribute falls back to the enum's
                    // default member; if that member has none either, the line below throws.
                    timeoutAttribute = default(ConnectionTimeouts).GetMemberInfo().GetCustomAttribute<DefaultValueAttribute>();
                }
                // The timeout comes from the DefaultValue attribute on the enum member, not from
                // the enum's numeric value, and the same seconds value is used for both the
                // connect and the command timeout.
                int connectionTimeout = ((int?)timeoutAttribute.Value).Value;
                
                sb.Append("Server=").Append(Properties.Server).Append(";");
                sb.Append("Port=").Append(Properties.Port).Append(";");
                sb.Append("User Id=").Append(Properties.UserName).Append(";");
                // A fixed placeholder goes into the builder so the debug log below never shows the
                // real password; it is swapped in only for the returned string.
                sb.Append("Password=").Append("$$$$$$$$").Append(";");
                sb.Append("Database=").Append(Properties.Database).Append(";");
                sb.Append("Timeout=").Append(connectionTimeout).Append(";");
                sb.Append("CommandTimeout=").Append(connectionTimeout).Append(";");
                Logger.LogDebug("   Connection: {0}", sb);

                // Replace targets every occurrence, so a server, user or database value containing
                // the same placeholder text would also receive the password.
                return sb.Replace("$$$$$$$$", Properties.Password).ToString();
            }
        }

        private void OpenConnection()
        {
            // A null connection reaches the state check below and throws NullReferenceException.
            if (Connection != null && Connection.State != ConnectionState.Open)
                Connection.Open();

            if (Connection.State != ConnectionState.Open)
                Logger.LogError("Failed to open connection to Avamar database", new object[0]);
 
        }

        private void CloseConnection()
        {
            try
            {
                if (Connection != null && Connection.State != ConnectionState.Closed)
                    Connection.Close();
            }
            catch (Exception ex)
            {
                Logger.LogError("Connection close error:'{0}'", ex.Message);
            }
        }
        #endregion

        #region Avamar Utilities

        /// <summary>
        /// Convert .Net DateTime to SQL convertable Utc time
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public String DateTimeToUTCString(DateTime dateTime)
        {
            // Output is in UTC with no zone marker, e.g. 14:30 local at UTC+2 becomes "…
            // 12:30:00".
            return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Given a database row and DataColumn name, return a strongly typed DB result
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row">result of a database query</param>
        /// <param name="columnName">column in row to read</param>
        /// <returns>value read from the column</returns>

        public T GetDBValue<T>(DataRow row, string columnName) where T : new()
        {
            var value = row[columnName];

            if (value == DBNull.Value)
                return default(T);
            // The cast is a direct unboxing, so T must match the column's stored type exactly; an
            // int column read as long throws InvalidCastException.
            return (T)value;
        }
        /// <summary>
        /// Try to read a row from the database and place the value in result if the result was read successfully.
        /// </summary>
        /// <param name="row">row read from the database</param>
        /// <param name="columnName">name of the column to be read</param>
        /// <param name="result">[out] reference to string to obtain the database value</param>
        /// <returns>true if the database value was read successfully with a NON-DBNull value.</returns>
        public bool TryGetDBStringValue(DataRow row, string columnName, out string result)
        {
            result = null;
            if (row == null || string.IsNullOrEmpty(columnName))
                return false;
            if (!row.Table.Columns.Contains(columnName))
                return false;
            var value = row[columnName];
            if (value != DBNull.Value && value != null)
            {
                result = value.ToString();
                return true;
            }
            return false;
        }

        public string GetDBStringValue(DataRow row, string columnName)
        {
            var value = GetDBValue<object>(row, columnName);
            if (value == null)
                return null;
            return value.ToString();
        }

        public DateTime? GetDateTime(DataRow row, string columnName)
        {
            object value = GetDBValue<object>(row, columnName);
            DateTime? result = null;

            DateTime temp;
            // Values are turned to text and parsed back with the current culture, so a column
            // stored in another format yields null rather than an error.
            if (value != null && DateTime.TryParse(value.ToString(), out temp))
                result = temp;
            return result;
        }

        public long? ToLong(string str)
        {
            long? result = null;

            long temp;
            if (!String.IsNullOrEmpty(str) && Int64.TryParse(str, out temp))
                result = temp;

            return result;


        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling single quotes is the standard SQL escape inside a quoted literal.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region IBackupSource Members
        public DataSet GetResult(string sqlString, string captureTag, string captureName)
        {
            return ExecuteCapturedMethod(() => GetResultFromDB(sqlString), captureTag, captureName);
        }

        private DataSet GetResultFromDB(string sqlString)
        {
            if (string.IsNullOrEmpty(sqlString))
            {
                Logger.LogError("SQL is empty. No result from data source.");
                return null;
            }

            Logger.LogInfo("Running SQL:'{0}'", sqlString);

            DataSet dataSetRes = new DataSet();
            OpenConnection();
            // If the connection did not open, an empty DataSet with no tables is returned rather
            // than an exception, so callers see "no data" instead of a failure.
            if (Connection.State == ConnectionState.Open)
            {
                try
                {
                    NpgsqlDataAdapter adpt = new NpgsqlDataAdapter(sqlString, Connection);
                    adpt.Fill(dataSetRes);
                }
                catch (Exception e)
                {
                    Logger.LogDomError("Error while running SQL:{0}", e.Message);
                    // The error is logged and rethrown, so callers still receive the query
                    // failure.
                    throw;
                }
            }
            return dataSetRes;
        }

        private T  ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag, string captureName)
        {
            CaptureUtil util = CaptureUtil.Get(captureName);
            // In playback the database is never touched; the stored capture text is deserialized
            // into the same type that capturing serialized, so capture files only replay into the
            // same T.
            if (util.PlayingBack(tag))
            {
                string result = util.ReadPlayback(tag);
                return util.DataContractDeserializeObject<T>(result);
            }

            T ret = mapperFunc();

            // Capture is written only after the query succeeds; an exception from mapperFunc
            // leaves no capture entry for the tag.
            if(util.Capturing(tag))
            {
                util.WriteCapture(tag, util.DataContractSerializeObject(ret));
            }

            return ret;
        }
        
        public bool TestConnection()
        {
            Logger.LogInfo("Testing Connection To Avamar Database. Server:'{0}', DB:'{1}', Port:'{2}', Username:'{3}'", Properties.Server, Properties.Database, Properties.Port, Properties.UserName);
               
            bool result = false;

            // Minimal query - just to connect to Avamar Database
            string sqlString = TestConnectionSql;
           
            // "NoCapture" is passed as the capture name so connection tests are not recorded into
            // a real capture set.
            var dataSet = this.GetResult(sqlString, "TestConnectionTag", "NoCapture");
            // GetResultFromDB returns null on empty SQL, and that null would throw here; an open
            // connection with an empty table still counts as success because only the table count
            // is checked.
            if(  dataSet.Tables !=null && dataSet.Tables.Count > 0)
            {
                result = true;
            }

            return result;
        }
             
        // Get Product Version By pinging product DB server
        // This method will be called at application
        public string GetProductVersion(string captureName)
        {
            //get the IP address of the server, which is used in the first query
            ProductVersion = null;
            // The host is matched by name or by IP address because the clients view may hold
            // either.
            string clientIp = GetServerIpAddress();

            //get the agent version first
            string sqlString = string.Format(AgentVersionSql, EscapeSqlLiteral(Properties.Server), EscapeSqlLiteral(clientIp));
            var dataSet = this.GetResult(sqlString, "GetProductVersionTag", captureName);

            //if ({agent version} does exist)
            if (dataSetHasData(dataSet))
            {
                ProductVersion = dataSet.Tables[0].Rows[0]["agent_version"].ToString();
                return ProductVersion;
            }

            //else if ({plugin version} exists)
            dataSet = GetResult(string.Format(PluginVersionSql, EscapeSqlLiteral(Properties.Server)), "GetProductVersionTag", captureName);
            if (dataSetHasData(dataSet))
            {
                ProductVersion = dataSet.Tables[0].Rows[0]["version"].ToString();
                return ProductVersion;
            }

            //else if ({db schema version} exists)
            Logger.LogDomWarn("Avamar server doesn’t appear to be backed up");
            dataSet = this.GetResult(DbSchemaVersionSql, "GetProductVersionTag", captureName);
            if (dataSetHasData(dataSet))
            {
                ProductVersion = dataSet.Tables[0].Rows[0]["version"].ToString();
            }

            if (ProductVersion == null)
            {
                Logger.LogDomError(string.Format("Error found while getting product version"));
            }
            else
            {
                ProductVersion = $"DB schema {ProductVersion}";
            }
            //return version found
            return ProductVersion;
        }

        private bool dataSetHasData(DataSet ds)
        {
            if (ds == null) return false;
            if (ds.Tables == null) return false;
            if (ds.Tables.Count == 0) return false;
            if (ds.Tables[0] == null) return false;
            if (ds.Tables[0].Rows == null) return false;
            if (ds.Tables[0].Rows.Count == 0) return false;
            return true;
        }

        private string GetServerIpAddress()
        {
            string retIp = null;
            //return empty string if it is not network capture
            if (Properties.Capture == Selrifen.Capture.Capture.Playback) //File Capture  
                return string.Empty;

            //fetch the server IP address
            IPAddress[] addrs = Dns.GetHostAddresses(Properties.Server);
            // Only the first resolved address is used; with several addresses the order from Dns
            // decides which one is matched.
            foreach (IPAddress addr in addrs)
            {
                retIp = addr.ToString();
                break;
            }
            // When DNS returns no addresses the server name is queried again in the address
            // column. A failed lookup that throws is not caught here.
            return retIp ?? Properties.Server; // if the DNS fails we dont want to fail, so we just pass in the server name to query no matter what 
        }
        #endregion

        #region Dispose Pattern

        public void Dispose()
        {
            this.Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        ~AvamarDataSource()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return at once after the first.
            if (disposed)
            {
                return;
            }

            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // The connection is closed here; errors on close are logged, not thrown, so
                // disposal always completes.
                CloseConnection();
                Connection = null;
            }

            disposed = true;
        }
        #endregion

    }
}
