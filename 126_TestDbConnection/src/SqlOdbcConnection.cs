/*
 * Supplies ODBC connections for a configurable driver and uses a fixed default name when none or
 * an empty one is passed. Its connection string lists driver, server and database, an optional
 * port, then either a trusted connection or UId and PWD, then the timeout.
 */
using System.Data.Odbc;
using System.Text;

namespace TestDbConnection
{
	public class SqlOdbcConnection : IDbConnection
	{
		private string dbDriver;
		private readonly string defaultDriver = "{SQL Server Native Client 11.0}";

		public SqlOdbcConnection(string driver = null)
		{
			if (string.IsNullOrEmpty(driver))
			{
				driver = defaultDriver;
			}

			dbDriver = driver;
		}

		public TestDBConnection GetDBConnection(string connectionString)
		{
			return new TestDBConnection(new OdbcConnection(connectionString));
		}

		public string GetConnectionString(ConnectionProperties connectionProperties)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("Driver={0};", this.dbDriver));
			sb.Append(string.Format("Server={0};Database={1}", connectionProperties.Server, connectionProperties.Database));

			if (connectionProperties.PortNumber.HasValue) { sb.Append(string.Format(";Port={0}", connectionProperties.PortNumber.ToString())); }
			// As in NativeSql, winAuth or an empty credential selects Trusted_Connection=Yes. With
			// user u, password p and a timeout of 30, the tail reads ;UId=u;PWD=p;Connect
			// Timeout=30.
			if (connectionProperties.winAuth || string.IsNullOrEmpty(connectionProperties.UserName) || string.IsNullOrEmpty(connectionProperties.Password))
			{
				sb.Append(";Trusted_Connection=Yes");
			}
			else
			{
				sb.Append(string.Format(";UId={0};PWD={1}", connectionProperties.UserName, connectionProperties.Password));
			}

			sb.Append(string.Format(";Connect Timeout={0}", connectionProperties.ConnectionTimeout.ToString()));

			return sb.ToString();
		}

		public ConnectionType GetConnectionType()
		{
			return ConnectionType.SqlOdbc;
		}
	}
}
