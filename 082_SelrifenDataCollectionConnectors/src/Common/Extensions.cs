/*
 * Converts storage sizes between units: byte counts to binary gigabytes, values rounded to three
 * decimals, and size text with an optional one-letter suffix parsed to a byte count.
 */
using RestSharp;
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Equals 2^30, so gigabytes here are binary: 1073741824 bytes is exactly 1.0.
        /// </summary>
        public const int BYTES_IN_GB = 1073741824;

        public static double ToGB(this double bytes)
        {
            return bytes / BYTES_IN_GB;
        }
        public static double Round(this double value)
        {
            return Math.Round(value, 3);
        }
        public static long ConvertToBytes(this string size)
        {
            if (string.IsNullOrWhiteSpace(size))
                return 0;

            size = size.Trim().ToUpperInvariant();

            double multiplier = 1;

            // Suffix letters K, M, G, T and P scale by powers of 1024 and are checked
            // case-insensitively; with no suffix the multiplier stays 1.
            if (size.ToLower().EndsWith("p"))
                multiplier = Math.Pow(1024, 5); // Petabytes
            else if (size.ToLower().EndsWith("t"))
                multiplier = Math.Pow(1024, 4); // Terabytes
            else if (size.ToLower().EndsWith("g"))
                multiplier = Math.Pow(1024, 3); // Gigabytes
            else if (size.ToLower().EndsWith("m"))
                multiplier = Math.Pow(1024, 2); // Megabytes            
            else if (size.ToLower().EndsWith("k"))
                multiplier = Math.Pow(1024, 1); // Kilobytes

            // Remove the suffix and parse the number
            if (char.IsLetter(size[size.Length - 1]))
                size = size.Substring(0, size.Length - 1);

            // Invariant culture keeps the dot as the decimal separator, and the cast truncates, so
            // "1.5k" gives 1536 and "0.5" gives 0; unparsable text returns 0.
            if (double.TryParse(size, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double number))
                return (long)(number * multiplier);

            return 0; // Return 0 if parsing fails
        }
    }
}
