/*
 * Collects storage-system data over a REST API by sending MediatR queries, each run inside a Polly
 * retry policy with decorrelated jitter backoff. ExecuteApiCallsInParallelAsync logs in first and
 * stores the session cookie in SessionCookie. It then picks one of two lists of fetch tasks by the
 * connector's system type and hands them to WhenAllWithMaxDegreeOfParallelism with the caller's
 * semaphore. Each task writes its result into its own property of the shared CollectionContext.
 * ExecuteWithRetry fills every query with URL, timeout, page size and either credentials or the
 * cookie, logging in again at most once per call if the cookie is empty.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services.Interfaces;
using MediatR;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Services
{
    public class DataAccessService : IDataAccessService
    {
        /// <summary>
        /// Used as-is as the retry count when the request sets no positive ApiMaxRetry, whereas a
        /// configured value is increased by one in BuildRetryPolicy.
        /// </summary>
        private const int DefaultMaxRetry = 3; // total attempts inc. initial attempt will be maxRetry + 1
        /// <summary>
        /// Median first retry delay when the request sets no positive ApiRetryTimeOutSeconds.
        /// </summary>
        private const int DefaultRetryDelaySeconds = 5;
        private readonly ILogger _logger;
        private readonly IMediator _mediator;
        private readonly AsyncPolicy _retryPolicy;
        /// <summary>
        /// Supplies credentials, request timeout and page size for every query.
        /// </summary>
        private readonly global::InfiniGuard.InfiniGuardPlugin _connector;
        private readonly string _apiUrl;
        /// <summary>
        /// When true, a failed login neither aborts collection nor fails a re-login.
        /// </summary>
        private readonly bool _isPlaybackEnabled;

        /// <summary>
        /// Shared by all parallel tasks. It is written after the first login and by any re-login,
        /// and it is set to an empty string rather than null when no cookie came back.
        /// </summary>
        public string SessionCookie { get; set; }

        public DataAccessService(global::InfiniGuard.InfiniGuardPlugin connector, string apiUrl, InfiniGuardStorageCollectionRequest request, IMediator mediator, ILogger logger)
        {
            _logger = logger;
            _mediator = mediator;
            _connector = connector;
            _apiUrl = apiUrl;
            _isPlaybackEnabled = request.IsPlayback(); 
            // Must follow the _logger assignment, because BuildRetryPolicy logs through it.
            _retryPolicy = BuildRetryPolicy(request);
        }

        public async Task<CollectionContext> ExecuteApiCallsInParallelAsync(CollectionContext context, SemaphoreSlim semaphore, CancellationToken ct)
        {
            // Login runs serially before any fetch task, so the tasks can start with a cookie. It
            // goes through the same retry policy, so failures are retried before the null check
            // below.
            var loginResponse = await LoginAsync(ct);
            if(loginResponse?.Result?.SessionCookie == null)
            {
                if(!_isPlaybackEnabled)
                {
                    _logger.LogError("Login failed. Aborting collection.");
                    throw new HttpRequestException("Login failed. Aborting collection.");
                }
                // playback mode will mock response without needing actual login - continue mock collection
            }
            // An empty cookie makes later queries send credentials and try one re-login each,
            // which is what happens in playback when login returned nothing.
            SessionCookie = loginResponse?.Result?.SessionCookie ?? string.Empty;

            await (context.Connector.SystemType == global::InfiniGuard.SystemType.InfiniGuard ? GetInfiniGuardApiTasks(context, ct) : GetInfiniBoxApiTasks(context, ct))
                .WhenAllWithMaxDegreeOfParallelism(semaphore);

            // The same instance passed in, filled in place by the tasks.
            return context;
        }

        /// <summary>
        /// Each lambda assigns a distinct context property. Only GuiOverview is wrapped in
        /// SafeExecute, so its failure leaves it null, while a failure of any other fetch
        /// propagates once retries are exhausted.
        /// </summary>
        private List<Func<Task>> GetInfiniBoxApiTasks(CollectionContext ctx, CancellationToken ct)
        {
            return new List<Func<Task>>
            {
                // login - required and will be executed serially as first steps
                // this is called outside
                async () => ctx.GuiOverview = await SafeExecute(() => GetGuiOverviewAsync(ct), nameof(GetGuiOverviewAsync)),
                async () => ctx.SystemInfo = await GetSystemInfoAsync(ct),
                async () => ctx.Pools = await GetPoolsAsync(ct),
                async () => ctx.Datasets = await GetDatasetsAsync(ct),
                async () => ctx.SsaExpressInfo = await GetSSAExpressInfoAsync(ct),
            };
        }

        private List<Func<Task>> GetInfiniGuardApiTasks(CollectionContext ctx, CancellationToken ct)
        {
            return new List<Func<Task>>
            {
                // login - required and will be executed serially as first steps
                // this is called outside
                async () => ctx.GuiOverview = await SafeExecute(() => GetGuiOverviewAsync(ct), nameof(GetGuiOverviewAsync)),
                async () => ctx.SystemInfo = await GetSystemInfoAsync(ct),
                async () => ctx.SystemStats = await GetInfiniguardSystemStatsAsync(ct),
                async () => ctx.Config = await GetInfiniguardConfigAsync(ct),
                async () => ctx.Infinisafe = await GetInfinisafeConfigAsync(ct),
                async () => ctx.DdeNodes = await GetDdeNodesAsync(ct),
                async () => ctx.Links = await GetLinksAsync(ct),
                async () => ctx.SsaExpressInfo = await GetSSAExpressInfoAsync(ct),
            };
        }

        /// <summary>
        /// Also called from inside ExecuteWithRetry for re-login, where its own retry policy runs
        /// nested within the outer attempt.
        /// </summary>
        private Task<global::InfiniGuard.Dto.LoginResponse> LoginAsync(CancellationToken ct)
            => ExecuteWithRetry<global::InfiniGuard.Dto.LoginResponse, LoginQuery>(ct);

        private Task<GuiOverviewResponse> GetGuiOverviewAsync(CancellationToken ct)
            => ExecuteWithRetry<GuiOverviewResponse, GuiOverviewQuery>(ct);

        private Task<SSAExpressInfoResponse> GetSSAExpressInfoAsync(CancellationToken ct)
            => ExecuteWithRetry<SSAExpressInfoResponse, SSAExpressInfoQuery>(ct);

        private Task<SmbServerCapabilitiesResponse> GetSmbServerCapabilitiesAsync(CancellationToken ct)
            => ExecuteWithRetry<SmbServerCapabilitiesResponse, SmbServerCapabilitiesQuery>(ct);

        private Task<PoolsListResponse> GetPoolsAsync(CancellationToken ct)
            => ExecuteWithRetry<PoolsListResponse, PoolsListQuery>(ct);

        private Task<NodesListResponse> GetNodesAsync(CancellationToken ct)
            => ExecuteWithRetry<NodesListResponse, NodesListQuery>(ct);

        private Task<DatasetsListResponse> GetDatasetsAsync(CancellationToken ct)
            => ExecuteWithRetry<DatasetsListResponse, DatasetsListQuery>(ct);

        private Task<global::InfiniGuard.Dto.SystemInfoResponse> GetSystemInfoAsync(CancellationToken ct)
            => ExecuteWithRetry<global::InfiniGuard.Dto.SystemInfoResponse, SystemInfoQuery>(ct);

        private Task<SystemCapacityResponse> GetSystemCapacityAsync(CancellationToken ct)
            => ExecuteWithRetry<SystemCapacityResponse, SystemCapacityQuery>(ct);

        private Task<SystemEntityCountsResponse> GetSystemEntityCountsAsync(CancellationToken ct)
            => ExecuteWithRetry<SystemEntityCountsResponse, SystemEntityCountsQuery>(ct);

        private Task<DdeNodesResponse> GetDdeNodesAsync(CancellationToken ct)
            => ExecuteWithRetry<DdeNodesResponse, DdeNodesQuery>(ct);

        private Task<InfiniguardSystemStatsResponse> GetInfiniguardSystemStatsAsync(CancellationToken ct)
            => ExecuteWithRetry<InfiniguardSystemStatsResponse, InfiniguardSystemStatsQuery>(ct);

        private Task<InfiniguardConfigResponse> GetInfiniguardConfigAsync(CancellationToken ct)
            => ExecuteWithRetry<InfiniguardConfigResponse, InfiniguardConfigQuery>(ct);

        private Task<InfinisafeConfigResponse> GetInfinisafeConfigAsync(CancellationToken ct)
            => ExecuteWithRetry<InfinisafeConfigResponse, InfinisafeConfigQuery>(ct);

        private Task<LinksResponse> GetLinksAsync(CancellationToken ct)
            => ExecuteWithRetry<LinksResponse, LinksQuery>(ct);

        private async Task<TResponse> ExecuteWithRetry<TResponse, TQuery>(CancellationToken ct, TQuery query = default)
            where TResponse : class
            where TQuery : GetQueryBase<TResponse>, new()
        {
            if (_connector == null)
            {
                // This should not be null as we've already validated in reader
                throw new InvalidOperationException("Connector is not initialized.");
            }
            // Callers pass no query, so each call builds a fresh one and no query object is shared
            // between parallel tasks.
            query ??= new TQuery();

            // A timeout of 0 or -5, for example, falls back to 60 seconds.
            var timeout = _connector.ApiRequestTimeoutInSeconds;
            if (timeout <= 0)
            {
                timeout = 60; // default
            }

            // A page size of 0 falls back to 1000.
            var pageSize = _connector.ApiPageSize > 0
                ? _connector.ApiPageSize
                : 1000; // default

            query.ApiUrl = _apiUrl;
            query.ApiTimeOut = timeout;
            query.ApiPageSize = pageSize;

            // Force login when:
            // - this is the login query itself, OR
            // - we don't have a cookie yet.
            if (query is LoginQuery || string.IsNullOrEmpty(SessionCookie))
            {
                query.Auth = new InfiniGuardAuth(_connector.Username, _connector.Password);
                query.SessionCookie = null;
            }
            else
            {
                query.Auth = null; // use cookie only for what we expect to be subsequent calls
                query.SessionCookie = SessionCookie;
            }

            // Captured by the retry closure, so it persists across attempts of this single call
            // and caps re-login at one per call.
            var attemptedRelogin = false;

            return await _retryPolicy.ExecuteAsync(async (ct2) =>
            {
                // Re-evaluated on every attempt, since the initial login or a re-login may have
                // changed SessionCookie since the query was prepared.
                bool needsRelogin =
                    typeof(TQuery) != typeof(LoginQuery)
                    && (SessionCookie == null || SessionCookie.Length == 0);

                if (needsRelogin)
                {
                    // Only relogin once per logical call to avoid too many redundant logins
                    if (attemptedRelogin)
                    {
                        // On later attempts with a still-empty cookie, the query is sent without
                        // logging in again.
                        _logger.LogError("Skipping additional login attempt for {RequestType}", typeof(TQuery).Name);
                    }
                    else
                    {
                        attemptedRelogin = true;
                        var login = await LoginAsync(ct2);
                        // The exception is retried by the outer policy, but attemptedRelogin is
                        // already true, so the next attempt skips login and sends the query as it
                        // is.
                        if (!query.IsSuccess(login) && !_isPlaybackEnabled)
                        {
                            // Force failure on login error (unless playback mode)
                            throw new HttpRequestException("Re-Login failed after session expiration.");
                        }
                        // Updates the shared cookie seen by all tasks as well as this query's own
                        // cookie.
                        SessionCookie = login?.Result?.SessionCookie ?? string.Empty;
                        query.SessionCookie = SessionCookie;
                    }
                }
                // An HttpRequestException thrown here triggers the next retry, while any other
                // exception type leaves the policy immediately.
                return await _mediator.Send(query, ct2);
            }, ct);
        }

        private AsyncPolicy BuildRetryPolicy(InfiniGuardStorageCollectionRequest request)
        {
            _logger.LogInformation("Preparing retry policy for InfiniGuard connector.");

            // For example, ApiMaxRetry 2 gives retryCount 3, so four attempts in total. A missing
            // connector or 0 gives DefaultMaxRetry.
            var maxRetries = request?.Connector?.ApiMaxRetry > 0
                ? request.Connector.ApiMaxRetry + 1
                : DefaultMaxRetry;

            var delaySeconds = request?.Connector?.ApiRetryTimeOutSeconds > 0
                ? request.Connector.ApiRetryTimeOutSeconds
                : DefaultRetryDelaySeconds;

            var delay = TimeSpan.FromSeconds(delaySeconds);

            // Produces retryCount randomised waits whose first one has the configured median. With
            // delaySeconds 5, the first retry waits around 5 seconds.
            var jitterDelays = Backoff.DecorrelatedJitterBackoffV2(
                medianFirstRetryDelay: delay,
                retryCount: maxRetries);

            // Only HttpRequestException is retried. Cancellation and other errors are not.
            return Policy
                .Handle<HttpRequestException>()
                .WaitAndRetryAsync(
                    jitterDelays,
                    onRetry: (ex, timespan, retryCount, ctx) =>
                    {
                        // onRetry receives a plain Exception, hence the conditional cast before
                        // reading StatusCode.
                        var httpEx = ex as HttpRequestException;

                        _logger.LogWarning(
                            "Request failed (StatusCode={Status}). Retrying {Retry}/{Max} in {Delay}s. Message: {Message}",
                            httpEx?.StatusCode,
                            retryCount,
                            maxRetries,
                            timespan.TotalSeconds,
                            ex.Message);

                        // A 401 is logged as an error but is still retried like any other handled
                        // failure.
                        if (httpEx?.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            _logger.LogError("Authentication failed. Verify REST credentials for InfiniGuard/Infinibox.");
                        }
                    });
        }

        /// <summary>
        /// Catches every exception, including cancellation, logs it and returns null, so the
        /// caller's task completes without the value.
        /// </summary>
        private async Task<T?> SafeExecute<T>(Func<Task<T?>> action, string operationName) where T: class
        {
            try
            {
                return await action();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "{Operation} failed after retries. Continuing without this data.", operationName);
                return default;
            }
        }
    }
}
