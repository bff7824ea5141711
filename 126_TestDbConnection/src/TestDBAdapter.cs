/*
 * Wraps a DbDataAdapter so callers fill a DataTable and dispose of it through one type; a null
 * adapter makes Fill return -1 and Dispose do nothing.
 */
using System.Data;
using System.Data.Common;

namespace TestDbConnection
{
	/// <summary>
	/// returns System.Data.Common.DbDataAdapter
	/// </summary>
	public class TestDBAdapter
	{
		DbDataAdapter adapter;
		public TestDBAdapter(DbDataAdapter dbAdapter)
		{
			adapter = dbAdapter;
		}

		public int Fill(DataTable dataTable)
		{
			int fill = -1;
			if (adapter != null)
			{
				fill = adapter.Fill(dataTable);
			}
			return fill;
		}

		public void Dispose()
		{
			if (adapter != null)
			{
				adapter.Dispose();
			}
		}
	}
}
