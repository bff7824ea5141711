/*
 * Expands a sequence of values into numbered SQLite parameters, adds them to the command and
 * splices their names into its text.
 */
namespace Common.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SQLite;

	public static class SqlCommandExtensions
	{
		public static SQLiteParameter[] AddArrayParameters<T>(this SQLiteCommand cmd, string paramNameRoot, IEnumerable<T> values
						, DbType? dbType = null, int? size = null)
		{
			var parameters = new List<SQLiteParameter>();
			var paramNameList = new List<string>();
			int arrayIndex = 1;

			foreach (var value in values)
			{
				var paramName = string.Format("@{0}{1}", paramNameRoot, arrayIndex++);
				paramNameList.Add(paramName);

				var parameter = new SQLiteParameter(paramName, value);
				if (dbType != null)
				{
					parameter.DbType = (DbType)dbType;
				}
				if (size != null)
				{
					parameter.Size = (int)size;
				}

				cmd.Parameters.Add(parameter);
				parameters.Add(parameter);
			}
			// Every "{root}" placeholder becomes the joined names: root "ids" with three values
			// gives "@ids1,@ids2,@ids3", and with no values the placeholder becomes empty.
			cmd.CommandText = cmd.CommandText.Replace("{" + paramNameRoot + "}", string.Join(",", paramNameList));

			return parameters.ToArray();
		}
	}
}
