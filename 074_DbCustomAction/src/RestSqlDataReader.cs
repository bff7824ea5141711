using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;

namespace DbCustomAction
{
	/// <summary>
	/// Forward-only reader over a text query result. The first line holds the column names and each
	/// later line is one row. Fields are split on the unit separator character, and every value is
	/// kept as text.
	/// </summary>
	public class RestSqlDataReader : DbDataReader
	{
		/// <summary>
		/// Case sensitive string message is returned from REST \QUERY call. However, this should not constitute an error. There results should go to normal return processing, not error handling.
		///</summary>
		private const string EmptyQueryResult = "___SQl query result is empty___";
		private const string CsvDelimiter = "\u001f";

		/// <summary>
		/// All the headers/column names e.g. ID, COMPUTERNAME, FINALDUMP...
		/// </summary>
		private readonly List<string> _columns;

		/// <summary>
		/// The resulting columns e.g. SELECT BENCHMARKID as ID, MASTER as COMPUTERNAME, GETDATE() as FINALDUMP..
		/// </summary>
		private readonly List<string> _rows;

		private List<string> _currentRow;
		private int _rowIndex;

		/// <summary>
		/// Parses a CSV containing headers and processes rows sequentially like result of SqlDataReader.
		/// </summary>
		/// <param name="queryResult"></param>
		public RestSqlDataReader(string queryResult)
		{
			// For the sentinel, the reader has no columns and no rows.
			if (EmptyQueryResult.Equals(queryResult))
			{
				_rows = new List<string>();
				_columns = new List<string>();
			}
			else
			{
				// Lines are split on '\n' only, so a trailing '\r' stays in the last field, and a
				// trailing newline produces a final row holding one empty field.
				_rows = queryResult.Split('\n').ToList();
				_columns = _rows[0].Split(new[] { CsvDelimiter }, StringSplitOptions.None).ToList();
			}
		}

		public override object this[int ordinal] => throw new NotImplementedException();

		public override object this[string name] => throw new NotImplementedException();

		public override int Depth => throw new NotImplementedException();

		public override int FieldCount => _columns.Count;

		/// <summary>
		/// The header line counts as a row, so HasRows needs at least two lines.
		/// </summary>
		public override bool HasRows => _rows.Count > 1;

		public override bool IsClosed => throw new NotImplementedException();

		public override int RecordsAffected => throw new NotImplementedException();

		public override bool GetBoolean(int ordinal)
		{
			return bool.Parse(_currentRow[ordinal]);
		}

		public override byte GetByte(int ordinal)
		{
			return byte.Parse(_currentRow[ordinal]);
		}

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			throw new NotImplementedException();
		}

		public override char GetChar(int ordinal)
		{
			return char.Parse(_currentRow[ordinal]);
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			throw new NotImplementedException();
		}

		public override string GetDataTypeName(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override DateTime GetDateTime(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override decimal GetDecimal(int ordinal)
		{
			return decimal.Parse(_currentRow[ordinal], CultureInfo.InvariantCulture);
		}

		public override double GetDouble(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override System.Collections.IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}

		public override Type GetFieldType(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override float GetFloat(int ordinal)
		{
			return float.Parse(_currentRow[ordinal], CultureInfo.InvariantCulture);
		}

		public override Guid GetGuid(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override short GetInt16(int ordinal)
		{
			return short.Parse(_currentRow[ordinal]);
		}

		public override int GetInt32(int ordinal)
		{
			return int.Parse(_currentRow[ordinal]);
		}

		public override long GetInt64(int ordinal)
		{
			return long.Parse(_currentRow[ordinal]);
		}

		public override string GetName(int ordinal)
		{
			return _columns[ordinal];
		}

		public override int GetOrdinal(string name)
		{
			// Matching is case-sensitive and returns -1 for an unknown name, not an exception.
			return _columns.IndexOf(name);
		}

		public override string GetString(int ordinal)
		{
			return _currentRow[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			throw new NotImplementedException();
		}

		public override int GetValues(object[] values)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only the literal text "NULL" counts as a database null. An empty field does not.
		/// </summary>
		public override bool IsDBNull(int ordinal)
		{
			return "NULL".Equals(_currentRow[ordinal]);
		}

		public override bool NextResult()
		{
			return false;
		}

		public override bool Read()
		{
			// _rowIndex starts at 0, which is the header, so the pre-increment makes the first
			// Read land on line 1.
			if (++_rowIndex >= _rows.Count)
				return false;

			// next line
			_currentRow = _rows[_rowIndex].Split(new[] { CsvDelimiter }, StringSplitOptions.None).ToList();
			return true;
		}
	}
}
