/*
 * Declares RestSharp request execution taking an attempt number, the request, a cancellation token
 * and optional per-call options.
 */
using RestSharp;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.Abstractions.HttpClients
{
    public interface IRestSharpHttpClient
    { 
        Task<RestResponse> ExecuteAsync(int attempt, RestRequest request, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions options = null);
    }
}
