/*
 * Looks up clients on the application server by a batch of names in one call and returns the
 * result list as it arrives.
 */
using AppServerReference;
using Selrifen.WebApi.IoC.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Dal
{
    public class ClientRepository : BaseRepository, IClientRepository
    {
        public async Task<IEnumerable<Client>> GetClientsByName(string[] names)
        {
            var result = await Server.GetClientsByClientNamesAsync(names);
            return result!.GetClientsByClientNamesResult;
        }
    }
}
