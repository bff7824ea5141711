/*
 * Reads Data Domain system, file-system, encryption and MTree data over REST through one shared
 * HttpClient. Each public getter wraps a GET in ExecuteWithRetryAsync. Each GET first re-applies
 * the TLS settings and ensures a session token under a semaphore. The token is fetched by a POST
 * that is itself retried, and is stored both in _accessToken and as a default request header. A
 * 401 on a GET clears the token, so the next retry re-authenticates.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DataDomain.Common;
using DataDomain.Dto;
using DataDomain.Dto.Storage;
using DataDomain.IoC.Repositories;
using Newtonsoft.Json;

namespace DataDomain.Dal
{
	public class ApiRepository : IApiRepository
	{
		/// <summary>
		/// A count of 1 serializes token checks and refreshes, so concurrent requests trigger at
		/// most one login at a time.
		/// </summary>
		private readonly SemaphoreSlim _accessTokenLock = new SemaphoreSlim(1, 1);
		private readonly ApiRepositoryOptions _options;
		/// <summary>
		/// Shared by all requests. Setting it to null makes IsAuthorized fail, which forces a new
		/// login.
		/// </summary>
		private AuthResponse _accessToken;
		private readonly HttpClient _httpClient;

		public ApiRepository(HttpClient httpClient, ApiRepositoryOptions options)
		{
			_httpClient = httpClient;
			_options = options;
			// The constructor applies the process-wide protocol and certificate callback once.
			Utils.EnsureServerCertificateValidationBypass();
		}

		#region Api base methods

		public async Task<SystemResponse> GetSystem()
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting System data...");

			return await ExecuteWithRetryAsync(
				() => ExecuteGetRequestAsync<SystemResponse>(Constants.ApiConstants.EndPoint_System, CancellationToken.None)
			);
		}

		public async Task<FileSystemsResponse> GetFileSystems()
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting FileSystems data...");

			return await ExecuteWithRetryAsync(
				() => ExecuteGetRequestAsync<FileSystemsResponse>(Constants.ApiConstants.EndPoint_FileSystems, CancellationToken.None)
			);
		}

		public async Task<FileSystemsEncryptionsResponse> GetFileSystemsEncryptions()
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting FileSystemsEncryptions data...");

			return await ExecuteWithRetryAsync(
				() => ExecuteGetRequestAsync<FileSystemsEncryptionsResponse>(Constants.ApiConstants.EndPoint_FileSystemsEncryptions, CancellationToken.None)
			);
		}
		
		public async Task<MTreesResponse> GetMTrees()
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting MTrees data...");

			return await ExecuteWithRetryAsync(
				() => ExecuteGetRequestAsync<MTreesResponse>(Constants.ApiConstants.EndPoint_MTrees, CancellationToken.None)
			);
		}

		public async Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtreeId)
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting MTree compression stats for {0}...", mtreeId);

			// For example, mtreeId "abc" gives
			// "api/v3.0/dd-systems/0/mtrees/abc/stats/compressions", relative to the client's
			// BaseAddress.
			var endpoint = string.Format(Constants.ApiConstants.EndPoint_MtreeCompressionStats, mtreeId);
			return await ExecuteWithRetryAsync(
				() => ExecuteGetRequestAsync<MTreeCompressionStatsResponse>(endpoint, CancellationToken.None)
			);
		}

		#endregion

		#region Api HTTP Handling methods

		private async Task<T> ExecuteGetRequestAsync<T>(string requestUri, CancellationToken cancelToken) where T : class, new()
		{
			// The ServicePointManager settings are process-wide, so they are re-applied before
			// every request.
			Utils.EnsureServerCertificateValidationBypass();

			Utils.Log(Utils.LogType.Info, string.Format("Executing API GET request with the URL: {0}{1}.{2}",
																		_httpClient.BaseAddress, requestUri, Environment.NewLine));

			await EnsureSessionHeaderAuthorization(cancelToken);

			using (HttpResponseMessage response = await _httpClient.GetAsync(requestUri, cancelToken))
			{
				if (response.IsSuccessStatusCode)
				{
					return await ProcessSuccessfulResponse<T>(response);
				}
				else if (response.StatusCode == HttpStatusCode.Unauthorized)
				{
					// HttpRequestException, not DataDomainException, is thrown here so the retry
					// loop tries again and re-authenticates.
					_accessToken = null; // Reset _accessToken so next call to EnsureSessionHeaderAuthorization will re-authenticate
					throw new HttpRequestException("Unauthorized");
				}
				else
				{
					throw new HttpRequestException($"Unexpected status code: {response.StatusCode}");
				}
			}
		}

		private async Task<T> ProcessSuccessfulResponse<T>(HttpResponseMessage response) where T : class, new()
		{
			// The body is read as text and parsed by Utils.ParseJson, which also unwraps
			// double-encoded JSON.
			var content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
			return Utils.ParseJson<T>(content);
		}

		private bool AnyAuthorizationHeaderMissing()
		{
			// Catches the case where the token is still fresh but the header has been removed from
			// the client.
			return !_httpClient.DefaultRequestHeaders.Contains(Constants.ApiConstants.Headers_X_DD_AUTH_TOKEN);
		}

		private async Task EnsureSessionHeaderAuthorization(CancellationToken cancellationToken)
		{
			await _accessTokenLock.WaitAsync(cancellationToken);

			try
			{
				// IsAuthorized is an extension that returns false for a null token, so no null
				// check is needed here.
				if (!_accessToken.IsAuthorized() || AnyAuthorizationHeaderMissing())
				{
					// We know we are not authorized so we need to request Authorization and set the headers
					await GetTokenAsync(CancellationToken.None);
					_httpClient.SetHeader(Constants.ApiConstants.Headers_X_DD_AUTH_TOKEN, _accessToken.Headers_X_DD_AUTH_TOKEN);
				}
			}
			catch (DataDomainException)
			{
				// DataDomainException, such as invalid credentials, passes through without the
				// generic log entry.
				throw;
			}
			catch (Exception e)
			{
				Utils.Log(Utils.LogType.Error, "Authentication failed. Unable to set session header. Message {0}.", e.Message);
				throw;
			}
			finally
			{
				// Releasing in finally keeps the semaphore usable after a failed login.
				_accessTokenLock.Release();
			}
		}

		public async Task<bool> GetTokenAsync(CancellationToken cancelToken)
		{
			Utils.Log(Utils.LogType.DomInfo, "Getting Auth Session Token data...");

			_accessToken = await ExecuteWithRetryAsync(
				() => GetTokenAsync_ExecutePost(_options.Username, _options.Password, cancelToken)
			);
			return _accessToken.IsAuthorized();
		}

		private async Task<AuthResponse> GetTokenAsync_ExecutePost(string username, string password, CancellationToken cancelToken)
		{
			var requestUri = _options.ApiUrl + Constants.ApiConstants.EndPoint_Auth;
			var json = JsonConvert.SerializeObject(new AuthRequest(username, password));
			var authRequestContent = new StringContent(json, Encoding.UTF8, "application/json");

			using (authRequestContent)
			using (HttpResponseMessage response = await _httpClient.PostAsync(requestUri, authRequestContent, cancelToken))
			{
				if (response.IsSuccessStatusCode)
				{
					var tokenResponse = Utils.ParseJson<AuthResponse>(await response.Content.ReadAsStringAsync());
					// The token comes from the response header and overwrites any value parsed
					// from the body.
					if (response.Headers.TryGetValues(Constants.ApiConstants.Headers_X_DD_AUTH_TOKEN, out var values))
					{
						tokenResponse.Headers_X_DD_AUTH_TOKEN = values.FirstOrDefault();
					}
					return tokenResponse;
				}
				else if (response.StatusCode == HttpStatusCode.Unauthorized)
				{
					// Thrown as DataDomainException so ExecuteWithRetryAsync stops at once instead
					// of retrying bad credentials.
					throw new DataDomainException("The given client credentials were not valid.", statusCode: 401);
				}
				else
				{
					throw new HttpRequestException($"Unexpected status code: {response.StatusCode}");
				}
			}
		}

		#endregion

		#region Retry Policy

		public async Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> action)
		{
			int retryCount = 0;
			Exception lastException = null;

			// Each failed attempt is followed by a wait of ApiRetryTimeOutSeconds. With
			// ApiMaxRetry 3 and 30 seconds, that is up to three calls and 90 seconds of waiting
			// before the final exception.
			while (retryCount < _options.ApiMaxRetry)
			{
				try
				{
					return await action();
				}
				catch (DataDomainException)
				{
					throw; // Preserve DataDomain exceptions
				}
				catch (Exception ex)
				{
					lastException = ex;

					var messageToCompare = "The remote name could not be resolved";
					// A DNS failure is not retried. It becomes a DataDomainException with a hint
					// about the hostname.
					if (lastException.InnerException?.Message?.Contains(messageToCompare) == true ||
					   lastException.Message?.Contains(messageToCompare) == true)
					{
						throw new DataDomainException($"{messageToCompare}. Check if the Server Name or API Hostname have a valid Data Domain Hostname/IP");
					}

					if (retryCount < _options.ApiMaxRetry)
					{
						// Wait before the next retry attempt
						await HandleRetryAsync(action.Method.Name, retryCount);
					}

					retryCount++;
				}
			}

			// After max retries, throw the last captured exception with additional context
			var exMsg = $"Max retry attempts reached. {lastException?.Message}";
			Utils.Log(Utils.LogType.Error, exMsg + " " + lastException?.InnerException?.Message);
			// Wraps the inner exception when there is one, otherwise the last exception itself.
			throw new DataDomainException(exMsg, lastException.InnerException ?? lastException);
		}

		public async Task HandleRetryAsync(string actionName, int retryCount)
		{
			// retryCount is zero-based, so the log shows it plus one.
			Utils.Log(Utils.LogType.Info, string.Format("{0:o}: Delay for {1}, and retry count [{2}] for {3}",
				DateTime.UtcNow, _options.ApiRetryTimeOutSeconds, retryCount + 1, actionName));

			await Task.Delay(TimeSpan.FromSeconds(_options.ApiRetryTimeOutSeconds));
		}

		#endregion
	}
}
