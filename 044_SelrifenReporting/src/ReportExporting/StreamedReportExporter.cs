/*
 * Exports a saved report by streaming rows from a SQLite table named reportData into an IRenderer.
 * EnumerateRecords loads or reuses the database, rebuilds the column metadata, can insert rollup
 * rows for each grouping level, rewrites grid filters into stored units, and yields each row with
 * its per-group row counts. FetchRecord is called once per row and reads those rows through a
 * one-row look-ahead, so the renderer is told which row is last. After the final row it writes the
 * summary row and the criteria footer, then cleans up the renderer. The iterator and the fetch
 * side share the Records enumerator, Metadata and GroupingLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using Selrifen.Reporting.Renderers;
using Common;
using Common.Models;
using Entities;
using Entities.Reports;
using Selrifen.Reporting.Properties;

namespace Selrifen.Reporting.ReportExporting
{
	public abstract class StreamedReportExporter : ReportExporter
	{
		/// <summary>
		/// FetchNextRecord reads this, so it must be assigned before the first FetchRecord call.
		/// </summary>
		protected IEnumerator<Dictionary<string, object>> Records;

		private Dictionary<string, object> CurrentRecord;
		private XElement CurrentRecordMetadata;
		private int CurrentRecordGroupingLevel;
		/// <summary>
		/// Row already pulled from Records, one step ahead of CurrentRecord; null once the source
		/// has no further row.
		/// </summary>
		private Dictionary<string, object> NextRecord;

		/// <summary>
		/// Once set, the next FetchNextRecord returns false without advancing Records again.
		/// </summary>
		private bool IsLastRecord;

		protected SavedReport SavedRep
		{
			get;
		}

		protected AdditionalInfoExportReport AdditionalInfo
		{
			get;
		}

		public IRenderer Renderer
		{
			get;
		}

		protected SQLiteConnection ReportCache
		{
			get;
		}

		private XElement Metadata
		{
			get;
			set;
		}

		protected int TotalRecords
		{
			get;
			private set;
		}

		internal StreamedReportExporter(IRenderer renderer, SavedReport savedRep, Report report, SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo, bool obladexCacheEnabled = false)
			: base(report, additionalInfo, obladexCacheEnabled)
		{
			Renderer = renderer;
			SavedRep = savedRep;
			ReportCache = reportCache;
			AdditionalInfo = additionalInfo;
		}

		/// <summary>
		/// Moves the look-ahead window by one row. The first call fills NextRecord itself, and
		/// every call promotes NextRecord to CurrentRecord and then pulls the following row.
		/// </summary>
		private bool FetchNextRecord()
		{
			if (NextRecord == null)
			{
				if (IsLastRecord)
					return false;

				Records.MoveNext();
				NextRecord = Records.Current;
			}

			// Metadata and GroupingLevel are snapshotted before the look-ahead MoveNext below,
			// because advancing the iterator overwrites them with the next row's values.
			CurrentRecord = NextRecord;
			CurrentRecordMetadata = Metadata;
			CurrentRecordGroupingLevel = GroupingLevel;

			// A null NextRecord here means CurrentRecord is the final row, which is why RenderRow
			// receives IsLastRecord.
			NextRecord = Records.MoveNext() ? Records.Current : null;

			if (NextRecord == null)
				IsLastRecord = true;

			// Reports false only when neither a current nor a next row exists.
			return !(CurrentRecord == null && NextRecord == null);
		}

		/// <summary>
		/// Level of the row the iterator read most recently. Because of the look-ahead, it already
		/// belongs to NextRecord when a row is rendered.
		/// </summary>
		private int GroupingLevel
		{
			get;
			set;
		}

		public int GetTotalRecords()
		{
			return TotalRecords;
		}

		/// <summary>
		/// Renders one row per call and returns true, or finishes the output and returns false once
		/// rows run out. The renderer is initialized while no row has been counted, so an empty
		/// report still gets its header and footer.
		/// </summary>
		protected bool FetchRecord(Stream writer)
		{
			var result = FetchNextRecord();

			if (TotalRecords == 0)
				Renderer.Initialize(writer, SavedRep, CurrentRecordMetadata, AdditionalInfo);

			if (!result)
			{
				if (Renderer.HasFooterOps)
					Renderer.RenderSummaryRow();

				if (SavedRep.includeCriteria)
				{
					var criteria = BuildCriteriaDateString(SavedRep, AdditionalInfo.timeZoneID, AdditionalInfo.timeZoneName,
						AdditionalInfo.timeZone, AdditionalInfo.formatterDatetimeValue);

					// Grid filters are read back from the metadata so the footer can show them; a
					// missing Filters element yields an empty string.
					var gridFilterString = CurrentRecordMetadata.XPathSelectElement("//AdditionalSettings/ColumnsSettings/Filters")?.ToString();
					var gridFilterModel = GridFilter.GetFiltersFromViewState(gridFilterString);
					var gridFilter = gridFilterModel is null ? string.Empty : gridFilterModel.ToString();

					var footerCriteria = BuildFooterCriteria(SavedRep, gridFilter);

					if (!string.IsNullOrEmpty(Renderer.ByteCalculationType))
					{
						footerCriteria.Add("Byte Calculation:", Renderer.ByteCalculationType);
					}

					// TotalRecords is final here, because only successful fetches increment it.
					footerCriteria.Add("Total Records: ", TotalRecords.ToString());

					Renderer.RenderCriteriaExport(criteria, footerCriteria);
				}

				// CleanUp runs on every end-of-data path, whether or not criteria are printed.
				Renderer.CleanUp();

				return false;
			}

			++TotalRecords;

			Renderer.RenderRow(CurrentRecordGroupingLevel, CurrentRecord, IsLastRecord);

			return true;
		}

		/// <summary>
		/// Builds an INSERT…SELECT that aggregates detail rows into one rollup row per group at the
		/// given level. Detail rows carry GroupLevel equal to groupBy.Length, so earlier rollup
		/// rows are never aggregated again.
		/// </summary>
		private static SQLiteCommand GenerateRollupStatement(SQLiteConnection ds, XElement columnsSettings, string[] groupBy, int groupLevel)
		{
			// Joins the first groupLevel+1 names; e.g. {A,B,C} at level 1 gives "A],[B", bracketed
			// later as [A],[B].
			var groupByColumns = string.Join("],[", groupBy, 0, groupLevel + 1);
			var insertColumns = new StringBuilder();
			var selectColumns = new StringBuilder();
			foreach (var columnElem in columnsSettings.XPathSelectElements("Column"))
			{
				var columnName = columnElem.GetAttrValue("name");

				insertColumns.AppendFormat(",[{0}]", columnName);

				// A column is kept as is when its name occurs in the joined group text; every
				// other column is aggregated.
				if (groupByColumns.Contains(columnName))
				{
					selectColumns.AppendFormat(",[{0}]", columnName);
				}
				else
				{
					var op = columnElem.GetAttrValue("groupOp");
					// A column without groupOp is aggregated with the MIN rule below.
					if (string.IsNullOrEmpty(op))
						op = "MIN";

					// Averages only values in [0,2); if that average is below 1 it is used,
					// otherwise the plain MIN of the column is taken.
					if (op == "JTAVG" || op == "AVG")
					{
						selectColumns.AppendFormat(",CASE WHEN {0}(CASE WHEN [{1}] >= 0 AND [{1}] < 2 THEN [{1}] ELSE NULL END) < 1  THEN {0}(CASE WHEN [{1}] >= 0 AND [{1}] < 2 THEN [{1}] ELSE NULL END) ELSE MIN([{1}]) END AS [{1}]", "AVG", columnName);
					}
					else if (op == "IPMAX")
					{
						// Uses MAX when it exceeds 1, else the average of the non-negative values.
						selectColumns.AppendFormat(", CASE WHEN MAX([{0}]) > 1 THEN MAX([{0}]) ELSE AVG(CASE WHEN [{0}] >=0 THEN [{0}] ELSE NULL END)  END AS [{0}]", columnName);
					}
					else if (op == "MIN")
					{
						// Same [0,2) rule as the average branch, using MIN instead of AVG.
						selectColumns.AppendFormat(", CASE WHEN MIN(CASE WHEN [{0}] >=0 AND [{0}] < 2 THEN [{0}] ELSE NULL END) < 1 THEN MIN(CASE WHEN [{0}] >=0 AND [{0}] < 2 THEN [{0}] ELSE NULL END)  ELSE MIN([{0}]) END AS [{0}]", columnName);
					}
					else
					{
						// Any other groupOp is pasted in as the SQL aggregate function name.
						selectColumns.AppendFormat(",{0}([{1}]) AS [{1}]", op, columnName);
					}
				}
			}

			var insStmt = new StringBuilder();
			insStmt.Append("INSERT INTO reportData(");
			insStmt.Append("GroupLevel ");
			insStmt.Append(insertColumns);
			insStmt.AppendLine(")");
			insStmt.Append("SELECT ");
			insStmt.Append(groupLevel);
			insStmt.Append(" AS GroupLevel ");

			insStmt.AppendLine(selectColumns.ToString());
			insStmt.AppendFormat(" FROM reportData WHERE GroupLevel={0} ", groupBy.Length);
			insStmt.AppendFormat(" GROUP BY [{0}]", groupByColumns);

			var command = ds.CreateCommand();
			command.CommandText = insStmt.ToString();
			return command;
		}

		/// <summary>
		/// Adds rollup rows for each grouping level, from outermost to innermost, reading the group
		/// list from gridGroupBy or else groupBy.
		/// </summary>
		private static void GenerateRollup(SQLiteConnection ds, XElement columnsSettings, bool useCommonHeader)
		{
			var groupByStr = columnsSettings.GetAttrValue("gridGroupBy") ?? "";
			if (string.IsNullOrEmpty(groupByStr))
				groupByStr = columnsSettings.GetAttrValue("groupBy") ?? "";
			var groupBy = groupByStr.Split(GroupBySeparator, StringSplitOptions.RemoveEmptyEntries);

			if (groupBy.Length == 0)
				return;

			// With a common header the innermost grouping gets no rollup level; the resized length
			// then matches the GroupLevel default set in EnumerateRecords.
			if (useCommonHeader)
				Array.Resize(ref groupBy, groupBy.Length - 1);

			for (var i = 0; i < groupBy.Length; i++)
			{
				var column = columnsSettings.Elements("Column").FirstOrDefault(e => (string)e.Attribute("name") == groupBy[i]);

				if (column != null)
				{
					var groupColId = column.GetAttrValue("groupColId");
					var groupColBy = column.GetAttrValue("groupBy");

					// groupBy overrides groupColId when both are set. The array is changed in
					// place, so deeper levels also group on the substituted names.
					if (!string.IsNullOrEmpty(groupColId))
						groupBy[i] = groupColId;

					if (!string.IsNullOrEmpty(groupColBy))
						groupBy[i] = groupColBy;

					// Group names that match no Column element produce no rollup for that level.
					var rollupCmd = GenerateRollupStatement(ds, columnsSettings, groupBy, i);
					rollupCmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Builds the main row query. When plain grouping is used, it first runs a per-group COUNT
		/// query whose results DefineGroupCounts later turns into span counts.
		/// </summary>
		private CreateSelectCommandResults CreateSelectCommand(SQLiteConnection ds, XElement columnsSettings, string filters, bool useCommonHeader, bool ignoreSort)
		{
			var result = new CreateSelectCommandResults();

			// An empty or null filter becomes an always-true clause. Otherwise, table-qualified
			// names are rewritten to the alias r.
			filters = string.IsNullOrWhiteSpace(filters) ? "1 = 1" : filters.Replace("reportData.", "r.");

			var groupByStr = columnsSettings.GetAttrValue("gridGroupBy") ?? "";
			if (string.IsNullOrEmpty(groupByStr))
				groupByStr = columnsSettings.GetAttrValue("groupBy") ?? "";
			// Maps each group name to itself, then to its groupColId when a matching Column
			// exists, so both columns are grouped and ordered on. ToDictionary throws on a
			// repeated group name.
			var groupBy = groupByStr.Split(GroupBySeparator, StringSplitOptions.RemoveEmptyEntries).ToDictionary(x => x);

			var selectColumns = new StringBuilder();
			foreach (var colElem in columnsSettings.XPathSelectElements("Column"))
			{
				var name = colElem.GetAttrValue("name");
				selectColumns.AppendFormat(",r.[{0}]", name);

				var groupCol = colElem.GetAttrValue("groupColId");
				if (groupBy.ContainsKey(name))
					groupBy[name] = groupCol;
			}

			var groupByColumns = new StringBuilder("");

			foreach (var col in groupBy.Keys)
			{
				if (!string.IsNullOrEmpty(col))
				{
					groupByColumns.AppendFormat("r.[{0}],", col);
					var groupCol = groupBy[col];
					if (groupCol != null)
						groupByColumns.AppendFormat("r.[{0}],", groupCol);
				}
			}

			// Counts are loaded only when rows are grouped, no common header is used and the
			// renderer does not roll up itself.
			if (groupByColumns.Length > 0 && !useCommonHeader && !Renderer.GroupRollup)
			{
				using (var cmd = ds.CreateCommand())
				{
					var selCols = groupByColumns.ToString(0, groupByColumns.Length - 1);

					var sb = new StringBuilder("");
					sb.Append("SELECT ").Append(selCols).AppendLine(",COUNT(*) AS _nr_");
					sb.AppendLine("FROM reportData  r");
					sb.AppendLine("WHERE " + filters);
					sb.Append("GROUP BY ").AppendLine(selCols);

					cmd.CommandType = System.Data.CommandType.Text;
					cmd.CommandText = sb.ToString();

					var reader = cmd.ExecuteReader(CommandBehavior.SingleResult);

					result.LoadGroupRecords(reader);											
				}
			}

            // GroupLevel follows the group columns in the ORDER BY, so it only orders rows that
            // share their group values.
            groupByColumns.Append("r.[GroupLevel],");

            var sortColumnName = columnsSettings.GetAttrValue("sortname");
			// A sort name containing a comma is ignored, so only a single sort column can follow.
			if (sortColumnName != null && !sortColumnName.Contains(','))
			{
				var sortOrder = columnsSettings.GetAttrValue("sortorder");

				if (!string.IsNullOrEmpty(sortColumnName))
				{
					groupByColumns.AppendFormat("r.[{0}]", sortColumnName);

					if (!string.IsNullOrEmpty(sortOrder))
					{
						groupByColumns.Append(" ");
						groupByColumns.Append(sortOrder);
					}

					groupByColumns.Append(",");
				}
			}

			// Drops the trailing comma left by the appends above.
			if (groupByColumns.Length > 0)
				groupByColumns.Length -= 1;

			var selStmt = new StringBuilder();
			selStmt.Append("SELECT GroupLevel").AppendLine(selectColumns.ToString());
			selStmt.AppendLine("FROM reportData r");
			selStmt.AppendLine("WHERE " + filters);
			// The retry path in EnumerateRecords passes ignoreSort to drop the ORDER BY clause
			// entirely.
			if (!ignoreSort)
				selStmt.Append("ORDER BY ").AppendLine(groupByColumns.ToString());
			var cmdText = selStmt.ToString();
			result.SetCommand(ds, cmdText);

			return result;
		}

		/// <summary>
		/// Holds the main query command and the per-group counts, and walks those counts in step
		/// with the streamed rows.
		/// </summary>
		private class CreateSelectCommandResults
		{
			public SQLiteCommand Command { get; private set; }

			/// <summary>
			/// Disposes any earlier command, so repeated calls leave only the last one.
			/// </summary>
			public void SetCommand(SQLiteConnection ds, string sql)
			{
				Command?.Dispose();
				Command = ds.CreateCommand();
				Command.CommandType = System.Data.CommandType.Text;
				Command.CommandText = sql;
			}

			/// <summary>
			/// Reads the COUNT query. Every column except the last is a group value, and the last
			/// is the _nr_ count.
			/// </summary>
			public void LoadGroupRecords(SQLiteDataReader reader)
			{
				_idxGroupRecord = -1;
				_groupColNames = new List<string>();
				_groupRecords = new List<GroupRecord>();
				
				if (reader.Read())
				{
					for (int i = 0, count = reader.FieldCount - 1; i < count; i++)
					{
						var colName = reader.GetName(i);
						_groupColNames.Add(colName);
					}

					do
					{
						var record = new GroupRecord(reader);
						_groupRecords.Add(record);
					} while (reader.Read());
				}

				// One running count per group column, starting at zero; with no rows both lists
				// stay empty.
				_counts = _groupColNames.Select(col => 0L).ToList();
			}

			/// <summary>
			/// Adds a "&lt;column&gt;:nr" entry for each group column, giving the number of rows
			/// that share the row's values up to that column. Example: groups
			/// (East,a,3),(East,b,2),(West,c,4); row East/a gives Region:nr 5 and Host:nr 3, and a
			/// later East/b row keeps 5 and sets Host:nr to 2.
			/// </summary>
			public void DefineGroupCounts(Dictionary<string, object> record)
			{
				// Null only if LoadGroupRecords never ran; in that case no :nr entries are added.
				if (_groupRecords == null)
					return;

				GroupRecord currRecord = null;
				var idxFirstColChanged = 0;

				// idxFirstColChanged stays 0 for the first row, which forces a full computation;
				// -1 means the row lies in the current group and the counts are reused.
				if (_idxGroupRecord >= 0)
				{
					currRecord = _groupRecords[_idxGroupRecord];

					idxFirstColChanged = currRecord.IndexOfDifferentColumn(_groupColNames, record);
				}

				if (idxFirstColChanged >= 0)
				{
					++_idxGroupRecord;

					for (; _idxGroupRecord < _groupRecords.Count; ++_idxGroupRecord)
					{
						currRecord = _groupRecords[_idxGroupRecord];
						var idx = currRecord.IndexOfDifferentColumn(_groupColNames, record);
						if (idx == -1)
							break;
					}

					// When the forward scan runs off the end, the whole list is searched from the
					// start.
					if (_idxGroupRecord >= _groupRecords.Count)
						_idxGroupRecord = _groupRecords.FindIndex(r => r.IndexOfDifferentColumn(_groupColNames, record) == -1);

					// A row of no known group spans only itself.
					if (_idxGroupRecord < 0)
					{
						_counts = _groupColNames.Select(col => 1L).ToList();
						for (var i = 0; i < _groupColNames.Count; i++)
							record.Add(_groupColNames[i] + ":nr", _counts[i]);
						return;
					}

					currRecord = _groupRecords[_idxGroupRecord];
					var count = _groupRecords[_idxGroupRecord].Count;
					// Levels before the first changed column keep their totals; the rest restart
					// at this group's count.
					for (var j = idxFirstColChanged; j < _counts.Count; j++)
						_counts[j] = count;

					for (var i = _idxGroupRecord + 1; i < _groupRecords.Count; ++i)
					{
						// Following groups add to each level whose leading columns they still
						// share; the loop stops at the first group that differs at or before the
						// changed column.
						var idx = currRecord.IndexOfDifferentColumn(_groupRecords[i]);
						if (idxFirstColChanged >= idx)
							break;

						count = _groupRecords[i].Count;
						for (var j = idxFirstColChanged; j < idx; j++)
							_counts[j] += count;
					}
				}

				for (var i = 0; i < _groupColNames.Count; i++)
					record.Add(_groupColNames[i] + ":nr", _counts[i]);
			}

			/// <summary>
			/// Index of the group record matching the last row; -1 before any row and after an
			/// unmatched row.
			/// </summary>
			private int _idxGroupRecord = -1;

			private List<string> _groupColNames;
			private List<GroupRecord> _groupRecords;
			private List<long> _counts;

			private class GroupRecord
			{
				public GroupRecord(SQLiteDataReader reader)
				{
					var colCount = reader.FieldCount - 1;

					Values = new object[colCount];
					IsStringValues = new bool[colCount];
					for (var i = 0; i < colCount; i++)
					{
						Values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
						IsStringValues[i] = Values[i] != null && Values[i] is string;
					}

					// Reads the last column as a long, the Int64 that SQLite returns for COUNT.
					Count = (long)reader.GetValue(colCount);
				}

				private object[] Values
				{
					get;
				}

				public long Count
				{
					get;
				}

				private bool[] IsStringValues
				{
					get;
				}

				/// <summary>
				/// Returns the first group column where the row differs, or -1 if all match.
				/// Strings compare case-insensitively and other values compare by object.Equals.
				/// </summary>
				public int IndexOfDifferentColumn(List<string> colNames, Dictionary<string, object> record)
				{
					var idx = -1;
					for (var i = 0; i < Values.Length; i++)
					{
						if (IsStringValues[i])
						{
							if (string.Compare(Values[i].ToString(), record[colNames[i]].ToString(), true) != 0)
							{
								idx = i;
								break;
							}
						}
						else
						{
							if (!object.Equals(Values[i], record[colNames[i]]))
							{
								idx = i;
								break;
							}
						}
					}
					return idx;
				}

				/// <summary>
				/// Same comparison between two group records, used to find how far neighbouring
				/// groups share leading values.
				/// </summary>
				public int IndexOfDifferentColumn(GroupRecord record)
				{
					var idx = -1;
					for (var i = 0; i < Values.Length; i++)
					{
						if (IsStringValues[i])
						{
							if (string.Compare(Values[i].ToString(), record.Values[i].ToString(), true) != 0)
							{
								idx = i;
								break;
							}
						}
						else
						{
							if (!object.Equals(Values[i], record.Values[i]))
							{
								idx = i;
								break;
							}
						}
					}
					return idx;
				}
			}
		}

		static readonly string[] GroupBySeparator = new string[] { "," };

		/// <summary>
		/// Lazy iterator, so nothing runs until the first MoveNext. It opens or reuses the report
		/// database, rebuilds the metadata, prepares GroupLevel and rollups, then yields one
		/// dictionary per row and sets GroupingLevel and Metadata for FetchNextRecord.
		/// </summary>
		protected IEnumerable<Dictionary<string, object>> EnumerateRecords(BinaryReader bReader)
		{
            // An on-disk database is used only when the cache is enabled and has a path; the GUID
            // file name keeps concurrent exports apart.
            var useObladexCache = ObladexCacheEnabled && !string.IsNullOrEmpty(OBLADEXCachePath);
            Guid guid = Guid.NewGuid();
            var reportDataDbPath = guid.ToString() + ".db";

            SQLiteConnection ds = null;
			if (ReportCache == null)
            {
                if (useObladexCache)
                {
                    ds = Common.Utils.CreateReportDataSet(string.Concat(OBLADEXCachePath, "\\", reportDataDbPath));
                }
                else 
                { 
                    ds = Common.Utils.CreateReportDataSet("");
                }

                try
                {
                    byte[] buffer = null;
                    // On any load failure, the stream and connection are closed and a generic
                    // ApplicationException is thrown.
                    Common.Utils.ReadDatabaseFromStream(bReader, ds, int.MaxValue, out buffer);
                }
                catch (Exception)
                {
                    bReader.Close();
                    ds.Close();
                    throw new ApplicationException("colTypes returned as zero.");
                }
            }
			else
				ds = ReportCache;

			string filters = "";
			// Only the first ViewState value is used as the filter.
			if (SavedRep.criteria.ContainsKey("ViewState"))
				filters = SavedRep.criteria["ViewState"].Values[0].ToString();
			string gridGroupBy = "";
			// "None" entries become empty and are dropped later by the split.
			if (SavedRep.criteria.ContainsKey("GroupBy"))
				gridGroupBy = string.Join(",", SavedRep.criteria["GroupBy"].Values.Select(x => x.ToString() == "None" ? "" :x.ToString()).ToArray());

			List<ColumnInfo> cols;
			XElement columnSettings;
			bool useCommonHeader;
			int groupingLevelMax;
			try
			{
				var reportCriteria = this.SavedRep?.criteria;
				cols = ds.GetOrderedColumns(Report.SharedMetadataXml);
				// Text output is detected by comparing the renderer's type name with
				// TextRenderer's.
				var forText = Renderer.GetType().Name == (typeof(TextRenderer).Name);
				var metadataXml = ReportUtil.PopulateDynamicColumns(this.Report.SharedMetadataXml, filters, gridGroupBy, cols.ToArray(), reportCriteria, forText, "MM/dd");

				Metadata = XElement.Parse(metadataXml);

				columnSettings = Metadata.XPathSelectElement("//AdditionalSettings/ColumnsSettings");

				// The effective grouping depth equals the number of group columns, minus one with
				// a common header.
				useCommonHeader = (columnSettings.GetAttrValue("commonGroupHeader") ?? "false").ToLowerInvariant() == "true";
				gridGroupBy = columnSettings.GetAttrValue("gridGroupBy") ?? "";
				if (string.IsNullOrEmpty(gridGroupBy))
					gridGroupBy = columnSettings.GetAttrValue("groupBy") ?? "";
				var groupBy = gridGroupBy.Split(GroupBySeparator, StringSplitOptions.RemoveEmptyEntries);
				groupingLevelMax = groupBy.Length;
				if (useCommonHeader) --groupingLevelMax;
			}
			catch (Exception)
			{
				ds.Close();
				throw;
			}

			try
			{
				var hasGrouplevelCol = false;
				using (var cmd = new SQLiteCommand("PRAGMA table_info(reportData);", ds))
				using (var tableInfoReader = cmd.ExecuteReader())
				{
					while(tableInfoReader.Read())
					{
						if (tableInfoReader["name"].ToString().ToLower().Equals("grouplevel"))
						{
							hasGrouplevelCol = true;
							break;
						}
					}
				}
				if (!hasGrouplevelCol)
				{
					var alterCommand = ds.CreateCommand();
					// The default marks every loaded row as a detail row at the deepest level,
					// which is the level GenerateRollupStatement aggregates from.
					alterCommand.CommandText = "ALTER TABLE reportData ADD COLUMN GroupLevel integer DEFAULT " + groupingLevelMax.ToString();
					alterCommand.ExecuteNonQuery();
				}

				if(useCommonHeader || this.Renderer.GroupRollup)
				{
					if (!useObladexCache)
					{
						GenerateRollup(ds, columnSettings, useCommonHeader);
					}
				}

				// A null result means no filter rules, which CreateSelectCommand turns into an
				// always-true clause.
				var gridFilters = GetScaledFilters(filters, columnSettings);
				CreateSelectCommandResults command;
				SQLiteDataReader reader;

				try
				{
					command = CreateSelectCommand(ds, columnSettings, gridFilters, useCommonHeader, false);
					reader = command.Command.ExecuteReader(CommandBehavior.SingleResult);
				}
				catch (Exception error)
				{
					// Only errors whose message contains "SQL logic error" are retried, and only
					// once, without ORDER BY; any other error propagates.
					if (error.Message.IndexOf("SQL logic error") == -1)
						throw;
					command = CreateSelectCommand(ds, columnSettings, gridFilters, useCommonHeader, true);
					reader = command.Command.ExecuteReader(CommandBehavior.SingleResult);
				}

				while (reader.Read())
				{
					var record = new Dictionary<string, object>();
					// Column 0 is GroupLevel, so the record dictionary holds only the columns
					// after it, with DBNull mapped to null.
					GroupingLevel = reader.GetInt32(0);
					for (var i = 1; i < reader.FieldCount; i++)
					{
						var fieldName = reader.GetName(i);
						record[fieldName] = !reader.IsDBNull(i) ? reader.GetValue(i) : null;
					}

					// Adds the :nr count entries before the row is yielded.
					command.DefineGroupCounts(record);

					yield return record;
				}

				reader.Close();
				command = null;
				reader = null;
			}
			finally
			{
				// Runs when the enumeration ends or the enumerator is disposed. Only a connection
				// opened here is closed, and the temporary cache file is deleted; a shared
				// ReportCache stays open.
				if (ReportCache == null)
				{
					ds.Close();
					if (useObladexCache)
						File.Delete(string.Concat(OBLADEXCachePath, "\\", reportDataDbPath));
				}
				Trace.TraceLog("StreamedReportExporter -> Finishing EnumarateRecords");
			}
		}

		/// <summary>
		/// Converts each numeric rule value from the displayed unit into stored units. It returns
		/// null when no rules exist, and rules on other formatters pass through unchanged.
		/// </summary>
		private static string GetScaledFilters(string viewState, XElement columnSettings)
		{
			var serializer = new XmlSerializer(typeof(ColumnsSettings));
			var columnSettingsObj = (ColumnsSettings)serializer.Deserialize(new StringReader(columnSettings.ToString()));
			var filterModel = GridFilter.GetFiltersFromViewState(viewState);

			if (filterModel?.rules == null)
				return null;

			foreach (var rule in filterModel.rules)

			{
				// Each rule's field must name a Column, otherwise First throws.
				switch (columnSettingsObj.Column.First(col => col.name == rule.field).formatter)
				{
					case "Selrifen.Formatters.ByteCount":
						rule.data = ScaleByteCount(rule,columnSettingsObj.byteCountUnit, columnSettingsObj.byteCountUnitCalculation ?? "iec");
						break;

					case "Selrifen.Formatters.DurationNumber":
						rule.data = ScaleDuration(rule, columnSettingsObj.durationUnit);
						break;
					case "Selrifen.Formatters.CustomNumber":
						rule.data = FormatCustomNumber(rule);
						break;
				}
			}

			return filterModel.ToString();
		}

		/// <summary>
		/// Turns a displayed byte value into a bound in bytes, half a display step away. Example:
		/// "gt 2" in kb (iec) gives delta 0.1, inc 0.05 and upper (2.05)×1024 = 2099.2.
		/// </summary>
		private static string ScaleByteCount(GridFilterRule rule, string byteCountUnit, string byteCountUnitCalculation)
		{
			if (!decimal.TryParse(rule.data, out decimal filterValue))
				return rule.data;

			var multiplier = decimal.One;
			// Default step 1.0 with multiplier 1, used for "byte" and unknown units.
			var delta = new decimal(10, 0, 0, false, 1);
			var times = new decimal(1024);

			// Only "decimal(si)" switches the base to 1000; the caller passes "iec" when unset.
			if (!string.IsNullOrEmpty(byteCountUnitCalculation) && byteCountUnitCalculation.Equals("decimal(si)"))
				times = new decimal(1000);

			switch (byteCountUnit)
			{
				case "kb":
					multiplier *= times;
					delta = new decimal(1, 0, 0, false, 1);
					break;
				case "mb":
					multiplier *= times * times;
					delta = new decimal(1, 0, 0, false, 2);
					break;
				case "gb":
					multiplier *= times * times * times;
					delta = new decimal(1, 0, 0, false, 3);
					break;
				case "tb":
					multiplier *= times * times * times * times;
					delta = new decimal(1, 0, 0, false, 4);
					break;
				case "pb":
					multiplier *= times * times * times * times * times;
					delta = new decimal(1, 0, 0, false, 5);
					break;
				case "byte":
					break;
			}

			// Half the display step: the constructed divisor is 2.0.
			var inc = delta / new decimal(20, 0, 0, false, 1);
			var upperValue = (filterValue + inc) * multiplier;
			// When the value equals one display step, the lower bound becomes 1E-11 instead of a
			// half-step below.
			var lowerValue = filterValue == delta ? new decimal(1, 0, 0, false, 11) : (filterValue - inc) * multiplier;
			return GetValueByRuleOp(rule, filterValue, lowerValue, upperValue);
		}

		/// <summary>
		/// Same rounding bounds as for byte counts, in seconds. Example: "lt 1.5" in hours gives
		/// inc 0.005 and lower 1.495×3600 = 5382.
		/// </summary>
		private static string ScaleDuration(GridFilterRule rule, string durationUnit)
		{
			if (!decimal.TryParse(rule.data, out decimal filterValue))
				return rule.data;

			var multiplier = decimal.One;
			var delta = new decimal(10, 0, 0, false, 1);

			switch (durationUnit)
			{
				case "seconds":
					delta = decimal.One;
					multiplier = decimal.One;
					break;
				case "dd:hh:mm:ss":
					delta = decimal.One;
					multiplier = decimal.One;
					break;
				case "minutes":
					delta = new decimal(1, 0, 0, false, 2);
					multiplier = new decimal(60);
					break;
				case "hours":
					delta = new decimal(1, 0, 0, false, 2);
					multiplier = new decimal(3600);
					break;
				case "days":
					delta = new decimal(1, 0, 0, false, 3);
					multiplier = new decimal(86400);
					break;
			}

			var inc = delta / new decimal(20, 0, 0, false, 1);
			var upperValue = (filterValue + inc) * multiplier;
			var lowerValue = filterValue == delta ? new decimal(1, 0, 0, false, 11) : (filterValue - inc) * multiplier;

			return GetValueByRuleOp(rule, filterValue, lowerValue, upperValue);
		}

		/// <summary>
		/// Widens the value by 0.5 each way; e.g. "gt 3" becomes 3.5.
		/// </summary>
		private static string FormatCustomNumber(GridFilterRule rule)
		{
			if (!decimal.TryParse(rule.data, out decimal filterValue))
				return rule.data;

			var lowerValue = filterValue - new decimal(5, 0, 0, false, 1);
			var upperValue = filterValue + new decimal(5, 0, 0, false, 1);

			return GetValueByRuleOp(rule, filterValue, lowerValue, upperValue);
		}

		/// <summary>
		/// gt and le use the upper bound, ge and lt the lower, eq and ne keep the unscaled value,
		/// and any other op falls back to the lower bound.
		/// </summary>
		private static string GetValueByRuleOp(GridFilterRule rule, decimal filterValue, decimal lowerLimit, decimal upperLimit)
		{
			switch (rule.op)
			{
				case "gt":
					return upperLimit.ToString();

				case "ge":
					return lowerLimit.ToString();

				case "lt":
					return lowerLimit.ToString();

				case "le":
					return upperLimit.ToString();

				case "eq":
					return filterValue.ToString();

				case "ne":
					return filterValue.ToString();

				default:
					return lowerLimit.ToString();
			}
		}
	}
}
