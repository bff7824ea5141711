/*
 * Turns the already fetched data in a CollectionContext (GUI overview, system info, pools and
 * datasets) into StorageUnit rows and matching name/value attribute rows, which are added to the
 * caller's concurrent bags. Collect runs three steps in a fixed order: the system, then each pool,
 * then each filesystem or volume dataset. Every step reads only from the context, so no step
 * depends on another's output. Each unit gets a fresh Guid that ties its StorageUnit to its
 * attributes. Each step has its own try/catch that logs the error, so a failure or a cancellation
 * in one step is not passed to the caller and the next step still runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selrifen.DataCollection.Connectors.InfiniGuard.Common;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors
{
    /// <summary>
    /// InfiniBox metric collector.
    /// Builds System / Pool / Filesystem / Volume objects from the API DTOs.
    /// </summary>
    public class InfiniBoxMetricCollector : IMetricCollector
    {
        private readonly ILogger _logger;

        public InfiniBoxMetricCollector(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Collects all metrics.
        /// </summary>
        public void Collect(CollectionContext ctx, ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct)
        {
            // Each of these calls catches its own exceptions, so one that fails still lets the
            // next one run. A cancelled token makes each call throw at its start and log an error.
            CollectSystemMetrics(ctx, storageUnits, attributes, ct);
            CollectPools(ctx, storageUnits, attributes, ct);
            CollectDatasets(ctx, storageUnits, attributes, ct);
        }

        // ════════════════════════════════════════════════════════════════════
        // System
        // ════════════════════════════════════════════════════════════════════

        private void CollectSystemMetrics(CollectionContext ctx, ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // System capacity is preferred; pool totals are summed when it is missing.
                var guiSys = ctx.GuiOverview?.Result?.System;
                var sysInfo = ctx.SystemInfo?.Result;
                // The GUI overview capacity wins over the system info capacity. When both are
                // null, every capacity figure below is summed from the pools instead.
                var capacity = guiSys?.Capacity ?? sysInfo?.Capacity;
                var pools = ctx.Pools?.Result;

                // A new random id is made on each call, so the same system gets a different Guid
                // on every collection run. Only this Guid links the StorageUnit added below to its
                // attribute rows.
                var systemId = Guid.NewGuid();
                var systemName = ctx.GetSystemName("InfiniBox");
                // The serial number comes from the GUI overview first, then system info, then an
                // empty string. It is reused as the Native ID attribute.
                var serialNumber = guiSys?.SerialNumber ?? sysInfo?.SerialNumber ?? string.Empty;

                // The fallback applies per field, so a capacity object whose TotalPhysicalCapacity
                // is null still falls back to the pool sum. Example: with capacity null and pools
                // reporting 100 and null, the total is 100. With no pools either, it is 0.
                long physicalTotal = capacity?.TotalPhysicalCapacity ?? (pools?.Sum(p => p.TotalPhysicalCapacity ?? 0) ?? 0);
                long physicalUsed = capacity?.TotalAllocatedPhysicalSpace ?? (pools?.Sum(p => p.AllocatedPhysicalSpace ?? 0) ?? 0);
                // This is clamped at zero because used can come from a different source than
                // total. For example, total 100 and used 120 gives 0, not -20.
                long physicalFree = Math.Max(0, physicalTotal - physicalUsed);

                // Filesystems plus volumes from the GUI overview counts. A result of 0 falls
                // through to system info, and then to counting datasets. Example: GUI reports 0
                // and 0, while system info reports 3 filesystems and 2 volumes, which gives 5.
                long volumeCount = (guiSys?.EntityCounts?.Filesystems ?? 0) + (guiSys?.EntityCounts?.Volumes ?? 0);
                if (volumeCount == 0)
                {
                    volumeCount = (sysInfo?.EntityCounts?.Filesystems ?? 0) + (sysInfo?.EntityCounts?.Volumes ?? 0);
                }
                // The last fallback counts dataset entries whose type matches ignoring case.
                // Entries of any other type are not counted.
                if (volumeCount == 0 && ctx.Datasets?.Result != null)
                {
                    volumeCount = ctx.Datasets.Result.Count(d => string.Equals(d.DatasetType, "FILESYSTEM", StringComparison.OrdinalIgnoreCase))
                                  + ctx.Datasets.Result.Count(d => string.Equals(d.DatasetType, "VOLUME", StringComparison.OrdinalIgnoreCase));
                }

                // The unit row is added before the attributes are built. An exception while
                // building them leaves this row in the bag without attribute rows.
                Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc,
                    systemId, physicalTotal, physicalUsed, volumeCount);

                long virtualTotal = capacity?.TotalVirtualCapacity ?? (pools?.Sum(p => p.TotalVirtualCapacity ?? 0) ?? 0);
                long virtualFree = capacity?.FreeVirtualSpace ?? (pools?.Sum(p => p.FreeVirtualSpace ?? 0) ?? 0);
                // When UsedVirtualCapacity is missing, used is total minus free, clamped at zero.
                // Example: total 500 and free 200 gives 300. Total and free may themselves come
                // from pool sums at this point.
                long virtualUsed = capacity?.UsedVirtualCapacity ?? Math.Max(0, virtualTotal - virtualFree);
                string dataReductionRatio = CapacityFormatter.ToRatioString(capacity?.DataReductionRatio);

                var systemHealth = ctx.GetSystemHealth();
                var model = guiSys?.Model ?? sysInfo?.Model ?? string.Empty;
                var nativeId = serialNumber;
                var softwareVersion = guiSys?.Version ?? sysInfo?.Version ?? string.Empty;
                string physicalTotalHr = CapacityFormatter.ToHumanReadableSize(physicalTotal);
                string physicalUsedHr = CapacityFormatter.ToHumanReadableSize(physicalUsed);
                string physicalFreeHr = CapacityFormatter.ToHumanReadableSize(physicalFree);
                string physicalUtilHr = CapacityFormatter.ToUsagePercentage(physicalUsed, physicalTotal);
                string virtualTotalHr = CapacityFormatter.ToHumanReadableSize(virtualTotal);
                string virtualUsedHr = CapacityFormatter.ToHumanReadableSize(virtualUsed);
                string virtualFreeHr = CapacityFormatter.ToHumanReadableSize(virtualFree);
                string virtualUtilHr = CapacityFormatter.ToUsagePercentage(virtualUsed, virtualTotal);
                // Remaining percentage is free over total, the counterpart of the utilization on
                // the line above.
                string virtualRemainingPct = CapacityFormatter.ToUsagePercentage(virtualFree, virtualTotal);
                // The pool fallback here is the same sum used for physicalUsed. The virtual figure
                // on the next line has no pool fallback and becomes 0 when the capacity data lacks
                // it.
                long physAllocInPools = capacity?.AllocatedPhysicalSpaceWithinPools ?? (pools?.Sum(p => p.AllocatedPhysicalSpace ?? 0) ?? 0);
                long virtAllocInPools = capacity?.AllocatedVirtualSpaceWithinPools ?? 0;
                string physAllocInPoolsHr = CapacityFormatter.ToHumanReadableSize(physAllocInPools);
                string virtAllocInPoolsHr = CapacityFormatter.ToHumanReadableSize(virtAllocInPools);
                // Each tuple is name, value and two flags. Only "Storage Name" and "Storage Type"
                // set the first flag, and only "Storage Name" clears the second. "Free" carries
                // the raw number, unlike the formatted capacity strings. "Hardware Status" repeats
                // the health value used for "Operational State".
                var attributeList = new List<(string, string, bool, bool)>
                {
                    ("Storage Name",               systemName,                 true,  false),
                    ("Storage Type",               "System",                   true,  true),
                    ("Native ID",                  nativeId,                   false, true),
                    ("Operational State",          systemHealth,               false, true),
                    ("Model",                      model,                      false, true),
                    ("Serial Number",              serialNumber,               false, true),
                    ("Software Version",           softwareVersion,            false, true),
                    ("Physical Total Capacity",    physicalTotalHr,            false, true),
                    ("Physical Used Capacity",     physicalUsedHr,             false, true),
                    ("Physical Free Capacity",     physicalFreeHr,             false, true),
                    ("Free",                       physicalFree.ToString(),    false, true),
                    ("Reduction Ratio",            dataReductionRatio,         false, true),
                    ("Virtual Total Capacity",     virtualTotalHr,             false, true),
                    ("Virtual Used Capacity",      virtualUsedHr,              false, true),
                    ("Virtual Free Capacity",      virtualFreeHr,              false, true),
                    ("Virtual Capacity Remaining %", virtualRemainingPct,      false, true),
                    ("Virtual Utilization %",        virtualUtilHr,           false, true),
                    ("Hardware Status", systemHealth, false, true),
                    ("Physical Allocated Within Pools", physAllocInPoolsHr,    false, true),
                    ("Virtual Allocated Within Pools",  virtAllocInPoolsHr,    false, true)
                };

                // The system's attributes are added with 1, while pools and datasets use 2.
                Helper.AddStorageUnitAttributes(attributes, systemId, 1, attributeList);

                _logger.LogInformation("InfiniBox system metrics collected.");
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so Collect goes on to pools.
                _logger.LogError(ex, "Error while collecting InfiniBox system metrics.");
            }
        }

        // ════════════════════════════════════════════════════════════════════
        // Pools
        // ════════════════════════════════════════════════════════════════════

        private void CollectPools(CollectionContext ctx, ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // A null or empty pool list ends this step without a log entry and without adding
                // any rows.
                if (ctx.Pools?.Result == null || ctx.Pools.Result.Count == 0)
                {
                    return;
                }

                // The system name is looked up again in each step, because the steps share no
                // state.
                var systemName = ctx.GetSystemName("InfiniBox");

                foreach (var pool in ctx.Pools.Result)
                {
                    ct.ThrowIfCancellationRequested();

                    Guid poolGuid = Guid.NewGuid();
                    var nativeId = pool.Id.ToString();
                    // An unnamed pool uses its numeric id as its name. Datasets are then matched
                    // to the pool against that id string.
                    var poolName = pool.Name ?? nativeId;

                    // Datasets belong to a pool when their PoolName equals the pool name, ignoring
                    // case. The type is not filtered here, so datasets of every type count toward
                    // the pool figures.
                    bool poolHasDatasets = ctx.Datasets?.Result != null
                        && ctx.Datasets.Result.Any(d => string.Equals(d.PoolName, poolName, StringComparison.OrdinalIgnoreCase));

                    long datasetSizeFromFiles = 0;
                    long datasetAllocatedFromFiles = 0;
                    int datasetEntityCountFromFiles = 0;
                    if (poolHasDatasets)
                    {
                        // Each pool scans the dataset list three times, so the cost grows with
                        // pools times datasets. Example: datasets with Size 10, and with Size null
                        // but VirtualCapacity 5, sum to 15. A dataset with neither adds 0.
                        datasetSizeFromFiles = ctx.Datasets.Result
                            .Where(d => string.Equals(d.PoolName, poolName, StringComparison.OrdinalIgnoreCase))
                            .Sum(d => d.Size ?? d.VirtualCapacity ?? 0);
                        datasetAllocatedFromFiles = ctx.Datasets.Result
                            .Where(d => string.Equals(d.PoolName, poolName, StringComparison.OrdinalIgnoreCase))
                            .Sum(d => d.Allocated ?? 0);
                        datasetEntityCountFromFiles = ctx.Datasets.Result
                            .Count(d => string.Equals(d.PoolName, poolName, StringComparison.OrdinalIgnoreCase));
                    }

                    long physicalTotal = pool.TotalPhysicalCapacity ?? 0;
                    // The dataset size sum replaces the pool's physical total only when the pool
                    // reports 0 or null.
                    if (physicalTotal == 0 && datasetSizeFromFiles > 0)
                    {
                        physicalTotal = datasetSizeFromFiles;
                    }

                    long physicalUsed = pool.AllocatedPhysicalSpace ?? 0;
                    if (physicalUsed == 0 && datasetAllocatedFromFiles > 0)
                    {
                        physicalUsed = datasetAllocatedFromFiles;
                    }

                    // A reported FreePhysicalSpace is used as given and is not recomputed from a
                    // substituted total or used. Without it, the value is total minus used,
                    // clamped. Example: 200 and 50 gives 150.
                    long physicalFree = pool.FreePhysicalSpace ?? Math.Max(0, physicalTotal - physicalUsed);

                    long virtualTotal = pool.TotalVirtualCapacity ?? 0;
                    // The same dataset size sum also stands in for a missing or zero virtual
                    // total.
                    if (virtualTotal == 0 && datasetSizeFromFiles > 0)
                    {
                        virtualTotal = datasetSizeFromFiles;
                    }

                    long virtualFree = pool.FreeVirtualSpace ?? 0;
                    // A null FreeVirtualSpace counts as 0, which makes virtual used equal to the
                    // whole virtual total.
                    long virtualUsed = Math.Max(0, virtualTotal - virtualFree);

                    // Like the capacities, the entity count falls back to the number of matching
                    // datasets only when the pool reports 0 or null.
                    long dataSetCount = pool.EntitiesCount ?? 0;
                    if (dataSetCount == 0 && datasetEntityCountFromFiles > 0)
                    {
                        dataSetCount = datasetEntityCountFromFiles;
                    }

                    // The pool's unit row uses the possibly substituted figures, so it can reflect
                    // dataset sums rather than what the pool itself reported.
                    Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc,
                        poolGuid, physicalTotal, physicalUsed, dataSetCount);

                    string dataReductionRatio = CapacityFormatter.ToRatioString(pool.DataReductionRatio);
                    var poolType = pool.Type ?? pool.MediaType ?? string.Empty;
                    var poolState = pool.State ?? string.Empty;

                    // Pool total strings get a " TOTAL" suffix, which the system and dataset
                    // totals do not have.
                    string totalCapacityHr = $"{CapacityFormatter.ToHumanReadableSize(physicalTotal)} TOTAL";
                    string usedCapacityHr = $"{CapacityFormatter.ToHumanReadableSize(physicalUsed)}";
                    string freeCapacityHr = $"{CapacityFormatter.ToHumanReadableSize(physicalFree)}";
                    string usedCapacityPercentage = CapacityFormatter.ToUsagePercentage(physicalUsed, physicalTotal);
                    string virtualTotalCapacityHr = $"{CapacityFormatter.ToHumanReadableSize(virtualTotal)} TOTAL";
                    string virtualUsedSpaceHr = $"{CapacityFormatter.ToHumanReadableSize(virtualUsed)}";
                    string virtualFreeHr = CapacityFormatter.ToHumanReadableSize(virtualFree);
                    string virtualUsagePct = CapacityFormatter.ToUsagePercentage(virtualUsed, virtualTotal);
                    string virtualRemainingPct = CapacityFormatter.ToUsagePercentage(virtualFree, virtualTotal);
                    // "Virtual Usage Percentage" and "Virtual Utilization %" carry the same value.
                    // "Virtual Allocated Space" holds the derived virtual used figure.
                    var poolAttributeList = new List<(string, string, bool, bool)>
                    {
                        ("Storage Name",              poolName,               true,  false),
                        ("Storage Type",              "Pool",                 true,  true),
                        ("System Name",               systemName,             false, true),
                        ("Native ID",                 nativeId,               false, true),
                        ("Type",                      poolType,               false, true),
                        ("State",                     poolState,              false, true),
                        ("Reduction Ratio",           dataReductionRatio,     false, true),
                        ("Physical Total Capacity",   totalCapacityHr,        false, true),
                        ("Physical Used Capacity",    usedCapacityHr,         false, true),
                        ("Physical Free Capacity",    freeCapacityHr,         false, true),
                        ("Free",                      physicalFree.ToString(),false, true),
                        ("Virtual Total Capacity",    virtualTotalCapacityHr, false, true),
                        ("Virtual Allocated Space",   virtualUsedSpaceHr,     false, true),
                        ("Virtual Free Capacity",     virtualFreeHr,          false, true),
                        ("Virtual Usage Percentage",  virtualUsagePct,        false, true),
                        ("Virtual Capacity Remaining %", virtualRemainingPct, false, true),
                        ("Virtual Utilization %",        virtualUsagePct,    false, true)
                    };

                    Helper.AddStorageUnitAttributes(attributes, poolGuid, 2, poolAttributeList);
                }

                // The count logged is the size of the whole pool list, and the catch below stops
                // the loop at the first pool that throws.
                _logger.LogInformation("{Count} Pools collected.", ctx.Pools.Result.Count);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while collecting Pool metrics.");
            }
        }

        // ════════════════════════════════════════════════════════════════════
        // Datasets (Filesystems and Volumes)
        // ════════════════════════════════════════════════════════════════════

        private void CollectDatasets(CollectionContext ctx, ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> attributes, CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // No datasets means nothing to add. The step returns without logging.
                if (ctx.Datasets?.Result == null || ctx.Datasets.Result.Count == 0)
                {
                    return;
                }

                var systemName = ctx.GetSystemName("InfiniBox");

                foreach (var dataset in ctx.Datasets.Result)
                {
                    ct.ThrowIfCancellationRequested();

                    // The type is upper-cased with invariant rules so the comparison ignores case.
                    // A null type becomes empty and is skipped.
                    string datasetTypeUpper = dataset.DatasetType?.ToUpperInvariant() ?? string.Empty;
                    if (datasetTypeUpper != "FILESYSTEM" && datasetTypeUpper != "VOLUME")
                    {
                        continue;
                    }

                    Guid datasetGuid = Guid.NewGuid();
                    var nativeId = dataset.Id.ToString();
                    var datasetName = dataset.Name ?? nativeId;

                    // The total falls back from Size to VirtualCapacity to Allocated. Example:
                    // Size and VirtualCapacity are null and Allocated is 40, which gives total 40,
                    // used 40 and free 0.
                    long logicalTotal = dataset.Size ?? dataset.VirtualCapacity ?? dataset.Allocated ?? 0;
                    long logicalUsed = dataset.Allocated ?? 0;

                    // Used is capped at total only when total is positive. Example: Size 0 with
                    // Allocated 50 keeps used at 50, and free is clamped to 0 on the next line.
                    if (logicalTotal > 0 && logicalUsed > logicalTotal)
                    {
                        logicalUsed = logicalTotal;
                    }

                    long logicalFree = Math.Max(0, logicalTotal - logicalUsed);

                    // TreeAllocated is reported as the "Snapshots Allocated" attribute and
                    // defaults to 0.
                    long treeSnapshotsOrChildren = dataset.TreeAllocated ?? 0;

                    string storageUnitType = datasetTypeUpper == "FILESYSTEM" ? "Filesystem" : "Volume";
                    // Datasets pass -1 as the object count, where the system and pools pass entity
                    // counts.
                    Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc,
                        datasetGuid, logicalTotal, logicalUsed, objectCount: -1);

                    string totalCapacityHr = CapacityFormatter.ToHumanReadableSize(logicalTotal);
                    string usedCapacityHr = CapacityFormatter.ToHumanReadableSize(logicalUsed);
                    string freeCapacityHr = CapacityFormatter.ToHumanReadableSize(logicalFree);
                    string snapshotsHr = CapacityFormatter.ToHumanReadableSize(treeSnapshotsOrChildren);
                    string dataReductionRatio = CapacityFormatter.ToRatioString(dataset.DataReductionRatio);
                    string compressionEnabled = dataset.CompressionEnabled.ToYesNoString();
                    string writeProtected = dataset.WriteProtected.ToYesNoString();
                    // Only a provisioning type equal to "THIN", ignoring case, gives "Yes". A null
                    // or any other value gives "No".
                    string thinProvisioned = string.Equals(dataset.ProvisioningType, "THIN", StringComparison.OrdinalIgnoreCase) ? "Yes" : "No";
                    string poolName = dataset.PoolName ?? string.Empty;
                    string lockState = dataset.LockState ?? string.Empty;
                    string securityStyle = dataset.SecurityStyle ?? string.Empty;

                    // Datasets list their pool name first and add flags such as compression, write
                    // protection and lock state. The logical figures are stored under the
                    // "Physical" capacity names.
                    var datasetAttributeList = new List<(string, string, bool, bool)>
                    {
                        ("Pool",                    poolName,                   false, true),
                        ("Storage Name",            datasetName,                true,  false),
                        ("Storage Type",            storageUnitType,            true,  true),
                        ("System Name",             systemName,                 false, true),
                        ("Native ID",               nativeId,                   false, true),
                        ("Free",                    logicalFree.ToString(),     false, true),
                        ("Physical Total Capacity", totalCapacityHr,            false, true),
                        ("Physical Used Capacity",  usedCapacityHr,             false, true),
                        ("Physical Free Capacity",  freeCapacityHr,             false, true),
                        ("Snapshots Allocated",     snapshotsHr,                false, true),
                        ("Reduction Ratio",         dataReductionRatio,         false, true),
                        ("Compression Enabled",     compressionEnabled,         false, true),
                        ("Thin Provisioned",        thinProvisioned,            false, true),
                        ("Write Protected",         writeProtected,             false, true),
                        ("Lock State",              lockState,                  false, true),
                        ("Security Style",          securityStyle,              false, true)
                    };

                    // Datasets are added with the same 2 as pools.
                    Helper.AddStorageUnitAttributes(attributes, datasetGuid, 2, datasetAttributeList);
                }

                // The logged count includes datasets of other types that were skipped above.
                _logger.LogInformation("{Count} Datasets/Filesystems collected.", ctx.Datasets.Result.Count);
            }
            catch (Exception ex)
            {
                // A failure here stops the remaining datasets, but rows already added stay in the
                // bags.
                _logger.LogError(ex, "Error while collecting Dataset/Filesystem metrics.");
            }
        }
    }
}
