/*
 * Runs a configured query against Microsoft SQL Server and returns its result sets as a DataSet.
 * ImpersonateAndQueryMsSqlCmdb is the entry point: it reads settings from CmdbServerProperties and
 * runs the work inside an Impersonation scope. There it builds a CmdbSql, whose constructor
 * obtains a connection through SqlTransport, and calls GetCmdbData unless in test mode. The
 * connection is disposed in a finally block, and errors are logged and rethrown unchanged.
 */
using Selrifen.ManagedAPI;
using Cmdb;
using Microsoft.Win32.SafeHandles;
using System;
using System.Data;
using System.Data.SqlClient;

namespace MssqlDataSource
{
    public class CmdbSql
    {
        private SQLUtils Sql;
        private string SQLServerName { get; set; }
        private string SQLInstance { get; set; }
        private string Server { get; set; }
        private TimeZoneInfo TimeZone { get; set; }
        private string SqlCommand { get; set; }

        private string User;
        private string Pwd;

        /// <summary>
        /// Examples: server "db01" with instance "SQLEXPRESS" gives "db01\SQLEXPRESS", with
        /// instance ",1433" gives "db01,1433", and with an empty instance gives "db01".
        /// </summary>
        public string CmdbSqlInstance
        {
            get
            {
                if (!string.IsNullOrEmpty(this.SQLInstance))
                {
                    if (!this.SQLInstance.StartsWith(","))
                    {
                        //Named instance
                        return this.SQLServerName + @"\" + this.SQLInstance;
                    }
                    else
                    {
                        //Default instance with custom port - it requires host/server to prevent error. (“, 3368” is not a supported server name syntax.)
                        return this.SQLServerName + this.SQLInstance;
                    }
                }
                else
                {
                    //Unnamed(Default) instance
                    return this.SQLServerName;
                }
            }
        }


        /// <summary>
        /// The connection is requested at construction, so every CmdbSql holds one from the start,
        /// and the caller owns its disposal.
        /// </summary>
        public CmdbSql(string server, string sqlServer, string sqlInstance, string sqlDatabase,
                        string user, string pwd, Authentication databaseAuthentication, TimeZoneInfo timeZone, string sqlCommand)
        {
            TimeZone = timeZone;
            Server = server;
            SQLInstance = sqlInstance;
            SQLServerName = sqlServer;
            User = user;
            Pwd = pwd;
            SqlCommand = sqlCommand;

            SqlTransportParameters transportParameters = new SqlTransportParameters(server, sqlServer, sqlInstance, sqlDatabase, user, pwd, databaseAuthentication);
            SqlTransport transport = new SqlTransport(transportParameters);
            Sql = transport.GetDatabaseConnection(false, null);                       
        }


        /// <summary>
        /// ToUniversalTime treats a value of Unspecified kind as local time before converting, and
        /// the result carries no zone marker.
        /// </summary>
        private string DateTimeToUTCString(DateTime dateTime)
        {
            return dateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Formats the value as given, with no time-zone conversion.
        /// </summary>
        private string DateTimeToSqlString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Get CMDB Data
        /// </summary>
        private DataSet GetCmdbData()
        {
            int count = 0;
            Logger.LogInfo("CMDB: Running CMDB query...");
            DataSet dataSet = new DataSet();
            using (SqlCommand command = Sql.CreateCommand())
            {
                command.CommandText = SqlCommand;
                Logger.LogInfo("CMDB executing MSSQL query:{0}", command.CommandText);
                
                // A query can return several result sets; DataTable.Load consumes the current one
                // and moves to the next, closing the reader after the last, so the loop ends with
                // one table per result set.
                SqlDataReader reader = command.ExecuteReader();
                while (!reader.IsClosed)
                {
                    count++;
                    DataTable dataTable = dataSet.Tables.Add();
                    dataTable.Load(reader);
                }
            }
            Logger.LogDomInfo("CMDB: {0} rows", count);
            
            return dataSet;
        }
                        
        public static DataSet ImpersonateAndQueryMsSqlCmdb(
                string server,
                TimeZoneInfo timeZone,
                CmdbServerProperties serverProperties,
                bool testConnection = false
            )
        {
            Authentication databaseAuthentication = serverProperties.DatabaseAuthentication;

            string username = serverProperties.UserName;
            string password = serverProperties.Password;
            string sqlServer = serverProperties.SQLServerName;
            string sqlInstance = serverProperties.SQLInstance;
            string sqlCommand = serverProperties.SQLQueryString;
            string sqlDatabase = serverProperties.SQLDatabase;

            DataSet resultDs = null;
            try
            {
                // The Windows flag tells Impersonation whether to act as the given account; the
                // lambda runs inside that scope.
                new Impersonation(username, password, (databaseAuthentication == Authentication.Windows), () =>
                {

                    // clear creds to avoid sql login
                    if (databaseAuthentication == Authentication.Windows)
                        password = username = "";

                    // Built inside the lambda so the connection is made under the impersonated
                    // identity when Windows authentication is used.
                    CmdbSql cmdbSql = new CmdbSql(server, sqlServer, sqlInstance, sqlDatabase, username, password, databaseAuthentication, timeZone, sqlCommand);
                    try
                    {
                        if (!testConnection)
                        {
                            resultDs = cmdbSql.GetCmdbData();
                        }
                    }
                    finally
                    {
                        // Runs even when GetCmdbData throws; in test mode, building and disposing
                        // this connection is the entire check.
                        cmdbSql.Sql.Connection.Dispose();
                    }
                });
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is logged, and the bare
                // throw keeps the original stack for the caller.
                Logger.LogDomInfo("Cmdb MSSQL failed: " + ex.ToString());
                throw;
            }

            // Still null in test mode, because GetCmdbData is skipped.
            return resultDs;
        }
    }
}
