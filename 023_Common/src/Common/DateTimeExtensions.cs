/*
 * Adds a ToDate extension method that builds a Date from a DateTime.
 */
namespace Common
{
    using System;

    public static class DateTimeExtensions
    {
        public static Date ToDate(this DateTime dt)
        {
            return new Date(dt);
        }
    }
}
