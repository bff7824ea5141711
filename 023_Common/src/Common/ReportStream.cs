using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Common
{
    /// <summary>
    /// Streams the rows of a report query as they are read from SQL Server.
    /// Layout (the one Selrifen.DataSources writes too): an Int32 column count, one type code byte
    /// per column, one length-prefixed name per column, then one record per row until the end of
    /// the stream. A record starts with a null mask of (count + 7) / 8 bytes, bit i set when column
    /// i is NULL, followed by the values of the other columns in order.
    /// Type codes: 0 string, 1 byte, 2 Int16, 3 Int32, 4 Int64, 5 single, 6 double, 7 decimal,
    /// 8 boolean, 9 DateTime (ToBinary), 10 Guid, 11 byte[] (Int32 length, then the bytes). A
    /// column of any other type is sent as its invariant text under code 0.
    /// </summary>
    public class ReportStream : PipeStream
    {
        private const byte TypeString = 0;
        private const byte TypeByte = 1;
        private const byte TypeInt16 = 2;
        private const byte TypeInt32 = 3;
        private const byte TypeInt64 = 4;
        private const byte TypeSingle = 5;
        private const byte TypeDouble = 6;
        private const byte TypeDecimal = 7;
        private const byte TypeBoolean = 8;
        private const byte TypeDateTime = 9;
        private const byte TypeGuid = 10;
        private const byte TypeBinary = 11;

        /// <summary>
        /// Written by ReportDAL into the batch of a cached report, whose first result set holds
        /// the counts and is not part of the report data.
        /// </summary>
        private const string CachedReportMarker = "-- cached report";

        private static readonly ConcurrentDictionary<Guid, ReportStream> Running = new ConcurrentDictionary<Guid, ReportStream>();

        private readonly SqlConnection connection;
        private readonly string sql;
        private readonly BinaryWriter writer;
        private SqlCommand command;
        private SqlDataReader reader;
        private byte[] typeCodes;
        private Guid operationGuid;

        public ReportStream(SqlConnection connection, string sql)
        {
            this.connection = connection;
            this.sql = sql;
            writer = new BinaryWriter(buffer);
        }

        /// <summary>
        /// Runs the query and writes the header. Until the stream ends or is disposed,
        /// Cancel(operationGuid) cancels the query.
        /// </summary>
        public async Task InitAsync(Guid operationGuid)
        {
            this.operationGuid = operationGuid;
            Running[operationGuid] = this;
            try
            {
                command = new SqlCommand(sql, connection);
                if (connection.State != ConnectionState.Open)
                    await connection.OpenAsync().ConfigureAwait(false);
                reader = await command.ExecuteReaderAsync(CommandBehavior.CloseConnection).ConfigureAwait(false);
                if (sql.IndexOf(CachedReportMarker, StringComparison.Ordinal) >= 0)
                    await reader.NextResultAsync().ConfigureAwait(false);

                int count = reader.FieldCount;
                typeCodes = new byte[count];
                for (int i = 0; i < count; i++)
                    typeCodes[i] = TypeCodeOf(reader.GetFieldType(i));

                writer.Write(count);
                writer.Write(typeCodes);
                for (int i = 0; i < count; i++)
                    writer.Write(reader.GetName(i) ?? "");
                writer.Flush();
                buffer.Position = 0;
            }
            catch
            {
                Release();
                throw;
            }
        }

        /// <summary>
        /// Cancels the query of the stream started under operationGuid; false when no such stream
        /// is running.
        /// </summary>
        public static bool Cancel(Guid operationGuid)
        {
            ReportStream stream;
            if (!Running.TryGetValue(operationGuid, out stream)) return false;
            stream.command?.Cancel();
            return true;
        }

        /// <summary>
        /// Reads one record written with typeCodes; throws EndOfStreamException after the last one.
        /// </summary>
        /// <summary>
        /// A value typed in the grid (text) as the reportData column of the given SQLite type holds it; the text
        /// itself when it doesn't parse.
        /// </summary>
        public static object ConvertValueForSqliteType(string dataType, string value)
        {
            if (value == null) return null;
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            switch ((dataType ?? string.Empty).ToLowerInvariant())
            {
                case "tinyint":
                case "smallint":
                case "int":
                case "integer":
                case "bigint":
                    long l; return long.TryParse(value, System.Globalization.NumberStyles.Integer, culture, out l) ? (object)l : value;
                case "real":
                case "double":
                case "decimal":
                    double d; return double.TryParse(value, System.Globalization.NumberStyles.Float, culture, out d) ? (object)d : value;
                case "bit":
                    bool b; if (bool.TryParse(value, out b)) return b;
                    return value == "1" ? true : value == "0" ? (object)false : value;
                case "datetime":
                    DateTime t; return DateTime.TryParse(value, culture, System.Globalization.DateTimeStyles.None, out t) ? (object)t : value;
                case "uniqueidentifier":
                    Guid g; return Guid.TryParse(value, out g) ? (object)g : value;
                default:
                    return value;
            }
        }

        public static object[] ReadRecord(BinaryReader reader, byte[] typeCodes)
        {
            byte[] nulls = new byte[(typeCodes.Length + 7) / 8];
            for (int i = 0; i < nulls.Length; i++)
                nulls[i] = reader.ReadByte();

            object[] values = new object[typeCodes.Length];
            for (int i = 0; i < typeCodes.Length; i++)
            {
                if ((nulls[i / 8] & (1 << (i % 8))) != 0) continue;
                switch (typeCodes[i])
                {
                    case TypeByte: values[i] = reader.ReadByte(); break;
                    case TypeInt16: values[i] = reader.ReadInt16(); break;
                    case TypeInt32: values[i] = reader.ReadInt32(); break;
                    case TypeInt64: values[i] = reader.ReadInt64(); break;
                    case TypeSingle: values[i] = reader.ReadSingle(); break;
                    case TypeDouble: values[i] = reader.ReadDouble(); break;
                    case TypeDecimal: values[i] = reader.ReadDecimal(); break;
                    case TypeBoolean: values[i] = reader.ReadBoolean(); break;
                    case TypeDateTime: values[i] = DateTime.FromBinary(reader.ReadInt64()); break;
                    case TypeGuid: values[i] = new Guid(reader.ReadBytes(16)); break;
                    case TypeBinary: values[i] = reader.ReadBytes(reader.ReadInt32()); break;
                    default: values[i] = reader.ReadString(); break;
                }
            }
            return values;
        }

        protected override bool FetchRecord()
        {
            if (reader == null || !reader.Read())
            {
                Release();
                return false;
            }

            int count = typeCodes.Length;
            byte[] nulls = new byte[(count + 7) / 8];
            for (int i = 0; i < count; i++)
                if (reader.IsDBNull(i)) nulls[i / 8] |= (byte)(1 << (i % 8));
            writer.Write(nulls);

            for (int i = 0; i < count; i++)
            {
                if (reader.IsDBNull(i)) continue;
                object value = reader.GetValue(i);
                switch (typeCodes[i])
                {
                    case TypeByte: writer.Write((byte)value); break;
                    case TypeInt16: writer.Write((short)value); break;
                    case TypeInt32: writer.Write((int)value); break;
                    case TypeInt64: writer.Write((long)value); break;
                    case TypeSingle: writer.Write((float)value); break;
                    case TypeDouble: writer.Write((double)value); break;
                    case TypeDecimal: writer.Write((decimal)value); break;
                    case TypeBoolean: writer.Write((bool)value); break;
                    case TypeDateTime: writer.Write(((DateTime)value).ToBinary()); break;
                    case TypeGuid: writer.Write(((Guid)value).ToByteArray()); break;
                    case TypeBinary:
                        byte[] bytes = (byte[])value;
                        writer.Write(bytes.Length);
                        writer.Write(bytes);
                        break;
                    default: writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture)); break;
                }
            }
            writer.Flush();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Release();
            base.Dispose(disposing);
        }

        private static byte TypeCodeOf(Type type)
        {
            if (type == typeof(byte)) return TypeByte;
            if (type == typeof(short)) return TypeInt16;
            if (type == typeof(int)) return TypeInt32;
            if (type == typeof(long)) return TypeInt64;
            if (type == typeof(float)) return TypeSingle;
            if (type == typeof(double)) return TypeDouble;
            if (type == typeof(decimal)) return TypeDecimal;
            if (type == typeof(bool)) return TypeBoolean;
            if (type == typeof(DateTime)) return TypeDateTime;
            if (type == typeof(Guid)) return TypeGuid;
            if (type == typeof(byte[])) return TypeBinary;
            return TypeString;
        }

        private void Release()
        {
            ReportStream registered;
            if (Running.TryGetValue(operationGuid, out registered) && ReferenceEquals(registered, this))
                Running.TryRemove(operationGuid, out registered);
            reader?.Dispose();
            reader = null;
            command?.Dispose();
            command = null;
            connection?.Dispose();
        }
    }
}
