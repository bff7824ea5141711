/*
 * Collects storage metrics from a PowerScale OneFS cluster over SSH and stores them as storage
 * units with attribute rows. Handle first builds the retry policy and copies connection settings
 * from the request. It then fetches cluster, pool, SMB, NFS and version data one after another
 * into fields, because the later steps read those fields. Next it runs folder, cluster, node,
 * share and version steps at once; each adds rows to shared thread-safe bags. Last, all collected
 * units and attributes are sent through the mediator in two insert commands.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using PowerScaleOneFS;
using PowerScaleOneFS.Common;
using Renci.SshNet;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Sockets;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;
using Polly;
using Polly.Retry;
using Polly.Contrib.WaitAndRetry;
using Renci.SshNet.Common;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries;
using Selrifen.ManagedAPI;
using StorageUnit = Selrifen.DataCollection.TempContainer1.Domain.Entities.StorageUnit;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra
{
    /// <summary>
    /// A MediatR handler whose fields hold per-run state: connection settings, fetched responses
    /// and the collected rows. Nothing here clears the bags, so they keep every row added while
    /// this instance is in use.
    /// </summary>
    public class PowerScaleOneFSStorageCollectionSshRequestHandler(
        ILogger<PowerScaleOneFSStorageCollectionSshRequestHandler> logger,
        IMediator mediator,
        IConfiguration configuration) : IRequestHandler<PowerScaleOneFSStorageCollectionSshRequest>
    {
        private readonly ILogger<PowerScaleOneFSStorageCollectionSshRequestHandler> _logger = logger;
        private readonly IMediator _mediator = mediator;
        private readonly IConfiguration _configuration = configuration;
        /// <summary>
        /// UTC midnight of the current day, stamped on every storage unit built in this run.
        /// </summary>
        private DateTime _lastPulledDate;
        /// <summary>
        /// Set in PrepareSshRetryPolicy; ExecuteCommandWithRetry throws if it is still null.
        /// </summary>
        private AsyncRetryPolicy? _retryPolicy;

        private readonly SemaphoreSlim _accessTokenLock = new(1, 1);
        /// <summary>
        /// Set in InitializeLocalPropsAndConfigs; PopulateSshQueryDefaults and SendCommandWithRetry
        /// throw while it is null.
        /// </summary>
        private PowerScaleOneFSPlugin? _connector;
        private int _serverId;
        private string _hostUrl = null!;
        private string _user = null!;
        private string _password = null!;
        /// <summary>
        /// Holds the numeric value of the connector's folder depth setting and is sent to the
        /// folder query as text.
        /// </summary>
        private int? _folderDepthLevel;
        private CollectionMethod? _method;
        private FoldersResponse? _folders;
        private ClusterSshConfigResponse? _clusterConfig;
        private StoragePoolsSshResponse? _storagePools;
        private SMBShareSshConfigResponse? _smbShareConfig;
        private NFSShareSshConfigResponse? _nfsShareConfig;
        private VersionResponse? _version;

        /// <summary>
        /// Concurrent bags, because rows are added from the tasks started together in Handle and
        /// from the parallel folder loop.
        /// </summary>
        private readonly ConcurrentBag<StorageUnit> StorageUnits = [];
        /// <summary>
        /// Each attribute is linked to its unit by sharing that unit's StorageUnitKey Guid.
        /// </summary>
        private readonly ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes = [];

        public async Task Handle(PowerScaleOneFSStorageCollectionSshRequest request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Starting PowerScale OneFS handler SSH");

            // The retry policy must exist before any query runs, and
            // InitializeLocalPropsAndConfigs must set the connector first, because every query
            // reads both.
            PrepareSshRetryPolicy(request);
            await InitializeLocalPropsAndConfigs(request, cancellationToken);

            // These fetches run one at a time and their results are kept in fields for the steps
            // below. A failure in the cluster, SMB, NFS or version fetch ends as an
            // HttpRequestException and stops the run before anything is inserted. The storage pool
            // step catches its own errors.
            _clusterConfig = await GetClusterConfig(cancellationToken);
            _storagePools = await GetMetricsForStoragePools(cancellationToken);
            _smbShareConfig = await GetSMBSharesConfig(cancellationToken);
            _nfsShareConfig = await GetNFSSharesConfig(cancellationToken);
            _version = await GetServerVersion(cancellationToken);

            // Folders are listed only when the folder depth setting is not Zero; otherwise
            // _folders stays null and the folder step does nothing.
            if (IsFolderToBeCollected())
            {
                _folders = await GetFolders(cancellationToken);
            }

            // All six tasks run at the same time. Every step except SetServerVersion catches its
            // own errors, so if SetServerVersion throws, WhenAll rethrows only after all tasks
            // finish, and the insert below is skipped.
            await Task.WhenAll(
                        GetMetricsForFolders(cancellationToken),
                        GetMetricsForCluster(cancellationToken),
                        GetMetricsForNodes(cancellationToken),
                        GetMetricsForSMBShares(cancellationToken),
                        GetMetricsForNFSShares(cancellationToken),
                        SetServerVersion(cancellationToken)
            );
            // Runs last so that it sends every row the steps above added.
            await InsertStorageUnitsAndAttributes(cancellationToken);
        }

        private Task<ClusterSshConfigResponse> GetClusterConfig(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Cluster name and vhs size");
            // Uses the retry path, so a final failure is thrown as an HttpRequestException. Handle
            // does not catch it.
            return SendCommandWithRetry<ClusterSshConfigResponse, GetClusterSshQuery>(cancellationToken);
        }

        private async Task GetMetricsForNodes(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Nodes information");
            try
            {
                // A retry failure surfaces here as an HttpRequestException. The catch below logs
                // it, and no node rows are added for this run.
                NodesSshResponse? nodes = await SendCommandWithRetry<NodesSshResponse, GetNodesSshQuery>(cancellationToken);
                if (nodes != null && nodes.Nodes.Count > 0)
                {
                    foreach (var node in nodes.Nodes)
                    {
                        AddNodesSshToStorageUnit(node);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect Node Metrics.");
            }
        }

        private async Task<StoragePoolsSshResponse> GetMetricsForStoragePools(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Metrics for Storage pools");
            try
            {
                // Pool rows are added here, during the sequential phase, before the cluster step
                // reads _storagePools to build its totals.
                var storagePools = await GetStoragePoolsSshStatistics(cancellationToken);

                // Both checks test the same thing; a null response skips the loop, and the null is
                // still returned to Handle.
                if (storagePools is not null && storagePools != null)
                {
                    if (storagePools.StoragePools?.Count > 0)
                    {
                        foreach (var pool in storagePools.StoragePools)
                        {
                            AddStoragePoolSshToStorageUnit(pool);
                        }
                    }
                }
                _logger.LogInformation("{Count} Storage Pool Metrics Collected", storagePools?.StoragePools?.Count);
                return storagePools;
            }
            catch (Exception ex)
            {
                // On error an empty response is returned instead of null, so the cluster step
                // finds no pools and keeps the totals from the cluster query.
                _logger.LogError(ex, "Error While Trying to Collect Storage Pool Metrics.");
            }

            return new StoragePoolsSshResponse();
        }

        private async Task GetMetricsForCluster(CancellationToken cancellationToken)
        {
            try
            {
                // Reads the fields set earlier in Handle. When there are no pools, Total and Used
                // stay as the cluster query returned them.
                if (_storagePools != null)
                {
                    if (_storagePools?.StoragePools?.Count > 0)
                    {
                        // The cluster total is the sum of pool totals plus UsedVHS, and used space
                        // is built the same way. Example: pool totals 100 and 200 with UsedVHS 10
                        // give Total 310; pool used 40 and 60 give Used 110.
                        _clusterConfig!.Total = (_storagePools?.StoragePools.Sum(pool => pool?.Total) ?? 0) + _clusterConfig.UsedVHS;
                        _clusterConfig!.Used = (_storagePools?.StoragePools.Sum(pool => pool?.Used) ?? 0) + _clusterConfig.UsedVHS;
                    }
                }
                // If _clusterConfig is null, the access here or above throws, and the catch logs
                // it, so no cluster row is added.
                AddClusterSshToStorageUnit(_clusterConfig!);
                _logger.LogInformation("Cluster Ssh Metrics Collected");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error While Trying to Collect Cluster Metrics.");
            }
        }

        private Task<SMBShareSshConfigResponse> GetSMBSharesConfig(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting SMBs names");
            return SendCommandWithRetry<SMBShareSshConfigResponse, GetSMBShareSshQuery>(cancellationToken);
        }

        private Task<VersionResponse> GetServerVersion(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting OneFs version");
            return SendCommandWithRetry<VersionResponse, GetVersionSshQuery>(cancellationToken);
        }

        private Task<NFSShareSshConfigResponse> GetNFSSharesConfig(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting NFSs names");
            return SendCommandWithRetry<NFSShareSshConfigResponse, GetNFSShareSshQuery>(cancellationToken);
        }

        private Task<StoragePoolsSshResponse> GetStoragePoolsSshStatistics(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Statistics for storage pools");
            return SendCommandWithRetry<StoragePoolsSshResponse, GetStoragePoolsSshQuery>(cancellationToken);
        }

        /// <summary>
        /// Lists folders under /ifs down to the configured depth. "1" is used only when no depth
        /// value was set.
        /// </summary>
        private Task<FoldersResponse> GetFolders(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Getting Folders");
            var query = new GetFoldersQuery
            {
                ParentPath = "/ifs",
                DepthLevel = _folderDepthLevel.HasValue ? _folderDepthLevel.Value.ToString() : "1"
            };
            // This query is built by hand, not by SendCommandWithRetry, so connection defaults are
            // filled in here before the retry path runs.
            PopulateSshQueryDefaults(query);
            return ExecuteCommandWithRetry<FoldersResponse, GetFoldersQuery>(query, cancellationToken);
        }

        private async Task GetMetricsForFolders(CancellationToken cancellationToken)
        {
            // _folders stays null when folder collection is off or when no folder list was
            // fetched.
            if (_folders != null)
            {
                if (_folders?.Folders?.Count > 0 && IsFolderToBeCollected())
                {
                    // At most five du commands run at once against the cluster.
                    const int maxParallelFolderSizeCommands = 5;
                    _logger.LogInformation("Getting size for {FolderCount} folders (max {MaxParallel} parallel du commands)", _folders.Folders.Count, maxParallelFolderSizeCommands);
                    await Parallel.ForEachAsync(_folders?.Folders ?? Enumerable.Empty<Folder>(), new ParallelOptions { MaxDegreeOfParallelism = maxParallelFolderSizeCommands, CancellationToken = cancellationToken }, async (folder, token) =>
                    {
                        try
                        {
                            // The /ifs root is skipped, because its size is already reported as
                            // the cluster unit.
                            if (IsRootIfsPath(folder.Path))
                            {
                                _logger.LogWarning("Skipping du for root /ifs folder {FolderPath}; cluster metrics are reported separately.", folder.Path);
                                return;
                            }

                            // This uses the single-attempt path, so a timed-out du returns null
                            // and is handled just below.
                            var response = await GetMetricsForFolder(token, folder.Path);
                            if (response == null)
                            {
                                _logger.LogWarning("Folder size was not collected for {FolderPath}.", folder.Path);
                                return;
                            }

                            // Negative sizes are stored as 0. For example, a response of -1
                            // becomes Used 0.
                            folder.Size = response.Size > 0 ? response.Size : 0;
                            // Failures are caught per folder, so one failing folder does not stop
                            // the others in the loop.
                            AddFolderToStorageUnit(folder);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Error While Trying to Collect Folder size for {FolderPath}.", folder.Path);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Shares are sized one at a time, unlike folders. A failure is logged for that share only,
        /// and the loop moves on to the next one.
        /// </summary>
        private async Task GetMetricsForSMBShares(CancellationToken cancellationToken)
        {
            if (_smbShareConfig != null)
            {
                if (_smbShareConfig?.Shares?.Count > 0)
                {
                    foreach (var share in _smbShareConfig?.Shares)
                    {
                        try
                        {
                            var colShareSize = await GetShareFolderSizeAsync(cancellationToken, share.Path);

                            if (colShareSize is null)
                            {
                                _logger.LogWarning("Could not determine size for SMB share {SharePath}.", share.Path);
                                continue;
                            }

                            // Copies the measured size and capacity onto the share before the row
                            // is built. Capacity 0 later becomes -1.
                            share.Size = colShareSize.Size;
                            share.Capacity = colShareSize.Capacity;

                            AddShareSshToStorageUnit(share, "SMB Share");
                            _logger.LogInformation("SMB Size : {ShareSize}, for {SharePath}", share.Size, share.Path);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Error While Trying to Collect SMBShareConfig size for {SharePath}.", share.Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as the SMB step, but on the NFS share list and with the type label
        /// "NFS Share".
        /// </summary>
        private async Task GetMetricsForNFSShares(CancellationToken cancellationToken)
        {
            if (_nfsShareConfig != null)
            {
                if (_nfsShareConfig?.Shares?.Count > 0)
                {
                    foreach (var share in _nfsShareConfig?.Shares)
                    {
                        try
                        {
                            var colShareSize = await GetShareFolderSizeAsync(cancellationToken, share.Path);

                            if (colShareSize is null)
                            {
                                _logger.LogWarning("Could not determine size for NFS share {SharePath}.", share.Path);
                                continue;
                            }

                            share.Size = colShareSize.Size;
                            share.Capacity = colShareSize.Capacity;

                            AddShareSshToStorageUnit(share, "NFS Share");
                            _logger.LogInformation("NFS Size : {ShareSize}, for {SharePath}", share.Size, share.Path);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex, "Error While Trying to Collect NFShareConfig size for {SharePath}.", share.Path);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A root /ifs share takes its numbers from the cluster config. Other shares try the quota
        /// query first and fall back to a du-based folder size when the quota query returns null. A
        /// timeout returns null and moves on to the next source; any other exception goes up to the
        /// share loop's catch.
        /// </summary>
        private async Task<FolderSize?> GetShareFolderSizeAsync(CancellationToken cancellationToken, string sharePath)
        {
            if (IsRootIfsPath(sharePath))
            {
                _logger.LogWarning("Share path {SharePath} maps to /ifs root; using cluster metrics instead of du.", sharePath);
                // Reads _clusterConfig while the cluster step may be updating it in parallel, so
                // this can return the values from the query or the summed totals.
                return TryGetClusterFolderSize();
            }

            var folderSize = await GetMetricsForQuota(cancellationToken, sharePath);

            if (folderSize != null)
            {
                return folderSize;
            }
            return await GetMetricsForFolder(cancellationToken, sharePath);
        }
        /// <summary>
        /// Returns null for the /ifs root so that du is never run on the whole file system,
        /// whichever caller passes it.
        /// </summary>
        private async Task<FolderSize?> GetMetricsForFolder(CancellationToken cancellationToken, string folderpath)
        {
            if (IsRootIfsPath(folderpath))
            {
                return null;
            }

            _logger.LogInformation("Getting Folder size for : {FolderPath}", folderpath);
            var stopwatch = Stopwatch.StartNew();
            var query = new GetFolderSizeQuery { FolderPath = folderpath };
            // A single attempt with no retries. A timeout gives null, and other errors propagate.
            var response = await ExecuteSshCommandOnce<FolderSize, GetFolderSizeQuery>(query, cancellationToken);
            _logger.LogInformation("Folder size command for {FolderPath} finished in {ElapsedSeconds:n1}s.", folderpath, stopwatch.Elapsed.TotalSeconds);
            return response;
        }

        /// <summary>
        /// Runs the quota query once. A null result tells GetShareFolderSizeAsync to fall back to
        /// du.
        /// </summary>
        private async Task<FolderSize?> GetMetricsForQuota(CancellationToken cancellationToken, string folderpath)
        {
            _logger.LogInformation("Getting Quota size for : {FolderPath}", folderpath);
            var query = new GetQuotaSizeQuery { FolderPath = folderpath };
            return await ExecuteSshCommandOnce<FolderSize, GetQuotaSizeQuery>(query, cancellationToken);
        }

        /// <summary>
        /// Returns null when there is no cluster config or when both Used and Total are 0 or less.
        /// Otherwise any value that is not positive becomes -1. Example: Used 500 and Total 0 give
        /// Size 500 and Capacity -1.
        /// </summary>
        private FolderSize? TryGetClusterFolderSize()
        {
            if (_clusterConfig == null)
            {
                return null;
            }

            if (_clusterConfig.Used <= 0 && _clusterConfig.Total <= 0)
            {
                return null;
            }

            return new FolderSize
            {
                Size = _clusterConfig.Used > 0 ? _clusterConfig.Used : -1,
                Capacity = _clusterConfig.Total > 0 ? _clusterConfig.Total : -1
            };
        }

        /// <summary>
        /// Builds one unit per share plus two attributes, all tied by a new Guid. A share capacity
        /// of 0 is stored as -1; used space is stored as measured.
        /// </summary>
        private void AddShareSshToStorageUnit(ShareSsh share, string shareType)
        {
            if (share != null)
            {
                var guid = Guid.NewGuid();
                StorageUnits.Add(new StorageUnit()
                {
                    StorageUnitKey = guid,
                    ServerId = _serverId,
                    Capacity = share.Capacity is 0 ? -1 : share.Capacity,
                    Used = share.Size,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                // The share path is the visible name. IsAttribute is false here, while the type
                // row below sets it to true.
                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Name",
                    Value = share.Path,
                    Tier = 2,
                    IsVisible = true,
                    IsAttribute = false,
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Type",
                    Value = shareType,
                    Tier = 2,
                    IsVisible = true,
                    IsAttribute = true
                });
            }
        }

        /// <summary>
        /// Builds the single Tier 1 unit for the cluster. It reads _clusterConfig, not the
        /// parameter, and a Total of 0 becomes capacity -1.
        /// </summary>
        private void AddClusterSshToStorageUnit(ClusterSshConfigResponse cluster)
        {
            if (cluster != null)
            {
                var guid = Guid.NewGuid();
                StorageUnits.Add(new StorageUnit()
                {
                    StorageUnitKey = guid,
                    ServerId = _serverId,
                    Capacity = _clusterConfig!.Total is 0 ? -1 : _clusterConfig.Total,
                    Used = _clusterConfig!.Used,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Type",
                    Value = "Cluster",
                    Tier = 1,
                    IsVisible = true,
                    IsAttribute = true
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Name",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 1,
                    IsVisible = true,
                });
            }
        }

        /// <summary>
        /// Node rows are Tier 2 and store Capacity exactly as returned. Unlike the share, pool and
        /// cluster rows, 0 is not mapped to -1.
        /// </summary>
        private void AddNodesSshToStorageUnit(ShareSsh node)
        {
            if (node != null)
            {
                var guid = Guid.NewGuid();
                StorageUnits.Add(new StorageUnit()
                {
                    StorageUnitKey = guid,
                    ServerId = _serverId,
                    Capacity = node.Capacity,
                    Used = node.Size,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Type",
                    Value = "Node",
                    Tier = 2,
                    IsAttribute = true,
                    IsVisible = true,
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Name",
                    Value = node.Name,
                    Tier = 2,
                    IsVisible = true,
                });

                // Links the node to its cluster by name. Because pools are added before the
                // cluster name could ever change, this reads the name from the config fetched
                // first. IsVisible is not set on this row.
                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 2,
                    IsAttribute = true,
                });
            }
        }

        /// <summary>
        /// Pool rows map a Total of 0 to capacity -1. They carry type, name and cluster-name
        /// attributes, like node rows.
        /// </summary>
        private void AddStoragePoolSshToStorageUnit(StoragePoolSsh pool)
        {
            if (pool != null)
            {
                var guid = Guid.NewGuid();
                StorageUnits.Add(new StorageUnit()
                {
                    StorageUnitKey = guid,
                    ServerId = _serverId,
                    Capacity = pool?.Total is 0 ? -1 : pool?.Total,
                    Used = pool?.Used,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Type",
                    Value = "Storage Pool",
                    Tier = 2,
                    IsAttribute = true,
                    IsVisible = true,
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Name",
                    Value = pool?.Name ?? "",
                    Tier = 2,
                    IsVisible = true,
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Cluster",
                    Value = _clusterConfig?.Name ?? "",
                    Tier = 2,
                    IsAttribute = true,
                });
            }
        }

        /// <summary>
        /// Folder rows have no capacity, so it is always -1, and the used space is the du size
        /// clamped to 0 or more.
        /// </summary>
        private void AddFolderToStorageUnit(Folder folder)
        {
            if (folder != null)
            {
                var guid = Guid.NewGuid();
                StorageUnits.Add(new StorageUnit()
                {
                    StorageUnitKey = guid,
                    ServerId = _serverId,
                    Capacity = -1,
                    Used = folder.Size,
                    ObjectCount = -1,
                    LastPulledDate = _lastPulledDate.ToSelrifenDate()
                }
                );

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Name",
                    Value = folder.Path,
                    Tier = 2,
                    IsVisible = true,
                    IsAttribute = false,
                });

                StorageUnitAttributes.Add(new StorageUnitAttribute()
                {
                    StorageUnitKey = guid,
                    Name = "Storage Type",
                    Value = "Folder",
                    Tier = 2,
                    IsVisible = true,
                    IsAttribute = true
                });
            }
        }

        /// <summary>
        /// Creates a fresh query of the given type, fills in connection defaults, and runs it
        /// through the retry policy. Used for every fixed query that needs no extra parameters.
        /// </summary>
        private Task<TResponse> SendCommandWithRetry<TResponse, TQuery>(CancellationToken cancellationToken)
            where TQuery : GetQuerySshBase<TResponse>, new()
        {
            if (_connector is null)
                throw new InvalidOperationException("Connector is not initialized.");

            var query = new TQuery();
            PopulateSshQueryDefaults(query);
            return ExecuteCommandWithRetry<TResponse, TQuery>(query, cancellationToken);
        }

        /// <summary>
        /// Runs a query once, without the retry policy. Only SshOperationTimeoutException is
        /// caught, and it returns null; callers treat null as "size not collected".
        /// </summary>
        private async Task<TResponse> ExecuteSshCommandOnce<TResponse, TQuery>(TQuery query, CancellationToken cancellationToken)
            where TResponse : class
            where TQuery : GetQuerySshBase<TResponse>
        {
            PopulateSshQueryDefaults((GetQuerySshBase<TResponse>)query);
            // Attempt is set to 1 so the query reports a single first attempt; the retry path
            // increments Attempt instead.
            query.Attempt = 1;

            try
            {
                return await _mediator.Send(query, cancellationToken);
            }
            catch (SshOperationTimeoutException ex)
            {
                // 900 is only the value shown in the log when no connector is set; the actual
                // timeout comes from the connector in PopulateSshQueryDefaults.
                _logger.LogWarning(ex, "SSH command timed out after {TimeoutSeconds}s.", _connector?.SshCommandTimeoutSeconds ?? 900);
                return default!;
            }
        }

        /// <summary>
        /// Copies host, credentials, capture flags and the command timeout onto a query. Every
        /// query must pass through here before it is sent.
        /// </summary>
        private void PopulateSshQueryDefaults<TResponse>(GetQuerySshBase<TResponse> query)
        {
            if (_connector is null)
                throw new InvalidOperationException("Connector is not initialized.");

            query.HostUrl = _hostUrl;
            query.user = _user;
            query.password = _password;
            // Playback sets playback and Capture sets capture; any other mode leaves both
            // false.
            query.playback = _connector.CaptureMode == Selrifen.Capture.Capture.Playback;
            query.capture = _connector.CaptureMode == Selrifen.Capture.Capture.Capture;
            query.CommandTimeoutSeconds = _connector.SshCommandTimeoutSeconds;
        }

        /// <summary>
        /// True only for /ifs after trimming spaces and any trailing slashes, compared without
        /// case. Examples: "/ifs/", " /IFS " and "/ifs//" are true; "/ifs/data", null and blank are
        /// false.
        /// </summary>
        private static bool IsRootIfsPath(string? path)
        {
            return !string.IsNullOrWhiteSpace(path)
                && path!.Trim().TrimEnd('/').Equals("/ifs", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs a query under the Polly policy and captures the outcome instead of throwing inside
        /// Polly. Exception types the policy does not handle are not retried but are still
        /// captured. Any final failure is rethrown as an HttpRequestException wrapping the last
        /// exception.
        /// </summary>
        private async Task<TResponse> ExecuteCommandWithRetry<TResponse, TQuery>(TQuery query, CancellationToken cancellationToken)
            where TQuery : GetQuerySshBase<TResponse>
        {
            if (_retryPolicy is null)
                throw new InvalidOperationException("Retry Policy is not initialized.");

            var policyResult = await _retryPolicy.ExecuteAndCaptureAsync(async () =>
            {
                // Attempt is incremented on every try, so the query sees 1 on the first try when
                // it starts at 0, then 2, and so on.
                query.Attempt++;
                return await _mediator.Send(query, cancellationToken);
            });

            if (policyResult.Outcome == OutcomeType.Failure)
            {
                throw new HttpRequestException(policyResult.FinalException.Message, policyResult.FinalException);
            }

            return policyResult.Result;
        }

        private bool IsFolderToBeCollected()
        {
            // Returns true when no connector is set, because null differs from Zero.
            return _connector?.FolderDepthLevel != FolderDepthLevel.Zero;
        }

        private async Task InitializeLocalPropsAndConfigs(PowerScaleOneFSStorageCollectionRequest request, CancellationToken cancellationToken)
        {
            // The date is stored before any collection, so the stored value is written even when
            // the rest of the run fails.
            _lastPulledDate = await SetLastSuccesfulStorageUpdate();

            _connector = request.Connector;
            _serverId = request.ServerId;
            _user = request.Connector.Username;
            _password = request.Connector.Password;
            // ApiUrl is used when it is not empty, otherwise Server. Trailing slashes are removed
            // either way; for example, "host/" becomes "host".
            _hostUrl = (!string.IsNullOrEmpty(_connector?.ApiUrl) ? _connector?.ApiUrl ?? "" : _connector?.Server ?? "").TrimEnd('/');
            _method = _connector.CollectionMethod;
            // The enum is converted to its numeric value, and Zero maps to 0.
            _folderDepthLevel = _connector?.FolderDepthLevel == FolderDepthLevel.Zero ? 0 : Convert.ToInt32(_connector?.FolderDepthLevel);
        }

        private void PrepareSshRetryPolicy(PowerScaleOneFSStorageCollectionSshRequest request)
        {
            _logger.LogInformation("Preparing SSH Retry Policy");
            _logger.LogInformation("SSH command timeout configured to {TimeoutSeconds}s.", request.Connector?.SshCommandTimeoutSeconds ?? 900);

            // The retry count is ApiMaxRetry plus one, so the total number of tries is ApiMaxRetry
            // plus two. Example: ApiMaxRetry 2 gives 3 retries and 4 tries in all.
            var maxRetryAttempts = (request.Connector ?? throw new InvalidOperationException("Connector is not initialized.")).ApiMaxRetry + 1;

            // Produces one jittered delay per retry, starting near a median of one second and
            // growing after that.
            var delay = Backoff
                .DecorrelatedJitterBackoffV2(
                    medianFirstRetryDelay: TimeSpan.FromSeconds(1),
                    retryCount: maxRetryAttempts);

            // Only SSH, socket, timeout and IO exceptions are retried. Other exceptions fail on
            // the first try.
            _retryPolicy = Policy
                .Handle<SshException>()
                .Or<SocketException>()
                .Or<TimeoutException>()
                .Or<System.IO.IOException>()
                .WaitAndRetryAsync(
                sleepDurations: delay,
                onRetry: (ex, timeSpan, retryCount, context) =>
                {
                    // retryCount starts at 1, so with ApiMaxRetry 2 the log shows "Attempt 1/3"
                    // through "Attempt 3/3".
                    _logger.LogWarning($"SSH command failed. " +
                        $"Exception={ex.GetType().Name} Message={ex.Message}. " +
                        $"Retrying in {timeSpan.TotalSeconds:n1}s. " +
                        $"Attempt {retryCount}/{maxRetryAttempts}.");
                }
            );
        }

        private async Task<DateTime> SetLastSuccesfulStorageUpdate()
        {
            // Truncated to UTC midnight, so every run on the same UTC day stores the same value.
            DateTime lastPulledDate = DateTime.UtcNow.Date;
            var command = new InsertMiscellaneousValueCommand()
            {
                Key = "lastsuccessfulstorageupdate",
                Value = lastPulledDate.ToSelrifenDate().ToString()
            };
            // Sent without the cancellation token, so cancelling the run does not stop this write.
            await _mediator.Send(command);
            return lastPulledDate;
        }

        private async Task SetServerVersion(CancellationToken cancellationToken)
        {
            var onefsVersion = _version?.Version;
            // No version row is written when the version fetch returned no text.
            if (string.IsNullOrEmpty(onefsVersion)) return;
            _logger.LogInformation("Setting Server Version: {version}", onefsVersion);
            var command = new InsertMiscellaneousValueCommand()
            {
                Key = "serverversion",
                Value = onefsVersion,
            };
            await _mediator.Send(command, cancellationToken);
        }

        /// <summary>
        /// Units are inserted before attributes, and each attribute carries the key of a unit from
        /// the same run.
        /// </summary>
        private async Task InsertStorageUnitsAndAttributes(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);

            var insertStorageUnitCommand = new InsertStorageUnitsCommand()
            {
                StorageUnits = StorageUnits
            };
            // This send is not passed the cancellation token, while the attribute insert below is.
            await _mediator.Send(insertStorageUnitCommand);

            var insertStorageUnitAttrCommand = new InsertStorageUnitAttributesCommand()
            {
                StorageUnitAttributes = StorageUnitAttributes
            };

            await _mediator.Send(insertStorageUnitAttrCommand, cancellationToken);
        }
    }
}
