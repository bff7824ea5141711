/*
 * Declares an asynchronous source for cluster configuration read from the PowerScale API.
 */
using PowerScaleOneFS.Common;
using PowerScaleOneFS.Dto;
using System.Net.Http;
using System.Threading.Tasks;

namespace PowerScaleOneFS.IoC.Repositories
{
    public interface IApiRepository
    {
        Task<PowerScaleOneFS.Dto.ClusterConfigResponse> GetClusterConfig();
    }
}
