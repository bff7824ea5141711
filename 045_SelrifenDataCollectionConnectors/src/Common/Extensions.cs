/*
 * Two extension helpers: rounding a double to a fixed number of decimals, and running task
 * factories concurrently while a caller-supplied semaphore caps how many run at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Math.Round's default midpoint rule rounds to even, and the default is two decimals.
        /// </summary>
        public static double Round(this double value, int decimalPlaces = 2)
        {
            return Math.Round(value, decimalPlaces);
        }

        /// <summary>
        /// Each wrapper waits on the semaphore before calling its factory, so the semaphore's
        /// initial count caps concurrency. Release in finally frees the slot even when a factory
        /// throws. WhenAll still faults with that exception.
        /// </summary>
        public static async Task WhenAllWithMaxDegreeOfParallelism(this IEnumerable<Func<Task>> taskFactories, SemaphoreSlim semaphore)
        {
            await Task.WhenAll(taskFactories.Select(async taskFactory =>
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
            }));
        }
    }
}
