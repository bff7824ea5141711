/*
 * Decides which report GUIDs the current license permits, using static cached license flags that
 * stay false until something sets them. Allowed reports are the basics set for a basics license
 * and the full set otherwise. Disallowed reports are the full and hidden sets minus the allowed
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppServer.DataContracts;
using TormeVan.CommonUI;
using LicenseEnforcer;

namespace SharedCommon.Constants
{
    public static class LicenseType
    {
        public static bool CachedIsBasics { get; set; }
        public static bool CachedHasDPMMod { get; set; }
    }

    public static class ReportSecurity
    {
        public static List<Guid> GetAllowedReports()
        {

            List<Guid> allowedGuids = new List<Guid>();
            if (LicenseType.CachedIsBasics)
                allowedGuids.AddRange(ReportGUIDs.BasicsReports.Where(guid => (allowedGuids.Contains(guid) == false)));
            else
                allowedGuids.AddRange(ReportGUIDs.FullReports.Where(guid => (allowedGuids.Contains(guid) == false)));

            return allowedGuids;
        }

        public static List<Guid> GetDisallowedReports()
        {
            List<Guid> guids = new List<Guid>();

            guids.AddRange(ReportGUIDs.FullReports.Where(guid => (guids.Contains(guid) == false)));
            guids.AddRange(ReportGUIDs.HiddenReports.Where(guid => (guids.Contains(guid) == false)));

            // For a basics license this leaves full and hidden reports outside the basics set.
            // Otherwise only hidden reports not in the full set remain.
            var allowedGuids = GetAllowedReports();

            foreach (Guid g in allowedGuids)
            {
                guids.Remove(g);
            }

            return guids;
        }

    }

}
