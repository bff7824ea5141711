/*
 * Collects capacity data from an EMC Unity array and stores it as storage units with attributes.
 * Handle sets up a retry policy and the connection settings, then fetches five API resources in
 * parallel into instance fields. It turns the system and each pool into a StorageUnit with a fresh
 * Guid key, builds attributes tied to that key, and sends all of them through the mediator. Every
 * API call shares one cached login session, which is guarded by a lock and cleared on a 401 so
 * that the next retry logs in again.
 */
using EMCUnity;
using EMCUnity.Common;
using EMCUnity.Dto;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra;
using Selrifen.DataCollection.Connectors.EMCUnity.Infra.Common;
using Polly;
using Polly.Retry;
using Polly.Contrib.WaitAndRetry;
using RestSharp;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;

namespace Selrifen.DataCollection.Connectors.EMCUnity;

/// <summary>
/// One instance keeps per-run state in its fields (token, URL, fetched responses, collected units),
/// and Handle fills that state in order before the later steps read it.
/// </summary>
public class EMCUnityStorageCollectionRequestHandler : IRequestHandler<EMCUnityStorageCollectionRequest>
{
    private readonly ILogger<EMCUnityStorageCollectionRequestHandler> _logger;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;
    private int _serverId;
    private DateTime _lastPulledDate;

    private AsyncRetryPolicy _retryPolicy;
    private LoginSessionInfoResponse? _accessToken;
    private readonly SemaphoreSlim _accessTokenLock = new(1, 1);
    private EMCUnityPlugin? _connector;
    private string? _apiUrl;
    private BasicSystemInfoResponse? _basicSystemInfo;
    private SystemCapacityResponse? _systemCapacity;
    private PoolResponse? _pools;
    private SystemResponse? _system;
    private SoftwareVersionResponse? _softwareVersion;
    
    /// <summary>
    /// Each collection step adds to these thread-safe bags, and both bags are sent in a single
    /// insert at the end of Handle.
    /// </summary>
    private readonly ConcurrentBag<StorageUnit> StorageUnits = [];
    private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes = [];
    /// <summary>
    /// Static, so it is shared by every handler instance, and it is replaced on each run in
    /// InitializeLocalPropsAndConfigs with a count taken from the connector.
    /// </summary>
    private static SemaphoreSlim SharedSemaphore;

    public EMCUnityStorageCollectionRequestHandler(ILogger<EMCUnityStorageCollectionRequestHandler> logger, IMediator mediator, IConfiguration configuration)
    {
        _logger = logger;
        _mediator = mediator;
        _configuration = configuration;
    }

    /// <summary>
    /// The order matters: the retry policy and the URL must exist before the parallel fetch, and
    /// the metric builders read the fields that the fetch fills. Any exception from these steps is
    /// logged and then rethrown to the caller.
    /// </summary>
    public async Task Handle(EMCUnityStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Starting EMC Unity handler");

            PrepareRetryPolicy(request);
            await InitializeLocalPropsAndConfigs(request, cancellationToken);
            await ExecuteAPIRequestsInParallel(cancellationToken);
            // The metric builders log their own errors and swallow them, so one failed step does
            // not stop the rest or the final insert.
            GetMetricsForSystem(cancellationToken);
            GetMetricsForPool(cancellationToken);
            await SetServerVersion(cancellationToken);
            await InsertStorageUnitsAndAttributes(cancellationToken);

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to execute EMC Unity handler.");
            throw;
        }
    }

    /// <summary>
    /// Builds one StorageUnit for the whole array. Name and model come from the system resource
    /// when it has them and fall back to basic system info, and the version falls back the same
    /// way. Missing values become an empty string or 0.
    /// </summary>
    private void GetMetricsForSystem(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            var key = Guid.NewGuid();
            var basicSystemInfo = _basicSystemInfo?.Entries?.FirstOrDefault()?.Content;
            var system = _system?.Content;
            var systemCapacity = _systemCapacity?.Entries?.FirstOrDefault()?.Content;
            var softwareVersion = _softwareVersion?.Entries?.FirstOrDefault()?.Content;
            var deviceName = system?.Name ?? basicSystemInfo?.Name ?? string.Empty;
            var model = system?.Model ?? basicSystemInfo?.Model ?? string.Empty;
            var softwareVersionId = softwareVersion?.Id ?? basicSystemInfo?.SoftwareVersion ?? string.Empty;
            var serial = system?.SerialNumber ?? string.Empty;
            long free = systemCapacity?.SizeFree ?? 0;
            long used = systemCapacity?.SizeUsed ?? 0;
            long total = systemCapacity?.SizeTotal ?? 0;
            long allocated = systemCapacity?.SizePreallocated ?? 0;


            // ObjectCount is set to -1 here and for pools.
            StorageUnits.Add(new StorageUnit {
                StorageUnitKey = key,
                ServerId = _serverId,
                Capacity = total,
                Used = used,
                ObjectCount = -1,
                LastPulledDate = _lastPulledDate.ToSelrifenDate(),
            });

            // Each attribute carries the same Guid as the unit above, which is how the attributes
            // link to that unit after insertion.
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageTypeSystem(key));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_StorageName(key, deviceName));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Free(key, free));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Preallocated(key, allocated));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_SoftwareVersion(key, softwareVersionId));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Model(key, model));
            StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_Serial(key, serial));

            _logger.LogInformation("System Metrics Collected");

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect System Metrics.");

        }
    }



    /// <summary>
    /// Adds one StorageUnit and five attributes for each pool entry. A null entry still produces a
    /// unit with an empty pool id and zero sizes. Returns without adding anything when the pool
    /// response is missing or empty.
    /// </summary>
    private void GetMetricsForPool(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            var entries = _pools?.Entries;
            if (entries is null || entries.Count == 0)
            {
                return;
            }

            foreach (var entry in entries)
            {
                var key = Guid.NewGuid();
                var pool = entry?.Content;
                // Each pool's system attribute uses the name from basic system info only, not from
                // the system resource.
                var deviceName = _basicSystemInfo?.Entries?.FirstOrDefault()?.Content?.Name ?? string.Empty;
                var poolId = pool?.Id ?? string.Empty;

                long free = pool?.SizeFree ?? 0;
                long used = pool?.SizeUsed ?? 0;
                long total = pool?.SizeTotal ?? 0;
                long preAllocated = pool?.SizePreallocated ?? 0;


                StorageUnits.Add(new StorageUnit {
                    StorageUnitKey = key,
                    ServerId = _serverId,
                    Capacity = total,
                    Used = used,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate(),
                });
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PoolSystem(key, deviceName));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PoolStorageName(key, poolId));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PoolStorageType(key));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PoolFree(key, free));
                StorageUnitAttributes.Add(ParseHelper.GetStorageUnitAttrib_PoolPreAllocated(key, preAllocated));
            }
            _logger.LogInformation("Pool Metrics Collected");

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Pool Metrics.");

        }
    }

    private Task<BasicSystemInfoResponse> GetBasicSystemInfo(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Basic System Info");
        return SendRequestWithRetry<BasicSystemInfoResponse, BasicSystemInfoQuery>(cancellationToken);
    }

    private Task<SystemCapacityResponse> GetSystemCapacity(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting System Capacity");
        return SendRequestWithRetry<SystemCapacityResponse, SystemCapacityQuery>(cancellationToken);
    }

    private Task<PoolResponse> GetPools(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Pools");
        return SendRequestWithRetry<PoolResponse, PoolQuery>(cancellationToken);
    }
    private Task<SystemResponse> GetSystem(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting System Information");
        return SendRequestWithRetry<SystemResponse, SystemQuery>(cancellationToken);
    }
    private Task<SoftwareVersionResponse> GetSoftwareVersion(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting System Information");
        return SendRequestWithRetry<SoftwareVersionResponse, SoftwareVersionQuery>(cancellationToken);
    }

    /// <summary>
    /// The new() constraint lets this method build any query type generically and fill in the URL
    /// and page size from the connector.
    /// </summary>
    private Task<TResponse> SendRequestWithRetry<TResponse, TQuery>(CancellationToken cancellationToken)
        where TQuery : GetQueryBase<TResponse>, new()
    {
        if (_connector is null)
        {
            throw new InvalidOperationException("Connector is not initialized.");
        }

        var query = new TQuery
        {
            ApiUrl = _apiUrl,
            ApiPageSize = _connector.ApiPageSize
        };

        return ExecuteRequestWithRetry<TResponse, TQuery>(query, cancellationToken);
    }

    /// <summary>
    /// The same query object is reused on every attempt. The token is attached again on each try so
    /// that a session refreshed after a 401 is picked up, and Attempt counts the tries.
    /// </summary>
    private async Task<TResponse> ExecuteRequestWithRetry<TResponse, TQuery>(TQuery query, CancellationToken cancellationToken)
    where TQuery : GetQueryBase<TResponse>
    {
        if (_retryPolicy is null)
        {
            throw new InvalidOperationException("Retry Policy is not initialized.");
        }

        // ExecuteAndCaptureAsync returns a result object instead of throwing once the retries run
        // out, so the outcome is checked below.
        var result = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
        {
            await EnsureValidAuthToken(cancellationToken);

            if (_accessToken is null)
            {
                throw new InvalidOperationException("Access Token is not initialized.");
            }
            query.LoginSessionInfo = _accessToken;
            query.Attempt++;
            return await _mediator.Send(query, cancellationToken);
        });

        if (result.Outcome == OutcomeType.Failure)
        {            
            // The final exception is wrapped in a new HttpRequestException built from its message,
            // so any status code on the original stays only on the inner exception.
            throw new HttpRequestException(result.FinalException.Message, result.FinalException);
        }
        return result.Result;
    }

    /// <summary>
    /// The lock lets only one caller check and refresh the token at a time. Parallel requests that
    /// find no valid session wait here and then reuse the login made by the first caller.
    /// </summary>
    private async Task EnsureValidAuthToken(CancellationToken cancellationToken)
    {
        await _accessTokenLock.WaitAsync(cancellationToken);
        try
        {
            if (!_accessToken.IsAuthorized())
            {
                await GetTokenAsync(cancellationToken);
            }
        }
        catch (Exception ex)
        {
            const string message = "Authentication failed. Please verify if the credentials configured have proper access.";
            _logger.LogError(ex.ToString());
            // The wrapped exception is not an HttpRequestException, so the retry policy does not
            // retry login failures that reach this point.
            throw new EMCUnityException(message, ex);
        }
        finally
        {
            _accessTokenLock.Release();
        }
    }

    /// <summary>
    /// The login runs under the same retry policy as data requests, nested inside the outer
    /// request's attempt, while EnsureValidAuthToken holds the lock.
    /// </summary>
    private async Task GetTokenAsync(CancellationToken cancellationToken)
    {
        if (_connector is null)
        {
            throw new InvalidOperationException("Connector is not initialized.");
        }
        if (_retryPolicy is null)
        {
            throw new InvalidOperationException("Retry Policy is not initialized.");
        }
        var getAccessTokenRequest = new LoginSessionInfoQuery
        {
            ApiUrl = _apiUrl,
            Username = _connector.Username,
            Password = _connector.Password
        };
        _accessToken = await _retryPolicy.ExecuteAsync(() =>
        {
            getAccessTokenRequest.Attempt++;
            return _mediator.Send(getAccessTokenRequest, cancellationToken);
        });

    }

    /// <summary>
    /// Runs before any API call, because the fetch needs the connector, the base URL and the
    /// semaphore.
    /// </summary>
    private async Task InitializeLocalPropsAndConfigs(EMCUnityStorageCollectionRequest request, CancellationToken cancellationToken)
    {

        // Today's UTC date is recorded before collection starts, and the same value is stamped as
        // LastPulledDate on every unit.
        _lastPulledDate = await SetLastSuccesfulStorageUpdate();

        _connector = request.Connector;

        // Certificate validation is bypassed unless the connector states that an SSL certificate
        // is installed. Redirects are always turned off.
        _configuration["RestClient:BypassCertificateValidation"] = _connector?.SSLCertificateInstalled == true ? "false" : "true";
        _configuration["RestClient:FollowRedirects"] = "false";

        _serverId = request.ServerId;
        string protocol = _connector?.SSLCertificateInstalled == true ? "https://" : "http://";
        // Prefers ApiHostnameOrIp and falls back to Server, then trims trailing slashes. For
        // example, an empty hostname and Server "unity01/" give "unity01".
        _apiUrl = (string.IsNullOrEmpty(_connector?.ApiHostnameOrIp) ? (_connector?.Server ?? "") : (_connector?.ApiHostnameOrIp ?? "")).TrimEnd('/');

        _apiUrl = new System.Uri($"{(_apiUrl.Contains("http") ? "" : protocol)}{_apiUrl}" + ":" + $"{_connector?.ApiUrlPort}").ToString();

        // Limits concurrent API fetches to ApiMaxParallelism, or to 4 when that value is not
        // positive.
        SharedSemaphore = new SemaphoreSlim(_connector?.ApiMaxParallelism > 0 ? (int)_connector.ApiMaxParallelism : 4);
    }

    private void PrepareRetryPolicy(EMCUnityStorageCollectionRequest request)
    {

        _logger.LogInformation("Preparing Retry Policy");

        // The backoff below is given ApiMaxRetry + 1 delays, so a call can run up to ApiMaxRetry +
        // 2 times. For example, ApiMaxRetry 3 gives 4 retries and 5 calls.
        int maxRetryAttempts = (request.Connector?? throw new InvalidOperationException("Connector is not initialized.")).ApiMaxRetry + 1;

        // Decorrelated jitter spreads the retry delays randomly around a one-second median for the
        // first retry.
        var delay = Backoff.DecorrelatedJitterBackoffV2(
            medianFirstRetryDelay: TimeSpan.FromSeconds(1),
            retryCount: maxRetryAttempts);

        _retryPolicy = Policy
            .Handle<HttpRequestException>()
            .WaitAndRetryAsync(delay, onRetry: (ex, timeSpan, retryCount, _) =>
            {
                // A 401 drops the cached session, so the next attempt must log in again through
                // EnsureValidAuthToken.
                if (ex is HttpRequestException httpEx && httpEx.StatusCode == HttpStatusCode.Unauthorized)
                {
                    _accessToken = null;
                }
                _logger.LogWarning($"The request failed. HttpStatusCode={(ex as HttpRequestException)?.StatusCode}. Message={(ex as HttpRequestException)?.Message}) Waiting {timeSpan} seconds before retry. Number attempt {retryCount}/{maxRetryAttempts}.");
            });
    }

    /// <summary>
    /// The returned date is midnight UTC of today. It is also stored under the
    /// last-successful-update key, with no cancellation token, before any fetching happens.
    /// </summary>
    private async Task<DateTime> SetLastSuccesfulStorageUpdate()
    {
        DateTime lastPulledDate = DateTime.UtcNow.Date;
        var insertStorageValuesCommand = new InsertMiscellaneousValueCommand
        {
            Key = Constants.LAST_SUCCESSFUL_STORAGE_UPDATE_STORED_PROC_PROPERTY_NAME,
            Value = lastPulledDate.ToSelrifenDate().ToString()
        };
        await _mediator.Send(insertStorageValuesCommand, CancellationToken.None);
        return lastPulledDate;
    }

    private async Task ExecuteAPIRequestsInParallel(CancellationToken cancellationToken)
    {
        // Each delegate writes its response to its own field. SharedSemaphore bounds how many of
        // the five run at the same time, and the method waits for all five to finish.
        await Infra.Common.Extensions.WhenAllWithMaxDegreeOfParallelism<object>([

            async () => _basicSystemInfo = await GetBasicSystemInfo(cancellationToken),
            async () => _systemCapacity = await GetSystemCapacity(cancellationToken),
            async () => _system = await GetSystem(cancellationToken),
            async () => _softwareVersion = await GetSoftwareVersion(cancellationToken),
            async () => _pools = await GetPools(cancellationToken),
            ],
            SharedSemaphore);
    }
    /// <summary>
    /// Stores the version from basic system info only, and skips the write when that version is
    /// null or empty.
    /// </summary>
    private async Task SetServerVersion(CancellationToken cancellationToken)
    {
        var version = _basicSystemInfo?.Entries?.FirstOrDefault()?.Content?.SoftwareVersion;
        if (string.IsNullOrEmpty(version)) return;

        _logger.LogInformation("Setting Server Version: {version}", version);
        var command = new InsertMiscellaneousValueCommand
        {
            Key = Constants.API_SERVER_VERSION_MISCELLANEOUS_KEY_NAME,
            Value = version
        };
        await _mediator.Send(command, cancellationToken);
    }

    /// <summary>
    /// Storage units are sent with CancellationToken.None, so cancellation can only stop the
    /// attribute insert that follows, not the unit insert.
    /// </summary>
    private async Task InsertStorageUnitsAndAttributes(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);

        InsertStorageUnitsCommand insertStorageUnitsCommand = new InsertStorageUnitsCommand { StorageUnits = StorageUnits };
        await _mediator.Send(insertStorageUnitsCommand, CancellationToken.None);
        InsertStorageUnitAttributesCommand insertStorageUnitAttributesCommand = new InsertStorageUnitAttributesCommand { StorageUnitAttributes = StorageUnitAttributes };
        await _mediator.Send(insertStorageUnitAttributesCommand, cancellationToken);
    }

    /// <summary>
    /// These keys name the miscellaneous values written with InsertMiscellaneousValueCommand for
    /// the server version and the last update date.
    /// </summary>
    private static class Constants
    {
        public const string API_SERVER_VERSION_MISCELLANEOUS_KEY_NAME = "serverversion";
        public const string LAST_SUCCESSFUL_STORAGE_UPDATE_STORED_PROC_PROPERTY_NAME = "lastsuccessfulstorageupdate";
    }

}
