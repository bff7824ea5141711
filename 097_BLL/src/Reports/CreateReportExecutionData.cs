/*
 * Builds a usage record for one report run from the caller's identity, the saved report and the
 * kind of action that requested it; a failure while filling it is logged and the partly filled
 * record is still returned.
 */
using BLL.ProductMetrics;
using Common;
using Common.Enums;
using System.Security.Principal;

namespace BLL.Reports
{
    public class CreateReportExecutionData
    {
        public Entities.ProductMetrics.ReportExecutionData Create(WindowsIdentity identity, Entities.Reports.SavedReport savedRep, EReportDataActionType requestor)
        {
            var data = new Entities.ProductMetrics.ReportExecutionData();
            // A null identity leaves User null instead of throwing.
            data.User = identity?.User.Value;

            try
            {
                data.DerivedReportGuid = savedRep.reportderivedtype_guid;
                data.StartTime = System.DateTime.UtcNow;

                // Get the criteria
                string criteriaXML = RuleCriteriaBLL.CriteriaToXML(savedRep.criteria);
                // CheckCriteria receives the criteria serialized back to XML plus the report's id
                // and name, and the CriteriaId it returns links the usage record to those
                // criteria.
                var criteria = ReportBLL.CheckCriteria(criteriaXML, new string[] { savedRep.savedreport_id.ToString(), savedRep.savedreport_name });
                data.CriteriaId = criteria.CriteriaId;
                data.ActionType = requestor;
            }
            catch (System.Exception ex)
            {
                // Fields set before the failure keep their values, so a throw in the criteria step
                // leaves CriteriaId and ActionType at their defaults.
                Log.Error("CreateReportExecutionData.Create failed to add Report Usage entry with exception: " + ex.Message);
            }

            return data;
        }
    }
}
