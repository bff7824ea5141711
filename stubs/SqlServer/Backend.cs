// One TDS session's MariaDB connection: runs procedure calls and rewritten text batches there and writes
// their results, output parameters and errors back as TDS tokens.
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

/// <summary>An RPC parameter as the client sent it.</summary>
sealed record RpcParam(string Name, bool Output, SqlType Type, object Value);

sealed partial class Backend : IAsyncDisposable
{
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;

    readonly MySqlConnection _conn;
    readonly bool _verbose;
    MySqlCommand _current;
    volatile bool _cancelled;
    public string Database => _conn.Database;

    Backend(MySqlConnection conn, bool verbose) { _conn = conn; _verbose = verbose; }

    public static async Task<Backend> OpenAsync(string baseConnectionString, string user, string password, string database, bool verbose)
    {
        var csb = new MySqlConnectionStringBuilder(baseConnectionString)
        {
            UserID = user,
            Password = password,
            AllowUserVariables = true,
            ConvertZeroDateTime = true,
            DefaultCommandTimeout = 0,
            Pooling = false,
        };
        if (!string.IsNullOrEmpty(database)) csb.Database = database;
        var conn = new MySqlConnection(csb.ConnectionString);
        await conn.OpenAsync();
        return new Backend(conn, verbose);
    }

    public ValueTask DisposeAsync() => _conn.DisposeAsync();

    /// <summary>An attention from the client: stops the running statement (KILL QUERY) and the rest of the request.</summary>
    public void Cancel()
    {
        _cancelled = true;
        try { _current?.Cancel(); } catch (Exception ex) when (ex is MySqlException or InvalidOperationException) { }
    }

    /// <summary>Called before each request: an earlier attention is done with.</summary>
    public void StartRequest() => _cancelled = false;

    /// <summary>Clears the session as SQL Server's sp_reset_connection does: temporary tables, variables, an open transaction.</summary>
    public async Task ResetAsync() => await _conn.ResetConnectionAsync();

    public async Task ExecAsync(string sql)
    {
        Log(sql);
        await using var cmd = new MySqlCommand(sql, _conn);
        await cmd.ExecuteNonQueryAsync();
    }

    void Log(string sql)
    {
        if (_verbose) Console.Error.WriteLine("  mariadb> " + sql);
    }

    /// <summary>The procedure as MariaDB declares it, or null when the database has none of that name.</summary>
    public async Task<ProcInfo> LookupAsync(string name)
    {
        await using var cmd = new MySqlCommand(
            "SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE, p.DATA_TYPE FROM information_schema.ROUTINES r " +
            "LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME " +
            "AND p.ROUTINE_TYPE = 'PROCEDURE' AND p.ORDINAL_POSITION > 0 " +
            "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_TYPE = 'PROCEDURE' AND r.ROUTINE_NAME = @name ORDER BY p.ORDINAL_POSITION", _conn);
        cmd.Parameters.AddWithValue("@name", name);
        ProcInfo proc = null;
        await using var r = await cmd.ExecuteReaderAsync();
        while (await r.ReadAsync())
        {
            proc ??= new ProcInfo { Name = r.GetString(0) };
            if (!r.IsDBNull(1)) proc.Params.Add((r.GetString(1), r.GetString(2), r.GetString(3)));
        }
        return proc;
    }

    // ---- text batches ----

    /// <summary>
    /// Runs a T-SQL batch statement by statement. As in SQL Server, a failing statement is reported and the
    /// batch goes on, unless the batch set XACT_ABORT ON or the error is a syntax error or a deadlock.
    /// </summary>
    public async Task RunBatchAsync(string sql, IReadOnlyList<RpcParam> parameters, TokenWriter w, bool asRpc)
    {
        byte doneToken = asRpc ? DoneInProc : Done;
        bool xactAbort = false;
        var statements = TSql.Parse(sql);
        // As in SQL Server, a batch that opens with a procedure's bare name (and its arguments) runs it.
        if (statements.Count > 0 && statements[0] is SimpleStmt head && head.Toks[0].Kind == TK.Word && !TSql.IsStarter(head.Toks[0].Text)
            && (head.Toks.Count == 1 || await LookupAsync(head.Toks[0].Text) != null))
            head.Toks.Insert(0, new Tok(TK.Word, "EXEC"));
        for (int k = 0; k < statements.Count; k++)
        {
            var stmt = statements[k];
            if (_cancelled) break;
            if (stmt is SimpleStmt set && set.Toks.Count == 3 && set.Toks[0].Is("SET") && set.Toks[1].Is("XACT_ABORT"))
                xactAbort = set.Toks[2].Is("ON");
            try
            {
                // EXEC (@sql): the batch the expression holds runs in its place, rewritten as any batch.
                if (stmt is SimpleStmt dynamic && dynamic.Toks.Count > 2 && (dynamic.Toks[0].Is("EXEC") || dynamic.Toks[0].Is("EXECUTE")) && dynamic.Toks[1].IsSym("("))
                {
                    await using var value = new MySqlCommand("SELECT " + TSql.Render(dynamic.Toks, 2, dynamic.Toks.Count - 1), _conn);
                    statements.InsertRange(k + 1, TSql.Parse(System.Convert.ToString(await value.ExecuteScalarAsync())));
                    continue;
                }
                string text = await TSql.RewriteAsync(stmt, LookupAsync);
                if (string.IsNullOrWhiteSpace(text)) continue;
                Log(text);
                await using var cmd = new MySqlCommand(text, _conn);
                foreach (var p in parameters ?? Array.Empty<RpcParam>())
                    cmd.Parameters.AddWithValue(p.Name, SqlType.ToMariaDb(p.Value));
                // SqlClient counts rows only from DONE tokens whose command is not a SELECT.
                ushort countCmd = stmt is not SimpleStmt s ? (ushort)0 : (ushort)(s.Toks[0].Upper switch
                {
                    "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" or "EXEC" or "EXECUTE" => 0xC5, _ => 0,
                });
                await StreamResultsAsync(cmd, w, doneToken, countCmd);
            }
            catch (Exception ex) when (ex is MySqlException or TSqlException or NotSupportedException or OperationCanceledException)
            {
                if (_cancelled) break;
                int number = WriteError(w, ex, null);
                w.Done(doneToken, TokenWriter.DoneMore | TokenWriter.DoneError, 0);
                if (xactAbort || number is 102 or 1205) break;
            }
        }
        w.Done(asRpc ? DoneProc : Done, 0, 0);
    }

    // ---- procedure calls ----

    /// <summary>
    /// Runs a stored procedure: CALL with the parameters bound by name to the MariaDB procedure's parameters,
    /// each table-valued parameter handed on as a temporary table named like the parameter (`@ids`),
    /// OUT/INOUT parameters read back as RETURNVALUE tokens, an OUT parameter RETURN_VALUE as the return status.
    /// </summary>
    public async Task RunProcedureAsync(string callerName, IReadOnlyList<RpcParam> parameters, TokenWriter w)
    {
        var tvps = new List<string>();
        try
        {
            string name = callerName.Split('.').Last().Trim('[', ']');
            var proc = await LookupAsync(name);
            if (proc == null) throw new TSqlException(2812, $"Could not find stored procedure '{callerName}'.");

            await using var call = new MySqlCommand { Connection = _conn };
            var args = new string[proc.Params.Count];
            var presets = new List<string>();
            var outputs = new List<(int Ordinal, RpcParam Param, string Variable)>();
            for (int ordinal = 0; ordinal < parameters.Count; ordinal++)
            {
                var p = parameters[ordinal];
                if (p.Type.Id == SqlType.Tvp)
                {
                    tvps.Add(await CreateTvpTableAsync(p));
                    continue;
                }
                int index = proc.IndexOf(p.Name);
                if (index < 0) throw new TSqlException(8145, $"{p.Name} is not a parameter for procedure {proc.Name}.");
                string pname = "@p" + index;
                call.Parameters.AddWithValue(pname, SqlType.ToMariaDb(p.Value));
                if (proc.Params[index].Mode == "IN")
                {
                    if (p.Output) throw new TSqlException(8162, $"The formal parameter \"{p.Name}\" was not declared as an OUTPUT parameter, but the actual parameter passed in requested output.");
                    args[index] = pname;
                }
                else
                {
                    string variable = "@__o" + index;
                    presets.Add($"{variable} = {pname}");
                    args[index] = variable;
                    if (p.Output) outputs.Add((ordinal, p, variable));
                }
            }
            int rv = proc.ReturnValueIndex;
            if (rv >= 0 && args[rv] == null) presets.Add("@__return_value = 0");
            for (int k = 0; k < args.Length; k++)
                args[k] ??= k == rv ? "@__return_value" : proc.Params[k].Mode == "IN" ? "NULL" : "@__unused_" + k;

            call.CommandText = (presets.Count > 0 ? "SET " + string.Join(", ", presets) + "; " : "") + $"CALL `{proc.Name}`({string.Join(", ", args)})";
            Log(call.CommandText);
            await StreamResultsAsync(call, w, DoneInProc, 0xC5);

            int status = 0;
            var values = new object[outputs.Count];
            if (outputs.Count > 0 || rv >= 0)
            {
                var select = outputs.Select(o => o.Variable).Append(rv >= 0 ? "@__return_value" : "0");
                await using var cmd = new MySqlCommand("SELECT " + string.Join(", ", select), _conn);
                await using var r = await cmd.ExecuteReaderAsync();
                await r.ReadAsync();
                for (int i = 0; i < outputs.Count; i++) values[i] = r.GetValue(i);
                if (!r.IsDBNull(outputs.Count)) status = Convert.ToInt32(r.GetValue(outputs.Count));
            }
            w.ReturnStatus(status);
            for (int i = 0; i < outputs.Count; i++)
            {
                var o = outputs[i];
                w.ReturnValue((ushort)o.Ordinal, o.Param.Name, o.Param.Type.ForOutput(), values[i]);
            }
            w.Done(DoneProc, 0, 0);
        }
        catch (Exception ex) when (ex is MySqlException or TSqlException or NotSupportedException or OperationCanceledException)
        {
            if (_cancelled) return;
            WriteError(w, ex, callerName);
            w.Done(DoneProc, TokenWriter.DoneError, 0);
        }
        finally
        {
            foreach (var table in tvps)
            {
                try { await ExecAsync($"DROP TEMPORARY TABLE IF EXISTS {table}"); } catch (MySqlException) { }
            }
        }
    }

    /// <summary>
    /// A table-valued parameter @x becomes the temporary table `@x`, its columns c1, c2, ... in the order of the
    /// table type (SqlClient sends no column names), typed after the values the client sent.
    /// </summary>
    async Task<string> CreateTvpTableAsync(RpcParam p)
    {
        var tvp = (TvpValue)(p.Value is TvpValue v ? v : p.Type.TvpInfo);
        string table = "`" + p.Name.Replace("`", "") + "`";
        var cols = tvp.Columns.Select((c, i) => string.IsNullOrEmpty(c.Name) ? "c" + (i + 1) : c.Name).ToList();
        string defs = cols.Count == 0 ? "c1 INT" : string.Join(", ", cols.Select((c, i) => $"`{c}` {tvp.Columns[i].Type.MariaDbType()}"));
        await ExecAsync($"DROP TEMPORARY TABLE IF EXISTS {table}");
        await ExecAsync($"CREATE TEMPORARY TABLE {table} ({defs})");
        const int chunk = 500;
        for (int start = 0; start < tvp.Rows.Count; start += chunk)
        {
            await using var cmd = new MySqlCommand { Connection = _conn };
            var rows = new List<string>();
            for (int r = start; r < Math.Min(tvp.Rows.Count, start + chunk); r++)
            {
                var names = new List<string>();
                for (int c = 0; c < cols.Count; c++)
                {
                    string n = $"@r{r}c{c}";
                    cmd.Parameters.AddWithValue(n, SqlType.ToMariaDb(tvp.Rows[r][c]));
                    names.Add(n);
                }
                rows.Add("(" + string.Join(", ", names) + ")");
            }
            cmd.CommandText = $"INSERT INTO {table} ({string.Join(", ", cols.Select(c => "`" + c + "`"))}) VALUES {string.Join(", ", rows)}";
            await cmd.ExecuteNonQueryAsync();
        }
        if (_verbose) Console.Error.WriteLine($"  mariadb> -- {tvp.Rows.Count} row(s) into {table} ({defs})");
        return table;
    }

    // ---- results ----

    /// <summary>Writes every result set of the command (COLMETADATA, ROWs, a DONE token each), then the rows changed under countCmd (0: none).</summary>
    async Task StreamResultsAsync(MySqlCommand cmd, TokenWriter w, byte doneToken, ushort countCmd)
    {
        _current = cmd;
        await using var r = await cmd.ExecuteReaderAsync();
        do
        {
            if (r.FieldCount == 0) continue;
            var schema = r.GetColumnSchema();
            var rows = new List<object[]>();
            while (await r.ReadAsync())
            {
                var row = new object[r.FieldCount];
                r.GetValues(row);
                rows.Add(row);
            }
            var columns = schema.Select((c, i) => new Column(c.ColumnName, MapColumn(c, rows, i))).ToList();
            w.ColMetadata(columns);
            foreach (var row in rows) w.Row(columns, row);
            w.Done(doneToken, TokenWriter.DoneMore | TokenWriter.DoneCount, rows.Count);
        } while (await r.NextResultAsync());
        if (countCmd != 0 && r.RecordsAffected >= 0)
            w.Done(doneToken, TokenWriter.DoneMore | TokenWriter.DoneCount, r.RecordsAffected, countCmd);
    }

    /// <summary>
    /// The SQL Server type a MariaDB result column is sent as. Integer results of expressions (COUNT(*),
    /// a variable, a SUM of ints) are int, as in T-SQL, when all their values fit.
    /// </summary>
    static SqlType MapColumn(DbColumn c, List<object[]> rows, int i)
    {
        bool expression = string.IsNullOrEmpty(c.BaseTableName);
        var provider = (MySqlDbType)(c as MySqlDbColumn)?.ProviderType;
        bool FitsInt() => rows.All(r => r[i] is DBNull || r[i] is IConvertible v && decimal.Truncate(v.ToDecimal(null)) == v.ToDecimal(null)
                                                        && v.ToDecimal(null) >= int.MinValue && v.ToDecimal(null) <= int.MaxValue);
        bool AllNull() => rows.All(r => r[i] is DBNull);
        var t = c.DataType;
        if (provider == MySqlDbType.Bit) return c.ColumnSize == 1 ? SqlType.Of(SqlType.BitN, 1) : SqlType.Of(SqlType.IntN, 8);
        if (t == typeof(bool)) return SqlType.Of(SqlType.BitN, 1);
        if (t == typeof(byte)) return SqlType.Of(SqlType.IntN, 1);
        if (t == typeof(sbyte)) return rows.All(r => r[i] is DBNull || (sbyte)r[i] >= 0) ? SqlType.Of(SqlType.IntN, 1) : SqlType.Of(SqlType.IntN, 2);
        if (t == typeof(short)) return SqlType.Of(SqlType.IntN, 2);
        if (t == typeof(ushort) || t == typeof(int)) return SqlType.Of(SqlType.IntN, 4);
        if (t == typeof(uint)) return SqlType.Of(SqlType.IntN, 8);
        if (t == typeof(long) || t == typeof(ulong))
        {
            if (expression && FitsInt()) return SqlType.Of(SqlType.IntN, 4);
            if (t == typeof(ulong) && rows.Any(r => r[i] is ulong u && u > long.MaxValue)) return SqlType.Of(SqlType.DecimalN, 17, 20, 0);
            return SqlType.Of(SqlType.IntN, 8);
        }
        if (t == typeof(float)) return SqlType.Of(SqlType.FltN, 4);
        if (t == typeof(double)) return SqlType.Of(SqlType.FltN, 8);
        if (t == typeof(decimal))
        {
            int scale = Math.Min(38, c.NumericScale ?? 0);
            if (expression && scale == 0 && FitsInt()) return SqlType.Of(SqlType.IntN, 4);
            return SqlType.Of(SqlType.DecimalN, 17, (byte)Math.Clamp(c.NumericPrecision ?? 38, Math.Max(1, scale), 38), (byte)scale);
        }
        if (t == typeof(DateTime)) return provider is MySqlDbType.Date or MySqlDbType.Newdate ? SqlType.Of(SqlType.DateN) : SqlType.Of(SqlType.DateTimN, 8);
        if (t == typeof(TimeSpan)) return SqlType.Of(SqlType.TimeN, 0, 0, 7);
        if (t == typeof(DateTimeOffset)) return SqlType.Of(SqlType.DateTimeOffsetN, 0, 0, 7);
        if (t == typeof(Guid)) return SqlType.Of(SqlType.Guid, 16);
        if (t == typeof(string))
        {
            int size = c.ColumnSize ?? 0;
            return SqlType.Of(SqlType.NVarChar, size > 0 && size <= 4000 ? size * 2 : 0xFFFF);
        }
        if (t == typeof(byte[]))
        {
            if (expression && AllNull()) return SqlType.IntType;   // a variable that holds nothing
            int size = c.ColumnSize ?? 0;
            return SqlType.Of(SqlType.BigVarBinary, size > 0 && size <= 8000 ? size : 0xFFFF);
        }
        return AllNull() ? SqlType.IntType : SqlType.Of(SqlType.NVarChar, 0xFFFF);
    }

    // ---- errors ----

    static int WriteError(TokenWriter w, Exception ex, string procName)
    {
        var (number, severity, message) = MapError(ex);
        w.Message(true, number, number == 2812 ? (byte)62 : (byte)1, severity, message, number == 2812 ? "" : procName ?? "");
        return number;
    }

    /// <summary>A MariaDB error as SQL Server would number and word it, where the product looks at it.</summary>
    public static (int Number, byte Severity, string Message) MapError(Exception ex)
    {
        if (ex is TSqlException t) return (t.Number, 16, t.Message);
        if (ex is not MySqlException m) return (50000, 16, ex.Message);
        string msg = m.Message;
        string Quoted() { var q = Regex.Match(msg, "'([^']*)'"); return q.Success ? q.Groups[1].Value : ""; }
        switch (m.Number)
        {
            case 1305:
            {
                var p = Regex.Match(msg, @"PROCEDURE (\S+) does not exist");
                string name = p.Success ? p.Groups[1].Value.Split('.').Last() : Quoted();
                return (2812, 16, $"Could not find stored procedure '{name}'.");
            }
            case 1146: return (208, 16, $"Invalid object name '{Quoted().Split('.').Last()}'.");
            case 1054: return (207, 16, $"Invalid column name '{Quoted()}'.");
            case 1062:
                if (msg.Contains("'PRIMARY'")) return (2627, 14, $"Violation of PRIMARY KEY constraint. Cannot insert duplicate key. ({msg})");
                return (2601, 14, $"Cannot insert duplicate key row with unique index. ({msg})");
            case 1451: return (547, 16, $"The DELETE statement conflicted with the REFERENCE constraint. ({msg})");
            case 1452: return (547, 16, $"The INSERT statement conflicted with the FOREIGN KEY constraint. ({msg})");
            case 1048: return (515, 16, $"Cannot insert the value NULL into column '{Quoted()}'; column does not allow nulls.");
            case 1406: return (8152, 16, "String or binary data would be truncated.");
            case 1264: case 1690: return (8115, 16, $"Arithmetic overflow error. ({msg})");
            case 1365: return (8134, 16, "Divide by zero error encountered.");
            case 1213: return (1205, 13, "Transaction was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.");
            case 1205: return (1222, 16, "Lock request time out period exceeded.");
            case 1064: return (102, 15, $"Incorrect syntax. ({msg})");
            case 1318: return (8144, 16, $"Procedure or function has too many arguments specified. ({msg})");
            case 1644: return (50000, 16, msg);
        }
        return (m.Number, 16, msg);
    }
}
