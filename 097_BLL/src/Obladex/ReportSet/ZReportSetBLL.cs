using System.Collections.Generic;
using System.Linq;
using Entities.Group;
using Entities.Reports;
using DAL.Obladex.Report;
using DAL.Obladex.ReportSet;
using Common.Enums;

namespace BLL.Obladex.ReportSet
{
    public class ZReportSetBLL
    {
        /// <summary>
        /// Retrieves a list of report sets from the database.
        /// </summary>
        /// <returns></returns>
        public static List<ZReportSetEntity> GetZReportSets()
        {
            return ZReportSetDAL.Instance.GetZReportSets();
        }

        /// <summary>
        /// Adds a new report set to the database.
        /// </summary>
        /// <param name="zReportSet"></param>
        public static EDBResult AddZReportSet(ZReportSetEntity zReportSet)
        {
            return ZReportSetDAL.Instance.AddZReportSet(zReportSet);
        }

        /// <summary>
        /// Updates a report set in the database.
        /// </summary>
        /// <param name="zReportSet"></param>
        public static EDBResult UpdateZReportSet(ZReportSetEntity zReportSet)
        {
            return ZReportSetDAL.Instance.UpdateZReportSet(zReportSet);
        }

        /// <summary>
        /// Deletes report sets in the database.
        /// </summary>
        /// <param name="reportSetIds"></param>
        public static EDBResult DeleteZReportSet(int[] reportSetIds)
        {
            // Deleting report sets changes report visibility, so the disallowed reports are
            // recomputed after the delete.
            EDBResult edbResult = ZReportSetDAL.Instance.DeleteZReportSet(reportSetIds);
            BLL.UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Assigns report sets to saved reports.
        /// </summary>
        /// <param name="reportSetIds"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            // Every assignment change below is followed by a rebuild of the disallowed report
            // list, and the DAL result is returned unchanged.
            var edbResult = ZReportSetDAL.Instance.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Assigns report sets to saved reports using the SQLite Report Catalog.
        /// </summary>
        /// <param name="reportSetIds"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            var edbResult = ZReportSetDAL.Instance.AssignV54SavedReportsToReportSets(reportSetIds, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Unassigns report sets from saved reports.
        /// </summary>
        /// <param name="reportSetIds"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            var edbResult = ZReportSetDAL.Instance.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Unassigns report sets from saved reports using the SQLite Report Catalog.
        /// </summary>
        /// <param name="reportSetIds"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            var edbResult = ZReportSetDAL.Instance.UnassignV54SavedReportsFromReportSets(reportSetIds, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Assigns saved reports to a qualifier using the SQLite Report Catalog.
        /// </summary>
        /// <param name="qualifierId"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            var edbResult = ZReportSetDAL.Instance.AssignV54SavedReportToQualifier(qualifierId, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Assigns V20 saved reports to a qualifier using the SQLite Report Catalog.
        /// </summary>
        /// <param name="qualifierId"></param>
        /// <param name="savedReportIds"></param>
        public static EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            // This calls the same DAL method as AssignV54SavedReportToQualifier.
            var edbResult = ZReportSetDAL.Instance.AssignV54SavedReportToQualifier(qualifierId, savedReportIds);
            UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return edbResult;
        }

        /// <summary>
        /// Retrieves a list of report sets assigned to a role.
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static List<ZReportSetEntity> GetZReportSetsAssignedToRole(int roleId)
        {
            return ZReportSetDAL.Instance.GetZReportSetsAssignedToRole(roleId);
        }
    }
}
