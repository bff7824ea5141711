/*
 * Contract with one asynchronous call returning a version string.
 */
using Selrifen.Capture;
using System.Threading.Tasks;

namespace PelveVelMetallic.IoC.Services
{
    public interface ICommServService
    {
        Task<string> GetVersion();
    }
}
