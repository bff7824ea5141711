/*
 * Fetches one report's data from the application server by report GUID and criteria in a single
 * call; a null result is passed on to the caller.
 */
using AppServerReference;
using Selrifen.WebApi.IoC.Repositories;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Dal
{
    public class ReportsRepository : BaseRepository, IReportsRepository
    {
        public async Task<ReportData?> GetReportData(string reportGuid, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] reportCriteria)
        {
            var result = await Server.GetReportDataAsync(reportGuid, reportCriteria);
            return result!.GetReportDataResult;
        }
    }
}
