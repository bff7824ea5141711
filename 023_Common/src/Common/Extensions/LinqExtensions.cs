/*
 * Null-tolerant checks and counts for sequences, plus helpers that join items into one separated
 * string, append params values lazily and pair a flat string sequence into key/value pairs.
 */
namespace Common.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	public static class LinqExtensions
	{
		public static bool IsNotNullAndAny<TValue>(this IEnumerable<TValue> source)
		{
			return source != null && source.Any();
		}

		public static bool IsNullOrEmpty<TValue>(this IEnumerable<TValue> source)
		{
			return source == null || !source.Any();
		}

		public static int CountOrDefault<TValue>(this IEnumerable<TValue> source, int defaultValue = 0)
		{
			if (source != null)
			{
				return source.Count();
			}
			return defaultValue;
		}

		public static string ToSeries<TValue>(this IEnumerable<TValue> items, Func<TValue, string> getItemString, string separator)
		{
			var result = string.Empty;
			if (items != null)
			{
				// Each item is appended after a separator, and the leading separator is cut off at
				// the end: items a, b with ", " build ", a, b" and return "a, b". If the built
				// text is no longer than one separator, as for an empty sequence, the result is
				// empty.
				result = items.Aggregate(new StringBuilder(string.Empty),
								(sb, item) => sb.Append(separator).Append(getItemString(item)),
								sb => { return sb.Length > separator.Length ? sb.ToString(separator.Length, sb.Length - separator.Length) : string.Empty; });
			}
			return result;
		}

		public static string ToSeries(this IEnumerable<string> items, string separator)
		{
			return items.ToSeries(str => str, separator);
		}

		public static IEnumerable<TValue> Concat<TValue>(this IEnumerable<TValue> items, params TValue[] values)
		{
			foreach (var item in items)
			{
				yield return item;
			}

			foreach (var item in values)
			{
				yield return item;
			}
		}

		public static IEnumerable<KeyValuePair<string, string>> ToKeyValuePairs(this IEnumerable<string> items)
		{
			string key = null;
			bool isKey = true;

			// Items alternate key then value, so a, b, c yields only (a, b), and an odd last item
			// is dropped.
			foreach (var item in items)
			{
				if (isKey)
				{
					isKey = false;
					key = item;
				}
				else
				{
					isKey = true;
					yield return new KeyValuePair<string, string>(key, item);
				}
			}
		}
	}
}
