/*
 * Sends POST requests to a cloud REST API, using settings read from a hashtable and a bearer token
 * that is kept on the instance. ActivateIntegration and DeactivateIntegration first sign in if no
 * token is held. They then post a status body with a tenant header through
 * ExecutePostRequestAsync. That method builds a new HttpClient for each attempt and makes up to
 * five attempts. It signs in again on 401 or 302 and waits on 429 or on codes above 500.
 * Authenticate also goes through ExecutePostRequestAsync, so the token field is shared state and
 * is cleared before the token call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Selrifen.Ticketing.Common.Extensions;
using Common;
using Newtonsoft.Json;
using Task = System.Threading.Tasks.Task;

namespace BLL.AcronisCloudIntegration
{
    public class RequestManager
    {
        #region Constructors

        /// <summary>
        /// The "AcronisCyberCloud" entry must hold a Hashtable; if it is missing, authProps is null
        /// and the first indexing throws.
        /// </summary>
        public RequestManager(System.Collections.Hashtable serverProperties)
        {
            System.Collections.Hashtable authProps = (System.Collections.Hashtable)serverProperties["AcronisCyberCloud"];
            // An empty or non-absolute value, such as "/api", falls back to the fixed default
            // address.
            this._baseAddress = !string.IsNullOrEmpty((string)authProps["datacenterurl"]) && Uri.IsWellFormedUriString((string)authProps["datacenterurl"], UriKind.Absolute) ? new Uri((string)authProps["datacenterurl"]) : new Uri("https://us-cloud.acronis.com");
            this._clientId = (string)authProps["apiclientid"];
            this._secretKey = (string)authProps["apisecretkey"];

            // The |= adds these TLS versions to the process-wide setting and keeps any already
            // enabled, so it affects every connection in the process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            this._tenantId = (string)authProps["tenantuuid"];
        }

        #endregion

        #region Request Methods
        /// <summary>
        /// Being async void, callers cannot await this; its failures are logged here.
        /// </summary>
        public async void ActivateIntegration()
        {
            try
            {
            // An existing token is reused; if it has expired, a 401 on the status post makes
            // ExecutePostRequestAsync sign in again.
            if (string.IsNullOrEmpty(_accessToken?.AccessToken)) await Authenticate();
            // If sign-in failed, the token is still empty and the post is skipped; only
            // Authenticate's warning records this.
            if (!string.IsNullOrEmpty(_accessToken?.AccessToken))
            {
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "tenantID", _tenantId }
                };
                // The typed result is discarded here; GetAuthTokenRsp only fills the generic
                // argument.
                await ExecutePostRequestAsync<GetAuthTokenRsp>(
                    Constants.PostRequestBodyContentType.json,
                    "/api/integration_management/v2/status",
                    AcronisCloudIntegration.Constants.IntegrationActivationRequestBody,
                    new Dictionary<string, string>(),
                    headers);
            }
            }
            catch (Exception ex)
            {
                Log.Warn(string.Format("AcronisCloudIntegration: integration activation failed: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Same flow as ActivateIntegration but posts the deactivation body; as async void it
        /// cannot be awaited, so failures are only logged.
        /// </summary>
        public async void DeactivateIntegration()
        {
            try
            {
            if (string.IsNullOrEmpty(_accessToken?.AccessToken)) await Authenticate();
            if (!string.IsNullOrEmpty(_accessToken?.AccessToken))
            {
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    { "tenantID", _tenantId }
                };
                await ExecutePostRequestAsync<GetAuthTokenRsp>(
                    Constants.PostRequestBodyContentType.json,
                    "/api/integration_management/v2/status",
                    AcronisCloudIntegration.Constants.IntegrationDeactivationRequestBody,
                    new Dictionary<string, string>(),
                    headers);
            }
            }
            catch (Exception ex)
            {
                Log.Warn(string.Format("AcronisCloudIntegration: integration deactivation failed: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns true only when the token response carries a non-empty TokenType.
        /// </summary>
        private async Task<bool> Authenticate()
        {
            {
                var isSuccess = false;

                // Because the body type is form-urlencoded, ExecutePostRequestAsync turns this
                // anonymous object into form fields through ToKeyValue.
                var Parameters = new { grant_type = "client_credentials", scope = "read" };

                // The Basic credential is base64 of "id:secret"; for example, id "a" and secret
                // "b" encode "a:b" as "YTpi".
                var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(_clientId + ":" + _secretKey));
                var header = new Dictionary<string, string> {
                        { "authorization", "Basic " + base64 }
                    };

                // No query parameters are passed, so the Basic header goes in as default headers.
                // The held token is dropped first, so no Bearer header is sent beside it.
                _accessToken = null;
                // A 401 or 302 on the token URL returns an empty new GetAuthTokenRsp rather than
                // signing in again, so this call cannot recurse.
                _accessToken = (GetAuthTokenRsp)await ExecutePostRequestAsync<GetAuthTokenRsp>(
                Constants.PostRequestBodyContentType.x_www_form_urlencoded,
                "/api/2/idp/token",
                Parameters,
                header);

                isSuccess = !string.IsNullOrEmpty(_accessToken?.TokenType);
                if (!isSuccess)
                {
                    Log.Warn(string.Format("AcronisCloudIntegration: Acrnois Cyber Cloud Authentication failed with clientId: {0}, data centere URL: {1}", _clientId, _baseAddress));
                }
                return isSuccess;
            }
        }

        /// <summary>
        /// The result starts as new T() and is returned unchanged when the reply is not JSON, on
        /// other error codes, on a failed re-sign-in, or after five attempts.
        /// </summary>
        public async Task<T> ExecutePostRequestAsync<T>(Constants.PostRequestBodyContentType requestBodyType, string methodUrl, dynamic requestBody, Dictionary<string, string> defaultHeaders = null, Dictionary<string, string> requestParams = null) where T : class, new()
        {
            var retryCount = 0;
            T result = new T();
            // Parameters are joined with "&" and the leading "&" is cut; for example, {a=1, b=2}
            // on "/m" gives "/m?a=1&b=2".
            var requestUri = !(requestParams?.Any() ?? false)
                ? methodUrl
                : $"{methodUrl}?{requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + prop.Value)).ToString().Substring(1)}";
            do
            {
                // A new client each attempt means headers are rebuilt from scratch, so a token
                // renewed by Authenticate is picked up on the retry.
                using (var client = new HttpClient { BaseAddress = _baseAddress })
                {
                    client.DefaultRequestHeaders.Clear();
                    // headers required by API
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.DefaultRequestHeaders.Add("X-Application-Secret", "<application-secret>");
                    if (!string.IsNullOrEmpty(_accessToken?.AccessToken))
                    {
                        client.DefaultRequestHeaders.Add("Authorization", $"Bearer {_accessToken.AccessToken}");
                    }
                    if (defaultHeaders?.Any() ?? false)
                    {
                        foreach (KeyValuePair<string, string> header in defaultHeaders)
                        {
                            client.DefaultRequestHeaders.Add(header.Key, header.Value);
                        }
                    }

                    // JSON bodies are serialized with Newtonsoft; any other body type is converted
                    // with ToKeyValue and must cast to a string dictionary.
                    HttpContent content = requestBodyType switch
                    {
                        Constants.PostRequestBodyContentType.json => new StringContent(JsonConvert.SerializeObject(requestBody), Encoding.UTF8, "application/json"),
                        _ => new FormUrlEncodedContent((IDictionary<string, string>)((object)requestBody).ToKeyValue())
                    };
                    using (content)
                    using (HttpResponseMessage response = Task.Run(async () => await client.PostAsync(requestUri, content).ConfigureAwait(false)).GetAwaiter().GetResult())
                    {
                        // Response and content headers are merged because Content-Type is a
                        // content header; content values overwrite any same key.
                        Dictionary<string, IEnumerable<string>> headers = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Content?.Headers != null)
                        {
                            foreach (var item in response.Content.Headers)
                                headers[item.Key] = item.Value;
                        }
                        var resultText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        if (response.IsSuccessStatusCode)
                        {
                            // The body is parsed only when some Content-Type value contains
                            // "application/json", ignoring case.
                            if (headers.ContainsKey("Content-Type") && headers["Content-Type"].Any(v => v.IndexOf("application/json", StringComparison.OrdinalIgnoreCase) >= 0))
                            {
                                result = ParseJson<T>(resultText);
                            }
                            Log.Info(string.Format("AcronisCloudIntegration POST Request: {0} is successful , with code: {1}", requestUri, (int)response.StatusCode));
                            return result;
                        }
                        else if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Found)
                        {
                            // The token call returns at once, because signing in again from inside
                            // sign-in would loop.
                            if (methodUrl == "/api/2/idp/token")
                            {
                                return result;
                            }
                            // A 401 or 302 on any call but the token call signs in again and
                            // repeats the request on the next attempt of this loop. If sign-in
                            // fails, the empty default result is returned.
                            if (!await Authenticate()) return result;
                        }
                        else if (response.StatusCode == (HttpStatusCode)429 || (int)response.StatusCode > 500)
                        {
                            // After the wait, the loop repeats the request, and this attempt
                            // counts toward the five.
                            await ProcessDelay(response);
                        }
                        else
                        {
                            // Every other code ends here, including 400 and exactly 500, since
                            // only codes above 500 are retried.
                            Log.Warn(string.Format("AcronisCloudIntegration: POST Request: {0} failed, with code: {1}", requestUri, (int)response.StatusCode));
                            return result;
                        }
                    }
                }
                // After the fifth attempt, the loop ends and the untouched default result is
                // returned.
                retryCount++;
            }
            while (retryCount < 5);
            return result;
        }

        /// <summary>
        /// Deserializes text into T, first unwrapping a reply that arrived as a JSON string
        /// literal.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            var tempJson = json;
            var result = default(T);
            // For example, the reply "\"{\\\"id\\\":23}\"" is first unwrapped to {"id":23} and
            // then deserialized as T.
            if (tempJson.StartsWith("\"")) // this is for a case when API gateway return some valid JSON (JSON string) along with this ""  i.e: "\"[{\"open\": false, \"id\": 23 ... "
            {
                tempJson = JsonConvert.DeserializeObject<string>(tempJson);
            }
            result = JsonConvert.DeserializeObject<T>(tempJson);
            return result;
        }

        private async Task ProcessDelay(HttpResponseMessage response)
        {
            // Delta is null when Retry-After uses the date form, so that case also takes the
            // default wait.
            TimeSpan delay = response.Headers?.RetryAfter?.Delta ?? new TimeSpan(0, 0, 330); //Default delay is 5.5 min if Retry-After wasn't found in response headers.
            await Task.Delay(delay);
        }

        #endregion

        #region Instance Variables
        private readonly Uri _baseAddress;

        private readonly string _clientId;
        private readonly string _secretKey;
        private readonly string _tenantId;
        /// <summary>
        /// Replaced by each Authenticate call, and set to null just before the token request so no
        /// stale Bearer header is sent.
        /// </summary>
        private GetAuthTokenRsp _accessToken;
        #endregion
    }
}
