/*
 * Supplies ODBC connections for a driver named at construction, and builds their connection string
 * from ConnectionProperties. The constructor falls back to a default driver name for null or empty
 * input. GetConnectionString always writes that driver plus user, database, server, host and
 * password, whatever winAuth or PortNumber hold.
 */
using System.Data.Odbc;
using System.Text;

namespace TestDbConnection
{
	public class SqlAnywhereOdbcConnection : IDbConnection
	{
		private string dbDriver;
		private readonly string defaultDriver = "{SQL Anywhere 17}";

		public SqlAnywhereOdbcConnection(string driver = null)
		{
			if (string.IsNullOrEmpty(driver))
			{
				driver = defaultDriver;
			}

			dbDriver = driver;
		}

		public TestDBConnection GetDBConnection(string connectionString)
		{
			// Each call creates a new OdbcConnection, and this class keeps no reference to it.
			return new TestDBConnection(new OdbcConnection(connectionString));
		}

		public string GetConnectionString(ConnectionProperties connectionProperties)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("Driver={0};", this.dbDriver));
			sb.Append(string.Format(";UID={0}",connectionProperties.UserName));
			sb.Append(string.Format(";DatabaseName={0}",connectionProperties.Database));
			sb.Append(string.Format(";ServerName={0}",connectionProperties.Server));
			sb.Append(string.Format(";Integrated=NO;Host={0}", connectionProperties.HostName));
			sb.Append(string.Format(";PWD={0}", connectionProperties.Password));
			return sb.ToString();
		}

		public ConnectionType GetConnectionType()
		{
			return ConnectionType.SqlAnywhere;
		}
	}
}
