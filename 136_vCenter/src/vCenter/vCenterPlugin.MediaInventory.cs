/*
 * Mines a vCenter inventory into repository tables for the media inventory collector, and holds
 * the mining, capture and connection helpers the backup and policy collectors also use.
 * CollectMediaInventory logs in and reads the VManager and the full data center tree, optionally
 * captured to or replayed from the capture file. It then flattens that tree through small lazy Get
 * methods, one per table, dropping duplicate networks and tagging datastore names with their data
 * center. MineDataCenters walks each data center through the datastore, cluster, host, network and
 * IP pool miners; MineHosts calls MineVMs per host. All of them are built on EnumerateObjects and
 * RetrieveProperties. dataStoreMap, filled while datastores are mined, lets MineVMs resolve each
 * file's datastore key from its bracketed name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using vCenterService;

namespace vCenter
{
    public partial class vCenterPlugin : ITestConnection, IPolicyCollector, IMediaInventoryCollector
    {
        #region public methods
        public void CollectMediaInventory()
        {
            // Logs in unless playing back, and sets up the capture util with grouped writes.
            Initialize();

            try
            {
                Logger.LogDomInfo("vCenter: Collecting media inventory data for {0}...", Server);

                VDataCenter[] dataCenters;

                // Only the VManager and data center reads go through the distinct capture, and the
                // capture is disposed at the end of the block.
                using (var captureFile = GetDistinctCapture())
                {
                    Repository.VManager.BulkInsert(GetVManagersWithCapture("vManagersTag"));

                    // Hosts, VMs, datastores, networks, clusters and IP pools are all mined inside
                    // this call, so every insert below only flattens this array.
                    dataCenters = MineDataCentersWithCapture("DataCentersTag").ToArray();
                }
                Repository.VDataCenter.BulkInsert(dataCenters);

                // GetVMs drops VMs with an empty instance UUID or a repeated key or UUID plus
                // name. The VM-based getters further down apply the same filter, so their rows
                // belong to inserted VMs.
                Repository.VCluster.BulkInsert(GetClusters(dataCenters));
                Repository.VHost.BulkInsert(GetHosts(dataCenters));
                Repository.VMachine.BulkInsert(GetVMs(dataCenters));

                var unique_names = new Dictionary<
                    string, // VNetwork name
                    Dictionary<string, VNetwork>>(); // Dictionary string==datacenterkey, VNetwork value
                var vNetworks = new List<VNetwork>();
                
                // Drops duplicate networks by trimmed lower-case name within one data center. For
                // example, "VM Network" and "vm network " in one data center keep only the first,
                // while the same name in two data centers keeps both. Only the kept networks are
                // inserted, but the pool, host and VM network getters below still read every mined
                // network.
                foreach (var network in GetNetworks(dataCenters))
                {
                    // set to do a more case insensitive and trailing space insensitive compare
                    var lowered_network = network.NetworkName.ToLowerInvariant().TrimEnd();
                    var lowered_dataCenterKey = network.DataCenterKey.ToLowerInvariant().TrimEnd();
                    if (unique_names.ContainsKey(lowered_network))
                    {
                        if (unique_names[lowered_network].ContainsKey(lowered_dataCenterKey))
                        {
                            Logger.LogInfo("Duplicate VNetwork Discarded: {0} - {1}", lowered_network, lowered_dataCenterKey);
                            continue;
                        }
                    }
                    else
                    {
                        unique_names.Add(lowered_network, new Dictionary<string, VNetwork>());
                    }
                    vNetworks.Add(network);
                    // Records the name and data center pair, so later networks with the same pair
                    // are discarded.
                    unique_names[lowered_network].Add(lowered_dataCenterKey, network);
                }

                Repository.VNetwork.BulkInsert(vNetworks);

                var vDataStores = new List<VDataStore>();
                // Appends the data center name to each datastore name: ds1 in Datacenter_#2
                // becomes "ds1 [Datacenter_#2]". This happens after MineVMs already resolved file
                // datastores through dataStoreMap with the plain names.
                foreach (var dataStore in GetDataStores(dataCenters))
                {
                    var value = dataStore.DataStoreName + " [" + dataStore.VDataCenter.DataCenterName + "]";
                    dataStore.DataStoreName = value;
                    vDataStores.Add(dataStore);
                }
                Repository.VDataStore.BulkInsert(vDataStores);

                // The remaining link and child tables come from the same data center tree. The
                // VM-based ones go through the filtered GetVMs.
                Repository.VIpPool.BulkInsert(GetIpPools(dataCenters));
                Repository.VIpRange.BulkInsert(GetIpRanges(dataCenters));
                Repository.VHostCluster.BulkInsert(GetHostClusters(dataCenters));
                Repository.VNetworkPool.BulkInsert(GetNetworkPools(dataCenters));
                Repository.VHostNetwork.BulkInsert(GetHostNetworks(dataCenters));
                Repository.VMachineNetwork.BulkInsert(GetMachineNetworks(dataCenters));
                Repository.VIpPoolRange.BulkInsert(GetIpPoolRanges(dataCenters));
                Repository.VMachineDataStore.BulkInsert(GetMachineDatastores(dataCenters));
                Repository.VMFile.BulkInsert(GetVMFiles(dataCenters));
                Repository.VDevice.BulkInsert(GetVDevices(dataCenters));
                Repository.VMSnapshot.BulkInsert(GetVMSnapshots(dataCenters));
                Repository.VMDiskFile.BulkInsert(GetVMDiskFiles(dataCenters));
            }
            finally
            {
                // There's no point closing the session if we're playing back.
                if (this.CaptureMode != Selrifen.Capture.Capture.Playback) 
                {
                    Service.Close(Content.sessionManager);
                }
            }
        }

        /// <summary>
        /// Makes duplicate data center names unique by appending an index starting from 1.
        /// So two data centers named "Datacenter" become "Datacenter_#1" and "Datacenter_#2".
        /// If the names are already unique, no changes happen.
        /// </summary>
        /// <param name="dataCenters"></param>
        private void ProcessDataCenterNameDuplicates(VDataCenter[] dataCenters)
        {
            // First collects every name that occurs more than once, then renumbers each such name
            // in array order. Names are compared exactly, so names that differ only in case are
            // left as they are.
            var duplicates = dataCenters
                .GroupBy(x => x.DataCenterName)
                .Where(g => g.Count() > 1)
                .Select(y => y.Key)
                .ToList();
            foreach (var dataCenterName in duplicates)
            {
                int idx = 0;
                foreach (var dataCenter in dataCenters)
                {
                    if (dataCenter.DataCenterName == dataCenterName)
                    {
                        idx += 1;
                        // Renames in place. The new value no longer equals dataCenterName, so each
                        // element is numbered once.
                        dataCenter.DataCenterName = dataCenter.DataCenterName + $"_#{idx}";
                    }
                }
            }
        }

        #endregion

        #region vm methods

        private void LogVManager(VManager m)
        {
            Logger.LogDebug("VManager: {0}, {1}, {2}", m.VManagerKey, m.VManagerName, m.VManagerIpAddress);
        }

        /// <summary>
        /// Returns the virtual manager for the server, read from the capture when playing back.
        /// </summary>
        private VManager[] GetVManagersWithCapture(String tag)
        {
            // The DNS result, not the VManager, is what is captured, so playback rebuilds the
            // VManager from the recorded host entry without a DNS lookup.
            IPHostEntry hostEntry = null;
            if (GetDistinctCapture().PlayingBack(tag))
                hostEntry = GetDistinctCapture().DataContractDeserializeObject<IPHostEntry>(GetDistinctCapture().ReadPlayback(tag));
            else
            {
                // Resolves the configured server name through DNS. A failed lookup throws out of
                // the collector.
                hostEntry = Dns.GetHostEntry(Server);
                if (GetDistinctCapture().Capturing(tag))
                    GetDistinctCapture().WriteCapture(tag, GetDistinctCapture().DataContractSerializeObject(hostEntry));
            }

            // With no host entry the method returns null instead of an array; CollectBackupLog
            // checks for that before inserting.
            if (hostEntry == null)
                return null;
            
            return GetVManagers(hostEntry).ToArray();
        }

        /// <summary>
        /// Builds the virtual manager from the host entry of the server.
        /// </summary>
        private IEnumerable<VManager> GetVManagers(IPHostEntry hostEntry)
        {
            Logger.LogInfo("vCenter: GetVManagers...");

            string ipAddress = null;
            // Takes the first IPv4 address, so an IPv6-only host leaves the address null. The key
            // is always 1, the VManagerKey every mined data center uses. Without an address list,
            // the sequence holds a single null element.
            if (hostEntry?.AddressList != null)
            {
                foreach (var address in hostEntry.AddressList)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipAddress = address.ToString();
                        break;
                    }
                }

                var vm = new VManager
                {
                    VManagerKey = "1",
                    VManagerName = hostEntry.HostName,
                    VManagerIpAddress = ipAddress
                };

                LogVManager(vm);

                yield return vm;
            }    
            else 
                yield return null;
        }

        private void LogVMFile(VMFile f)
        {
            Logger.LogDebug("VMFile: {0}, {1}, {2}, {3}", f.DataStoreKey, f.FileID, f.FileName, f.FileSize);
        }

        /// <summary>
        /// Sets VMKey on each file from its owning VM before yielding it. Only files of VMs that
        /// pass the GetVMs filter are returned, and the duplicate warnings are muted.
        /// </summary>
        private IEnumerable<VMFile> GetVMFiles(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogDebug("vCenter: GetVMFiles...");

            foreach (var vm in GetVMs(dataCenters, false))
            {
                foreach (var f in vm.VMFiles)
                {
                    f.VMKey = vm.VMKey;
                    LogVMFile(f);
                    yield return f;
                }
            }
        }

        private void LogVDevice(VDevice d)
        {
            Logger.LogDebug("VDevice: {0}, {1}, {2}, {3}, {4}, {5}, {6}",
                d.AddressType, d.BusNumber, d.Capacity, d.ControllerID, d.DeviceID, d.DeviceLabel, d.DeviceType
            );
        }

        /// <summary>
        /// Sets VMKey on each device from its owning VM, over the same filtered VMs as GetVMFiles.
        /// </summary>
        private IEnumerable<VDevice> GetVDevices(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetVDevices...");

            foreach (var vm in GetVMs(dataCenters, false))
            {
                foreach (var d in vm.VDevices)
                {
                    d.VMKey = vm.VMKey;
                    LogVDevice(d);
                    yield return d;
                }                   
            }
        }

        private void LogVMSnapshot(VMSnapshot s)
        {
            Logger.LogDebug("VMSnapshot: {0}, {1}, {2}", s.Description, s.FileID, s.VMSnapName);
        }

        /// <summary>
        /// Snapshots already carry their VM key from the snapshot tree, so, unlike files and
        /// devices, no key is set here.
        /// </summary>
        private IEnumerable<VMSnapshot> GetVMSnapshots(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetVMSnapshots...");

            foreach (var vm in GetVMs(dataCenters, false))
            {
                foreach (var snapshot in vm.VMSnapshots)
                {
                    LogVMSnapshot(snapshot);
                    yield return snapshot;
                }                    
            }
        }

        private void LogVMDiskFile(VMDiskFile df)
        {
            Logger.LogDebug("VMDiskFile: {0}, {1}, {2}", df.DiskID, df.FileID, df.VMKey);
        }

        /// <summary>
        /// Sets VMKey on each disk file from its owning VM, over the filtered VMs.
        /// </summary>
        private IEnumerable<VMDiskFile> GetVMDiskFiles(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetVMDiskFiles...");

            foreach(var vm in GetVMs(dataCenters, false))
            {
                foreach(var df in vm.VMDiskFiles)
                {
                    df.VMKey = vm.VMKey;
                    LogVMDiskFile(df);
                    yield return df;
                }                   
            }
        }

        /// <summary>
        /// Returns a list of VMs and their associated objects.
        /// </summary>
        /// <param name="dataCenters">List of data centers to get VMs for</param>
        /// <param name="log">If <c>true</c> will log detected duplicate VMs</param>
        private IEnumerable<VMachine> GetVMs(IEnumerable<VDataCenter> dataCenters, bool log = true)
        {
            Logger.LogInfo("vCenter: GetVMs...");

            // Fresh sets on every call, so each caller gets the same filtering. A VM is dropped
            // when its instance UUID is empty, when its key was already seen, or when UUID and
            // name concatenated were already seen. For example, a VM with UUID abc and name web1
            // on a second host repeats "abcweb1" and is dropped. The checks run in that order, so
            // a VM rejected by key adds no UUID-plus-name entry.
            HashSet<string> vmKeys = new HashSet<string>();
            HashSet<string> vmNameUUID = new HashSet<string>();

            foreach (var dataCenter in dataCenters)
            {
                foreach (var host in dataCenter.VHosts)
                {
                    foreach (var m in host.VMachines)
                    {
                        if (String.IsNullOrEmpty(m.InstanceUUID))
                        {
                            if (log) Logger.LogDomWarn("vCenter: VM with name = '{0}' has an empty instance uuid.", m.VMName);
                            continue;
                        }

                        if (!vmKeys.Add(m.VMKey))
                        {
                            if (log) Logger.LogDomWarn("vCenter: VM with Key = '{0}' is duplicated.", m.VMKey);
                            continue;
                        }

                        if (!vmNameUUID.Add(m.UUID + m.VMName)) 
                        {
                            if (log) Logger.LogDomWarn("vCenter: VM with UUID = '{0}' and name '{1}' is duplicated. ", m.UUID, m.VMName);
                            continue;
                        }
                        yield return m;
                    }
                }
            }
        }

        private void LogVNetworkPool(VNetworkPool np)
        {
            Logger.LogDebug("VNetworkPool: {0}, {1}", np.NetworkKey, np.PoolKey);
        }

        /// <summary>
        /// Yields at most one pool link per network, built in MineNetworks from the IP pool name in
        /// the network summary.
        /// </summary>
        private IEnumerable<VNetworkPool> GetNetworkPools(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetNetworkPools...");

            foreach (var dataCenter in dataCenters)
            {
                foreach (var network in dataCenter.VNetworks)
                {
                    foreach (var pool in network.VNetworkPools)
                    {
                        LogVNetworkPool(pool);
                        yield return pool;
                    }
                    
                }
            }
        }

        private void LogVHostCluster(VHostCluster c)
        {
            Logger.LogDebug("VHostCluster: {0}, {1}", c.ClusterKey, c.HostKey);
        }

        /// <summary>
        /// Yields the host-to-cluster links that MineClusters built from each cluster's host list.
        /// </summary>
        private IEnumerable<VHostCluster> GetHostClusters(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetHostClusters...");

            foreach (VDataCenter dataCenter in dataCenters)
            {
                foreach (var cluster in dataCenter.VClusters)
                {
                    foreach (var hostCluster in cluster.VHostClusters)
                    {
                        LogVHostCluster(hostCluster);
                        yield return hostCluster;
                    }
                }
            }
        }

        private void LogVCluster(VCluster c)
        {
            Logger.LogDebug("VCluster: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}",
                c.ClusterKey,
                c.ClusterName,
                c.CpuEffective,
                c.CpuNumCores,
                c.CpuNumThreads,
                c.CpuTotal,
                c.DataCenterKey,
                c.HostsEffectiveNum,
                c.HostsNum,
                c.MemoryEffective,
                c.MemoryTotal,
                c.OverallStatus,
                c.SwapPlacement
            );
        }

        /// <summary>
        /// Yields every cluster of every data center as mined.
        /// </summary>
        private IEnumerable<VCluster> GetClusters(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetClusters...");

            foreach (VDataCenter dataCenter in dataCenters )
            {
                foreach (var cluster in dataCenter.VClusters)
                {
                    LogVCluster(cluster);
                    yield return cluster;
                }
            }
        }

        private void LogVHost(VHost h)
        {
            Logger.LogDebug("VHost: {0}, {1}, {2}, {3}, {4}, ...",
                h.HostName,
                h.HostKey,
                h.HostModel,
                h.HostVendor,
                h.IPAddress
            );
        }

        /// <summary>
        /// Hosts with an empty name were already skipped in MineHosts, so every host here has a
        /// name.
        /// </summary>
        private IEnumerable<VHost> GetHosts(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetHosts...");

            foreach (VDataCenter dataCenter in dataCenters)
            {
                foreach (var host in dataCenter.VHosts)
                {
                    LogVHost(host);
                    yield return host;
                }
            }
        }

        private void LogNetwork(VNetwork n)
        {
            Logger.LogDebug("VNetwork: {0}, {1}, {2}, ...",
                n.NetworkName,
                n.NetworkKey,
                n.DataCenterKey
            );
        }

        /// <summary>
        /// Yields every mined network, before the duplicate check in CollectMediaInventory.
        /// </summary>
        private IEnumerable<VNetwork> GetNetworks(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetNetworks...");

            foreach(var dataCenter in dataCenters)
            {
                foreach(var network in dataCenter.VNetworks)
                {
                    LogNetwork(network);
                    yield return network;
                }
            }
        }

        private void LogVHostNetwork(VHostNetwork hn)
        {
            Logger.LogDebug("VHostNetwork: {0}, {1}, ...",
                hn.HostKey,
                hn.NetworkKey
           );
        }

        /// <summary>
        /// Yields host-to-network links from every mined network, including networks dropped as
        /// duplicates.
        /// </summary>
        private IEnumerable<VHostNetwork> GetHostNetworks(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetHostNetworks...");

            foreach (var dataCenter in dataCenters)
            {
                foreach(var network in dataCenter.VNetworks)
                {
                    foreach(var hostNet in network.VHostNetworks)
                    {
                        LogVHostNetwork(hostNet);
                        yield return hostNet;
                    }
                }
                
            }
        }

        private void LogVMachineNetwork(VMachineNetwork vmn)
        {
            Logger.LogDebug("VMachineNetwork: {0}, ...",
                vmn.NetworkKey
           );
        }

        /// <summary>
        /// Yields VM-to-network links from every mined network. The VM keys come from the network's
        /// VM list, not from the filtered GetVMs.
        /// </summary>
        private IEnumerable<VMachineNetwork> GetMachineNetworks(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetMachineNetworks...");

            foreach (VDataCenter dataCenter in dataCenters)
            {
                foreach (VNetwork network in dataCenter.VNetworks)
                {
                    foreach (var network_machine in network.VMachineNetworks)
                    {
                        LogVMachineNetwork(network_machine);
                        yield return network_machine;
                    }
                }
            }
        }

        private void LogVMachineDataStore(VMachineDataStore vmd)
        {
            // A missing VM or datastore reference, or an empty name, is printed as an empty
            // string.
            Logger.LogDebug("VMachineDataStore: {0}, {1}, {2}, {3}, {4}, {5}, {6}, ...",
                (vmd.VMachine == null || String.IsNullOrEmpty(vmd.VMachine.VMKey)) ? "" : vmd.VMachine.VMKey,
                (vmd.VMachine == null || String.IsNullOrEmpty(vmd.VMachine.VMName)) ? "" : vmd.VMachine.VMName,
                vmd.DataStoreKey,
                (vmd.VDataStore == null || string.IsNullOrEmpty(vmd.VDataStore.DataStoreName)) ? "" : vmd.VDataStore.DataStoreName,
                vmd.StorageCommitted,
                vmd.StorageUncommitted,
                vmd.StorageUnshared
            );
        }

        /// <summary>
        /// Uses the filtered VMs, so datastore links exist only for inserted VMs. Each VM's list
        /// combines per-datastore usage with its plain datastore list, as built in MineVMs.
        /// </summary>
        private IEnumerable<VMachineDataStore> GetMachineDatastores(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetMachineDatastores...");

            foreach (VMachine machine in GetVMs(dataCenters, false))
            {
                foreach(var m_ds in machine.VMachineDataStores)
                {
                    LogVMachineDataStore(m_ds);
                    yield return m_ds;
                }
            }
        }

        private void LogVDataStore(VDataStore ds)
        {
            Logger.LogDebug("VDataStore: {0}, {1}, {2}, {3}, {4}, {5}, {6}, ...",
                ds.DataStoreName,
                ds.DataCenterKey,
                ds.DataStoreKey,
                ds.DataStoreType,
                ds.FSType,
                ds.LastUpdated,
                ds.LocationURL
            );
        }

        /// <summary>
        /// Yields datastores with their plain names; CollectMediaInventory appends the data center
        /// name afterwards.
        /// </summary>
        private IEnumerable<VDataStore> GetDataStores(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetDataStores...");

            foreach(var dataCenter in dataCenters)
            {
                foreach(var datastore in dataCenter.VDataStores)
                {
                    LogVDataStore(datastore);
                    yield return datastore;
                }
            }
        }

        private void LogVIpPool(VIpPool p)
        {
            Logger.LogDebug("VIpPool: {0}, {1}, {2}, {3}, ...",
                p.PoolName,
                p.PoolKey,
                p.DataCenterKey,
                p.SubnetMask
            );
        }

        /// <summary>
        /// Yields one pool per IP pool returned by QueryIpPools for each data center.
        /// </summary>
        private IEnumerable<VIpPool> GetIpPools(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetIpPools...");

            foreach (var dataCenter in dataCenters)
            {
                foreach (var pool in dataCenter.VIpPools)
                {
                    LogVIpPool(pool);
                    yield return pool;
                }
            }
        }

        private void LogVIpPoolRange(VIpPoolRange pr)
        {
            Logger.LogDebug("VIpPoolRange: {0}, {1}, ...", pr.PoolKey, pr.RangeKey);
        }

        /// <summary>
        /// Yields the pool-to-range links that MineIpPools built from each pool's range text.
        /// </summary>
        private IEnumerable<VIpPoolRange> GetIpPoolRanges(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetIpPoolRanges...");

            foreach (var dataCenter in dataCenters)
            {
                foreach (var pool in dataCenter.VIpPools)
                {
                    foreach (var poolRange in pool.VIpPoolRanges)
                    {
                        LogVIpPoolRange(poolRange);
                        yield return poolRange;
                    }
                }
            }
        }

        private void LogVIpRange(VIpRange r)
        {
            Logger.LogDebug("VIpRange: {0}, {1}, {2}, {3}, {4}, ...",
                r.RangeName,
                r.RangeKey,
                r.DataCenterKey,
                r.StartAddress,
                r.EndAddress
            );
        }

        /// <summary>
        /// Yields the parsed ranges from MineIpRanges, whose keys match the RangeKey of the pool
        /// links.
        /// </summary>
        private IEnumerable<VIpRange> GetIpRanges(IEnumerable<VDataCenter> dataCenters)
        {
            Logger.LogInfo("vCenter: GetIpRanges...");

            foreach (var dataCenter in dataCenters)
            {
                foreach (var range in dataCenter.VIpRanges)
                {
                    LogVIpRange(range);
                    yield return range;
                }  
            }
        }

        /// <summary>
        /// Mines the data centers, or reads them from the capture when playing back.
        /// </summary>
        private VDataCenter[] MineDataCentersWithCapture(string tag)
        {
            // Uses two tags: the caller's tag holds the raw data center references, and the fixed
            // DataCentersItemsTag holds the fully mined tree. Playback reads both and returns the
            // tree without mining anything from vCenter.
            ObjectContent[] dataCenters;
            VDataCenter[] dataCentersItems;
            if (GetDistinctCapture().PlayingBack(tag))
            {
                dataCenters = GetDistinctCapture().DataContractDeserializeObject<ObjectContent[]>(GetDistinctCapture().ReadPlayback(tag));
                dataCentersItems = GetDistinctCapture().DataContractDeserializeObject<VDataCenter[]>(GetDistinctCapture().ReadPlayback("DataCentersItemsTag"));
            }
            else
            {
                // Finds all Datacenter objects reachable from the root folder through the full
                // traversal.
                dataCenters = EnumerateObjects(Content.rootFolder, "Datacenter");
                if (GetDistinctCapture().Capturing(tag))
                    GetDistinctCapture().WriteCapture(tag, GetDistinctCapture().DataContractSerializeObject(dataCenters));
                
                // ToArray runs the whole mine, including hosts and VMs, before the names are
                // renumbered and the tree is captured.
                dataCentersItems = MineDataCenters(dataCenters).ToArray();
                // Renumbering happens before the capture is written, so playback returns the
                // already numbered names.
                ProcessDataCenterNameDuplicates(dataCentersItems);
                if (GetDistinctCapture().Capturing("DataCentersItemsTag"))
                    GetDistinctCapture().WriteCapture("DataCentersItemsTag", GetDistinctCapture().DataContractSerializeObject(dataCentersItems));
            }
            
            return dataCentersItems;
        }

        /// <summary>
        /// Mines the data centers with their datastores, clusters, hosts, networks and IP pools.
        /// </summary>
        private IEnumerable<VDataCenter> MineDataCenters(ObjectContent[] dataCenters)
        {
            Logger.LogInfo("vCenter: MineDataCenters...");

            foreach (var obj in dataCenters)
            {
                // A content entry without an object reference stops the whole collection with an
                // exception.
                if (obj?.obj == null)
                    throw new Exception(string.Format("vCenter MineDataCenters invalid datacenter with null object {0}", obj.ToString()));

                var properties = this.RetrieveProperties(obj.obj, "name", "datastore", "network");
                // A data center with no name is logged and skipped, and none of its children are
                // mined.
                if (!properties.ContainsKey("name"))
                    Logger.LogWarn("vCenter: MineDataCenters: found empty name property for " + obj.ToString() + ".");
                else
                {
                    var newDataCenter = new VDataCenter()
                    {
                        DataCenterKey = obj.obj.Value,
                        DataCenterName = (string) properties["name"],
                        VManagerKey = "1"
                    };

                    // Starts a fresh name-to-key datastore map for this data center.
                    // MineDataStores fills it, and MineVMs reads it through
                    // GetDataStoreKeyByFileName.
                    dataStoreMap[newDataCenter.DataCenterKey] = new Dictionary<string, string>();

                    // A missing datastore or network property only logs a warning. The data center
                    // is still yielded, without those children.
                    if (!properties.ContainsKey("datastore"))
                        Logger.LogWarn("vCenter: MineDataCenters: found empty datastore property for DataCenter " + (string)properties["name"] + " - Obj: " + obj.ToString() + ".");
                    else
                        newDataCenter.VDataStores.AddRange(this.MineDataStores(obj.obj, (ManagedObjectReference[])properties["datastore"]));

                    // AddRange enumerates each lazy miner at once. Datastores are therefore mapped
                    // before MineHosts reaches MineVMs, which needs the map to resolve file
                    // datastore keys.
                    newDataCenter.VClusters.AddRange(this.MineClusters(obj.obj));
                    newDataCenter.VHosts.AddRange(this.MineHosts(obj.obj));

                    if (!properties.ContainsKey("network"))
                        Logger.LogWarn("vCenter: MineDataCenters: found empty network property for DataCenter " + (string)properties["name"] + " - Obj: " + obj.ToString() + ".");
                    else
                        newDataCenter.VNetworks.AddRange(this.MineNetworks(obj.obj, (ManagedObjectReference[])properties["network"]));

                    // IP pools are queried once per data center and shared by the pool and range
                    // miners, which both split the same range text.
                    var ipPools = Service.QueryIpPools(Content.ipPoolManager, obj.obj);

                    newDataCenter.VIpPools.AddRange(this.MineIpPools(obj.obj, ipPools));
                    newDataCenter.VIpRanges.AddRange(this.MineIpRanges(obj.obj, ipPools));

                    yield return newDataCenter;
                }
            }
        }

        private void LogDataStore(DatastoreSummary summary, ManagedObjectReference datacenterObj, ManagedObjectReference dataStoreObj, DatastoreInfo info, Dictionary<string, object> props, string type)
        {
            Logger.LogDebug("DataStore: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                summary.accessible, 
                datacenterObj.Value,
                dataStoreObj.Value, 
                (string)props["name"], 
                summary.type,
                summary.freeSpace,
                info.timestampSpecified ? (DateTime?)info.timestamp : null, 
                info.url, 
                summary.capacity, 
                summary.uncommittedSpecified ? (long?)summary.uncommitted : null, 
                type
            );
        }

        /// <summary>
        /// Mines the datastores of a data center.
        /// </summary>
        private IEnumerable<VDataStore> MineDataStores(ManagedObjectReference datacenterObj, ManagedObjectReference[] datastores)
        {
            Logger.LogInfo("vCenter: MineDataStores for data center: {0}", datacenterObj.Value);

            foreach (var dataStoreObj in datastores)
            {
                // summary and info are read straight from the dictionary, so both must be present
                // for every datastore.
                var properties = this.RetrieveProperties(dataStoreObj, "name", "summary", "info");
                var summary = (DatastoreSummary)properties["summary"];
                var info = (DatastoreInfo)properties["info"];

                string type = null;
                // Takes the datastore type from the info subtype: local, nas or vmfs. Any other
                // subtype leaves it null.
                if (info is LocalDatastoreInfo)
                    type = "local";
                else if (info is NasDatastoreInfo)
                    type = "nas";
                else if (info is VmfsDatastoreInfo)
                    type = "vmfs";

                var newDataStore = new VDataStore()
                {
                    Accessible = summary.accessible,
                    DataCenterKey = datacenterObj.Value,
                    DataStoreKey = dataStoreObj.Value,
                    DataStoreName = (string) properties["name"],
                    FSType = summary.type,
                    SpaceFree = summary.freeSpace,
                    LastUpdated = info.timestampSpecified ? (DateTime?) info.timestamp : null,
                    LocationURL = info.url,
                    SpaceTotal = summary.capacity,
                    SpaceUncommitted = summary.uncommittedSpecified ? (long?) summary.uncommitted : null,
                    DataStoreType = type,
                };

                LogDataStore(summary, datacenterObj, dataStoreObj, info, properties, type);

                // Maps the plain datastore name to its key for this data center; a repeated name
                // overwrites the earlier key. GetDataStoreKeyByFileName looks up the text between
                // a file path's brackets in this map.
                this.dataStoreMap[datacenterObj.Value][newDataStore.DataStoreName] = newDataStore.DataStoreKey;

                yield return newDataStore;
            }
        }

        private IEnumerable<VNetwork> MineNetworks(ManagedObjectReference datacenterObj, ManagedObjectReference[] networks)
        {
            Logger.LogInfo("vCenter: MineNetworks for data center: {0}", datacenterObj.Value);

            foreach (var networkObj in networks)
            {
                // summary, host and vm are read straight from the dictionary, so all three must be
                // present for every network.
                var properties = this.RetrieveProperties(networkObj, "name", "host", "vm", "summary");
                var summary = (NetworkSummary)properties["summary"];

                var newVNetwork = new VNetwork()
                {
                    Accessible = summary.accessible,
                    NetworkName = (string) properties["name"],
                    NetworkKey = networkObj.Value,
                    DataCenterKey = datacenterObj.Value,
                };

                // A network with an IP pool name gets one VNetworkPool whose pool key is that
                // name, the same value MineIpPools uses as PoolKey.
                if (!string.IsNullOrEmpty(summary.ipPoolName))
                {
                    newVNetwork.VNetworkPools.Add(new VNetworkPool
                    {
                        NetworkKey = newVNetwork.NetworkKey,
                        PoolKey = summary.ipPoolName,
                    });
                }

                // Adds one VHostNetwork per attached host and, below, one VMachineNetwork per
                // attached VM, each carrying the network's key.
                foreach (ManagedObjectReference hostObj in (ManagedObjectReference[]) properties["host"])
                {
                    newVNetwork.VHostNetworks.Add(new VHostNetwork
                    {
                        HostKey = hostObj.Value,
                        NetworkKey = newVNetwork.NetworkKey,
                    });
                }

                foreach (ManagedObjectReference vmObj in (ManagedObjectReference[]) properties["vm"])
                {
                    newVNetwork.VMachineNetworks.Add(new VMachineNetwork
                    {
                        VMKey = vmObj.Value,
                        NetworkKey = newVNetwork.NetworkKey,   
                    });
                }

                yield return newVNetwork;
            }
        }

        private void LogCluster(Dictionary<string, object> props, ComputeResourceSummary summary)
        {
            Logger.LogDebug("Cluster: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}",
                (string) props["name"],
                summary.effectiveCpu,
                summary.numCpuCores,
                summary.numCpuThreads,
                summary.numEffectiveHosts,
                summary.numHosts,
                summary.totalCpu,
                summary.effectiveMemory,
                summary.totalMemory,
                summary.overallStatus.GetHashCode()
           );
        }

        private IEnumerable<VCluster> MineClusters(ManagedObjectReference datacenterObj)
        {
            Logger.LogInfo("vCenter: MineClusters for data center: {0}", datacenterObj.Value);

            // Finds the ClusterComputeResource objects reachable from the data center through the
            // full traversal.
            var clusters = EnumerateObjects(datacenterObj, "ClusterComputeResource");
            foreach (var obj in clusters)
            {
                var props = RetrieveProperties(obj.obj, "name", "summary", "configurationEx", "host");
                var summary = (ComputeResourceSummary)props["summary"];
                var config = (ComputeResourceConfigInfo)props["configurationEx"];

                // Only objects whose type is exactly ClusterComputeResource, compared
                // case-sensitively, become clusters.
                if (string.Compare(obj.obj.type, "ClusterComputeResource", StringComparison.InvariantCulture) == 0)
                {
                    // SwapPlacementMap turns hostLocal, inherit and vmDirectory into 1, 2 and 3;
                    // any other placement string makes the indexer throw KeyNotFoundException.
                    // OverallStatus is the enum's hash code, which is its numeric value.
                    var cluster = new VCluster()
                    {
                        ClusterKey = obj.obj.Value,
                        ClusterName = (string)props["name"],
                        CpuEffective = summary.effectiveCpu,
                        CpuNumCores = summary.numCpuCores,
                        CpuNumThreads = summary.numCpuThreads,
                        HostsEffectiveNum = summary.numEffectiveHosts,
                        HostsNum = summary.numHosts,
                        CpuTotal = summary.totalCpu,
                        MemoryEffective = summary.effectiveMemory,
                        MemoryTotal = summary.totalMemory,
                        DataCenterKey = datacenterObj.Value,

                        SwapPlacement = SwapPlacementMap[config.vmSwapPlacement],
                        OverallStatus = summary.overallStatus.GetHashCode(),
                    };

                    LogCluster(props, summary);

                    // Turns every host of the cluster into a VHostCluster link.
                    foreach (var hostMor in (ManagedObjectReference[])props["host"])
                    {
                        cluster.VHostClusters.Add(new VHostCluster()
                        {
                            ClusterKey = cluster.ClusterKey,
                            HostKey = hostMor.Value,
                        });
                    }

                    yield return cluster;
                }
            }
        }

        /// <summary>
        /// Packs 34 host capability booleans into bits 0 to 33 of a long; a null capability gives
        /// 0. For example, cloneFromSnapshotSupported and nfsSupported alone give 0x02 | 0x1000 =
        /// 0x1002. ApplyConfig later adds bit 34 (0x400000000), so the two never overlap.
        /// </summary>
        private long GetHostFlags(HostCapability capability)
        {
            long flags = 0;

            if (capability == null)
                return flags;

            flags |= capability.backgroundSnapshotsSupported != false ? 0x01 : 0;
            flags |= capability.cloneFromSnapshotSupported ? 0x02 : 0;
            flags |= capability.cpuMemoryResourceConfigurationSupported ? 0x04 : 0;
            flags |= capability.datastorePrincipalSupported ? 0x08 : 0;
            flags |= capability.deltaDiskBackingsSupported ? 0x10 : 0;
            flags |= capability.ftSupported ? 0x20 : 0;
            flags |= capability.highGuestMemSupported ? 0x40 : 0;
            flags |= capability.ipmiSupported ? 0x80 : 0;
            flags |= capability.iscsiSupported ? 0x100 : 0;

            flags |= capability.localSwapDatastoreSupported ? 0x200 : 0;
            flags |= capability.loginBySSLThumbprintSupported ? 0x400 : 0;
            flags |= capability.maintenanceModeSupported ? 0x800 : 0;
            flags |= capability.nfsSupported ? 0x1000 : 0;
            flags |= capability.nicTeamingSupported ? 0x2000 : 0;
            flags |= capability.perVMNetworkTrafficShapingSupported ? 0x4000 : 0;
            flags |= capability.perVmSwapFiles ? 0x8000 : 0;
            flags |= capability.preAssignedPCIUnitNumbersSupported ? 0x10000 : 0;
            flags |= capability.rebootSupported ? 0x20000 : 0;
            flags |= capability.recordReplaySupported ? 0x40000 : 0;

            flags |= capability.recursiveResourcePoolsSupported ? 0x80000 : 0;
            flags |= capability.restrictedSnapshotRelocateSupported ? 0x100000 : 0;
            flags |= capability.sanSupported ? 0x200000 : 0;
            flags |= capability.scaledScreenshotSupported ? 0x400000 : 0;
            flags |= capability.screenshotSupported ? 0x800000 : 0;
            flags |= capability.shutdownSupported ? 0x1000000 : 0;
            flags |= capability.standbySupported ? 0x2000000 : 0;
            flags |= capability.storageVMotionSupported ? 0x4000000 : 0;
            flags |= capability.suspendedRelocateSupported ? 0x8000000 : 0;
            flags |= capability.tpmSupported ? 0x10000000 : 0;

            flags |= capability.unsharedSwapVMotionSupported ? 0x20000000 : 0;
            flags |= capability.virtualExecUsageSupported ? 0x40000000 : 0;
            flags |= capability.vlanTaggingSupported ? 0x80000000 : 0;
            // From here on the bits lie above bit 31, which is why flags is a long.
            flags |= capability.vmotionSupported ? 0x100000000 : 0;
            flags |= capability.vmotionWithStorageVMotionSupported ? 0x200000000 : 0;

            return flags;
        }

        /// <summary>
        /// Packs 27 VM capability booleans into bits 0 to 26. For example, changeTrackingSupported
        /// and snapshotOperationsSupported alone give 0x2 | 0x80000 = 0x80002. MineVMs stores 0
        /// when the capability property is missing.
        /// </summary>
        private long GetVmCapability(VirtualMachineCapability c)
        {
            return 0
                | (c.bootOptionsSupported ? 0x00000001 : 0)
                | (c.changeTrackingSupported ? 0x00000002 : 0)
                | (c.consolePreferencesSupported ? 0x00000004 : 0)
                | (c.cpuFeatureMaskSupported ? 0x00000008 : 0)
                | (c.disableSnapshotsSupported ? 0x00000010 : 0)

                | (c.diskSharesSupported ? 0x00000020 : 0)
                | (c.lockSnapshotsSupported ? 0x00000040 : 0)
                | (c.memorySnapshotsSupported ? 0x00000080 : 0)
                | (c.multipleSnapshotsSupported ? 0x00000100 : 0)
                | (c.npivWwnOnNonRdmVmSupported ? 0x00000200 : 0)

                | (c.poweredOffSnapshotsSupported ? 0x00000400 : 0)
                | (c.quiescedSnapshotsSupported ? 0x00000800 : 0)
                | (c.recordReplaySupported ? 0x00001000 : 0)
                | (c.revertToSnapshotSupported ? 0x00002000 : 0)
                | (c.s1AcpiManagementSupported ? 0x00004000 : 0)

                | (c.settingDisplayTopologySupported ? 0x00008000 : 0)
                | (c.settingScreenResolutionSupported ? 0x00010000 : 0)
                | (c.settingVideoRamSizeSupported ? 0x00020000 : 0)
                | (c.snapshotConfigSupported ? 0x00040000 : 0)
                | (c.snapshotOperationsSupported ? 0x00080000 : 0)

                | (c.swapPlacementSupported ? 0x00100000 : 0)
                | (c.toolsAutoUpdateSupported ? 0x00200000 : 0)
                | (c.toolsSyncTimeSupported ? 0x00400000 : 0)
                | (c.virtualMmuUsageSupported ? 0x00800000 : 0)
                | (c.vmNpivWwnDisableSupported ? 0x01000000 : 0)

                | (c.vmNpivWwnSupported ? 0x02000000 : 0)
                | (c.vmNpivWwnUpdateSupported ? 0x04000000 : 0);

        }


        /// <summary>
        /// Turns the list of CPU numbers into a bit mask: affinity set {0, 2} gives 1 | 4 = 5. Null
        /// info and an empty or missing set both give null. A long shift uses only the low six bits
        /// of the count, so CPU 64 maps to bit 0 again.
        /// </summary>
        private long? GetAffinity(VirtualMachineAffinityInfo affinityInfo)
        {
            if (affinityInfo == null)
                return null;
            var ai = affinityInfo.affinitySet;
            long? val = 0;

            if (ai == null || ai.Length == 0)
                return null;
            foreach (long bit in ai)
            {
                val |= (long)1 << (int)bit;
            }
            return val;
        }

        /// <summary>
        /// Splits the VM's fields over six debug lines in the order of the VMachine properties.
        /// </summary>
        private void LogVM(VMachine vm)
        {
            Logger.LogDebug("VMACHINE0: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8},",
                vm.Annotation,
                vm.BootTime,
                vm.Capability,
                vm.ChangeTrackingEnabled,
                vm.ConfigChangeVersion,
                vm.ConfigModified,
                vm.ConnectionState,
                vm.CpuAffinity,
                vm.CpuLimit
            );
            Logger.LogDebug("VMACHINE1: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7},",
                vm.CpuMaxUsage,
                vm.CpuNum,
                vm.CpuOverallDemand,
                vm.CpuOverallUsage,
                vm.CpuReservation,
                vm.DataCenterKey,
                vm.EthernetCardCount,
                vm.GuestFamily
            );
            Logger.LogDebug("VMACHINE2: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8},",
                vm.GuestFullName,
                vm.GuestHostName,
                vm.GuestID,
                vm.InstanceUUID,
                vm.HostKey,
                vm.LogDirectory,
                vm.MemoryActiveGuest,
                vm.MemoryConsumed,
                vm.MemoryLimit
            );
            Logger.LogDebug("VMACHINE3: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}",
                vm.MemoryMaxUsage,
                vm.MemoryOverhead,
                vm.MemoryOverheadLimit,
                vm.MemoryPrivate,
                vm.MemoryReservation,
                vm.MemoryShared,
                vm.MemorySwapped,
                vm.MemoryTotal,
                vm.NetworkAvgBps,
                vm.NetworkPeakBps,
                vm.OverallStatus,
                vm.PowerState,
                vm.PrimaryIPAddress,
                vm.ProductKey,
                vm.ProductName,
                vm.ProductShortVersion,
                vm.SnapshotDirectory
            );
            Logger.LogDebug("VMACHINE4: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7},",
                vm.StorageCommitted,
                vm.StorageUnCommitted,
                vm.StorageUnshared,
                vm.StorageUpdated,
                vm.SuspendDirectory,
                vm.Template,
                vm.ToolsStatus,
                vm.ToolsVersion
            );
            Logger.LogDebug("VMACHINE5: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}",
                vm.UUID,
                vm.VirtualDiskCount,
                vm.VMKey,
                vm.VMConfigFile,
                vm.VMName,
                vm.VMVersion,
                vm.VMFlags,
                vm.CurrentVMSnapId
            );
        }

        private void LogDevice(VDevice d)
        {
            Logger.LogDebug("VDEVICE: {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                d.DeviceID,
                d.ControllerID,
                d.Connected,
                d.VMKey,
                d.DeviceLabel,
                d.DeviceSummary,
                d.DeviceStatus,
                d.StartConnected,
                d.UnitNumber
            );
        }

        /// <summary>
        /// Mines the VMs of a host with their datastores, files, disks, snapshots and devices.
        /// </summary>
        private IEnumerable<VMachine> MineVMs(ManagedObjectReference hostObj, string dataCenterKey)
        {
            Logger.LogInfo("vCenter: MineVMs for host: {0}", hostObj.Value);

            // Finds the VirtualMachine objects reachable from the host through the HToVm traversal
            // and the folder specs it links to.
            var vms = EnumerateObjects(
                hostObj,
                "VirtualMachine"
            );

            foreach (var vm in vms)
            {
                // A null reference is skipped instead of failing the host.
                if (vm.obj == null)
                {
                    Logger.LogInfo("vCenter: Skipping null vm object...");
                    continue;
                }

                Logger.LogInfo("vCenter: MineVMs for VM: {0}", vm.obj.Value);
                Dictionary<string, object> props = null;
                // Any failure while reading properties skips only this VM, with a warning.
                try
                {
                    // Reads all properties in one call. Properties the server leaves unset are
                    // absent from the dictionary, which is why each one is checked below.
                    props = this.RetrieveProperties(vm.obj, "name", "summary", "config", "runtime", "guest", "capability", "datastore", "guestHeartbeatStatus", "network", "resourceConfig", "runtime", "storage", "snapshot", "layoutEx");
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Failed to read VM properties for {0}: {1}", vm.obj.Value, ex.Message);
                    continue;
                }

                if (props == null || props.Count == 0)
                {
                    Logger.LogWarn("Empty VM properties for {0}", vm.obj.Value);
                    continue;
                }

                // summary, config, guest and runtime are required: if any key is missing, the VM
                // is skipped. capability, resourceConfig, storage, snapshot and layoutEx are
                // optional and become null.
                VirtualMachineSummary summary = null;
                try
                {
                    summary = (VirtualMachineSummary)props["summary"];
                }
                catch (KeyNotFoundException ke)
                {
                    Logger.LogWarn("summary key not found for {0}: {1}", vm.obj.Value, ke.Message);
                    continue;
                }

                VirtualMachineConfigInfo config = null;
                try
                {
                    config = (VirtualMachineConfigInfo)props["config"];
                }
                catch (KeyNotFoundException ke)
                {
                    Logger.LogWarn("config key not found for {0}: {1}", vm.obj.Value, ke.Message);
                    continue;
                }

                GuestInfo guest = null;
                try
                {
                    guest = (GuestInfo)props["guest"];
                }
                catch (KeyNotFoundException ke)
                {
                    Logger.LogWarn("guest key not found for {0}: {1}", vm.obj.Value, ke.Message);
                    continue;
                }

                VirtualMachineRuntimeInfo runtime = null;
                try
                {
                    runtime = (VirtualMachineRuntimeInfo)props["runtime"];
                }
                catch (KeyNotFoundException ke)
                {
                    Logger.LogWarn("runtime key not found for {0}: {1}", vm.obj.Value, ke.Message);
                    continue;
                }

                VirtualMachineCapability capability = props.ContainsKey("capability") ? (VirtualMachineCapability)props["capability"] : null;

                // guestHeartbeatStatus is read only to warn when it is missing. Its value is not
                // stored, and its absence does not skip the VM.
                try
                {
                    var guestHeartbeatStatus = (ManagedEntityStatus)props["guestHeartbeatStatus"];
                }
                catch (KeyNotFoundException ke)
                {
                    Logger.LogWarn("guestHeartbeatStatus key not found for {0}: {1}", vm.obj.Value, ke.Message);
                }

                ResourceConfigSpec resourceConfig = props.ContainsKey("resourceConfig") ? (ResourceConfigSpec)props["resourceConfig"] : null;
                VirtualMachineStorageInfo storage = props.ContainsKey("storage") ? (VirtualMachineStorageInfo)props["storage"] : null;
                VirtualMachineSnapshotInfo snapshot = props.ContainsKey("snapshot") ? (VirtualMachineSnapshotInfo)props["snapshot"] : null;
                VirtualMachineFileLayoutEx layoutEx = props.ContainsKey("layoutEx") ? (VirtualMachineFileLayoutEx)props["layoutEx"] : null;

                VMachine retVm = null;
                try
                {
                    // Values the server did not specify become -1, or null for the nullable
                    // fields. The memory figures except MemoryOverhead are multiplied by 1024 ×
                    // 1024, so memoryMB 4096 gives 4294967296. VMFlags packs six config flags into
                    // bits 0 to 5, and 0 without flags.
                    var vMachine = new VMachine()
                    {
                        Annotation = config.annotation,
                        BootTime = runtime.bootTime,
                        Capability = capability != null ? GetVmCapability(capability) : (long)0,
                        ChangeTrackingEnabled = config.changeTrackingEnabledSpecified ? config.changeTrackingEnabled : (bool?)null,
                        ConfigChangeVersion = resourceConfig?.changeVersion,
                        ConfigModified = resourceConfig != null && resourceConfig.lastModifiedSpecified ? (DateTime?)resourceConfig.lastModified : null,
                        ConnectionState = (int)runtime.connectionState,
                        CpuAffinity = GetAffinity(config.cpuAffinity),
                        CpuLimit = config.cpuAllocation.limitSpecified ? config.cpuAllocation.limit : -1,
                        CpuMaxUsage = runtime.maxCpuUsageSpecified ? runtime.maxCpuUsage : -1,
                        CpuNum = config.hardware != null ? config.hardware.numCPU : -1,
                        CpuOverallDemand = summary.quickStats.overallCpuDemandSpecified ? summary.quickStats.overallCpuDemand : -1,
                        CpuOverallUsage = summary.quickStats.overallCpuUsageSpecified ? summary.quickStats.overallCpuUsage : -1,
                        CpuReservation = config.cpuAllocation.reservationSpecified ? config.cpuAllocation.reservation : -1,
                        DataCenterKey = dataCenterKey,
                        EthernetCardCount = summary.config.numEthernetCardsSpecified ? summary.config.numEthernetCards : -1,
                        GuestFamily = guest.guestFamily,
                        GuestFullName = config.guestFullName,
                        GuestHostName = guest.hostName,
                        GuestID = config.guestId,
                        InstanceUUID = summary.config?.instanceUuid,
                        HostKey = hostObj.Value,
                        LogDirectory = config.files?.logDirectory,
                        MemoryActiveGuest = summary.quickStats != null && summary.quickStats.guestMemoryUsageSpecified ? summary.quickStats.guestMemoryUsage * (1024L * 1024L) : -1,
                        MemoryConsumed = summary.quickStats != null && summary.quickStats.hostMemoryUsageSpecified ? summary.quickStats.hostMemoryUsage * (1024L * 1024L) : -1,
                        MemoryLimit = config.memoryAllocation != null && config.memoryAllocation.limitSpecified ? config.memoryAllocation.limit * (1024L * 1024L) : -1, // checking for null memoryAllocation
                        MemoryMaxUsage = runtime.maxMemoryUsageSpecified ? runtime.maxMemoryUsage * (1024L * 1024L) : -1,

                        MemoryOverhead = runtime.memoryOverheadSpecified ? runtime.memoryOverhead : -1,
                        MemoryOverheadLimit = config.memoryAllocation != null && config.memoryAllocation.overheadLimitSpecified ? config.memoryAllocation.overheadLimit * (1024L * 1024L) : -1,  // checking for null memoryAllocation
                        MemoryPrivate = summary.quickStats != null && summary.quickStats.privateMemorySpecified ? summary.quickStats.privateMemory * (1024L * 1024L) : -1,
                        MemoryReservation = config.memoryAllocation != null && config.memoryAllocation.reservationSpecified ? config.memoryAllocation.reservation * (1024L * 1024L) : -1, // checking for null memoryAllocation
                        MemoryShared = summary.quickStats != null && summary.quickStats.sharedMemorySpecified ? summary.quickStats.sharedMemory * (1024L * 1024L) : -1,
                        MemorySwapped = summary.quickStats != null && summary.quickStats.swappedMemorySpecified ? summary.quickStats.swappedMemory * (1024L * 1024L) : -1,
                        MemoryTotal = config.hardware != null ? config.hardware.memoryMB * (1024L * 1024L) : -1, // checking for null hardware
                        NetworkAvgBps = config.networkShaper != null && config.networkShaper.averageBpsSpecified ? config.networkShaper.averageBps : -1, // checking for null networkShaper
                        NetworkPeakBps = config.networkShaper != null && config.networkShaper.peakBpsSpecified ? config.networkShaper.peakBps : -1, // checking for null networkShaper
                        OverallStatus = (int)summary.overallStatus,
                        PowerState = (int)runtime.powerState,
                        PrimaryIPAddress = guest.ipAddress,
                        ProductKey = summary.config?.product != null ? (summary.config.product.key.ToString()) : null,
                        ProductName = summary.config?.product?.name,
                        ProductShortVersion = summary.config?.product?.version,
                        SnapshotDirectory = config.files != null ? config.files.snapshotDirectory : null,
                        StorageCommitted = summary.storage != null ? summary.storage.committed : 0,
                        StorageUnCommitted = summary.storage != null ? summary.storage.uncommitted : 0,
                        StorageUnshared = summary.storage != null ? summary.storage.unshared : 0,
                        StorageUpdated = (DateTime?)summary.storage?.timestamp,
                        SuspendDirectory = config.files != null ? config.files.suspendDirectory : null,
                        Template = summary.config?.template,
                        ToolsStatus = guest.toolsStatusSpecified ? (int)guest.toolsStatus : -1,
                        ToolsVersion = guest.toolsVersion,
                        UUID = config.uuid,
                        VirtualDiskCount = summary.config != null && summary.config.numVirtualDisksSpecified ? summary.config.numVirtualDisks : -1,
                        VMKey = vm.obj.Value,
                        VMConfigFile = config.files?.vmPathName,
                        VMName = (string)props["name"],
                        VMVersion = config.version,
                        VMFlags = (config.flags != null ? (
                            (config.flags.disableAcceleration ? 0x00000001 : 0) |
                            (config.flags.diskUuidEnabled ? 0x00000002 : 0) |
                            (config.flags.enableLogging ? 0x00000004 : 0) |
                            (config.flags.recordReplayEnabled ? 0x00000008 : 0) |
                            (config.flags.snapshotLocked ? 0x00000010 : 0) |
                            (config.flags.useToe ? 0x00000020 : 0))
                        : 0),
                        CurrentVMSnapId = snapshot?.currentSnapshot?.Value,
                    };
                    retVm = vMachine;
                }
                catch (Exception ex)
                {
                    // A failure while building the VM is logged and rethrown, which ends the whole
                    // enumeration. A missing property above only skips the VM.
                    Logger.LogDomError("Failed to create VM for {0}: {1}", vm.obj.Value, ex.Message);
                    throw;
                }
                LogVM(retVm);
                // A negative limit stays negative after scaling, so -1 becomes -1048576. Both
                // limits are set back to -1, so every negative limit is stored the same way.
                if (retVm.MemoryLimit < 0) retVm.MemoryLimit = -1;
                if (retVm.MemoryOverheadLimit < 0) retVm.MemoryOverheadLimit = -1;

                try
                {
                    // Entries from perDatastoreUsage come first and carry the usage numbers. The
                    // datastore property then adds each datastore not yet present, with zero
                    // usage, so every datastore appears once per VM. A key repeated within
                    // perDatastoreUsage makes Add throw.
                    var vmDatastores = new Dictionary<string, VMachineDataStore>();   // Key is the datastore key
                    if (storage?.perDatastoreUsage != null)
                    {
                        foreach (var p in storage.perDatastoreUsage)
                        {
                            vmDatastores.Add(
                                p.datastore?.Value,
                                new VMachineDataStore()
                                {
                                    DataStoreKey = p.datastore?.Value,
                                    VMKey = retVm.VMKey,
                                    StorageCommitted = p.committed,
                                    StorageUncommitted = p.uncommitted,
                                    StorageUnshared = p.unshared,
                                }
                            );
                        }
                    }

                    // Read straight from the dictionary, so the datastore property must be in the
                    // result; a null array adds nothing.
                    var dataStoreIds = (ManagedObjectReference[]) props["datastore"];
                    if (dataStoreIds != null)
                    {
                        foreach (var dataStoreId in dataStoreIds)
                        {
                            var dataStoreKey = dataStoreId.Value;
                            if (!vmDatastores.ContainsKey(dataStoreKey))
                            {
                                vmDatastores.Add(
                                    dataStoreKey,
                                    new VMachineDataStore()
                                    {
                                        DataStoreKey = dataStoreKey,
                                        VMKey = retVm.VMKey,
                                        StorageCommitted = 0,
                                        StorageUncommitted = 0,
                                        StorageUnshared = 0,
                                    });
                            }
                        }
                    }

                    foreach (var vMachineDataStore in vmDatastores.Values)
                    {
                        retVm.VMachineDataStores.Add(vMachineDataStore);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed to add datastores to vm: {ex.Message}");
                    throw;
                }

                try
                {
                    // Turns each layout file into a VMFile. Its datastore key is resolved through
                    // dataStoreMap from the bracketed name at the start of the path, and is null
                    // when that fails.
                    if (layoutEx?.file != null)
                    {
                        foreach (var layoutEx_file in layoutEx.file)
                        {
                            retVm.VMFiles.Add(new VMFile()
                            {
                                VMKey = retVm.VMKey,
                                FileID = layoutEx_file.key,
                                DataStoreKey = GetDataStoreKeyByFileName(layoutEx_file.name, dataCenterKey),
                                FileName = layoutEx_file.name,
                                FileSize = layoutEx_file.size,
                                FileType = layoutEx_file.type,
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed to add VMFiles to vm: {ex.Message}");
                    throw;
                }

                try
                {
                    // Every file key across all chain entries of a disk gives one VMDiskFile row
                    // with that disk's ID.
                    if (layoutEx?.disk != null)
                    {
                        foreach (var layoutEx_disk in layoutEx.disk)
                        {
                            if (layoutEx_disk.chain != null)
                            {
                                foreach (var chain in layoutEx_disk.chain)
                                {
                                    if (chain.fileKey != null)
                                    {
                                        foreach (var fileKey in chain.fileKey)
                                        {
                                            retVm.VMDiskFiles.Add(new VMDiskFile()
                                            {
                                                VMKey = retVm.VMKey,
                                                DiskID = layoutEx_disk.key,
                                                FileID = fileKey,
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed to add VMDiskFiles to vm: {ex.Message}");
                    throw;
                }

                // Collects the snapshots by snapshot key so the layout entries below can attach
                // their data key as FileID.
                var ssHash = new Dictionary<string, VMSnapshot>();
                try
                {
                    if (snapshot != null)
                    {
                        PopulateSnapshots(ssHash, null, snapshot.rootSnapshotList);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed in PopulateSnapshots: {ex.Message}");
                    throw;
                }

                try
                {
                    // A layout snapshot with no key, or with a key not in the tree, is ignored.
                    if (layoutEx?.snapshot != null)
                    {
                        foreach (var layoutEx_snapshot in layoutEx.snapshot)
                        {
                            if (layoutEx_snapshot.key != null)
                            {
                                if (ssHash.ContainsKey(layoutEx_snapshot.key.Value))
                                {
                                    ssHash[layoutEx_snapshot.key.Value].FileID = layoutEx_snapshot.dataKey;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed to get snapshots from layout.snapshot: {ex.Message}");
                    throw;
                }

                try
                {
                    // Only snapshots that received a FileID are kept on the VM; the others are
                    // logged and dropped.
                    if (ssHash.Values != null)
                    {
                        foreach (var curVMSnapshot in ssHash.Values)
                        {
                            if (!curVMSnapshot.FileID.HasValue)
                            {
                                // Snapshots with a NULL file id can't be joined to their corresponding file records.
                                // Throw them away by checking for NULL file ID.
                                Logger.LogInfo("Throwing away invalid snapshot with NULL file id: {0}", curVMSnapshot.VMSnapName);
                                LogVMSnapshot(curVMSnapshot);
                            }
                            else
                            {
                                retVm.VMSnapshots.Add(curVMSnapshot);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomError($"Failed to add snapshots to vm: {ex.Message}");
                    throw;
                }

                // Builds one VDevice per virtual hardware device. ControllerID and UnitNumber are
                // -1 when not specified.
                if (config.hardware != null && config.hardware.device != null)
                {
                    foreach (var hw in config.hardware.device)
                    {
                        var d = new VDevice()
                        {
                            DeviceID = hw.key,
                            ControllerID = hw.controllerKeySpecified ? hw.controllerKey : -1,
                            Connected = hw.connectable?.connected,
                            VMKey = retVm.VMKey,
                            DeviceLabel = hw.deviceInfo?.label,
                            DeviceSummary = hw.deviceInfo?.summary,
                            DeviceStatus = hw.connectable?.status,
                            StartConnected = hw.connectable?.startConnected,
                            UnitNumber = hw.unitNumberSpecified ? hw.unitNumber : -1
                        };

                        LogDevice(d);

                        try
                        {
                            // The lookup uses the exact runtime type. A VirtualE1000 gets its own
                            // code 23 rather than the ethernet card code 4, and a type not in the
                            // map leaves DeviceType unset.
                            if (hw.GetType() != null && DeviceTypeMap.ContainsKey(hw.GetType()))
                            {
                                d.DeviceType = DeviceTypeMap[hw.GetType()];
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError($"Failed to get device type: {ex.Message}");
                            throw;
                        }

                        try
                        {
                            // The is-checks below also match subtypes, so their order matters. Any
                            // controller, including SCSI or USB controllers, takes this first
                            // branch and only gets a bus number.
                            if (hw is VirtualController)
                            {
                                Logger.LogDebug("VDEVICE is VirtualController");
                                d.BusNumber = (hw as VirtualController).busNumber;
                            }
                            else if (hw is VirtualDisk)
                            {
                                Logger.LogDebug("VDEVICE is VirtualDisk");
                                var vd = (VirtualDisk)hw;
                                // Multiplies the capacity in kilobytes by 1024. Shares use the
                                // explicit count for a custom level and SharesMap otherwise; a
                                // missing shares object gives -1.
                                d.Capacity = vd.capacityInKB * 1024;
                                if (vd.shares != null)
                                {
                                    d.DeviceShares = (vd.shares.level == SharesLevel.custom) ? vd.shares.shares : SharesMap[vd.shares.level];
                                }
                                else
                                {
                                    d.DeviceShares = -1;
                                }
                            }
                            else if (hw is VirtualEthernetCard)
                            {
                                Logger.LogDebug("VDEVICE is VirtualEthernetCard");

                                var eth = (VirtualEthernetCard)hw;

                                d.AddressType = eth.addressType;
                                d.MacAddress = eth.macAddress;
                                d.WakeOnLan = eth.wakeOnLanEnabledSpecified ? eth.wakeOnLanEnabled : (bool?) null;
                            }
                            else if (hw is VirtualMachineVideoCard)
                            {
                                Logger.LogDebug("VDEVICE is VirtualMachineVideoCard");

                                var vo = (VirtualMachineVideoCard)hw;
                                d.Support3D = vo.enable3DSupportSpecified ? vo.enable3DSupport : (bool?) null;
                                d.NumDisplays = vo.numDisplaysSpecified ? vo.numDisplays : -1;
                                d.UseAutoDetect = vo.useAutoDetectSpecified ? vo.useAutoDetect : (bool?) null;
                                // Video RAM in kilobytes is also scaled to bytes, and is -1 when
                                // not specified.
                                d.Capacity = vo.videoRamSizeInKBSpecified ? (vo.videoRamSizeInKB * 1024) : -1;
                            }
                            else if (hw is VirtualMachineVMCIDevice)
                            {
                                Logger.LogDebug("VDEVICE is VirtualMachineVMCIDevice");

                                var vmci = (VirtualMachineVMCIDevice)hw;
                                d.VmciID = vmci.id;
                                d.VmciUnrestricted = vmci.allowUnrestrictedCommunicationSpecified ? vmci.allowUnrestrictedCommunication : (bool?) null;
                            }
                            else if (hw is VirtualSerialPort)
                            {
                                Logger.LogDebug("VDEVICE is VirtualSerialPort");

                                var vs = (VirtualSerialPort)hw;

                                d.PortYieldOnPoll = vs.yieldOnPoll;
                            }
                            else if (hw is VirtualUSB)
                            {
                                Logger.LogDebug("VDEVICE is VirtualUSB");
                                // For a USB device, the Connected value taken from connectable is
                                // replaced by the device's own connected flag.
                                d.Connected = ((VirtualUSB) hw)
                                    .connected;
                            }
                            else
                            {
                                Logger.LogDebug("VDEVICE is unknown type");
                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.LogDomError($"Failed to get device device specific data: {ex.Message}");
                            throw;
                        }

                        retVm.VDevices.Add(d);
                    }
                }

                // Yields the VM only after datastores, files, disk files, snapshots and devices
                // are attached.
                yield return retVm;
            }
        }

        /// <summary>
        /// Parses a datastore path such as "[ds1] web/web.vmx": ']' is at index 4, so Substring(1,
        /// 3) gives ds1, which is looked up in this data center's map. A path that does not start
        /// with '[', a path with no ']', and a name not mapped for this data center all give null.
        /// </summary>
        private string GetDataStoreKeyByFileName(string fileName, string datacenterKey)
        {
            if ((fileName == null) || !fileName.StartsWith("["))
                return null;

            var idx = fileName.IndexOf(']');
            if (idx < 1)
                return null;

            var dsName = fileName.Substring(1, idx - 1);

            if (this.dataStoreMap.ContainsKey(datacenterKey) && this.dataStoreMap[datacenterKey].ContainsKey(dsName))
                return dataStoreMap[datacenterKey][dsName];
            return null;
        }

        /// <summary>
        /// Walks the snapshot tree depth first. Each node is added under its snapshot reference
        /// value, with the parent's value as ParentSnapID; root snapshots get a null parent. A
        /// snapshot key seen twice makes Add throw.
        /// </summary>
        private void PopulateSnapshots(Dictionary<string, VMSnapshot> vmsnap, string parentSnapId, VirtualMachineSnapshotTree[] snapshots)           
        {
            Logger.LogDebug("vCenter: PopulateSnapshots for parent: {0}", parentSnapId);

            if (snapshots == null) return;

            foreach (VirtualMachineSnapshotTree curVMSST in snapshots)
            {
                vmsnap.Add(curVMSST.snapshot.Value, new VMSnapshot()
                {
                    VMKey = curVMSST.vm.Value,
                    BackupManifest = curVMSST.backupManifest,
                    CreateTime = curVMSST.createTime,
                    Description = curVMSST.description,
                    ParentSnapID = parentSnapId,
                    PowerState = (int)curVMSST.state,
                    Quiesced = curVMSST.quiesced,
                    ReplaySupported = curVMSST.replaySupportedSpecified ? curVMSST.replaySupported : (bool?)null,
                    VMSnapID = curVMSST.snapshot.Value,
                    VMSnapName = curVMSST.name,
                });

                PopulateSnapshots(vmsnap, curVMSST.snapshot.Value, curVMSST.childSnapshotList);
            }
        }

        /// <summary>
        /// Mines the IP pools of a data center.
        /// </summary>
        private IEnumerable<VIpPool> MineIpPools(ManagedObjectReference datacenterObj, IpPool[] pools)
        {
            Logger.LogInfo("vCenter: MineIpPools for data center: {0}", datacenterObj.Value);

            // Both the pool key and the pool name are the pool's name.
            foreach (var pool in pools)
            {
                var vip = new VIpPool()
                {
                    DataCenterKey = datacenterObj.Value,
                    PoolKey = pool.name,
                    PoolName = pool.name,
                    SubnetMask = pool.ipv4Config.netmask
                };

                // The range text is a comma-separated list. Each non-empty entry becomes a
                // VIpPoolRange whose RangeKey is the entry text, the key MineIpRanges also gives
                // its VIpRange. A null range yields no entries.
                foreach (string range in (pool.ipv4Config.range ?? string.Empty).Split(','))
                {
                    if (!string.IsNullOrEmpty(range))
                    {
                        vip.VIpPoolRanges.Add(new VIpPoolRange
                        {
                            PoolKey = vip.PoolKey,
                            RangeKey = range,
                        });
                    }
                }
                
                yield return vip;
            }
        }

        /// <summary>
        /// Mines the IP ranges of the IP pools of a data center.
        /// </summary>
        private IEnumerable<VIpRange> MineIpRanges(ManagedObjectReference datacenterObj, IpPool[] pools)
        {
            Logger.LogInfo("vCenter: MineIpRanges for data center: {0}", datacenterObj.Value);

            foreach (var pool in pools)
            {
                foreach (string range in (pool.ipv4Config.range ?? string.Empty).Split(','))
                {
                    if (!string.IsNullOrEmpty(range))
                    {
                        // Each entry has the form start#count; an entry without a '#' is logged
                        // and skipped.
                        var parts = range.Split('#');
                        if (parts.Length < 2)
                        {
                            Logger.LogWarn("vCenter: Skipping - failed to mine IP address for range {0}", range);
                            continue;
                        }
                        
                        // no methods to infer the end address using .net framework, .net core and higher have methods to do this, so we are manually calculating this
                        var startAddress = IPAddress.Parse(parts[0]);
                        var numAddresses = parts[1];

                        var sAddressByte = startAddress.GetAddressBytes();
                        Array.Reverse(sAddressByte);

                        var endInt = BitConverter.ToUInt32(sAddressByte, 0) + uint.Parse(numAddresses) - 1;
                        var endAddrBytes = BitConverter.GetBytes(endInt);
                        Array.Reverse(endAddrBytes);

                        var endAddress = new IPAddress(endAddrBytes);

                        var vipRange = new VIpRange()
                        {
                            DataCenterKey = datacenterObj.Value,
                            RangeKey = range,
                            RangeName = range,
                            StartAddress = startAddress.ToString(),
                            EndAddress = endAddress.ToString()
                        };

                        yield return vipRange;
                    }
                }
            }
        }

        private void LogHost(VHost h)
        {
            Logger.LogDebug("HOST0: " + h.HostName + "," +
                string.Format(" {0},", h.BiosReleaseDate) + " " + h.BiosVersion + "," +
                string.Format(" {0},", h.BootTime) +
                string.Format(" {0},", h.ConnectionState) +
                string.Format(" {0},", h.CpuDistributedFairness) +
                string.Format(" {0},", h.CpuHz) +
                string.Format(" {0},", h.CpuNumCores) +
                string.Format(" {0},", h.CpuNumPackages) +
                string.Format(" {0},", h.CpuNumThreads) +
                string.Format(" {0},", h.CpuOverallUsage) + " " + h.HostBiosUUID + "," +
                string.Format(" {0},", h.HostFlags)
                + " " + h.HostModel + ", " + h.HostVendor + "," +
                string.Format(" {0},", h.HpFlags) + " " + h.IPAddress
            );

            Logger.LogDebug(string.Format("HOST1: {0},", h.MaxRunningVMs) +
                string.Format(" {0},", h.MaxSupportedVCpuS) +
                string.Format(" {0},", h.MaxSupportedVMs) +
                string.Format(" {0},", h.MemoryDistributedFairness) +
                string.Format(" {0},", h.MemoryOverallUsage) +
                string.Format(" {0},", h.MemorySize) +
                string.Format(" {0},", h.NumaNumNodes) +
                string.Format(" {0},", h.OverallStatus) +
                string.Format(" {0},", h.PowerState) +
                " " + h.ReplayUnsupportedReason + ", " + h.SubnetMask + ", " +
                h.SwapDataStoreKey + "," +
                string.Format(" {0}", h.TimeZoneStandardBias)
           );
        }

        /// <summary>
        /// Returns default(T), which is null for the reference types used here, and logs when the
        /// property is missing instead of throwing. MineHosts relies on this so the Apply methods
        /// can handle the nulls.
        /// </summary>
        private T GetPropertyValue<T>(Dictionary<String, object> props, String name)
        {
            if (!props.ContainsKey(name))
            {
                Logger.LogInfo("vCenter: MineHosts, cannot find property '{0}'", name);
                return default(T);
            }

            return (T)props[name];
        }

        /// <summary>
        /// Mines the hosts of a data center together with their VMs.
        /// </summary>
        private IEnumerable<VHost> MineHosts(ManagedObjectReference datacenterObj)
        {
            Logger.LogInfo("vCenter: MineHosts for datacenter: {0}", datacenterObj.Value);

            var hosts = EnumerateObjects(
                datacenterObj,
                "HostSystem"
            );

            foreach (var obj in hosts)
            {
                var properties =
                    RetrieveProperties(
                        obj.obj,
                        "name",
                        "summary",
                        "config",
                        "runtime",
                        "hardware",
                        "capability"
                    );

                // Only the name is required: an empty name skips the host below. A missing
                // summary, config, hardware, runtime or capability falls back to the defaults in
                // the Apply methods.
                var summary = GetPropertyValue<HostListSummary>(properties, "summary");
                var config = GetPropertyValue<HostConfigInfo>(properties, "config");
                var hardware = GetPropertyValue<HostHardwareInfo>(properties, "hardware");
                var runtime = GetPropertyValue<HostRuntimeInfo>(properties, "runtime");
                var capability = GetPropertyValue<HostCapability>(properties, "capability");
                var hostName = GetPropertyValue<string>(properties, "name");
                HostIpConfig ipConfig = GetIpConfig(config);

                if (string.IsNullOrWhiteSpace(hostName))
                {
                    Logger.LogWarn(
                        "vCenter: MineHosts for datacenter: {0}, found empty host name property. Skip host.",
                        datacenterObj.Value);
                    continue;
                }

                // The daylight bias is fixed at 0 and the time zone name at Custom; only the
                // standard bias comes from the host config.
                var newVHost = new VHost()
                {
                    HostKey = obj.obj.Value,
                    HostName = hostName,
                    DataCenterKey = datacenterObj.Value,
                    TimeZoneDaylightBias = 0,
                    TimeZoneDotNetName = "Custom",
                };
                // ApplyCapability and ApplyConfig both OR bits into HostFlags, starting from 0 if
                // it is unset. Capability uses bits 0 to 33 and config bit 34, so the order of the
                // two calls does not change the result.
                ApplyCapability(newVHost, capability);
                ApplyHardware(newVHost, hardware);
                ApplyRuntime(newVHost, runtime);
                ApplySummary(newVHost, summary);
                ApplyConfig(newVHost, config);
                ApplyIpConfig(newVHost, ipConfig);
                LogHost(newVHost);
                
                // VMs are mined per host, so each VM is attached to the host that lists it and
                // carries the data center key passed here.
                newVHost.VMachines.AddRange(MineVMs(obj.obj, datacenterObj.Value));

                yield return newVHost;
            }
        }

        /// <summary>
        /// Takes the IP spec of the first candidate virtual NIC of the first net config. A missing
        /// level along that path gives null, and ApplyIpConfig then leaves the address and mask
        /// unset.
        /// </summary>
        private static HostIpConfig GetIpConfig(HostConfigInfo config)
        {
            HostIpConfig ipConfig = null;
            if (config?.virtualNicManagerInfo != null 
                    && config.virtualNicManagerInfo.netConfig != null 
                    && config.virtualNicManagerInfo.netConfig.Length > 0
                    && config.virtualNicManagerInfo.netConfig[0].candidateVnic != null
                    && config.virtualNicManagerInfo.netConfig[0].candidateVnic.Length > 0)
            {
                ipConfig = config.virtualNicManagerInfo.netConfig[0].candidateVnic[0].spec.ip;
            }

            return ipConfig;
        }

        /// <summary>
        /// A host without runtime data is recorded with an unknown power state and as not
        /// responding.
        /// </summary>
        private static VHost ApplyRuntime(VHost h, HostRuntimeInfo runtime)
        {
            if (runtime != null)
            {
                h.BootTime = runtime.bootTimeSpecified ? (DateTime?)runtime.bootTime : null;
                h.ConnectionState = (int)runtime.connectionState;
                h.PowerState = (int)runtime.powerState;
            }
            else
            {
                h.PowerState = (int)HostSystemPowerState.unknown;
                h.ConnectionState = (int)HostSystemConnectionState.notResponding;
            }
            return h;
        }

        private static VHost ApplyIpConfig(VHost h, HostIpConfig ipConfig)
        {
            if (ipConfig != null)
            {
                h.IPAddress = ipConfig.ipAddress;
                h.SubnetMask = ipConfig.subnetMask;
            }

            return h;
        }
        private static VHost ApplyConfig(VHost h, HostConfigInfo config)
        {

            if (!h.HostFlags.HasValue)
                h.HostFlags = 0;

            if (config != null)
            {
                h.HostFlags |= (config.flags != null && config.flags.backgroundSnapshotsEnabled ? 0x400000000 : 0);
                // Packs hyper-threading active, available and config into bits 0 to 2, so active
                // and available alone give 3. The value is null without hyper-threading info.
                h.HpFlags = config.hyperThread != null
                       ? (config.hyperThread.active ? 0x00000001 : 0) | (config.hyperThread.available ? 0x00000002 : 0) |
                         (config.hyperThread.config ? 0x00000004 : 0)
                       : (long?)null;
                h.SwapDataStoreKey = config.localSwapDatastore?.Value;
                // Integer-divides the GMT offset by 60, so -18000 gives -300. The value is null
                // without date and time info.
                h.TimeZoneStandardBias = config.dateTimeInfo != null
                    ? config.dateTimeInfo.timeZone.gmtOffset / 60
                    : (long?) null;
            }

            return h;
        }
        private static VHost ApplySummary(VHost h, HostListSummary summary)
        {
            if (summary != null)
            {
                h.CpuDistributedFairness = summary?.quickStats != null && summary.quickStats.distributedCpuFairnessSpecified ? summary.quickStats.distributedCpuFairness : (long?)null;
                h.CpuOverallUsage = summary?.quickStats != null && summary.quickStats.overallCpuUsageSpecified ? summary.quickStats.overallCpuUsage : (long?)null;
                h.MemoryDistributedFairness = summary?.quickStats != null && summary.quickStats.distributedMemoryFairnessSpecified ? summary.quickStats.distributedMemoryFairness : (long?)null;
                h.MemoryOverallUsage = summary?.quickStats != null && summary.quickStats.overallMemoryUsageSpecified ? summary.quickStats.overallMemoryUsage : (long?)null;
                h.OverallStatus = (int)summary.overallStatus;
            }
            else
            {
                // A host without a summary gets the gray status.
                h.OverallStatus = (int)ManagedEntityStatus.gray;
            }

            return h;
        }

        private static VHost ApplyHardware(VHost h, HostHardwareInfo hardware)
        {
            if (hardware != null)
            {
                h.BiosReleaseDate = hardware.biosInfo != null && hardware.biosInfo.releaseDateSpecified
                                             ? (DateTime?) hardware.biosInfo.releaseDate
                                             : null;
                h.BiosVersion = hardware.biosInfo?.biosVersion;
                h.CpuHz = hardware.cpuInfo?.hz;
                h.CpuNumCores = hardware.cpuInfo?.numCpuCores;
                h.CpuNumPackages = hardware.cpuInfo?.numCpuPackages;
                h.CpuNumThreads = hardware.cpuInfo?.numCpuThreads;
                h.HostBiosUUID = hardware.systemInfo?.uuid;
                h.HostModel = hardware.systemInfo?.model;
                h.HostVendor = hardware.systemInfo?.vendor;
                h.MemorySize = hardware.memorySize;
                h.NumaNumNodes = hardware.numaInfo?.numNodes;
            }

            return h;
        }

        /// <summary>
        /// A null capability leaves the VM limits unset and HostFlags at its current value, or 0 if
        /// it was unset.
        /// </summary>
        private VHost ApplyCapability(VHost h, HostCapability capability)
        {
            if (!h.HostFlags.HasValue)
                h.HostFlags = 0;

            if (capability != null)
            {
                h.MaxRunningVMs = capability.maxRunningVMsSpecified ? capability.maxRunningVMs : (long?)null;
                h.MaxSupportedVCpuS = capability.maxSupportedVcpusSpecified ? capability.maxSupportedVcpus : (long?)null;
                h.MaxSupportedVMs = capability.maxSupportedVMsSpecified ? capability.maxSupportedVMs : (long?)null;
                h.ReplayUnsupportedReason = capability.replayUnsupportedReason;
                h.HostFlags |= GetHostFlags(capability);
            }

            return h;
        }
        #endregion

        #region other methods
        /// <summary>
        /// Credentials for Service.Login in Initialize and TestConnection.
        /// </summary>
        [PluginProperty(Description = "User name")]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Chooses live collection, capture or playback. Initialize, InitializeCaptureUtil and the
        /// session-closing code all branch on it.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", IsHidden = true, Default = Selrifen.Capture.Capture.None)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Tag collection in the backup and policy collectors runs only when this is Yes.
        /// </summary>
        [PluginProperty(Description = "Collect Tags", Default = YesNoSelection.Yes, IsHidden = true)]
        public YesNoSelection CollectTags { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Directory that holds the capture files.
        /// </summary>
        public string CapturePathActual
        {
            // Capture files are written to, and read back from, the repository's working
            // directory.
            get { return Repository.WorkingDir; }
        }

        /// <summary>
        /// Builds one filter rooted at root with the full traversal and returns every object found.
        /// Callers use only the obj reference of each result and fetch properties separately
        /// through RetrieveProperties.
        /// </summary>
        private ObjectContent[] EnumerateObjects(ManagedObjectReference root, params string[] typeNames)
        {
            var spec = new PropertyFilterSpec()
            {
                objectSet = new ObjectSpec[]
                {
                    new ObjectSpec()
                    {
                        obj = root,
                        skip = false,
                        selectSet = buildFullTraversal(),
                    }
                }
            };
            spec.objectSet[0].obj = root;
            spec.objectSet[0].skip = false;
            spec.objectSet[0].selectSet = buildFullTraversal();
            // Adds one property spec per requested type name, each asking for all properties.
            spec.propSet = typeNames.Select(t => new PropertySpec { type = t, all = true, pathSet = new string[0] }).ToArray();

            var objects = Service.RetrieveProperties(Content.propertyCollector, new[] { spec });
            return objects;
        }

        /// <summary>
        /// In playback there is nothing to connect to, so the method returns at once. Otherwise it
        /// attempts a login and closes the session whether the login succeeded or not, so a failed
        /// login surfaces as the exception from Login.
        /// </summary>
        public void TestConnection()
        {
            if (this.CaptureMode == Selrifen.Capture.Capture.Playback)
            {
                return;
            }

            try
            {
                Service.Login(Content.sessionManager, Username, Password, null);
            }
            finally
            {
                Service.Close(Content.sessionManager);
            }
        }

        /// <summary>
        /// The same build string is logged in Initialize and passed to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }
       
        /// <summary>
        /// Returns the properties of the first object returned.
        /// </summary>
        private Dictionary<string, object> RetrieveProperties(ManagedObjectReference vmref, params string[] propNames)
        {
            // Asks for the named properties of one object without traversal, or for all of them
            // when no names are given. The loop returns on its first pass, so only the first
            // result is converted, and no result gives an empty dictionary. Properties the server
            // omits are simply absent, which callers test with ContainsKey.
            var spec = new PropertyFilterSpec()
            {
                objectSet = new ObjectSpec[]
                {
                    new ObjectSpec()
                    {
                        obj = vmref,
                        skip = false,
                        selectSet = null
                    }
                }
            };
            var propSpec = new PropertySpec()
            {
                type = vmref.type
            };
            if (propNames == null || propNames.Length == 0) propSpec.all = true;
            propSpec.pathSet = propNames;
            spec.propSet = new PropertySpec[] { propSpec };
            var retrieveResult = Service.RetrieveProperties(
               Content.propertyCollector,
               new PropertyFilterSpec[] { spec });

            for (int i = 0; i < retrieveResult.Length; i++)
            {
                var objCont = retrieveResult[i];
                var result = new Dictionary<string, object>();
                foreach (DynamicProperty dp in objCont.propSet)
                {
                    result[dp.name] = dp.val;
                }
                return result;
            }
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// The specs refer to each other only by name, so every name used in a selectSet must be
        /// one of the specs in the returned array. visitFolders recurses through folders and
        /// branches to data center host and VM folders, compute resource hosts and pools, host VMs
        /// and pool VMs. rpToRp recurses through nested pools.
        /// </summary>
        private static SelectionSpec[] buildFullTraversal()
        {
            TraversalSpec rpToVm = new TraversalSpec()
            {
                name = "rpToVm",
                type = "ResourcePool",
                path = "vm",
                skip = false,
                skipSpecified = true
            };
            // Recurse through all resource pools
            TraversalSpec rpToRp = new TraversalSpec();
            rpToRp.name = "rpToRp";
            rpToRp.type = "ResourcePool";
            rpToRp.path = "resourcePool";
            rpToRp.skip = false;
            rpToRp.skipSpecified = true;
            rpToRp.selectSet = new SelectionSpec[] { new SelectionSpec(), new SelectionSpec() };
            rpToRp.selectSet[0].name = "rpToRp";
            rpToRp.selectSet[1].name = "rpToVm";
            // Traversal through resource pool branch
            TraversalSpec crToRp = new TraversalSpec();
            crToRp.name = "crToRp";
            crToRp.type = "ComputeResource";
            crToRp.path = "resourcePool";
            crToRp.skip = false;
            crToRp.skipSpecified = true;
            crToRp.selectSet = new SelectionSpec[] { new SelectionSpec(), new SelectionSpec() };
            crToRp.selectSet[0].name = "rpToRp";
            crToRp.selectSet[1].name = "rpToVm";
            // Traversal through host branch
            TraversalSpec crToH = new TraversalSpec()
            {
                name = "crToH",
                type = "ComputeResource",
                path = "host",
                skip = false,
                skipSpecified = true
            };
            // Traversal through hostFolder branch
            TraversalSpec dcToHf = new TraversalSpec();
            dcToHf.name = "dcToHf";
            dcToHf.type = "Datacenter";
            dcToHf.path = "hostFolder";
            dcToHf.skip = false;
            dcToHf.selectSet = new SelectionSpec[] { new SelectionSpec() };
            dcToHf.selectSet[0].name = "visitFolders";
            // Traversal through vmFolder branch
            TraversalSpec dcToVmf = new TraversalSpec();
            dcToVmf.name = "dcToVmf";
            dcToVmf.type = "Datacenter";
            dcToVmf.path = "vmFolder";
            dcToVmf.skip = false;
            dcToVmf.skipSpecified = true;
            dcToVmf.selectSet = new SelectionSpec[] { new SelectionSpec() };
            dcToVmf.selectSet[0].name = "visitFolders";
            // Traversal through vm branch
            TraversalSpec HToVm = new TraversalSpec();
            HToVm.name = "HToVm";
            HToVm.type = "HostSystem";
            HToVm.path = "vm";
            HToVm.skip = false;
            HToVm.skipSpecified = true;
            HToVm.selectSet = new SelectionSpec[] { new SelectionSpec() };
            HToVm.selectSet[0].name = "visitFolders";
            // Recurse through the folders
            TraversalSpec visitFolders = new TraversalSpec();
            visitFolders.name = "visitFolders";
            visitFolders.type = "Folder";
            visitFolders.path = "childEntity";
            visitFolders.skip = false;
            visitFolders.skipSpecified = true;
            visitFolders.selectSet = new SelectionSpec[] { new SelectionSpec(), new SelectionSpec(), new SelectionSpec(), new SelectionSpec(), new SelectionSpec(), new SelectionSpec(), new SelectionSpec() };
            visitFolders.selectSet[0].name = "visitFolders";
            visitFolders.selectSet[1].name = "dcToHf";
            visitFolders.selectSet[2].name = "dcToVmf";
            visitFolders.selectSet[3].name = "crToH";
            visitFolders.selectSet[4].name = "crToRp";
            visitFolders.selectSet[5].name = "HToVm";
            visitFolders.selectSet[6].name = "rpToVm";

            SelectionSpec[] selectSet = new SelectionSpec[] {
             visitFolders, dcToVmf, dcToHf, crToH, crToRp, rpToRp, HToVm, rpToVm
          }; return selectSet;
        }

        /// <summary>
        /// MineClusters uses this table to turn a cluster's vmSwapPlacement text into a code; any
        /// other text has no entry.
        /// </summary>
        private static readonly Dictionary<string, int> SwapPlacementMap = new Dictionary<string, int>
        {
            { "hostLocal", 1 },
            { "inherit", 2 },
            { "vmDirectory", 3 }
        };   
        private static readonly Dictionary<string, int> OverallStatusMap = new Dictionary<string, int>
        {
            { "gray", 0 },
            { "green", 1 },
            { "yellow", 2},
            { "red", 3 }
        };       
        private readonly static Dictionary<string, int> ToolsStatusMap = new Dictionary<string, int>
        {
            { "toolsNotInstalled", 1 },
            { "toolsNotRunning", 2 },
            { "toolsOk", 3 },
            { "toolsOld", 4 }
        };                 
        /// <summary>
        /// Keyed by exact runtime type. MineVMs looks up hw.GetType(), so a base type matches only
        /// devices of exactly that type.
        /// </summary>
        private static readonly Dictionary<Type, int> DeviceTypeMap = new Dictionary<Type, int>
        {
            { typeof(VirtualCdrom), 1 },
            { typeof(VirtualController), 2 },
            { typeof(VirtualDisk), 3 },
            { typeof(VirtualEthernetCard), 4 },
            { typeof(VirtualFloppy), 5 },
            { typeof(VirtualKeyboard), 6 },
            { typeof(VirtualMachineVideoCard), 7 },
            { typeof(VirtualMachineVMCIDevice), 8 },
            { typeof(VirtualMachineVMIROM), 9 },
            { typeof(VirtualParallelPort), 10 },
            { typeof(VirtualPCIPassthrough), 11 },
            { typeof(VirtualPointingDevice), 12 },
            { typeof(VirtualSCSIPassthrough), 13 },
            { typeof(VirtualSerialPort), 14 },
            { typeof(VirtualSoundCard), 15 },
            { typeof(VirtualUSB), 16 },
            { typeof(VirtualIDEController), 17 },
            { typeof(VirtualPCIController), 18 },
            { typeof(VirtualPS2Controller), 19 },
            { typeof(VirtualSCSIController), 20 },
            { typeof(VirtualSIOController), 21 },
            { typeof(VirtualUSBController), 22 },
            { typeof(VirtualE1000), 23 },
            { typeof(VirtualPCNet32), 24 },
            { typeof(VirtualVmxnet), 25 },
            { typeof(VirtualVmxnet2), 26 },
            { typeof(VirtualVmxnet3), 27 },
            { typeof(VirtualEnsoniq1371), 28 },
            { typeof(VirtualSoundBlaster16), 29 },
            { typeof(ParaVirtualSCSIController), 30 },
            { typeof(VirtualBusLogicController), 31 },
            { typeof(VirtualLsiLogicController), 32 },
            { typeof(VirtualLsiLogicSASController), 33 }
        };  
        /// <summary>
        /// Share counts for the non-custom levels, used for virtual disks in MineVMs.
        /// </summary>
        private static readonly Dictionary<SharesLevel, int> SharesMap = new Dictionary<SharesLevel, int>
        {
            { SharesLevel.high, 2000 },
            { SharesLevel.normal, 1000 },
            { SharesLevel.low, 500 }
        };

        public IRequest Service
        {
            get
            {
                // A handler for Server is requested from RequestFactory on each access.
                return RequestFactory.GetRequestHandler(Server);
            }
        }
        public ServiceContent Content
        {
            get
            {
                // Fetches the service content once from the fixed ServiceInstance reference and
                // caches it in _content. Its managers and root folder are used by every later
                // call.
                if (_content != null)
                    return _content;

                var serviceInstance = new ManagedObjectReference()
                {
                    type = "ServiceInstance",
                    Value = "ServiceInstance"
                };
                _content = Service.RetrieveServiceContent(serviceInstance);
                return _content;
            }

        }

        /// <summary>
        /// Logs in before any other vCenter call unless playing back, then configures capture.
        /// distinctCaptureName decides whether writes to the distinct capture file are grouped in
        /// transactions.
        /// </summary>
        private void Initialize(bool distinctCaptureName = true){
            
            Logger.LogDomInfo("vCenter: vCenter Managed Plugin Build 26E34708");
            
            if(this.CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                Logger.LogInfo("vCenter: Service.Login for {0}", Username);
                Service.Login(Content.sessionManager, Username, Password, null);
            }
            this.InitializeCaptureUtil(distinctCaptureName);
        }
        
        /// <summary>
        /// Gets / creates a new distinct capture file named after the capture date and a unique id
        /// </summary>
        /// <returns></returns>
        public CaptureUtil GetDistinctCapture()
        {
            // Created once per plugin instance: capture_ plus the capture date, with hh as the
            // 12-hour clock, plus the upper-case GUID. In playback _captureFile is already set by
            // GetCapture, so no new name is built.
            if (_captureFile == null)
            {
                var captureDate = _captureDate.ToString("yyyy_MM_dd_hh_mm_ss_");
                _captureFile = CaptureUtil.Get("capture_" + captureDate + _captureGuid.ToString().ToUpper());
            }
            return _captureFile;
        }

        /// <summary>
        /// Retrieve our capture file
        /// </summary>
        private CaptureUtil GetCapture()
        {
            // Returns the first file in the working directory whose path contains "capture" in any
            // case, with the directory prefix and .db removed and the rest upper-cased. Throws
            // when no such file exists.
            var files = System.IO.Directory.GetFiles(this.Repository.WorkingDir);
            if (files.Length > 0)
            {
                foreach (var curFile in files)
                {
                    if ((!string.IsNullOrEmpty(curFile)) && (curFile.ToLower().Contains("capture")))
                    {
                        return CaptureUtil.Get(curFile.Replace(this.Repository.WorkingDir + "\\", string.Empty).Replace(".db", string.Empty).ToUpper());
                    }
                }            
            }         
            
            throw new Exception("There is no valid capture file for in the working directory " + this.Repository.WorkingDir);
        }

        private void InitializeCaptureUtil(bool distinctName)
        {
            string captureType;
            // Maps the capture mode to the flag text CaptureUtil takes. Playback also takes the
            // capture date from StartDate.
            switch (this.CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    captureType = "capture";
                    break;
                case Selrifen.Capture.Capture.Playback:
                    captureType = "playback";
                    _captureDate = StartDate;
                    break;
                default:
                    captureType = "";
                    break;
            }

            // Version, directory and flag must be set before GetCapture or GetDistinctCapture
            // opens a file.
            CaptureUtil.SetPluginVersion("vCenter", "26E34708");  
            CaptureUtil.SetCaptureDirectory(this.CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureType);

            if (this.CaptureMode == Selrifen.Capture.Capture.Playback)
            {
                // In playback the existing capture file is loaded, so GetDistinctCapture returns
                // that file.
                this._captureFile = GetCapture();
            }

            if (distinctName)
            {
                GetDistinctCapture().GroupWritesInTransactions(true);
            }
        }
        #endregion
    }
}
