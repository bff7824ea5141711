/*
 * Declares an asynchronous lookup of client records from an array of names.
 */
using AppServerReference;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface IClientRepository
    {
        Task<IEnumerable<Client>> GetClientsByName(string[] names);
    }
}
