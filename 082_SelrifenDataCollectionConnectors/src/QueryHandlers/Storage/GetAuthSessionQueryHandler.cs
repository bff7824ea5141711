/*
 * Logs into the cluster's session API with the request's username and password. It returns the
 * parsed session body together with the CSRF token and session ID taken from the response's
 * Set-Cookie headers. Unlike the other REST storage handlers, it builds its own POST request
 * instead of going through GetQueryHandlerBase. A response that is not successful ends in an
 * HttpRequestException.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using MediatR;
using Microsoft.Extensions.Logging;
using PowerScaleOneFS.Common;
using static PowerScaleOneFS.Common.Constants;
using PowerScaleOneFS.Dto;
using RestSharp;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;
public class GetAuthSessionQueryHandler : IRequestHandler<GetAuthSessionQuery, AuthSessionResponse>
{
    private readonly ILogger<GetAuthSessionQueryHandler> _logger;
    private readonly IClientFactory _httpClientFactory;

    public GetAuthSessionQueryHandler(ILogger<GetAuthSessionQueryHandler> logger, IClientFactory httpClientFactory)
    {
        _logger = logger;
        _httpClientFactory = httpClientFactory;
    }

    public async Task<AuthSessionResponse> Handle(GetAuthSessionQuery request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var httpClient = _httpClientFactory.CreateRestSharpClient();

        // The session path is appended to ApiUrl with no separator, so ApiUrl is expected to end
        // with a slash. No API version is substituted here.
        var endpoint = $"{request.ApiUrl}session/1/session";
        _logger.LogTrace("Authenticating into " + endpoint);
        var restRequest = new RestRequest(endpoint, Method.Post);
        restRequest.AddHeader("Content-Type", "application/json");
        // The JSON body carries the credentials and the services value from ApiConstants.
        restRequest.AddJsonBody(new
        {
            username = request.Username,
            password = request.Password,
            services = ApiConstants.SessionAuth_DefaultServices
        });

        // The client options are looked up by the same literal path that forms the endpoint.
        var response = await httpClient.ExecuteAsync(restRequest.Attempts, restRequest, cancellationToken, HttpHelper.GetClientOptions("session/1/session"));
        // Either success flag is enough to accept the response and parse its body.
        if (response.IsSuccessful || response.IsSuccessStatusCode)
        {
            var result = global::PowerScaleOneFS.Common.Utils.ParseJson<AuthSessionResponse>(response.Content);

            if (response.Headers != null)
            {
                foreach (var header in response.Headers)
                {
                    // Each Set-Cookie header is checked on its own. Its value is recognised only
                    // by its prefix, and any other cookie is ignored.
                    if (header?.Name != null && header.Value != null && header.Name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase))
                    {
                        var cookies = header.Value?.ToString();
                        if (cookies != null)
                        {
                            if (cookies.StartsWith("isicsrf="))
                            {
                                // Keeps the text between the prefix and the first semicolon, so
                                // isicsrf=abc; path=/ gives abc. The session branch below works
                                // the same way.
                                result.CsrfToken = cookies.Split(';')[0].Substring("isicsrf=".Length);
                            }
                            else if (cookies.StartsWith("isisessid="))
                            {
                                result.SessionId = cookies.Split(';')[0].Substring("isisessid=".Length);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no headers at all, both fields get the fixed value "playback" instead of
                // being left unset.
                result.CsrfToken = "playback";
                result.SessionId = "playback";
            }
            return result;
        }

        _logger.LogTrace("Error trying to authenticate.");
        // The thrown exception carries the response's error message, inner exception and status
        // code.
        throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
    }


}
