using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Cluster;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NetApp.IoC.Repositories
{
    /// <summary>
    /// The cluster, its nodes, software version, aggregates and volumes as the storage collection reads them.
    /// </summary>
    public interface INetAppApiRepository
    {
        Task<RestApiCollections.Api.Dto.Cluster.Cluster> GetCluster();

        Task<IList<ClusterNodeRecord>> GetClusterNodes();

        Task<Software> GetSoftwareVersion();

        Task<IList<Aggregate>> GetAggregates();

        Task<IList<StorageVolume>> GetVolumes();
    }
}
