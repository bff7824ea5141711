using System.Data;

namespace Selrifen.DataCollection.Core.Domain;

/// <summary>
/// One connection to a container's database (SQL Server, SQLite or the Rest-SQL endpoint), disposed after use.
/// </summary>
public interface IDatabaseConnection : IDisposable
{
    Task<int> ExecuteAsync(string sql, object? parameters = null, CommandType? commandType = default);

    Task<IEnumerable<T>> QueryAsync<T>(string sql, object? parameters = null, CommandType? commandType = default);

    Task<T?> QueryFirstOrDefaultAsync<T>(string sql, object? parameters = null, CommandType? commandType = default);
}
