/*
 * Reads saved reports through the application server client that the base repository exposes as
 * Server, unwrapping each async call's result property so callers get the plain array or single
 * report.
 */
using AppServerReference;
using Selrifen.WebApi.IoC.Repositories;

namespace Selrifen.WebApi.Dal
{
    public class SavedReportsRepository : BaseRepository, ISavedReportsRepository
    {
        public async Task<SavedReportRaw[]> GetSavedReports()
        {
            var raw = await Server.GetAllSavedReportsAsync();
            return raw.GetAllSavedReportsResult;
        }

        public async Task<SavedReport> GetSavedReport(string savedReportGuid)
        {
            var raw = await Server.GetSavedReportByGuidAsync(savedReportGuid);
            return raw.GetSavedReportByGuidResult;
        }
    }
}
