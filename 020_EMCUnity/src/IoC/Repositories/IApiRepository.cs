/*
 * Declares an asynchronous contract for retrieving basic system information.
 */
using System.Threading.Tasks;

namespace EMCUnity.IoC.Repositories
{
    public interface IApiRepository
    {
        /// <summary>
        /// Callers await the task to get the response object.
        /// </summary>
        Task<EMCUnity.Dto.BasicSystemInfoResponse> GetBasicSystemInfo();
    }
}
