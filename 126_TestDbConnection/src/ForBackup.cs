/*
 * Builds ODBC and SqlClient connection strings from separate arguments and wraps connection
 * strings in new provider connection objects. Both builders follow one order: server and database,
 * an optional port, then integrated security or explicit credentials, then the timeout. The class
 * holds no state.
 */
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Text;

namespace TestDbConnection
{
	// For Future Use //
	// Without using the IDBConnection interface
	class ForBackup
	{
		private OdbcConnection GetOdbcDbConnection(string connectionString)
		{
			return new OdbcConnection(connectionString);
		}

		private SqlConnection GetSqlDbConnection(string connectionString)
		{
			return new SqlConnection(connectionString);
		}

		private string GetOdbcConnectionString(string server, int? portNumber, string database, string userName, string password
							, int connectionTimeout)
		{
			StringBuilder sb = new StringBuilder();
			// The braced driver name is passed as the third format argument, so its braces are not
			// read as a placeholder; server db1 and database Sales give Driver={SQL
			// Server};Server=db1;Database=Sales.
			sb.Append(string.Format("Driver={2};Server={0};Database={1}", server, database, "{SQL Server}"));

			if (portNumber.HasValue) { sb.Append(string.Format(";Port={0}", portNumber.ToString())); }
			// An empty user name or password on its own switches to SSPI, so the other credential
			// is dropped.
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
			{
				sb.Append(";Integrated Security=SSPI");
			}
			else
			{
				sb.Append(string.Format(";User ID={0};Password={1}", userName, password));
			}

			sb.Append(string.Format(";Connect Timeout={0}", connectionTimeout.ToString()));

			return sb.ToString();
		}

		private string GetSqlConnectionString(string server, int? portNumber, string database, string userName, string password
											, int connectionTimeout)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format("Server={0};Database={1}", server, database));
			if (portNumber.HasValue) { sb.Append(string.Format(";Port={0}", portNumber.ToString())); }
			if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
			{
				sb.Append(";Integrated Security=SSPI");
			}
			else
			{
				sb.Append(string.Format(";User ID={0};Password={1}", userName, password));
			}

			sb.Append(string.Format(";Connect Timeout={0}", connectionTimeout.ToString()));

			return sb.ToString();
		}
	}
}
