/*
 * Runs SQL text against the REST service and exposes the installation id from its access token.
 * The first call to either public method authenticates through DataMoverUtils and stores the
 * token, installation id and an authorized HttpClient in static fields for reuse. Queries are
 * posted with a five-attempt retry and repeated until a non-null body arrives or 60 seconds pass.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Selrifen.RestSql.Common;

namespace Selrifen.RestSqlProvider
{
	public static class InteropUtils
	{
		private const int MaxTryCount = 5;
		private static readonly string RepositoryFolder;
		private static HttpClient HttpClient;
		private static string AuthToken;
		private static string InstallationGuid;
		private static bool ConnectedToRestApi;
		private static readonly long MAX_TIMEOUT_QUERY_EXECUTION_MS = 60000L;
		/// <summary>
		/// A body equal to this text is handed to callers as an empty string.
		/// </summary>
		private static readonly string EmptyQueryResult = "___SQl query result is empty___";

		/// <summary>
		/// Any failure here is a type initializer failure, so every later use of this class fails
		/// too.
		/// </summary>
		static InteropUtils()
		{
			RepositoryFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "repositories");
			try
			{
				DataMoverUtils.CreateOrMakeEmpty(RepositoryFolder);
			}
			catch (Exception ex)
			{
				throw new ApplicationException($"Failed to initialize {nameof(InteropUtils)}: {ex}", ex);
			}
		}

		public static string GetSqlQueryResult(string sqlQuery, Action<string> writeLogMethod = null)
		{
			var exeTime = System.Diagnostics.Stopwatch.StartNew();

			if (writeLogMethod != null)
			{
				writeLogMethod($"GetSqlQueryResult: {sqlQuery}");
			}

			if (writeLogMethod != null)
			{
				writeLogMethod("Trying to connect to RestApi ...");
			}

			if (!ConnectedToRestApi)
			{
				ConnectToRestApi();
			}

			if (writeLogMethod != null)
			{
				writeLogMethod("Connected to RestApi!");
			}


			do
			{
				var body = RunActionWithSeveralTries(() =>
				{
					// The base URI is reread from the registry on each attempt, and a non-success
					// status throws so the attempt counts as failed.
					var x = HttpClient.PostAsync($"{DataMoverUtils.GetBaseUri()}api/v1/query", new StringContent(sqlQuery)).GetAwaiter().GetResult();
					x.EnsureSuccessStatusCode();
					return x.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				}, "Could not get SQL Query result", writeLogMethod);

				// Restore empty value for body result
				if (body == EmptyQueryResult)
				{
					body = string.Empty;
				}

				if (body != null)
				{
					return body;
				}

				if (writeLogMethod != null)
				{
					writeLogMethod("Waiting 50ms for query response ...");
				}
				Task.Delay(50).GetAwaiter().GetResult();
			}
			while (exeTime.IsRunning && exeTime.ElapsedMilliseconds <= MAX_TIMEOUT_QUERY_EXECUTION_MS);

			if (writeLogMethod != null)
			{
				writeLogMethod("GetSqlQueryResult timeout waiting for query return");
			}

			throw new Exception("GetSqlQueryResult timeout waiting for query return");
		}

		public static string GetInstallationGuid()
		{
			if (!ConnectedToRestApi)
			{
				ConnectToRestApi();
			}
			return InstallationGuid;
		}

		private static void ConnectToRestApi(Action<string> writeLogMethod = null)
		{
			if (writeLogMethod != null)
			{
				writeLogMethod("Trying to authenticate ...");
			}
			AuthToken = DataMoverUtils.Authenticate();

			InstallationGuid = ParseJwtToken(AuthToken);

			if (writeLogMethod != null)
			{
				writeLogMethod("Building http client ...");
			}
			HttpClient = DataMoverUtils.GetHttpClient(AuthToken);

			// Set last, so if authentication throws the flag stays false and the next call tries
			// again.
			ConnectedToRestApi = true;
		}

		private static string ParseJwtToken(string authToken)
		{
			if (!string.IsNullOrWhiteSpace(authToken))
			{
				var handler = new JwtSecurityTokenHandler();

				// ReadToken only decodes the token; the result is the trimmed first installationid
				// claim, or null for a blank token or missing claim.
				if (handler.ReadToken(authToken) is JwtSecurityToken data)
				{
					return data.Claims.FirstOrDefault(claim => claim.Type == "installationid")?.Value?.Trim();
				}
			}

			return null;
		}

		private static TResult RunActionWithSeveralTries<TResult>(Func<TResult> func, string exceptionMessage, Action<string> writeLogMethod = null)
		{
			// Up to five attempts with 1 s between failures; logs read 5-4 through 5-0, then the
			// last exception is wrapped and thrown.
			var tryCount = MaxTryCount;
			while (tryCount > 0)
			{
				try
				{
					return func();
				}
				catch (Exception e)
				{
					tryCount--;
					if (writeLogMethod != null)
					{
						writeLogMethod($"RunActionWithSeveralRetries failed. MaxTryCount-TryCount:  {MaxTryCount}-{tryCount}");
					}

					if (tryCount == 0)
					{
						throw new ApplicationException(exceptionMessage, e);
					}
					Task.Delay(TimeSpan.FromSeconds(1)).GetAwaiter().GetResult();
				}
			}

			//never get here but keeps compiler happy
			return default;
		}
	}
}
