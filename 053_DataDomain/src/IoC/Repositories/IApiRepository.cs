using System.Net.Http;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using DataDomain.Dto;
using DataDomain.Dto.Storage;

namespace DataDomain.IoC.Repositories
{
    public interface IApiRepository
    {
        /// <summary>
        /// Gets Data Domain System.
        /// GET: /api/v1.0/system
        /// </summary>
        Task<SystemResponse> GetSystem();

        /// <summary>
        /// Gets Data Domain File Systems.
        /// GET: /api/v1.0/dd-systems/{ddSystemId}/file-systems
        /// </summary>
        Task<FileSystemsResponse> GetFileSystems();

        /// <summary>
        /// Gets the enabled state of encryption for every tier of storage of the system and all MTrees.
        /// GET: /api/v1.0/dd-systems/{ddSystemId}/file-systems/encryptions
        /// </summary>
        Task<FileSystemsEncryptionsResponse> GetFileSystemsEncryptions();

        /// <summary>
        /// GET /api/v3.0/dd-systems/0/mtrees
        /// </summary>
        Task<MTreesResponse> GetMTrees();

        /// <summary>
        /// GET /api/v3.0/dd-systems/0/mtrees/{id}/stats/compressions
        /// </summary>
        Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtreeId);
    }
}
