/*
 * Collects storage metrics from a NetApp cluster for one server and hands them to a server service
 * for storage. Handle first builds the services and the concurrency limit, then runs all API reads
 * together so they fill the response fields. After that it turns those responses into StorageUnit
 * rows plus named attribute rows for the cluster, the aggregates, the root aggregates and the
 * volumes. A fresh Guid ties each unit to its attributes. Finally it records the software version
 * and inserts both bags in one call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Infra;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Common;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Services;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Services.Interfaces;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;

namespace Selrifen.DataCollection.Connectors.NetApp;

/// <summary>
/// Keeps per-run state in instance fields, so Handle's steps depend on each other through those
/// fields rather than through parameters and return values.
/// </summary>
public class NetAppStorageCollectionRequestHandler : IRequestHandler<NetAppStorageCollectionRequest>
{
    #region Configurations
    private readonly ILogger<NetAppStorageCollectionRequestHandler> _logger;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;
    private IDataAccessService _dataAccessService;
    #endregion

    #region Local Props
    private ServerService _serverService;
    private DateTime _lastPulledDate;
    private global::NetApp.NetAppPlugin _connector;
    private int _serverId;
    private string _apiUrl;
    private ClusterResponse _clusterResponse;
    private ClusterStorageResponse _clusterStorageResponse;
    private ClusterNodesResponse _clusterNodesResponse;
    private AggregateStorageResponse _aggregateStorageResponse;
    /// <summary>
    /// Created in the constructor, so it is never null, unlike the other response fields that stay
    /// null when a call returns nothing.
    /// </summary>
    private List<AggregateStorageRecord> _rootAggregateStorageResponse;
    private SoftwareVersionResponse _softwareVersionResponse;
    private VolumeStorageResponse _volumeStorageResponse;
    #endregion

    #region Collections
    /// <summary>
    /// Every metrics method adds to these bags, and the whole content is inserted at the end of
    /// Handle.
    /// </summary>
    private readonly ConcurrentBag<StorageUnit> StorageUnits;
    private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;
    private SemaphoreSlim _sharedSemaphore;
    #endregion

    public NetAppStorageCollectionRequestHandler(ILogger<NetAppStorageCollectionRequestHandler> logger, IMediator mediator,
        IConfiguration configuration)
    {
        _logger = logger;
        _mediator = mediator;
        _configuration = configuration;
        _rootAggregateStorageResponse = new List<AggregateStorageRecord>();
        StorageUnits = new ConcurrentBag<StorageUnit>();
        StorageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();
    }

    /// <summary>
    /// The order matters: InitializeLocalPropsAndConfigs creates _serverService, _dataAccessService
    /// and _sharedSemaphore, and ExecuteAPIRequestsInParallel fills the response fields that the
    /// four metrics methods read. The metrics methods catch their own errors, so one failed section
    /// does not stop the others. A failure in setup, the API step, SetServerVersion or the insert
    /// is logged here and rethrown.
    /// </summary>
    public async Task Handle(NetAppStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Starting NetApp handler");
            await InitializeLocalPropsAndConfigs(request, cancellationToken);
            await ExecuteAPIRequestsInParallel(cancellationToken);
            // These four calls run one after another after every API task has finished, so they
            // never race on the response fields.
            GetMetricsForCluster(cancellationToken);
            GetMetricsForAggregates(cancellationToken);
            GetMetricsForRootAggregates(cancellationToken);
            GetMetricsForVolumes(cancellationToken);
            await _serverService.SetServerVersion(_softwareVersionResponse, cancellationToken);
            await _serverService.InsertStorageUnitsAndAttributes(StorageUnits, StorageUnitAttributes, cancellationToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error While Trying to execute NetApp handler.");
            throw;
        }
    }
    
    /// <summary>
    /// Builds exactly one StorageUnit for the whole cluster, with the attribute set passed to
    /// ParseHelper.AddStorageUnitAttributes using 1. A cancellation raised inside the try is caught
    /// and logged like any other error.
    /// </summary>
    private void GetMetricsForCluster(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            var uniquedId = Guid.NewGuid();
            var clusterName = _clusterResponse?.Name ?? string.Empty;
            // Models are deduplicated, empties are removed, and the rest are joined with ", ". For
            // example, node models "A", "A", "B" and null give "A, B". With no node records the
            // result is an empty string.
            var modelName = string.Join(", ",
                _clusterNodesResponse?.Records?.Select(node => node.Model)
                    .Distinct()
                    .Where(model => !string.IsNullOrEmpty(model)) ?? Enumerable.Empty<string>());

            var version = _softwareVersionResponse?.Version ?? string.Empty;

            var serialNumber = string.Join(", ",
                _clusterNodesResponse?.Records?.Select(node => node.SerialNumber)
                    .Distinct()
                    .Where(serial => !string.IsNullOrEmpty(serial)) ?? Enumerable.Empty<string>());

            // The local names are crossed here and again in the initializer below. The net effect
            // is that the unit's Capacity comes from BlockStorage.Size and its Used from
            // BlockStorage.Used.
            var capacity = _clusterStorageResponse?.BlockStorage?.Used ?? 0;
            var used = _clusterStorageResponse?.BlockStorage?.Size ?? 0;
            var free = _clusterStorageResponse?.BlockStorage?.Available ?? 0;
            var logicalUsed = _clusterStorageResponse?.Efficiency?.LogicalUsed ?? 0;
            var savings = _clusterStorageResponse?.Efficiency?.Savings ?? 0;
            // There is no floor here, unlike the aggregate path. For example, LogicalUsed 1000
            // with Savings 400 gives 600, and with no efficiency data both default to 0 and
            // Post-Comp is 0.
            var postComp = logicalUsed - savings;
            var ratio = _clusterStorageResponse?.Efficiency?.Ratio?.Round(2) ?? 0;

            // Cluster units carry ObjectCount -1 because no object count is read for the cluster.
            StorageUnits.Add(new StorageUnit
            {
                StorageUnitKey = uniquedId,
                ServerId = _serverId,
                Capacity = used,
                Used = capacity,
                ObjectCount = -1,
                LastPulledDate = _lastPulledDate.ToSelrifenDate()
            });

            var storageUnitAttributesSet = new List<(string attribute, string value, bool isSearchable, bool isVisible)>()
            {
                new("Storage Type", "Cluster", true, true),
                new("Storage Name", clusterName, true, false),
                new("Free", free.ToString(), false, true),
                new("Pre-Comp", logicalUsed.ToString(), false, true),
                new("Post-Comp", postComp.ToString(), false, true),
                new("Comp Ratio", ratio.ToString(), false, true),
                new("Software Version", version, false, true),
                new("Model", modelName, false, true),
                new("Serial Number", serialNumber, false, true)
            };
            ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, uniquedId, 1, storageUnitAttributesSet);
            _logger.LogInformation("Cluster Metrics Collected");
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Error While Trying to Collect Cluster Metrics.");
        }
    }

    /// <summary>
    /// Shared by the aggregate and root aggregate paths, which differ only in the storage type
    /// label and the root filter. Each aggregate gets its own Guid and is passed to
    /// AddStorageUnitAttributes with 2.
    /// </summary>
    private void ProcessAggregateMetrics(IEnumerable<AggregateStorageRecord> aggregates,
        string storageType, CancellationToken cancellationToken, bool isRootCheck = false)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            // An empty or null sequence returns before the success log line, so nothing is logged
            // for that type.
            if (aggregates == null || !aggregates.Any()) return;
            // With isRootCheck set, only records whose Root is exactly true pass. A fetched detail
            // record with Root false or null yields no unit.
            var selectAggregates = isRootCheck ? aggregates.Where(record => record?.Root == true) : aggregates;
            foreach (var aggregate in selectAggregates)
            {
                var uniquedId = Guid.NewGuid();
                var clusterName = _clusterResponse?.Name ?? string.Empty;
                var storageName = aggregate?.Name ?? string.Empty;
                var capacity = aggregate?.Space?.BlockStorage?.Size ?? 0;
                var used = aggregate?.Space?.BlockStorage?.Used ?? 0;
                var free = aggregate?.Space?.BlockStorage?.Available ?? 0;
                var logicalUsed = aggregate?.Space?.Efficiency?.LogicalUsed ?? 0;
                var savings = aggregate?.Space?.Efficiency?.Savings ?? 0;
                var postComp = logicalUsed - savings;
                // Falls back to the used block size when the computed value is zero or negative.
                // For example, no efficiency data gives 0 - 0 = 0, so Post-Comp becomes Used.
                if (postComp <= 0) postComp = used;
                var ratio = aggregate?.Space?.Efficiency?.Ratio?.Round(2) ?? 0;
                // "Yes" when either drive protection or software encryption is reported true;
                // missing data gives "No".
                var hardwareEncryptionEnabled = aggregate?.DataEncryption?.DriveProtectionEnabled == true ||
                                                aggregate?.DataEncryption?.SoftwareEncryptionEnabled == true
                    ? "Yes"
                    : "No";
                var immutabilityMode = aggregate?.SnaplockType ?? string.Empty;
                // Only the literal "non_snaplock" maps to "No". Any other value, including the
                // empty string used when SnaplockType is missing, maps to "Yes".
                var immutabilityStatus = immutabilityMode.Equals("non_snaplock") ? "No" : "Yes";
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = uniquedId,
                    ServerId = _serverId,
                    Capacity = capacity,
                    Used = used,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                var storageUnitAttributesSet = new List<(string attribute, string value, bool isSearchable, bool isVisible)>()
                {
                    new("Cluster", clusterName, false, true),
                    new("Storage Name", storageName, true, false),
                    new("Storage Type", storageType, true, true),
                    new("Free", free.ToString(), false, true),
                    new("Pre-Comp", logicalUsed.ToString(), false, true),
                    new("Post-Comp", postComp.ToString(), false, true),
                    new("Comp Ratio", ratio.ToString(), false, true),
                    new("Encryption", hardwareEncryptionEnabled, false, true),
                    new("Immutability Status (Lock Enabled)", immutabilityStatus, false, true),
                    new("Immutability Mode", immutabilityMode, false, true),
                };
                ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, uniquedId, 2,
                    storageUnitAttributesSet);
            }
            _logger.LogInformation($"{storageType} Metrics Collected");
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, $"Error While Trying to Collect {storageType} Metrics.");
        }
    }

    private void GetMetricsForAggregates(CancellationToken cancellationToken)
    {
        var aggregates = _aggregateStorageResponse?.Records;
        // Null records become an empty sequence, which ProcessAggregateMetrics then returns on
        // early.
        ProcessAggregateMetrics(aggregates ?? Enumerable.Empty<AggregateStorageRecord>(), "Aggregate", cancellationToken);
    }

    private void GetMetricsForRootAggregates(CancellationToken cancellationToken)
    {
        var aggregates = _rootAggregateStorageResponse;
        // This list holds only the detail records fetched by id in ExecuteAPIRequestsInParallel.
        ProcessAggregateMetrics(aggregates ?? Enumerable.Empty<AggregateStorageRecord>(), "Root Aggregate", cancellationToken, true);
    }

    /// <summary>
    /// Builds one StorageUnit per volume record, with the widest attribute set, and passes it to
    /// AddStorageUnitAttributes with 2. Any exception stops the loop and keeps the units already
    /// added.
    /// </summary>
    private void GetMetricsForVolumes(CancellationToken cancellationToken)
    {
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Null or empty records skip the whole section, including the success log line.
            if (_volumeStorageResponse?.Records == null || _volumeStorageResponse?.Records?.Count == 0) return;
            foreach (var volume in _volumeStorageResponse.Records)
            {
                var uniquedId = Guid.NewGuid();
                var clusterName = _clusterResponse?.Name ?? string.Empty;
                var storageName = volume?.Name ?? string.Empty;
                var capacity = volume?.Space?.Size ?? 0;
                var used = volume?.Space?.Used ?? 0;
                var free = volume?.Space?.Available ?? 0;
                var logicalUsed = volume?.Space?.LogicalSpace?.Used ?? 0;
                var spaceSavingsTotal = volume?.Efficiency?.SpaceSavings?.Total ?? 0;
                // Post-Comp subtracts the total space savings from the logical used space. That
                // result and the logical used value are handed to ParseHelper.GetRatio for the
                // ratio.
                var postComp = logicalUsed - spaceSavingsTotal;
                var ratio = ParseHelper.GetRatio(logicalUsed, postComp);
                var encryption = volume?.Encryption?.Enabled == true ? "Yes" : "No";
                var immutabilityMode = volume?.Snaplock?.Type ?? string.Empty;
                var immutabilityStatus = immutabilityMode.Equals("non_snaplock") ? "No" : "Yes";
                // The SnapLock retention maximum and minimum are passed to Iso8601DurationParser,
                // and the returned strings go straight into the attribute values.
                var maxLockDays = ParseHelper.Iso8601DurationParser.GetDurationInDays(volume?.Snaplock?.Retention?.Maximum);
                var minLockDays = ParseHelper.Iso8601DurationParser.GetDurationInDays(volume?.Snaplock?.Retention?.Minimum);
                // Falls back to -1 when the file usage is missing, the same value cluster and
                // aggregate units always carry.
                var objectCount = volume?.Files?.Used ?? -1;
                var isThinProvisioned = volume?.Space?.IsThinProvisioned == true ? "Yes" : "No";
                var logicalUsedCapacity = volume?.Space?.LogicalSpace?.Used ?? 0;
                var snapshotReservedUsed = volume?.Space?.Snapshot?.Used ?? 0;
                var snapshotReserve = volume?.Space?.Snapshot?.ReserveSize ?? 0;
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = uniquedId,
                    ServerId = _serverId,
                    Capacity = capacity,
                    Used = used,
                    ObjectCount = objectCount,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                var storageUnitAttributesSet = new List<(string attribute, string value, bool isSearchable, bool isVisible)>(){
                        new("Cluster", clusterName, false, true),
                        new("Storage Name", storageName, true, false),
                        new("Storage Type", "Volume", true, true),
                        new("Free", free.ToString(), false, true),
                        new("Pre-Comp", logicalUsed.ToString(), false, true),
                        new("Post-Comp", postComp.ToString(), false, true),
                        new("Comp Ratio", ratio.ToString(), false, true),
                        new("Encryption", encryption, false, true),
                        new("Immutability Status (Lock Enabled)", immutabilityStatus, false, true),
                        new("Immutability Mode", immutabilityMode, false, true),
                        new("Max Lock Days", maxLockDays, false, true),
                        new("Min Lock Days", minLockDays, false, true),
                        new("Thin Provision", isThinProvisioned, false, true),
                        new("Logical Used Capacity", logicalUsedCapacity.ToString(), false, true),
                        new("Snapshot Reserve Used Capacity", snapshotReservedUsed.ToString(), false, true),
                        new("Snapshot Reserve Total Capacity", snapshotReserve.ToString(), false, true),
                };
                // The Storage Virtual Machine attribute is appended only when the volume has an
                // Svm with a non-empty name. It is the only volume attribute that is optional, and
                // it is both searchable and visible.
                if (volume?.Svm is not null)
                {
                    if(!string.IsNullOrEmpty(volume?.Svm?.Name))
                        storageUnitAttributesSet.Add(new ("Storage Virtual Machine", volume?.Svm?.Name!, true, true));
                }
                ParseHelper.AddStorageUnitAttributes(StorageUnitAttributes, uniquedId, 2, storageUnitAttributesSet);
            }
            _logger.LogInformation("Volumes Metrics Collected");
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Error While Trying to Collect Volumes Metrics.");
        }
    }

    /// <summary>
    /// Must run before any other step, because it creates the services and semaphore the later
    /// steps use.
    /// </summary>
    private async Task InitializeLocalPropsAndConfigs(NetAppStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        _serverService = new (_mediator, _logger);
        // This date is stamped, converted with ToSelrifenDate, on every StorageUnit built in this
        // run.
        _lastPulledDate = await _serverService.SetLastSuccesfulStorageUpdate();
        _serverId = request.ServerId;
        _connector = request.Connector;
        _apiUrl = HttpHelper.PrepareApiUrl(_connector);
        _dataAccessService = new DataAccessService(_connector, _apiUrl, request, _mediator, _logger);
        // A configured ApiMaxParallelism of zero, a negative value or a missing connector falls
        // back to a count of 4.
        _sharedSemaphore = new SemaphoreSlim(_connector?.ApiMaxParallelism > 0 ? _connector.ApiMaxParallelism : 4);
    }

    /// <summary>
    /// Each lambda writes its result into its own field, so the tasks don't share output, except
    /// the root aggregate task, which is the only one adding to _rootAggregateStorageResponse. The
    /// list of seven task factories and the shared semaphore are handed to
    /// WhenAllWithMaxDegreeOfParallelism. Any exception from it propagates to Handle and is
    /// rethrown.
    /// </summary>
    private async Task ExecuteAPIRequestsInParallel(CancellationToken cancellationToken)
    {
        await new List<Func<Task>>()
        {
            new (async () => _clusterResponse = await _dataAccessService.GetCluster(cancellationToken)),
            new (async () => _clusterStorageResponse = await _dataAccessService.GetClusterStorage(cancellationToken)),
            new (async () => _aggregateStorageResponse = await _dataAccessService.GetAggregateStorage(cancellationToken)),
            new (async () =>
            {
                var rootAggregateIds = _connector?.RootAggregates ?? string.Empty;
                // Root aggregate ids are configured as one string per line. For example, "a1\r\n
                // a2 \n" splits into "a1" and " a2 ", which trim to "a1" and "a2".
                var rootAggregateIdList = rootAggregateIds.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var id in rootAggregateIdList)
                {
                    var trimmedId = id?.Trim() ?? string.Empty;
                    if (!string.IsNullOrEmpty(trimmedId))
                    {
                        // Ids are fetched one after another inside this single task, so this
                        // task's share of the parallelism is one request at a time.
                        var result = await _dataAccessService.GetAggregateStorageDetail(trimmedId, cancellationToken);
                        // A missing aggregate is logged with the untrimmed id and skipped, so the
                        // other ids are still collected.
                        if (result == null)
                        {
                            _logger.LogInformation("Cannot Find Root Aggregate {0}.", id);
                            continue;
                        }
                        _rootAggregateStorageResponse.Add(result);
                    }
                }
            }),
            new (async () => _softwareVersionResponse = await _dataAccessService.GetSoftwareVersion(cancellationToken)),
            new (async () => _volumeStorageResponse = await _dataAccessService.GetVolumeStorage(cancellationToken)),
            new (async () => _clusterNodesResponse = await _dataAccessService.GetClusterNodes(cancellationToken)),
        }.WhenAllWithMaxDegreeOfParallelism(_sharedSemaphore);
    }
}
