/*
 * Declares how report data is fetched from a report GUID string and an array of keyed query
 * criteria.
 */
using AppServerReference;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface IReportsRepository
    {
        /// <summary>
        /// Each criteria element has the type that IZonesService.BuildZonesCriteria returns.
        /// </summary>
        Task<ReportData> GetReportData(string reportGuid, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] reportCriteria);

    }
}
