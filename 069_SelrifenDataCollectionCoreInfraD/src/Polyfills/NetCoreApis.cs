// .NET Core APIs that the data collection parts call and .NET Framework 4.8 lacks, each doing what the .NET
// member does. In namespace Selrifen.DataCollection so that every Selrifen.DataCollection.* file sees them.
using System.Data;
using System.Data.Common;

namespace Selrifen.DataCollection;

public static class NetCoreApis
{
    extension(int)
    {
        public static int Min(int x, int y) => Math.Min(x, y);
    }

    extension(Enum)
    {
        public static TEnum Parse<TEnum>(string value) where TEnum : struct => (TEnum)Enum.Parse(typeof(TEnum), value);
    }

    extension(string)
    {
        public static string Join(char separator, IEnumerable<string> values) => string.Join(separator.ToString(), values);
    }

    public static string[] Split(this string value, string separator, StringSplitOptions options) =>
        value.Split(new[] { separator }, options);

    public static Task<DbTransaction> BeginTransactionAsync(this DbConnection connection, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult(connection.BeginTransaction());
    }

    public static Task CommitAsync(this DbTransaction transaction, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        transaction.Commit();
        return Task.CompletedTask;
    }

    public static Task RollbackAsync(this DbTransaction transaction, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        transaction.Rollback();
        return Task.CompletedTask;
    }
}
