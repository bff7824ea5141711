namespace Common.Extensions
{
	using System.Data;
	using System.Data.SQLite;

	public static class SQLiteCommandExtensions
	{
		/// <summary>
		/// Runs the command and returns all its rows.
		/// </summary>
		public static DataTable ExecuteDataTable(this SQLiteCommand cmd)
		{
			var dt = new DataTable();
			using (var adapter = new SQLiteDataAdapter(cmd))
			{
				adapter.Fill(dt);
			}
			return dt;
		}

		/// <summary>The command's result as a table of the given name.</summary>
		public static DataTable ExecuteDataTable(this SQLiteCommand cmd, string tableName)
		{
			var dt = cmd.ExecuteDataTable();
			dt.TableName = tableName;
			return dt;
		}
	}
}
