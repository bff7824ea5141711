/*
 * Collects Azure storage inventory for one connector run and turns it into storage unit rows, each
 * with a set of tiered attribute rows. Handle records the run date, builds a Polly retry policy,
 * gets a management token through MediatR and discovers subscriptions. It then lists storage
 * accounts for each subscription in parallel, and only after that processes each account in a
 * second parallel pass. Each account yields either one account-level row or, when detail
 * collection is on, rows for each blob container, file share and queue or table service with a
 * positive metric, produced by four collectors running at once. All collectors append to two
 * shared concurrent bags and read per-run settings from instance fields that Handle sets first;
 * the bags are sent as two insert commands only after every account has finished, and a connector
 * setting decides whether a failed endpoint is logged and skipped or ends the run.
 */
using AzureREST.Helper;
using Selrifen.DataCollection.Connectors.AzureREST.Domain;
using Selrifen.DataCollection.Connectors.AzureREST.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.AzureREST.Entities;
using Selrifen.DataCollection.Connectors.AzureREST.Infra;
using Selrifen.DataCollection.Connectors.AzureREST.Infra.Common;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Retry;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.AzureREST
{
    /// <summary>
    /// Handles a collection request per Handle call. The instance fields below carry that call's
    /// connector settings to the private collectors, and the two bags carry their output back to
    /// the final inserts.
    /// </summary>
    public class AzureRestStorageCollectionRequestHandler : IRequestHandler<AzureRestStorageCollectionRequest>
    {
        private readonly ILogger<AzureRestStorageCollectionRequestHandler> _logger;
        private readonly IMediator _mediator;
        private readonly IConfiguration _configuration;
        /// <summary>
        /// UTC date with the time cut to midnight, taken at the start of Handle. Every StorageUnit
        /// built in the run gets its converted form as LastPulledDate, so all rows from one run
        /// share one date.
        /// </summary>
        private DateTime _lastPulledDate;
        /// <summary>
        /// Connector settings copied from the request at the start of Handle. Collectors
        /// dereference several of them with the null-forgiving operator, which holds because Handle
        /// assigns them before any collector starts.
        /// </summary>
        private string? _tenantId;
        private string? _clientId;
        private string? _clientSecret;
        /// <summary>
        /// True only when the connector's SkipFailedApiEndpointsWithWarnings is Yes. It makes
        /// IsFailureResult log a warning instead of rethrowing, and lowers retry log entries from
        /// Error to Warning.
        /// </summary>
        private bool _silentFail;
        /// <summary>
        /// Copied into ServerId of every StorageUnit via .Value, which throws
        /// InvalidOperationException if the request carried no server id.
        /// </summary>
        private int? _serverId;
        /// <summary>
        /// Built in Handle from the connector's RetryCount. The parallel account tasks and the four
        /// service collectors inside each of them all share this one policy instance.
        /// </summary>
        private AsyncRetryPolicy? _retryPolicy;
        /// <summary>
        /// Token for the management endpoint, used for subscription, account, blob service
        /// property, metric and container immutability queries. Blob and file data queries request
        /// their own per-account tokens instead.
        /// </summary>
        private string? _accessToken;
        private string? _loginUrl;
        /// <summary>
        /// The blob and file values are format templates: string.Format puts the account name into
        /// them to form the token resource for that account's data endpoint.
        /// </summary>
        private string? _blobUrl;
        private string? _fileUrl;
        private string? _azureManagementUrl;


        /// <summary>
        /// Output of the whole run. ConcurrentBag is used because the account tasks and the four
        /// service collectors inside each of them add rows at the same time; a bag keeps no order,
        /// so rows from different accounts interleave.
        /// </summary>
        private readonly ConcurrentBag<StorageUnit> StorageUnits;
        private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;



        /// <summary>
        /// Creates the bags once per handler instance; Handle adds to them throughout the run and
        /// sends their full contents at its end.
        /// </summary>
        public AzureRestStorageCollectionRequestHandler(ILogger<AzureRestStorageCollectionRequestHandler> logger, IMediator mediator, IConfiguration configuration)
        {
            _logger = logger;
            _mediator = mediator;
            _configuration = configuration;
            StorageUnits = new ConcurrentBag<StorageUnit>();
            StorageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();
        }



        /// <summary>
        /// Runs the whole collection in order: settings and retry policy, management token,
        /// subscription discovery, a parallel pass that lists accounts, a parallel pass that
        /// collects each account, then the two inserts. An exception from any stage, including an
        /// endpoint failure rethrown in strict mode, leaves Handle before the inserts, so no
        /// storage rows from the run are persisted.
        /// </summary>
        public async Task Handle(AzureRestStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            // Runs before anything else, so the run date is stored even if a later step throws.
            _lastPulledDate = await SetLastSuccesfulStorageUpdate();
            _tenantId = request.Connector.TenantId;
            _clientId = request.Connector.ClientId;
            _clientSecret = request.Connector.ClientSecret;
            // Any value other than Yes gives strict mode, in which a failed endpoint ends the run.
            _silentFail = request.Connector.SkipFailedApiEndpointsWithWarnings == BoolWithDefaultNoEnum.Yes;
            _serverId = request.ServerId;
            _loginUrl = request.Connector.LoginUrlValue;
            _blobUrl = request.Connector.BlobUrlValue;
            _fileUrl = request.Connector.FileUrlValue;
            _azureManagementUrl = request.Connector.AzureManagementUrlValue;


            // This is the number of retries, not of total tries: with RetryCount 3 the policy
            // makes up to 4 attempts per call.
            var maxRetryAttempts = request.Connector.RetryCount;

            // Produces exactly maxRetryAttempts jittered delays around a one-second median;
            // fastFirst false keeps even the first retry delayed. A RetryCount of 0 yields no
            // delays, so every call is tried once.
            var delay = Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(1), retryCount: maxRetryAttempts, fastFirst: false);

            // Only an HttpRequestException whose status is one of these six (408, 429, 500, 502,
            // 503, 504) is retried. An HttpRequestException without a status code, such as a
            // connection failure, and any other exception type are not retried.
            _retryPolicy = Policy.Handle<HttpRequestException>(r =>
                r.StatusCode == HttpStatusCode.RequestTimeout ||
                r.StatusCode == HttpStatusCode.TooManyRequests ||
                r.StatusCode == HttpStatusCode.InternalServerError ||
                r.StatusCode == HttpStatusCode.BadGateway ||
                r.StatusCode == HttpStatusCode.ServiceUnavailable ||
                r.StatusCode == HttpStatusCode.GatewayTimeout
            ).WaitAndRetryAsync(delay, onRetry: (ex, timeSpan, retryCount, context) =>
            {
                var _ = (HttpRequestException)ex;
                // Error by default and Warning in skip mode, in line with how the final failure
                // will be treated.
                var logLevel = LogLevel.Error;
                if (_silentFail)
                {
                    logLevel = LogLevel.Warning;
                }
                // Polly passes retryCount as a one-based retry number; the denominator adds one
                // for the initial try, so with RetryCount 3 the first retry logs 1/4.
                _logger.Log(logLevel, ex, "The request failed. Waiting {timeSpan} seconds before retry. Number attempt {retryCount}/{maxRetryAttempts}", timeSpan, retryCount, maxRetryAttempts + 1);
            });

            // A connector value of 0 or less falls back to the MaxNumberOfParallelCollections
            // configuration key. Example: connector value 0 with the key set to 8 gives 8, while
            // connector value 4 gives 4 whatever the configuration says. The same limit bounds
            // both parallel passes below.
            var maximumNumberOfParallelCollections = request.Connector._maximumNumberOfParallelCollections <= 0 ? _configuration.GetValue<int>("MaxNumberOfParallelCollections") : request.Connector._maximumNumberOfParallelCollections;

            // Management token request with Resource set to the management URL; the resulting
            // token is reused for every management query of the run.
            var getAccessTokenRequest = new GetAccessTokenQuery()
            {
                TenantId = _tenantId,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                Resource = request.Connector.AzureManagementUrlValue,
                LoginUrl = _loginUrl
            };
            // ExecuteAsync rethrows once retries run out, so without a token Handle stops here.
            // The query object is reused across tries, so its Attempt rises by one on each try.
            var accessToken = await _retryPolicy.ExecuteAsync(() =>
            {
                var query = getAccessTokenRequest;
                query.Attempt++;
                return _mediator.Send(getAccessTokenRequest, cancellationToken);
            });
            _accessToken = accessToken;

            _logger.LogTrace("Getting subscriptions");
            var discoverSubscriptionsToCollectRequest = new DiscoverSubscriptionsToCollectQuery()
            {
                AccessToken = _accessToken,
                TenantId = _tenantId,
                AzureManagementUrl = request.Connector.AzureManagementUrlValue
            };
            // Single-subscription mode narrows discovery to the connector's SubscriptionId; in
            // other modes the field stays unset and the discovery query picks the subscriptions
            // itself.
            if (request.Connector.CollectionMode == CollectionMode.SingleSubscriptionCollection)
            {
                discoverSubscriptionsToCollectRequest.SubscriptionId = request.Connector.SubscriptionId;
            }
            // Also ExecuteAsync, so a discovery failure ends the run whatever the skip setting.
            var subscriptions = await _retryPolicy.ExecuteAsync(() =>
            {
                var query = discoverSubscriptionsToCollectRequest;
                query.Attempt++;
                return _mediator.Send(discoverSubscriptionsToCollectRequest, cancellationToken);
            });
            // One options object serves both parallel passes, so each pass runs at most
            // maximumNumberOfParallelCollections iterations at once and both observe the caller's
            // cancellation token.
            var parallelConfigAccounts = new ParallelOptions
            {
                MaxDegreeOfParallelism = maximumNumberOfParallelCollections,
                CancellationToken = cancellationToken
            };
            // Flattens the accounts of all subscriptions into pairs, so the second pass spreads
            // work per account rather than per subscription; each pair keeps the subscription its
            // account came from for the attribute rows.
            var accountsBag = new ConcurrentBag<(Subscription subscription, StorageAccount storageAccount)>();

            // Lists one subscription's storage accounts and queues each with its subscription. It
            // uses ExecuteAsync, so a listing failure propagates through Parallel.ForEachAsync and
            // ends the run even in skip mode.
            async ValueTask ProcessSubscriptionAsync(Subscription subscription, CancellationToken cancellationToken)
            {
                _logger.LogTrace("Getting accounts for subscription {subscription}", subscription);
                var getStorageAccountRequest = new GetStorageAccountQuery()
                {
                    AccessToken = _accessToken,
                    Subscription = subscription.Id,
                    AzureManagementUrl = _azureManagementUrl
                };
                var accounts = await _retryPolicy.ExecuteAsync(() =>
                {
                    return _mediator.Send(getStorageAccountRequest, cancellationToken);
                });
                // Several subscriptions run at once, which is why the pairs go into a
                // ConcurrentBag.
                accounts.ForEach(a =>
                {
                    accountsBag.Add(new(subscription, a));
                });
            }
            // Every account listing completes before any account is processed, because the second
            // pass starts only after this await.
            await Parallel.ForEachAsync(subscriptions, parallelConfigAccounts, ProcessSubscriptionAsync);

            // Per account: resolves the resource group, reads blob service properties for the
            // versioning flag, then writes either detail rows or one account-level row.
            async ValueTask ProcessAccountAsync((Subscription subscription, StorageAccount storageAccount) value, CancellationToken cancellationToken)
            {
                var subscription = value.subscription;
                var account = value.storageAccount;
                // Stored on the account because TryGetContainerImmutabilityInfo later needs the
                // resource group to address containers through the management API.
                var resourceGroupName = Infra.Common.Helper.ExtractResourceGroupName(account.Id);
                account.ResourceGroupName = resourceGroupName;
                var query = new GetStorageAccountBlobServicePropertiesQuery
                {
                    AccessToken = _accessToken,
                    AzureManagementUrl = _azureManagementUrl,
                    Subscription = subscription.Id,
                    ResourceGroupName = resourceGroupName,
                    AccountName = account.Name
                };
                // The captured query is the same object on every try, so Attempt counts tries.
                // ExecuteAsync means a failure here ends the run regardless of skip mode.
                var blobServiceProperties = await _retryPolicy.ExecuteAsync(() =>
                {
                    query.Attempt++;
                    return _mediator.Send(query, cancellationToken);
                });
                // Read later by PersistContainerImmutabilityAttributes for every container row of
                // this account.
                account.BlobVersioningEnabled = blobServiceProperties.IsVersioningEnabled;

                // Yes turns on per-service collection; any other value takes the account-level
                // path.
                if (request.Connector.StorageContainerDetails == YesNoSelection.Yes)
                {
                    _logger.LogTrace("Getting detailed metrics for subscription {subscription} / account {account}", subscription, account.Name);
                    // The four collectors run concurrently for this account and all write into the
                    // shared bags. In strict mode one collector's exception faults WhenAll, which
                    // faults this iteration and then the whole parallel pass.
                    await Task.WhenAll(GetMetricsForBlobServiceContainers(subscription, account, cancellationToken), GetMetricsForFileServiceShares(subscription, account, cancellationToken), GetMetricsForQueueServices(subscription, account, cancellationToken), GetMetricsForTableServices(subscription, account, cancellationToken));
                }
                else
                {
                    _logger.LogTrace("Skipping detail metrics and persisting account-level data for subscription {subscription} / account {account}", subscription, account.Name);
                    // A single row with no metrics stands for the account.
                    PersistStorageAccountLevelData(subscription, account);
                }
            }
            // A ConcurrentBag has no defined iteration order, so accounts are not processed in
            // discovery order.
            await Parallel.ForEachAsync(accountsBag, parallelConfigAccounts, ProcessAccountAsync);

            // Sent only after both passes have finished, when nothing writes to the bags any more.
            // Units go first, then the attributes that point back to them through StorageUnitKey.
            var insertStorageUnitsCommand = new InsertStorageUnitsCommand() { StorageUnits = StorageUnits };
            await _mediator.Send(insertStorageUnitsCommand, cancellationToken);
            var insertStorageUnitAttributesCommand = new InsertStorageUnitAttributesCommand() { StorageUnitAttributes = StorageUnitAttributes };
            await _mediator.Send(insertStorageUnitAttributesCommand, cancellationToken);
        }

        /// <summary>
        /// Takes today's UTC date with the time cut to midnight, stores its converted form under
        /// the lastsuccessfulstorageupdate key, and returns the unconverted date for Handle to
        /// keep. Example: a run starting at 23:50 UTC stores that same day, not the next. The send
        /// carries no cancellation token.
        /// </summary>
        private async Task<DateTime> SetLastSuccesfulStorageUpdate()
        {
            var lastPulledDate = DateTime.UtcNow.Date;
            var insertMiscellaneousValueCommand = new InsertMiscellaneousValueCommand() { Key = "lastsuccessfulstorageupdate", Value = SelrifenUtils.ToSelrifenDate(lastPulledDate).ToString() };
            await _mediator.Send(insertMiscellaneousValueCommand);
            return lastPulledDate;
        }

        /// <summary>
        /// The attribute builders place each attribute on a tier of the hierarchy that every row
        /// repeats: 1 subscription, 2 region, 3 storage account, 4 service sub type, 5 container or
        /// share. Each builder sets IsVisible and IsAttribute itself; a builder that omits one
        /// leaves the StorageUnitAttribute default.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeStorageTypeSubscription(Guid id)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Type", Value = "Subscription", Tier = 1, IsVisible = true, IsAttribute = true };
        }
        private static StorageUnitAttribute GetStorageUnitAttributeSubcriptionName(Guid id, string name)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Name", Value = name, Tier = 1, IsVisible = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeSubscriptionId(Guid id, string subscriptionId)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Subscription ID", Value = subscriptionId, Tier = 1, IsAttribute = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeTenantId(Guid id, string tenantId)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Tenant ID", Value = tenantId, Tier = 1, IsAttribute = true };
        }
        private static StorageUnitAttribute GetStorageUnitAttributeRegion(Guid id, string region)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Region", Value = region, Tier = 2 };
        }

        /// <summary>
        /// Fixed tier 3 marker that puts the row under a storage account.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeStorageTypeAccount(Guid id)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Type", Value = "Storage Account", Tier = 3, IsVisible = true, IsAttribute = true };
        }

        /// <summary>
        /// Storage type at a tier the caller chooses: the collectors pass 4 for a service and 5 for
        /// a container or share.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeStorageType(Guid id, int tier, string storageType)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Type", Value = storageType, Tier = tier, IsVisible = true, IsAttribute = true };
        }

        /// <summary>
        /// With the default tier 3 this names the account. Collectors reuse it at tier 4 with the
        /// service name and at tier 5 with the container or share name, so each tier has its own
        /// Storage Name.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeStorageAccount(Guid id, string accountName, int tier = 3)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Name", Value = accountName, Tier = tier, IsVisible = true };
        }
        /// <summary>
        /// Callers format the account creation time as yyyy-MM-dd HH:mm:ss before passing it.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeCreationDate(Guid id, string creationDate)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Account Creation Date", Value = creationDate, Tier = 3, IsAttribute = true };
        }

        /// <summary>
        /// Label attribute at tier 4 whose value repeats its name; the paired
        /// GetStorageUnitAttributeAccountSubType below carries the actual service name.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeAccountSubTypeLabel(Guid id)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Name Sub Type", Value = "Storage Name Sub Type", Tier = 4, IsVisible = true, IsAttribute = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeAccountSubType(Guid id, string accountSubType)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Storage Name Sub Type", Value = accountSubType, Tier = 4, IsVisible = true, IsAttribute = true };
        }

        /// <summary>
        /// Tier 5 label and value pairs, following the same pattern as the sub type pair.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeAccountBlobContainerLabel(Guid id)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Container", Value = "Container", Tier = 5, IsVisible = true, IsAttribute = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeAccountBlobContainer(Guid id, string containerName)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Container", Value = containerName, Tier = 5, IsVisible = true, IsAttribute = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeAccountFileShareLabel(Guid id)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Share", Value = "Share", Tier = 5, IsVisible = true, IsAttribute = true };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeAccountFileShare(Guid id, string shareName)
        {
            return new StorageUnitAttribute() { StorageUnitKey = id, Name = "Share", Value = shareName, Tier = 5, IsVisible = true, IsAttribute = true };
        }

        /// <summary>
        /// Turns the flag into Yes or No at the caller's tier.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeEncryption(Guid id, int tier, bool encryption)
        {
            return new StorageUnitAttribute()
            {
                StorageUnitKey = id,
                Name = "Encryption",
                Value = encryption ? "Yes" : "No",
                Tier = tier,
                IsAttribute = true,
            };
        }

        /// <summary>
        /// Only an exact, case-sensitive match on the key vault key source gives the
        /// customer-managed label; any other source gives the platform-managed label. The only
        /// caller passes a source only when encryption is on and the source is non-empty.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeEncryptionType(Guid id, int tier, string keySource)
        {
            return new StorageUnitAttribute()
            {
                StorageUnitKey = id,
                Name = "Encryption Type",
                Value = keySource == "Microsoft.Keyvault" ? "Customer-Managed (CMK)" : "Microsoft-Managed",
                Tier = tier,
                IsAttribute = true,
            };
        }

        /// <summary>
        /// Hidden tier 3 flag for the account; the mode builder below is added only when this is
        /// Yes.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttributeStorageAccountImmutabilityStatus(Guid id, bool isImmutableEnabled)
        {
            return new StorageUnitAttribute()
            {
                StorageUnitKey = id,
                Name = "Immutability Status (Lock Enabled)",
                Value = isImmutableEnabled ? "Yes" : "No",
                Tier = 3,
                IsVisible = false,
                IsAttribute = true,
            };
        }

        private static StorageUnitAttribute GetStorageUnitAttributeStorageAccountImmutabilityMode(Guid id)
        {
            return new StorageUnitAttribute()
            {
                StorageUnitKey = id,
                Name = "Immutability Mode",
                Value = "Versioning Enabled",
                Tier = 3,
                IsVisible = false,
                IsAttribute = true,
            };
        }

        /// <summary>
        /// One row per account when detail collection is off. Capacity, Used and ObjectCount are -1
        /// because no metric query runs on this path, and only tier 1 to 3 attributes are written.
        /// </summary>
        private void PersistStorageAccountLevelData(Subscription subscription, StorageAccount account)
        {
            // A fresh key per row; every attribute added below carries it to link back to this
            // unit.
            var storageUnitId = Guid.NewGuid();
            var storageUnit = new StorageUnit()
            {
                StorageUnitKey = storageUnitId,
                ServerId = _serverId!.Value,
                Capacity = -1,
                Used = -1,
                ObjectCount = -1,
                LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
            };
            StorageUnits.Add(storageUnit);
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
            StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            // Repeats the subscription name as a tier 3 attribute next to the account attributes.
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
            PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
        }

        /// <summary>
        /// Generic attribute with a caller-chosen name and tier; it never sets IsVisible, so the
        /// type's default applies.
        /// </summary>
        private static StorageUnitAttribute GetStorageUnitAttribute(Guid id, int tier, string type, string value)
        {
            return new StorageUnitAttribute()
            {
                StorageUnitKey = id,
                Name = type,
                Value = value,
                Tier = tier,
                IsAttribute = true,
            };
        }

        /// <summary>
        /// Lists the account's blob containers and adds one row per container with its used size
        /// and object count. It needs its own token because the data endpoint is a different
        /// resource from the management API.
        /// </summary>
        private async Task GetMetricsForBlobServiceContainers(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            // The token resource is the blob template with the account name filled in, so every
            // account collected in detail makes one extra token call here.
            var getAccessTokenRequest = new GetAccessTokenQuery()
            {
                TenantId = _tenantId,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                Resource = string.Format(_blobUrl!, account.Name),
                LoginUrl = _loginUrl
            };
            // ExecuteAsync: a token failure here throws even in skip mode.
            var accessToken = await _retryPolicy!.ExecuteAsync(() =>
            {
                var query = getAccessTokenRequest;
                query.Attempt++;
                return _mediator.Send(getAccessTokenRequest, cancellationToken);
            });

            _logger.LogTrace("Getting blob containers metrics for subscription {subscription} / account {account}", subscription, account.Name);

            var getStorageAccountBlobContainersQuery = new GetStorageAccountBlobContainersQuery()
            {
                AccessToken = accessToken,
                AccountName = account.Name!,
                BlobUrl = _blobUrl,
            };
            // ExecuteAndCaptureAsync returns a PolicyResult instead of throwing, so
            // IsFailureResult can choose between skipping and rethrowing.
            var blobContainersResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountBlobContainersQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountBlobContainersQuery, cancellationToken);
            });

            // A failed listing means no container rows for this account; in strict mode
            // IsFailureResult throws instead of returning.
            if (IsFailureResult(blobContainersResult, _silentFail, getStorageAccountBlobContainersQuery))
            {
                return;
            }
            // Containers are handled one after another; only the four service collectors run side
            // by side.
            foreach (var container in blobContainersResult.Result)
            {
                var getStorageAccountBlobContainerMetricsQuery = new GetStorageAccountBlobContainerMetricsQuery()
                {
                    AccessToken = accessToken,
                    AccountName = account.Name!,
                    ContainerName = container.Name!,
                    BlobUrl = _blobUrl
                };
                var containerMetricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
                {
                    var query = getStorageAccountBlobContainerMetricsQuery;
                    query.Attempt++;
                    return _mediator.Send(getStorageAccountBlobContainerMetricsQuery, cancellationToken);
                });

                // A failed metric skips just this container, and the loop moves on to the next.
                if (IsFailureResult(containerMetricResult, _silentFail, getStorageAccountBlobContainerMetricsQuery))
                {
                    continue;
                }
                var containerMetric = containerMetricResult.Result;

                var storageUnitId = Guid.NewGuid();
                // Capacity stays -1 because no container quota is read; Used and ObjectCount come
                // from the container metric.
                var storageUnit = new StorageUnit()
                {
                    StorageUnitKey = storageUnitId,
                    ServerId = _serverId!.Value,
                    Capacity = -1,
                    Used = containerMetric.Used,
                    ObjectCount = containerMetric.ObjectCount,
                    LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
                };
                StorageUnits.Add(storageUnit);

                // Uses the management token, not the blob token, since the policy is read through
                // the management API by subscription and resource group. It returns null after a
                // skipped failure.
                var immutabilityInfo = await TryGetContainerImmutabilityInfo(_accessToken!, subscription, account, container, cancellationToken);

                // Same tier 1 to 3 attributes as the account-level row, followed by the tier 4
                // service and tier 5 container attributes.
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
                StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
                StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
                PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.Blob.ToString()));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountBlobContainerLabel(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountBlobContainer(storageUnitId, container.Name!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 5, "Container"));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, container.Name!, 5));
                // Container encryption reuses the account's blob encryption flag; no per-container
                // value is read.
                StorageUnitAttributes.Add(GetStorageUnitAttributeEncryption(storageUnitId, 5, account.BlobEncryptionEnabled));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 5, "Subscription", subscription.Name));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 5, "Storage Account", account.Name!));
                // Adds hidden tier 5 immutability attributes from the account's versioning flag
                // and the container's policy.
                PersistContainerImmutabilityAttributes(storageUnitId, account.BlobVersioningEnabled, immutabilityInfo);
            }
        }

        /// <summary>
        /// All IsFailureResult overloads share one rule: success returns false; failure in skip
        /// mode logs a warning naming the item and returns true; failure in strict mode rethrows
        /// the final exception. The overloads differ only in result type and in the query fields
        /// used for the warning.
        /// </summary>
        private bool IsFailureResult(PolicyResult<IEnumerable<Container>> result, bool silentFail, GetStorageAccountBlobContainersQuery getStorageAccountBlobContainersQuery)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get containers for account {storageAccount}", getStorageAccountBlobContainersQuery.AccountName);
                }
                else
                {
                    // Polly's ExecuteAndCaptureAsync records any exception in the result, so this
                    // is where an endpoint failure becomes a run failure in strict mode.
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        /// <summary>
        /// Same rule for a single container metric; the warning names both the container and the
        /// account.
        /// </summary>
        private bool IsFailureResult(PolicyResult<ContainerMetric> result, bool silentFail, GetStorageAccountBlobContainerMetricsQuery getStorageAccountBlobContainerMetricsQuery)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get container {container} metric for account {storageAccount}", getStorageAccountBlobContainerMetricsQuery.ContainerName, getStorageAccountBlobContainerMetricsQuery.AccountName);
                }
                else
                {
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        /// <summary>
        /// Same flow as the blob container collector but for file shares: its own token, a share
        /// listing, then one row per share. Unlike containers, a share row's Capacity comes from
        /// the share quota.
        /// </summary>
        private async Task GetMetricsForFileServiceShares(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            // Forzar la obtención del token desde el dominio de Files
            var getAccessTokenRequest = new GetAccessTokenQuery()
            {
                TenantId = _tenantId,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                Resource = string.Format(_fileUrl!, account.Name), 
                LoginUrl = _loginUrl
            };
            // A token failure here ends the run like the blob token call, whatever the skip
            // setting.
            var accessToken = await _retryPolicy!.ExecuteAsync(() =>
            {
                var query = getAccessTokenRequest;
                query.Attempt++;
                return _mediator.Send(getAccessTokenRequest, cancellationToken);
            });

            _logger.LogTrace("Getting file share metrics for subscription {subscription} / account {account}", subscription, account.Name);

            var getStorageAccountFileSharesQuery = new GetStorageAccountFileSharesQuery()
            {
                AccessToken = accessToken,
                AccountName = account.Name!,
                FileUrl = _fileUrl,
            };
            var fileSharesResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountFileSharesQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountFileSharesQuery, cancellationToken);
            });

            // A failed listing means no share rows for this account.
            if (IsFailureResult(fileSharesResult, _silentFail, getStorageAccountFileSharesQuery))
            {
                return;
            }
            foreach (var fileShare in fileSharesResult.Result)
            {
                var getStorageAccountFileShareShareMetricsQuery = new GetStorageAccountFileShareShareMetricsQuery()
                {
                    AccessToken = accessToken,
                    AccountName = account.Name!,
                    ShareName = fileShare.Name!,
                    FileUrl = _fileUrl
                };
                var fileShareMetricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
                {
                    var query = getStorageAccountFileShareShareMetricsQuery;
                    query.Attempt++;
                    return _mediator.Send(getStorageAccountFileShareShareMetricsQuery, cancellationToken);
                });

                // A failed share metric skips only that share.
                if (IsFailureResult(fileShareMetricResult, _silentFail, getStorageAccountFileShareShareMetricsQuery))
                {
                    continue;
                }
                var metric = fileShareMetricResult.Result;

                var storageUnitId = Guid.NewGuid();
                // Capacity is the share quota when Properties and Quota are present, otherwise -1;
                // Used is the metric's ShareUsageBytes, and no object count is read for shares.
                var storageUnit = new StorageUnit()
                {
                    StorageUnitKey = storageUnitId,
                    ServerId = _serverId!.Value,
                    Capacity = fileShare.Properties?.Quota ?? -1,
                    Used = metric.ShareUsageBytes,
                    ObjectCount = -1,
                    LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
                };
                // The attribute set mirrors the container rows with Share labels, and has no
                // container immutability block.
                StorageUnits.Add(storageUnit);
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
                StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
                StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
                PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.File.ToString()));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountFileShareLabel(storageUnitId));
                StorageUnitAttributes.Add(GetStorageUnitAttributeAccountFileShare(storageUnitId, fileShare.Name!));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 5, "Share"));
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, fileShare.Name!, 5));
                // Share encryption reuses the account's file encryption flag.
                StorageUnitAttributes.Add(GetStorageUnitAttributeEncryption(storageUnitId, 5, account.FileEncryptionEnabled));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 5, "Subscription", subscription.Name));
                StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 5, "Storage Account", account.Name!));
            }
        }

        /// <summary>
        /// Same rule for the share listing; the warning names the account.
        /// </summary>
        private bool IsFailureResult(PolicyResult<IEnumerable<Share>> result, bool silentFail, GetStorageAccountFileSharesQuery getStorageAccountFileSharesQuery)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get file shares for account {storageAccount}", getStorageAccountFileSharesQuery.AccountName);
                }
                else
                {
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        /// <summary>
        /// Same rule for a single share metric; the warning names both the share and the account.
        /// </summary>
        private bool IsFailureResult(PolicyResult<ShareMetric> result, bool silentFail, GetStorageAccountFileShareShareMetricsQuery getStorageAccountFileShareShareMetricsQuery)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get share {share} metric for account {storageAccount}", getStorageAccountFileShareShareMetricsQuery.ShareName, getStorageAccountFileShareShareMetricsQuery.AccountName);
                }
                else
                {
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        private async Task GetMetricsForBlobServices(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            var getStorageAccountMetricsQuery = new GetStorageAccountMetricsQuery()
            {
                AccessToken = _accessToken,
                StorageAccountId = account.Id,
                Resource = StorageAccountMetricResource.Blob,
                AzureManagementUrl = _azureManagementUrl,
            };
            var metricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountMetricsQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountMetricsQuery, cancellationToken);
            });

            if (IsFailureResult(metricResult, _silentFail, getStorageAccountMetricsQuery))
            {
                return;
            }
            var metrics = metricResult.Result;

            var storageUnitId = Guid.NewGuid();
            var storageUnit = new StorageUnit()
            {
                StorageUnitKey = storageUnitId,
                ServerId = _serverId!.Value,
                Capacity = -1,
                Used = GetStorageAccountMetricTotalOrZero(metrics, "BlobCapacity"),
                ObjectCount = GetStorageAccountMetricTotalOrZero(metrics, "BlobCount"),
                LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
            };
            StorageUnits.Add(storageUnit);
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
            StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
            PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.Blob.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 4, StorageAccountMetricResource.Blob.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, StorageAccountMetricResource.Blob.ToString(), 4));
            StorageUnitAttributes.Add(GetStorageUnitAttributeEncryption(storageUnitId, 4, account.BlobEncryptionEnabled));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Subscription", subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Storage Account", account.Name!));
        }

        /// <summary>
        /// Same rule for account-level service metrics, used by the queue and table collectors; the
        /// warning names the resource and the account id.
        /// </summary>
        private bool IsFailureResult(PolicyResult<IEnumerable<StorageAccountMetric>> result, bool silentFail, GetStorageAccountMetricsQuery getStorageAccountMetricsQuery)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get {resource} metrics for account {storageAccountId}", getStorageAccountMetricsQuery.Resource, getStorageAccountMetricsQuery.StorageAccountId);
                }
                else
                {
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        /// <summary>
        /// Picks the first metric whose name matches exactly, case-sensitive. A missing metric
        /// yields 0. Example: metrics holding only QueueCount 5, asked for QueueCapacity, return 0.
        /// </summary>
        private static long GetStorageAccountMetricTotalOrZero(IEnumerable<StorageAccountMetric> metrics, string metricName)
        {
            var metric = metrics.FirstOrDefault(m => m.Name == metricName);
            return metric?.Total ?? 0;
        }

        private async Task GetMetricsForFileServices(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            var getStorageAccountMetricsQuery = new GetStorageAccountMetricsQuery()
            {
                AccessToken = _accessToken,
                StorageAccountId = account.Id,
                Resource = StorageAccountMetricResource.File,
                AzureManagementUrl = _azureManagementUrl,
            };
            var metricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountMetricsQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountMetricsQuery, cancellationToken);
            });

            if (IsFailureResult(metricResult, _silentFail, getStorageAccountMetricsQuery))
            {
                return;
            }
            var metrics = metricResult.Result;

            var storageUnitId = Guid.NewGuid();
            var storageUnit = new StorageUnit()
            {
                StorageUnitKey = storageUnitId,
                ServerId = _serverId!.Value,
                Capacity = -1,
                Used = GetStorageAccountMetricTotalOrZero(metrics, "FileCapacity"),
                ObjectCount = GetStorageAccountMetricTotalOrZero(metrics, "FileCount"),
                LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
            };
            StorageUnits.Add(storageUnit);
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
            StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
            PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.File.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 4, StorageAccountMetricResource.File.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, StorageAccountMetricResource.File.ToString(), 4));
            StorageUnitAttributes.Add(GetStorageUnitAttributeEncryption(storageUnitId, 4, account.FileEncryptionEnabled));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Subscription", subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Storage Account", account.Name!));
        }

        /// <summary>
        /// Writes at most one account-level queue row from management metrics, using the management
        /// token; no per-queue breakdown is collected.
        /// </summary>
        private async Task GetMetricsForQueueServices(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            var getStorageAccountMetricsQuery = new GetStorageAccountMetricsQuery()
            {
                AccessToken = _accessToken,
                StorageAccountId = account.Id,
                Resource = StorageAccountMetricResource.Queue,
                AzureManagementUrl = _azureManagementUrl,
            };
            // Captured so that skip mode drops only the queue row instead of the run.
            var metricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountMetricsQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountMetricsQuery, cancellationToken);
            });

            if (IsFailureResult(metricResult, _silentFail, getStorageAccountMetricsQuery))
            {
                return;
            }
            var metrics = metricResult.Result;

            // Both totals fall back to 0 when their metric is absent.
            var queueCapacity = GetStorageAccountMetricTotalOrZero(metrics, "QueueCapacity");
            var queueCount = GetStorageAccountMetricTotalOrZero(metrics, "QueueCount");
            // Skips the row when neither total is positive. Example: capacity 0 and count 0 give
            // no row, while capacity 2048 with count 0 still writes one.
            if (queueCapacity <= 0 && queueCount <= 0)
            {
                _logger.LogTrace("Skipping queue service row for account {account} because metrics are empty or unavailable", account.Name);
                return;
            }

            var storageUnitId = Guid.NewGuid();
            // Used holds the queue capacity metric and ObjectCount the queue count; Capacity stays
            // -1.
            var storageUnit = new StorageUnit()
            {
                StorageUnitKey = storageUnitId,
                ServerId = _serverId!.Value,
                Capacity = -1,
                Used = queueCapacity,
                ObjectCount = queueCount,
                LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
            };
            StorageUnits.Add(storageUnit);
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
            StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
            PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.Queue.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 4, StorageAccountMetricResource.Queue.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, StorageAccountMetricResource.Queue.ToString(), 4));
            // Unlike the blob and file rows, queue rows carry no tier 4 encryption attribute.
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Subscription", subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Storage Account", account.Name!));
        }

        /// <summary>
        /// Same flow as the queue collector with table metrics, including the empty-metrics skip
        /// and the lack of an encryption attribute.
        /// </summary>
        private async Task GetMetricsForTableServices(Subscription subscription, StorageAccount account, CancellationToken cancellationToken)
        {
            var getStorageAccountMetricsQuery = new GetStorageAccountMetricsQuery()
            {
                AccessToken = _accessToken,
                StorageAccountId = account.Id,
                Resource = StorageAccountMetricResource.Table,
                AzureManagementUrl = _azureManagementUrl,
            };
            var metricResult = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                var query = getStorageAccountMetricsQuery;
                query.Attempt++;
                return _mediator.Send(getStorageAccountMetricsQuery, cancellationToken);
            });

            if (IsFailureResult(metricResult, _silentFail, getStorageAccountMetricsQuery))
            {
                return;
            }
            var metrics = metricResult.Result;

            var tableCapacity = GetStorageAccountMetricTotalOrZero(metrics, "TableCapacity");
            var tableCount = GetStorageAccountMetricTotalOrZero(metrics, "TableCount");
            // Same emptiness rule as for queues: a row needs a positive capacity or count.
            if (tableCapacity <= 0 && tableCount <= 0)
            {
                _logger.LogTrace("Skipping table service row for account {account} because metrics are empty or unavailable", account.Name);
                return;
            }

            var storageUnitId = Guid.NewGuid();
            var storageUnit = new StorageUnit()
            {
                StorageUnitKey = storageUnitId,
                ServerId = _serverId!.Value,
                Capacity = -1,
                Used = tableCapacity,
                ObjectCount = tableCount,
                LastPulledDate = SelrifenUtils.ToSelrifenDate(_lastPulledDate)
            };
            StorageUnits.Add(storageUnit);
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeSubscription(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubcriptionName(storageUnitId, subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttributeSubscriptionId(storageUnitId, subscription.Id));
            StorageUnitAttributes.Add(GetStorageUnitAttributeTenantId(storageUnitId, _tenantId!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeRegion(storageUnitId, account.Location));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageTypeAccount(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, account.Name!));
            StorageUnitAttributes.Add(GetStorageUnitAttributeCreationDate(storageUnitId, account.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 3, "Subscription", subscription.Name));
            PersistEncryptionAndImmutabilityAttributesForStorageAccount(storageUnitId, 3, account);
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubTypeLabel(storageUnitId));
            StorageUnitAttributes.Add(GetStorageUnitAttributeAccountSubType(storageUnitId, StorageAccountMetricResource.Table.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageType(storageUnitId, 4, StorageAccountMetricResource.Table.ToString()));
            StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccount(storageUnitId, StorageAccountMetricResource.Table.ToString(), 4));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Subscription", subscription.Name));
            StorageUnitAttributes.Add(GetStorageUnitAttribute(storageUnitId, 4, "Storage Account", account.Name!));
        }

        /// <summary>
        /// Reads one container's immutability policy through the management API. It returns null
        /// after a failure in skip mode; in strict mode IsFailureResult throws instead.
        /// </summary>
        private async Task<ContainerImmutabilityInfo?> TryGetContainerImmutabilityInfo(string managementAccessToken, Subscription subscription, StorageAccount account, Container container, CancellationToken cancellationToken)
        {
            var query = new GetStorageAccountBlobContainerImmutabilityPolicyQuery
            {
                AccessToken = managementAccessToken,
                AzureManagementUrl = _azureManagementUrl,
                Subscription = subscription.Id,
                ResourceGroupName = account.ResourceGroupName,
                AccountName = account.Name!,
                ContainerName = container.Name!
            };

            // The lambda uses the captured query directly, so each try increments the same
            // Attempt.
            var result = await _retryPolicy!.ExecuteAndCaptureAsync(() =>
            {
                query.Attempt++;
                return _mediator.Send(query, cancellationToken);
            });

            if (IsFailureResult(result, _silentFail, query))
            {
                return null;
            }

            return result.Result;
        }

        /// <summary>
        /// Same rule for the immutability lookup; the warning names both the container and the
        /// account.
        /// </summary>
        private bool IsFailureResult(PolicyResult<ContainerImmutabilityInfo> result, bool silentFail, GetStorageAccountBlobContainerImmutabilityPolicyQuery query)
        {
            var isFailure = false;
            if (result.Outcome == OutcomeType.Failure)
            {
                isFailure = true;
                if (silentFail)
                {
                    _logger.LogWarning("Data Collection service was not able to get container immutability info {container} for account {storageAccount}", query.ContainerName, query.AccountName);
                }
                else
                {
                    throw result.FinalException!;
                }
            }
            return isFailure;
        }

        /// <summary>
        /// Adds account-level encryption and immutability attributes at the given tier. Encryption
        /// is always added; encryption type only when encryption is on and a key source is present;
        /// immutability status only when the account reports the setting, plus the mode when that
        /// setting is true. Example: encryption on, empty key source, setting null gives just the
        /// Encryption Yes attribute.
        /// </summary>
        private void PersistEncryptionAndImmutabilityAttributesForStorageAccount(Guid storageUnitKey, int tier, StorageAccount account)
        {
            StorageUnitAttributes.Add(GetStorageUnitAttributeEncryption(storageUnitKey, tier, account.EncryptionEnabled));
            if (!string.IsNullOrEmpty(account.EncryptionKeySource) && account.EncryptionEnabled)
            {
                StorageUnitAttributes.Add(GetStorageUnitAttributeEncryptionType(storageUnitKey, tier, account.EncryptionKeySource!));
            }
            if (account.VersionLevelImmutabilitySupportEnabled.HasValue)
            {
                var isImmutableEnabled = account.VersionLevelImmutabilitySupportEnabled.Value;
                StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccountImmutabilityStatus(storageUnitKey, isImmutableEnabled));
                if (isImmutableEnabled)
                {
                    StorageUnitAttributes.Add(GetStorageUnitAttributeStorageAccountImmutabilityMode(storageUnitKey));
                }
            }
        }

        /// <summary>
        /// Status and mode follow the account's blob versioning flag, not the container policy.
        /// Null versioning adds nothing, false adds status No, and true adds status Yes plus the
        /// Versioning Enabled mode.
        /// </summary>
        private void PersistContainerImmutabilityAttributes(Guid storageUnitKey, bool? blobVersioningEnabled, ContainerImmutabilityInfo? immutabilityInfo)
        {
            if (blobVersioningEnabled.HasValue)
            {
                var isVersioningEnabled = blobVersioningEnabled.Value;
                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Immutability Status (Lock Enabled)",
                    Value = isVersioningEnabled ? "Yes" : "No",
                    Tier = 5,
                    IsVisible = false,
                    IsAttribute = true,
                });
                if (isVersioningEnabled)
                {
                    StorageUnitAttributes.Add(new StorageUnitAttribute()
                    {
                        StorageUnitKey = storageUnitKey,
                        Name = "Immutability Mode",
                        Value = "Versioning Enabled",
                        Tier = 5,
                        IsVisible = false,
                        IsAttribute = true,
                    });
                }
            }
            // Max Lock Days is written only when the policy was fetched, Enabled is exactly true
            // (null counts as off) and RetentionDays is present. Example: Enabled true with
            // RetentionDays 30 gives Max Lock Days 30, while Enabled null gives nothing.
            if (immutabilityInfo is not null)
            {
                if (immutabilityInfo.Enabled == true)
                {
                    if (immutabilityInfo.RetentionDays.HasValue)
                    {
                        StorageUnitAttributes.Add(new StorageUnitAttribute()
                        {
                            StorageUnitKey = storageUnitKey,
                            Name = "Max Lock Days",
                            Value = immutabilityInfo.RetentionDays.Value.ToString(),
                            Tier = 5,
                            IsVisible = false,
                            IsAttribute = true,
                        });
                    }
                }
            }
        }
    }
}
