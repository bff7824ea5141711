/*
 * Logs in to the storage API by POSTing the username and password as JSON to the auth endpoint,
 * parsing the reply into an AuthResponse and copying the X-DD-AUTH-TOKEN response header into it.
 * Headers_X_DD_AUTH_TOKEN is the same property that HttpHelper.CreateRequest reads from a query's
 * Auth session and sends on later GET requests. Any non-success status ends in an
 * HttpRequestException.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using DataDomain.Common;
using DataDomain.Dto;
using Microsoft.Extensions.Logging;
using MediatR;
using Newtonsoft.Json;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage;

public class AuthQueryHandler : IRequestHandler<AuthQuery, AuthResponse>
{
    private readonly ILogger<AuthQueryHandler> _logger;
    private readonly IClientFactory _httpClientFactory;

    public AuthQueryHandler(
        ILogger<AuthQueryHandler> logger,
        IClientFactory httpClientFactory)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
    }

    public async Task<AuthResponse> Handle(AuthQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        IRestSharpHttpClient client = _httpClientFactory.CreateRestSharpClient();

        // ApiUrl is joined to the path with no separator, so it must already end with a slash.
        string methodUrl = request.ApiUrl + $"api/v1.0/auth";
        _logger.LogTrace($"Authenticating into: " + methodUrl);

        RestRequest req = new RestRequest(methodUrl, Method.Post)
            .AddHeader("Content-Type", "application/json");
        string body = JsonConvert.SerializeObject(new AuthRequest(request.Username, request.Password));
        req.AddJsonBody(body);

        RestResponse res = await client.ExecuteAsync(req.Attempts, req, cancellationToken, Infra.Common.HttpHelper.GetClientOptions("api/v1.0/auth"));
        if (res.IsSuccessStatusCode)
        {
            AuthResponse authResponse = Utils.ParseJson<AuthResponse>(res.Content);

            // The header name is matched case-insensitively and the first match wins; if no such
            // header is present, the token keeps whatever value the JSON body supplied.
            if (res.Headers != null)
            {
                // Get the header value for X-DD-AUTH-TOKEN from the headers list because we need its token value
                // to use it on the follow up requests
                var headerValue = res.Headers
                    .Where(header => header?.Name?.Equals("X-DD-AUTH-TOKEN", StringComparison.OrdinalIgnoreCase) == true)
                    .FirstOrDefault()
                    ?.Value?.ToString();

                if (headerValue != null)
                {
                    authResponse.Headers_X_DD_AUTH_TOKEN = headerValue;
                }
            }
            else
            {
                // A null header collection sets the fixed token "playback" instead of leaving the
                // value from the body.
                authResponse.Headers_X_DD_AUTH_TOKEN = "playback";
            }
            return authResponse;
        }

        // Unlike HttpHelper.ExecuteRequestAsync, a 404 here is not turned into null: every
        // non-success status throws.
        _logger.LogTrace("Error trying to authenticate.");
        throw new HttpRequestException(res.ErrorMessage, res.ErrorException, res.StatusCode);
    }
}
