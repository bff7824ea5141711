using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services.Interfaces;

/// <summary>
/// The semaphore is supplied by the caller, so one limit can be shared across several contexts
/// running at the same time.
/// </summary>
public interface IDataAccessService
{
    /// <summary>
    /// Executes API calls for the given context in parallel using the provided semaphore for rate limiting.
    /// </summary>
    /// <param name="context">The collection context containing API call definitions.</param>
    /// <param name="semaphore">The semaphore for rate limiting.</param>
    /// <param name="ct">Cancellation token.</param>
    /// <returns>The updated context with API responses.</returns>
    Task<CollectionContext> ExecuteApiCallsInParallelAsync(CollectionContext context, SemaphoreSlim semaphore, CancellationToken ct);
}
