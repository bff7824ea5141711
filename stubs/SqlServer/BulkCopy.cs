// SqlBulkCopy, as SqlClient drives it: a batch asking for the target table's columns and collations, the
// "insert bulk" statement, then a BULK LOAD message whose rows become INSERTs into the MariaDB table.
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

sealed partial class Backend
{
    string _bulkTable;

    /// <summary>Whether a SQL batch is one of SqlBulkCopy's own; if so it is answered here.</summary>
    public async Task<bool> TryBulkCopyBatchAsync(string sql, TokenWriter w, bool inTransaction)
    {
        var collations = Regex.Match(sql, @"sp_tablecollations_\d+\s+N'((?:[^']|'')*)'");
        if (collations.Success)
        {
            await BulkMetadataAsync(collations.Groups[1].Value.Replace("''", "'"), sql.Contains("#Column_Aliases"), w, inTransaction);
            return true;
        }
        var insertBulk = Regex.Match(sql, @"^\s*insert\s+bulk\s+(.+?)\s*\(", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (insertBulk.Success)
        {
            var name = TSql.Tokenize(insertBulk.Groups[1].Value);
            _bulkTable = TSql.Render(name, 0, name.Count);
            Log("-- bulk insert into " + _bulkTable);
            w.Done(Done, 0, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The initial query: the transaction count, the table's columns (no rows), one collation row per column,
    /// and for Microsoft.Data.SqlClient's newer query an empty list of column aliases.
    /// </summary>
    async Task BulkMetadataAsync(string objectName, bool aliases, TokenWriter w, bool inTransaction)
    {
        var parts = TSql.Tokenize(objectName).Where(t => t.Kind is TK.QIdent or TK.Word or TK.Temp).ToList();
        string table = parts.Count == 0 ? objectName : TSql.Render(parts, parts.Count - 1, parts.Count);
        var trancount = new List<Column> { new("", SqlType.IntType) };
        w.ColMetadata(trancount);
        w.Row(trancount, new object[] { inTransaction ? 1 : 0 });
        w.Done(Done, TokenWriter.DoneMore | TokenWriter.DoneCount, 1);
        try
        {
            await using var cmd = new MySqlCommand($"SELECT * FROM {table} LIMIT 0", _conn);
            Log(cmd.CommandText);
            List<Column> columns;
            await using (var r = await cmd.ExecuteReaderAsync())
                columns = r.GetColumnSchema().Select((c, i) => new Column(c.ColumnName, MapColumn(c, new List<object[]>(), i))).ToList();
            w.ColMetadata(columns);
            w.Done(Done, TokenWriter.DoneMore | TokenWriter.DoneCount, 0);

            var collationColumns = new List<Column>
            {
                new("colid", SqlType.Of(SqlType.IntN, 2)), new("name", SqlType.Of(SqlType.NVarChar, 256)),
                new("tds_collation_100", SqlType.Of(SqlType.BigVarBinary, 5)), new("collation_100", SqlType.Of(SqlType.NVarChar, 256)),
            };
            w.ColMetadata(collationColumns);
            for (int i = 0; i < columns.Count; i++)
            {
                bool text = columns[i].Type.Id is SqlType.NVarChar or SqlType.BigVarChar;
                w.Row(collationColumns, new object[] { (short)(i + 1), columns[i].Name,
                    text ? SqlType.DefaultCollation : DBNull.Value, text ? "SQL_Latin1_General_CP1_CI_AS" : DBNull.Value });
            }
            w.Done(Done, TokenWriter.DoneMore | TokenWriter.DoneCount, columns.Count);
            if (aliases)
            {
                var aliasColumns = new List<Column> { new("Canonical_Column_Name", SqlType.Of(SqlType.NVarChar, 256)), new("Aliased_Column_Name", SqlType.Of(SqlType.NVarChar, 256)) };
                w.ColMetadata(aliasColumns);
                w.Done(Done, TokenWriter.DoneMore | TokenWriter.DoneCount, 0);
            }
            w.Done(Done, 0, 0);
        }
        catch (MySqlException ex)
        {
            WriteError(w, ex, null);
            w.Done(Done, TokenWriter.DoneError, 0);
        }
    }

    /// <summary>BULK LOAD: COLMETADATA (with the column names), ROW tokens, DONE; the rows go in as INSERTs.</summary>
    public async Task BulkLoadAsync(byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data);
        var names = new List<string>();
        var types = new List<SqlType>();
        int rows = 0;
        try
        {
            if (_bulkTable == null) throw new TSqlException(4804, "While reading current row from host, a premature end-of-message was encountered--an incoming data stream was interrupted when the server expected to see more data.");
            if (r.Byte() != 0x81) throw new InvalidDataException("BULK LOAD without COLMETADATA");
            int count = r.UShort();
            for (int i = 0; i < count; i++)
            {
                r.UInt(); r.UShort();
                var t = SqlType.ReadTypeInfo(r);
                if (t.Id is SqlType.Text or SqlType.NText or SqlType.Image)
                    for (int parts = r.Byte(); parts > 0; parts--) r.UsVarChar();
                types.Add(t);
                names.Add(r.BVarChar());
            }
            var batch = new List<object[]>();
            while (!r.AtEnd && r.Peek() == 0xD1)
            {
                r.Byte();
                var row = new object[count];
                for (int i = 0; i < count; i++) row[i] = types[i].ReadValue(r);
                batch.Add(row);
                if (batch.Count == 500) { rows += await InsertRowsAsync(names, batch); batch.Clear(); }
            }
            rows += await InsertRowsAsync(names, batch);
            w.Done(Done, TokenWriter.DoneCount, rows, 0xC3);
        }
        catch (Exception ex) when (ex is MySqlException or TSqlException or NotSupportedException)
        {
            WriteError(w, ex, null);
            w.Done(Done, TokenWriter.DoneError, 0);
        }
        finally
        {
            _bulkTable = null;
        }
    }

    async Task<int> InsertRowsAsync(List<string> names, List<object[]> rows)
    {
        if (rows.Count == 0) return 0;
        await using var cmd = new MySqlCommand { Connection = _conn };
        var values = new List<string>();
        for (int r = 0; r < rows.Count; r++)
        {
            var placeholders = new List<string>();
            for (int c = 0; c < names.Count; c++)
            {
                cmd.Parameters.AddWithValue($"@r{r}c{c}", SqlType.ToMariaDb(rows[r][c]));
                placeholders.Add($"@r{r}c{c}");
            }
            values.Add("(" + string.Join(", ", placeholders) + ")");
        }
        cmd.CommandText = $"INSERT INTO {_bulkTable} ({string.Join(", ", names.Select(n => "`" + n.Replace("`", "``") + "`"))}) VALUES {string.Join(", ", values)}";
        Log($"-- {rows.Count} row(s) into {_bulkTable}");
        return await cmd.ExecuteNonQueryAsync();
    }
}
