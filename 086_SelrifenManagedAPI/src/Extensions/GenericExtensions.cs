using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Selrifen.ManagedAPI.Extensions
{
    public static class GenericExtensions
    {
        public static Dictionary<TKey, TValue> AddRangeOverride<TKey, TValue>(this Dictionary<TKey, TValue> dic,
            IDictionary<TKey, TValue> dicToAdd)
        {
            if (dicToAdd != null)
            {
                // Later keys overwrite earlier ones instead of throwing on duplicates.
                dicToAdd.ForEach(x => { dic[x.Key] = x.Value; });
            }
            return dic;
        }

        /// <summary>
        ///	Extension method to enumerate over all items in a collection and perform some action.Extension method to enumerate over all items in a collection and perform some action.
        ///	http://stackoverflow.com/questions/200107/in-c-can-i-loop-through-a-list-calling-a-function-for-each-object
        ///	http://stackoverflow.com/questions/3442/extension-to-foreach-in-c-sharp
        /// </summary>
        /// <typeparam name="T">Type in Enumerable</typeparam>
        /// <param name="source">IEnumerable for enumeration</param>
        /// <param name="action">Action to perform on each object</param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs at once, enumerating the source eagerly; a null source throws.
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
