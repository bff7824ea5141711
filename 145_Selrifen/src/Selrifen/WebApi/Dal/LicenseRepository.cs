/*
 * Asks the application server whether a valid license is present and returns its answer unchanged.
 */
using Selrifen.WebApi.IoC.Repositories;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Dal
{
    public class LicenseRepository : BaseRepository, ILicenseRepository
    {
        public async Task<bool> IsLicensed()
        {
            var result = await Server.IsLicensedAsync();
            return result;
        }
    }
}
