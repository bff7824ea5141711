/*
 * Converts NetBackup REST data (storage units, disk pools, backup images, policies, schedules,
 * retention levels and storage lifecycle policies) into Selrifen media-inventory and
 * NetBackup-definition records. The media methods come in pairs: a Get*Inventory method builds a
 * single header stamped with InventoryID 1, the server name and the current UTC time, and the
 * matching Map* method emits records that also carry InventoryID 1. BackupServerName and
 * StorageUnits are shared state set only by the second constructor, and both storage-driven media
 * mappers iterate StorageUnits. MapMediaVolumeInventoryRecords' output is meant to feed
 * MapMediaImageInventoryRecords, which uses it to resolve each fragment's pool, and the retention
 * levels passed to MapNbuPolicyStorageLifeCycle are matched by label to turn SLP retention periods
 * into level ids.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DbLinq.Linq;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Runtime.Serialization.Json;


namespace NetbackupREST
{
    internal class NetbackupToSelrifen
    {
        /// <summary>
        /// Built in both constructors from the client-consolidation and VM-name settings; in this
        /// class it is used only through GetShortClientName, for image client names and policy
        /// client host names.
        /// </summary>
        BackupJobHelper _backupjobhelper;
        /// <summary>
        /// Placeholder written into definition fields the REST data does not supply.
        /// </summary>
        const string UNKNOWN_VALUE = "Unknown";
        /// <summary>
        /// Placeholder for optional SLP settings that are absent, and for fields this mapping never
        /// fills.
        /// </summary>
        const string NONE_SPECIFIED = "(none specified)";

        /// <summary>
        /// Leaves BackupServerName and StorageUnits unset, so it suits only the policy and
        /// definition mappers; MapMediaPoolInventoryRecords and MapMediaVolumeInventoryRecords
        /// iterate StorageUnits and need the other constructor.
        /// </summary>
        public NetbackupToSelrifen(Plugin.ConsolidateClientsName consolidateClientName, string criteriaToConsolidateClients, bool keepLogClientsConsolidated, Plugin.VMNameSource vMNameSource )
        {
            // The helper gets null for its first two and last two arguments.
            _backupjobhelper = new BackupJobHelper(null, null, consolidateClientName, criteriaToConsolidateClients, keepLogClientsConsolidated, vMNameSource, null, null);
        }

        /// <summary>
        /// StorageUnits is kept by reference and read each time a storage-driven media mapper runs,
        /// so later changes to the list show up in those results.
        /// </summary>
        public NetbackupToSelrifen(string backupServerName, List<StorageUnitDefinition> storageUnits, Plugin.ConsolidateClientsName consolidateClientName, string criteriaToConsolidateClients, bool keepLogClientsConsolidated, Plugin.VMNameSource vMNameSource)
        {
            BackupServerName = backupServerName;
            StorageUnits = storageUnits;
            _backupjobhelper = new BackupJobHelper(null, null, consolidateClientName, criteriaToConsolidateClients, keepLogClientsConsolidated, vMNameSource, null, null);
        }

        private string BackupServerName { get; set; }
        private List<StorageUnitDefinition> StorageUnits { get; set; }

        #region Media Inventory
        /// <summary>
        /// Scans the volume inventory in list order and returns the pool of the first volume whose
        /// name and pool name are both non-empty and whose name occurs anywhere inside mediaId; if
        /// none matches, mediaId itself is returned as the pool name. Example: mediaId "ABC123_F1"
        /// and a volume "ABC123" in pool "P1" give "P1".
        /// </summary>
        string GetMediaPoolName(string mediaId, List<MediaVolumeInventoryRecord> volumeInventory)
        {
            string mediaPool = mediaId;
            foreach (var mediaVolume in volumeInventory)
            {
                if (!string.IsNullOrEmpty(mediaVolume?.VolumeName))
                {
                    if (!string.IsNullOrEmpty(mediaVolume?.PoolName))
                    {
                        // A substring test, not equality, so a short volume name can match several
                        // media ids and the earliest volume in the list wins; mediaId must be
                        // non-null once a candidate volume is reached.
                        if (mediaId.Contains(mediaVolume?.VolumeName))
                        {
                            mediaPool = mediaVolume?.PoolName;
                            break;
                        }
                    }
                }
            }
            return mediaPool;
        }

        /// <summary>
        /// Picks a status code from fill level: 3 when nothing is used and capacity is positive, 1
        /// when used equals a positive capacity, 4 otherwise, including every case with capacity
        /// zero or -1. Example: (0, 100) gives 3, (100, 100) gives 1, (-1, -1) gives 4.
        /// </summary>
        static long GetMediaVolumeStatus(long byteCount, long capacity)
        {
            if(byteCount == 0 && capacity>0)
            {
                return 3;
            }
            else if(capacity>0 && byteCount == capacity)
            {
                return 1;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// Uppercases the input and tests substrings in a fixed order, so the first match wins: a
        /// type containing both "DOMAIN" and "STORAGE" becomes "Data Domain". The input must not be
        /// null, since ToUpper is called on it.
        /// </summary>
        private string GetCanonicalType(string proprietaryType)
        {
            string canonicalType;

            if (proprietaryType.ToUpper().Contains("DOMAIN"))
            {
                canonicalType = "Data Domain";
            }
            else if (proprietaryType.ToUpper().Contains("STORAGE"))
            {
                canonicalType = "Storage";
            }
            else if(proprietaryType.ToUpper().Contains("DISK") || proprietaryType.ToUpper().Contains("TAPE"))
            {
                canonicalType = "Disk";
            }
            else if (proprietaryType.ToUpper().Contains("CLOUD") || proprietaryType.ToUpper().Contains("AMAZON"))
            {
                canonicalType = "Cloud";
            }
            else
            {
                // Unrecognised types pass through unchanged rather than being mapped to a default.
                canonicalType = proprietaryType;
            }
            return canonicalType;
        }



        /// <summary>
        /// Header for MapMediaPoolInventoryRecords; the ID 1 here is the same constant every pool
        /// record carries, which ties records to this header.
        /// </summary>
        public List<MediaPoolInventory> GetMediaPoolInventory()
        {
            return new List<MediaPoolInventory>()
                {
                    new MediaPoolInventory()
                    {
                        InventoryID = 1,
                        ServerName = BackupServerName,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    }
                };
        }

        /// <summary>
        /// Emits one pool record per storage unit, except that a DiskPool unit is replaced by the
        /// disk pools it references. A reported size of zero is recorded as -1 for both Capacity
        /// and ByteCount, so a pool reporting usable 0 and used 500 gives -1/-1.
        /// </summary>
        public List<MediaPoolInventoryRecord> MapMediaPoolInventoryRecords(List<NetbackupDiskPoolDefinition> diskPoolItems)
        {
            List<MediaPoolInventoryRecord> mediaPoolInventoryRecords = new List<MediaPoolInventoryRecord>();

            // StorageUnits must have been set by the second constructor.
            foreach (var storage in StorageUnits)
            {
                if(storage.Attributes.StorageSubType == "DiskPool")
                {
                    // Joins on the relationship's disk-pool id; if any link in that chain is
                    // missing, the comparison is against null and only disk pools with a null Id
                    // would match.
                    var diskPoolObjs = diskPoolItems.Where(x => x.Id == storage.Relationships?.DiskPool?.Data?.Id).ToList();
                    foreach (var diskPool in diskPoolObjs)
                    {
                        // For disk pools, TypeName and the canonical type come from SType while
                        // ProprietaryType comes from StorageCategory.
                        mediaPoolInventoryRecords.Add(new MediaPoolInventoryRecord()
                        {
                            InventoryID = 1,
                            PoolName = diskPool.Attributes.Name,
                            TypeName = diskPool.Attributes.SType,
                            ProprietaryType = diskPool.Attributes.StorageCategory,
                            CanonicalType = GetCanonicalType(diskPool.Attributes.SType),
                            Capacity = diskPool.Attributes.UsableSizeBytes==0?-1: diskPool.Attributes.UsableSizeBytes,
                            ByteCount = diskPool.Attributes.UsableSizeBytes == 0?-1: diskPool.Attributes.UsedCapacityBytes
                        }); ;
                    }
                }
                else
                {
                    // Prefers the storage server type and falls back to the storage type when it
                    // is null or empty.
                    string serverType = storage.Attributes.StorageServerType;
                    if(string.IsNullOrEmpty(serverType))
                    {
                        serverType = storage.Attributes.StorageType;
                    }
                    // Here TypeName and ProprietaryType are the same value, and capacity comes
                    // from TotalCapacityBytes.
                    mediaPoolInventoryRecords.Add(new MediaPoolInventoryRecord()
                    {
                        InventoryID = 1,
                        PoolName = storage.Attributes.Name,
                        TypeName = serverType,
                        ProprietaryType = serverType,
                        CanonicalType = GetCanonicalType(serverType),
                        Capacity = storage.Attributes.TotalCapacityBytes == 0 ? -1 : storage.Attributes.TotalCapacityBytes,
                        ByteCount = storage.Attributes.TotalCapacityBytes == 0 ? -1 : storage.Attributes.UsedCapacityBytes
                    }); ;
                }               
            }
            // Get distinct records
            mediaPoolInventoryRecords = mediaPoolInventoryRecords.DistinctBy((x) => x.PoolName).ToList();
            // The list returned here has already been reduced by DistinctBy to the first record
            // for each PoolName, so a disk pool referenced by several storage units appears once,
            // with the values from the earliest unit in StorageUnits.
            return mediaPoolInventoryRecords;
            
        }

        

        /// <summary>
        /// Header for MapMediaVolumeInventoryRecords, built the same way as the pool header.
        /// </summary>
        public List<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            return new List<MediaVolumeInventory>()
                {
                    new MediaVolumeInventory()
                    {
                        InventoryID = 1,
                        ServerName = BackupServerName,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    }
                };
        }

        /// <summary>
        /// Emits one record per disk volume of each disk pool linked to a DiskPool storage unit,
        /// and one record per storage unit otherwise. Status is derived from the same byte counts
        /// written to the record.
        /// </summary>
        public List<MediaVolumeInventoryRecord> MapMediaVolumeInventoryRecords(List<NetbackupDiskPoolDefinition> diskPoolItems)
        {
            List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();

            foreach (var storage in StorageUnits)
            {
                if (storage.Attributes.StorageSubType == "DiskPool")
                {
                    var diskPoolObjs = diskPoolItems.Where(x => x.Id == storage.Relationships?.DiskPool?.Data?.Id).ToList();
                    foreach (var diskPool in diskPoolObjs)
                    {
                        foreach (var volume in diskPool.Attributes.DiskVolumes)
                        {
                            // Used bytes are raw size minus free size, e.g. raw 1000 and free 300
                            // give 700; a raw size of zero turns both into -1, which
                            // GetMediaVolumeStatus maps to 4.
                            long capacity = volume.RawSizeBytes;
                            long byteCount = capacity - volume.FreeSizeBytes;
                            if(capacity==0)
                            {
                                capacity = -1;
                                byteCount = -1;
                            }
                            // ByteCountPrecompression repeats the raw-minus-free value, so for
                            // disk volumes it always equals ByteCount.
                            mediaVolumeInventoryRecords.Add(new MediaVolumeInventoryRecord()
                            {
                                InventoryID = 1,
                                CreationDate = null,
                                MediaServerName = BackupServerName,
                                LibraryName = diskPool.Attributes.StorageCategory,
                                PoolName = diskPool.Attributes.Name,
                                TypeName = diskPool.Attributes.SType,
                                Status = GetMediaVolumeStatus(byteCount, capacity),
                                VolumeName = volume.DiskMediaId,
                                Capacity = volume.RawSizeBytes == 0 ? -1 : volume.RawSizeBytes,
                                ByteCountPrecompression = volume.RawSizeBytes == 0 ? -1 : volume.RawSizeBytes - volume.FreeSizeBytes,
                                ByteCount = byteCount
                            });
                        }
                    }
                }
                else
                {
                    // The fallback here is storage.Type, not the StorageType used in
                    // MapMediaPoolInventoryRecords, so the two mappers can give a unit different
                    // type names.
                    string storageServerType = storage.Attributes.StorageServerType;
                    if (string.IsNullOrEmpty(storageServerType))
                    {
                        storageServerType = storage.Type;
                    }

                    // Status uses the unadjusted used and total bytes, while Capacity and
                    // ByteCount substitute -1 for a zero total. VolumeName falls back to the unit
                    // name when AbsolutePath is empty.
                    mediaVolumeInventoryRecords.Add(new MediaVolumeInventoryRecord()
                    {
                        InventoryID = 1,
                        CreationDate = null,
                        MediaServerName = BackupServerName,
                        LibraryName = storage.Attributes.StorageCategory,
                        PoolName = storage.Attributes.Name,
                        TypeName = storageServerType,
                        Status = GetMediaVolumeStatus(storage.Attributes.UsedCapacityBytes, storage.Attributes.TotalCapacityBytes),
                        VolumeName = string.IsNullOrEmpty(storage.Attributes?.AbsolutePath)? storage.Attributes.Name : storage.Attributes.AbsolutePath,
                        Capacity = storage.Attributes.TotalCapacityBytes == 0 ? -1 : storage.Attributes.TotalCapacityBytes,
                        ByteCount = storage.Attributes.TotalCapacityBytes == 0 ? -1 : storage.Attributes.UsedCapacityBytes
                    });
                }
            }

            // Get distinct records
            mediaVolumeInventoryRecords = mediaVolumeInventoryRecords.DistinctBy((x) => new { x.PoolName, x.VolumeName }).ToList();
            // Deduplication keys on the pool-and-volume pair, keeping the first record for each
            // pair.
            return mediaVolumeInventoryRecords;

        }

        /// <summary>
        /// Header for MapMediaImageInventoryRecords, built the same way as the other headers.
        /// </summary>
        public List<MediaImageInventory> GetMediaImageInventory()
        {
            return new List<MediaImageInventory>()
                {
                    new MediaImageInventory()
                    {
                        InventoryID = 1,
                        ServerName = BackupServerName,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    }
                };
        }

        /// <summary>
        /// Emits one record per image fragment, so an image with three fragments gives three
        /// records with the same client and policy. ByteCount converts kilobytes by multiplying by
        /// 1024, e.g. 2048 gives 2,097,152; dedup and precompression counts are fixed at 0. Pools
        /// are resolved against volumeInventory, normally the output of
        /// MapMediaVolumeInventoryRecords.
        /// </summary>
        public List<MediaImageInventoryRecord> MapMediaImageInventoryRecords(List<ImageData> images, List<MediaVolumeInventoryRecord> volumeInventory)
        {
            List<MediaImageInventoryRecord> mediaImageInventoryRecords = new List<MediaImageInventoryRecord>();

            foreach (ImageData image in images)
            {
                // Comparing with true treats a null image, null attributes, null fragments and an
                // empty fragment list alike, so such images are skipped.
                if (image?.Attributes?.Fragments?.Any() == true)
                {

                    foreach (ImageFragment fragment in image?.Attributes?.Fragments)
                    {
                        mediaImageInventoryRecords.Add(new MediaImageInventoryRecord()
                        {
                            ClientName = _backupjobhelper.GetShortClientName(image.Attributes.ClientName),
                            ByteCount = (fragment.Kbytes64 * 1024),
                            ByteCountDedup = 0,
                            ByteCountPrecompression = 0,
                            InventoryID = 1,
                            MediaServerName = BackupServerName,
                            PoolName = GetMediaPoolName(fragment.MediaId, volumeInventory),
                            MediaGroupName = image.Attributes.PolicyName
                        });
                    }
                }
            }
            return mediaImageInventoryRecords;
        }
        #endregion
        #region Netbackup Definition
        /// <summary>
        /// Builds one policy-info row per policy that has PolicyAttributes; the backup selections
        /// come from the detailed record in singlePolicyData with the same Id. Booleans become
        /// "yes"/"no", and fields without a REST source get UNKNOWN_VALUE or fixed values.
        /// </summary>
        public List<NBUPolicyInfo> MapNbuPolicyInfo(List<PolicyData> policies, List<SinglePolicyData> singlePolicyData)
        {
            List<NBUPolicyInfo> nBUPolicyInfos = new List<NBUPolicyInfo>();
            foreach (var pd in policies)
            {
                var policyAttributes = pd.Attributes?.Policy?.PolicyAttributes;

                // When several detailed records share an Id the first wins; with no match the file
                // list stays empty.
                SinglePolicyData singlePolicy = singlePolicyData.Where(x => x.Id == pd.Id).FirstOrDefault();

                string files = string.Empty;
                if(singlePolicy != null)
                {
                    if(singlePolicy.Attributes?.Policy?.BackupSelections?.Selections !=null)
                    {
                        // Selections are joined by a comma and a line break, so ["/a", "/b"] gives
                        // "/a," then "/b" on the next line.
                        files = string.Join("," + Environment.NewLine, singlePolicy.Attributes?.Policy?.BackupSelections?.Selections.ToArray());
                    }
                }
                
                // Policies without attributes are dropped entirely rather than emitted with
                // placeholders.
                if (policyAttributes != null)
                {
                    // PolicyName is the policy Id. Effective is parsed with DateTime.Parse, which
                    // throws on a null or unparseable value and converts a string carrying a UTC
                    // designator to local time before formatting. A JobLimit of int.MaxValue is
                    // reported as "Unlimited".
                    nBUPolicyInfos.Add(new NBUPolicyInfo()
                    {
                        PolicyName = pd.Id,
                        PolicyType = pd.Attributes?.Policy?.PolicyType,
                        Active = policyAttributes.Active ? "yes" : "no",
                        Effective = DateTime.Parse(pd.Attributes?.Policy?.PolicyAttributes?.EffectiveDateUTC).ToString("MM/dd/yyyy HH:mm:ss"),
                        FollowNfsMounts = policyAttributes.FollowNFSMounts ? "yes" : "no",
                        CrossMountPoints = policyAttributes.CrossMountPoints ? "yes" : "no",
                        ClientCompress = policyAttributes.ClientCompress ? "yes" : "no",
                        CollectTirInfo = policyAttributes.CollectTrueImageRestoreInfo,
                        PolicyPriority = policyAttributes.Priority,
                        ExtSecurityInfo = "no",
                        FileRestoreRaw = "no",
                        ClientEncrypt = policyAttributes.ClientEncrypt ? "yes" : "no",
                        MaxJobsPolicy = policyAttributes.JobLimit == int.MaxValue ? "Unlimited" : policyAttributes.JobLimit.ToString(),
                        MultDataStream = policyAttributes.UseMultipleDataStreams ? "yes" : "no",
                        BlockLevelIncremental = policyAttributes.BlockIncremental ? "yes" : "no",
                        PerformSnapshotBackup = policyAttributes.SnapshotBackup ? "yes" : "no",
                        SnapshotMethod = string.IsNullOrEmpty(policyAttributes.SnapshotMethod)?"(none)": policyAttributes.SnapshotMethod,
                        SnapshotMethodArguments = UNKNOWN_VALUE,
                        PerformOffhostBackup = UNKNOWN_VALUE,
                        BackupCopy = 0,
                        UseDataMover = UNKNOWN_VALUE,
                        DataMoverType = 0,
                        UseAlternateClient = UNKNOWN_VALUE,
                        AlternateClientName = UNKNOWN_VALUE,
                        EnableInstantRecovery = UNKNOWN_VALUE,
                        DisasterRecovery = 0,
                        CollectBmrInfo = policyAttributes.CollectBareMetalRestoreInfo ? "yes" : "no",
                        MaxFragSize = UNKNOWN_VALUE,
                        CheckpointRestart = UNKNOWN_VALUE,
                        Residence = policyAttributes.Storage,
                        VolumePool = policyAttributes.VolumePool,
                        UseVirtualMachine = UNKNOWN_VALUE,
                        ServerGroup = policyAttributes.MediaOwner,
                        DataClassification = string.IsNullOrEmpty(policyAttributes.DataClassification)? "-": policyAttributes.DataClassification,
                        ResidenceIsStorageLifecyclePolicy = UNKNOWN_VALUE,
                        GranularRestore = policyAttributes.GranularRecovery ? "yes" : "no",
                        RawData = string.Empty,
                        Comment = string.Empty,
                        Keyword = policyAttributes?.Keyword ?? string.Empty,
                        FileList = files ?? string.Empty
                    });

                }
            }
            return nBUPolicyInfos;
        }

        /// <summary>
        /// Maps clients one-to-one, shortening each host name through the helper; Comment is always
        /// empty.
        /// </summary>
        public List<NBUPolicyClient> MapNbuPolicyClients(List<PolicyClient> policyClients)
        {
            List<NBUPolicyClient> nBUPolicyClients = new List<NBUPolicyClient>();
            foreach (var pc in policyClients)
            {
                nBUPolicyClients.Add(new NBUPolicyClient()
                {
                    ClientName = _backupjobhelper.GetShortClientName(pc.HostName),
                    Hardware = pc.Hardware,
                    Os = pc.OS,
                    PolicyName = pc.PolicyName,
                    Comment = string.Empty
                });
            }
            return nBUPolicyClients;
        }

        /// <summary>
        /// One row per schedule, with Type fixed at -1. CalendarSched is "enabled" only when
        /// ScheduleType equals "Calendar" exactly (case-sensitive), and NumberCopies counts the
        /// copy list, giving 0 when BackupCopies or its Copies list is null.
        /// </summary>
        public List<NBUPolicySchedule> MapNbuPolicySchedules(List<PolicySchedule> policySchedules)
        {
            List<NBUPolicySchedule> nBUPolicySchedules = new List<NBUPolicySchedule>();
            foreach (var psc in policySchedules)
            {
                nBUPolicySchedules.Add(new NBUPolicySchedule()
                {
                    PolicyName = psc.PolicyName,
                    ScheduleName = psc.ScheduleName,
                    Type = -1,
                    ProprietaryLevel = psc.BackupType,
                    CalendarSched = psc.ScheduleType == "Calendar" ? "enabled" : "",
                    Frequency = psc.FrequencySeconds,
                    Synthetic = (psc.SyntheticBackup == true ? 1 : 0),
                    ResidenceIsStorageLifecyclePolicy = (psc.StorageIsSLP == true ? 1 : 0),
                    NumberCopies = psc.BackupCopies == null ? 0 : (psc.BackupCopies.Copies == null ? 0 : psc.BackupCopies.Copies.Count)
                });
            }
            return nBUPolicySchedules;
        }

        /// <summary>
        /// Flattens each schedule's start windows into rows; Close is start plus duration in
        /// seconds, e.g. start 3600 and duration 7200 give 10800. StartWindow must be non-null for
        /// every schedule.
        /// </summary>
        public List<NBUPolicyScheduleWindow> MapNbuPolicyScheduleWindows(List<PolicySchedule> policySchedules)
        {
            List<NBUPolicyScheduleWindow> nBUPolicyScheduleWindows = new List<NBUPolicyScheduleWindow>();

            foreach (var psc in policySchedules)
            {
                foreach (var sw in psc.StartWindow)
                {
                    nBUPolicyScheduleWindows.Add(new NBUPolicyScheduleWindow()
                    {
                        PolicyName = psc.PolicyName,
                        ScheduleName = psc.ScheduleName,
                        DayOfWeek = sw.DayOfWeek,
                        Open = sw.StartSeconds,
                        Close = sw.StartSeconds + sw.DurationSeconds
                    });
                }
            }
            return nBUPolicyScheduleWindows;
        }

        /// <summary>
        /// Caption appends the level to the label, so label "2 weeks" with Id 1 gives "2 weeks
        /// (level 1)"; Code is that same Id.
        /// </summary>
        public List<NBUPolicyRetention> MapNbuRetentionLevels(List<RetentionLevelData> retentionLevels)
        {
            List<NBUPolicyRetention> nBUPolicyRetentions = new List<NBUPolicyRetention>();

            foreach (var rl in retentionLevels)
            {
                nBUPolicyRetentions.Add(new NBUPolicyRetention()
                {
                    Code = rl.Id,
                    Caption = rl.Attributes.RetentionPeriodLabel+ " (level "+ rl.Id.ToString()+")",
                    Seconds = rl.Attributes.RetentionPeriodInSeconds
                });
            }
            return nBUPolicyRetentions;
        }

        /// <summary>
        /// Maps storage units one-to-one. HostConnection is the first media server's name, or
        /// "_STU_NO_DEV_HOST_" when that list is null or empty; water marks, MaxMpx and drive count
        /// are fixed at "-1".
        /// </summary>
        public List<NBUPolicyStorageUnit> MapNbuPolicyStorageUnits(List<StorageUnitDefinition> storageUnits)
        {
            List<NBUPolicyStorageUnit> nBUPolicyStorageUnits = new List<NBUPolicyStorageUnit>();

            foreach (var su in storageUnits)
            {
                var attributes = su.Attributes;

                nBUPolicyStorageUnits.Add(new NBUPolicyStorageUnit()
                {
                    Label = attributes.Name,
                    StorageUnitType = attributes.StorageType,
                    MediaSubtype = attributes.StorageSubType,
                    HostConnection = attributes.MediaServerDetails == null ? "_STU_NO_DEV_HOST_" : attributes.MediaServerDetails.Any() ? attributes.MediaServerDetails.First().Name : "_STU_NO_DEV_HOST_",
                    ConcurrentJobs = attributes.MaxConcurrentJobs.ToString(),
                    OnDemandOnly = attributes.OnDemandOnly ? "yes" : "no",
                    Path = attributes.AbsolutePath ?? string.Empty,
                    RobotType = UNKNOWN_VALUE,
                    MaxFragmentSize = attributes.MaxFragmentSizeMegabytes.ToString(),
                    MaxMpx = "-1",
                    StageData = attributes.StageData ? "yes" : "no",
                    BlockSharing = UNKNOWN_VALUE,
                    FileSystemExport = UNKNOWN_VALUE,
                    HighWaterMark = "-1",
                    LowWaterMark = "-1",
                    OkOnRoot = attributes.OkOnRoot ? "yes" : "no",
                    NumberOfDrives = "-1",
                    Density = UNKNOWN_VALUE,
                    RobotTypeNumber = UNKNOWN_VALUE,
                    MaxMpxDrive = UNKNOWN_VALUE
                });
            }
            return nBUPolicyStorageUnits;
        }
        /// <summary>
        /// Emits one row per operation in each SLP's OperationList, repeating the SLP-level name,
        /// priority and version on every row. UseFor joins the source index and operation type,
        /// e.g. 0 and "BACKUP" give "0 (BACKUP)". RetentionPeriod becomes a retention-level id
        /// through GetRetentionPeriod, or "-1" when no label matches.
        /// </summary>
        public List<NBUPolicyStorageLifeCycle> MapNbuPolicyStorageLifeCycle(List<SlpData> slps, List<RetentionLevelData> retentionLevels)
        {
            List<NBUPolicyStorageLifeCycle> nBUPolicyStorageLifeCycles = new List<NBUPolicyStorageLifeCycle>();

            foreach (var slp in slps)
            {
                var attributes = slp.Attributes;

                foreach(OperationListItem op in attributes.OperationList)
                {

                    nBUPolicyStorageLifeCycles.Add(new NBUPolicyStorageLifeCycle()
                    {
                        Name = attributes.SlpName,
                        DataClassification = NONE_SPECIFIED,                           
                        DuplicationJobPriority = attributes.DuplicationPriority.ToString(),
                        State = UNKNOWN_VALUE,
                        UseFor =op.SourceOperationIndex.ToString() + " (" + op.OperationType + ")",
                        StorageUnit = op.Storage.Name,
                        VolumePool = (op.VolumePool) ?? NONE_SPECIFIED,
                        ServerGroup = (op.ServerGroup) ?? NONE_SPECIFIED,
                        RetentionType = op.RetentionType,
                        RetentionPeriod = GetRetentionPeriod(op.RetentionPeriod, retentionLevels).ToString(),
                        AlternateReadServer = (op.AlternateReadServer) ?? NONE_SPECIFIED,
                        PreserveMultiplexing = op.PreserveMultiplexing ? "true" : "false",
                        Version = attributes.VersionNumber.ToString(),
                        ImportPriority = "",
                        EnableAutomaticRemoteImport = UNKNOWN_VALUE,
                        Source = UNKNOWN_VALUE,
                        OperationID = NONE_SPECIFIED,
                        OperationIndex = op.OperationIndex.ToString(),
                        WindowName = (op.SlpWindowName) ?? "--",
                        WindowCloseOption = (op.SlpWindowClose) ?? "--",
                        DeferredDuplication = UNKNOWN_VALUE
                    });
                }
            }
            return nBUPolicyStorageLifeCycles;
        }

        /// <summary>
        /// Returns a single name/value pair holding the server version passed in.
        /// </summary>
        public NBUPolicyConFig MapNbuPolicyConFig(string serverVersion)
        {
            return new NBUPolicyConFig()
            {
                Name = "Version Name",
                Value = serverVersion
            };
        }
        /// <summary>
        /// Builds a label prefix from the period and returns the Id of the first retention level
        /// whose label starts with it, ignoring case, or -1 if none does. A value of 1 drops the
        /// unit's last character, so 1 "WEEKS" searches for "1 WEEK"; 3 "DAYS" searches for "3
        /// DAYS"; a value of 0 or less searches for the unit alone.
        /// </summary>
        long GetRetentionPeriod(RetentionPeriod retentionPeriod, List<RetentionLevelData> retentionLevels)
        {
            string unitStr = retentionPeriod.Unit;
            if(retentionPeriod.Value==1)
            {
                // Unit must be non-empty when Value is 1, since Remove is called at index Length -
                // 1.
                unitStr = unitStr.Remove(unitStr.Length - 1, 1);
            }            
            string searchPattern = retentionPeriod.Value >0? retentionPeriod.Value.ToString() + " " + unitStr: unitStr;

            // This is a prefix match in list order, so the first level whose label begins with the
            // pattern wins even when a later label matches it exactly.
            RetentionLevelData retentionLevelData = retentionLevels.FirstOrDefault(rl => rl.Attributes.RetentionPeriodLabel.StartsWith(searchPattern, StringComparison.InvariantCultureIgnoreCase));
            if(retentionLevelData != null)
            {
                return retentionLevelData.Id;
            }
            return -1;
        }

        #endregion

    }
}
