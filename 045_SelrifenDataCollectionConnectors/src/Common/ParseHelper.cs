/*
 * Parsing and mapping helpers. These cover JSON deserialization that tolerates a string-wrapped
 * body, a rounded pre/post ratio, creation of StorageUnitAttribute entries, and conversion of ISO
 * 8601 durations into readable text or whole days. HttpHelper uses ParseJson for every successful
 * response. The duration methods share one regex-based parser, and unsupported formats fall back
 * to returning the input unchanged.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    public static class ParseHelper
    {
        /// <summary>
        /// json must be non-null, because StartsWith is called on it directly.
        /// </summary>
        public static T ParseJson<T>(string json)
        {
            var stringContent = json;
            // A body that is itself a JSON string is unwrapped first. For example,
            // "\"{\\\"a\\\":1}\"" becomes {"a":1}, which is then parsed as T.
            if (stringContent.StartsWith("\""))
            {
                stringContent = JsonConvert.DeserializeObject<string>(stringContent) ?? string.Empty;
            }

            return JsonConvert.DeserializeObject<T>(stringContent);
        }

        /// <summary>
        /// Returns -1 as a sentinel when either value is zero or negative, which also avoids
        /// division by zero. Otherwise it returns preComp / postComp rounded to two places. For
        /// example, 1000 and 300 give 3.33, and 300 and 100 give 3.0.
        /// </summary>
        public static double GetRatio(long preComp, long postComp)
        {
            if (postComp <= 0 || preComp <= 0)
                return -1;

            var ratio = (double)preComp / (double)postComp;

            return ratio.Round();
        }

        public static StorageUnitAttribute CreateStorageUnitAttribute(Guid id, string name, string value, int tier, bool isVisible = true, bool isAttribute = true)
        {
            return new StorageUnitAttribute
            {
                StorageUnitKey = id,
                Name = name,
                Value = value,
                Tier = tier,
                IsVisible = isVisible,
                IsAttribute = isAttribute
            };
        }

        /// <summary>
        /// Each tuple becomes one attribute sharing the same id and tier. ConcurrentBag allows
        /// several callers to add at the same time.
        /// </summary>
        public static void AddStorageUnitAttributes(ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, Guid id, int tier, List<(string name, string value, bool isVisible, bool isAttribute)> attributes)
        {
            foreach (var attribute in attributes)
            {
                var (name, value, isVisible, isAttribute) = attribute;

                StorageUnitAttributes.Add(CreateStorageUnitAttribute(id, name, value, tier, isVisible, isAttribute));
            }
        }

        public static class Iso8601DurationParser
        {
            /// <summary>
            /// Zero parts are omitted and units are pluralised above 1. For example, "P1Y2M3DT4H5M"
            /// gives "1 year, 2 months, 3 days, 4 hours, 5 minutes", while "P" or "PT0M" gives an
            /// empty string.
            /// </summary>
            public static string GetReadableDuration(string iso8601Duration)
            {
                if (string.IsNullOrWhiteSpace(iso8601Duration))
                {
                    return string.Empty;
                }

                if (iso8601Duration.Equals("infinite", StringComparison.OrdinalIgnoreCase))
                {
                    return "Infinite";
                }

                var durationParts = ParseIso8601Duration(iso8601Duration);

                if (durationParts == null)
                {
                    // Unparseable input, such as "PT30S" or "P2W", is returned as-is rather than
                    // failing.
                    return iso8601Duration;
                }

                var (years, months, days, hours, minutes) = durationParts;

                var readableParts = new[]
                {
                    years > 0 ? $"{years} year{(years > 1 ? "s" : "")}" : null,
                    months > 0 ? $"{months} month{(months > 1 ? "s" : "")}" : null,
                    days > 0 ? $"{days} day{(days > 1 ? "s" : "")}" : null,
                    hours > 0 ? $"{hours} hour{(hours > 1 ? "s" : "")}" : null,
                    minutes > 0 ? $"{minutes} minute{(minutes > 1 ? "s" : "")}" : null
                };

                return string.Join(", ", readableParts.Where(part => part != null));
            }

            /// <summary>
            /// Returns a day count as a string, or "", "Infinite", or the raw input, matching the
            /// cases in GetReadableDuration.
            /// </summary>
            public static string GetDurationInDays(string iso8601Duration)
            {
                if (string.IsNullOrWhiteSpace(iso8601Duration))
                {
                    return string.Empty;
                }

                if (iso8601Duration.Equals("infinite", StringComparison.OrdinalIgnoreCase))
                {
                    return "Infinite";
                }

                var durationParts = ParseIso8601Duration(iso8601Duration);

                if (durationParts == null)
                {
                    return iso8601Duration;
                }

                var (years, months, days, hours, minutes) = durationParts;

                // Uses fixed approximations of 365 days per year and 30 days per month.
                int totalDays = years * 365 + months * 30 + days;

                // Integer division drops remainders, and hours and minutes are converted
                // separately. So "P1Y2M3DT30H" gives 365+60+3+1 = 429, and "PT23H59M" gives 0.
                totalDays += hours / 24;             // add extra days from hours
                totalDays += minutes / 1440;         // add extra days from minutes

                return totalDays.ToString();
            }

            private static Tuple<int, int, int, int, int> ParseIso8601Duration(string iso8601Duration)
            {
                // Accepts only whole-number years, months, days, hours and minutes. Weeks, seconds
                // and fractions make the match fail, so the method returns null.
                var match = Regex.Match(iso8601Duration, @"^P(?:(\d+)Y)?(?:(\d+)M)?(?:(\d+)D)?(?:T(?:(\d+)H)?(?:(\d+)M)?)?$");

                if (!match.Success)
                {
                    return null;
                }

                int years = ParseGroup(match.Groups[1]);
                int months = ParseGroup(match.Groups[2]);
                int days = ParseGroup(match.Groups[3]);
                int hours = ParseGroup(match.Groups[4]);
                int minutes = ParseGroup(match.Groups[5]);

                return new Tuple<int, int, int, int, int>(years, months, days, hours, minutes);
            }

            private static int ParseGroup(Group group)
            {
                // An unmatched group has an empty Value, so it counts as 0. Digits too large for
                // int also parse as 0.
                return int.TryParse(group.Value, out int value) ? value : 0;
            }
        }
    }
}
