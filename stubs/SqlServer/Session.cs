// One client connection: PRELOGIN (no encryption), LOGIN7 with a SQL login, then SQL batches, RPC calls,
// transaction requests and attentions until the client hangs up.
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Settings
{
    public int Port = 1433;
    public string MariaDb = "Server=/run/mysqld/mysqld.sock";
    public string DefaultDatabase = "Selrifen";
    public bool Verbose;
}

sealed class Session
{
    const string ServerName = "SELRIFEN-SQL";
    readonly TcpClient _client;
    readonly Settings _settings;
    readonly TdsChannel _channel;
    readonly int _id;
    Backend _backend;
    long _transaction;
    byte[] _transactionDescriptor;

    public Session(TcpClient client, Settings settings, int id)
    {
        _client = client;
        _settings = settings;
        _id = id;
        _channel = new TdsChannel(client.GetStream());
    }

    void Log(string text)
    {
        if (_settings.Verbose) Console.Error.WriteLine($"[{_id}] {text}");
    }

    public async Task RunAsync()
    {
        try
        {
            Task<TdsMessage> next = null;
            while (true)
            {
                var msg = await (next ?? _channel.ReadMessageAsync());
                next = null;
                if (msg == null) break;
                if (_backend == null && msg.Type == PacketType.PreLogin) { await PreLoginAsync(); continue; }
                if (_backend == null && msg.Type == PacketType.Login7)
                {
                    if (!await LoginAsync(msg.Data)) break;
                    continue;
                }
                if (_backend == null) break;
                var w = new TokenWriter(ServerName);
                if (msg.Type == PacketType.Attention)
                {
                    // The request it was meant for had already ended: all that is left is the acknowledgement.
                    w.Done(0xFD, TokenWriter.DoneAttn, 0);
                    await _channel.SendAsync(PacketType.Reply, w.ToArray());
                    continue;
                }
                // While the request runs, the next message is read: an attention cancels the request.
                _backend.StartRequest();
                var work = HandleAsync(msg, w);
                next = _channel.ReadMessageAsync();
                bool attention = false;
                if (await Task.WhenAny(work, next) == next)
                {
                    var interrupting = await next;
                    if (interrupting == null || interrupting.Type == PacketType.Attention)
                    {
                        Log(interrupting == null ? "client gone" : "attention");
                        _backend.Cancel();
                        attention = interrupting != null;
                        next = interrupting == null ? Task.FromResult<TdsMessage>(null) : null;
                    }
                }
                await work;
                await _channel.SendAsync(PacketType.Reply, w.ToArray());
                if (attention)
                {
                    var ack = new TokenWriter(ServerName);
                    ack.Done(0xFD, TokenWriter.DoneAttn, 0);
                    await _channel.SendAsync(PacketType.Reply, ack.ToArray());
                }
            }
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException or InvalidDataException)
        {
            Log("connection ended: " + ex.Message);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[{_id}] {ex}");
        }
        finally
        {
            if (_backend != null) await _backend.DisposeAsync();
            _client.Dispose();
        }
    }

    async Task HandleAsync(TdsMessage msg, TokenWriter w)
    {
        if (msg.ResetConnection)
        {
            Log("reset connection");
            await _backend.ResetAsync();
            _transactionDescriptor = null;
            w.EnvChangeBinary(18, null, null);
        }
        switch (msg.Type)
        {
            case PacketType.SqlBatch:
            {
                var r = new TdsReader(msg.Data);
                r.SkipAllHeaders();
                string sql = Encoding.Unicode.GetString(msg.Data, r.Pos, msg.Data.Length - r.Pos);
                Log("batch: " + sql.Trim());
                if (!await _backend.TryBulkCopyBatchAsync(sql, w, _transactionDescriptor != null))
                    await _backend.RunBatchAsync(sql, null, w, asRpc: false);
                break;
            }
            case PacketType.BulkLoad:
                await _backend.BulkLoadAsync(msg.Data, w);
                break;
            case PacketType.Rpc:
                await RpcAsync(msg.Data, w);
                break;
            case PacketType.TransactionManager:
                await TransactionAsync(msg.Data, w);
                break;
            default:
                w.Message(true, 50000, 1, 16, $"The SQL Server stand-in does not handle TDS message type 0x{msg.Type:X2}.");
                w.Done(0xFD, TokenWriter.DoneError, 0);
                break;
        }
    }

    /// <summary>Answers PRELOGIN: version 15.0, encryption not supported, no MARS.</summary>
    Task PreLoginAsync()
    {
        var options = new (byte Token, byte[] Data)[]
        {
            (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),   // VERSION
            (0x01, new byte[] { 0x02 }),                      // ENCRYPTION: ENCRYPT_NOT_SUP
            (0x02, new byte[] { 0x00 }),                      // INSTOPT
            (0x03, Array.Empty<byte>()),                      // THREADID
            (0x04, new byte[] { 0x00 }),                      // MARS off
        };
        var ms = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            ms.WriteByte(token);
            ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
            ms.WriteByte((byte)(data.Length >> 8)); ms.WriteByte((byte)data.Length);
            offset += data.Length;
        }
        ms.WriteByte(0xFF);
        foreach (var (_, data) in options) ms.Write(data);
        return _channel.SendAsync(PacketType.Reply, ms.ToArray());
    }

    /// <summary>LOGIN7: the SQL login's user name and password log in to MariaDB, the catalog is its database.</summary>
    async Task<bool> LoginAsync(byte[] data)
    {
        int Offset(int at) => BitConverter.ToUInt16(data, at);
        int Length(int at) => BitConverter.ToUInt16(data, at + 2);
        string Field(int at) => Encoding.Unicode.GetString(data, Offset(at), Length(at) * 2);
        int packetSize = BitConverter.ToInt32(data, 8);
        bool integrated = (data[25] & 0x80) != 0;
        string user = Field(40), app = Field(48), database = Field(68);
        var pw = new byte[Length(44) * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            byte b = (byte)(data[Offset(44) + i] ^ 0xA5);
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        string password = Encoding.Unicode.GetString(pw);
        if (string.IsNullOrEmpty(database)) database = _settings.DefaultDatabase;
        Log($"login: user '{user}', database '{database}', app '{app}'{(integrated ? ", integrated security" : "")}");

        var w = new TokenWriter(ServerName);
        if (integrated)
        {
            w.Message(true, 18452, 1, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
            w.Done(0xFD, TokenWriter.DoneError, 0);
            await _channel.SendAsync(PacketType.Reply, w.ToArray());
            return false;
        }
        try
        {
            // master (SQL Server's system database, where installers look up the catalog): a MariaDB session with no
            // default database.
            _backend = await Backend.OpenAsync(_settings.MariaDb, user, password,
                database.Equals("master", StringComparison.OrdinalIgnoreCase) ? null : database, _settings.Verbose);
        }
        catch (MySqlException ex)
        {
            Log("login failed: " + ex.Message);
            if (ex.ErrorCode is MySqlErrorCode.UnknownDatabase or MySqlErrorCode.DatabaseAccessDenied)
                w.Message(true, 4060, 1, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.");
            else
                w.Message(true, 18456, 1, 14, $"Login failed for user '{user}'.");
            w.Done(0xFD, TokenWriter.DoneError, 0);
            await _channel.SendAsync(PacketType.Reply, w.ToArray());
            return false;
        }
        packetSize = Math.Clamp(packetSize == 0 ? 4096 : packetSize, 512, 32767);
        w.EnvChange(1, _backend.Database ?? database, "master");
        w.EnvChangeBinary(7, SqlType.DefaultCollation, null);
        w.EnvChange(2, "us_english", "");
        w.LoginAck("Microsoft SQL Server");
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0);
        await _channel.SendAsync(PacketType.Reply, w.ToArray());
        _channel.PacketSize = packetSize;
        return true;
    }

    async Task RpcAsync(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        string name;
        int procId = -1;
        ushort nameLength = r.UShort();
        if (nameLength == 0xFFFF) { procId = r.UShort(); name = procId == 10 ? "sp_executesql" : "sp_" + procId; }
        else name = r.Unicode(nameLength);
        r.UShort();   // option flags
        var parameters = new List<RpcParam>();
        try
        {
            while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0xFE)
            {
                string pname = r.BVarChar();
                byte status = r.Byte();
                var type = SqlType.ReadTypeInfo(r);
                object value = type.ReadValue(r);
                parameters.Add(new RpcParam(pname, (status & 0x01) != 0, type, value));
            }
        }
        catch (NotSupportedException ex)
        {
            w.Message(true, 50000, 1, 16, ex.Message);
            w.Done(0xFE, TokenWriter.DoneError, 0);
            return;
        }
        Log($"rpc: {name}({string.Join(", ", parameters.Select(Describe))})");
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            string sql = parameters.Count > 0 ? parameters[0].Value as string : "";
            await _backend.RunBatchAsync(sql ?? "", parameters.Skip(2).ToList(), w, asRpc: true);
        }
        else
            await _backend.RunProcedureAsync(name, parameters, w);
    }

    static string Describe(RpcParam p) => p.Value is TvpValue t
        ? $"{p.Name} TVP[{t.Columns.Count} col(s), {t.Rows.Count} row(s)]"
        : $"{p.Name}{(p.Output ? " OUT" : "")}={(p.Value is DBNull ? "NULL" : p.Value)}";

    /// <summary>Transaction manager requests: begin, commit, rollback, as MariaDB transactions.</summary>
    async Task TransactionAsync(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        ushort request = r.UShort();
        try
        {
            switch (request)
            {
                case 5:   // TM_BEGIN_XACT
                    await BeginAsync(r.Byte(), w);
                    break;
                case 7:   // TM_COMMIT_XACT
                case 8:   // TM_ROLLBACK_XACT
                {
                    r.BVarChar();
                    bool beginAgain = !r.AtEnd && r.Byte() != 0;
                    await _backend.ExecAsync(request == 7 ? "COMMIT" : "ROLLBACK");
                    w.EnvChangeBinary(request == 7 ? (byte)9 : (byte)10, null, _transactionDescriptor);
                    _transactionDescriptor = null;
                    if (beginAgain) await BeginAsync(r.Byte(), w);
                    break;
                }
                case 9:   // TM_SAVE_XACT
                    await _backend.ExecAsync("SAVEPOINT `" + r.BVarChar().Replace("`", "") + "`");
                    break;
                default:
                    w.Message(true, 50000, 1, 16, $"The SQL Server stand-in does not handle transaction request {request}.");
                    w.Done(0xFD, TokenWriter.DoneError, 0);
                    return;
            }
            w.Done(0xFD, 0, 0);
        }
        catch (MySqlException ex)
        {
            var (number, severity, message) = Backend.MapError(ex);
            w.Message(true, number, 1, severity, message);
            w.Done(0xFD, TokenWriter.DoneError, 0);
        }
    }

    async Task BeginAsync(byte isolation, TokenWriter w)
    {
        string level = isolation switch
        {
            1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", 3 => "REPEATABLE READ", 4 or 5 => "SERIALIZABLE", _ => null,
        };
        if (level != null) await _backend.ExecAsync("SET TRANSACTION ISOLATION LEVEL " + level);
        await _backend.ExecAsync("START TRANSACTION");
        _transactionDescriptor = BitConverter.GetBytes(++_transaction);
        w.EnvChangeBinary(8, _transactionDescriptor, null);
    }
}
