/*
 * Declares one asynchronous yes-or-no check of whether a license is held.
 */
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface ILicenseRepository
    {
        Task<bool> IsLicensed();
    }
}
