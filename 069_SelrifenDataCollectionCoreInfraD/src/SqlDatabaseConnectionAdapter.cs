/*
 * Runs SQL Server commands through Dapper behind the IDatabaseConnection interface, logging each
 * one with its parameters at trace level. Every method treats a null commandType as
 * CommandType.StoredProcedure, so sql is read as a procedure name unless the caller passes
 * CommandType.Text.
 */
using System.Data;
using Selrifen.DataCollection.Core.Domain;
using Dapper;
using System.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Core.Infra.Data;

public class SqlDatabaseConnectionAdapter : IDatabaseConnection
{
    public readonly SqlConnection Connection;
    private readonly ILogger<SqlDatabaseConnectionAdapter> _logger;
    private const string SQL_LOG_MESSAGE = "Executing query: {sql} with parameters: {@parameters}";

    public SqlDatabaseConnectionAdapter(SqlConnection connection, ILogger<SqlDatabaseConnectionAdapter> logger)
    {
        Connection = connection;
        _logger = logger;
    }

    /// <summary>
    /// Disposes the connection passed to the constructor, so the adapter owns that connection from
    /// then on.
    /// </summary>
    public void Dispose()
    {
        Connection.Dispose();
    }

    public async Task<int> ExecuteAsync(string sql, object? parameters = null, CommandType? commandType = default)
    {
        // Example: ExecuteAsync("UpdateItems", new { Id = 1 }) with no commandType calls the
        // stored procedure UpdateItems with parameter Id, and the row count is logged only after
        // it returns.
        var rowsAffected = await Connection.ExecuteAsync(sql, parameters, commandType: commandType ?? CommandType.StoredProcedure);
        _logger.LogTrace("Query {sql} with parameters {@parameters} affected {affected} row(s)", sql, parameters,
            rowsAffected);
        
        return rowsAffected;
    }

    public Task<IEnumerable<T>> QueryAsync<T>(string sql, object? parameters = null, CommandType? commandType = default)
    {
        _logger.LogTrace(SQL_LOG_MESSAGE, sql, parameters);
        return Connection.QueryAsync<T>(sql, parameters, commandType: commandType ?? CommandType.StoredProcedure);
    }

    public Task<T?> QueryFirstOrDefaultAsync<T>(string sql, object? parameters = null, CommandType? commandType = default)
    {
        _logger.LogTrace(SQL_LOG_MESSAGE, sql, parameters);
        return Connection.QueryFirstOrDefaultAsync<T>(sql, parameters, commandType: commandType ?? CommandType.StoredProcedure);
    }
}
