/*
 * Adds a string Contains overload with a chosen comparison. A null source yields false.
 */
using System;
namespace Cmdb.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source?.IndexOf(toCheck, comp) >= 0;
        }
    }
}
