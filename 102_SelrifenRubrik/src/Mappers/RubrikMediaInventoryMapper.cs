/*
 * Turns cluster data gathered elsewhere into media inventory headers and inventory records. The
 * constructor indexes shares, hosts and SLA domain summaries by Id, and builds clients from SLA
 * domains and VMachine entries from VM summaries. Each inventory getter returns one header with
 * InventoryID 1 and a fresh UTC timestamp, and every record getter tags its rows with the same
 * InventoryID 1. Pool and volume records share GetTotalUsage, which falls back through system,
 * used-SLA and per-SLA storage figures, with -1 meaning unavailable. Image records come one per
 * SLA domain storage entry, named from the indexed SLA summaries.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Mappers
{


    public class RubrikMediaInventoryMapper
    {
        /// <summary>
        /// Multiplier for an SLA retention limit before it is added to the last-update date in
        /// image records.
        /// </summary>
        public const long UsecsInMsec = 1000L;
        /// <summary>
        /// Marks a storage figure that could not be obtained; it is written out as ByteCount or
        /// Capacity instead of being replaced by zero.
        /// </summary>
        public const long Unavailable = -1L;
        private readonly string _serverName;

        private readonly ConcurrentDictionary<string, HostShareDetail> _hostShares;
        private readonly ConcurrentDictionary<string, ClientHostData> _hosts;
        private readonly ConcurrentDictionary<string, SlaDomainSummary> _slaDomainSummaries;
        private readonly SlaStorages _slaDomainStorages;
        private readonly ClusterInfo _clusterInfo;

        /// <summary>
        /// The constructor replaces these initial bags; _filesets and _databases then hold the
        /// caller's own bags, so later changes to those bags show here.
        /// </summary>
        private readonly ConcurrentBag<Client> _clients = new ConcurrentBag<Client>();
        private readonly ConcurrentBag<FilesetSummary> _filesets = new ConcurrentBag<FilesetSummary>();
        private readonly ConcurrentBag<MssqlDbSummary> _databases = new ConcurrentBag<MssqlDbSummary>();
        private readonly ConcurrentBag<VMachine> _vMachines = new ConcurrentBag<VMachine>();

        public RubrikMediaInventoryMapper(
          string serverName,
          ClusterInfo clusterInfo,
          ConcurrentBag<ClientHostData> hosts,
          ConcurrentBag<HostShareDetail> hostShares,
          ConcurrentBag<VirtualMachineSummary> vMachines,
          ConcurrentBag<FilesetSummary> filesets,
          ConcurrentBag<MssqlDbSummary> databases,
          ConcurrentBag<SlaDomainSummary> slaDomainSummaries,
          SlaStorages slaDomainStorages
          )
        {
            _serverName = serverName;
            _clusterInfo = clusterInfo;

            // ToDictionary throws on a duplicate Id, so each share, host and SLA domain Id must be
            // unique in its input bag.
            _hostShares = new ConcurrentDictionary<string, HostShareDetail>(hostShares?.ToDictionary(h => h.Id));
            // Hosts are keyed by HostData.Id, so every entry needs HostData set.
            _hosts = new ConcurrentDictionary<string, ClientHostData>(hosts?.ToDictionary(h => h.HostData.Id));

            _filesets = filesets;
            _databases = databases;
            _slaDomainSummaries = new ConcurrentDictionary<string, SlaDomainSummary>(slaDomainSummaries?.ToDictionary(t => t.Id));

            _slaDomainStorages = slaDomainStorages;
            // One client per SLA domain rather than per host: its name, a "Name (Id)" description,
            // and the SLA Id stored in Vm_Uuid.
            _clients = new ConcurrentBag<Client>(slaDomainSummaries?.Select(h => new Client()
            {
                ClientName = h.Name,
                ClientDescription = h?.Name + " (" + h?.Id + ")",
                Vm_Uuid = h.Id,
            }));
            // VMKey joins Id and Name with no separator, the same way BackupJobFactory builds
            // VMInstanceUuid.
            _vMachines = new ConcurrentBag<VMachine>(vMachines?.Select(m => new VMachine()
            {
                UUID = m.Id,
                VMName = m.Name,
                VMKey = m?.Id + m?.Name,
                InstanceUUID = m.HostId,
                PrimaryIPAddress = m.IpAddress,
            }));
        }

        /// <summary>
        /// Returns the mapper's own bag, not a copy.
        /// </summary>
        public ConcurrentBag<Client> GetClients() => _clients;

        /// <summary>
        /// Each call builds a new single-row bag stamped with the current UTC time.
        /// </summary>
        public ConcurrentBag<MediaPoolInventory> GetMediaPoolInventory()
        {
            return new ConcurrentBag<MediaPoolInventory>()
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    ServerName = _serverName
                }
            };
        }

        public ConcurrentBag<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            return new ConcurrentBag<MediaVolumeInventory>()
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    ServerName = _serverName
                }
            };
        }

        public ConcurrentBag<MediaImageInventory> GetMediaImageInventory()
        {
            return new ConcurrentBag<MediaImageInventory>
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                    ServerName = _serverName
                }
            };
        }

        /// <summary>
        /// Tries three sources in order and returns -1 when none gives a number.
        /// </summary>
        private long GetTotalUsage()
        {
            // First choice is the cluster's maintained system figure.
            long totalUsage = _slaDomainStorages.SystemStorage != null ? _slaDomainStorages.SystemStorage.Used : Unavailable;

            //If SystemStorage is not available, try UsedSlaStorage
            if (totalUsage == Unavailable)
            {
                //If UsedSlaStorage can't be parsed, mark totalUsage as unavailable
                if (_slaDomainStorages.UsedSlaStorage != null && !long.TryParse(_slaDomainStorages.UsedSlaStorage.Value, out totalUsage))
                {
                    // Reached when parsing fails, where TryParse has set zero; if UsedSlaStorage
                    // is null, totalUsage simply stays -1.
                    totalUsage = Unavailable;
                }

                // Last resort sums the parsable per-SLA values; for "100", "abc" and "50" the
                // total is 150 from two entries.
                if (totalUsage == Unavailable && _slaDomainStorages.SlaDomainStorages != null)
                {
                    totalUsage = 0;
                    int count = 0;
                    foreach (var sla in _slaDomainStorages.SlaDomainStorages)
                    {
                        if (long.TryParse(sla.Value?.Value, out long slaUsage))
                        {
                            totalUsage += slaUsage;
                            count++;
                        }
                    }
                    // No parsable entry, or an empty dictionary, yields -1 rather than 0.
                    if (count == 0)
                    {
                        totalUsage = Unavailable;
                    }
                }
            }
            return totalUsage;
        }

        /// <summary>
        /// Produces one record for the whole cluster pool.
        /// </summary>
        public ConcurrentBag<MediaPoolInventoryRecord> GetMediaPoolInventoryRecords()
        {
            ConcurrentBag<MediaPoolInventoryRecord> records = new ConcurrentBag<MediaPoolInventoryRecord>();

            //Total
            long totalValue = _slaDomainStorages.SystemStorage != null ? _slaDomainStorages.SystemStorage.Total : Unavailable;

            // Capacity here comes only from SystemStorage.Total, with no fallback, unlike the
            // volume record.
            long totalUsage = GetTotalUsage();

            records.Add(new MediaPoolInventoryRecord()
            {
                ByteCount = totalUsage,
                Capacity = totalValue,
                InventoryID = 1,
                PoolName = _clusterInfo.Name,
                TypeName = "Storage Domain",
                ProprietaryType = "Storage Domain", //this value is static (the same for all clusters)
                CanonicalType = "Data Domain", //This value is static too, same as a above
            });

            return records;
        }

        public ConcurrentBag<MediaVolumeInventoryRecord> GetMediaVolumeInventoryRecords()
        {
            ConcurrentBag<MediaVolumeInventoryRecord> records = new ConcurrentBag<MediaVolumeInventoryRecord>();

            var totalUsage = GetTotalUsage();

            // When SystemStorage is null, capacity is rebuilt below as available plus used.
            var totalValue = _slaDomainStorages.SystemStorage != null ? _slaDomainStorages.SystemStorage.Total : Unavailable;

            //Unfortunately, we can't get a direct value to be used as a totalValue, unless with a calculation. So, based on what we GOT from API, we could use 2 different ways to get 'totalValue'.
            if (totalValue == Unavailable && _slaDomainStorages.AvailableStorage != null && long.TryParse(_slaDomainStorages.AvailableStorage.Value, out long totalAvailable) && totalUsage != Unavailable && totalAvailable != Unavailable)
            {
                // For example, available "400" and usage 600 give a capacity of 1000; the check
                // skips this when either value is -1.
                totalValue = totalAvailable + totalUsage;
            }

            // Status takes the usage and the capacity.
            records.Add(new MediaVolumeInventoryRecord()
            {
                ByteCount = totalUsage,
                Capacity = totalValue,

                CreationDate = null, //not available
                InventoryID = 1,
                MediaServerName = _serverName,
                LibraryName = "",
                PoolName = _clusterInfo.Name,
                Status = GetMediaVolumeStatus(totalUsage, totalValue),
                VolumeName = _slaDomainStorages?.UsedSlaStorage?.Name ?? _clusterInfo.Name,
                AllocationDate = _slaDomainStorages?.UsedSlaStorage != null ? DateHelper.ToSelrifenDate(_slaDomainStorages.UsedSlaStorage.LastUpdateTime) : null,
            });

            return records;
        }

        /// <summary>
        /// Builds one image record per entry in the per-SLA storage dictionary.
        /// </summary>
        public ConcurrentBag<MediaImageInventoryRecord> GetMediaImageInventoryRecords()
        {
            ConcurrentBag<MediaImageInventoryRecord> mediaImageInventoryRecords = new ConcurrentBag<MediaImageInventoryRecord>();

            if (_slaDomainStorages.SlaDomainStorages == null)
            {
                // With no per-SLA storage, an empty bag is returned.
                return mediaImageInventoryRecords;
            }

            foreach (var sla in _slaDomainStorages.SlaDomainStorages)
            {

                long used = 0;
                // A missing or unparsable value leaves used at 0.
                long.TryParse(sla.Value?.Value, out used);

                long? expDate = null;
                // The dictionary key serves as the name unless a matching summary is found.
                string slaName = sla.Key;
                string clientName = "";
                if (_slaDomainSummaries.ContainsKey(sla.Key))
                {
                    SlaDomainSummary slaSummary = _slaDomainSummaries[sla.Key];
                    // Retention uses LocalRetentionLimit or, when that is null,
                    // MaxLocalRetentionLimit, times 1000; a null limit with a maximum of 86400
                    // gives 86,400,000, which is added to the converted LastUpdateTime. Expiration
                    // stays null if the storage entry is null.
                    slaName = slaSummary.Name;

                    //if we didn't receive LocalRetentionLimit, use MaxLocalRetentionLimit, finally convert seconds to milliseconds
                    long slaRetentionPeriod = slaSummary.LocalRetentionLimit.GetValueOrDefault(slaSummary.MaxLocalRetentionLimit) * UsecsInMsec;

                    //Set Expiration based on Retention & LastDateTime (changedTime == last time retention policy was changed)
                    expDate = sla.Value != null ? slaRetentionPeriod + DateHelper.ToSelrifenDate(sla.Value.LastUpdateTime) : (long?)null;
                    clientName = slaName;
                }
                else
                {
                    // With no matching summary, the raw key is used as both client and group name,
                    // and Expiration stays null.
                    clientName = slaName;
                }

                mediaImageInventoryRecords.Add(new MediaImageInventoryRecord()
                {
                    ByteCount = used,
                    ClientName = clientName,
                    InventoryID = 1,
                    MediaServerName = _serverName,
                    PoolName = _clusterInfo.Name,
                    MediaGroupName = slaName,
                    Expiration = expDate,
                });
            }

            return mediaImageInventoryRecords;
        }

        /// <summary>
        /// When the SLA has filesets, collects the HostName of each fileset whose effective or
        /// configured SLA Id matches, using the indexed host's name when that is blank; otherwise
        /// yields only the SLA name. Repeated host names are kept.
        /// </summary>
        private ConcurrentBag<string> GetClientNames(SlaDomainSummary slaSummary) =>
            slaSummary.NumFilesets.GetValueOrDefault() > 0
                ? new ConcurrentBag<string>(_filesets?
                    .Where(f => f.EffectiveSlaDomainId == slaSummary.Id || (f.ConfiguredSlaDomainId == slaSummary.Id))
                    .Select(f =>
                    {
                        string clientName = f.HostName;
                        if (string.IsNullOrWhiteSpace(clientName))
                        {
                            clientName = _hosts[f.HostId]?.HostData.Hostname;
                        }

                        return clientName;
                    }))
                : new ConcurrentBag<string>() { slaSummary.Name };

        /// <summary>
        /// Usage of 0 means Active, then a capacity of 0 means Full, and anything else is Unknown;
        /// usage -1 with capacity 0 therefore gives Full.
        /// </summary>
        private static long GetMediaVolumeStatus(long byteCount, long available)
        {
            if (byteCount == 0)
            {
                return (long)MediaVolumeStatus.Active;
            }

            if (available == 0)
            {
                return (long)MediaVolumeStatus.Full;
            }

            return (long)MediaVolumeStatus.Unknown;
        }
    }
}
