/*
 * Mirrors the ODBC factory for SqlConnection: a null connection or an empty query yields null
 * rather than an adapter.
 */
using System.Data.SqlClient;

namespace TestDbConnection
{
	public class TestSqlAdapter
	{
		public static TestDBAdapter GetAdapter(SqlConnection connection, string sqlQuery)
		{
			TestDBAdapter adapter = null;
			if (connection != null && !string.IsNullOrEmpty(sqlQuery))
			{
				adapter = new TestDBAdapter(new SqlDataAdapter(sqlQuery, connection));
			}
			return adapter;
		}
	}
}
