/*
 * Collects storage capacity and usage from a PowerScale OneFS cluster over its REST API and turns
 * the results into storage units with attribute rows. Handle builds a retry policy, resolves the
 * endpoint and API version, then fetches the cluster config, storage pools and share configs one
 * after another, because the collectors that follow read those cached responses. Cluster, node and
 * share collectors then run concurrently. Each adds to two shared concurrent bags, with rows
 * linked by a fresh GUID per unit. The bags are written out last through MediatR commands. Every
 * cluster call goes through one retry wrapper, which refreshes a shared auth session under a
 * semaphore.
 */
#region Using Directives

using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Common;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Consts;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Retry;
using PowerScaleOneFS;
using PowerScaleOneFS.Common;
using PowerScaleOneFS.Dto;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PlatformLatestVersionResponse = Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.PlatformLatestVersionResponse;

#endregion

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS;

/// <summary>
/// Per-run state lives in fields: connection settings set by InitializeLocalPropsAndConfigs, cached
/// config responses read by the collectors, and the two bags the collectors fill.
/// PrepareRetryPolicy and InitializeLocalPropsAndConfigs must run before any request helper, which
/// otherwise throws InvalidOperationException.
/// </summary>
public class PowerScaleOneFSStorageCollectionRestApiRequestHandler : IRequestHandler<PowerScaleOneFSStorageCollectionRestApiRequest>
{
    private readonly ILogger<PowerScaleOneFSStorageCollectionRestApiRequestHandler> _logger;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;

    /// <summary>
    /// UTC midnight of the run day, set during initialisation and stamped onto every StorageUnit
    /// created in this run.
    /// </summary>
    private DateTime _lastPulledDate;
    private AsyncRetryPolicy? _retryPolicy;
    /// <summary>
    /// Shared auth session attached to every request. GetTokenAsync replaces it, and the retry
    /// policy sets it to null after a 401 response.
    /// </summary>
    private AuthSessionResponse? _accessToken;
    /// <summary>
    /// Single-slot semaphore, so the concurrent collectors check and refresh the session one at a
    /// time instead of racing to log in.
    /// </summary>
    private readonly SemaphoreSlim _accessTokenLock;
    private PowerScaleOneFSPlugin? _connector;
    private int _serverId;
    private string? _apiUrl;
    private string? _apiVersion;
    private CollectionMethod? _method;
    /// <summary>
    /// The cluster config is fetched before the collectors run. Its Name fills the Cluster and
    /// Storage Name attributes, and its OneFS release feeds SetServerVersion.
    /// </summary>
    private ClusterConfigResponse? _clusterConfig;
    private SMBShareConfigResponse? _smbShareConfig;
    private NFSShareConfigResponse? _nfsShareConfig;
    /// <summary>
    /// The cached pools response supplies the virtual hot spare bytes that the cluster and node
    /// totals use.
    /// </summary>
    private StoragePoolsResponse? _storagePools;
    /// <summary>
    /// Concurrent bags, because the collectors inside Task.WhenAll add to them at the same time.
    /// Units and attributes are tied together only by StorageUnitKey.
    /// </summary>
    private readonly ConcurrentBag<StorageUnit> StorageUnits;
    private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes;

    public PowerScaleOneFSStorageCollectionRestApiRequestHandler(ILogger<PowerScaleOneFSStorageCollectionRestApiRequestHandler> logger, IMediator mediator, IConfiguration configuration)
    {
        _logger = logger;
        _mediator = mediator;
        _configuration = configuration;
        _accessTokenLock = new SemaphoreSlim(1, 1);
        StorageUnits = [];
        StorageUnitAttributes = [];
    }

    public async Task Handle(PowerScaleOneFSStorageCollectionRestApiRequest request, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Starting PowerScale OneFS handler RestAPI");

            // Order matters. The retry policy must exist before InitializeLocalPropsAndConfigs,
            // which may call the platform-version endpoint. Every later request needs the URL,
            // version and connector that this step sets.
            PrepareRetryPolicy(request);
            await InitializeLocalPropsAndConfigs(request, cancellationToken);
            // These four run in sequence. Failures in the cluster, SMB or NFS config fetches are
            // not caught per call, so they end Handle. The pools are fetched after the cluster
            // config so each pool gets the cluster name, and before the concurrent phase because
            // the cluster and node totals read them.
            _clusterConfig = await GetClusterConfig(cancellationToken);
            _storagePools = await GetMetricsForStoragePools(cancellationToken);
            _smbShareConfig = await GetSMBSharesConfig(cancellationToken);
            _nfsShareConfig = await GetNFSSharesConfig(cancellationToken);

            // The collectors run concurrently, and each catches and logs its own exceptions, so
            // one failing collector does not stop the others. Rows a collector added before
            // failing stay in the bags.
            await Task.WhenAll([
                GetMetricsForCluster(cancellationToken),
                GetMetricsForNodes(cancellationToken),
                GetMetricsForSMBShares(cancellationToken),
                GetMetricsForNFSShares(cancellationToken),
                SetServerVersion(cancellationToken)
            ]);

            // Runs only after every collector has finished, so the bags are complete when they are
            // sent.
            await InsertStorageUnitsAndAttributes(cancellationToken);
        }
        catch (Exception ex)
        {
            // Logged here and rethrown, so the caller still sees the failure.
            _logger.LogError(ex, "Error While Trying to execute PowerScale OneFS handler.");
            throw;
        }
    }

    private async Task GetMetricsForSMBShares(CancellationToken cancellationToken)
    {
        try
        {
            // Nothing to collect when the SMB config fetch returned null.
            if (_smbShareConfig == null)
            {
                return;
            }

            // One quota query per share. A share with no quota on its path yields only a log line
            // and no storage unit.
            foreach (var smb in _smbShareConfig?.Shares)
            {
                _logger.LogInformation("Collecting SMB Shares Metrics {0}", smb.Path);

                // The quota lookup is narrowed to this share's path through the ?path= query
                // string built in GetQuotasStatistics.
                var quotas = await GetQuotasStatistics(cancellationToken, smb.Path);

                if (quotas?.Quotas?.Count > 0)
                {
                    var storageUnitKey = Guid.NewGuid();

                    // Capacity is the first quota's hard threshold and Used is its Fslogical
                    // usage; a null value becomes -1. ObjectCount is always -1 here.
                    StorageUnits.Add(new StorageUnit
                    {
                        StorageUnitKey = storageUnitKey,
                        ServerId = _serverId,
                        Capacity = (long?)quotas.Quotas.FirstOrDefault().Thresholds.Hard ?? -1,
                        Used = (long?)quotas.Quotas.FirstOrDefault().Usage.Fslogical ?? -1,
                        ObjectCount = -1,
                        LastPulledDate = _lastPulledDate.ToSelrifenDate()
                    });
                    // The name row has IsAttribute false while the type row has it true. Both rows
                    // carry the unit's key and Tier 2.
                    StorageUnitAttributes.Add(new StorageUnitAttribute
                    {
                        StorageUnitKey = storageUnitKey,
                        Name = "Storage Name",
                        Value = smb.Path,
                        Tier = 2,
                        IsVisible = true,
                        IsAttribute = false
                    });
                    StorageUnitAttributes.Add(new StorageUnitAttribute
                    {
                        StorageUnitKey = storageUnitKey,
                        Name = "Storage Type",
                        Value = "SMB Share",
                        Tier = 2,
                        IsVisible = true,
                        IsAttribute = true
                    });

                    continue;
                }
                _logger.LogInformation("There is no SmartQuota setting for the SMB Shares Metrics {0}", smb.Path);
            }

            _logger.LogInformation("SMB Shares Metrics Collected");
        }
        catch (Exception ex)
        {
            // An error ends SMB collection but is swallowed, so the other concurrent collectors
            // carry on. Units already added for earlier shares stay in the bags.
            _logger.LogError(ex, "Error While Trying to Collect SMB Shares Metrics.");
        }
    }

    private async Task GetMetricsForNFSShares(CancellationToken cancellationToken)
    {
        try
        {
            // Nothing to collect when the NFS config fetch returned null.
            if (_nfsShareConfig == null)
            {
                return;
            }

            // An export can list several paths. Each path is queried and becomes its own unit, so
            // an export with two quota'd paths yields two units.
            foreach (Export nfs in _nfsShareConfig?.Exports)
            {
                foreach (string path in nfs.Paths)
                {
                    _logger.LogInformation("Collecting NFS Shares Metrics {0}", path);

                    var quotas = await GetQuotasStatistics(cancellationToken, path);

                    // Same rule as the SMB collector: only paths with at least one quota produce a
                    // unit, built from the first quota returned.
                    if (quotas?.Quotas?.Count > 0)
                    {
                        var storageUnitKey = Guid.NewGuid();

                        StorageUnits.Add(new StorageUnit
                        {
                            StorageUnitKey = storageUnitKey,
                            ServerId = _serverId,
                            Capacity = (long?)quotas.Quotas.FirstOrDefault().Thresholds.Hard ?? -1,
                            Used = (long?)quotas.Quotas.FirstOrDefault().Usage.Fslogical ?? -1,
                            ObjectCount = -1,
                            LastPulledDate = _lastPulledDate.ToSelrifenDate()
                        });
                        StorageUnitAttributes.Add(new StorageUnitAttribute
                        {
                            StorageUnitKey = storageUnitKey,
                            Name = "Storage Name",
                            Value = path,
                            Tier = 2,
                            IsVisible = true,
                            IsAttribute = false
                        });
                        // The type row is marked as an attribute, while the path row above is not.
                        StorageUnitAttributes.Add(new StorageUnitAttribute
                        {
                            StorageUnitKey = storageUnitKey,
                            Name = "Storage Type",
                            Value = "NFS Share",
                            Tier = 2,
                            IsVisible = true,
                            IsAttribute = true
                        });

                        continue;
                    }
                    _logger.LogInformation("There is no SmartQuota setting for the NFS Shares Metrics {0}", path);
                }
            }

            _logger.LogInformation("NFS Shares Metrics Collected");
        }
        catch (Exception ex)
        {
            // Swallowed like the other collectors, so NFS failures leave the cluster and node
            // results intact.
            _logger.LogError(ex, "Error While Trying to Collect NFS Shares Metrics.");
        }
    }

    private async Task GetMetricsForCluster(CancellationToken cancellationToken)
    {
        try
        {
            var response = await GetClusterStatistics(cancellationToken);
            // Only pools of type nodepool count. Their virtual hot spare bytes are added to the
            // cluster's used figure.
            var clusterStatsStoragePool = _storagePools?
                .StoragePools?
                .Where(pool => pool.Type == "nodepool")
                .ToList();
            // Sum skips null usages and gives 0 for an empty list; a null pool list also falls
            // back to 0.
            var virtualHotSpareBytes = clusterStatsStoragePool?.Sum(pool => pool?.Usage?.VirtualHotSpareBytes) ?? 0;
            var storageUnitKey = Guid.NewGuid();

            // Capacity comes from ifs.bytes.total, and Used comes from ifs.bytes.used plus the hot
            // spare total. For example, 1000 used and 200 spare give 1200. First throws if a key
            // is missing, and the catch then leaves no cluster unit.
            StorageUnits.Add(new StorageUnit
            {
                StorageUnitKey = storageUnitKey,
                ServerId = _serverId,
                Capacity = (long?)((response.Stats.First(m => m.Key == "ifs.bytes.total")?.Value) ?? -1),
                Used = (long?)((response.Stats.First(m => m.Key == "ifs.bytes.used")?.Value + virtualHotSpareBytes) ?? -1),
                ObjectCount = -1,
                LastPulledDate = _lastPulledDate.ToSelrifenDate()
            });

            // The cluster unit is the only Tier 1 unit these concurrent collectors add. Its name
            // comes from the cached cluster config and is empty when that is unavailable.
            StorageUnitAttributes.Add(new StorageUnitAttribute
            {
                StorageUnitKey = storageUnitKey,
                Name = "Storage Type",
                Value = "Cluster",
                Tier = 1,
                IsVisible = true,
                IsAttribute = true
            });
            StorageUnitAttributes.Add(new StorageUnitAttribute
            {
                StorageUnitKey = storageUnitKey,
                Name = "Storage Name",
                Value = _clusterConfig?.Name ?? "",
                Tier = 1,
                IsVisible = true
            });

            _logger.LogInformation("Cluster Metrics Collected");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Cluster Metrics.");
        }
    }

    private async Task<StoragePoolsResponse> GetMetricsForStoragePools(CancellationToken cancellationToken)
    {
        try
        {
            // Runs before the concurrent phase, so these bag writes don't overlap with other
            // collectors.
            var response = await GetStoragePoolsStatistics(cancellationToken);

            foreach (var pool in response.StoragePools)
            {
                var storageUnitKey = Guid.NewGuid();
                var usedBytes = pool?.Usage?.UsedBytes;
                // Capacity prefers usable bytes and falls back to total bytes. If both are null,
                // the value becomes -1.
                var capacity = pool?.Usage?.UsableBytes ?? pool?.Usage?.TotalBytes;

                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = (long?)(capacity ?? -1),
                    Used = (long?)(usedBytes ?? -1),
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Type",
                    Value = "Storage Pool",
                    Tier = 2,
                    IsAttribute = true,
                    IsVisible = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Name",
                    Value = pool?.Name ?? "",
                    Tier = 2,
                    IsVisible = true,
                });
                // Links the pool to its cluster by name. Unlike the type and name rows, this row
                // leaves IsVisible unset.
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 2,
                    IsAttribute = true
                });
            }

            // The response is returned so Handle can cache it in _storagePools for the cluster and
            // node totals.
            _logger.LogInformation("{Count} Storage Pool Metrics Collected", response.StoragePools.Count);
            return response;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Storage Pool Metrics.");
            // On failure an empty response is returned. The later readers use null-conditional
            // access, so they go on with zero hot spare bytes.
            return new StoragePoolsResponse();
        }
    }

    private async Task GetMetricsForNodes(CancellationToken cancellationToken)
    {
        try
        {
            var response = await GetNodesStatistics(cancellationToken);
            // Node statistics arrive as flat key/value rows per device. This map folds them into
            // one DeviceStatistics per device id.
            var nodeMetrics = new Dictionary<int, DeviceStatistics>();

            foreach (var stat in response.Stats)
            {
                // Rows with device id 0 are skipped, so only non-zero ids become node units.
                if (stat.DeviceId == 0)
                {
                    continue;
                }

                // The first row for a device creates its entry, and later rows fill more fields of
                // the same object.
                if (!nodeMetrics.TryGetValue(stat.DeviceId, out var deviceStat))
                {
                    deviceStat = new DeviceStatistics { Devid = stat.DeviceId };
                    nodeMetrics[stat.DeviceId] = deviceStat;
                }

                switch (stat.Key)
                {
                    case "node.health":
                        // A null value becomes 2. A value not defined in NodeHealth is recorded as
                        // Down; otherwise the enum member's name is stored.
                        int healthId = (int?)(stat?.Value) ?? 2;

                        deviceStat.Health = Enum.IsDefined(typeof(NodeHealth), healthId)
                            ? Enum.GetName(typeof(NodeHealth), healthId) ?? NodeHealth.Down.ToString()
                            : NodeHealth.Down.ToString();
                        break;
                    case "node.ifs.bytes.total":
                        // In each case a missing value becomes -1. Keys not listed fall to default
                        // and are ignored.
                        deviceStat.Capacity = stat.Value ?? -1;
                        break;

                    case "node.ifs.bytes.used":
                        deviceStat.NodeIfsBytesUsed = stat.Value ?? -1;
                        break;

                    case "node.ifs.bytes.free":
                        deviceStat.NodeIfsBytesFree = stat.Value ?? -1;
                        break;

                    case "node.ifs.ssd.bytes.total":
                        deviceStat.SsdCapacity = stat.Value ?? -1;
                        break;

                    case "node.ifs.ssd.bytes.used":
                        deviceStat.NodeIfsSSDBytesUsed = stat.Value ?? -1;
                        break;

                    case "node.ifs.ssd.bytes.free":
                        deviceStat.NodeIfsSSDBytesFree = stat.Value ?? -1;
                        break;

                    case "node.cpu.count":
                        deviceStat.CPUCount = (int)(stat.Value ?? -1);
                        break;

                    default:
                        break;
                }
            }

            foreach (var nodeMetric in nodeMetrics)
            {
                var storageUnitKey = Guid.NewGuid();
                // The device id doubles as the node number when matching against each pool's Lnns
                // list.
                var lnn = nodeMetric.Key;
                var nodeMetricStat = nodeMetric.Value;
                // Figures without SSD: total free minus SSD free, and total used minus SSD used.
                var sysBytesFree = nodeMetricStat.NodeIfsBytesFree - nodeMetricStat.NodeIfsSSDBytesFree;
                var sysBytesUsed = nodeMetricStat.NodeIfsBytesUsed - nodeMetricStat.NodeIfsSSDBytesUsed;

                double virtualSpareByte = 0;
                int nodePoolSize = 0;

                const string PoolTypeNodePool = "nodepool";
                // Node pools that contain this node. Their hot spare bytes are spread evenly over
                // every member of those pools.
                var nodePoolLnn = _storagePools?
                    .StoragePools?
                    .Where(pool => pool.Type == PoolTypeNodePool && pool.Lnns.Contains(lnn))
                    .ToList();

                // this is the true value for a node's Virtual Hot Spare space
                virtualSpareByte = nodePoolLnn?.Sum(pool => pool?.Usage?.VirtualHotSpareBytes) ?? 0;
                // nodePoolSize adds up the member counts of all matching pools. A node in one pool
                // of 3 nodes therefore takes a third of that pool's hot spare bytes.
                nodePoolSize = nodePoolLnn?.Sum(pool => pool.Lnns.Count) ?? 0;

                // Adding Virtual Spare Bytes to the nodes if this is a DEDICATED SPARE
                // If nodes File.Bytes & Ssd.Bytes are zero, and there is a Virtual Spare pool, we must add the spill to this node

                var updateFreeBytes = sysBytesFree;
                var updateSsdFreeBytes = nodeMetricStat.NodeIfsSSDBytesFree;
                // Zero when the node belongs to no node pool. In that case no share is subtracted
                // and the division is skipped.
                if (nodePoolSize != 0)
                {
                    // When both the non-SSD free and used figures are zero, the share comes off
                    // the SSD free bytes; otherwise it comes off the non-SSD free bytes.
                    bool isUserCapacityNodeFull = sysBytesFree == 0 && sysBytesUsed == 0;

                    if (isUserCapacityNodeFull)
                    {

                        updateSsdFreeBytes -= (virtualSpareByte / nodePoolSize);
                    }
                    else
                    {
                        updateFreeBytes -= (virtualSpareByte / nodePoolSize);
                    }
                }
                // Capacity is used plus free, minus the hot spare share. Example: used 600 (SSD
                // 100), free 400 (SSD 50), one pool of 3 nodes with 300 spare. Then sysFree is
                // 350, sysUsed 500, the share 100 and updateFree 250, so capacity is
                // 500+100+250+50 = 900.
                var updatedSysBytesFree = sysBytesUsed + nodeMetricStat.NodeIfsSSDBytesUsed + updateFreeBytes + updateSsdFreeBytes;

                // Used is the node's total used bytes, untouched by the hot spare share.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = (long?)(updatedSysBytesFree),
                    Used = (long?)(nodeMetricStat.NodeIfsBytesUsed),
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Type",
                    Value = "Node",
                    Tier = 2,
                    IsAttribute = true,
                    IsVisible = true
                });
                // The node's name is its device id as text.
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Name",
                    Value = nodeMetricStat.Devid.ToString(),
                    Tier = 2,
                    IsVisible = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 2,
                    IsAttribute = true
                });
            }

            _logger.LogInformation("{Count} Node Metrics Collected", nodeMetrics.Count);
        }
        catch (Exception ex)
        {
            // Swallowed, so a node failure does not stop the cluster or share collectors running
            // beside it.
            _logger.LogError(ex, "Error While Trying to Collect Node Metrics.");
        }
    }

    private async Task GetMetricsForQuotas(CancellationToken cancellationToken)
    {
        try
        {
            // With the default empty folder path the query string is ?path= with no value.
            var response = await GetQuotasStatistics(cancellationToken);
            foreach (var quota in response.Quotas)
            {
                var storageUnitKey = Guid.NewGuid();

                // Capacity is the hard threshold, but Used is the physical usage here, unlike
                // share units, which use Fslogical.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = (long?)(quota?.Thresholds?.Hard ?? -1),
                    Used = (long?)(quota?.Usage?.Physical ?? -1),
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                // Quota rows use three tiers: 1 for the cluster, 2 for the type and 3 for the
                // quota's own details.
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 1
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Type",
                    Value = "Quota",
                    Tier = 2
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Name",
                    Value = quota?.Path ?? "",
                    Tier = 3
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Quota Type",
                    Value = quota?.Type ?? "",
                    Tier = 3,
                    IsAttribute = true
                });
                // Thresholds are converted to GB and rounded. A missing threshold is written as
                // the string -1.
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Advisory Threshold (GB)",
                    Value = quota?.Thresholds?.Advisory?.ToGB().Round().ToString() ?? (-1).ToString(),
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Hard Threshold (GB)",
                    Value = quota?.Thresholds?.Hard?.ToGB().Round().ToString() ?? (-1).ToString(),
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Soft Threshold (GB)",
                    Value = quota?.Thresholds?.Soft?.ToGB().Round().ToString() ?? (-1).ToString(),
                    Tier = 3,
                    IsAttribute = true
                });
            }

            _logger.LogInformation("{Count} Quota Metrics Collected", response.Quotas.Count);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Quota Metrics.");
        }
    }

    private async Task GetMetricsForFileSystem(CancellationToken cancellationToken)
    {
        try
        {
            var respose = await GetFileSystemStatistics(cancellationToken);

            foreach (var child in respose.Children)
            {
                var storageUnitKey = Guid.NewGuid();

                // File-system entries carry no capacity (-1); only the child's Size is recorded,
                // as Used.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = -1,
                    Used = (long?)child.Size,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 1
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Type",
                    Value = "File System",
                    Tier = 2
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.FileSystemName,
                    Value = child.Name,
                    Tier = 3
                });

                // The container path and type are marked as attributes, while the name row is not.
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.ContainerPath,
                    Value = child.ContainerPath,
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.FileSystemType,
                    Value = child.Type,
                    Tier = 3,
                    IsAttribute = true
                });
            }

            _logger.LogInformation("{Count} File System Metrics Collected", respose.Children.Count);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect File System Metrics.");
        }
    }

    private async Task GetMetricsForDedupe(CancellationToken cancellationToken)
    {
        try
        {
            var response = await GetDedupeStatistics(cancellationToken);
            var storageUnitKey = Guid.NewGuid();

            // Bytes are block size times block count. A missing part counts as 0, so a missing
            // summary gives 0 rather than -1. Example: block size 8192 and 1000 total blocks give
            // a capacity of 8,192,000.
            StorageUnits.Add(new StorageUnit
            {
                StorageUnitKey = storageUnitKey,
                ServerId = _serverId,
                Capacity = (long?)((response?.Summary?.BlockSize ?? 0) * (response?.Summary?.TotalBlocks ?? 0)),
                Used = (long?)((response?.Summary?.BlockSize ?? 0) * (response?.Summary?.UsedBlocks ?? 0)),
                ObjectCount = -1,
                LastPulledDate = _lastPulledDate.ToSelrifenDate()
            });
            StorageUnitAttributes.Add(new StorageUnitAttribute
            {
                StorageUnitKey = storageUnitKey,
                Name = "Cluster",
                Value = _clusterConfig?.Name ?? "",
                Tier = 1
            });

            StorageUnitAttributes.Add(new StorageUnitAttribute
            {
                StorageUnitKey = storageUnitKey,
                Name = "Storage Type",
                Value = "Dedupe",
                Tier = 2
            });

            _logger.LogInformation("Dedupe Metrics Collected");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Dedupe Metrics.");
        }
    }

    private async Task GetMetricsForSnapshots(CancellationToken cancellationToken)
    {
        try
        {
            var response = await GetSnapshotsStatistics(cancellationToken);

            foreach (var snapshot in response.Snapshots)
            {
                var storageUnitKey = Guid.NewGuid();

                // Snapshots have no capacity (-1), and Used is the snapshot size. Null text fields
                // become empty values in the rows below.
                StorageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = storageUnitKey,
                    ServerId = _serverId,
                    Capacity = -1,
                    Used = (long?)snapshot.Size,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 1
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = "Storage Type",
                    Value = "Snapshot",
                    Tier = 2
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.SnapshotName,
                    Value = snapshot.Name ?? "",
                    Tier = 3
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.SnapshotPath,
                    Value = snapshot.Path ?? "",
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.SnapshotTarget,
                    Value = snapshot.TargetName ?? "",
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.SnapshotState,
                    Value = snapshot.State ?? "",
                    Tier = 3,
                    IsAttribute = true
                });
                StorageUnitAttributes.Add(new StorageUnitAttribute
                {
                    StorageUnitKey = storageUnitKey,
                    Name = StorageUnitAttributeConsts.SnapshotSchedule,
                    Value = snapshot.Schedule ?? "",
                    Tier = 3,
                    IsAttribute = true
                });
            }

            _logger.LogInformation("{Count} Snapshot Metrics Collected", response.Snapshots.Count);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error While Trying to Collect Snapshot Metrics.");
        }
    }

    /// <summary>
    /// Called only when the connector has no API version set. At that point _apiVersion is still
    /// unset, so the query carries none.
    /// </summary>
    private Task<PlatformLatestVersionResponse> GetPlatformLatestVersion(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Platform Latest Version");
        return SendRequestWithRetry<PlatformLatestVersionResponse, GetPlatformLatestVersionQuery>(cancellationToken);
    }

    private Task<SMBShareConfigResponse> GetSMBSharesConfig(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting SMB Shares Config");
        return SendRequestWithRetry<SMBShareConfigResponse, GetSMBShareConfigQuery>(cancellationToken);
    }

    private Task<NFSShareConfigResponse> GetNFSSharesConfig(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting NFS Shares Config");
        return SendRequestWithRetry<NFSShareConfigResponse, GetNFSShareConfigQuery>(cancellationToken);
    }

    private Task<ClusterConfigResponse> GetClusterConfig(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Cluster Config");
        return SendRequestWithRetry<ClusterConfigResponse, GetClusterConfigQuery>(cancellationToken);
    }

    private Task<StatisticsResponse> GetClusterStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Cluster Data");
        return SendRequestWithRetry<StatisticsResponse, GetClusterStatisticsQuery>(cancellationToken);
    }

    private Task<StatisticsResponse> GetNodesStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Nodes Data");
        return SendRequestWithRetry<StatisticsResponse, GetNodesStatisticsQuery>(cancellationToken);
    }

    /// <summary>
    /// Builds its own query because it needs FolderPath, which SendRequestWithRetry cannot set, so
    /// it does not pass through that method's connector check. The path goes into the query string
    /// as given.
    /// </summary>
    private Task<QuotasResponse> GetQuotasStatistics(CancellationToken cancellationToken, string folderpath = "")
    {
        _logger.LogInformation("Getting Quota Data for {0}", folderpath);
        var query = new GetQuotasQuery()
        {
            ApiUrl = _apiUrl,
            ApiVersion = _apiVersion,
            FolderPath = $"?path={folderpath}"
        };

        return ExecuteRequestWithRetry<QuotasResponse, GetQuotasQuery>(query, cancellationToken);
    }

    private Task<StoragePoolsResponse> GetStoragePoolsStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Storag ePool Data");
        return SendRequestWithRetry<StoragePoolsResponse, GetStoragePoolsQuery>(cancellationToken);
    }

    private Task<FileSystemResponse> GetFileSystemStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting File System Data");
        return SendRequestWithRetry<FileSystemResponse, GetFileSystemQuery>(cancellationToken);
    }

    private Task<DedupeResponse> GetDedupeStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Dedupe Data");
        return SendRequestWithRetry<DedupeResponse, GetDedupeQuery>(cancellationToken);
    }

    private Task<SnapshotsResponse> GetSnapshotsStatistics(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Getting Snapshots Data");
        return SendRequestWithRetry<SnapshotsResponse, GetSnapshotsQuery>(cancellationToken);
    }

    /// <summary>
    /// Creates a fresh query of the given type, filled with the shared URL and version. The new()
    /// constraint is what makes this possible.
    /// </summary>
    private Task<TResponse> SendRequestWithRetry<TResponse, TQuery>(CancellationToken cancellationToken)
        where TQuery : GetQueryBase<TResponse>, new()
    {
        // Guards against calls made before InitializeLocalPropsAndConfigs sets the connector.
        if (_connector == null)
        {
            throw new InvalidOperationException("Connector is not initialized.");
        }

        var query = new TQuery
        {
            ApiUrl = _apiUrl,
            ApiVersion = _apiVersion
        };

        return ExecuteRequestWithRetry<TResponse, TQuery>(query, cancellationToken);
    }

    /// <summary>
    /// Every data request ends up here. Each attempt ensures a session and stamps it and an
    /// incremented Attempt onto the same query, then sends it through MediatR. The policy retries
    /// only HttpRequestException.
    /// </summary>
    private async Task<TResponse> ExecuteRequestWithRetry<TResponse, TQuery>(TQuery query, CancellationToken cancellationToken) 
        where TQuery : GetQueryBase<TResponse>
    {
        if (_retryPolicy == null)
        {
            throw new InvalidOperationException("Retry Policy is not initialized.");
        }

        // ExecuteAndCaptureAsync returns the outcome instead of throwing, so the final failure is
        // handled below.
        var result = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
        {
            await EnsureValidAuthToken(cancellationToken);

            if (_accessToken == null)
            {
                throw new InvalidOperationException("Access Token is not initialized.");
            }

            query.AuthSession = _accessToken;
            // The query object is reused across retries, so Attempt reads 1 on the first try, 2 on
            // the first retry, and so on.
            query.Attempt++;

            return await _mediator.Send((IRequest<TResponse>)query, cancellationToken);
        });

        // Any final failure, including a non-HTTP one such as the authentication error, is
        // rethrown as HttpRequestException with the original as inner exception.
        if (result.Outcome == OutcomeType.Failure)
        {
            throw new HttpRequestException(result.FinalException.Message, result.FinalException);
        }

        return result.Result;
    }

    /// <summary>
    /// The lock covers both the check and the refresh, so collectors that reach this point together
    /// run GetTokenAsync one at a time. Later waiters check the session the earlier one stored.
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
            // Any failure while getting a token is logged and wrapped in PowerScaleOneFSException.
            // The finally block still releases the lock, so other waiters are not blocked.
            var authenticationException = "Authentication failed. Please verify if the credentials configured have proper access.";
            _logger.LogError(ex.ToString());
            throw new PowerScaleOneFSException(authenticationException, ex);
        }
        finally
        {
            _accessTokenLock.Release();
        }
    }

    /// <summary>
    /// Logs in with the connector's credentials under the same retry policy and stores the session
    /// in _accessToken. ExecuteAsync rethrows once the retries run out.
    /// </summary>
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

        var getAccessTokenRequest = new GetAuthSessionQuery
        {
            ApiUrl = _apiUrl,
            Username = _connector.Username,
            Password = _connector.Password
        };

        _accessToken = await _retryPolicy.ExecuteAsync(() =>
        {
            // The same request object is reused, so Attempt counts the tries.
            getAccessTokenRequest.Attempt++;
            return _mediator.Send(getAccessTokenRequest, cancellationToken);
        });
    }

    private async Task InitializeLocalPropsAndConfigs(PowerScaleOneFSStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        // Records today's date as the last successful storage update before any cluster call is
        // made.
        _lastPulledDate = await SetLastSuccesfulStorageUpdate();
        _connector = request.Connector;
        _serverId = request.ServerId;
        // Uses ApiUrl when set, otherwise Server, with trailing slashes removed.
        _apiUrl = (string.IsNullOrEmpty(_connector?.ApiUrl) ? _connector?.Server ?? "" : _connector?.ApiUrl ?? "").TrimEnd('/');
        _apiUrl = new Uri($"{(_apiUrl.Contains("http") ? "" : "https://")}{_apiUrl}:{_connector?.ApiUrlPort}").ToString();
        _method = _connector.CollectionMethod;

        // The connector's version wins. Otherwise the platform's latest version is requested, and
        // if that is also empty the version falls back to 10.
        if (!string.IsNullOrEmpty(_connector?.ApiVersion))
        {
            _apiVersion = _connector.ApiVersion;
        }
        else
        {
            var platformLatestVersion = await GetPlatformLatestVersion(cancellationToken);
            if (platformLatestVersion != null)
            {
                _apiVersion = platformLatestVersion.Latest;
            }
        }

        if (string.IsNullOrEmpty(_apiVersion))
        {
            _apiVersion = "10";
        }
    }

    private void PrepareRetryPolicy(PowerScaleOneFSStorageCollectionRestApiRequest request)
    {
        _logger.LogInformation("Preparing Retry Policy");
        // The retry count is the connector's ApiMaxRetry plus one, so ApiMaxRetry 3 gives 4
        // retries and up to 5 attempts in all. A missing connector throws here, before anything
        // else runs.
        var maxRetryAttempts = (request.Connector ?? throw new InvalidOperationException("Connector is not initialized.")).ApiMaxRetry + 1;
        // Decorrelated jitter produces one delay per retry, starting around a median of 1 second.
        var jitterer = Backoff.DecorrelatedJitterBackoffV2(TimeSpan.FromSeconds(1), maxRetryAttempts);

        // Only HttpRequestException is retried; other exceptions fail at once.
        _retryPolicy = Policy.Handle<HttpRequestException>()
                .WaitAndRetryAsync(jitterer, onRetry: (ex, timeSpan, retryCount, _) =>
                {
                    var httpRequestException = ex as HttpRequestException;
                    if (httpRequestException != null)
                    {
                        // On a 401 the cached session is dropped, so the next attempt's
                        // EnsureValidAuthToken does not reuse it.
                        if (httpRequestException.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            _accessToken = null;
                        }
                    }
                    _logger.LogWarning($"The request failed. HttpStatusCode={httpRequestException?.StatusCode}. Message={httpRequestException?.Message}) Waiting {timeSpan} seconds before retry. Number attempt {retryCount}/{maxRetryAttempts}.");
                });
    }

    private async Task<DateTime> SetLastSuccesfulStorageUpdate()
    {
        // UTC midnight. The stored value is its ToSelrifenDate form, and the same DateTime is
        // returned for stamping units.
        DateTime lastPulledDate = DateTime.UtcNow.Date;
        var insertMiscellaneousValueCommand = new InsertMiscellaneousValueCommand
        {
            Key = "lastsuccessfulstorageupdate",
            Value = lastPulledDate.ToSelrifenDate().ToString()
        };

        await _mediator.Send(insertMiscellaneousValueCommand);
        return lastPulledDate;
    }

    private async Task SetServerVersion(CancellationToken cancellationToken)
    {
        // Runs in the concurrent phase. Nothing is stored when the cluster config carried no
        // release string.
        var serverVersion = _clusterConfig?.OnefsVersion?.Release;
        if (string.IsNullOrEmpty(serverVersion))
        {
            return;
        }

        _logger.LogInformation("Setting Server Version: {version}", serverVersion);

        var insertMiscellaneousValueCommand = new InsertMiscellaneousValueCommand
        {
            Key = "serverversion",
            Value = serverVersion
        };

        await _mediator.Send(insertMiscellaneousValueCommand, cancellationToken);
    }

    private async Task InsertStorageUnitsAndAttributes(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);

        // Units are sent before attributes, which refer to them by StorageUnitKey.
        var storageUnitsCommand = new InsertStorageUnitsCommand
        {
            StorageUnits = StorageUnits
        };

        await _mediator.Send(storageUnitsCommand);

        var storageUnitAttributesCommand = new InsertStorageUnitAttributesCommand
        {
            StorageUnitAttributes = StorageUnitAttributes
        };

        await _mediator.Send(storageUnitAttributesCommand, cancellationToken);
    }
}
