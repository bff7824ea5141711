/*
 * Passes the DAL's error sets, keyed by integer, straight through to callers.
 */
using System.Collections.Generic;
using System.Security.Principal;

using Entities.Reports;
using DAL.ReportDAL;
using Entities;

namespace BLL.Reports
{
    public class ReportAuxiliaryBLL
    {
        public static Dictionary<int, string> GetErrorSets()
        {
            return ReportDAL.Instance.GetErrorSets();
        }
    }
}
