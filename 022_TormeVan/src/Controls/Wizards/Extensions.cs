/*
 * Two helpers: walking a chain of parents, and reading a dictionary with a fallback value.
 */
using System;
using System.Collections.Generic;

namespace TormeVan.Controls.Wizards
{
    public static class Extensions
    {
        public static IEnumerable<T> Ancestors<T>(this T source, Func<T, T> parentOf)
            where T : class
        {
            // A null source yields nothing; the source itself is never yielded, and the lazy walk
            // stops at the first null parent.
            if (source != null)
            {
                var parent = parentOf(source);

                while (parent != null)
                {
                    yield return parent;
                    parent = parentOf(parent);
                }
            }
        }

        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key, TValue defaultValue)
        {
            TValue result; return self.TryGetValue(key, out result) ? result : defaultValue;
        }
    }
}
