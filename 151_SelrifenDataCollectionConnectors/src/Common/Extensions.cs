/*
 * Extension helpers for the connector: deciding whether a CohesityAuth still counts as authorized,
 * rounding doubles, and running asynchronous work concurrently under a caller-supplied
 * SemaphoreSlim. Both concurrency helpers start every item on Task.Run at once, and the
 * semaphore's count caps how many run their body together.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;

public static class Extensions
{
    /// <summary>
    /// With an ApiKey set this always returns true. Otherwise the token must have been refreshed
    /// within the last 1800 seconds and hold an AccessToken or a Session. For example,
    /// LastTokenUpdate at 10:00 UTC gives true at 10:29 and false at 10:31. A null auth gives
    /// false.
    /// </summary>
    public static bool IsAuthorized(this CohesityAuth _accessToken)
    {
        var expiryTimeInSeconds = 1800;
        if (_accessToken != null)
        {
            if (string.IsNullOrWhiteSpace(_accessToken.ApiKey))
            {
                return _accessToken.LastTokenUpdate.AddSeconds(expiryTimeInSeconds) > DateTime.UtcNow && (_accessToken.AccessToken != null || _accessToken.Session != null);
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public static double Round(this double value, int decimalPlaces = 2)
    {
        // Uses Math.Round's default midpoint rule, which rounds to even.
        return Math.Round(value, decimalPlaces);
    }

    public static async Task WhenAllWithMaxDegreeOfParallelism(this IEnumerable<Func<Task>> taskFactories, SemaphoreSlim semaphore)
    {
        await Task.WhenAll(taskFactories.Select(taskFactory => Task.Run(async () =>
        {
            await semaphore.WaitAsync();
            try
            {
                await taskFactory();
            }
            finally
            {
                semaphore.Release();
            }
        })));
    }
    public static async Task ForEachAsyncWithSemaphore<TSource>(this IEnumerable<TSource> source, Func<TSource, CancellationToken, Task> body, SemaphoreSlim semaphore, CancellationToken cancellationToken)
    {
        await Task.WhenAll(source.Select(item => Task.Run(async () =>
        {
            // Only the wait honours the token. A cancelled wait throws before acquiring, so no
            // Release runs, and once body starts, stopping it depends on body itself.
            await semaphore.WaitAsync(cancellationToken);
            try
            {
                await body(item, cancellationToken);
            }
            finally
            {
                semaphore.Release();
            }
        })));
    }
}
