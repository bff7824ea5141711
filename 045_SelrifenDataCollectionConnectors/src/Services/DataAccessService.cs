/*
 * Runs each NetApp REST query for one collection run through MediatR under a shared Polly retry
 * policy. Each public Get method logs a message and then calls ExecuteRequestWithRetry with a
 * query type. That method fills in the query's API URL, page size, timeout and credentials, sends
 * the query, and turns a failed outcome into an exception. The constructor builds the retry policy
 * once from the request's connector settings. The timeout, page size and credentials come from the
 * connector passed in separately. Only HttpRequestException is retried, and a 401 ends retrying by
 * raising NetAppException.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Common;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Services.Interfaces;
using MediatR;
using Microsoft.Extensions.Logging;
using NetApp;
using Polly;
using Polly.Retry;
using System;
using System.Threading;
using Polly.Contrib.WaitAndRetry;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Services
{
    public class DataAccessService : IDataAccessService
    {
        /// <summary>
        /// Built once by PrepareRetryPolicy in the constructor and reused by every call, so the
        /// retry settings stay fixed for the life of this instance.
        /// </summary>
        private AsyncRetryPolicy _retryPolicy;
        private NetAppPlugin _connector;
        private IMediator _mediator;
        private string _apiUrl;
        private ILogger _logger;
     
        public DataAccessService(NetAppPlugin connector, string apiUrl, NetAppStorageCollectionRequest request, IMediator mediator, ILogger logger)
        {
            _logger = logger;
            _apiUrl = apiUrl;
            _connector = connector;
            _mediator = mediator;
            // Runs after the fields are set because PrepareRetryPolicy writes to _logger.
            PrepareRetryPolicy(request);
        }

        public async Task<ClusterResponse> GetCluster(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Cluster Data...");
            return await ExecuteRequestWithRetry<ClusterResponse, ClusterQuery>(cancellationToken);
        }

        public async Task<ClusterStorageResponse> GetClusterStorage(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Cluster Storage Data...");
            return await ExecuteRequestWithRetry<ClusterStorageResponse, ClusterStorageQuery>(cancellationToken);
        }

        public async Task<AggregateStorageResponse> GetAggregateStorage(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Aggregate Storage Data...");
            return await ExecuteRequestWithRetry<AggregateStorageResponse, AggregateStorageQuery>(cancellationToken);
        }

        public async Task<AggregateStorageRecord> GetAggregateStorageDetail(string id, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Root Aggregate Storage Details Data for {0}", id);
            // Unlike the other Get methods, this one builds its own query so that the aggregate id
            // reaches the detail handler's endpoint.
            var query = new AggregateStorageDetailQuery()
            {
                Id = id,
            };
            return await ExecuteRequestWithRetry<AggregateStorageRecord, AggregateStorageDetailQuery>(cancellationToken, query);
        }

        public async Task<SoftwareVersionResponse> GetSoftwareVersion(CancellationToken cancellationToken) { 
            _logger.LogInformation("Getting Software Version Data...");
            return await ExecuteRequestWithRetry<SoftwareVersionResponse, SoftwareVersionQuery>(cancellationToken);
        }

        public async Task<VolumeStorageResponse> GetVolumeStorage(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Volume Storage Data...");
            return await ExecuteRequestWithRetry<VolumeStorageResponse, VolumeStorageQuery>(cancellationToken);
        }
        public async Task<ClusterNodesResponse> GetClusterNodes(CancellationToken cancellationToken) { 
            _logger.LogInformation("Getting Cluster Nodes Data...");
            return await ExecuteRequestWithRetry<ClusterNodesResponse, ClusterNodesQuery>(cancellationToken);
        }

        /// <summary>
        /// The new() constraint lets the method create a fresh TQuery when the caller passes none,
        /// as all Get methods except the detail one do.
        /// </summary>
        private async Task<TResponse> ExecuteRequestWithRetry<TResponse,TQuery>(CancellationToken cancellationToken, TQuery query = null)
            where TQuery : GetQueryBase<TResponse>, new()
        {
            if (_retryPolicy == null)
            {
                throw new InvalidOperationException("Retry Policy is not initialized.");
            }

            if (_connector == null)
            {
                throw new InvalidOperationException("Connector is not initialized.");
            }

            // Converts minutes to seconds, so 2 becomes 120; a zero or negative setting falls back
            // to 120.
            var  requestTimeOut = _connector.RequestTimeoutInMinutes * 60;
            if (requestTimeOut <= 0)
                requestTimeOut = 120;

            if(query == null) {
                query = new TQuery();
            }
            query.ApiUrl = _apiUrl;
            // A page size of zero or less falls back to 10.
            query.ApiPageSize = _connector.ApiPageSize > 0 ? _connector.ApiPageSize : 10;
            query.ApiTimeOut = requestTimeOut;
            query.Auth = new NetAppAuth(_connector.RestApiUsername, _connector.RestApiPassword);
            // The same query object is reused on every attempt, so its settings are filled in once
            // above and only Attempt changes. ExecuteAndCaptureAsync returns the outcome instead
            // of throwing.
            var response = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
            {
                // Incremented before each send, so the value counts every try made with this query
                // object, the first one included.
                query.Attempt++;
                return await _mediator.Send(query, cancellationToken);
            });

            if (response.Outcome == OutcomeType.Failure)
            {
                // An authentication failure or a cancellation by the caller surfaces as it is; any
                // other final exception reaches callers as an HttpRequestException that wraps it.
                if (response.FinalException is NetAppException
                    || (response.FinalException is OperationCanceledException && cancellationToken.IsCancellationRequested))
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(response.FinalException).Throw();
                throw new HttpRequestException(response.FinalException.Message, response.FinalException);
            }

            return response.Result;
        }
        private void PrepareRetryPolicy(NetAppStorageCollectionRequest request)
        {
            _logger.LogInformation("Preparing Retry Policy");

            // A positive ApiMaxRetry n gives n+1 retries. A zero or negative value, or a missing
            // request or connector, gives 5. For example, ApiMaxRetry 3 allows 4 retries, which is
            // 5 tries in all.
            var maxRetryAttempts = request?.Connector?.ApiMaxRetry ?? 0;
            maxRetryAttempts = maxRetryAttempts > 0 ? maxRetryAttempts + 1: 5;
            var api_retry_timeout = request?.Connector?.ApiRetryTimeOutSeconds ?? 30;
            // A zero, negative or missing delay setting falls back to 30 seconds.
            api_retry_timeout = api_retry_timeout > 0 ? api_retry_timeout : 30;
            // Produces one jittered delay per retry around a median first delay of
            // api_retry_timeout seconds; the number of delays is what bounds the retries.
            var delay = Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(api_retry_timeout), retryCount: maxRetryAttempts);
            _retryPolicy = Policy
               .Handle<HttpRequestException>()
               .WaitAndRetryAsync(delay,
                   (ex, timeSpan, retryCount, context) =>
                   {
                       // This callback runs before each wait. Throwing from it ends the retry
                       // loop, and the thrown NetAppException becomes the captured final
                       // exception.
                       var httpEx = ex as HttpRequestException;
                       // On a 401 the loop stops at once instead of retrying with the same
                       // credentials. This check only runs when another try remains.
                       if (httpEx != null && httpEx.StatusCode == HttpStatusCode.Unauthorized)
                       {
                           var msg = "Authentication failed. Please verify if the credentials configured have proper access.";
                           _logger.LogError(ex.ToString());
                           throw new NetAppException(msg, ex);
                       }
                       _logger.LogWarning($"The request failed. HttpStatusCode={httpEx?.StatusCode}. Message={httpEx?.Message}) Waiting {timeSpan} seconds before retry. Number attempt {retryCount}/{maxRetryAttempts}.");
                   });
        }
    }
}
