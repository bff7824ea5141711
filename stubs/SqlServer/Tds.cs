// TDS framing and the tokens the stand-in sends: packets in and out, LOGINACK, ENVCHANGE, ERROR,
// COLMETADATA, ROW, RETURNSTATUS, RETURNVALUE and the DONE tokens.
using System.Buffers.Binary;
using System.Text;

namespace SqlServerStandIn;

static class PacketType
{
    public const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, BulkLoad = 0x07, TransactionManager = 0x0E,
        Login7 = 0x10, PreLogin = 0x12;
}

/// <summary>One request: the type and status of its first packet and the payload of all its packets.</summary>
sealed record TdsMessage(byte Type, byte Status, byte[] Data)
{
    public bool ResetConnection => (Status & 0x18) != 0;
}

/// <summary>Reads whole messages and writes replies cut into packets of the negotiated size.</summary>
sealed class TdsChannel
{
    readonly Stream _stream;
    public int PacketSize = 4096;

    public TdsChannel(Stream stream) { _stream = stream; }

    public async Task<TdsMessage> ReadMessageAsync()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        byte type = 0, status = 0;
        bool first = true;
        while (true)
        {
            if (!await ReadExactAsync(header, 8)) return null;
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            if (length < 8) throw new InvalidDataException("bad TDS packet length");
            var body = new byte[length - 8];
            if (!await ReadExactAsync(body, body.Length)) return null;
            if (first) { type = header[0]; status = header[1]; first = false; }
            data.Write(body);
            if ((header[1] & 0x01) != 0) return new TdsMessage(type, status, data.ToArray());
        }
    }

    async Task<bool> ReadExactAsync(byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = await _stream.ReadAsync(buffer.AsMemory(read, count - read));
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    public async Task SendAsync(byte type, byte[] payload)
    {
        int max = PacketSize - 8, offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(max, payload.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + n >= payload.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(4), 51);
            packet[6] = packetId++;
            Array.Copy(payload, offset, packet, 8, n);
            await _stream.WriteAsync(packet);
            offset += n;
        } while (offset < payload.Length);
        await _stream.FlushAsync();
    }
}

/// <summary>Little-endian reader over a request payload.</summary>
sealed class TdsReader
{
    readonly byte[] _data;
    public int Pos;

    public TdsReader(byte[] data, int pos = 0) { _data = data; Pos = pos; }

    public bool AtEnd => Pos >= _data.Length;
    public byte Peek() => _data[Pos];
    public byte Byte() => _data[Pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(_data.AsSpan(Pos)); Pos += 4; return v; }
    public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(_data.AsSpan(Pos)); Pos += 8; return v; }
    public ulong ULong() { var v = BinaryPrimitives.ReadUInt64LittleEndian(_data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var b = _data.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(_data, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips ALL_HEADERS (the transaction descriptor) at the start of a batch, RPC or TM request.</summary>
    public void SkipAllHeaders()
    {
        int total = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(Pos));
        Pos += total;
    }

    /// <summary>A partially length-prefixed value (varchar(max) and the like); null for PLP NULL.</summary>
    public byte[] Plp()
    {
        ulong total = ULong();
        if (total == 0xFFFFFFFFFFFFFFFF) return null;
        var ms = new MemoryStream();
        while (true)
        {
            uint chunk = UInt();
            if (chunk == 0) break;
            ms.Write(_data, Pos, (int)chunk);
            Pos += (int)chunk;
        }
        return ms.ToArray();
    }
}

/// <summary>Builds a reply: tokens written little-endian into one buffer.</summary>
sealed class TokenWriter
{
    readonly MemoryStream _ms = new();
    public readonly string ServerName;

    public TokenWriter(string serverName) { ServerName = serverName; }

    public byte[] ToArray() => _ms.ToArray();
    public long Length => _ms.Length;

    public void Byte(byte b) => _ms.WriteByte(b);
    public void Bytes(ReadOnlySpan<byte> b) => _ms.Write(b);
    public void UShort(ushort v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, v); _ms.Write(b); }
    public void Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); _ms.Write(b); }
    public void UInt(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); _ms.Write(b); }
    public void Long(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); _ms.Write(b); }
    public void ULong(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); _ms.Write(b); }
    public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>Writes a token whose body starts with a USHORT length, filled in by the callback.</summary>
    void Sized(byte token, Action body)
    {
        Byte(token);
        long lengthAt = _ms.Position;
        UShort(0);
        body();
        long end = _ms.Position;
        _ms.Position = lengthAt;
        UShort((ushort)(end - lengthAt - 2));
        _ms.Position = end;
    }

    public void LoginAck(string progName) => Sized(0xAD, () =>
    {
        Byte(1);                                    // SQL_TSQL
        Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
        BVarChar(progName);
        Bytes(new byte[] { 15, 0, 0x07, 0xD0 });    // 15.0.2000
    });

    public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, () =>
    {
        Byte(type); BVarChar(newValue); BVarChar(oldValue);
    });

    public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, () =>
    {
        Byte(type);
        Byte((byte)(newValue?.Length ?? 0)); if (newValue != null) Bytes(newValue);
        Byte((byte)(oldValue?.Length ?? 0)); if (oldValue != null) Bytes(oldValue);
    });

    public void Message(bool error, int number, byte state, byte severity, string text, string procName = "", int line = 1) =>
        Sized(error ? (byte)0xAA : (byte)0xAB, () =>
        {
            Int(number); Byte(state); Byte(severity);
            UsVarChar(text); BVarChar(ServerName); BVarChar(procName); Int(line);
        });

    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

    public void Done(byte token, ushort status, long rowCount, ushort curCmd = 0xC1)
    {
        Byte(token); UShort(status); UShort(curCmd); Long(rowCount);
    }

    public void ReturnStatus(int value) { Byte(0x79); Int(value); }

    public void ColMetadata(IReadOnlyList<Column> columns)
    {
        Byte(0x81);
        UShort((ushort)columns.Count);
        foreach (var c in columns)
        {
            UInt(0);
            UShort(0x0009);   // nullable, updateability unknown
            c.Type.WriteTypeInfo(this);
            BVarChar(c.Name);
        }
    }

    public void Row(IReadOnlyList<Column> columns, object[] values)
    {
        Byte(0xD1);
        for (int i = 0; i < columns.Count; i++) columns[i].Type.WriteValue(this, values[i]);
    }

    public void ReturnValue(ushort ordinal, string name, SqlType type, object value)
    {
        Byte(0xAC);
        UShort(ordinal);
        BVarChar(name);
        Byte(0x01);
        UInt(0);
        UShort(0x0001);
        type.WriteTypeInfo(this);
        type.WriteValue(this, value);
    }
}

sealed record Column(string Name, SqlType Type);
