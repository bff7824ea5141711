using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Web.Script.Serialization;

namespace Common
{
    /// <summary>
    /// Shared helpers of the Common assembly.
    /// </summary>
    public static partial class Utils
    {
        private const string RemoteRegistryServiceName = "RemoteRegistry";

        public static T ParseJson<T>(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }

        /// <summary>
        /// Host name with the DNS domain appended when the machine has one.
        /// </summary>
        public static string GetFullyQualifiedLocalhostName()
        {
            try
            {
                var ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                return string.IsNullOrWhiteSpace(ipProperties.DomainName) ? ipProperties.HostName : $"{ipProperties.HostName}.{ipProperties.DomainName}";
            }
            catch (NetworkInformationException)
            {
                return Environment.MachineName;
            }
        }

        /// <summary>
        /// Moves host (matched without regard to case) to the head of hosts; a host that is not in
        /// the list is not added.
        /// </summary>
        public static void MoveHostToFirst(ref List<string> hosts, string host)
        {
            int index = hosts.FindIndex(h => string.Equals(h, host, StringComparison.OrdinalIgnoreCase));
            if (index > 0)
            {
                string found = hosts[index];
                hosts.RemoveAt(index);
                hosts.Insert(0, found);
            }
        }

        /// <summary>
        /// Starts the local Remote Registry service when it is not running.
        /// </summary>
        public static void StartRemoteRegistryService()
        {
            using (var service = new ServiceController(RemoteRegistryServiceName))
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }

        /// <summary>
        /// One-column table ("Id", int) for a table-valued id list parameter; null gives an empty table.
        /// </summary>
        public static DataTable ToIdTable(int[] ids)
        {
            return ToTable("Id", ids);
        }

        public static DataTable ToIdTable(long[] ids)
        {
            return ToTable("Id", ids);
        }

        public static DataTable ToGuidTable(Guid[] ids)
        {
            return ToTable("Id", ids);
        }

        /// <summary>
        /// Two-column table ("Id", "Content") with one row per entry; null gives an empty table.
        /// </summary>
        public static DataTable ToIdContentDataTable(Dictionary<string, string> items)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Content", typeof(string));
            if (items != null)
            {
                foreach (KeyValuePair<string, string> item in items)
                    table.Rows.Add(item.Key, item.Value);
            }
            return table;
        }

        private static DataTable ToTable<T>(string column, T[] values)
        {
            DataTable table = new DataTable();
            table.Columns.Add(column, typeof(T));
            if (values != null)
            {
                foreach (T value in values)
                    table.Rows.Add(value);
            }
            return table;
        }

        /// <summary>
        /// Sets key to value, adding the key when the dictionary lacks it.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// The text as an int, or defaultValue when it is not one (null included).
        /// </summary>
        public static int ToInt(this string value, int defaultValue)
        {
            return int.TryParse(value, out int result) ? result : defaultValue;
        }

        /// <summary>
        /// As ToInt(value, defaultValue), raised to minValue when it is below it.
        /// </summary>
        public static int ToInt(this string value, int defaultValue, int minValue)
        {
            return Math.Max(value.ToInt(defaultValue), minValue);
        }

        /// <summary>
        /// The text as a bool ("true"/"false", any case), or defaultValue when it is not one (null included).
        /// </summary>
        public static bool ToBool(this string value, bool defaultValue)
        {
            return bool.TryParse(value, out bool result) ? result : defaultValue;
        }

        /// <summary>
        /// SQL literal of an optional int: the number, or NULL.
        /// </summary>
        public static string NInt(int? value)
        {
            return value.HasValue ? value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : "NULL";
        }

        /// <summary>
        /// SQL string literal with its quotes doubled, or NULL for null.
        /// </summary>
        public static string MakeSqlString(string value)
        {
            return value == null ? "NULL" : "'" + EscapeSqlQuotes(value) + "'";
        }

        public static string EscapeSqlQuotes(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Turns a search text into a LIKE pattern: the LIKE wildcards it holds match themselves,
        /// '*' matches any text, and an empty text matches everything.
        /// </summary>
        public static string FormatForSqlLike(string filter)
        {
            if (string.IsNullOrEmpty(filter)) return "%";
            return filter.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]").Replace('*', '%');
        }

        /// <summary>
        /// The value of the element's attribute, or null when the element lacks it.
        /// </summary>
        public static string GetAttrValue(this System.Xml.Linq.XElement element, string attributeName)
        {
            return element.Attribute(attributeName)?.Value;
        }

        /// <summary>
        /// Opens the local report cache: an SQLite database in the file at path, or in memory when
        /// path is empty, with its reportStatus row. reportData is made by ReadDatabaseFromStream.
        /// </summary>
        public static System.Data.SQLite.SQLiteConnection CreateReportDataSet(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                string folder = System.IO.Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder)) System.IO.Directory.CreateDirectory(folder);
            }
            var builder = new System.Data.SQLite.SQLiteConnectionStringBuilder { DataSource = string.IsNullOrEmpty(path) ? ":memory:" : path };
            var connection = new System.Data.SQLite.SQLiteConnection(builder.ConnectionString);
            connection.Open();
            ReportStatus.Create(connection);
            return connection;
        }

        /// <summary>
        /// Reads the header of a report data stream (the layout ReportStream writes: column count,
        /// type codes, names), makes the reportData table from it and reads up to maxRows records
        /// into it. True when the stream ended within maxRows; false when rows may remain, to be
        /// read with ReadReportRecords and the type codes given back.
        /// </summary>
        public static bool ReadDatabaseFromStream(System.IO.BinaryReader reader, System.Data.SQLite.SQLiteConnection db, int maxRows, out byte[] colTypes)
        {
            int count = reader.ReadInt32();
            colTypes = reader.ReadBytes(count);
            var columns = new string[count];
            for (int i = 0; i < count; i++)
                columns[i] = "[" + reader.ReadString().Replace("]", "]]") + "] " + SQLiteTypeName(colTypes[i]);

            using (var command = db.CreateCommand())
            {
                // The UI's own columns first (ReportData_SpecialColumns: the row id, the selection flag), and the grid's
                // row order (reportDataIndex), which the grid queries join.
                command.CommandText = "CREATE TABLE reportData (__reportdataId INTEGER PRIMARY KEY, __sel INTEGER NOT NULL DEFAULT 0, "
                    + string.Join(", ", columns) + "); CREATE TABLE IF NOT EXISTS reportDataIndex (index_id INTEGER PRIMARY KEY AUTOINCREMENT, __reportdataId INTEGER NOT NULL)";
                command.ExecuteNonQuery();
            }
            return ReadReportRecords(reader, db, colTypes, maxRows);
        }

        /// <summary>
        /// Reads up to maxRows records of the stream into reportData; true when the stream ended.
        /// </summary>
        public static bool ReadReportRecords(System.IO.BinaryReader reader, System.Data.SQLite.SQLiteConnection db, byte[] colTypes, int maxRows)
        {
            bool ended = false;
            using (var transaction = db.BeginTransaction())
            using (var command = db.CreateCommand())
            {
                var names = new string[colTypes.Length];
                for (int i = 0; i < colTypes.Length; i++)
                {
                    names[i] = "@p" + i;
                    command.Parameters.Add(new System.Data.SQLite.SQLiteParameter(names[i]));
                }
                command.CommandText = "INSERT INTO reportData VALUES (NULL, 0, " + string.Join(", ", names) + ")";
                command.Transaction = transaction;

                for (int row = 0; row < maxRows; row++)
                {
                    object[] values;
                    try
                    {
                        values = ReportStream.ReadRecord(reader, colTypes);
                    }
                    catch (System.IO.EndOfStreamException)
                    {
                        ended = true;
                        break;
                    }
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters[i].Value = values[i] ?? DBNull.Value;
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            return ended;
        }

        /// <summary>
        /// The SQLite column type for a ReportStream type code, named so that the provider reads
        /// the value back as the type it was sent as.
        /// </summary>
        private static string SQLiteTypeName(byte typeCode)
        {
            switch (typeCode)
            {
                case 1: return "tinyint";
                case 2: return "smallint";
                case 3: return "int";
                case 4: return "bigint";
                case 5: return "real";
                case 6: return "double";
                case 7: return "decimal";
                case 8: return "bit";
                case 9: return "datetime";
                case 10: return "uniqueidentifier";
                case 11: return "blob";
                default: return "text";
            }
        }

        /// <summary>
        /// The columns of reportData (name, ordinal, SQLite type; each in use, as the data holds it): those named in the metadata's
        /// ColumnsSettings first, in that order, then the rest in table order.
        /// </summary>
        public static List<ColumnInfo> GetOrderedColumns(this System.Data.SQLite.SQLiteConnection db, string sharedMetadataXml)
        {
            var columns = new List<ColumnInfo>();
            using (var command = db.CreateCommand())
            {
                command.CommandText = "PRAGMA table_info(reportData)";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        columns.Add(new ColumnInfo(reader["name"].ToString(), Convert.ToInt32(reader["cid"])) { DataType = reader["type"].ToString(), InUse = true });
                }
            }
            if (string.IsNullOrEmpty(sharedMetadataXml)) return columns;

            var settings = new List<string>();
            foreach (var column in System.Xml.XPath.Extensions.XPathSelectElements(System.Xml.Linq.XElement.Parse(sharedMetadataXml), "//AdditionalSettings/ColumnsSettings/Column"))
                settings.Add(column.GetAttrValue("name"));
            Func<ColumnInfo, int> place = c => settings.IndexOf(c.Name) < 0 ? int.MaxValue : settings.IndexOf(c.Name);
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(columns, place), c => c.Ordinal));
        }

        private static readonly string[] NumericTypes = { "tinyint", "smallint", "int", "integer", "bigint", "real", "float", "double", "decimal", "numeric", "money", "single" };

        /// <summary>
        /// True for the SQLite/SQL numeric column types (any case).
        /// </summary>
        public static bool IsNumeric(string dataType)
        {
            return dataType != null && Array.IndexOf(NumericTypes, dataType.Trim().ToLowerInvariant()) >= 0;
        }

        /// <summary>
        /// The grid's search operators for a column of the given type: comparisons for numbers and
        /// dates, text matches for the rest.
        /// </summary>
        public static string GenerateSearchOptions(string dataType)
        {
            bool ordered = IsNumeric(dataType) || string.Equals(dataType?.Trim(), "datetime", StringComparison.OrdinalIgnoreCase);
            return ordered ? "{sopt:['eq','ne','lt','le','gt','ge']}" : "{sopt:['cn','nc','eq','ne','bw','bn','ew','en']}";
        }

        /// <summary>
        /// Thrown by SplitEmailString when the list holds no address.
        /// </summary>
        public class EmptyEmailException : Exception
        {
            public EmptyEmailException() : base("The e-mail address list is empty.") { }
        }

        /// <summary>
        /// The addresses of a list separated by commas, semicolons or line breaks, trimmed, empty
        /// entries dropped. Throws EmptyEmailException when none is left.
        /// </summary>
        public static string[] SplitEmailString(string emails)
        {
            string[] addresses = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(
                System.Linq.Enumerable.Select((emails ?? string.Empty).Split(new[] { ',', ';', '\r', '\n' }), a => a.Trim()),
                a => a.Length > 0));
            if (addresses.Length == 0)
                throw new EmptyEmailException();
            return addresses;
        }

        /// <summary>
        /// A nullable value as audit-log text: its ToString(), or an empty string when it has none.
        /// </summary>
        public static string GetAuditNullableValue<T>(this T? value) where T : struct
        {
            return value.HasValue ? value.Value.ToString() : string.Empty;
        }

        /// <summary>
        /// A date as audit-log text (yyyy-MM-dd HH:mm:ss, invariant culture).
        /// </summary>
        public static string GetAuditDateValue(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An XML value indented for the audit log; text that is not XML comes back as it is.
        /// </summary>
        public static string FormatAuditLogXml(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return xml;
            try
            {
                return System.Xml.Linq.XElement.Parse(xml).ToString();
            }
            catch (System.Xml.XmlException)
            {
                return xml;
            }
        }

        /// <summary>
        /// True when both lists hold the same ids, whatever their order or repeats; null counts as empty.
        /// </summary>
        public static bool AreIdListsEqual(List<int> ids, List<int> otherIds)
        {
            return new HashSet<int>(ids ?? new List<int>()).SetEquals(otherIds ?? new List<int>());
        }

        /// <summary>
        /// The fields of one CSV line: split on commas outside double quotes; a quoted field loses
        /// its quotes and "" inside it stands for one quote. An empty line gives one empty field.
        /// </summary>
        public static string[] SplitCSVRow(string row)
        {
            var fields = new List<string>();
            var field = new System.Text.StringBuilder();
            bool quoted = false;
            row = (row ?? string.Empty).TrimEnd('\r', '\n');
            for (int i = 0; i < row.Length; i++)
            {
                char c = row[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < row.Length && row[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        /// <summary>
        /// Gives the IIS worker accounts (BUILTIN\IIS_IUSRS, S-1-5-32-568) full control of a folder,
        /// inherited by its subfolders and files, so the web site can read and write it.
        /// </summary>
        public static void GrantFolderFullPermissionToIIS_IUSRS(string folderPath)
        {
            var directory = new System.IO.DirectoryInfo(folderPath);
            System.Security.AccessControl.DirectorySecurity security = directory.GetAccessControl();
            security.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                new System.Security.Principal.SecurityIdentifier("S-1-5-32-568"),
                System.Security.AccessControl.FileSystemRights.FullControl,
                System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                System.Security.AccessControl.PropagationFlags.None,
                System.Security.AccessControl.AccessControlType.Allow));
            directory.SetAccessControl(security);
        }
    }
}
