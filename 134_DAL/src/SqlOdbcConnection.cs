/*
 * Builds an ODBC connection string for SQL Server from a ConnectionProperties object. It uses the
 * driver given to the constructor, or a default driver name when that argument is null or empty.
 */
using System.Text;

namespace DAL
{
    public class SqlOdbcConnection
    {
        private readonly string dbDriver;
        private readonly string defaultDriver = "{SQL Server Native Client 11.0}";

        public SqlOdbcConnection(string driver = null)
        {
            if (string.IsNullOrEmpty(driver))
            {
                driver = this.defaultDriver;
            }

            dbDriver = driver;
        }

        public string GetConnectionString(ConnectionProperties connectionProperties)
        {
            var connectionString = new StringBuilder();
            connectionString.Append("Driver=" + dbDriver + ";");
            connectionString.Append(string.Format("Server={0};Database={1}",
                                                  connectionProperties.Server,
                                                  connectionProperties.Database));
            // The port is written as its own Port keyword rather than appended to the server name.
            if (connectionProperties.PortNumber.HasValue)
            {
                connectionString.Append(string.Format(";Port={0}", connectionProperties.PortNumber.ToString()));
            }
            // Trusted_Connection is used when winAuth is set or when either the user name or the
            // password is empty. For example, user "sa" with an empty password gets a trusted
            // connection, not a SQL login.
            if (
                connectionProperties.winAuth || string.IsNullOrEmpty(connectionProperties.UserName) ||
                string.IsNullOrEmpty(connectionProperties.Password))
            {
                connectionString.Append(";Trusted_Connection=Yes");
            }
            else
            {
                connectionString.Append(string.Format(";UId={0};PWD={1}", connectionProperties.UserName, connectionProperties.Password));
            }
            // The connect timeout is always written, whichever authentication branch was taken.
            connectionString.Append(string.Format(";Connect Timeout={0}", connectionProperties.ConnectionTimeout.ToString()));

            return connectionString.ToString();
        }
    }
}
