/*
 * Sends JSON POST requests to a ticketing instance's custom endpoint through one HttpClient built
 * per manager. The constructor decrypts the stored password, chooses between an Authorization
 * header built from the instance credentials and caller-supplied headers, reads the security and
 * proxy settings, and only then builds the client, which keeps those choices as default headers.
 * ExecutePostRequestAsync either passes the body through or serializes it, posts it, and then
 * wraps the body text in a TokenResponse or throws with the status code. ExecutePostRequest blocks
 * on it for synchronous callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Common;
using Entities;
using Newtonsoft.Json;
using Selrifen.Ticketing.Common;
using System.Net;
using Selrifen.Ticketing.CustomIntegration.ResponseModels;

namespace Selrifen.Ticketing.CustomIntegration
{
    public class CustomIntegrationRequestManager
    {
        private readonly string _authHeader;
        private readonly string _tokenHeader;
        private readonly Dictionary<string, string> _requestHeader;
        private readonly SecurityProtocolEnum _securityProtocol;
        private readonly ProxyServer _useProxyServer;
        private readonly string _proxyServerHostName;
        private readonly string _proxyServerPort;
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Set only in the constructor, and true exactly when no request headers were supplied;
        /// GetHttpClient uses it to choose credentials over custom headers.
        /// </summary>
        private readonly bool _isAuthRequired = false;

        private static class Const
        {
            public const string TokenType = "Basic";
        }

        public Uri BaseAddress { get; set; }

        public CustomIntegrationRequestManager(TicketingInstanceApiConnection ticketingInstance, Dictionary<string, string> requestHeader, bool allowNonPrefixedDecryption)
        {
            // BaseAddress must be set before GetHttpClient runs at the end of the constructor,
            // because the client copies it.
            BaseAddress = new Uri(ticketingInstance.CustomEndPoint);
            // The stored password is decrypted with a key read from general settings; the result
            // is used either as the token itself or as the password half of user:password.
            string token = global::Common.Crypto.AESEncryption.Decrypt(ticketingInstance.Password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);
            _tokenHeader = token;

            _requestHeader = requestHeader;

            _authHeader = string.Empty;
            // Credentials are used only when the caller supplies no headers; when headers are
            // present, _authHeader stays empty and no Authorization header is built from the
            // instance credentials.
            if (_requestHeader == null || _requestHeader.Count == 0)
            {
                // For OAuth the token is used as is, with null becoming empty; otherwise user
                // "user" with token "pw" gives the Base64 of "user:pw", which is "dXNlcjpwdw==".
                _authHeader = ticketingInstance.IsOAuth ? token ?? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes($"{ticketingInstance.UserName}:{token}"));
                _isAuthRequired = true;
            }

            _securityProtocol = (SecurityProtocolEnum)ticketingInstance.SecurityProtocol;
            _useProxyServer = (ProxyServer)ticketingInstance.UseProxyServer;
            _proxyServerHostName = ticketingInstance.ProxyServerHost;
            _proxyServerPort = ticketingInstance.ProxyServerPort;
            // Built last because GetHttpClient reads the auth, header, security and proxy fields
            // assigned above.
            _httpClient = GetHttpClient();
        }

        /// <summary>
        /// Blocks the caller on the async version; the type argument does not change the result,
        /// which is always a ResponseModels.TokenResponse.
        /// </summary>
        public ResponseModels.TokenResponse ExecutePostRequest<TokenResponse>(string methodUrl, dynamic dataContent, string jsonPayload) 
            where TokenResponse : class, new()
        {
            var result = ExecutePostRequestAsync<TokenResponse>(methodUrl, dataContent, jsonPayload).GetAwaiter().GetResult();
            return result;
        }

        public async Task<ResponseModels.TokenResponse> ExecutePostRequestAsync<T>(string methodUrl, dynamic dataContent, string jsonPayload) where T : class, new()
        {
            var response = new ResponseModels.TokenResponse();

            var serializedParams = jsonPayload;
            // An explicit payload wins; otherwise dataContent is serialized compactly, with null
            // properties left out.
            if (string.IsNullOrEmpty(jsonPayload))
            {
                serializedParams = JsonConvert.SerializeObject(dataContent, Formatting.None, new JsonSerializerSettings()
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
            }

            // Used only for logging and for the returned response; the request itself posts
            // methodUrl relative to the client's BaseAddress.
            var requestUri = $"{BaseAddress}{methodUrl}";
            Log.Info($"Executing Post request REST API with the next URL: {requestUri}." + Environment.NewLine);

            using (var content = new StringContent(serializedParams, Encoding.UTF8, "application/json"))
            using (var httpResponse = await _httpClient.PostAsync(methodUrl, content).ConfigureAwait(false))
            {
                // Content headers are merged after the response headers, so a key present in both
                // takes the content value; the map is passed to RestApiException on failure.
                Dictionary<string, IEnumerable<string>> headers =
                    httpResponse.Headers.ToDictionary(h => h.Key, h => h.Value);
                if (httpResponse.Content != null && httpResponse.Content.Headers != null)
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> item_ in httpResponse.Content.Headers)
                        headers[item_.Key] = item_.Value;
                }

                var resultText = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (httpResponse.IsSuccessStatusCode)
                {
                    // Any success status returns the raw body together with the full URL; the body
                    // is not parsed here.
                    return new ResponseModels.TokenResponse(httpResponse.IsSuccessStatusCode,
                        resultText == null ? string.Empty : resultText, requestUri);
                }

                Log.Error(resultText);

                var msgError =
                    $"\nRESTAPI HTTP response status code: {(int) httpResponse.StatusCode} - ";
                // 401 and 403 throw a plain Exception without headers, and every other failure
                // throws RestApiException; for a 500 the message reads "RESTAPI HTTP response
                // status code: 500 - Reason: for more details please review the log file".
                if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    msgError += $"Reason: AUTHENTICATED_FAILED\n";
                    Log.Error(msgError);
                    throw new Exception(msgError);
                }
                else if (httpResponse.StatusCode == HttpStatusCode.Forbidden)
                {
                    msgError += $"Reason: AUTHENTICATED_DENIED\n";
                    Log.Error(msgError);
                    throw new Exception(msgError);
                }

                msgError +=
                    $"Reason: for more details please review the log file";
                Log.Error(msgError);
                throw new RestApiException($"HTTP response status code: {(int) httpResponse.StatusCode}",
                    (int) httpResponse.StatusCode, msgError, headers, null);
            }
        }

        private HttpClient GetHttpClient()
        {
            // Security.GetProxyHandle receives the protocol and proxy settings read in the
            // constructor and supplies the handler.
            var httpClientHandler = Security.GetProxyHandle(_securityProtocol, _useProxyServer, _proxyServerHostName, _proxyServerPort);

            var client = new HttpClient(httpClientHandler) {BaseAddress = BaseAddress};

            if (_isAuthRequired)
            {
                // Both the OAuth token and the Base64 user:password pair are sent with the Basic
                // scheme.
                client.DefaultRequestHeaders.Add("Authorization", "Basic " + _authHeader);
            }
            else if (_requestHeader != null && _requestHeader.Any())
            {
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                foreach (KeyValuePair<string, string> header in _requestHeader)
                {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }

            return client;
        }

        /// <summary>
        /// A body that is a JSON string literal wrapping JSON, such as a quoted and escaped
        /// {"a":1}, is unwrapped once to {"a":1} and then deserialized into T.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var text = json;
            T result = null;
            if (text.StartsWith("\""))
            {
                text = JsonConvert.DeserializeObject<string>(text);
            }

            result = JsonConvert.DeserializeObject<T>(text);
            return result;
        }
    }
}
