/*
 * Sequence and dictionary helpers: a lazy filter that keeps the first element per key, a
 * dictionary merge whose incoming values replace existing ones on duplicate keys, and a ForEach
 * that the merge uses to walk the entries.
 */
namespace Common.Extensions
{
    using System;
	using System.Collections.Generic;

	public static class GenericExtensions
    {
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			var seenKeys = new HashSet<TKey>();
			foreach (var element in source)
			{
				// HashSet.Add returns false for a key already seen, so later elements with that
				// key are skipped.
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}

		public static Dictionary<TKey, TValue> AddRangeOverride<TKey, TValue>(this Dictionary<TKey, TValue> dic, IDictionary<TKey, TValue> dicToAdd)
		{
			if (dicToAdd != null)
			{
				dicToAdd.ForEach(x => dic[x.Key] = x.Value);
			}
			return dic;
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}
	}
}
