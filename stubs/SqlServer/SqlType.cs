// SQL Server data types on the wire (TYPE_INFO and values), both ways, and their MariaDB counterparts.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

sealed class SqlType
{
    public const byte Null = 0x1F, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B,
        Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A, Int8 = 0x7F,
        Guid = 0x24, IntN = 0x26, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B,
        BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F,
        Image = 0x22, Text = 0x23, NText = 0x63, BigVarBinary = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD,
        BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF, Xml = 0xF1, Tvp = 0xF3;

    /// <summary>SQL_Latin1_General_CP1_CI_AS, the collation the stand-in announces.</summary>
    public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public byte Id;
    public int Length;          // fixed/byte length, USHORT max length (0xFFFF = max), or LONGLEN max length
    public byte Precision, Scale;
    public byte[] Collation;
    public bool Plp => Length == 0xFFFF && (Id is BigVarChar or NVarChar or BigVarBinary) || Id == Xml;
    public TvpValue TvpInfo;    // set on a table-valued parameter's type

    public static SqlType Of(byte id, int length = 0, byte precision = 0, byte scale = 0) =>
        new() { Id = id, Length = length, Precision = precision, Scale = scale,
                Collation = id is BigVarChar or BigChar or NVarChar or NChar or Text or NText ? DefaultCollation : null };

    public static readonly SqlType IntType = Of(IntN, 4);

    bool IsUnicode => Id is NVarChar or NChar or NText or Xml;

    Encoding CharEncoding()
    {
        if (Collation != null && (Collation[3] & 0x04) != 0) return Encoding.UTF8;   // UTF-8 collation
        return Encoding.GetEncoding(1252);
    }

    // ---- reading (RPC parameters, TVP columns) ----

    public static SqlType ReadTypeInfo(TdsReader r)
    {
        var t = new SqlType { Id = r.Byte() };
        switch (t.Id)
        {
            case Null: break;
            case Int1: case Bit: t.Length = 1; break;
            case Int2: t.Length = 2; break;
            case Int4: case DateTim4: case Flt4: case Money4: t.Length = 4; break;
            case Money: case DateTime: case Flt8: case Int8: t.Length = 8; break;
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: t.Length = r.Byte(); break;
            case DecimalN: case NumericN: t.Length = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
            case DateN: t.Length = 3; break;
            case TimeN: case DateTime2N: case DateTimeOffsetN: t.Scale = r.Byte(); break;
            case BigVarBinary: case BigBinary: t.Length = r.UShort(); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar: t.Length = r.UShort(); t.Collation = r.Bytes(5); break;
            case Image: t.Length = r.Int(); break;
            case Text: case NText: t.Length = r.Int(); t.Collation = r.Bytes(5); break;
            case Xml:
                if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); }
                break;
            case Tvp: t.TvpInfo = TvpValue.ReadHeader(r); break;
            default: throw new NotSupportedException($"TDS type 0x{t.Id:X2} is not supported by the stand-in");
        }
        return t;
    }

    /// <summary>Reads one value of this type; DBNull.Value for NULL.</summary>
    public object ReadValue(TdsReader r)
    {
        switch (Id)
        {
            case Null: return DBNull.Value;
            case Int1: return r.Byte();
            case Bit: return r.Byte() != 0;
            case Int2: return (short)r.UShort();
            case Int4: return r.Int();
            case Int8: return r.Long();
            case Flt4: return BitConverter.Int32BitsToSingle(r.Int());
            case Flt8: return BitConverter.Int64BitsToDouble(r.Long());
            case Money: return ReadMoney8(r);
            case Money4: return r.Int() / 10000m;
            case DateTime: return ReadDateTime8(r);
            case DateTim4: return ReadDateTime4(r);
            case Tvp: return TvpInfo.ReadRows(r);
            case Xml: { var b = r.Plp(); return b == null ? DBNull.Value : DecodeUnicode(b); }
        }
        if (Id is Image or Text or NText)
        {
            // In an RPC parameter the legacy LOB types carry a 4-byte length and no text pointer.
            int len = r.Int();
            if (len == -1) return DBNull.Value;
            var bytes = r.Bytes(len);
            return Id == Image ? bytes : Id == NText ? Encoding.Unicode.GetString(bytes) : CharEncoding().GetString(bytes);
        }
        if (Id is BigVarBinary or BigBinary or BigVarChar or BigChar or NVarChar or NChar)
        {
            byte[] bytes;
            if (Plp) bytes = r.Plp();
            else
            {
                int len = r.UShort();
                bytes = len == 0xFFFF ? null : r.Bytes(len);
            }
            if (bytes == null) return DBNull.Value;
            if (Id is BigVarBinary or BigBinary) return bytes;
            return IsUnicode ? Encoding.Unicode.GetString(bytes) : CharEncoding().GetString(bytes);
        }
        int n = r.Byte();
        if (n == 0) return DBNull.Value;
        switch (Id)
        {
            case IntN: return n switch { 1 => r.Byte(), 2 => (short)r.UShort(), 4 => r.Int(), _ => (object)r.Long() };
            case BitN: return r.Byte() != 0;
            case FltN: return n == 4 ? BitConverter.Int32BitsToSingle(r.Int()) : BitConverter.Int64BitsToDouble(r.Long());
            case MoneyN: return n == 4 ? r.Int() / 10000m : ReadMoney8(r);
            case DateTimN: return n == 4 ? ReadDateTime4(r) : ReadDateTime8(r);
            case Guid: return new System.Guid(r.Bytes(16));
            case DecimalN: case NumericN:
            {
                bool positive = r.Byte() == 1;
                var mag = new BigInteger(r.Bytes(n - 1), isUnsigned: true);
                var value = (decimal)mag / Pow10(Scale);
                return positive ? value : -value;
            }
            case DateN: return System.DateTime.MinValue.AddDays(Read3(r));
            case TimeN: return TimeSpan.FromTicks(ReadTime(r, n));
            case DateTime2N:
            {
                long ticks = ReadTime(r, n - 3);
                return System.DateTime.MinValue.AddDays(Read3(r)).AddTicks(ticks);
            }
            case DateTimeOffsetN:
            {
                long ticks = ReadTime(r, n - 5);
                var utc = System.DateTime.MinValue.AddDays(Read3(r)).AddTicks(ticks);
                short offset = (short)r.UShort();
                return new DateTimeOffset(utc.AddMinutes(offset), TimeSpan.FromMinutes(offset));
            }
        }
        throw new NotSupportedException($"TDS type 0x{Id:X2}");
    }

    long ReadTime(TdsReader r, int n)
    {
        long v = 0;
        for (int i = 0; i < n; i++) v |= (long)r.Byte() << (8 * i);
        for (int s = Scale; s < 7; s++) v *= 10;
        return v;
    }

    static int Read3(TdsReader r) => r.Byte() | r.Byte() << 8 | r.Byte() << 16;
    static decimal ReadMoney8(TdsReader r) { long hi = r.Int(); long lo = r.UInt(); return ((hi << 32) | lo) / 10000m; }
    static readonly System.DateTime Base1900 = new(1900, 1, 1);
    static object ReadDateTime8(TdsReader r) { int days = r.Int(); uint ticks = r.UInt(); return Base1900.AddDays(days).AddMilliseconds(ticks * 10.0 / 3.0); }
    static object ReadDateTime4(TdsReader r) { int days = r.UShort(); int minutes = r.UShort(); return Base1900.AddDays(days).AddMinutes(minutes); }
    static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }
    static string DecodeUnicode(byte[] b) => b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE ? Encoding.Unicode.GetString(b, 2, b.Length - 2) : Encoding.Unicode.GetString(b);

    // ---- writing (result columns, output parameters) ----

    public void WriteTypeInfo(TokenWriter w)
    {
        w.Byte(Id);
        switch (Id)
        {
            case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: w.Byte((byte)Length); break;
            case DecimalN: case NumericN: w.Byte(17); w.Byte(Precision); w.Byte(Scale); break;
            case DateN: break;
            case TimeN: case DateTime2N: case DateTimeOffsetN: w.Byte(Scale); break;
            case BigVarBinary: case BigBinary: w.UShort((ushort)Length); break;
            case BigVarChar: case BigChar: case NVarChar: case NChar: w.UShort((ushort)Length); w.Bytes(Collation ?? DefaultCollation); break;
            case Xml: w.Byte(0); break;
            default: throw new NotSupportedException($"writing TDS type 0x{Id:X2}");
        }
    }

    /// <summary>The type a value is sent back as: fixed-length request types become their nullable forms.</summary>
    public SqlType ForOutput()
    {
        switch (Id)
        {
            case Int1: case Int2: case Int4: case Int8: return Of(IntN, Length);
            case Bit: return Of(BitN, 1);
            case Flt4: case Flt8: return Of(FltN, Length);
            case Money: case Money4: return Of(MoneyN, Length);
            case DateTime: case DateTim4: return Of(DateTimN, Length);
            case Null: return IntType;
            case Text: return Of(BigVarChar, 0xFFFF);
            case NText: return Of(NVarChar, 0xFFFF);
            case Image: return Of(BigVarBinary, 0xFFFF);
            case DecimalN: case NumericN: return Of(Id, 17, Precision, Scale);
            default: return this;
        }
    }

    public void WriteValue(TokenWriter w, object value)
    {
        bool isNull = value == null || value is DBNull;
        if (Plp)
        {
            if (isNull) { w.ULong(0xFFFFFFFFFFFFFFFF); return; }
            var bytes = EncodeBytes(value);
            w.ULong((ulong)bytes.Length);
            if (bytes.Length > 0) { w.UInt((uint)bytes.Length); w.Bytes(bytes); }
            w.UInt(0);
            return;
        }
        if (Id is BigVarBinary or BigBinary or BigVarChar or BigChar or NVarChar or NChar)
        {
            if (isNull) { w.UShort(0xFFFF); return; }
            var bytes = EncodeBytes(value);
            w.UShort((ushort)bytes.Length); w.Bytes(bytes);
            return;
        }
        if (isNull) { w.Byte(0); return; }
        switch (Id)
        {
            case IntN:
                long l = ToLong(value);
                w.Byte((byte)Length);
                if (Length == 1) w.Byte((byte)l);
                else if (Length == 2) w.UShort((ushort)(short)l);
                else if (Length == 4) w.Int(checked((int)l));
                else w.Long(l);
                return;
            case BitN: w.Byte(1); w.Byte(ToBool(value) ? (byte)1 : (byte)0); return;
            case FltN:
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                w.Byte((byte)Length);
                if (Length == 4) w.Int(BitConverter.SingleToInt32Bits((float)d)); else w.Long(BitConverter.DoubleToInt64Bits(d));
                return;
            case MoneyN:
            {
                long money = (long)decimal.Round(ToDecimal(value) * 10000m);
                w.Byte((byte)Length);
                if (Length == 4) w.Int((int)money); else { w.Int((int)(money >> 32)); w.UInt((uint)money); }
                return;
            }
            case DateTimN:
            {
                var dt = ToDateTime(value);
                if (dt < Base1900.AddYears(-147)) dt = new System.DateTime(1753, 1, 1);
                w.Byte((byte)Length);
                if (Length == 4)
                {
                    w.UShort((ushort)(dt.Date - Base1900).Days);
                    w.UShort((ushort)dt.TimeOfDay.TotalMinutes);
                }
                else
                {
                    w.Int((dt.Date - Base1900).Days);
                    w.UInt((uint)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                }
                return;
            }
            case Guid:
                w.Byte(16);
                w.Bytes((value is System.Guid g ? g : System.Guid.Parse(value.ToString())).ToByteArray());
                return;
            case DecimalN: case NumericN:
            {
                decimal m = decimal.Round(ToDecimal(value), Scale);
                w.Byte(17);
                w.Byte(m < 0 ? (byte)0 : (byte)1);
                var mag = BigInteger.Abs(new BigInteger(m * Pow10(Scale)));
                var bytes = new byte[16];
                mag.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.Bytes(bytes);
                return;
            }
            case DateN:
                w.Byte(3); Write3(w, (ToDateTime(value).Date - System.DateTime.MinValue).Days);
                return;
            case TimeN:
                w.Byte(TimeLength); WriteTime(w, ToTimeSpan(value).Ticks);
                return;
            case DateTime2N:
            {
                var dt = ToDateTime(value);
                w.Byte((byte)(TimeLength + 3)); WriteTime(w, dt.TimeOfDay.Ticks); Write3(w, (dt.Date - System.DateTime.MinValue).Days);
                return;
            }
            case DateTimeOffsetN:
            {
                var dto = value is DateTimeOffset o ? o : new DateTimeOffset(System.DateTime.SpecifyKind(ToDateTime(value), DateTimeKind.Utc));
                var utc = dto.UtcDateTime;
                w.Byte((byte)(TimeLength + 5)); WriteTime(w, utc.TimeOfDay.Ticks); Write3(w, (utc.Date - System.DateTime.MinValue).Days);
                w.UShort((ushort)(short)dto.Offset.TotalMinutes);
                return;
            }
        }
        throw new NotSupportedException($"writing TDS type 0x{Id:X2}");
    }

    byte TimeLength => Scale <= 2 ? (byte)3 : Scale <= 4 ? (byte)4 : (byte)5;

    void WriteTime(TokenWriter w, long ticks)
    {
        for (int s = Scale; s < 7; s++) ticks /= 10;
        for (int i = 0; i < TimeLength; i++) w.Byte((byte)(ticks >> (8 * i)));
    }

    static void Write3(TokenWriter w, int v) { w.Byte((byte)v); w.Byte((byte)(v >> 8)); w.Byte((byte)(v >> 16)); }

    byte[] EncodeBytes(object value)
    {
        if (Id is BigVarBinary or BigBinary)
            return value as byte[] ?? (value is System.Guid g ? g.ToByteArray() : Encoding.UTF8.GetBytes(ToText(value)));
        if (value is byte[] raw) value = Encoding.UTF8.GetString(raw);
        return IsUnicode ? Encoding.Unicode.GetBytes(ToText(value)) : CharEncoding().GetBytes(ToText(value));
    }

    // ---- conversions from whatever MariaDB hands back ----

    public static string ToText(object v) => v switch
    {
        System.DateTime dt => dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString(),
    };

    static long ToLong(object v) => v switch
    {
        bool b => b ? 1 : 0,
        string s => long.Parse(s, CultureInfo.InvariantCulture),
        byte[] b => long.Parse(Encoding.UTF8.GetString(b), CultureInfo.InvariantCulture),
        _ => Convert.ToInt64(v, CultureInfo.InvariantCulture),
    };

    static bool ToBool(object v) => v switch
    {
        bool b => b,
        string s => s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase),
        _ => Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0,
    };

    static decimal ToDecimal(object v) => v is string s ? decimal.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDecimal(v, CultureInfo.InvariantCulture);

    static System.DateTime ToDateTime(object v) => v switch
    {
        System.DateTime dt => dt,
        DateTimeOffset o => o.DateTime,
        byte[] b => System.DateTime.Parse(Encoding.UTF8.GetString(b), CultureInfo.InvariantCulture),
        _ => System.DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture),
    };

    static TimeSpan ToTimeSpan(object v) => v is TimeSpan t ? t : TimeSpan.Parse(v.ToString(), CultureInfo.InvariantCulture);

    // ---- MariaDB side ----

    /// <summary>The MariaDB column type that holds this type's values (used for TVP temporary tables).</summary>
    public string MariaDbType()
    {
        switch (Id)
        {
            case Int1: return "TINYINT UNSIGNED";
            case Int2: return "SMALLINT";
            case Int4: return "INT";
            case Int8: return "BIGINT";
            case IntN: return Length switch { 1 => "TINYINT UNSIGNED", 2 => "SMALLINT", 4 => "INT", _ => "BIGINT" };
            case Bit: case BitN: return "BOOLEAN";
            case Flt4: return "FLOAT";
            case Flt8: return "DOUBLE";
            case FltN: return Length == 4 ? "FLOAT" : "DOUBLE";
            case Money: case Money4: case MoneyN: return "DECIMAL(19,4)";
            case DecimalN: case NumericN: return $"DECIMAL({Precision},{Scale})";
            case DateTime: case DateTim4: case DateTimN: return "DATETIME(3)";
            case DateN: return "DATE";
            case TimeN: return "TIME(6)";
            case DateTime2N: case DateTimeOffsetN: return "DATETIME(6)";
            case Guid: return "CHAR(36)";
            case BigVarChar: case BigChar: return Plp ? "LONGTEXT" : $"VARCHAR({Math.Max(1, Length)})";
            case NVarChar: case NChar: return Plp ? "LONGTEXT" : $"VARCHAR({Math.Max(1, Length / 2)})";
            case Text: case NText: case Xml: return "LONGTEXT";
            case BigVarBinary: case BigBinary: return Plp ? "LONGBLOB" : $"VARBINARY({Math.Max(1, Length)})";
            case Image: return "LONGBLOB";
            default: return "LONGTEXT";
        }
    }

    /// <summary>A request value as MySqlConnector should bind it.</summary>
    public static object ToMariaDb(object v) => v switch
    {
        System.Guid g => g.ToString(),
        DateTimeOffset o => o.DateTime,
        null => DBNull.Value,
        _ => v,
    };
}

/// <summary>A table-valued parameter: its column types and rows.</summary>
sealed class TvpValue
{
    public string TypeName;
    public List<(string Name, SqlType Type, bool Default)> Columns = new();
    public List<object[]> Rows = new();

    public static TvpValue ReadHeader(TdsReader r)
    {
        var tvp = new TvpValue();
        r.BVarChar();   // database
        r.BVarChar();   // schema
        tvp.TypeName = r.BVarChar();
        ushort count = r.UShort();
        if (count != 0xFFFF)
        {
            for (int i = 0; i < count; i++)
            {
                r.UInt();
                ushort flags = r.UShort();
                var t = SqlType.ReadTypeInfo(r);
                string name = r.BVarChar();
                tvp.Columns.Add((name, t, (flags & 0x0200) != 0));
            }
        }
        // Optional TVP_ORDER_UNIQUE (0x10) and TVP_COLUMN_ORDERING (0x11), then TVP_END_TOKEN.
        while (r.Peek() != 0x00)
        {
            byte token = r.Byte();
            ushort n = r.UShort();
            r.Pos += token == 0x10 ? n * 3 : n * 2;
        }
        r.Byte();
        return tvp;
    }

    public TvpValue ReadRows(TdsReader r)
    {
        while (r.Byte() == 0x01)
        {
            var row = new object[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
                row[i] = Columns[i].Default ? DBNull.Value : Columns[i].Type.ReadValue(r);
            Rows.Add(row);
        }
        return this;
    }
}
