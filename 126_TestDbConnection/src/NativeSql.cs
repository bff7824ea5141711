/*
 * Turns ConnectionProperties into a SqlClient connection string, which SqlNativeConnection returns
 * as its own.
 */
using System.Data.SqlClient;
using System.Text;

namespace TestDbConnection
{
	static class NativeSql
	{
		public static string GetConnectionString(ConnectionProperties connectionProperties)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("Data Source={0}", connectionProperties.Server));
			// The port is joined to the data source with a comma, so server db1 with port 1433
			// yields Data Source=db1,1433.
			if (connectionProperties.PortNumber.HasValue) { sb.Append(string.Format(",{0}", connectionProperties.PortNumber.ToString())); }
			sb.Append(string.Format(";Initial Catalog={0}", connectionProperties.Database));
			// Integrated security wins when winAuth is set or either credential is empty, and then
			// the user name and password are left out.
			if (connectionProperties.winAuth || string.IsNullOrEmpty(connectionProperties.UserName) || string.IsNullOrEmpty(connectionProperties.Password))
			{
				sb.Append(";Integrated Security=SSPI");
			}
			else
			{
				sb.Append(string.Format(";User ID={0};Password={1}", connectionProperties.UserName, connectionProperties.Password));
			}

			sb.Append(string.Format(";Connect Timeout={0}", connectionProperties.ConnectionTimeout.ToString()));
			return sb.ToString();
		}
	}
}
