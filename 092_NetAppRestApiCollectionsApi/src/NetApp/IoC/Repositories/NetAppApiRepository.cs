/*
 * Exposes the client's synchronous cluster, node, software, aggregate and volume reads behind an
 * interface that returns tasks.
 */
using NetApp.RestApiCollections.Api;
using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Cluster;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NetApp.IoC.Repositories
{
    public class NetAppApiRepository : INetAppApiRepository
    {
        private readonly NetAppApiClient _client;

        /// <summary>
        /// The injected client is kept and shared by every call.
        /// </summary>
        public NetAppApiRepository (NetAppApiClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Task.FromResult runs the client call before returning, so each method blocks the caller
        /// and any exception is thrown directly instead of being stored in the task.
        /// </summary>
        public Task<RestApiCollections.Api.Dto.Cluster.Cluster> GetCluster()
        {
            return Task.FromResult(_client.GetCluster());
        }

        public Task<IList<ClusterNodeRecord>> GetClusterNodes()
        {
            return Task.FromResult(_client.GetClusterNodes());
        }

        public Task<Software> GetSoftwareVersion()
        {
            return Task.FromResult(_client.GetClusterSoftware());
        }

        public Task<IList<Aggregate>> GetAggregates()
        {
            return Task.FromResult(_client.GetStorageAggregates());
        }

        public Task<System.Collections.Generic.IList<StorageVolume>> GetVolumes()
        {
            return Task.FromResult(_client.GetStorageVolumes());
        }
    }
}
