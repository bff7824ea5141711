/*
 * Adds every item of a sequence to a ConcurrentBag through PLINQ, so items are added from several
 * threads in no fixed order.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Utils
{
    internal static class ConcurrentExtensions
    {
        public static void AddRange<T>(this ConcurrentBag<T> @this, IEnumerable<T> toAdd)
        {
            toAdd.AsParallel().ForAll(t => @this.Add(t));
        }
    }
}
