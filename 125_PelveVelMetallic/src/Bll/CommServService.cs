using System.Threading.Tasks;
using PelveVelMetallic.IoC.Repositories;
using PelveVelMetallic.IoC.Services;

namespace PelveVelMetallic.Bll
{
    /// <summary>
    /// Reports the Metallic CommServe version the API repository reads.
    /// </summary>
    public class CommServService : ICommServService
    {
        private readonly IApiRepository _apiRepository;

        public CommServService(IApiRepository repository)
        {
            this._apiRepository = repository;
        }

        public async Task<string> GetVersion()
        {
            return await _apiRepository.GetVersion();
        }
    }
}
