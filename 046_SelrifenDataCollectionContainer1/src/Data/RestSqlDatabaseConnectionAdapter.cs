using System.Data;
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Core.Domain;
using Selrifen.RestSqlProvider;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Container1.Infra.Data;

/// <summary>
/// Represents an adapter for handling database connections using REST SQL.
/// </summary>
public class RestSqlDatabaseConnectionAdapter(
    ILogger<RestSqlDatabaseConnectionAdapter> logger,
    IRestSqlFileParser restSqlFileParser) : IDatabaseConnection
{
    /// <summary>
    /// Logs an executing query.
    /// </summary>
    private const string SQL_LOG_MESSAGE = "Executing query: {sql}";
    private const int UNKNOWN = -1;

    /// <inheritdoc/>
    public void Dispose() => GC.SuppressFinalize(this);

    /// <inheritdoc/>
    public async Task<int> ExecuteAsync(string sql, object? parameters = null, CommandType? commandType = null)
    {
        await GetSqlQueryResult(sql, parameters, commandType ?? CommandType.StoredProcedure);
        return UNKNOWN;
    }

    public Task<string> GetSqlQueryResult(string sql, object? parameters, CommandType commandType)
    {
        if (parameters != null)
        {
            sql = GetRawSql(sql, parameters, commandType);
        }

        if (commandType == CommandType.StoredProcedure)
        {
            sql = $"EXEC {sql};";
        }
            
        logger.LogTrace(SQL_LOG_MESSAGE, sql);
        return Task.Run(() =>
        {
            var result = InteropUtils.GetSqlQueryResult(sql);
            logger.LogTrace("Query {sql} returned {result}", sql, result);
            return result;
        });
    }

    /// <summary>
    /// Generates a raw SQL query based on the provided SQL statement, parameters, and command type.
    /// </summary>
    /// <param name="sql">The SQL statement.</param>
    /// <param name="parameters">The parameters to be used in the SQL query.</param>
    /// <param name="commandType">The type of command.</param>
    /// <returns>The raw SQL query.</returns>
    private static string GetRawSql(string sql, object parameters, CommandType commandType)
    {
        if (commandType == CommandType.StoredProcedure)
        {
            var list = new List<string>();
            var properties = parameters.GetType().GetProperties();
            foreach (var property in properties)
            {
                var value = GetPropertyValue(property, parameters);
                list.Add($"@{property.Name} = {value ?? "NULL"}");
            }

            sql = sql + " " + string.Join(',', list);
        }
        else
        {
            var properties = parameters.GetType().GetProperties();
            foreach (var property in properties)
            {
                var value = GetPropertyValue(property, parameters);
                sql = sql.Replace($"@{property.Name}", $"{value ?? "NULL"}");
            }
        }

        return sql;
    }

    #pragma warning disable CA1859, RCS1242
    /// <summary>
    /// Gets the value of a property from a given object.
    /// </summary>
    /// <param name="property">The property to get the value from.</param>
    /// <param name="parameters">The object containing the property.</param>
    /// <returns>The value of the property.</returns>
    private static string GetPropertyValue(System.Reflection.PropertyInfo property, object parameters)
    {
        var value = property.GetValue(parameters);
        return value is string text ? $"'{text.Replace("'", "''")}'" : value?.ToString() ?? "NULL";
    }
    #pragma warning restore CA1859, RCS1242

    /// <inheritdoc/>
    public Task<IEnumerable<T>> QueryAsync<T>(string sql, object? parameters = null, CommandType? commandType = null)
    {
        return Task.Run(async () =>
        {
            var result = await GetSqlQueryResult(BuildSelectQuery(sql), parameters, commandType ?? CommandType.StoredProcedure);
            return restSqlFileParser.Parse<T>(result);
        });
    }

    private static string BuildSelectQuery(string sql) => $"/*select*/ {sql}";

    ///<inheritdoc/>
    public Task<T?> QueryFirstOrDefaultAsync<T>(string sql, object? parameters = null, CommandType? commandType = null)
    {
        return Task.Run(async () =>
        {
            var result = await GetSqlQueryResult(BuildSelectQuery(sql), parameters, commandType ?? CommandType.StoredProcedure);
            return restSqlFileParser.Parse<T>(result).FirstOrDefault();
        });
    }
}
