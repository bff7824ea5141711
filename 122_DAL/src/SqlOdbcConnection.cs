/*
 * Builds SQL Server ODBC connection strings from ConnectionProperties and wraps a new
 * System.Data.Odbc connection in the DAL OdbcConnection type. The driver is fixed when the object
 * is constructed.
 */
using System.Data.Odbc;
using System.Linq;
using System.Text;

namespace DAL
{
    /// <summary>
    /// SQL implementation of OdbConnection class 
    /// </summary>
    public class SqlOdbcConnection : IOdbcConnection
    {
        readonly string defaultDriver = "{SQL Server Native Client 11.0}";
        private readonly string dbDriver;
        /// <summary>
        /// ctor
        /// </summary>
        public SqlOdbcConnection(string driver = null)
        {
            // A null or empty driver argument falls back to the default driver.
            if (string.IsNullOrEmpty(driver))
            {
                driver = defaultDriver;
            }
            dbDriver = driver;
        }

        public OdbcConnection GetOdbcConnection(string connectionString)
        {
            return new OdbcConnection(new System.Data.Odbc.OdbcConnection(connectionString));
        }


        public string GetConnectionString(ConnectionProperties connectionProperties)
        {
            StringBuilder connectionString = new StringBuilder();
            connectionString.Append("Driver=" + dbDriver + ";");
            connectionString.Append(string.Format("Server={0};Database={1}", connectionProperties.Server, connectionProperties.Database));
            // The port is added only when one is set. Otherwise the server entry is used as given.
            if (connectionProperties.PortNumber.HasValue)
            {
                connectionString.Append(string.Format(";Port={0}", connectionProperties.PortNumber));
            }

            // Any missing credential switches to a trusted connection, so a user name without a
            // password is dropped.
            if (connectionProperties.winAuth || string.IsNullOrEmpty(connectionProperties.UserName) || string.IsNullOrEmpty(connectionProperties.Password))
            {
                connectionString.Append(";Trusted_Connection=Yes");
            }
            else
            {
                connectionString.Append(string.Format(";UId={0};PWD={1}",connectionProperties.UserName, connectionProperties.Password));
            }
            // The timeout is always appended, even when it is zero. For example, with winAuth
            // true, server S, database D and timeout 30, the string is "Driver={SQL Server Native
            // Client 11.0};Server=S;Database=D;Trusted_Connection=Yes;Connect Timeout=30".
            connectionString.Append(string.Format(";Connect Timeout={0}", connectionProperties.ConnectionTimeout));

            return connectionString.ToString();
        }
    }
}
