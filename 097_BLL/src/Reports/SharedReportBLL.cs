/*
 * Pass-through to the shared report DAL singletons: lists every shared report, fetches one by id,
 * and lists the parameters stored for a given shared report id.
 */
using System.Collections.Generic;

using Common;
using Common.Enums;

using Entities;
using Entities.Reports;

using DAL.ReportDAL;

namespace BLL.Reports
{
    public class SharedReportBLL
    {
        public static List<SharedReportRaw> GetSharedReports()
        {
            return SharedReportDAL.Instance.GetAllSharedReports();
        }

        public static SharedReportRaw GetSharedReport(int sharedReport_id)
        {
            return SharedReportDAL.Instance.GetSharedReport(sharedReport_id);
        }
        public static List<SharedReportParamRaw> GetSharedReportParams(int sharedReport_id)
        {
            return SharedReportParamDAL.Instance.GetAllSharedReportParams(sharedReport_id);
        }
    }
}
