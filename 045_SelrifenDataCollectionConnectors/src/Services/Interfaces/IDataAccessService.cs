/*
 * Asynchronous read operations for cluster, cluster storage, nodes, aggregates, software version
 * and volumes, each cancellable. No method takes connection or credential parameters.
 */
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Services.Interfaces
{
    public interface IDataAccessService
    {
        Task<ClusterResponse> GetCluster(CancellationToken cancellationToken);

        Task<ClusterStorageResponse> GetClusterStorage(CancellationToken cancellationToken);

        Task<AggregateStorageResponse> GetAggregateStorage(CancellationToken cancellationToken);

        /// <summary>
        /// The only operation taking an argument: one aggregate by identifier, returned as a single
        /// record rather than a response wrapper.
        /// </summary>
        Task<AggregateStorageRecord> GetAggregateStorageDetail(string id, CancellationToken cancellationToken);

        Task<SoftwareVersionResponse> GetSoftwareVersion(CancellationToken cancellationToken);

        Task<VolumeStorageResponse> GetVolumeStorage(CancellationToken cancellationToken);

        Task<ClusterNodesResponse> GetClusterNodes(CancellationToken cancellationToken);
    }
}
