namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Common;

public static class Extensions
{
    public static double Round(this double value, int decimalPlaces = 2) => Math.Round(value, decimalPlaces);

    /// <summary>
    /// Converts a value representing time in seconds to its equivalent value in days.
    /// </summary>
    /// <param name="seconds">The value expressed as time in seconds.</param>
    /// <returns>The number of days equivalent to the supplied time value expressed in seconds.</returns>
    public static int ConvertSecondsToDays(this long seconds)
    {
        // Check if seconds is 0 and return 0
        if (seconds == 0)
        {
            return 0;
        }

        TimeSpan timeSpan = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
        return (int)timeSpan.TotalDays;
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

    public static async Task ForEachAsyncWithSemaphore<TSource>(this IEnumerable<TSource> source, Func<TSource, CancellationToken, Task> body
        , SemaphoreSlim semaphore, CancellationToken cancellationToken)
    {
        await Task.WhenAll(source.Select(item => Task.Run(async () =>
        {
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
