/*
 * Gathers one appliance-level storage row and one row per MTree for a server from the Data Domain
 * REST repository, each row paired with name/value attribute rows that share its freshly generated
 * GUID key. Collect starts the system, file-system, encryption and MTree-list requests together
 * and waits for all four. It then builds the appliance row and fans out one throttled task per
 * MTree, and each of those tasks also fetches that MTree's compression stats. Rows go into shared
 * ConcurrentBags because the MTree tasks add to them in parallel, so the returned arrays have no
 * set order. Numeric figures that cannot be obtained come out as -1.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using DataDomain.Common;
using DataDomain.Dto;
using DataDomain.Dto.Storage;
using DataDomain.IoC.Repositories;
using DataDomain.IoC.Services;

namespace DataDomain.Bll
{
    /// <summary>
    /// Constants for Storage
    /// </summary>
    public static class StorageConstants
    {
        /// <summary>
        /// Tier numbers stamped on attribute rows: TIER1 marks appliance rows and TIER2 marks MTree
        /// rows.
        /// </summary>
        public const int TIER1 = 1;
        public const int TIER2 = 2;

        // Common
        public const string StorageType = "Storage Type";
        /// <summary>
        /// These strings are the attribute Name values written to StorageUnitAttribute rows, so
        /// changing one changes the stored key.
        /// </summary>
        public const string StorageName = "Storage Name";
        public const string PreComp = "Pre-Comp";
        public const string PostComp = "Post-Comp";
        public const string CompressionFactor = "Comp Ratio";
        public const string Cleanable = "Cleanable";

        // MTree
        public const string ImmutabilityStatus = "Immutability Status (Lock Enabled)";
        public const string ImmutabilityMode = "Immutability Mode";
        public const string MinimumLock = "Min Lock Days";
        public const string MaximumLock = "Max Lock Days";
        public const string Encryption = "Encryption";
        public const string Model = "Model";
        public const string Serial = "Serial Number";
        public const string Version = "Software Version";

        // Metadata
        public const string Appliance = "Appliance";
        /// <summary>
        /// Appliance is used both as the StorageType value of the appliance row and as the name of
        /// the MTree attribute that holds the parent appliance name.
        /// </summary>
        public const string MTree = "MTree";
    }

    /// <summary>
    /// Handles all Storage collection from Data Domain
    /// </summary>
    public class StorageCollectionService : IStorageCollectionService
    {
        /// <summary>
        /// The only dependency; every network call in this class goes through it.
        /// </summary>
        private readonly IApiRepository _api;

        public StorageCollectionService(IApiRepository api)
        {
            _api = api;
        }

        public async Task<(StorageUnit[], StorageUnitAttribute[])> Collect(
            int serverId)
        {
            var storageUnits = new ConcurrentBag<StorageUnit>();
            var storageUnitAttributes = new ConcurrentBag<StorageUnitAttribute>();

            // ── Fetch system-level data ───────────────────────────────────
            var sysTask = _api.GetSystem();
            var fsTask = _api.GetFileSystems();
            var fsEncTask = _api.GetFileSystemsEncryptions();
            var mTreesTask = _api.GetMTrees();

            // The four requests run concurrently, and awaiting WhenAll means any one failure
            // faults Collect before any rows are built; after this, .Result reads completed tasks
            // without blocking.
            await Task.WhenAll(sysTask, fsTask, fsEncTask, mTreesTask);

            var sys = sysTask.Result;
            var fs = fsTask.Result;
            var fsEnc = fsEncTask.Result;
            var mTrees = mTreesTask.Result;

            // ── Build appliance-level row ─────────────────────────────────
            CollectSystemMetrics(serverId, sys, fs, fsEnc, storageUnits, storageUnitAttributes);

            // ── Build per-MTree rows ──────────────────────────────────────
            await CollectMTreeMetrics(serverId, sys, fsEnc, mTrees, storageUnits, storageUnitAttributes);

            // The appliance row is complete before the MTree tasks start, but both bags are filled
            // by the time they are converted here because CollectMTreeMetrics awaits all of its
            // tasks.
            return (storageUnits.ToArray(), storageUnitAttributes.ToArray());
        }

        #region Private Helpers

        /// <summary>
        /// Runs once per Collect and adds exactly one StorageUnit plus ten attribute rows under one
        /// new key.
        /// </summary>
        private static void CollectSystemMetrics(
            int serverId,
            SystemResponse sys,
            FileSystemsResponse fs,
            FileSystemsEncryptionsResponse fsEnc,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> storageUnitAttributes)
        {
            var su = Guid.NewGuid();
            // The system response's physical capacity is preferred; only when it is absent does
            // the value come from the file-system "total" tier (or the sum of tiers), and -1 if
            // that list is empty too.
            var capacity = sys?.PhysicalCapacity is not null ? sys.PhysicalCapacity!.Total
                : GetFileSystemCapacity(fs, t =>
                  t.DcTotal);
            var used = sys?.PhysicalCapacity is not null ? sys.PhysicalCapacity!.Used
                : GetFileSystemCapacity(fs, t => t.DcUsed);
            // Pre-compression size comes from the logical capacity "used" figure, falling back to
            // the file-system VsUsed tier value.
            var preComp = sys?.LogicalCapacity is not null ? sys.LogicalCapacity!.Used
                : GetFileSystemCapacity(fs, t => t.VsUsed);
            // For example, preComp 1000 and used 400 give 2.5; if either side fell back to -1 the
            // ratio is -1 as well.
            var ratio = GetCompRatio(preComp, used);
            // Cleanable has no system-response source and always comes from the file-system
            // DcCredit tier figure.
            var cleanable = GetFileSystemCapacity(fs, t => t.DcCredit);
            var encryption = GetApplianceEncryption(fsEnc);
            var model = sys?.Model ?? string.Empty;
            var serial = sys?.Serialno ?? string.Empty;
            var version = GetApplianceVersion(sys);

            // ── Storage unit row ──────────────────────────────────────────
            storageUnits.Add(new StorageUnit
            {
                StorageUnitKey = su,
                ServerId = serverId,
                Capacity = capacity,
                Used = used,
                ObjectCount = -1,
                LastPulledDate = DateTime.UtcNow.Date.ToSelrifenDate()
            });

            // ── Attribute rows ────────────────────────────────────────────
            storageUnitAttributes.Add(Attr(su, StorageConstants.StorageType, StorageConstants.Appliance, StorageConstants.TIER1, true, true));
            // Only StorageType and StorageName are passed isVisible true, and StorageName is the
            // one row passed isAttribute false.
            storageUnitAttributes.Add(Attr(su, StorageConstants.StorageName, sys?.Name ?? string.Empty, StorageConstants.TIER1, true, false));
            storageUnitAttributes.Add(Attr(su, StorageConstants.PreComp, preComp.ToString(), StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.PostComp, used.ToString(), StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.CompressionFactor, ratio.ToString(), StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.Cleanable, cleanable.ToString(), StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.Encryption, encryption, StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.Model, model, StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.Serial, serial, StorageConstants.TIER1, false, true));
            storageUnitAttributes.Add(Attr(su, StorageConstants.Version, version, StorageConstants.TIER1, false, true));
        }

        /// <summary>
        /// Returns with no rows added when the MTree list is null or empty.
        /// </summary>
        private async Task CollectMTreeMetrics(
            int serverId,
            SystemResponse sys,
            FileSystemsEncryptionsResponse fsEnc,
            MTreesResponse mTrees,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> storageUnitAttributes)
        {
            if (mTrees?.Mtree is null || mTrees.Mtree.Count == 0)
            {
                return;
            }                

            // Caps concurrent ParseMTreeAsync calls, and therefore concurrent compression-stats
            // requests, at MaxParallelism (4); every task is created at once but the rest wait
            // here.
            var semaphore = new SemaphoreSlim(Constants.ApiConstants.MaxParallelism);

            var mTreeTasks = new List<Task>();

            foreach (var mTree in mTrees.Mtree)
            {
                var captured = mTree;

                mTreeTasks.Add(Task.Run(async () =>
                {
                    await semaphore.WaitAsync();

                    try
                    {
                        await ParseMTreeAsync(captured, serverId, sys, fsEnc, storageUnits, storageUnitAttributes);
                    }
                    finally
                    {
                        // Releasing in finally keeps a failed MTree from holding a slot, so the
                        // remaining tasks still proceed.
                        semaphore.Release();
                    }
                }));
            }

            // If any MTree task throws, this rethrows after all tasks finish, so Collect faults
            // even though rows from other MTrees are already in the bags.
            await Task.WhenAll(mTreeTasks);
        }

        /// <summary>
        /// Builds one StorageUnit and eleven attribute rows for a single MTree; it may run on
        /// several threads at once, which is why it only adds to the concurrent bags.
        /// </summary>
        private async Task ParseMTreeAsync(
            Mtree mtree,
            int serverId,
            SystemResponse sys,
            FileSystemsEncryptionsResponse fsEnc,
            ConcurrentBag<StorageUnit> storageUnits,
            ConcurrentBag<StorageUnitAttribute> storageUnitAttributes)
        {
            try
            {
                // The stats are fetched on every call, even when the MTree's own usage details
                // supply both figures.
                var compressionStats = await _api.GetMTreeCompressionStats(mtree.Id);

                var mtu = Guid.NewGuid();

                // Prefer the MTree's own usage details; fall back to the compression stats
                var lastUsage = mtree.CapacityUsageDetails is not null && mtree.CapacityUsageDetails.Count > 0
                    ? mtree.CapacityUsageDetails[mtree.CapacityUsageDetails.Count - 1]
                    : null;
                // Logical used is taken from the newest (last) usage entry, then the MTree's own
                // LogicalCapacity, and only then from the compression stats' pre-compression
                // bytes.
                var logicalUsed = lastUsage?.LogicalCapacity?.Used ?? mtree.LogicalCapacity?.Used;
                var capacity = logicalUsed.HasValue ? (long)logicalUsed.Value
                               : GetMTreeCapacity(compressionStats, t =>
                               t.PreCompressionInBytes);
                // Physical used has no second MTree source: without a last usage entry it comes
                // straight from the post-compression stats, or -1.
                var physicalUsed = lastUsage?.PhysicalCapacity?.Used;
                var used = physicalUsed.HasValue ? (long)physicalUsed.Value
                               : GetMTreeCapacity(compressionStats, t =>
                               t.PostCompressionInBytes);
                // capacity here is the pre-compression figure, so the ratio is logical over
                // physical as for the appliance.
                var ratio = GetCompRatio(capacity, used);

                var lockState = mtree.MtreeRlDetail?.RlStatus ?? string.Empty;
                var lockMode = mtree.MtreeRlDetail?.RlMode ?? string.Empty;
                // Retention-lock periods are converted from seconds to days, and absent lock
                // details give 0 rather than -1.
                var lockMax = mtree.MtreeRlDetail?.RlMaxPeriod?.ConvertSecondsToDays() ?? 0;
                var lockMin = mtree.MtreeRlDetail?.RlMinPeriod?.ConvertSecondsToDays() ?? 0;
                var mTreeEncryption = GetMtreeEncryption(mtree, fsEnc);

                // ── Storage unit row ──────────────────────────────────────
                storageUnits.Add(new StorageUnit
                {
                    StorageUnitKey = mtu,
                    ServerId = serverId,
                    Capacity = -1,
                    Used = used,
                    ObjectCount = -1,
                    LastPulledDate = DateTime.UtcNow.Date.ToSelrifenDate()
                });

                // ── Attribute rows ────────────────────────────────────────
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.StorageType, StorageConstants.MTree, StorageConstants.TIER2, true, true));
                // The StorageUnit row above always writes Capacity as -1; the pre-compression
                // figure is stored only in the PreComp attribute below.
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.StorageName, mtree.Name ?? string.Empty, StorageConstants.TIER2, true, false));
                // Links the MTree to its appliance by name; this is an empty string when the
                // system response had no name.
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.Appliance, sys?.Name ?? string.Empty, StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.PreComp, capacity.ToString(), StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.PostComp, used.ToString(), StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.CompressionFactor, ratio.ToString(), StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.ImmutabilityStatus, lockState, StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.ImmutabilityMode, lockMode, StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.MaximumLock, lockMax.ToString(), StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.MinimumLock, lockMin.ToString(), StorageConstants.TIER2, false, true));
                storageUnitAttributes.Add(Attr(mtu, StorageConstants.Encryption, mTreeEncryption, StorageConstants.TIER2, false, true));
            }
            catch (Exception ex)
            {
                // The failure is logged with the MTree name and rethrown, so it reaches
                // CollectMTreeMetrics' WhenAll. Any exception here comes before the first Add,
                // which leaves no rows for this MTree.
                Utils.Log(Utils.LogType.Error, "Error collecting MTree {0} metrics. {1}", mtree?.Name, ex.Message);
                throw;
            }
        }

        /// <summary>Reads the "total" tier from fsDetailedSpaceInfo, falling back to the sum of all tiers.</summary>
        private static long GetFileSystemCapacity(FileSystemsResponse fs, Func<SystemTierSpaceInfo, double> selector)
        {
            // Returns -1 when there is no per-tier list.
            if (fs?.FsDetailedSpaceInfo?.SystemTierSpaceInfo is null
                || fs.FsDetailedSpaceInfo.SystemTierSpaceInfo.Count == 0)
            {
                return -1;
            }                

            // The "total" tier is matched case-insensitively. Without it, the selected field is
            // summed over all tiers; for example, active 100 and cloud 50 give 150.
            var tierTotal = fs.FsDetailedSpaceInfo.SystemTierSpaceInfo
                .FirstOrDefault(t => t.Tier is not null &&
                                     t.Tier.Equals(Constants.ApiConstants.Tier_Total, StringComparison.OrdinalIgnoreCase));

            // Casting double to long truncates toward zero, so 150.7 becomes 150.
            return (long)(tierTotal is not null ? selector(tierTotal) : fs.FsDetailedSpaceInfo.SystemTierSpaceInfo.Sum(selector));
        }

        /// <summary>
        /// Reads a capacity figure from MtreeCompressionStatsResponse (v3.0 compression endpoint).
        /// Prefers the "total" tier; falls back to summing all tiers; returns -1 if nothing
        /// is available.
        /// </summary>
        /// <param name="compressionStats">The deserialized /mtrees/{id}/stats/compressions response.</param>
        /// <param name="selector">Projection from the per-tier compression info to the nullable byte value.</param>
        private static long GetMTreeCapacity(
            MTreeCompressionStatsResponse compressionStats,
            Func<MtreeCompressionInfo30, double?> selector)
        {
            if (compressionStats?.MtreeCompressionInfo is null
                || compressionStats.MtreeCompressionInfo.Count == 0)
            {
                // -1 is the shared "not available" value, which GetCompRatio also turns into -1.
                return -1;
            }                

            // Prefer the total tier — avoids manually double-counting active + cloud_unit
            var totalTier = compressionStats.MtreeCompressionInfo
                .FirstOrDefault(t => t.Tier is not null &&
                                     t.Tier.Equals(Constants.ApiConstants.Tier_Total, StringComparison.OrdinalIgnoreCase));

            if (totalTier is not null)
            {
                // A total tier whose selected field is null yields -1 without trying the other
                // tiers.
                return (long)(selector(totalTier) ?? -1);
            }

            // Tiers whose field is null are skipped; for example, active 300 and cloud_unit null
            // sum to 300.
            var fallback = (long)compressionStats.MtreeCompressionInfo
                                .Where(t => selector(t) is not null)
                                .Sum(t => selector(t)!.Value);

            // A sum of exactly zero is reported as -1, so a genuinely empty MTree shows as
            // unavailable too.
            return fallback != 0 ? fallback : -1;
        }

        /// <summary>
        /// Both sides must be positive, which also guards against division by zero; the result is
        /// rounded to two decimals.
        /// </summary>
        private static double GetCompRatio(long preComp, long postComp)
            => postComp > 0 && preComp > 0 ? Math.Round((double)preComp / postComp, 2) : -1;

        /// <summary>Determines appliance encryption from the fsEncryptions response.</summary>
        private static string GetApplianceEncryption(FileSystemsEncryptionsResponse fsEnc)
        {
            if (fsEnc?.EncryptionInfo is null)
            {
                return Common.Constants.TextConstants.Unavailable;
            }
                
            // The tier match here is an exact, case-sensitive comparison, unlike the
            // case-insensitive "total" lookup.
            var activeTier = fsEnc.EncryptionInfo.FirstOrDefault(e => e.Tier == Constants.ApiConstants.Tier_Active);
            // Without an "active" entry, the first entry's flag decides, and an empty list gives
            // No.
            var enabled = activeTier?.Enabled ?? (fsEnc.EncryptionInfo.Count > 0 && fsEnc.EncryptionInfo[0].Enabled);

            return enabled ? Common.Constants.TextConstants.Yes : Common.Constants.TextConstants.No;
        }

        /// <summary>
        /// Determines MTree-level encryption by inspecting which tiers are populated in the
        /// MTree's capacity-usage details and selecting the matching tier from fsEncryptions.
        /// </summary>
        private static string GetMtreeEncryption(Mtree mtree, FileSystemsEncryptionsResponse fsEnc)
        {
            if (fsEnc?.EncryptionInfo is null)
            {
                return Common.Constants.TextConstants.Unavailable;
            }

            bool enabled;

            // The active tier wins when an MTree has both active and cloud usage.
            if (mtree?.CapacityUsageDetails is not null
                && mtree.CapacityUsageDetails.Exists(t => t.Tier == Constants.ApiConstants.Tier_Active))
            {
                enabled = fsEnc.EncryptionInfo.FirstOrDefault(e => e.Tier == Constants.ApiConstants.Tier_Active)?.Enabled ?? false;
            }
            else if (mtree?.CapacityUsageDetails is not null
                     && mtree.CapacityUsageDetails.Exists(t => t.Tier == Constants.ApiConstants.Tier_Cloud))
            {
                // Usage details name the tier "cloud" while the encryption list names it
                // "cloud_unit", so the lookup switches names; a missing entry gives No.
                enabled = fsEnc.EncryptionInfo.FirstOrDefault(e => e.Tier == Constants.ApiConstants.Tier_CloudUnit)?.Enabled ?? false;
            }
            else
            {
                // Reached when the MTree has no usage details or neither tier; it falls back to
                // the first encryption entry, as the appliance does.
                enabled = fsEnc.EncryptionInfo.Count > 0 && fsEnc.EncryptionInfo[0].Enabled;
            }

            return enabled ? Common.Constants.TextConstants.Yes : Common.Constants.TextConstants.No;
        }

        private static string GetApplianceVersion(SystemResponse sys)
        {
            var version = sys?.Version ?? string.Empty;

            // The prefix is removed first so the regex below sees only the version part.
            if (version.StartsWith(Common.Constants.TextConstants.VersionPrefix))
            {
                version = version[Common.Constants.TextConstants.VersionPrefix.Length..];
            }                

            // Extract the version number using regex
            var match = System.Text.RegularExpressions.Regex.Match(version, @"\b\d+(\.\d+)+(-\d+)?\b");

            return match.Success ? match.Value : version;
        }

        // Convenience factory to reduce repetition in attribute creation
        private static StorageUnitAttribute Attr(Guid id, string name, string value, int tier, bool isVisible, bool isAttribute)
            => new StorageUnitAttribute
            {
                StorageUnitKey = id,
                Name = name,
                Value = value,
                Tier = tier,
                IsVisible = isVisible,
                IsAttribute = isAttribute
            };

        #endregion
    }
}
