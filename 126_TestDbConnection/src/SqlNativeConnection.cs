/*
 * Pairs the shared NativeSql connection string with a SqlConnection. After each GetDBConnection
 * call that connection is kept in Connection, in the form TestSqlAdapter.GetAdapter accepts.
 */
using System.Data.SqlClient;

namespace TestDbConnection
{
	public class SqlNativeConnection : IDbConnection
	{
		public SqlConnection Connection { get; private set; }

		public TestDBConnection GetDBConnection(string connectionString)
		{
			Connection = new SqlConnection(connectionString);
			return  new TestDBConnection(Connection);
		}

		public string GetConnectionString(ConnectionProperties connectionProperties)
		{
			return NativeSql.GetConnectionString(connectionProperties);
		}

		public ConnectionType GetConnectionType()
		{
			return ConnectionType.SqlNative;
		}
	}
}
