/*
 * Fetches system, capacity, file system, encryption and MTree data by sending query objects
 * through MediatR under one retry policy. Every getter ends in ExecuteRequestWithRetry, which
 * makes sure a token exists, stamps it on the query and sends it. The cached token is shared by
 * all calls and guarded by a one-slot semaphore. The retry callback clears it on an Unauthorized
 * response, so the next attempt logs in again. The constructor builds the policy before any
 * request can run.
 */
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.DataDomain.Infra.Services.Interfaces;
using DataDomain.Common;
using DataDomain.Dto;
using DataDomain;
using MediatR;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Services;

public class DataAccessService : IDataAccessService
{
	/// <summary>
	/// One-slot lock, so concurrent requests check and refresh the shared token one at a time
	/// instead of each logging in.
	/// </summary>
	private readonly SemaphoreSlim _accessTokenLock = new(1, 1);
	private AsyncRetryPolicy _retryPolicy;
	private AuthResponse _accessToken;
	private DataDomainPlugin _connector;
	private IMediator _mediator;
	private string _apiUrl;
	private ILogger _logger;
	
	public DataAccessService(
		DataDomainPlugin connector, 
		string apiUrl, 
		DataDomainStorageCollectionRequest request,
		IMediator mediator,
		ILogger logger)
	{
		_logger = logger;
		_apiUrl = apiUrl;
		_connector = connector;
		_mediator = mediator;
		
		// The retry policy is built from the request's connector, not the connector parameter, and
		// this throws if that one is null.
		PrepareRetryPolicy(request);
	}

	public async Task<SystemResponse> GetSystem(CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting System Data...");
		
		return await SendRequestWithRetry<SystemResponse, SystemQuery>(cancellationToken);
	}
	
	public async Task<CapacityStatsResponse> GetCapacityStats(CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting Capacity Stats Data...");
		
		return await SendRequestWithRetry<CapacityStatsResponse, CapacityStatsQuery>(cancellationToken);
	}
	
	public async Task<FileSystemsResponse> GetFileSystems(CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting FileSystems Data...");
		
		return await SendRequestWithRetry<FileSystemsResponse, FileSystemsQuery>(cancellationToken);
	}
	
	public async Task<FileSystemsEncryptionsResponse> GetFileSystemsEncryptions(CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting FileSystems Encryptions Data...");
		
		return await SendRequestWithRetry<FileSystemsEncryptionsResponse, FileSystemsEncryptionsQuery>(cancellationToken);
	}
	
	public async Task<MTreesResponse> GetMTrees(CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting MTrees Data...");
		
		return await SendRequestWithRetry<MTreesResponse, MTreesQuery>(cancellationToken);
	}	
	
	/// <summary>
	/// The query is built by hand here because it also carries the MTree name, which the generic
	/// new() path in SendRequestWithRetry cannot set.
	/// </summary>
	public async Task<MTreeCapacityStatsResponse> GetMTreeCapacityStats(string mtree, CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting MTree Capacity Stats Data for {0}", mtree);

		var query = new MTreeCapacityStatsQuery
		{
			ApiUrl = _apiUrl,
			ApiPageSize = _connector.ApiPageSize,
			SecurityProtocol = _connector.SecurityProtocol,
			MTree = mtree
		};

		return await ExecuteRequestWithRetry<MTreeCapacityStatsResponse, MTreeCapacityStatsQuery>(query, cancellationToken);
	}
	
	public async Task<MTreeCompressionStatsResponse> GetMTreeCompressionStats(string mtree, CancellationToken cancellationToken)
	{
		_logger.LogInformation("Getting MTree Compression Stats Data for {0}", mtree);

		var query = new MTreeCompressionStatsQuery
		{
			ApiUrl = _apiUrl,
			ApiPageSize = _connector.ApiPageSize,
			SecurityProtocol = _connector.SecurityProtocol,
			MTree = mtree
		};

		return await ExecuteRequestWithRetry<MTreeCompressionStatsResponse, MTreeCompressionStatsQuery>(query, cancellationToken);
	}

	/// <summary>
	/// Builds a blank query of the given type with the URL, page size and protocol that all queries
	/// share, so each parameterless getter names only its type pair.
	/// </summary>
	private async Task<TResponse> SendRequestWithRetry<TResponse, TQuery>(CancellationToken cancellationToken)
		where TQuery : GetQueryBase<TResponse>, new()
	{
		if (_connector == null)
		{
			throw new InvalidOperationException("Connector is not initialized.");
		}
		
		var query = new TQuery
		{
			ApiUrl = _apiUrl,
			ApiPageSize = _connector.ApiPageSize,
			SecurityProtocol = _connector.SecurityProtocol
		};
		
		return await ExecuteRequestWithRetry<TResponse, TQuery>(query, cancellationToken);
	}
	
	private async Task<TResponse> ExecuteRequestWithRetry<TResponse, TQuery>(TQuery query, CancellationToken cancellationToken)
		where TQuery : GetQueryBase<TResponse>
	{
		if (_retryPolicy == null)
		{
			throw new InvalidOperationException("Retry Policy is not initialized.");
		}
		
		// ExecuteAndCaptureAsync returns its outcome instead of throwing. HttpRequestException is
		// retried inside it, and any other exception ends the loop at once as a failure.
		var result = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
		{
			// This runs on every attempt, so a token cleared after a 401 is fetched again before
			// the retry is sent.
			await EnsureValidAuthToken(cancellationToken);

			if (_accessToken == null)
			{
				throw new InvalidOperationException("Access Token is not initialized.");
			}

			query.Auth = _accessToken;
			query.Attempt++;

			return await _mediator.Send(query, cancellationToken);
		});

		if (result.Outcome == OutcomeType.Failure)
		{
			// Whatever the final exception was, including a wrapped authentication failure,
			// callers receive it as an HttpRequestException with the original as the inner
			// exception.
			throw new HttpRequestException(result.FinalException.Message, result.FinalException);
		}

		return result.Result;
	}
	
	private async Task EnsureValidAuthToken(CancellationToken cancellationToken)
	{
		await _accessTokenLock.WaitAsync(cancellationToken);

		try
		{
			// The lock is held across the login, so a caller waiting on it sees the freshly stored
			// token rather than starting its own login.
			if (_accessToken.IsAuthorized() == false)
			{
				await GetTokenAsync(cancellationToken);
			}
		}
		catch (Exception ex)
		{
			var message =
				"Authentication failed. Please verify if the credentials configured have proper access.";

			_logger.LogError(ex.ToString());
				
			throw new DataDomainException(message, ex);
		}
		finally
		{
			_accessTokenLock.Release();
		}
	}

	private async Task GetTokenAsync(CancellationToken cancellationToken)
	{
		if (_connector == null)
		{
			throw new InvalidOperationException("Connector is not initialized.");
		}
		
		if (_retryPolicy == null)
		{
			throw new InvalidOperationException("Retry Policy is not initialized.");
		}
		
		var getAccessTokenRequest = new AuthQuery
		{
			ApiUrl = _apiUrl, 
			Username = _connector.REST_Username,
			Password = _connector.REST_Password
		};

		// This reuses the request retry policy, so a login that fails with HttpRequestException is
		// retried on its own schedule inside one outer attempt.
		_accessToken = await _retryPolicy.ExecuteAsync(
			 () => {
						getAccessTokenRequest.Attempt++;
						return _mediator.Send(getAccessTokenRequest, cancellationToken);
				   }
		);
	}

	private void PrepareRetryPolicy(DataDomainStorageCollectionRequest request)
	{
		_logger.LogInformation("Preparing Retry Policy");

		var connector = request.Connector ?? throw new InvalidOperationException("Connector is not initialized.");

		// This is one more than the configured retries. The backoff yields this many delays and
		// the policy retries once per delay, so ApiMaxRetry 3 gives 4 retries and 5 sends in all.
		int maxRetryAttempts = connector.ApiMaxRetry + 1;
		IEnumerable<TimeSpan> decorrelatedJitterBackoff = Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(1), maxRetryAttempts);

		_retryPolicy = Policy.Handle<HttpRequestException>()
			.WaitAndRetryAsync(decorrelatedJitterBackoff,
				(ex, timeSpan, retryCount, _) =>
				{
					// Check if the exception is due to an expired token
					if (ex is HttpRequestException { StatusCode: HttpStatusCode.Unauthorized })
					{
						// Dropping the token makes EnsureValidAuthToken log in again on the next
						// attempt.
						_accessToken = null;
					}

					_logger.LogWarning($"The request failed. HttpStatusCode={(ex as HttpRequestException)?.StatusCode}. Message={(ex as HttpRequestException)?.Message}) Waiting {timeSpan} seconds before retry. Number attempt {retryCount}/{maxRetryAttempts}.");
				});
	}
}
