/*
 * Collects S3 storage inventory for one server and turns it into storage units with attribute rows
 * for persistence. Handle first calls InitializeLocalPropsAndConfigs, which stores the request,
 * validates connector credentials unless the request is playback, installs static logging and AWS
 * capture hooks, and builds the server and data access services. The bucket list returned by the
 * data access service then feeds two passes, a per-account rollup and one unit per bucket, both
 * writing into shared concurrent bags keyed by freshly generated GUIDs. Finally the server version
 * is set, the bags are inserted, and a collection summary is optionally persisted.
 */
using AwsNative;
using AwsNative.Utils;
using Selrifen.Capture;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.Abstractions.GenericClients;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.AWS.Domain.Entities;
using Selrifen.DataCollection.Connectors.AWS.Infra;
using Selrifen.DataCollection.Connectors.AWS.Infra.Common;
using Selrifen.DataCollection.Connectors.AWS.Infra.Services;
using Selrifen.DataCollection.Connectors.AWS.Infra.Services.Interfaces;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Reflection;

namespace Selrifen.DataCollection.Connectors.AWS;

public class AWSStorageCollectionRequestHandler : IRequestHandler<AWSStorageCollectionRequest>
{
    public AWSStorageCollectionRequestHandler(
        ILogger<AWSStorageCollectionRequestHandler> logger,
        IMediator mediator,
        IConfiguration configuration,
        IClientFactory clientFactory
    )
    {
        _clientFactory = clientFactory;
        _logger = logger;
        _mediator = mediator;
        _configuration = configuration;
        StorageUnits = new ConcurrentBag<StorageUnit>();
        StorageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();
    }

    private readonly IClientFactory _clientFactory;
    private readonly ILogger<AWSStorageCollectionRequestHandler> _logger;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;
    private AWSStorageCollectionRequest _request;
    private IDataAccessService _dataAccessService;
    private ServerService _serverService;

    /// <summary>
    /// Read once during initialization and stamped, through ToSelrifenDate, onto every storage unit
    /// created in this run.
    /// </summary>
    private DateTime _lastPulledDate;

    private Plugin _connector;

    /// <summary>
    /// Copied from the request and written as ServerId on every unit, account and bucket alike.
    /// </summary>
    private int _serverId;

    /// <summary>
    /// Filled by Handle from the access-type branch; both metric passes read it and return early
    /// when it is null or empty, so an empty inventory adds no units before the insert.
    /// </summary>
    private List<S3BucketStorageData> _s3BucketsResponse;

    /// <summary>
    /// Each StorageUnit added here is tied to its attribute rows in the second bag only through the
    /// shared StorageUnitKey GUID passed to ParseHelper.AddStorageUnitAttributes.
    /// </summary>
    private readonly ConcurrentBag<StorageUnit> StorageUnits;
    private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;

    public async Task Handle(AWSStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Starting AWS handler");

            // Must run before the switch, because it sets _connector and _dataAccessService, which
            // are null until then.
            await InitializeLocalPropsAndConfigs(request, cancellationToken);

            // IAM_USER and any unrecognized type share the IAM user path. Outside playback an
            // unrecognized type has already thrown in CheckServerProperties, so only a playback
            // request can reach default with another value. Both delegated admin types use the
            // role-based collection.
            switch (_connector.AccessType)
            {
                case ACCESS_TYPE.IAM_USER:
                default:
                    _s3BucketsResponse = await _dataAccessService.CollectMediaInventoryByIamUser();
                    break;
                case ACCESS_TYPE.IAM_ROLE:
                case ACCESS_TYPE.DELEGATED_ADMIN:
                case ACCESS_TYPE.DELEGATED_ADMIN_ROLE_BASED:
                    _s3BucketsResponse = await _dataAccessService.CollectMediaInventoryByIamRole();
                    break;
            }

            // Both metric passes are synchronous and log rather than rethrow ordinary errors, so a
            // failure in one still lets the other run and the insert below proceeds with whatever
            // units were added; only cancellation escapes to the catch here.
            GetMetricsForAWSAccount(cancellationToken);
            GetMetricsForS3Buckets(cancellationToken);
            await _serverService.SetServerVersion(_dataAccessService, cancellationToken);
            // Runs after both passes so the bags hold every account and bucket unit before
            // insertion.
            await _serverService.InsertStorageUnitsAndAttributes(StorageUnits, StorageUnitAttributes, cancellationToken);

            // The summary and its resources are persisted only when the connector option is Yes;
            // otherwise the run ends after the insert.
            if (_connector.CreateDataCollectionSummary == YesNoSelection.Yes)
            {
                await _serverService.PersistDataCollectionSummaryAndResources(_dataAccessService, cancellationToken);
            }
        }
        catch (Exception e)
        {
            // Logs and rethrows with the original stack, so the caller still sees credential
            // validation errors, cancellation and collection failures.
            _logger.LogError(e, "Error While Trying to execute AWS handler.");
            throw;
        }
    }

    /// <summary>
    /// Rolls buckets up into one storage unit per account. Example: buckets of 100 and 50 bytes
    /// with 5 and 2 objects in account 111, in two regions, give one unit with Used 150,
    /// ObjectCount 7, Bucket Count 2 and a comma-joined region list; buckets with a blank or
    /// missing account id, and null entries, all fall into a single Unknown group.
    /// </summary>
    private void GetMetricsForAWSAccount(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (_s3BucketsResponse == null || _s3BucketsResponse.Count == 0)
                return;

            var bucketsByAccount = _s3BucketsResponse
                .GroupBy(b => !string.IsNullOrWhiteSpace(b?.AccountId) ? b.AccountId : "Unknown")
                .ToList();

            foreach (var accountGroup in bucketsByAccount)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var accountId = accountGroup.Key;

                // Null buckets or null sizes count as 0 here, though each null entry still adds
                // one to bucketCount.
                var usedBytes = accountGroup.Sum(b => b?.Size ?? 0);
                var objectCount = accountGroup.Sum(b => b?.ObjectCount ?? 0);
                var bucketCount = accountGroup.Count();

                // Blank regions are skipped and Distinct keeps first-seen order, so the joined
                // list follows bucket order within the group.
                var regions = string.Join(
                    ", ",
                    accountGroup.Select(b => b?.Region)
                                .Where(s => !string.IsNullOrWhiteSpace(s))
                                .Distinct());

                // Takes the first non-blank account name in the group; null if none has one.
                var accountAlias = accountGroup
                    .Select(b => b?.AccountName)
                    .FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));

                // The Unknown group gets a fixed label; otherwise the alias is used, and the raw
                // account id only when no alias was found.
                var storageNameFallback =
                    accountId == "Unknown" ? "AWS Account (Unknown)" :
                    !string.IsNullOrWhiteSpace(accountAlias) ? accountAlias :
                    accountId;  // fallback to AccountId if alias missing

                var capacityBytes = usedBytes;
                // -1 is written to Capacity and to the Free attribute, while Used takes the summed
                // size.
                long free = -1;

                var storageUnitGuid = Guid.NewGuid();

                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitGuid,
                    ServerId = _serverId,

                    Capacity = free,
                    Used = capacityBytes,
                    ObjectCount = objectCount,

                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                // Tuple order is name, value, IsRequired, IsVisible; Storage Name is required but
                // hidden.
                var attrs = new List<(string, string, bool, bool)>
                {
                    ("Storage Type", " AWS Account", IsRequired: true, IsVisible: true),
                    ("Storage Name", storageNameFallback, IsRequired: true, IsVisible: false),
                    ("Free", free.ToString(), false, IsVisible: true),
                    ("Account Id", accountId, false, IsVisible: true),
                    ("Region", regions, false, IsVisible: true),
                    ("Bucket Count", bucketCount.ToString(), false, IsVisible: true)
                };

                // Uses this unit's GUID so the rows attach to the unit added above, with
                // StorageType.PhysicalDisk as the type code.
                ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, storageUnitGuid, (int)StorageType.PhysicalDisk, attrs);
            }

            _logger.LogInformation("AWS Account Metrics Collected (per account rollup).");
        }
        catch (OperationCanceledException)
        {
            _logger.LogWarning("AWS Account Metrics collection canceled.");
            throw;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error While Trying to Collect AWS Account Metrics.");
        }
    }

    /// <summary>
    /// Adds one storage unit per bucket, in list order. Unlike the account rollup, a missing object
    /// count becomes -1 rather than 0, and a null bucket entry still produces a unit with an empty
    /// name.
    /// </summary>
    private void GetMetricsForS3Buckets(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (_s3BucketsResponse == null || _s3BucketsResponse.Count == 0)
            {
                return;
            }

            foreach (var bucket in _s3BucketsResponse)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var storageUnitGuid = Guid.NewGuid();
                var name = bucket?.BucketName ?? string.Empty;

                // A missing size counts as 0 used; capacity and free are always -1 for buckets.
                var used = bucket?.Size ?? 0;
                var capacity = -1;
                var free = -1;
                var objectCount = bucket?.ObjectCount ?? -1;

                // A null, empty or whitespace encryption type is reported as Unknown.
                var encryption = string.IsNullOrWhiteSpace(bucket?.EncryptionType)
                    ? "Unknown"
                    : bucket.EncryptionType;

                // A missing lock state is treated as Disabled. Status is No for Disabled or
                // Unknown in any casing and Yes for any other value, while the mode attribute
                // carries the raw string unchanged, so a value of Enabled gives status Yes and
                // mode Enabled.
                var objectLock = bucket?.ObjectLock ?? "Disabled";
                var immutabilityStatus = objectLock.Equals("Disabled", StringComparison.OrdinalIgnoreCase) ||
                                         string.Equals(objectLock, "Unknown", StringComparison.OrdinalIgnoreCase)
                    ? "No"
                    : "Yes";

                var immutabilityMode = objectLock;

                // Create Storage Unit
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitGuid,
                    ServerId = _serverId,
                    Capacity = capacity,
                    Used = used,
                    ObjectCount = objectCount,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                // Creation Date is formatted year-month-day and falls back to empty only when the
                // bucket itself is null.
                var attributes = new List<(string name, string value, bool IsRequired, bool IsVisible)>
                {
                    ("Storage Name",            name,                                      true, false),
                    ("Storage Type",            "S3 Bucket",                               true, true),
                    ("Account Id",              bucket?.AccountId ?? string.Empty,         false, true),
                    ("Account Name/Alias",      bucket?.AccountName ?? string.Empty,       false, true),
                    ("Region",                  bucket?.Region ?? string.Empty,            false, true),
                    ("Creation Date",           bucket?.BucketCreationDate.ToString("yyyy-MM-dd") ?? string.Empty,          false, true),
                    ("Free",                    free.ToString(),                           false, true),
                    ("Encryption",              encryption,                                false, true),
                    ("Immutability Status (Lock Enabled)", immutabilityStatus,             false, true),
                    ("Immutability Mode",       immutabilityMode,                          false, true)
                };

                // Same GUID as the unit above, with StorageType.ObjectStorage as the type code.
                ParseHelper.AddStorageUnitAttributes(
                    StorageUnitAttributes,
                    storageUnitGuid,
                    (int)StorageType.ObjectStorage,
                    attributes
                );
            }

            _logger.LogInformation("S3 Buckets Metrics Collected");
        }
        catch (OperationCanceledException)
        {
            _logger.LogWarning("S3 Buckets Metrics collection canceled.");
            throw;
        }
        catch (Exception e)
        {
            // Ordinary errors are logged as warnings and swallowed; units for earlier buckets stay
            // in the bags and are still inserted.
            _logger.LogWarning(e, "Error while trying to collect S3 Buckets metrics.");
        }
    }

    /// <summary>
    /// Order matters: _request and _connector must be set before CheckServerProperties reads them,
    /// so missing credentials throw before any hook or service is created, and the hooks are
    /// installed before the data access service is constructed.
    /// </summary>
    private async Task InitializeLocalPropsAndConfigs(AWSStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        _request = request;
        // set server id (for further use)
        _serverId = request.ServerId;
        // set connector object from Request
        _connector = request.Connector;
        CheckServerProperties();

        ConfigureManagedLoggerFallback();
        ConfigureAWSCaptureUtilityOverride(_clientFactory);
        _serverService = new ServerService(_mediator, _logger);
        // This date becomes LastPulledDate on every unit built in this run.
        _lastPulledDate = await _serverService.SetLastSuccesfulStorageUpdate();
        _dataAccessService = new DataAccessService(_connector, request, cancellationToken);
    }


    /// <summary>
    /// Replaces the static sync and async hooks on AWSCaptureUtility with closures that route each
    /// captured operation through the one generic client created here; because the hooks are
    /// static, every handler run overwrites those set by the previous run. Each call resolves
    /// OverrideBridge's generic method by reflection and closes it over responseType, since that
    /// type is known only as a runtime Type value.
    /// </summary>
    private static void ConfigureAWSCaptureUtilityOverride(IClientFactory clientFactory)
    {
        IGenericClient client = clientFactory.CreateGenericClient(true);

        // SYNC override
        AWSCaptureUtility.OverrideSync = (operation, resourceTag, swallow, defaultWrapper, responseType) =>
        {
            // Build a closed generic method for ExecuteSync<T>(…)
            var miOpen = typeof(OverrideBridge).GetMethod(nameof(OverrideBridge.ExecuteSync),
                BindingFlags.Public | BindingFlags.Static);

            var miClosed = miOpen.MakeGenericMethod(responseType);

            try
            {
                // Execute and return typed result as object
                var result = miClosed.Invoke(null, new object[] { client, operation, resourceTag, swallow, defaultWrapper });
                return result; // already typed as responseType behind an object
            }
            catch (TargetInvocationException tie)
            {
                // Unwrap to keep the original exception type/stack
                throw tie.InnerException ?? tie;
            }
        };

        // ASYNC override
        AWSCaptureUtility.OverrideAsync = async (operation, resourceTag, swallow, defaultWrapper, responseType) =>
        {
            var miOpen = typeof(OverrideBridge).GetMethod(nameof(OverrideBridge.ExecuteAsync),
                BindingFlags.Public | BindingFlags.Static);

            var miClosed = miOpen.MakeGenericMethod(responseType);

            try
            {
                // ExecuteAsync<T>(…) returns Task<T>; we need to await and return object
                var task = (Task)miClosed.Invoke(null, new object[] { client, operation, resourceTag, swallow, defaultWrapper })!;
                // Awaiting the non-generic Task surfaces a failure raised inside
                // OverrideBridge.ExecuteAsync directly, since an async method stores its exception
                // in the task; the catch below handles only what Invoke itself throws.
                await task.ConfigureAwait(false);

                // Reflection to extract Task<T>.Result as object
                var resultProperty = task.GetType().GetProperty("Result");
                // Task<T>.Result is read by reflection because T is not known at compile time; the
                // task has already completed, so this does not block.
                var result = resultProperty!.GetValue(task);

                return result; // object of responseType under the hood
            }
            catch (TargetInvocationException tie)
            {
                throw tie.InnerException ?? tie;
            }
        };
    }

    /// <summary>
    /// The writer is installed on a static logger and the lambda captures this handler, so managed
    /// API messages go to this instance's _logger with their level converted by
    /// MapManagedLevelToLogLevel.
    /// </summary>
    private void ConfigureManagedLoggerFallback()
    {
        // Route messages written by the managed API logger through _logger.
        Selrifen.ManagedAPI.Logger.SetFallbackWriter((level, message) =>
        {
            _logger.Log(MapManagedLevelToLogLevel(level), message);
        });
    }

    /// <summary>
    /// Checks run from Error down to Trace and each accepts either the raw value or the value with
    /// bit 0x10000000 cleared, so 0x10000002 maps to Warning and 0x10 to Debug, while an unmatched
    /// value such as 0x4 returns Information.
    /// </summary>
    internal static Microsoft.Extensions.Logging.LogLevel MapManagedLevelToLogLevel(int legacyLevel)
    {
        const int Error = 0x00000001;
        const int Warning = 0x00000002;
        const int Information = 0x00000003;
        const int Debug = 0x00000010;
        const int Trace = 0x0000007F;

        // Strip the trace bit (0x10000000) so both forms of a level hit the same branch.
        int level = legacyLevel & ~0x10000000;

        if (legacyLevel == Error || level == Error) return Microsoft.Extensions.Logging.LogLevel.Error;
        if (legacyLevel == Warning || level == Warning) return Microsoft.Extensions.Logging.LogLevel.Warning;
        if (legacyLevel == Information || level == Information) return Microsoft.Extensions.Logging.LogLevel.Information;
        if (legacyLevel == Debug || level == Debug) return Microsoft.Extensions.Logging.LogLevel.Debug;
        if (legacyLevel == Trace || level == Trace) return Microsoft.Extensions.Logging.LogLevel.Trace;

        // Anything unrecognized defaults to Information so the message still surfaces.
        return Microsoft.Extensions.Logging.LogLevel.Information;
    }

    /// <summary>
    /// Skipped entirely for playback requests, so recorded runs need no credentials; otherwise each
    /// access type requires its own connector properties and an unknown type throws
    /// InvalidOperationException.
    /// </summary>
    private void CheckServerProperties()
    {
        if (!_request.IsPlayback())
        {
            switch (_connector.AccessType)
            {
                case ACCESS_TYPE.IAM_USER:
                    CheckServerPropertiesForIamUser();
                    break;
                case ACCESS_TYPE.IAM_ROLE:
                    CheckServerPropertiesForIamRole();
                    break;
                case ACCESS_TYPE.DELEGATED_ADMIN:
                    CheckServerPropertiesForDelegatedAdmin();
                    break;
                case ACCESS_TYPE.DELEGATED_ADMIN_ROLE_BASED:
                    CheckServerPropertiesForDelegatedAdminRoleBased();
                    break;
                default:
                    throw new InvalidOperationException($"Unknown access type: {_connector.AccessType}");
            }
        }
    }

    /// <summary>
    /// IAM user access needs both key parts; a null or empty one fails with CollectBackupException
    /// naming the property.
    /// </summary>
    private void CheckServerPropertiesForIamUser()
    {
        if (string.IsNullOrEmpty(_connector.AccessKeyID))
            throw new CollectBackupException("'Access key ID' server property is empty");

        if (string.IsNullOrEmpty(_connector.SecretAccessKey))
            throw new CollectBackupException("'Secret access key' server property is empty");
    }

    /// <summary>
    /// Role access needs only the policy ARN.
    /// </summary>
    private void CheckServerPropertiesForIamRole()
    {
        if (string.IsNullOrEmpty(_connector.PolicyArn))
            throw new CollectBackupException("'Policy ARN' server property is empty");
    }

    /// <summary>
    /// Delegated admin needs the key pair plus the organization or OU list and the access role
    /// name, checked in that order so the first missing one is reported.
    /// </summary>
    private void CheckServerPropertiesForDelegatedAdmin()
    {
        if (string.IsNullOrEmpty(_connector.AccessKeyID))
            throw new CollectBackupException("'Access key ID' server property is empty");

        if (string.IsNullOrEmpty(_connector.SecretAccessKey))
            throw new CollectBackupException("'Secret access key' server property is empty");

        if (string.IsNullOrEmpty(_connector.OrganizationOrOUs))
            throw new CollectBackupException("'Organization or OU list' server property is empty");

        if (string.IsNullOrEmpty(_connector.OrganizationAccessRole))
            throw new CollectBackupException("'Organization Account Access Role Name' server property is empty");
    }

    /// <summary>
    /// Role-based delegated admin drops the key pair but still needs the organization scope and the
    /// access role name.
    /// </summary>
    private void CheckServerPropertiesForDelegatedAdminRoleBased()
    {
        if (string.IsNullOrEmpty(_connector.OrganizationOrOUs))
            throw new CollectBackupException("'Organization or OU list' server property is empty");

        if (string.IsNullOrEmpty(_connector.OrganizationAccessRole))
            throw new CollectBackupException("'Organization Account Access Role Name' server property is empty");
    }
}
