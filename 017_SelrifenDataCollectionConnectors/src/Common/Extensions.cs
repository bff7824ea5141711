/*
 * Runs a set of task factories concurrently while a caller-supplied SemaphoreSlim caps how many
 * run at once, and returns every result as a list in the same order as the factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common
{
    public static class Extensions
    {
        public static async Task<List<TResult>> WhenAllWithMaxDegreeOfParallelism<TResult>(this IEnumerable<Func<Task<TResult>>> taskFactories, SemaphoreSlim semaphore)
        {
            var results = await Task.WhenAll(taskFactories.Select(taskFactory =>
            {
                return Task.Run(async () =>
                {
                    await semaphore.WaitAsync();
                    try
                    {
                        return await taskFactory();
                    }
                    finally
                    {
                        // Release sits in finally so that a factory which throws still frees its
                        // slot; without it, the tasks still waiting on the semaphore would block
                        // forever.
                        semaphore.Release();
                    }
                });
            }));

            return results.ToList();
        }
    }
}
