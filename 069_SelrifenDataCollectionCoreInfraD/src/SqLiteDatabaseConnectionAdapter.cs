/*
 * Runs SQL against a SQLite connection through Dapper behind the IDatabaseConnection interface,
 * logging each statement and its parameters at trace level. The adapter disposes the connection it
 * was given when it is itself disposed, so that connection should not be used after Dispose.
 */
using System.Data;
using System.Text.Json;
using Selrifen.DataCollection.Core.Domain;
using Dapper;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Core.Infra.Data;

public class SqLiteDatabaseConnectionAdapter : IDatabaseConnection
{
    public readonly SqliteConnection Connection;
    private readonly ILogger<SqLiteDatabaseConnectionAdapter> _logger;
    private readonly JsonSerializerOptions _serializerOptions;
    private const string SQL_LOG_MESSAGE = "Executing query: {sql} with parameters: {@parameters}";

    public SqLiteDatabaseConnectionAdapter(ILogger<SqLiteDatabaseConnectionAdapter> logger, SqliteConnection connection)
    {
        Connection = connection;
        _logger = logger;
        
        
        _serializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true
        };
    }

    public void Dispose()
    {
        Connection.Dispose();
    }

    /// <summary>
    /// Logs after the statement completes so the trace can include the row count Dapper returns; if
    /// execution throws, no trace entry is written here.
    /// </summary>
    public async Task<int> ExecuteAsync(string sql, object? parameters = null, CommandType? commandType = default)
    {
        var affected = await Connection.ExecuteAsync(sql, parameters);
        _logger.LogTrace("Query {sql} with parameters {@parameters} affected {affected} row(s)", sql, parameters,
            affected);

        return affected;
    }

    /// <summary>
    /// Logs before the call and returns Dapper's task unawaited, so any query failure reaches the
    /// caller directly.
    /// </summary>
    public Task<IEnumerable<T>> QueryAsync<T>(string sql, object? parameters = null, CommandType? commandType = default)
    {
        _logger.LogTrace(SQL_LOG_MESSAGE, sql, parameters);

        return Connection.QueryAsync<T>(sql, parameters);
    }

    public Task<T?> QueryFirstOrDefaultAsync<T>(string sql, object? parameters = null, CommandType? commandType = default)
    {
        _logger.LogTrace(SQL_LOG_MESSAGE, sql, parameters);
        
        return Connection.QueryFirstOrDefaultAsync<T>(sql, parameters);
    }
}
