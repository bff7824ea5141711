using System;
using System.Globalization;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common
{
    public static class CapacityFormatter
    {
        private static bool ConvertToHumanReadableSize = false; // For debugging

        /// <summary>
        /// Converts a number of bytes into a human-readable string with units like Bytes, KB, MB, GB, TB, PB, EB.
        /// </summary>
        /// <param name="value">The number of bytes.</param>
        /// <param name="decimals">The number of decimal places to include.</param>
        /// <param name="includeSpace">Whether to include a space between number and unit.</param>
        /// <returns>Formatted human-readable size string.</returns>
        public static string ToHumanReadableSize(long value, int decimals = 1, bool includeSpace = true)
        {
            // While this flag is false, the method returns the raw byte count as an
            // invariant-culture integer string, and everything below is skipped.
            if (!ConvertToHumanReadableSize)
            {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // true = SI (1 KB = 1000), false = IEC (1 KiB = 1024)
            var useSiUnits = true;

            if (value < 0)
            {
                // Negative input is formatted on its magnitude with a leading minus sign.
                // long.MinValue has no positive counterpart, so negating it overflows.
                return "-" + ToHumanReadableSize(-value, decimals, includeSpace);
            }

            if (value == 0)
            {
                // Zero is returned early because Math.Log(0) is negative infinity and cannot give
                // a unit index.
                return "0 Bytes";
            }

            // Choose unit set
            string[] unitsSi = { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB" };
            string[] unitsIec = { "Bytes", "KiB", "MiB", "GiB", "TiB", "PiB", "EiB" };

            int baseValue = useSiUnits ? 1000 : 1024;
            string[] units = useSiUnits ? unitsSi : unitsIec;

            // Determine the unit index
            int unitIndex = (int)Math.Log(value, baseValue);
            // The index is capped at the largest unit, so any value of 1000 EB or more is still
            // shown in EB.
            unitIndex = Math.Min(unitIndex, units.Length - 1); // Cap at max defined unit

            // Example for the SI units: 1,500,000 bytes gives index 2, divisor 1,000,000, and the
            // result "1.5 MB".
            double divisor = useSiUnits ? Math.Pow(1000, unitIndex) : (1L << (unitIndex * 10));
            double scaledValue = value / divisor;
            string unit = units[unitIndex];
            var spaceString = includeSpace ? " " : "";
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, $"{{0:N{decimals}}}{spaceString}{{1}}", scaledValue, unit);
        }

        /// <summary>
        /// A null ratio is shown as "N/A". Any other value is shown with two decimals using
        /// invariant culture.
        /// </summary>
        public static string ToRatioString(double? ratio)
        {
            if (ratio == null)
            {
                return "N/A";
            }
            // Always show 2 decimal places
            return ratio.Value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string CalculateRatioString(long before, long after)
        {
            // When after is zero the ratio is reported as 1 instead of dividing by zero. Example:
            // 300 before and 200 after gives "1.50".
            return ToRatioString(after == 0 ? 1 : ((double)before / after).Round());
        }

        /// <summary>
        /// A total of zero or less gives "0%". Otherwise "P0" multiplies by 100 and rounds, so 1
        /// used of 3 gives "33 %" in invariant culture.
        /// </summary>
        public static string ToUsagePercentage(long used, long total)
        {
            if (total <= 0)
            {
                return "0%";
            }
            // Ensure correct calculation with double division
            return ((double)used / total).ToString("P0", System.Globalization.CultureInfo.InvariantCulture); // 0 decimals for whole %
        }
    }
}
