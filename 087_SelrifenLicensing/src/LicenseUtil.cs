/*
 * Static helpers that format and count days to licence dates, and that test licence strings, host
 * names and user names against a fixed list of domain suffixes and a fixed user prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Licensing
{
    public class LicenseUtil
    {
        private static List<string> internalDomains = new List<string> { ".corp.example", ".testlab.example", ".demo.example" };

        public static string FormatDate(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        public static string CanonicalizeDate(string sdate)
        {
            // Dashes become slashes before parsing. The result is reformatted as yyyy-MM-dd, or
            // null when parsing fails.
            sdate = sdate.Replace('-', '/');
            DateTime parsed;
            if (!DateTime.TryParse(sdate, out parsed))
                return null;
            return FormatDate(parsed);
        }

        public static int DaysToExpire(string expirationDate)
        {
            // The expiration day itself still counts: a date of today gives 1, and any past date
            // gives 0. DateTime.Parse throws on input it cannot read.
            DateTime expires = DateTime.Parse(expirationDate).AddDays(1).Date;
            int days = expires.Subtract(DateTime.Today).Days;
            if (days <= 0)
                return 0;
            return days;
        }

        public static int DaysToMaintenance(string maintenanceDate)
        {
            // Input that cannot be parsed gives 99 instead of throwing.
            int days = 99;
            DateTime maintenance;
            if (DateTime.TryParse(maintenanceDate, out maintenance))
            {
                DateTime ends = maintenance.AddDays(1).Date;
                days = ends.Subtract(DateTime.Today).Days;
            }
            if (days <= 0)
                return 0;
            return days;
        }

        public static bool IsBLicense(string license)
        {
            string lower = license.ToLowerInvariant();
            // A suffix followed by a colon may appear anywhere in the lowercased string, whereas
            // IsBHost needs the suffix at the end.
            return internalDomains.Any(host => lower.Contains(host + ":"));
        }

        public static bool IsBHost(string hostname)
        {
            string lower = hostname.ToLowerInvariant();
            return internalDomains.Any(host => lower.EndsWith(host));
        }

        public static bool IsBUser(string username)
        {
            return username.ToLowerInvariant().StartsWith("selrifen\\");
        }
    }
}
