using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Common.Extensions;

namespace Common
{
    // The web UI's work on its local report cache (the SQLite database of CreateReportDataSet: reportData,
    // reportDataIndex, reportStatus).
    public static partial class Utils
    {
        /// <summary>Columns the UI keeps in reportData for itself: the row id and the selection flag.</summary>
        public static readonly string[] ReportData_SpecialColumns = { "__reportdataId", "__sel" };

        /// <summary>Copies every entry of other into the dictionary, replacing entries of the same key.</summary>
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> other)
        {
            if (other == null) return;
            foreach (var pair in other)
                dictionary[pair.Key] = pair.Value;
        }

        public static int? ToNullableInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : (int?)null;
        }

        /// <summary>The report's own reportData columns (not the UI's row id and selection flag), quoted and comma-separated,
        /// each prefixed with alias when given: the chart's data, whose first column is the label.</summary>
        public static string GetCsvColumnsMinusPK(SQLiteConnection db, string alias)
        {
            var prefix = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";
            return db.GetOrderedColumns(null)
                .Where(c => !c.Name.IsOneOf(true, ReportData_SpecialColumns))
                .Select(c => prefix + "[" + c.Name.Replace("]", "]]") + "]")
                .ToSeries(", ");
        }

        /// <summary>
        /// The rows of a drill-down data set (a table of the cache) that belong to the parent row: those whose
        /// columns named in parentRow hold its values, within the grid's filter; null when the cache has no such table.
        /// </summary>
        public static SQLiteCommand GetDrillDownViewCommand(SQLiteConnection db, GridFilter filter, string[] columnAndDataset, Dictionary<string, string> parentRow)
        {
            var dataset = columnAndDataset != null && columnAndDataset.Length > 1 ? columnAndDataset[1] : null;
            if (string.IsNullOrEmpty(dataset))
                return null;
            var command = db.CreateCommand();
            command.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @dataset";
            command.Parameters.Add(new SQLiteParameter("@dataset", dataset));
            if (Convert.ToInt64(command.ExecuteScalar()) == 0)
            {
                command.Dispose();
                return null;
            }
            command.Parameters.Clear();
            var conditions = new List<string>();
            if (parentRow != null)
            {
                int i = 0;
                foreach (var pair in parentRow)
                {
                    conditions.Add("dd.[" + pair.Key.Replace("]", "]]") + "] = @p" + i);
                    command.Parameters.Add(new SQLiteParameter("@p" + i, pair.Value));
                    i++;
                }
            }
            var filterText = filter?.ToString("dd");
            if (!string.IsNullOrWhiteSpace(filterText))
                conditions.Add(filterText);
            command.CommandText = "SELECT * FROM [" + dataset.Replace("]", "]]") + "] AS dd"
                + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : string.Empty);
            return command;
        }

        /// <summary>Removes the rows of the given zones (fqzonename) from the cache and recounts it.</summary>
        public static void DeleteReportRecords(SQLiteConnection db, string[] zoneIds)
        {
            if (zoneIds == null || zoneIds.Length == 0) return;
            using (var transaction = db.BeginTransaction())
            using (var command = db.CreateCommand())
            {
                command.Transaction = transaction;
                var names = zoneIds.Select((z, i) => "@z" + i).ToArray();
                for (int i = 0; i < names.Length; i++)
                    command.Parameters.Add(new SQLiteParameter(names[i], zoneIds[i]));
                command.CommandText = "DELETE FROM reportData WHERE fqzonename IN (" + string.Join(", ", names) + ")";
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                command.CommandText = @"
                    DELETE FROM reportDataIndex WHERE __reportdataId NOT IN (SELECT __reportdataId FROM reportData);
                    UPDATE reportStatus SET numRecords = (SELECT COUNT(*) FROM reportDataIndex), totalRecords = (SELECT COUNT(*) FROM reportData);";
                command.ExecuteNonQuery();
                transaction.Commit();
            }
        }

        /// <summary>Adds a row to the cache: the record's values for reportData's columns, the row id given by the cache.</summary>
        public static void AddReportRecord(SQLiteConnection db, object[] record)
        {
            var columns = db.GetOrderedColumns(null).OrderBy(c => c.Ordinal)
                .Where(c => !c.Name.IsOneOf(true, ReportData_SpecialColumns)).ToList();
            using (var command = db.CreateCommand())
            {
                var names = new List<string>();
                for (int i = 0; i < columns.Count && i < record.Length; i++)
                {
                    names.Add("@p" + i);
                    command.Parameters.Add(new SQLiteParameter("@p" + i, record[i] ?? DBNull.Value));
                }
                command.CommandText = "INSERT INTO reportData (" + string.Join(", ", columns.Take(names.Count).Select(c => "[" + c.Name.Replace("]", "]]") + "]"))
                    + ") VALUES (" + string.Join(", ", names) + ");"
                    + " UPDATE reportStatus SET totalRecords = (SELECT COUNT(*) FROM reportData);";
                command.ExecuteNonQuery();
            }
        }
    }
}
