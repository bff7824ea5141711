/*
 * Declares an SSH client that connects from a request and runs commands asynchronously, each
 * returning result and error text.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.Abstractions.SshClients
{
    public interface ISshNetClient
    {
        Task<SshNetResponse> ExecuteCommandAsync(string command, CancellationToken cancellationToken);
        void Connect(SshNetClientRequest request);
        void Dispose();
    }
}
