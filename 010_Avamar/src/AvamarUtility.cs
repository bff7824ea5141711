/*
 * Static helpers for cleaning text, building policy names and comparing optional timestamps.
 */
using System;

namespace Avamar
{
	public class AvamarUtility
	{
		/// <summary>
		/// Removes every single quote, so "it's" becomes "its"; null, empty or whitespace-only
		/// input returns an empty string.
		/// </summary>
		public static string StripSingleQuote(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                text = text.Replace("'", string.Empty);
            }
            else
            {
                text = string.Empty;
            }

            return text;
        }

        /// <summary>
        /// Appends the sum of the name's UTF-16 code values: "ab" gives 97 + 98 = 195, so the
        /// result is "ab_195"; null or empty input returns an empty string.
        /// </summary>
        public static string GetUniquePolicyName(string policyName)
        {
            var uniquePolicyName = string.Empty;
            if (!string.IsNullOrEmpty(policyName))
            {
                long asciiSum = 0;
                var charArray = policyName.ToCharArray();
                foreach (var charValue in charArray)
                {
                    asciiSum += charValue;
                }

                uniquePolicyName = string.Format("{0}_{1}", policyName, asciiSum.ToString());
            }

            return uniquePolicyName;
        }

        /// <summary>
        /// Compare nullable dates
        /// </summary>
        public static bool CompareNullableDateTime(DateTime? dt1, DateTime? dt2)
        {
            // Two values are equal only when CompareTo reports the same instant; two nulls count
            // as equal, and one null never does.
            if (dt1.HasValue && dt2.HasValue)
            {
                return dt1.Value.CompareTo(dt2.Value) == 0;
            }
            else
            {
                if ((!dt1.HasValue) && (!dt2.HasValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
