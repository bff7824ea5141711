using System;
using System.Collections.Generic;
using BLL.Exceptions;
using Common.Enums;
using Common.Constants;
using Entities;
using DAL;

namespace BLL
{
    /// <summary>
    /// Reads and replaces the set of reports that a user group isn't allowed to use, through
    /// ReportSecurityDAL.Instance.
    /// </summary>
    public class ReportSecurityBLL
    {
        /// <summary>
        /// Builds a map from report GUID to action name. Dictionary.Add throws if the DAL returns
        /// the same GUID twice. An empty list gives an empty map.
        /// </summary>
        public static Dictionary<Guid, String> GetDisallowedReports(int userGroup)
        {
            Dictionary<Guid, String> reports = new Dictionary<Guid, String>();
            List<ReportSecurity> disallowedReports = ReportSecurityDAL.Instance.GetDisallowedReports(userGroup);
            foreach (ReportSecurity item in disallowedReports)
            {
                reports.Add(item.ReportGUID, item.ActionName);
            }
            return reports;
        }

        /// <summary>
        /// Passes the whole map for the group to the DAL in one call.
        /// </summary>
        public static void SetDisallowedReports(int userGroup, Dictionary<Guid, String> disallowedReports)
        {
            ReportSecurityDAL.Instance.SetDisallowedReports(userGroup, disallowedReports);
        }
    }
}
