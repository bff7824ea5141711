/*
 * Wraps HTTP access to a ServiceNow instance. The constructor derives the base address from the
 * configured instance, applies the chosen TLS settings, gets credentials (either an OAuth
 * password-grant token fetched from oauth_token.do or Basic user:password) and builds one shared
 * HttpClient that carries the Authorization header. Public callers go through ExecutePostRequest
 * or ExecuteGetStringRequest, which both route into the retry loop in ExecuteRequestTokenByForce.
 * Each per-verb Execute*RequestToken method builds the body or query, sends it through SendAsync
 * on the shared client and blocks until the status and body text are read into a TokenResponse.
 * CloseConnection disposes the shared client, after which no further requests can be sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Selrifen.ManagedAPI;

namespace Cmdb.RestClient
{
	public class ServiceNowRequestManager
	{
		/// <summary>
		/// Holds the token from the OAuth exchange; it is only set when OAuth is enabled.
		/// </summary>
		private Models.TokenOauthRsp _accessToken;
		/// <summary>
		/// _accessType and _authHeader together form the Authorization value that GetHttpClient
		/// puts on a client, so both must be set before a client is built with isAuthRequired true.
		/// </summary>
		private readonly string _accessType;
		private readonly string _tableName;
		private string _authHeader;
		/// <summary>
		/// Selects the TLS versions in both GetSecurityProtocol and GetSSLProtocol, and is read
		/// again each time a client is built.
		/// </summary>
		private SecurityProtocolEnum _securityProtocol;
		public Uri BaseAddress { get; set; }
		/// <summary>
		/// The steps run in a fixed order: TLS settings first, so the token request already uses
		/// them; then the base address, which GetHttpClient copies into every client; then the
		/// credentials; and last the client used for all later calls.
		/// </summary>
		public ServiceNowRequestManager(CmdbServerProperties serverProperties)
		{
		    string instance = serverProperties.CmdbInstance;
			string user = serverProperties.UserName;
			string password = serverProperties.Password;
			_tableName = serverProperties.ServiceNowClass;
			_securityProtocol = serverProperties.SecurityProtocol;
			EnsureSecurityProtocolAndValidationBypass();
			instance = instance.ToLower().Trim();
			if (instance.StartsWith("http"))
			{
				instance = instance.EndsWith("/") ? instance.Substring(0, instance.Length - 1) : instance;
			}
			this.BaseAddress = new Uri(instance.StartsWith("http") ? instance + "/" : "https://" + instance + ".service-now.com/");
			if (serverProperties.ServiceNowUseOAuth == ServiceNowOAuth.Yes)
			{
				// GetRequestToken replaces _client with a client that has no Authorization header
				// and posts the password grant; a failed exchange throws from ExecutePostRequest,
				// so construction fails too.
				_accessToken = GetRequestToken(serverProperties.ServiceNowOAuthClientId, serverProperties.ServiceNowOAuthClientSecret, user, password, serverProperties.ServiceNowUseProxyServer, serverProperties.ServiceNowProxyServerHost, serverProperties.ServiceNowProxyServerPort);
				_authHeader = _accessToken.access_token.ToString();
				_accessType = "Bearer ";
			}
			else
			{
				// Basic credentials are the Base64 of user:password in UTF-8; for example user a
				// and password b give YTpi.
				_authHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
				_accessType = "Basic ";
			}
			// This client is built last because GetHttpClient reads _accessType and _authHeader
			// for the Authorization header; it replaces the unauthenticated client used for the
			// token request.
			_client = GetHttpClient(true, null, serverProperties.ServiceNowUseProxyServer, serverProperties.ServiceNowProxyServerHost, serverProperties.ServiceNowProxyServerPort);
		}
		/// <summary>
		/// Sends a POST through the retry loop and deserializes the body into T on success. On
		/// failure, including a null result, it logs the URI and response text and throws, unlike
		/// the GET variant, which returns null.
		/// </summary>
		public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
		{
            var rsp = ExecuteRequestTokenByForce("POST", methodUrl, requestParams, isAuthRequired, defaultHeaders);
			
			if (rsp != null && rsp.success)
			{
				return this.ParseJson<T>(rsp.token);
			}
			
			string error = "Error: ServiceNow REST API - POST " + rsp?.requestUri + " - Error: " + rsp?.token + "." + Environment.NewLine;
			Logger.LogError(error, Array.Empty<object>());
			throw new Exception(error);
		}
		/// <summary>
		/// Returns the raw response body of a GET on success; on failure it logs and returns null,
		/// so callers must check for null or empty.
		/// </summary>
		public string ExecuteGetStringRequest(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
		{
            var rsp = ExecuteRequestTokenByForce("GET", methodUrl, requestParams, isAuthRequired, defaultHeaders);
            if (rsp != null && rsp.success)
            {
                return rsp.token;
            }
			Logger.LogError("Error: ServiceNow REST API - GET " + rsp?.requestUri + " - Error: " + rsp?.token + "." + Environment.NewLine, Array.Empty<object>());
			return null;
		}
		/// <summary>
		/// Builds the password-grant form fields; ExecutePostRequestToken recognises the
		/// oauth_token.do URL and sends them form-encoded rather than as JSON.
		/// </summary>
		private Models.TokenOauthRsp GetRequestToken(string clientId, string clientSecret, string username, string password, ProxyServer useProxyServer, string proxyServerHost, string proxyPort)
		{
			Dictionary<string, string> requestBodyDictionary = new Dictionary<string, string>();
			requestBodyDictionary.Add("grant_type", "password");
			requestBodyDictionary.Add("client_id", clientId);
			requestBodyDictionary.Add("client_secret", clientSecret);
			requestBodyDictionary.Add("username", username);
			requestBodyDictionary.Add("password", password);
			this._client = GetHttpClient(false, null, useProxyServer, proxyServerHost, proxyPort);
			return this.ExecutePostRequest<Models.TokenOauthRsp>("oauth_token.do", requestBodyDictionary, false, null);
		}
		/// <summary>
		/// ServicePointManager settings are static, so these apply process-wide and not just to
		/// this manager; the added callback accepts a certificate only when there are no SSL policy
		/// errors.
		/// </summary>
		private void EnsureSecurityProtocolAndValidationBypass()
		{
			ServicePointManager.SecurityProtocol = GetSecurityProtocol();
			ServicePointManager.ServerCertificateValidationCallback += delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
			{
				return sslPolicyErrors == SslPolicyErrors.None;
			};
		}
		/// <summary>
		/// Maps the configured option to ServicePointManager flags: TLS_1_3 allows 1.2 and 1.3,
		/// TLS_1_1 allows 1.0 and 1.1, DefaultTLS_1_2 allows only 1.2, and any other value leaves
		/// the choice to the system.
		/// </summary>
		private SecurityProtocolType GetSecurityProtocol()
		{
			switch (_securityProtocol)
			{
				case SecurityProtocolEnum.DefaultTLS_1_2:
					return SecurityProtocolType.Tls12;
				case SecurityProtocolEnum.TLS_1_3:
					return SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
				case SecurityProtocolEnum.TLS_1_1:
					return SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
				default:
					return SecurityProtocolType.SystemDefault;
			}
		}
		/// <summary>
		/// Uses the same mapping for the HttpClientHandler; the default SslProtocols.None lets the
		/// operating system choose.
		/// </summary>
		private SslProtocols GetSSLProtocol()
		{
			switch (_securityProtocol)
			{
				case SecurityProtocolEnum.DefaultTLS_1_2:
					return SslProtocols.Tls12;
				case SecurityProtocolEnum.TLS_1_3:
					return SslProtocols.Tls12 | SslProtocols.Tls13;
				case SecurityProtocolEnum.TLS_1_1:
					return SslProtocols.Tls | SslProtocols.Tls11;
				default:
					return SslProtocols.None;
			}
		}
		private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders, ProxyServer useProxyServer, string proxyServerHost, string proxyPort)
		{
			HttpClientHandler messageHandler = new HttpClientHandler();
			// Accepts the server certificate only when the platform reports no SSL policy errors.
			messageHandler.ServerCertificateCustomValidationCallback += delegate(HttpRequestMessage sender, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
			{
				return sslPolicyErrors == SslPolicyErrors.None;
			};
			messageHandler.SslProtocols = GetSSLProtocol();
			EnsureSecurityProtocolAndValidationBypass();
			// OsSettings, and Yes with a missing host or a port that is not a number, both use
			// the system proxy. No turns the proxy off.
			if (useProxyServer == ProxyServer.OsSettings)
			{
				messageHandler.Proxy = WebRequest.GetSystemWebProxy();
			}
			else if (useProxyServer == ProxyServer.Yes)
			{
				int proxyServerPort;
				if (!string.IsNullOrEmpty(proxyServerHost) && int.TryParse(proxyPort, out proxyServerPort))
				{
					messageHandler.Proxy = new WebProxy(proxyServerHost, proxyServerPort);
				}
				else
				{
					messageHandler.Proxy = WebRequest.GetSystemWebProxy();
				}
			}
			else if (useProxyServer == ProxyServer.No)
			{
				messageHandler.Proxy = null;
			}
			HttpClient client = new HttpClient(messageHandler);
			client.DefaultRequestHeaders.Clear();
			// Because the base address is copied here, it must be set before any client is built;
			// relative request URIs such as oauth_token.do resolve against it, while absolute ones
			// ignore it.
			client.BaseAddress = this.BaseAddress;
			if (isAuthRequired)
			{
				// The Authorization header is fixed when the client is created, so a different
				// token only takes effect on a newly built client.
				client.DefaultRequestHeaders.Add("Authorization", _accessType + " " + _authHeader);
			}
			// Headers given here apply to every request from this client, unlike the per-request
			// headers added in SendAsync.
			if (defaultHeaders != null && defaultHeaders.Any<KeyValuePair<string, string>>())
			{
				foreach (KeyValuePair<string, string> item in defaultHeaders)
				{
					client.DefaultRequestHeaders.Add(item.Key, item.Value);
				}
			}
			return client;
		}
		/// <summary>
		/// A body that starts with a quote is a JSON string holding JSON, so it is unwrapped first;
		/// for example "{\"a\":1}" with its outer quotes becomes {"a":1}, which is then
		/// deserialized into T.
		/// </summary>
		private T ParseJson<T>(string json) where T : class, new()
		{
			string sanitizedData = json;
			if (sanitizedData.StartsWith("\""))
			{
				sanitizedData = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(sanitizedData);
			}
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(sanitizedData);
		}
		/// <summary>
		/// Encodes each parameter as key=value with HttpUtility.UrlEncode, joins the pairs with
		/// &amp; and appends them after methodUrl/?; with null or empty parameters methodUrl is
		/// sent unchanged. For example a=1 and b="x y" give methodUrl/?a=1&amp;b=x+y.
		/// </summary>
		internal Models.TokenResponse ExecuteGetRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
		{
			string request;
			if (requestParams != null && requestParams.Any<KeyValuePair<string, string>>())
			{
				request = requestParams.Aggregate(new StringBuilder(""), (StringBuilder sb, KeyValuePair<string, string> prop) => sb.Append("&" + HttpUtility.UrlEncode(prop.Key) + "=" + HttpUtility.UrlEncode(prop.Value.ToString()))).ToString();
				// Drops the & that was added before the first pair.
				request = request.Substring(1, request.Length - 1);
				request = methodUrl + "/?" + request;
			}
			else
			{
				request = methodUrl;
			}
			Logger.LogInfo("ServiceNow REST API - GET " + methodUrl, Array.Empty<object>());
			using (Task<HttpResponseMessage> task = this.SendAsync(HttpMethod.Get, request, null, defaultHeaders))
			{
				// Wait blocks the caller until the response arrives; a failure such as a timeout
				// surfaces wrapped in an AggregateException, which is why the retry loop inspects
				// InnerException.
				task.Wait();
				using (Task<string> task2 = task.Result.Content.ReadAsStringAsync())
				{
					task2.Wait();
					// Success is taken from the HTTP status; the body text is kept even on
					// failure, and the full request URI is stored for error messages.
					return new Models.TokenResponse(task.Result.IsSuccessStatusCode, task2.Result == null ? string.Empty : task2.Result, request);
				}
			}
		}
		/// <summary>
		/// Dispatches on the verb string and allows up to Const.MaxRetriesAttempt attempts. Success
		/// returns at once, and a failure where MustRetry is false returns immediately. With three
		/// attempts: attempt 0 fails with MustRetry true and waits one second, attempt 1 does the
		/// same, and attempt 2 returns a failed TokenResponse carrying the last body either way.
		/// </summary>
		internal Models.TokenResponse ExecuteRequestTokenByForce(string request, string methodUrl, dynamic requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
		{
			Models.TokenResponse tokenResponse = null;
			for (int reloadsCount = 0; reloadsCount < Const.MaxRetriesAttempt; reloadsCount++)
			{
				try
				{
					if (request == "GET")
					{
						string methodUrl2 = methodUrl;
						// The GET path needs a Dictionary<string,string>, and the cast throws if a
						// different object was passed.
						Dictionary<string, string> requestParams2 = (Dictionary<string, string>)requestParams;
						tokenResponse = this.ExecuteGetRequestToken(methodUrl2, requestParams2, isAuthRequired, defaultHeaders);
					}
					if (request == "PUT")
					{
						// requestParams is dynamic, so the Dictionary<string,string> overload is
						// bound at run time.
						tokenResponse = this.ExecutePutRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);
					}
					if (request == "POST")
					{
						tokenResponse = this.ExecutePostRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);
					}
					if (tokenResponse.success)
					{
						return tokenResponse;
					}
					if (tokenResponse.MustRetry() && reloadsCount < 2)
					{
						Task.Delay(1000).Wait();
					}
					else
					{
						return new Models.TokenResponse(false, tokenResponse?.token, methodUrl);
					}
				}
				catch (Exception e)
				{
					// A timeout appears as a TaskCanceledException inside the AggregateException
					// from Wait; the loop waits one second and retries, and on the third attempt
					// it returns the exception message as a failure. Any other exception
					// propagates to the caller.
					if (e.InnerException is TaskCanceledException)
					{
						Task.Delay(1000).Wait();
						if (reloadsCount == 2)
						{
							return new Models.TokenResponse(false, e.Message, methodUrl);
						}
					}
					else
					{
						throw e;
					}
				}
			}
			return tokenResponse;
		}
		internal Models.TokenResponse ExecutePutRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
		{
			string request = methodUrl;
			// Serializes the parameters as one JSON object, omitting null values, and sends it as
			// the PUT body to methodUrl.
			StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(requestParams, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonSerializerSettings
			{
				NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
			}), Encoding.UTF8, "application/json");
			Logger.LogInfo("ServiceNow REST API - PUT " + methodUrl, Array.Empty<object>());
			var sw = new System.Diagnostics.Stopwatch();
			sw.Start();
			using (Task<HttpResponseMessage> task = this.SendAsync(HttpMethod.Put, request, content, defaultHeaders))
			{
				task.Wait();
				using (Task<string> task2 = task.Result.Content.ReadAsStringAsync())
				{
					task2.Wait();
					return new Models.TokenResponse(task.Result.IsSuccessStatusCode, task2.Result == null ? string.Empty : task2.Result, request);
				}
			}
		}
		internal Models.TokenResponse ExecutePostRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
		{
			string request = methodUrl;
			HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(requestParams, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonSerializerSettings
			{
				NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
			}), Encoding.UTF8, "application/json");
			// The OAuth token endpoint takes form fields, so the JSON body built above is replaced
			// for that URL only.
			if (methodUrl == "oauth_token.do")
			{
				content = new FormUrlEncodedContent(requestParams);
			}
			Logger.LogInfo("ServiceNow REST API - POST " + methodUrl, Array.Empty<object>());
			using (Task<HttpResponseMessage> task = this.SendAsync(HttpMethod.Post, request, content, defaultHeaders))
			{
				task.Wait();
				using (Task<string> task2 = task.Result.Content.ReadAsStringAsync())
				{
					task2.Wait();
					return new Models.TokenResponse(task.Result.IsSuccessStatusCode, task2.Result == null ? string.Empty : task2.Result, request);
				}
			}
		}
		/// <summary>
		/// Sends one request through the shared client; the caller's extra headers go on this
		/// request alone.
		/// </summary>
		private Task<HttpResponseMessage> SendAsync(HttpMethod method, string request, HttpContent content, Dictionary<string, string> defaultHeaders)
		{
			HttpRequestMessage message = new HttpRequestMessage(method, request) { Content = content };
			if (defaultHeaders != null)
			{
				foreach (KeyValuePair<string, string> item in defaultHeaders)
				{
					message.Headers.Add(item.Key, item.Value);
				}
			}
			// HttpClient merges its default headers, including Authorization, into this message
			// when it sends it.
			return this._client.SendAsync(message);
		}
		public void CloseConnection()
		{
			// After this, any request through this manager fails because the shared client is
			// disposed.
			_client.Dispose();
		}

		private HttpClient _client;

		public static class Const
		{
			public const string HttpNotFound = "HTTP Status 404 – Not Found";
			public const int HttpClientTimeoutSeconds = 60;
			public const string HttpTimeOut = "HTTP Status 408 - Request Timeout";
			public const string HttpRateLimitingExceeded = "HTTP Status 429 - Rate limiting exceeded";
			public const string RequestTokenUri = "oauth_token.do";
			/// <summary>
			/// Bounds the attempt loop in ExecuteRequestTokenByForce.
			/// </summary>
			public const int MaxRetriesAttempt = 3;
			public const int RetryInterval = 1000;
		}
	}
}
