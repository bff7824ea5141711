/*
 * Builds a SqlClient connection string that uses the Active Directory Password authentication
 * keyword, and hands out the connection it creates. GetDBConnection stores the newest
 * SqlConnection in Connection, replacing any earlier one, so Connection stays null until the first
 * call.
 */
using System.Data.SqlClient;
using System.Text;

namespace TestDbConnection
{
	public class SqlAzureAADPasswordConnection : IDbConnection
	{
		public SqlConnection Connection { get; private set; }

		public TestDBConnection GetDBConnection(string connectionString)
		{
			Connection = new SqlConnection(connectionString);
			return new TestDBConnection(Connection);
		}

		public string GetConnectionString(ConnectionProperties connectionProperties)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Server=" + connectionProperties.Server);

			if (connectionProperties.PortNumber.HasValue) 
			{
				sb.Append("," + connectionProperties.PortNumber.ToString()); 
			}

			sb.Append(";Database="+ connectionProperties.Database);   
			// Credentials are always written, even when empty, because this mode has no integrated
			// fallback and ignores winAuth.
			sb.Append(";Authentication=Active Directory Password" + ";User Id=" + connectionProperties.UserName + ";Password=" + connectionProperties.Password);   
			sb.Append(";Connect Timeout=" + connectionProperties.ConnectionTimeout.ToString());
			return sb.ToString();
		}

		public ConnectionType GetConnectionType()
		{
			return ConnectionType.AzureActiveDirectoryPassword;
		}
	}
}
