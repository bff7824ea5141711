/*
 * Declares the asynchronous Data Domain reads exposed to callers; each returns one deserialized
 * REST response.
 */
using System.Threading.Tasks;
using DataDomain.Dto;
using DataDomain.Dto.Storage;

namespace DataDomain.IoC.Repositories
{
	public interface IApiRepository
	{
		Task<SystemResponse> GetSystem();
		Task<FileSystemsResponse> GetFileSystems();
		Task<FileSystemsEncryptionsResponse> GetFileSystemsEncryptions();
		Task<MTreesResponse> GetMTrees();
		Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtreeId);
	}
}
