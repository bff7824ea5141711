/*
 * Forwards report set queries to the DAL singleton. The per-user listing first resolves the
 * caller's most privileged role from the security context, so the DAL can scope by user id, SID,
 * admin flag and role.
 */
using System.Collections.Generic;
using System.Security.Principal;

using DAL.ReportDAL;
using Entities.Reports;
using BLL.Group;

namespace BLL.Reports
{
    public class ReportSetBLL
    {
        public static List<ReportSet> GetAllReportSetsForZUser(int user_id, string userSid, bool isAdmin, WindowsIdentity securityContext)
        {
            string roleEnforced = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            return ReportSetDAL.Instance.GetAllReportSetsForZUser(user_id, userSid, isAdmin, roleEnforced);
        }

        public static ReportSet GetReportSetById(int reportset_id)
        {
            return ReportSetDAL.Instance.GetReportSetById(reportset_id);
        }
    }
}
