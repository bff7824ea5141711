/*
 * Declares the async calls used to fetch system, capacity, file system and MTree data from the
 * storage system. Each call takes a cancellation token.
 */
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Services.Interfaces;

public interface IDataAccessService
{
    public Task<SystemResponse> GetSystem(CancellationToken cancellationToken);
    public Task<CapacityStatsResponse> GetCapacityStats(CancellationToken cancellationToken);
    public Task<FileSystemsResponse> GetFileSystems(CancellationToken cancellationToken);
    public Task<MTreesResponse> GetMTrees(CancellationToken cancellationToken);
    /// <summary>
    /// The MTree calls take an MTree identifier string, presumably one listed by GetMTrees.
    /// </summary>
    public Task<MTreeCapacityStatsResponse> GetMTreeCapacityStats(string mtree, CancellationToken cancellationToken);
    public Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtree, CancellationToken cancellationToken);

}
