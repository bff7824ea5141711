/*
 * Converts a DataSize value and unit into a byte count using decimal multipliers (1000, 1,000,000,
 * 1,000,000,000). Units are matched after lowercasing, so "MB" and "mb" are equal. A null DataSize
 * or Value returns null. An unmapped unit is logged and also returns null. The two methods differ
 * only in how they treat byte units.
 */
using System;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;

namespace Networker.RestApi.Adapters
{
    class DataSizeAdapter
    {
        /// <summary>
        /// Byte units are handled here exactly like kilobytes: a value of 5 with unit "bytes"
        /// returns 5000, where Parse returns 5.
        /// </summary>
        public static long? ParseToFixApiBug(DataSize dataSize)
        {
            if (dataSize?.Value == null) return null;

            string unit = dataSize?.Unit.ToLower();
            if (unit.CompareTo("bytes") == 0 ||
                unit.CompareTo("byte") == 0 ||
                unit.CompareTo("kilobyte") == 0 ||
                unit.CompareTo("kb") == 0 ||
                unit.CompareTo("kilobytes") == 0)
            {
                // The value is cast to long before it is multiplied, so the product is computed in
                // long arithmetic.
                return (long)dataSize.Value * 1000;
            }
            else if (unit.CompareTo("megabyte") == 0 ||
                unit.CompareTo("mb") == 0 ||
                unit.CompareTo("megabytes") == 0)
            {
                return (long)dataSize.Value * 1000000;
            }
            else if (unit.CompareTo("gigabyte") == 0 ||
                unit.CompareTo("gb") == 0 ||
                unit.CompareTo("gigabytes") == 0)
            {
                return (long)dataSize.Value * 1000000000;
            }
            else
            {
                Logger.LogDomError("Unit not mapped for bytecount during Networker mining: " +
                               dataSize.Unit);
            }

        return null;
        }

        /// <summary>
        /// Maps byte units one to one and larger units by powers of 1000. For example, "KB" with a
        /// value of 2 returns 2000.
        /// </summary>
        public static long? Parse(DataSize dataSize)
        {
            if (dataSize?.Value == null) return null;

            string unit = dataSize?.Unit.ToLower();
            if (unit.CompareTo("bytes") == 0 ||
                unit.CompareTo("byte") == 0)
            {
                return (long)dataSize.Value;
            }
            else if (unit.CompareTo("kilobyte") == 0 ||
                unit.CompareTo("kb") == 0 ||
                unit.CompareTo("kilobytes") == 0)
            {
                return (long)dataSize.Value * 1000;
            }
            else if (unit.CompareTo("megabyte") == 0 ||
                unit.CompareTo("mb") == 0 ||
                unit.CompareTo("megabytes") == 0)
            {
                return (long)dataSize.Value * 1000000;
            }
            else if (unit.CompareTo("gigabyte") == 0 ||
                unit.CompareTo("gb") == 0 ||
                unit.CompareTo("gigabytes") == 0)
            {
                // A value of 3 with unit "GB" gives 3,000,000,000, which is beyond Int32 but fits
                // because the arithmetic is done in long.
                return (long)dataSize.Value * 1000000000;
            }
            else
            {
                // An unknown unit is only logged, and the method falls through to the null return
                // instead of throwing.
                Logger.LogDomError("Unit not mapped for bytecount during Networker mining: " +
                               dataSize.Unit);
            }

            return null;
        }
    }
}
