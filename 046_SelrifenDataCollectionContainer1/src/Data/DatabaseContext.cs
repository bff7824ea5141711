/*
 * Builds database connections, choosing by configuration between a REST-backed adapter and a
 * direct SQL Server adapter. CreateConnection reads IsRemoteDataCollection on every call and
 * returns a new adapter each time, handing it the loggers and file parser injected once in the
 * constructor. The SQL path builds a connection string from ServerName, Instance, DatabaseName and
 * DbAuthType, and adds the user name and password (decrypted if encrypted) only when Windows
 * authentication is off. Connection details are logged once per process through a static flag that
 * all instances share.
 */
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Infra.ExtensionMethods;
using Selrifen.DataCollection.Core.Domain;
using Selrifen.DataCollection.Core.Infra.Data;
using System.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Container1.Infra.Data
{
    public class DatabaseContext:IContainer1DatabaseContext
    {
        #region Fields
        /// <summary>
        /// Static, so it is shared by every DatabaseContext instance: after the first SQL
        /// connection is built anywhere in the process, no later one logs its details.
        /// </summary>
        private static bool _hasLogged;
        private readonly IConfiguration _configuration;
        private readonly ILogger<DatabaseContext> _logger;
        private readonly ILogger<RestSqlDatabaseConnectionAdapter> _restSqlDatabaseConnectionAdapterLogger;
        private readonly ILogger<SqlDatabaseConnectionAdapter>  _sqlDatabaseConnectionAdapterLogger;
        private readonly IRestSqlFileParser _fileMapper;
        #endregion

        #region Constructor
        public DatabaseContext(IConfiguration configuration,
        ILogger<DatabaseContext> logger,
        ILogger<RestSqlDatabaseConnectionAdapter> restSqlDatabaseConnectionAdapterLogger,
        ILogger<SqlDatabaseConnectionAdapter> sqlDatabaseConnectionAdapterLogger, IRestSqlFileParser fileMapper)

        {
            _configuration = configuration;
            _logger = logger;
            _restSqlDatabaseConnectionAdapterLogger = restSqlDatabaseConnectionAdapterLogger;
            _sqlDatabaseConnectionAdapterLogger = sqlDatabaseConnectionAdapterLogger;
            _fileMapper = fileMapper;
        }
        #endregion

        #region Public Methods
        public IDatabaseConnection CreateConnection()
        {
            IDatabaseConnection connection;
            // A missing or empty key reads as false, so the direct SQL adapter is the default.
            if (_configuration.GetValue<bool>("IsRemoteDataCollection"))
            {
                connection = CreateRestSqlDatabaseConnectionAdapter();
            }
            else
            {
                connection = CreateSqlDatabaseConnectionAdapter();
            }

            return connection;
        }
        #endregion

        #region Private Methods
        private IDatabaseConnection CreateRestSqlDatabaseConnectionAdapter()
        {
            // No connection string is built on this path; the REST adapter receives only its
            // logger and the file parser.
            IDatabaseConnection connection = new RestSqlDatabaseConnectionAdapter(_restSqlDatabaseConnectionAdapterLogger, _fileMapper);
            return connection;
        }

        private IDatabaseConnection CreateSqlDatabaseConnectionAdapter()
        {
            string databaseProvider = _configuration["DatabaseProvider"];
            string serverName = _configuration["ServerName"];
            string dbName = _configuration["DatabaseName"];
            string instanceName = _configuration["Instance"];
            string userName = string.Empty;
            string userPassword = string.Empty;
            var isUsingWindowsAuth = _configuration.IsUsingWindowsAuthentication();
            //change server name / instance name format
            if (!string.IsNullOrEmpty(instanceName) && !string.Equals(instanceName, "default", StringComparison.InvariantCultureIgnoreCase))
            {
                // Example: ServerName "db01" with Instance "SQL2019" becomes "db01\SQL2019". An
                // empty Instance, or "Default" in any letter case, leaves "db01" unchanged, which
                // targets the default instance.
                serverName = serverName + @"\" + instanceName;
            }
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            sqlConnectionStringBuilder.DataSource = serverName;
            sqlConnectionStringBuilder.InitialCatalog = dbName;
            // When true, no user ID or password is set, and userName stays empty for the log line
            // below.
            sqlConnectionStringBuilder.IntegratedSecurity = isUsingWindowsAuth;
            if(isUsingWindowsAuth==false)
            {
                userName = _configuration["UserName"]; 
                userPassword = _configuration["UserPassword"];
                //check if password is encrypted
                if (Encryption.IsEncrypted(userPassword))
                {
                    // Only values that are recognised as encrypted are decrypted; a plain-text
                    // password goes into the builder exactly as configured.
                    userPassword = Encryption.DecryptPassword(userPassword);
                }
                sqlConnectionStringBuilder.UserID = userName;
                sqlConnectionStringBuilder.Password = userPassword;

            }
            if (!_hasLogged)
            {
                // The password is never logged. The instance is logged on its own, while
                // serverName already includes it when a named instance was appended.
                _logger.LogTrace(
                    "Connecting to Database using {provider} provider\n\tServer Name: {serverName}\n\tInstance Name: {instanceName}\n\tUser Name: {userName}\n\tDB Name: {databaseName}",
                    databaseProvider, serverName, instanceName, userName, dbName);
                _hasLogged = true;
            }
            // The builder escapes each value into the connection string. The SqlConnection is
            // created closed; callers open it.
            IDatabaseConnection connection = new SqlDatabaseConnectionAdapter(new SqlConnection(sqlConnectionStringBuilder.ToString()),_sqlDatabaseConnectionAdapterLogger);
            return connection;
        }
        #endregion

        
    }
}
