/*
 * Declares one factory for three client kinds: a RestSharp HTTP client, an SSH client and a
 * generic client, the last with an optional flag that defaults to false.
 */
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Abstractions.SshClients;

namespace Selrifen.DataCollection.Connectors.Abstractions.Factories
{
    public interface IClientFactory
    {
        IRestSharpHttpClient CreateRestSharpClient();
        ISshNetClient CreateSshNetClient();
        IGenericClient CreateGenericClient(bool useSequence = false);
    }
}
