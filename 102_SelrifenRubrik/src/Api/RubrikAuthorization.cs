using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// The Authorization header the cluster clients send, by the server's authentication type: Basic (user name and
    /// password), Bearer (a session token the cluster gives for them), ApiToken (the token itself) or RSC service account
    /// (a cluster token the Rubrik Security Cloud gives for the client id, secret and cluster UUID).
    /// </summary>
    internal class RubrikAuthorization
    {
        private readonly RestApiProperties _properties;
        private readonly RestApiProperties.AuthenticationType _authentication;
        private readonly int _timeoutSeconds;
        private readonly BearerAuthenticatorApi _session;
        private readonly BearerRSCAuthenticatorApi _rscToken;

        public RubrikAuthorization(RestApiProperties properties, int timeoutSeconds, RestApiProperties.AuthenticationType authentication)
        {
            _properties = properties;
            _authentication = authentication;
            _timeoutSeconds = timeoutSeconds;
            _session = new BearerAuthenticatorApi(GetSessionToken);
            _rscToken = new BearerRSCAuthenticatorApi(GetRscToken);
        }

        /// <summary>
        /// The cluster's address: the host name or IP the server properties give (https by default), or a full URL.
        /// </summary>
        public static string ClusterUrl(string baseUrl)
        {
            return (baseUrl.Contains("://") ? baseUrl : "https://" + baseUrl).TrimEnd('/');
        }

        public void Prepare(HttpClient client, HttpRequestMessage request)
        {
            if (_timeoutSeconds > 0)
                client.Timeout = TimeSpan.FromSeconds(_timeoutSeconds);

            switch (_authentication)
            {
                case RestApiProperties.AuthenticationType.Bearer:
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _session.GetToken());
                    break;
                case RestApiProperties.AuthenticationType.ApiToken:
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _properties.ApiToken);
                    break;
                case RestApiProperties.AuthenticationType.RSCServiceAccount:
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _rscToken.GetToken());
                    break;
                default:
                    request.Headers.Authorization = BasicHeader();
                    break;
            }
        }

        private AuthenticationHeaderValue BasicHeader()
        {
            return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(_properties.Username + ":" + _properties.Password)));
        }

        /// <summary>
        /// POST /api/v1/session with the user name and password: the session's token.
        /// </summary>
        private string GetSessionToken()
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, ClusterUrl(_properties.BaseUrl) + "/api/v1/session"))
            {
                request.Headers.Authorization = BasicHeader();
                request.Content = new StringContent("{}", Encoding.UTF8, "application/json");
                return Send<SessionSummary>(client, request).Token;
            }
        }

        /// <summary>
        /// POST {RSC}/api/cdm_client_token with the service account and the cluster UUID: the cluster token.
        /// </summary>
        private string GetRscToken()
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, ClusterUrl(_properties.RSCEndpoint) + AuthConstants.APITokenEndpoint))
            {
                request.Content = new FormUrlEncodedContent(_properties.GetPostRequestForRSC().ToKeyValue(false));
                return Send<BearerTokenRSC>(client, request).Session.Token;
            }
        }

        private T Send<T>(HttpClient client, HttpRequestMessage request)
        {
            if (_timeoutSeconds > 0)
                client.Timeout = TimeSpan.FromSeconds(_timeoutSeconds);
            request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
            using (var response = client.SendAsync(request).GetAwaiter().GetResult())
            {
                var text = response.Content == null ? null : response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    var headers = new Dictionary<string, IEnumerable<string>>();
                    foreach (var header in response.Headers)
                        headers[header.Key] = header.Value;
                    throw new RubrikException("The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").", (int)response.StatusCode, text, headers, null);
                }
                return JsonConvert.DeserializeObject<T>(text);
            }
        }
    }
}
