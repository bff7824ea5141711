// What the code takes from .NET 6's System.Linq and net48 lacks: Enumerable.DistinctBy (first element
// of each key, in order). Internal to this assembly, so it clashes with no other part's extension.
using System.Collections.Generic;

namespace System.Linq
{
    internal static class EnumerablePolyfills
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
