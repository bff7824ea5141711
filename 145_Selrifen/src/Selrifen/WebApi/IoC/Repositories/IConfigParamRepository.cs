/*
 * Declares how one named configuration value is read and written as a string.
 */
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface IConfigParamRepository
    {
        Task<string> GetConfigParam(string name, bool isEncrypted);
        /// <summary>
        /// The isEncrypted flag goes with the name on both the read and the write.
        /// </summary>
        Task         UpdateConfigParam(string name, string value, bool isEncrypted);
    }
}
