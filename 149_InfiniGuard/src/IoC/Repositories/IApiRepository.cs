/*
 * Contract the plugin resolves from its container; ApiRepository implements the login, the
 * connection test and the two GET probes the test runs.
 */
using System.Threading;
using System.Threading.Tasks;
using InfiniGuard.Dto;

namespace InfiniGuard.IoC.Repositories
{
    public interface IApiRepository
    {
        Task<LoginResponse> LoginAsync(CancellationToken token);

        Task TestConnectionAsync(CancellationToken token);

        Task<SystemInfoResponse> GetSystemInfoAsync(CancellationToken token);
        Task<DdeNodesMinimalResponse> GetDdeNodesAsync(CancellationToken token);
    }
}
