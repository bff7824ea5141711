/*
 * Runs an async body for every item at once, with a caller-supplied semaphore limiting how many
 * bodies run at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenveVel.Common
{
    public static class ParallelExtensions
    {
        public static async Task ForEachAsyncWithSemaphore<TSource>(this IEnumerable<TSource> source, Func<TSource, Task> body, SemaphoreSlim semaphore)
        {
            // Every item is started right away, so the semaphore is the only limit on concurrency.
            // An empty source gives an empty WhenAll, which completes at once.
            await Task.WhenAll(from item in source
                               select Task.Run(async () =>
                               {
                                   // The semaphore's free count sets how many bodies can run
                                   // together.
                                   semaphore.Wait();

                                   try
                                   {
                                       await body(item);
                                   }
                                   finally
                                   {
                                       // Releasing in finally frees the slot even when body
                                       // throws. The exception then comes back out of the awaited
                                       // WhenAll.
                                       semaphore.Release();
                                   }
                               }));
        }
    }
}
