/*
 * Holds a SQL text with its SqlParameters and the $name macros found in it. SetSQL scans the text,
 * skipping comments, quoted strings and bracketed names, and records where each macro occurs; it
 * also clears parameters, so it must run before AddParameter. Each macro is then bound either to a
 * parameter, which turns its "$" into "@", or to literal text, and GetAdjustedSQL applies the
 * bindings from the end of the text backwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using System.Collections.Concurrent;
using AlvaNix.Common;

namespace AlvaNix.BrDbo
{
    public class TSQLPackage
    {
		/// <summary>
		/// Wraps the adjusted SQL in a read-uncommitted transaction; {0} receives the result of
		/// GetAdjustedSQL.
		/// </summary>
		public const string const_transaction = "set transaction isolation level read uncommitted\r\nbegin transaction\r\n{0}\r\ncommit transaction";
		public class MacroDef
		{
			public enum ReplacementTypes { Unknown, Parameter, Text };

			/// <summary>
			/// Name keeps the casing written in the SQL, and each location is the index of the
			/// macro's "$"; one macro can occur several times.
			/// </summary>
			public string Name { get; private set; }
			public ReplacementTypes ReplacementType { get; set; }
			public string ReplacementText { get; set; }

			public List<int> Locations;

			public MacroDef(string name)
			{
				Name = name;
				ReplacementType = ReplacementTypes.Unknown;
				ReplacementText = null;
				Locations = new List<int>();
			}

			public MacroDef(string name, int start) : this(name)
			{
				Add(start);
			}

			public MacroDef Add(int start)
			{
				Locations.Add(start);
				return this;
			}
			/// <summary>
			/// Only the replacement kind changes: GetAdjustedSQL turns the "$" into "@", and the
			/// parameter added under that name supplies the value.
			/// </summary>
			public void SetReplacementParameter(Parameter param)
			{
				ReplacementType = ReplacementTypes.Parameter;
				ReplacementText = null;
			}
			public void SetReplacementText(string text)
			{
				ReplacementType = ReplacementTypes.Text;
				ReplacementText = text;
			}
		}

		public abstract class Parameter
		{
			public string Name { get; set; }

			public abstract SqlParameter GetParameter();
		}
		
		public class Parameter<TValue> : Parameter
		{
			public TValue Value { get; set; }

			public Parameter(string name, TValue value)
			{
				Name = name;
				Value = value;
			}

			public override SqlParameter GetParameter()
			{
				return new SqlParameter(Name, (object)Value ?? DBNull.Value);
			}

			public override string ToString()
			{
				return string.Format("{0} = {1}", Name, Value);
			}
		}

		public class StreamParameter<TStream> : Parameter
		{
			public SqlDbType SqlDbType { get; set; }
			public TStream Stream { get; set; }
			public int Size { get; set; }

			public StreamParameter(string name, SqlDbType dbType, TStream stream, int size = -1)
			{
				Name = name;
				SqlDbType = dbType;
				Stream = stream;
				Size = size;
			}

			public override SqlParameter GetParameter()
			{
				// A Size of -1, the default, means the maximum length, such as NVARCHAR(MAX) or
				// VARBINARY(MAX).
				return new SqlParameter(Name, SqlDbType, Size) { Value = Stream };
			}

			public override string ToString()
			{
				return string.Format("{0} = [stream of type {1}]", Name, Stream.GetType().FullName);
			}
		}

		/// <summary>
		/// Keyed by lower-cased name without prefix, so $Tbl and $tbl share one entry.
		/// </summary>
		private ConcurrentDictionary<string, MacroDef> _macros = new ConcurrentDictionary<string, MacroDef>();
		/// <summary>
		/// The comparer y - x sorts positions in descending order, so iteration visits the last
		/// macro first; each key is a distinct "$" index.
		/// </summary>
		private SortedList<int, MacroDef> _macroLocactions = new SortedList<int, MacroDef>(new Common.TComparer<int>((x, y) => y - x));
		private List<Parameter> _parameters = new List<Parameter>();

		public TSQLPackage()
		{
			SQL = null;
		}

        public TSQLPackage(string sql) : this()
        {
			SetSQL(sql);
        }

		public string SQL { get; private set; }

		public bool IsEmpty { get { return string.IsNullOrWhiteSpace(SQL); } }
		public bool UseTransaction { get; set; }

		public IReadOnlyList<Parameter> Parameters { get { return _parameters; } }

		public void ClearParameters()
		{
			_parameters.Clear();
		}

		public bool HasMacro(string parameterName)
		{
			bool result = false;
			if (!string.IsNullOrWhiteSpace(parameterName))
			{
				// Surrounding spaces, a leading "@" and then "$" are stripped and case is ignored;
				// null or blank names give false.
				var paramName = parameterName.Trim().RemovePrefix("@").RemovePrefix("$").ToLower();
				result = _macros.ContainsKey(paramName);
			}
			return result;
		}

		public Parameter<TValue> AddParameter<TValue>(string name, TValue value)
		{
			var parameter = new Parameter<TValue>(name, value);
			_parameters.Add(parameter);

			// Only "@" is stripped here. Example: SQL "where id = $Id" plus AddParameter("@id", 5)
			// marks macro "id" as a parameter, and GetAdjustedSQL yields "where id = @Id".
			var paramName = name.RemovePrefix("@").ToLower();
			MacroDef macro = null;
			if (_macros.TryGetValue(paramName, out macro))
			{
				macro.SetReplacementParameter(parameter);
			}

			return parameter;
		}

		public void SetMacroParameter<TValue>(string name, Func<TValue> valueFunc)
		{
			var auxName = name.RemovePrefix("@").RemovePrefix("$");
			var paramName = auxName.ToLower();
			MacroDef macro = null;
			if (_macros.TryGetValue(paramName, out macro))
			{
				// valueFunc runs only if the macro exists, and the new parameter takes the name as
				// passed, minus prefixes, with "@" added.
				var value = valueFunc();
				var parameter = this.AddParameter("@" + auxName, value);
				macro.SetReplacementParameter(parameter);
			}
		}

		public void SetMacroText(string name, string value)
		{
			var paramName = name.RemovePrefix("@").RemovePrefix("$").ToLower();
			MacroDef macro = null;
			if (_macros.TryGetValue(paramName, out macro))
			{
				macro.SetReplacementText(value);
			}
		}

		public void SetMacroText(string name, Func<string> valueFunc)
		{
			var paramName = name.RemovePrefix("@").RemovePrefix("$").ToLower();
			MacroDef macro = null;
			if (_macros.TryGetValue(paramName, out macro))
			{
				var value = valueFunc();
				macro.SetReplacementText(value);
			}
		}

		/// <summary>
		/// Stream parameters are never linked to macros; the overload picks NVarChar for text,
		/// VarBinary for binary and Xml for XML readers.
		/// </summary>
		public StreamParameter<TextReader> AddStream(string paramName, TextReader stream, int size = -1)
		{
			var parameter = new StreamParameter<TextReader>(paramName, SqlDbType.NVarChar, stream, size);
			_parameters.Add(parameter);
			return parameter;
		}

		public StreamParameter<Stream> AddStream(string paramName, Stream stream, int size = -1)
		{
			var parameter = new StreamParameter<Stream>(paramName, SqlDbType.VarBinary, stream, size);
			_parameters.Add(parameter);
			return parameter;
		}

		public StreamParameter<XmlReader> AddStream(string paramName, XmlReader stream, int size = -1)
		{
			var parameter = new StreamParameter<XmlReader>(paramName, SqlDbType.Xml, stream, size);
			_parameters.Add(parameter);
			return parameter;
		}

		public string GetSQLTransaction()
		{
			return string.Format(const_transaction, GetAdjustedSQL());
		}

		public string GetAdjustedSQL()
		{
			// Macros with no binding keep their "$" text unchanged.
			var sqlBuilder = new StringBuilder(SQL);
			// Start from the back end of the sql to the front
			// because pasting in a replacement will change the positioning of locations that are earlier in the sql
			foreach (var pair in _macroLocactions)
			{
				var index = pair.Key;
				var macro = pair.Value;

				switch (macro.ReplacementType)
				{
					case MacroDef.ReplacementTypes.Parameter:
						sqlBuilder[index] = '@';
						break;
					case MacroDef.ReplacementTypes.Text:
						// Removes the "$" and the name, Name.Length + 1 characters, then inserts
						// the text. Example: "from $tbl" with text "zcustomreports" becomes "from
						// zcustomreports".
						sqlBuilder.Remove(index, macro.Name.Length + 1).Insert(index, macro.ReplacementText);
						break;
				}
			}
			return sqlBuilder.ToString();
		}

		public IEnumerable<SqlParameter> GetParameters()
		{
			foreach (var param in Parameters)
			{
				yield return param.GetParameter();
			}
		}

		public void SetSQL(string sql)
		{
			char[] comments = "-/'\"[]$".ToCharArray();
            char[] lineEnds = "\r\n".ToCharArray();
            // Blank SQL resets everything; repeating the current SQL returns early and keeps
            // existing parameters and bindings.
            if (string.IsNullOrWhiteSpace(sql))
            {
				_parameters.Clear();
				_macros.Clear();
				_macroLocactions.Clear();
				this.SQL = null;
				return; // leave with empty sql
			}
			else if (this.SQL != null && this.SQL == sql)
            {
				return; // no change so leave without processing
            }
            //clear any existing parameters
            _parameters.Clear();
			_macros.Clear();
			_macroLocactions.Clear();

			int begin = 0;
			int i = 0;
			bool isComment = false;
			char commentStart = ' ';
			char[] auxArray = new char[] { ' ' };
			
			// Each step jumps to the next special character; a negative i ends the scan.
			for (i = sql.IndexOfAny(comments); i >= 0; i = (i + 1) < sql.Length ? sql.IndexOfAny(comments, i + 1) : -1)
			{
				var ch = sql[i];
				switch (ch)
				{
					// A "--" comment skips to the line end; with no line end left, i becomes -1
					// and the loop ends.
					case '-':
						// check for comment
						if (!isComment && (i + 1) < sql.Length && sql[i + 1] == '-')
							i = sql.IndexOfAny(lineEnds, i);
						break;
					case '/':
						// check for block comment
						if (!isComment && (i + 1) < sql.Length && sql[i + 1] == '*')
							i = sql.IndexOf("*/", i);
						break;
					// isComment also marks quoted text. Example: in 'it''s' the doubled quote
					// closes and reopens the string, so the scan leaves it only after the final
					// quote.
					case '\'':
					case '"':
						// check for quoted string non-comment
						if (isComment)
						{
							if (commentStart == sql[i])
								isComment = false;
						}
						else
						{
							commentStart = sql[i];
							isComment = true;
						}
						break;
					case '[':
						// check for SQL quoted name which is comment non-comment
						if (!isComment)
						{
							commentStart = sql[i];
							isComment = true;
						}
						break;
					case ']':
						if (isComment && commentStart == '[')
						{
							// Inside brackets "]]" is an escaped bracket and is stepped over; a
							// single "]" closes the name.
							if ((i + 1) < sql.Length && sql[i + 1] == ']')
								i++;
							else
								isComment = false;
						}
						break;
					case '$':
						// A macro starts with "$" followed by a letter, "_", "@" or "#". Example:
						// in "from $Tbl where", "$" at 5 gives begin 6, name "Tbl", key "tbl" and
						// location 5.
						if (!isComment && (i + 1) < sql.Length)
						{
							auxArray[0] = sql[i + 1];
							if ("_@#ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".IndexOfAny(auxArray) >= 0)
							{
								begin = i + 1;
								i = sql.IndexOfNotAny("$0123456789_@#ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", begin);
								// A negative result from IndexOfNotAny means the name runs to the
								// end of the SQL.
								if (i < 0)
									i = sql.Length;

								var identity = sql.Substring(begin, i - begin);
								_macros.AddOrUpdate(identity.ToLower(),
									key => new MacroDef(identity, begin-1),
									(key, mac) => mac.Add(begin-1));

								begin = i;
							}
						}
						break;
					default:
						// Each character in comments has its own case above, so this branch is
						// reached only if the two sets differ.
						throw new Exception(string.Format("Program error, invalid character '{0}' in SQL at position {1}.", sql[i], i));
				}
				if (i < 0)
					break;
			}
            //collect macro locations
            foreach (var @var in _macros.Values)
            {
				foreach (var loc in @var.Locations)
				{
					_macroLocactions.Add(loc, @var);
				}
            }
            // SQL is assigned last so the early-return check compares against the previously
            // scanned text.
            this.SQL = sql;
        }
    }
}
