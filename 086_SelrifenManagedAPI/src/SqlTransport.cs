/*
 * Holds the settings for reaching a SQL Server database and turns them into an open SQLUtils
 * connection. SqlTransportParameters stores the raw values, substituting the backup server when
 * the SQL server name is "default". SqlTransport combines server and instance into one server
 * string and passes it, with database, user and password, to the SQLUtils constructor, which opens
 * the connection.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Selrifen.ManagedAPI
{
    public class SqlTransportParameters
    {
        public string BackupServerName { get; set; }
        public string SqlServerName { get; set; }
        public string SqlInstance { get; set; }
        public string SqlDatabaseName { get; set; }
        public string SqlUserName { get; set; }
        public string SqlPassword { get; set; }
        public Authentication DatabaseAuthentication { get; set; }

        public SqlTransportParameters(string backupServerName, string sqlServerName, string sqlInstance, string sqlDatabaseName, string sqlUserName, string sqlPassword, Authentication databaseAuthentication)
        {
            BackupServerName = backupServerName;
            // Only the exact lowercase text "default" triggers the substitution.
            if (sqlServerName == "default")
            {
                SqlServerName = backupServerName;
            }
            else
            {
                SqlServerName = sqlServerName;
            }
            SqlInstance = sqlInstance;
            SqlDatabaseName = sqlDatabaseName;
            SqlUserName = sqlUserName;
            SqlPassword = sqlPassword;
            DatabaseAuthentication = databaseAuthentication;
        }
    }

    /// <summary>
    /// Base class for sql transport classes
    /// </summary>
    public class SqlTransport
    {
        private SqlTransportParameters Parameters;
        private string _BackupServerName
        {
            get;
            set;
        }

        private SQLUtils SqlUtils { get; set; }

        /// <summary>
        /// Saving to database constructor
        /// </summary>
        public SqlTransport(SqlTransportParameters parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Used internally to get the connection to the database.
        /// </summary>
        /// <returns></returns>
        public SQLUtils GetDatabaseConnection(bool log = true, int? connectionTimeoutInSeconds = null)
        {
            // Returns the stored SQLUtils when one is set; otherwise logs the target unless log is
            // false, then opens a new connection.
            if (SqlUtils != null) { return SqlUtils; }

            if (log)
            {
                Logger.LogInfo("Transport SQL: Connecting to SQL database: {0} {1} as user {2}...", SqlFullServerName, Parameters.SqlDatabaseName, Parameters.SqlUserName);
            }

            return new SQLUtils(SqlFullServerName, Parameters.SqlDatabaseName, Parameters.SqlUserName, Parameters.SqlPassword, connectionTimeoutInSeconds);
        }

        private string SqlFullServerName
        {
            get
            {
                // An instance starting with a comma is a port and is appended directly, otherwise
                // it is a named instance after a backslash: server db1 with ",1433" gives
                // db1,1433, and with INST gives db1\INST.
                if (!string.IsNullOrEmpty(Parameters.SqlInstance))
                {
                    if (Parameters.SqlInstance.StartsWith(","))
                    {
                        return Parameters.SqlServerName + Parameters.SqlInstance;
                    }
                    else
                    {
                        return Parameters.SqlServerName + "\\" + Parameters.SqlInstance;
                    }
                }
                return Parameters.SqlServerName;
            }
        }

        static public void InitConnection(SqlTransportParameters parameters, int? connectionTimeoutInSeconds = null)
        {
            var transport = new SqlTransport(parameters);
            // A timeout is forwarded only when above 1 second; null, 0 or 1 takes the default
            // path, where GetConnectionString substitutes connectTimeout. A failure to connect
            // surfaces as the exception thrown by the SQLUtils constructor.
            if ((connectionTimeoutInSeconds != null) && (connectionTimeoutInSeconds.Value > 1))
            {
                transport.GetDatabaseConnection(connectionTimeoutInSeconds: connectionTimeoutInSeconds);
            }
            else
            {
                transport.GetDatabaseConnection();
            }
        }
    }
}
