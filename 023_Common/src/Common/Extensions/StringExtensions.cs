/*
 * String helpers that match a value against a list, take the text before or after the first or
 * last occurrence of a search string, and strip a prefix or suffix. Each After and Before overload
 * finds an index with IndexOf or LastIndexOf and hands it to _after or _before. A negative index,
 * meaning not found, yields the given default, or the input itself in the overloads that take no
 * default.
 */
namespace Common.Extensions
{
	using System;
	using System.Linq;

	public static class StringExtensions
	{
		/// <summary>
		/// string.Compare treats two nulls as equal, so a null value matches a null entry, and an
		/// empty list gives false.
		/// </summary>
		public static bool IsOneOf(this string value, bool ignoreCase, params string[] allowValues)
		{
			return allowValues.Any(val => string.Compare(value, val, ignoreCase) == 0);
		}

		/// <summary>
		/// Skips past the match: "a=b" with "=" found at index 1 and length 1 gives "b", and a
		/// match that ends the string gives an empty string.
		/// </summary>
		static string _after(this string self, int idx, int findLng, string defaultValue)
		{
			var result = defaultValue;
			if (self != null && idx >= 0)
			{
				idx += findLng;
				if (idx >= self.Length) result = string.Empty;
				else result = self.Substring(idx);
			}
			return result;
		}

		public static string AfterFirst(this string self, string findValue)
		{
			if (self != null)
			{
				return self._after(self.IndexOf(findValue), findValue.Length, self);
			}
			return self;
		}

		public static string AfterFirst(this string self, string findValue, string defaultValue)
		{
			if (self != null)
			{
				return self._after(self.IndexOf(findValue), findValue.Length, defaultValue);
			}
			return defaultValue;
		}

		public static string AfterLast(this string self, string findValue)
		{
			if (self != null)
			{
				return self._after(self.LastIndexOf(findValue), findValue.Length, self);
			}
			return self;
		}

		public static string AfterLast(this string self, string findValue, string defaultValue)
		{
			if (self != null)
			{
				return self._after(self.LastIndexOf(findValue), findValue.Length, defaultValue);
			}
			return defaultValue;
		}

		/// <summary>
		/// Returns the text up to idx: "key=val" with "=" at index 3 gives "key", and a match at
		/// the start gives an empty string.
		/// </summary>
		static string _before(this string self, int idx, int findLng, string defaultValue = null)
		{
			var result = defaultValue;
			if (self != null && idx >= 0)
			{
				if (idx == 0) result = string.Empty;
				else result = self.Substring(0, idx);
			}
			return result;
		}

		public static string BeforeFirst(this string self, string findValue)
		{
			if (self != null)
			{
				return self._before(self.IndexOf(findValue), findValue.Length, self);
			}
			return self;
		}

		public static string BeforeLast(this string self, string findValue)
		{
			if (self != null)
			{
				return self._before(self.LastIndexOf(findValue), findValue.Length, self);
			}
			return self;
		}

		public static string BeforeLast(this string self, string findValue, string defaultValue)
		{
			if (self != null)
			{
				return self._before(self.LastIndexOf(findValue), findValue.Length, defaultValue);
			}
			return defaultValue;
		}

		public static string BeforeFirst(this string self, string findValue, string defaultValue)
		{
			if (self != null)
			{
				return self._before(self.IndexOf(findValue), findValue.Length, defaultValue);
			}
			return defaultValue;
		}

		public static string RemovePrefix(this string value, string prefix)
		{
			string result = value;
			// Null input, or input that does not start with the prefix, comes back unchanged.
			if (result != null && result.Length >= prefix.Length && result.StartsWith(prefix))
			{
				result = result.Substring(prefix.Length);
			}
			return result;
		}

		public static string RemoveSuffix(this string value, string suffix)
		{
			string result = value;
			if (value != null && value.Length >= suffix.Length && value.EndsWith(suffix))
			{
				result = value.Substring(0, value.Length - suffix.Length);
			}
			return result;
		}
	}
}
