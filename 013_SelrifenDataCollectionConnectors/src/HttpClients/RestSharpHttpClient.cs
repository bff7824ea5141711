/*
 * Sends a RestSharp request through the injected IRestClient and returns the response unchanged.
 * It is the live counterpart of the capture and playback clients, which share the
 * IRestSharpHttpClient contract.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Microsoft.Extensions.Logging;
using RestSharp;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.HttpClients;

public class RestSharpHttpClient : IRestSharpHttpClient
{
    private readonly ILogger<RestSharpHttpClient> _logger;
    private readonly IRestClient _client;

    public RestSharpHttpClient(ILogger<RestSharpHttpClient> logger, IRestClient client)
    {
        _logger = logger;
        _client = client;
    }

    /// <summary>
    /// The attempt number appears only in the log, and options are not read here.
    /// </summary>
    public async Task<RestResponse> ExecuteAsync(int attempt, RestRequest request, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions? options = null)
    {
        _logger.LogTrace("Execute request for attempt {attempt}", attempt);

        var resp = await _client.ExecuteAsync(request, cancellationToken);

        // The trace entry includes the full response body, so trace output grows with the size of
        // the responses.
        _logger.LogTrace("Request {request} had response {response}", new { request.Method, request.Resource }, new { resp.StatusCode, resp.Content, resp.ErrorMessage });

        return resp;
    }
}
