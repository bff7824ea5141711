using System;

namespace DataProtector.RestPlugin.Api
{
    class DataProtectorFormatter
    {

        /// <summary>
        /// Day and month are not zero-padded, e.g. 5 March 2024 gives "5-3-2024".
        /// </summary>
        public static string formatDateDMY(DateTime dt)
        {
            return string.Format("{0:d-M-yyyy}", dt);
        }

        public static string formatDate(DateTime dt)
        {
            return string.Format("{0:M-d-yyyy}", dt);
        }

        public static string formatDatetime(DateTime dt)
        {
            // The day and the month are zero-padded, e.g. "2024-03-05T14:07:09"; the current
            // culture's calendar applies.
            return string.Format("{0:yyyy-MM-dd}T{0:HH:mm:ss}", dt);
        }
    }
}
