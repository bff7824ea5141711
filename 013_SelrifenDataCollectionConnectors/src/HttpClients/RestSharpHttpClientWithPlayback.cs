/*
 * Replays responses saved by RestSharpHttpClientWithCapture. It builds the cache key from the
 * request exactly as the capture client does, looks the JSON up through a MediatR query and
 * rebuilds a RestResponse from it, so no request reaches a server. Any change to the key-building
 * steps must be mirrored in the capture client, or every lookup misses.
 */
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.Dtos;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.HttpClients;

public class RestSharpHttpClientWithPlayback : IRestSharpHttpClient
{
    private readonly ILogger<RestSharpHttpClientWithPlayback> _logger;
    private readonly IRestClient _client;
    private readonly IMediator _mediator;

    public RestSharpHttpClientWithPlayback(ILogger<RestSharpHttpClientWithPlayback> logger, IRestClient client, IMediator mediator)
    {
        _logger = logger;
        _client = client;
        _mediator = mediator;
    }

    public async Task<RestResponse> ExecuteAsync(int attempt, RestRequest request, CancellationToken cancellationToken, RestSharpHttpClientExecuteOptions? options = null)
    {
        _logger.LogTrace("Execute request for attempt {attempt}", attempt);

        var ignoredParameter = options?.IgnoredParameters ?? [];

        var parametersDict = new System.Collections.Generic.Dictionary<string, string>();
        // Applies the same filtering as capture: ignored names and non-string values are left out,
        // and the first value of a repeated type and name is kept.
        foreach (var parameter in request.Parameters.Where(p => !ignoredParameter.Contains(p.Name)))
        {
            if (parameter.Value is string strValue)
            {
                var parameterKey = $"{parameter.Type}.{parameter.Name}";
                if (!parametersDict.ContainsKey(parameterKey))
                {
                    parametersDict.Add(parameterKey, strValue);
                }
            }
        }
        var resource = options?.ResourceOverridenValue ?? request.Resource;
        // For example, attempt 0, resource "api/items" and page 2 in the query string hash the
        // text "0/api/items:QueryString.page=2".
        var key = HashedKeyBuilder.BuildKey(attempt, resource, parametersDict);

        _logger.LogTrace("Cache key is {key}", key);

        var query = new TryGetCachedValueQuery { Key = key };
        var jsonValue = await _mediator.Send(query, cancellationToken);
        // A miss throws KeyNotFoundException with the key as its message; there is no fallback to
        // a live request.
        if (jsonValue is null)
        {
            _logger.LogWarning("Did not find value for cached {key}", key);
            throw new KeyNotFoundException(key);
        }

        var restResponse = JsonSerializer.Deserialize<RestResponseDto>(jsonValue);

        _logger.LogTrace("Request {request} found cached response {response}", new { request.Method, request.Resource }, new { StatusCode = restResponse!.StatusCode, restResponse.Content, restResponse.ErrorMessage });

        // MapToRestResponse turns the stored DTO back into a RestResponse, so callers receive the
        // same type as from a live call.
        return restResponse.MapToRestResponse();
    }
}
