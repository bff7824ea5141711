/*
 * Sends each request to the real server and stores the response as JSON through a MediatR
 * AddCacheCommand. It saves the entry under a key that RestSharpHttpClientWithPlayback recomputes
 * to replay the response later. The key hashes the attempt number, the resource or its override,
 * and the request's string-valued parameters, leaving out any parameter named in
 * IgnoredParameters.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.HttpClients;

public class RestSharpHttpClientWithCapture : IRestSharpHttpClient
{
    private readonly ILogger<RestSharpHttpClientWithCapture> _logger;
    private readonly IRestClient _client;
    private readonly IMediator _mediator;

    public RestSharpHttpClientWithCapture(ILogger<RestSharpHttpClientWithCapture> logger, IRestClient client, IMediator mediator)
    {
        _logger = logger;
        _client = client;
        _mediator = mediator;
    }

    public async Task<RestResponse> ExecuteAsync(int attempt, RestRequest request, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions? options = null)
    {
        _logger.LogTrace("Execute request for attempt {attempt}", attempt);

        // Any parameter named here is left out of the key, so its value has no effect on which
        // entry is written.
        var ignoredParameter = options?.IgnoredParameters ?? [];

        var parametersDict = new System.Collections.Generic.Dictionary<string, string>();
        foreach (var parameter in request.Parameters.Where(p => !ignoredParameter.Contains(p.Name)))
        {
            // Only string values take part in the key. Parameters holding numbers or other objects
            // are skipped and do not affect it.
            if (parameter.Value is string strValue)
            {
                // Prefixing the parameter type keeps a query parameter and a header with the same
                // name apart; for example, page=2 in the query string becomes "QueryString.page" =
                // "2". When a type and name repeat, the first value is kept.
                var parameterKey = $"{parameter.Type}.{parameter.Name}";
                if (!parametersDict.ContainsKey(parameterKey))
                {
                    parametersDict.Add(parameterKey, strValue);
                }
            }
        }
        var resource = options?.ResourceOverridenValue ?? request.Resource;
        var key = HashedKeyBuilder.BuildKey(attempt, resource, parametersDict);

        _logger.LogTrace("Cache key is {key}", key);

        // If this call throws, nothing is stored and the exception reaches the caller.
        var resp = await _client.ExecuteAsync(request, cancellationToken);

        var includeHeaders = options?.IncludeHeaders ?? false;
        // Response headers are saved only when IncludeHeaders is set.
        var json = JsonSerializer.Serialize(RestResponseDto.MapFromRestResponse(resp, includeHeaders));
        var cmd = new AddCacheCommand
        {
            Key = key,
            Value = json
        };
        // The entry is written before the response is returned, so each request completes only
        // after its response has been stored.
        await _mediator.Send(cmd, cancellationToken);

        _logger.LogTrace("Request {request} had response {response}", new { request.Method, request.Resource }, new { resp.StatusCode, resp.Content, resp.ErrorMessage });

        return resp;
    }
}
