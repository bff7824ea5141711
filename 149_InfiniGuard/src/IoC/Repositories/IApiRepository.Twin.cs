using InfiniGuard.Dto;
using System.Threading;
using System.Threading.Tasks;

namespace InfiniGuard.IoC.Repositories
{
    /// <summary>
    /// Session-based access to the appliance; calls other than login rely on the session cookie it
    /// obtains.
    /// </summary>
    public interface IApiRepository
    {
        /// <summary>Handles connection precheck with configured user.</summary>
        Task TestConnectionAsync(CancellationToken cancellationToken);

        /// <summary>Performs login and returns the API response.</summary>
        Task<LoginResponse> LoginAsync(CancellationToken cancellationToken);

        /// <summary>Gets system info for system health check.</summary>
        Task<SystemInfoResponse> GetSystemInfoAsync(CancellationToken cancellationToken);

        /// <summary>Gets DDE nodes for system health check.</summary>
        Task<DdeNodesMinimalResponse> GetDdeNodesAsync(CancellationToken cancellationToken);
    }
}
