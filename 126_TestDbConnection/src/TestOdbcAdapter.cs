/*
 * Creates a TestDBAdapter over an OdbcDataAdapter, and returns null instead when the connection is
 * null or the query is empty.
 */
using System.Data.Odbc;

namespace TestDbConnection
{
	public class TestOdbcAdapter
	{
		public static TestDBAdapter GetAdapter(OdbcConnection connection, string sqlQuery)
		{
			TestDBAdapter adapter = null;
			if (connection != null && !string.IsNullOrEmpty(sqlQuery))
			{
				adapter = new TestDBAdapter(new OdbcDataAdapter(sqlQuery, connection));
			}

			return adapter;
		}
	}
}
