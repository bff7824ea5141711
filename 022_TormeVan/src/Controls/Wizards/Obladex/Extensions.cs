using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TormeVan.Controls.Wizards.Obladex
{
    public static class Extensions
    {
        /// <summary>
        /// Walks upward from the item's parent, so the source itself is not yielded; a null source
        /// gives an empty sequence. The walk stops at the first null parent and never ends if
        /// parents form a cycle.
        /// </summary>
        public static IEnumerable<T> Ancestors<T>(this T source, Func<T, T> parentOf) where T : class
        {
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

        // This extension is used to simulate Java style of getting a (key,value) from a Dictionary.
        // It checks if the key exist in the Dictionary otherwise it returns the passed in default value. 
        public static TValue GetOrDefault<TKey,TValue>(this Dictionary<TKey,TValue> self, TKey key, TValue defaultValue)
        {
            // TryGetValue resets ret to default(TValue) on a miss, so the default has to be
            // assigned again.
            TValue ret = defaultValue;
            if (!self.TryGetValue(key, out ret))
                ret = defaultValue;
            return ret;
        }
    }
}
