using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Rounds a double to the specified number of decimal places using AwayFromZero rounding.
        /// </summary>
        /// <param name="value">The value to round.</param>
        /// <param name="decimalPlaces">Number of decimal places (default: 2).</param>
        /// <returns>Rounded double.</returns>
        public static double Round(this double value, int decimalPlaces = 2)
        {
            // Midpoints round away from zero, so 2.345 rounds to 2.35 rather than the banker's
            // 2.34, subject to binary representation.
            return Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Executes tasks in parallel with a maximum degree of parallelism using SemaphoreSlim.
        /// </summary>
        /// <param name="taskFactories">The collection of tasks to execute.</param>
        /// <param name="semaphore">Semaphore for concurrency control.</param>
        /// <returns>A Task representing the completion of all tasks.</returns>
        public static async Task WhenAllWithMaxDegreeOfParallelism(
            this IEnumerable<Func<Task>> taskFactories,
            SemaphoreSlim semaphore)
        {
            await Task.WhenAll(
                taskFactories.Select(async taskFactory =>
                {
                    // Every factory is started immediately, but each one waits on the shared
                    // semaphore, so its initial count sets how many run at once.
                    await semaphore.WaitAsync();
                    try
                    {
                        await taskFactory();
                    }
                    finally
                    {
                        // The slot is released in finally, so a faulting task cannot leave the
                        // others blocked. Task.WhenAll still surfaces the fault.
                        semaphore.Release();
                    }
                })
            );
        }
    }
}
