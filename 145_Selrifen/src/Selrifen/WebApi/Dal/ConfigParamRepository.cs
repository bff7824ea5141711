/*
 * Reads and writes named configuration parameters on the application server in one call each,
 * passing the isEncrypted flag along unchanged and returning the value as the server gives it.
 */
using Selrifen.WebApi.IoC.Repositories;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Dal
{
    public class ConfigParamRepository : BaseRepository, IConfigParamRepository
    {
        public async Task<string> GetConfigParam(string name, bool isEncrypted)
        {
            var result = await Server.GetConfigParamAsync(name, isEncrypted);
            return result!.GetConfigParamResult;
        }

        public async Task UpdateConfigParam(string name, string value, bool isEncrypted)
        {
            await Server.UpdateConfigParamAsync(name, value, isEncrypted);
        }
    }
}
