using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;
using Selrifen.DataCollection.Connectors.Cohesity.Infra.Services.Interfaces;
using Cohesity;
using MediatR;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Retry;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Services
{
    /// <summary>
    /// Sends the Cohesity queries through MediatR under one retry policy, logging in first (API key,
    /// access token or session, after the connector's Authentication) and again once the login has
    /// expired.
    /// </summary>
    public class DataAccessService : IDataAccessService
    {
        private readonly Plugin _connector;
        private readonly string _apiUrl;
        private readonly IMediator _mediator;
        private readonly ILogger _logger;
        private readonly SemaphoreSlim _authLock = new(1, 1);
        private AsyncRetryPolicy _retryPolicy;
        private CohesityAuth _auth;

        public DataAccessService(Plugin connector, string apiUrl, CohesityStorageCollectionRequest request, IMediator mediator, ILogger logger)
        {
            _connector = connector;
            _apiUrl = apiUrl;
            _mediator = mediator;
            _logger = logger;
            PrepareRetryPolicy();
        }

        public async Task<ClusterResponse?> GetCluster(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Cluster Data...");
            return await ExecuteRequestWithRetry<ClusterResponse, ClusterQuery>(cancellationToken);
        }

        public async Task<List<NodeResponse>?> GetNodes(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Nodes Data...");
            return await ExecuteRequestWithRetry<List<NodeResponse>, NodesQuery>(cancellationToken);
        }

        public async Task<List<Tenant>?> GetTenants(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Tenants Data...");
            return await ExecuteRequestWithRetry<List<Tenant>, TenantsQuery>(cancellationToken);
        }

        public async Task<List<ProtectionJob>?> GetProtectionJobs(CancellationToken cancellationToken, string tenantId = "")
        {
            _logger.LogInformation("Getting Protection Jobs Data...");
            return await ExecuteRequestWithRetry<List<ProtectionJob>, ProtectionJobsQuery>(cancellationToken, tenantId);
        }

        public async Task<ProtectionJobConsumptionResponse?> GetProtectionJobsConsumption(CancellationToken cancellationToken, string tenantId = "")
        {
            _logger.LogInformation("Getting Protection Jobs Consumption Data...");
            return await ExecuteRequestWithRetry<ProtectionJobConsumptionResponse, ProtectionJobConsumptionQuery>(cancellationToken, tenantId);
        }

        public async Task<StorageDomainsResponse?> GetStorageDomains(CancellationToken cancellationToken, string tenantId = "")
        {
            _logger.LogInformation("Getting Storage Domains Data...");
            return await ExecuteRequestWithRetry<StorageDomainsResponse, StorageDomainsQuery>(cancellationToken, tenantId);
        }

        public async Task<List<StorageDomainDetailsResponse>?> GetStorageDomainDetails(CancellationToken cancellationToken, string tenantId = "")
        {
            _logger.LogInformation("Getting Storage Domain Details Data...");
            return await ExecuteRequestWithRetry<List<StorageDomainDetailsResponse>, StorageDomainDetailsQuery>(cancellationToken, tenantId);
        }

        public async Task<List<PolicyResponse>?> GetPolicies(CancellationToken cancellationToken, string tenantId = "")
        {
            _logger.LogInformation("Getting Policies Data...");
            return await ExecuteRequestWithRetry<List<PolicyResponse>, PoliciesQuery>(cancellationToken, tenantId);
        }

        private async Task<TResponse> ExecuteRequestWithRetry<TResponse, TQuery>(CancellationToken cancellationToken, string tenantId = "")
            where TQuery : GetQueryBase<TResponse>, new()
        {
            var query = new TQuery
            {
                ApiUrl = _apiUrl,
                TenantId = tenantId,
                SecurityProtocol = _connector.SecurityProtocol
            };

            var response = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
            {
                query.Attempt++;
                query.Auth = await GetAuth(cancellationToken);
                return await _mediator.Send(query, cancellationToken);
            });

            if (response.Outcome == OutcomeType.Failure)
            {
                throw new HttpRequestException(response.FinalException.Message, response.FinalException);
            }

            return response.Result;
        }

        /// <summary>
        /// One login is shared by all the parallel requests; it is made again once IsAuthorized
        /// says it has expired.
        /// </summary>
        private async Task<CohesityAuth> GetAuth(CancellationToken cancellationToken)
        {
            await _authLock.WaitAsync(cancellationToken);
            try
            {
                if (_auth.IsAuthorized())
                {
                    return _auth;
                }

                switch (_connector.Authentication)
                {
                    case AuthenticationType.ApiKey:
                        _auth = new CohesityAuth(_connector.ApiKey);
                        break;
                    case AuthenticationType.Bearer:
                        _auth = new CohesityAuth(await _mediator.Send(new AccessTokenQuery
                        {
                            ApiUrl = _apiUrl,
                            Username = _connector.UserName,
                            Password = _connector.Password,
                            Domain = _connector.Domain
                        }, cancellationToken));
                        break;
                    default:
                        _auth = new CohesityAuth(await _mediator.Send(new SessionTokenQuery
                        {
                            ApiUrl = _apiUrl,
                            Username = _connector.UserName,
                            Password = _connector.Password,
                            Domain = _connector.Domain
                        }, cancellationToken));
                        break;
                }

                return _auth;
            }
            finally
            {
                _authLock.Release();
            }
        }

        private void PrepareRetryPolicy()
        {
            _logger.LogInformation("Preparing Retry Policy");

            var delay = Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(ApiConstants.RetryTimeOutSeconds), retryCount: ApiConstants.MaxRetry);
            _retryPolicy = Policy
               .Handle<HttpRequestException>()
               .WaitAndRetryAsync(delay, (ex, timeSpan, retryCount, context) =>
               {
                   _logger.LogWarning($"The request failed. Message={ex.Message}. Waiting {timeSpan} before retry. Number attempt {retryCount}/{ApiConstants.MaxRetry}.");
               });
        }
    }
}
