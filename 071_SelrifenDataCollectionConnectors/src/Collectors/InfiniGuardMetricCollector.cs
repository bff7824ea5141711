/*
 * Turns the API results cached on a CollectionContext into storage units and named attribute rows,
 * added to shared concurrent bags. Collect runs three phases in a fixed order: one system-level
 * unit, one unit per DDE node that has a state, and then a second "DDE App" unit for each of those
 * same nodes. Each phase has its own try/catch, so a failure in one phase is logged and the later
 * phases still run. Capacity values are sums or fallbacks over several optional sources.
 * Flash-cache size comes from the model name first and from per-node SSD cache statistics second.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Common;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Common;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors
{
    /// <summary>
    /// Holds no collection state of its own beyond the logger, so everything a run needs comes from
    /// the context and bags passed to Collect.
    /// </summary>
    public class InfiniGuardMetricCollector : IMetricCollector
    {
        /// <summary>
        /// Receives every phase's success, skip and error messages; the phases never rethrow, so
        /// this log is the only trace of a failed phase.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Bytes per flash-cache section, used only when the size has to be derived from backend
        /// section counts.
        /// </summary>
        private const double BytesPerFlashCacheSection = 131072.0;
        /// <summary>
        /// Extra multiplier applied together with BytesPerFlashCacheSection in the backend-derived
        /// flash-cache size.
        /// </summary>
        private const double FlashCacheGuiFactor = 1.59;

        /// <summary>
        /// The logger is stored as given and is used by every phase.
        /// </summary>
        public InfiniGuardMetricCollector(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The three phases share nothing but the arguments. Each one reads ctx independently and
        /// appends to the same two bags, which is why the bags are concurrent collections.
        /// </summary>
        public void Collect(
            CollectionContext ctx,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> attributes,
            CancellationToken ct)
        {
            // A phase that fails does not stop the next one. A cancellation raised inside a phase
            // is caught by that phase's catch and logged as an error, and each later phase checks
            // the token again on entry.
            CollectSystemMetrics(ctx, storageUnits, attributes, ct);
            CollectNodeMetrics(ctx, storageUnits, attributes, ct);
            CollectAppMetrics(ctx, storageUnits, attributes, ct);
        }

        private void CollectSystemMetrics(
            CollectionContext ctx,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> attributes,
            CancellationToken ct)
        {
            // Anything thrown after Helper.AddStorageUnit has run leaves that unit in the bag
            // without its attribute rows.
            try
            {
                ct.ThrowIfCancellationRequested();

                // GUI overview data takes precedence over plain system info for capacity, entity
                // counts and serial number. The SSA Express data has its own separate fallback
                // source.
                var guiSystem = ctx.GuiOverview?.Result?.System;
                var sys = ctx.SystemInfo?.Result;

                var capacity = guiSystem?.Capacity ?? sys?.Capacity;
                var entityCounts = guiSystem?.EntityCounts ?? sys?.EntityCounts;
                var sse = guiSystem?.SsaExpressInfo ?? ctx.SsaExpressInfo?.Result;
                var general = ctx.Config?.Result?.General;
                var infinisafeSpecificConfig = ctx.Config?.Result?.Infiniguard;
                var flashCache = ctx.Infinisafe?.Result;

                // A new Guid on every run, so the system unit's id is not stable between
                // collections; the attribute rows are tied to it below.
                var StorageUnitId = Guid.NewGuid();
                var storageName = ctx.GetSystemName("InfiniGuard");
                var serialNumber = guiSystem?.SerialNumber ?? sys?.SerialNumber ?? string.Empty;

                // When the overview has no physical capacity, the total becomes the sum of
                // TotalDiskCapacity over all DDE nodes. Example: nodes holding 10 TB and 6 TB give
                // 16 TB. With no nodes at all the value is 0.
                long totalCapacity = capacity?.TotalPhysicalCapacity ??
                                      ctx.DdeNodes?.Result?.Sum(n => n.State?.TotalDiskCapacity ?? 0) ?? 0;
                // Free space counts only nodes whose lifecycle is exactly "ACTIVE". Used and
                // reduction sizes below sum over every node. Example: an ACTIVE node with 3 TB
                // free and a standby node with 5 TB free give 3 TB.
                long freeSpaceBytes = ctx.DdeNodes?.Result?
                    .Where(n => n.State?.Lifecycle == "ACTIVE")
                    .Sum(n => n.State?.AvailableDiskCapacityFreeSpace ?? 0) ?? 0;
                long beforeReductionBytes = ctx.DdeNodes?.Result?.Sum(n => n.State?.DataSizeBeforeReduction ?? 0) ?? 0;
                long afterReductionBytes = ctx.DdeNodes?.Result?.Sum(n => n.State?.DataSizeAfterReduction ?? 0) ?? 0;
                long usedBytes = ctx.DdeNodes?.Result?.Sum(n => n.State?.UsedDiskCapacity ?? 0) ?? 0;

                string beforeReductionSize  = CapacityFormatter.ToHumanReadableSize(beforeReductionBytes);
                string afterReductionSize   = CapacityFormatter.ToHumanReadableSize(afterReductionBytes);
                string reductionRatio       = CapacityFormatter.CalculateRatioString(beforeReductionBytes, afterReductionBytes);
                // The snapshot total passed to the storage unit is the sum of the filesystem and
                // volume entity counts, each treated as 0 when missing.
                long totalSnapshotsCount    = (entityCounts?.Filesystems ?? 0) + (entityCounts?.Volumes ?? 0);

                Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc, StorageUnitId, totalCapacity, usedBytes, totalSnapshotsCount);

                // The version prefers the configuration's SystemVersion, then the GUI value, then
                // system info, and ends at an empty string.
                var version      = general?.SystemVersion ?? guiSystem?.Version ?? sys?.Version ?? string.Empty;
                var model        = guiSystem?.Model       ?? sys?.Model        ?? string.Empty;
                var operationalState = ctx.GetSystemHealth();
                var ssaExpressCapacity = CapacityFormatter.ToHumanReadableSize(sse?.TotalSsaExpressCapacity ?? 0);
                // CalculateFlashCacheBytes can return -1 when neither the model nor the stats give
                // a size, and that value is passed straight to the formatter.
                var flashCacheSize = CapacityFormatter.ToHumanReadableSize(
                    CalculateFlashCacheBytes(ctx.SystemStats?.Result?.SystemStats, model));
                var numOfLink      = ctx.Links?.Result?.Count ?? 0;
                var flashCacheLicense = numOfLink > 0 ? 1 : 0;
                var reservedInternalStorageForInfinisafe = infinisafeSpecificConfig?.ReservedSystemCapacity;
                // Stays 0 unless a positive percentage and a positive total both exist. Example: a
                // total of 1,000,000 bytes with ReservedSystemCapacity 5 gives 50,000 bytes.
                long reservedInternalCap = 0;
                if (reservedInternalStorageForInfinisafe.HasValue && reservedInternalStorageForInfinisafe.Value > 0 && totalCapacity > 0)
                    reservedInternalCap = (long)(totalCapacity * (reservedInternalStorageForInfinisafe.Value / 100.0));
                var infinisafeReservedCapacity = CapacityFormatter.ToHumanReadableSize(reservedInternalCap);
                int maxSnapshotsPerDde         = flashCache?.MaxSnapshotsPerDde ?? 0;
                var reservedSnapshotsPerDde    = flashCache?.ReservedInternalSnapshotsPerDde ?? 0;
                int maxUserSnapshotsPerDde     = flashCache?.MaxUserSnapshotsPerDde ?? 0;

                var totalPhysicalCapacity  = CapacityFormatter.ToHumanReadableSize(totalCapacity);
                var physicalUsedCapacity   = CapacityFormatter.ToHumanReadableSize(usedBytes, decimals: 2);
                var physicalFreeCapacity   = CapacityFormatter.ToHumanReadableSize(freeSpaceBytes);

                // Each tuple is (name, value, IsDescriptor, IsPrimary), the same shape as the
                // named tuples in the node and app phases. Only "Storage Name" and "Storage Type"
                // set the third flag.
                var attributeData = new List<(string, string, bool, bool)>()
                {
                    ("Storage Name",           storageName,        true,  false),
                    ("Storage Type",           "System",           true,  true),
                    ("Native ID",              serialNumber,       false, true),
                    ("Operational State",      operationalState,      false, true),
                    ("Model",                  model,              false, true),
                    ("Serial Number",          serialNumber,       false, true),
                    ("Software Version",       version,            false, true),
                    ("Physical Total Capacity",totalPhysicalCapacity, false, true),
                    ("Physical Used Capacity", physicalUsedCapacity,  false, true),
                    ("Physical Free Capacity", physicalFreeCapacity,  false, true),
                    ("Free",                   freeSpaceBytes.ToString(), false, true),
                    ("Before Reduction",        beforeReductionSize,  false, true),
                    ("After Reduction",         afterReductionSize,   false, true),
                    ("Reduction Ratio",         reductionRatio,       false, true),
                    ("SSA Express Capacity",   ssaExpressCapacity,     false, true),
                    ("Available Flash Cache",  flashCacheSize,         false, true),
                    ("Hardware Status",        ctx.GetSystemHealth(),  false, true),
                    ("Snapshots - User Limit",         maxUserSnapshotsPerDde.ToString(), false, true),
                    ("Snapshots - System Limit",       (maxSnapshotsPerDde - maxUserSnapshotsPerDde).ToString(), false, true),
                };

                // The system unit's rows are added with level argument 1, while node and app units
                // use 2.
                Helper.AddStorageUnitAttributes(attributes, StorageUnitId, 1, attributeData);

                _logger.LogInformation("InfiniGuard system metrics collected.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while collecting InfiniGuard system metrics.");
            }
        }

        private void CollectNodeMetrics(
            CollectionContext ctx,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> attributes,
            CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // An empty or missing node list means no node units are produced; the method logs
                // a warning and returns.
                var ddeNodes = ctx.DdeNodes?.Result;
                if (ddeNodes == null || ddeNodes.Count == 0)
                {
                    _logger.LogWarning("InfiniGuard node metrics skipped: no DDE nodes returned.");
                    return;
                }

                int processed = 0;
                var systemName = ctx.GetSystemName("InfiniGuard");

                foreach (var node in ddeNodes)
                {
                    var state = node.State;
                    // Nodes without a state are skipped entirely, so they get neither a unit nor
                    // attributes and are left out of processed.
                    if (state is null)
                    {
                        _logger.LogDebug("Skipping DDE node {Id}: state is null.", node.Id);
                        continue;
                    }

                    var nodeStorageUnitId = Guid.NewGuid();

                    // When the total is missing it falls back to the used size. Example: total
                    // null and used 500 give a total of 500.
                    long nodeTotalCapacity = state.TotalDiskCapacity ?? state.UsedDiskCapacity ?? 0;
                    long nodeUsedCapacity  = state.UsedDiskCapacity  ?? 0;
                    // Free space tries two reported fields before deriving total minus used,
                    // clamped at zero. In the example above the derived value is 0.
                    long nodeFreeSpace     = state.AvailableDiskCapacityFreeSpace
                                           ?? state.AvailableDiskCapacity
                                           ?? Math.Max(0, nodeTotalCapacity - nodeUsedCapacity);
                    long nodeSnapshots     = node.StateSnapshotsCount ?? 0;

                    Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc, nodeStorageUnitId, nodeTotalCapacity, nodeUsedCapacity, nodeSnapshots);
                    // processed counts only nodes that reached AddStorageUnit, and it feeds the
                    // closing log message.
                    processed++;

                    // A blank label is replaced by "DDE Node" plus the NodeId, or the Id when
                    // NodeId is null. The native id below uses the same fallback.
                    string nodeName = !string.IsNullOrWhiteSpace(node.Label)
                        ? node.Label
                        : $"DDE Node {node.NodeId?.ToString() ?? node.Id.ToString()}";

                    string nodeNativeId = node.NodeId?.ToString() ?? node.Id.ToString();

                    var totalCapacityH   = CapacityFormatter.ToHumanReadableSize(nodeTotalCapacity);
                    var usedCapacityH    = CapacityFormatter.ToHumanReadableSize(nodeUsedCapacity);
                    var freeSpaceH       = CapacityFormatter.ToHumanReadableSize(nodeFreeSpace);
                    // The percentage formatter is only called for a positive total; otherwise the
                    // row reads "N/A".
                    var usagePercentage     = nodeTotalCapacity > 0 ? CapacityFormatter.ToUsagePercentage(nodeUsedCapacity, nodeTotalCapacity) : "N/A";
                    var beforeReductionSize = CapacityFormatter.ToHumanReadableSize(state.DataSizeBeforeReduction ?? 0);
                    var afterReductionSize  = CapacityFormatter.ToHumanReadableSize(state.DataSizeAfterReduction ?? 0);
                    var reductionRatio      = CapacityFormatter.CalculateRatioString(state.DataSizeBeforeReduction ?? 0, state.DataSizeAfterReduction ?? 0);

                    var attributeData = new List<(string AttributeName, string AttributeValue, bool IsDescriptor, bool IsPrimary)>
                    {
                        ("Storage Name",               nodeName,                        true,  false),
                        ("Storage Type",               "DDE Node",                      true,  true),
                        ("Native ID",                  nodeNativeId,                    false, true),
                        ("System Name",                systemName,                      false, true),
                        ("Node Id",                    node.NodeId?.ToString()?? string.Empty,   false, true),
                        ("DDE Instance Version",       node.DdeInstanceVersion ?? string.Empty, false, true),
                        ("Health State",               state.Health ?? "N/A",            false, true),
                        ("Lifecycle State",            state.Lifecycle ?? "N/A",         false, true),
                        ("Disk Total Capacity",        totalCapacityH,                   false, true),
                        ("Disk Used Capacity",         usedCapacityH,                    false, true),
                        ("Disk Available Capacity",    freeSpaceH,                       false, true),
                        ("Disk Usage Percentage",      usagePercentage,                  false, true),
                        ("Before Reduction",           beforeReductionSize,              false, true),
                        ("After Reduction",            afterReductionSize,               false, true),
                        ("Reduction Ratio",            reductionRatio,                   false, true),
                        ("Snapshots Count",            nodeSnapshots.ToString(),         false, true),
                        ("Snapshots Allocated",        (node.StateSnapshotsAllocated ?? 0).ToString(), false, true),
                    };

                    // A failure on one node jumps to the catch, so nodes after it are not
                    // processed while earlier nodes stay in the bags.
                    Helper.AddStorageUnitAttributes(attributes, nodeStorageUnitId, 2, attributeData);
                }

                _logger.LogInformation("InfiniGuard node metrics collected for {Count} nodes.", processed);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while collecting InfiniGuard node metrics.");
            }
        }

        private void CollectAppMetrics(
            CollectionContext ctx,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> attributes,
            CancellationToken ct)
        {
            try
            {
                ct.ThrowIfCancellationRequested();

                // Iterates the same DDE node list as CollectNodeMetrics, so every node with a
                // state also yields this second, separate "DDE App" unit with its own new Guid.
                var ddeNodes = ctx.DdeNodes?.Result;
                if (ddeNodes == null || ddeNodes.Count == 0)
                {
                    _logger.LogWarning("DDE App metrics skipped – no DDE Nodes found.");
                    return;
                }

                var systemName = ctx.GetSystemName("InfiniGuard");
                foreach (var nodeAtt in ddeNodes)
                {
                    var ddeNode = nodeAtt.State;

                    if (ddeNode != null)
                    {
                        // Location 1 and 2 map to the two named apps, and any other value is
                        // labelled "Standby". Several standby nodes therefore share one storage
                        // name.
                        var name = nodeAtt.Location switch
                        {
                            1 => "DDE App A",
                            2 => "DDE App B",
                            _ => "Standby"
                        };

                        // Uses the same capacity fallbacks as the node phase, so a node's app unit
                        // and node unit report identical sizes.
                        long totalCapacity = ddeNode.TotalDiskCapacity ?? ddeNode.UsedDiskCapacity ?? 0;
                        long usedCapacity = ddeNode.UsedDiskCapacity ?? 0;
                        long freeSpace = ddeNode.AvailableDiskCapacityFreeSpace ?? ddeNode.AvailableDiskCapacity ?? Math.Max(0, totalCapacity - usedCapacity);
                        long snapshotsCount = nodeAtt.StateSnapshotsCount ?? 0;

                        var ddeAppStorageUnitId = Guid.NewGuid();

                        Helper.AddStorageUnit(storageUnits, ctx.ServerId, ctx.LastPulledDateUtc, ddeAppStorageUnitId, totalCapacity, usedCapacity, snapshotsCount);

                        var totalCapacityH = CapacityFormatter.ToHumanReadableSize(totalCapacity);
                        var usedCapacityH = CapacityFormatter.ToHumanReadableSize(usedCapacity);
                        var freeSpaceH = CapacityFormatter.ToHumanReadableSize(freeSpace);
                        var usagePercentage  = totalCapacity > 0 ? CapacityFormatter.ToUsagePercentage(usedCapacity, totalCapacity) : "N/A";
                        var beforeReductionSize = CapacityFormatter.ToHumanReadableSize(ddeNode.DataSizeBeforeReduction ?? 0);
                        var afterReductionSize  = CapacityFormatter.ToHumanReadableSize(ddeNode.DataSizeAfterReduction ?? 0);
                        var reductionRatio      = CapacityFormatter.CalculateRatioString(ddeNode.DataSizeBeforeReduction ?? 0, ddeNode.DataSizeAfterReduction ?? 0);
                        // The native id matches the node unit's native id for the same node, so
                        // the two units differ only by storage type, name and their generated ids.
                        var appNodeNativeId = nodeAtt.NodeId?.ToString() ?? nodeAtt.Id.ToString();

                        var healthState = ddeNode.Health ?? "N/A";
                        var lifecycleState = ddeNode.Lifecycle ?? "N/A";

                        // Unlike the node rows, these leave out Node Id and DDE Instance Version.
                        var attributeData = new List<(string AttributeName, string AttributeValue, bool IsDescriptor, bool IsPrimary)>()
                        {
                            ("Storage Name",            name,                             true,  false),
                            ("Storage Type",            "DDE App",                        true,  true),
                            ("Native ID",               appNodeNativeId,                  false, true),
                            ("System Name",             systemName,                       false, true),
                            ("Health State",            healthState,                      false, true),
                            ("Lifecycle State",         lifecycleState,                   false, true),
                            ("Disk Total Capacity",     totalCapacityH,                   false, true),
                            ("Disk Used Capacity",      usedCapacityH,                    false, true),
                            ("Disk Available Capacity", freeSpaceH,                       false, true),
                            ("Disk Usage Percentage",   usagePercentage,                  false, true),
                            ("Before Reduction",        beforeReductionSize,              false, true),
                            ("After Reduction",         afterReductionSize,               false, true),
                            ("Reduction Ratio",         reductionRatio,                   false, true),
                            ("Snapshots Count",         snapshotsCount.ToString(),        false, true),
                            ("Snapshots Allocated",     (nodeAtt.StateSnapshotsAllocated ?? 0).ToString(), false, true),
                        };

                        Helper.AddStorageUnitAttributes(attributes, ddeAppStorageUnitId, 2, attributeData);
                    }
                }

                _logger.LogInformation("DDE App metrics collected.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while collecting DDE App metrics.");
            }
        }   

        /// <summary>
        /// The model table wins over backend statistics whenever it recognises the model. -1 is
        /// returned only when both lookups give null.
        /// </summary>
        public long CalculateFlashCacheBytes(List<InfiniguardSystemNodeStats> systemStats, string model)
        {
            long? modelBytes = GetFlashCacheBytesByModel(model);
            if (modelBytes.HasValue)
                return modelBytes.Value;

            long? backendBytes = GetFlashCacheBytesFromBackend(systemStats);
            if (backendBytes.HasValue)
                return backendBytes.Value;

            return -1;
        }

        /// <summary>
        /// Returns null for blank or unlisted models, which sends the caller on to the backend
        /// statistics.
        /// </summary>
        private long? GetFlashCacheBytesByModel(string model)
        { 
            double b4306Value = 2.88e13;
            double b4260Value = 2.4e13;

            if (string.IsNullOrWhiteSpace(model))
                return null;

            // Trimming and upper-casing make the match case-insensitive. Contains matches the
            // model codes anywhere in the string, so longer model names still match.
            var normalizedModel = model.Trim().ToUpperInvariant();

            // Three model codes share the same fixed size; B4260 has its own, smaller value.
            if (normalizedModel.Contains("B4306") ||
                normalizedModel.Contains("B4312") ||
                normalizedModel.Contains("B4320"))
            {
                return (long)b4306Value;
            }

            if (normalizedModel.Contains("B4260"))
            {
                return (long)b4260Value;
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null or empty list, or when no node reports a positive section count.
        /// </summary>
        private long? GetFlashCacheBytesFromBackend(List<InfiniguardSystemNodeStats> stats)
        {
            if (stats == null || stats.Count == 0)
                return null;

            // The first node with SSD cache stats and a positive total decides the result; later
            // nodes are not looked at.
            foreach (var node in stats)
            {
                if (node?.SsdCacheStats != null)
                {
                    var total = node.SsdCacheStats.TotalSectionCapacityFlashCache;
                    if (total > 0)
                    {
                        // Sections are multiplied by bytes per section and by the extra factor.
                        // Example: 1000 sections give 1000 × 131072 × 1.59 = 208,404,480 bytes,
                        // truncated by the cast to long.
                        return (long)(total * BytesPerFlashCacheSection * FlashCacheGuiFactor);
                    }
                }
            }

            return null;
        }
    }
}
