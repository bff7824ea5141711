/*
 * Declares how saved reports are listed in raw form and how one is fetched by its GUID.
 */
using AppServerReference;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface ISavedReportsRepository
    {
        Task<SavedReportRaw[]> GetSavedReports ();
        /// <summary>
        /// The GUID is a string here, while ISavedReportsService takes a Guid.
        /// </summary>
        Task<SavedReport>      GetSavedReport (string savedReportGuid);
    }
}
