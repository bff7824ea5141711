/*
 * Logs into the array's REST API with basic authentication and collects the session material that
 * later calls need. It sends a GET to the login session endpoint and follows 301 and 302 redirects
 * by hand, copying cookies forward on each hop. It then parses the JSON body and adds the CAS
 * session cookie, the mod_sec_emc cookie value and the EMC-CSRF-TOKEN header to the result. When
 * the final response has no header collection, those last two are set to the literal text
 * playback. A final status that is not a success is thrown as HttpRequestException.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common;
using EMCUnity.Common;
using EMCUnity.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{

    public class LoginSessionInfoQueryHandler(ILogger<LoginSessionInfoQueryHandler> logger, IClientFactory httpClientFactory)
        : IRequestHandler<LoginSessionInfoQuery, LoginSessionInfoResponse>
    {
        private readonly ILogger<LoginSessionInfoQueryHandler> _logger = logger;
        private readonly IClientFactory _httpClientFactory = httpClientFactory;

        public async Task<LoginSessionInfoResponse> Handle(LoginSessionInfoQuery request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Set only when a redirect response carries the MOD_AUTH_CAS_S cookie, so a login that
            // succeeds without redirects leaves it empty.
            string cookisSteve = string.Empty;

            var client = _httpClientFactory.CreateRestSharpClient();
            var endpoint = $"{request.ApiUrl}api/types/loginSessionInfo/instances";

            _logger.LogTrace($"Authenticating into {endpoint}");

            RestRequest restRequest = new(endpoint)
            {
                CookieContainer = new(),
                Authenticator = new HttpBasicAuthenticator(request.Username, request.Password)
            };
            // These two headers are sent on the first request and sent again on every redirect
            // request.
            restRequest.AddOrUpdateHeader("X-EMC-REST-CLIENT", "true");
            restRequest.AddOrUpdateHeader("Referer", request.ApiUrl);

            // The attempts value read from the first request is reused for every redirect call.
            var attempts = restRequest.Attempts;
            var response = await client.ExecuteAsync(attempts, restRequest, cancellationToken, options: HttpHelper.GetClientOptions("api/types/loginSessionInfo/instances"));

            // Only 301 and 302 are followed here. Each pass builds a new request, so the cookies,
            // the authenticator and the headers must all be attached again.
            while (response.StatusCode == System.Net.HttpStatusCode.Found || response.StatusCode == System.Net.HttpStatusCode.Moved)
            {
                string? requestUrl = response?.Headers?.FirstOrDefault(h => h?.Name == "Location")?.Value?.ToString();
                if (string.IsNullOrEmpty(requestUrl))
                {
                    // Throwing here stops the loop from sending a request that has no target URL.
                    throw new Exception("Redirect URL is empty.");
                }
                restRequest = new(requestUrl)
                {
                    CookieContainer = new(),
                };
                // Only the cookies from the latest response are added to the new request.
                if (response?.Cookies != null)
                {
                    foreach (var cookie in response.Cookies.ToList())
                    {
                        restRequest.AddCookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain);
                        // The CAS cookie is captured on whichever hop sets it, and a later hop
                        // that sets it again overwrites the earlier value.
                        if (cookie.Name.Equals("MOD_AUTH_CAS_S"))
                        {
                            cookisSteve = cookie.Value;
                        }
                    }
                }

                // Basic credentials are attached again because the new request starts with no
                // authenticator.
                restRequest.Authenticator = new HttpBasicAuthenticator(request.Username, request.Password);
                restRequest.AddOrUpdateHeader("X-EMC-REST-CLIENT", "true");
                restRequest.AddOrUpdateHeader("Referer", request.ApiUrl);

                response = await client.ExecuteAsync(attempts, restRequest, cancellationToken, options: HttpHelper.GetClientOptions(requestUrl));
            }

            if (response.IsSuccessStatusCode)
            {
                LoginSessionInfoResponse responseSteve = Utils.ParseJson<LoginSessionInfoResponse>(response.Content);

                responseSteve.Cookies_MOD_AUTH_CAS_S = cookisSteve;

                if (response.Headers != null)
                {
                    foreach (var header in response.Headers)
                    {
                        if (header?.Name != null && header.Value != null)
                        {
                            // The header name is compared case-insensitively, but the mod_sec_emc=
                            // prefix check is case-sensitive.
                            if (header.Name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase))
                            {
                                var cookieValue = header.Value?.ToString();
                                if (cookieValue != null && cookieValue.StartsWith("mod_sec_emc="))
                                {
                                    // For example, the cookie text mod_sec_emc=abc; Path=/ gives
                                    // abc: the code keeps the part before the first semicolon and
                                    // drops the 12-character prefix.
                                    responseSteve.Cookies_MOD_SEC_EMC = cookieValue.Split(';')[0].Substring("mod_sec_emc=".Length);
                                }
                            }

                            // If several matching headers appear, the last one wins.
                            if (header.Name.Equals("EMC-CSRF-TOKEN", StringComparison.OrdinalIgnoreCase))
                            {
                                var tokenValue = header.Value?.ToString();
                                if (tokenValue != null)
                                {
                                    responseSteve.Headers_EMC_CSRF_TOKEN = tokenValue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when the response has no header collection at all.
                    responseSteve.Cookies_MOD_SEC_EMC = "playback";
                    responseSteve.Headers_EMC_CSRF_TOKEN = "playback";
                }

                return responseSteve;
            }
            else
            {
                _logger.LogTrace("Error trying to authenticate.");
                // Passes RestSharp's error message, exception and status code on to the caller.
                throw new HttpRequestException(response.ErrorMessage, response.ErrorException, response.StatusCode);
            }
        }
    }
}
