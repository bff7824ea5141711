// .NET 6+ APIs that the connectors call and .NET Framework 4.8 lacks, each doing what the .NET member does.
// In namespace Selrifen.DataCollection so that every Selrifen.DataCollection.* file sees them.
namespace Selrifen.DataCollection;

public static class NetCoreTaskApis
{
    extension(Parallel)
    {
        public static Task ForEachAsync<TSource>(IEnumerable<TSource> source, Func<TSource, CancellationToken, ValueTask> body) =>
            Parallel.ForEachAsync(source, new ParallelOptions(), body);

        /// <summary>Runs body for each item, at most MaxDegreeOfParallelism at once (the processor count when it is -1);
        /// the first failure cancels the rest and is rethrown.</summary>
        public static async Task ForEachAsync<TSource>(IEnumerable<TSource> source, ParallelOptions parallelOptions, Func<TSource, CancellationToken, ValueTask> body)
        {
            var degree = parallelOptions.MaxDegreeOfParallelism > 0 ? parallelOptions.MaxDegreeOfParallelism : Environment.ProcessorCount;
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(parallelOptions.CancellationToken);
            using var throttle = new SemaphoreSlim(degree);
            var tasks = new List<Task>();
            foreach (var item in source)
            {
                try { await throttle.WaitAsync(cts.Token).ConfigureAwait(false); }
                catch (OperationCanceledException) when (!parallelOptions.CancellationToken.IsCancellationRequested) { break; }
                tasks.Add(Task.Run(async () =>
                {
                    try { await body(item, cts.Token).ConfigureAwait(false); }
                    catch { cts.Cancel(); throw; }
                    finally { throttle.Release(); }
                }));
            }
            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
    }

    public static string[] Split(this string value, char separator, StringSplitOptions options) =>
        value.Split(new[] { separator }, options);
}
