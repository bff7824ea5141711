/*
 * Service-level counterpart of ILicenseRepository with the same single licensed check.
 */
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface ILicenseService
    {
        Task<bool> IsLicensed();
    }
}
