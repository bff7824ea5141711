/*
 * Maps three database tables onto entity classes for DbLinq: VHost holds one host row's columns,
 * and VHostCluster and VHostNetwork are link rows that tie a host key to a cluster key or a
 * network key. VHost owns three child collections, and each collection's attach and detach
 * callbacks set or clear the child's VHost reference. The foreign-key setters on the child side
 * keep both ends in step: they remove the child from the old parent's collection, add it to the
 * new one, and copy the parent's key into the child's own key field. Key strings and entity
 * references are therefore shared state that only these association setters update together; plain
 * key setters change the column alone.
 */
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI;

/// <summary>
/// Each public property tagged with Column maps to one column of this table. Storage names the
/// backing field, so the mapper can read and write the field directly and bypass the setter.
/// </summary>
[Table(Name = "main.vhost")]
public class VHost
{
    /// <summary>
    /// The backing fields use nullable types for the integer and datetime columns, so a NULL column
    /// reads back as null rather than as zero or a minimum date.
    /// </summary>
    private System.Nullable<System.DateTime> _biosReleaseDate;
    private string _biosVersion;
    private System.Nullable<System.DateTime> _bootTime;
    private System.Nullable<long> _connectionState;
    private System.Nullable<long> _cpuDistributedFairness;
    private System.Nullable<long> _cpuHz;
    private System.Nullable<long> _cpuNumCores;
    private System.Nullable<long> _cpuNumPackages;
    private System.Nullable<long> _cpuNumThreads;
    private System.Nullable<long> _cpuOverallUsage;
    private string _dataCenterKey;
    private string _hostBiosUuid;
    private System.Nullable<long> _hostFlags;
    private string _hostKey;
    private string _hostModel;
    private string _hostName;
    private string _hostVendor;
    private System.Nullable<long> _hpFlags;
    private string _ipaDdress;
    private System.Nullable<long> _maXrUnningVmS;
    private System.Nullable<long> _maXsUpportedVcPuS;
    private System.Nullable<long> _maXsUpportedVmS;
    private System.Nullable<long> _memoryDistributedFairness;
    private System.Nullable<long> _memoryOverallUsage;
    private System.Nullable<long> _memorySize;
    private System.Nullable<long> _numAnUmNodes;
    private System.Nullable<long> _overallStatus;
    private System.Nullable<long> _powerState;
    private string _replayUnsupportedReason;
    private string _subnetMask;
    private string _swapDataStoreKey;
    private System.Nullable<long> _timeZoneDaylightBias;
    private string _timeZoneDotNetName;
    private System.Nullable<long> _timeZoneStandardBias;
    /// <summary>
    /// The EntitySet fields hold the one-to-many side of each relation, and the EntityRef fields
    /// hold the single parent on the many-to-one side.
    /// </summary>
    private EntitySet<VHostCluster> _VHostClusters;
    private EntitySet<VHostNetwork> _VHostNetworks;
    private EntitySet<VMachine> _VMachines;
    private EntityRef<VDataCenter> _VDataCenter;
    private EntityRef<VDataStore> _SwapStore;

    public VHost()
    {
        // Each set is built with this host's attach and detach callbacks, so adding a child to the
        // set points the child's VHost at this host, and removing it clears that reference.
        // Without these callbacks, Add and Remove would change only the collection.
        VHostClusters = new(VHostClusters_Attach, VHostClusters_Detach);
        VHostNetworks = new(VHostNetworks_Attach, VHostNetworks_Detach);
        VMachines = new(VMachines_Attach, VMachines_Detach);
    }

    /// <summary>
    /// AutoSync.Never tells the mapper not to re-read this column from the database after an insert
    /// or update, so the in-memory value stays as the code last set it.
    /// </summary>
    [Column(Storage = "_biosReleaseDate", Name = "bios_release_date", DbType = "datetime", AutoSync = AutoSync.Never)]
    public System.Nullable<System.DateTime> BiosReleaseDate {
        get => _biosReleaseDate;
        // The guard skips equal assignments. For nullable longs the lifted != treats null and 5 as
        // different, but null and null as equal.
        set {
            if ((_biosReleaseDate != value)) {
                _biosReleaseDate = value;
            }
        }
    }

    [Column(Storage = "_biosVersion", Name = "bios_version", DbType = "text", AutoSync = AutoSync.Never)]
    public string BiosVersion {
        get => _biosVersion;
        set {
            if ((_biosVersion != value)) {
                _biosVersion = value;
            }
        }
    }

    [Column(Storage = "_bootTime", Name = "boot_time", DbType = "datetime", AutoSync = AutoSync.Never)]
    public System.Nullable<System.DateTime> BootTime {
        get => _bootTime;
        set {
            if ((_bootTime != value)) {
                _bootTime = value;
            }
        }
    }

    [Column(Storage = "_connectionState", Name = "connection_state", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> ConnectionState {
        get => _connectionState;
        set {
            if ((_connectionState != value)) {
                _connectionState = value;
            }
        }
    }

    [Column(Storage = "_cpuDistributedFairness", Name = "cpu_distributed_fairness", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuDistributedFairness {
        get => _cpuDistributedFairness;
        set {
            if ((_cpuDistributedFairness != value)) {
                _cpuDistributedFairness = value;
            }
        }
    }

    [Column(Storage = "_cpuHz", Name = "cpu_hz", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuHz {
        get => _cpuHz;
        set {
            if ((_cpuHz != value)) {
                _cpuHz = value;
            }
        }
    }

    [Column(Storage = "_cpuNumCores", Name = "cpu_num_cores", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuNumCores {
        get => _cpuNumCores;
        set {
            if ((_cpuNumCores != value)) {
                _cpuNumCores = value;
            }
        }
    }

    [Column(Storage = "_cpuNumPackages", Name = "cpu_num_packages", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuNumPackages {
        get => _cpuNumPackages;
        set {
            if ((_cpuNumPackages != value)) {
                _cpuNumPackages = value;
            }
        }
    }

    [Column(Storage = "_cpuNumThreads", Name = "cpu_num_threads", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuNumThreads {
        get => _cpuNumThreads;
        set {
            if ((_cpuNumThreads != value)) {
                _cpuNumThreads = value;
            }
        }
    }

    [Column(Storage = "_cpuOverallUsage", Name = "cpu_overall_usage", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> CpuOverallUsage {
        get => _cpuOverallUsage;
        set {
            if ((_cpuOverallUsage != value)) {
                _cpuOverallUsage = value;
            }
        }
    }

    /// <summary>
    /// Writing DataCenterKey here changes only the column value; the VDataCenter reference stays as
    /// it was. Use the VDataCenter setter to move both together.
    /// </summary>
    [Column(Storage = "_dataCenterKey", Name = "datacenter_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string DataCenterKey {
        get => _dataCenterKey;
        set {
            if ((_dataCenterKey != value)) {
                _dataCenterKey = value;
            }
        }
    }

    [Column(Storage = "_hostBiosUuid", Name = "host_bios_uuid", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostBiosUUID {
        get => _hostBiosUuid;
        set {
            if ((_hostBiosUuid != value)) {
                _hostBiosUuid = value;
            }
        }
    }

    [Column(Storage = "_hostFlags", Name = "host_flags", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> HostFlags {
        get => _hostFlags;
        set {
            if ((_hostFlags != value)) {
                _hostFlags = value;
            }
        }
    }

    [Column(Storage = "_hostKey", Name = "host_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostKey {
        get => _hostKey;
        set {
            if ((_hostKey != value)) {
                _hostKey = value;
            }
        }
    }

    [Column(Storage = "_hostModel", Name = "host_model", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostModel {
        get => _hostModel;
        set {
            if ((_hostModel != value)) {
                _hostModel = value;
            }
        }
    }

    /// <summary>
    /// CanBeNull = false marks host_name as a non-nullable column in the mapping, unlike every
    /// other column in this class.
    /// </summary>
    [Column(Storage = "_hostName", Name = "host_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
    public string HostName {
        get => _hostName;
        set {
            if ((_hostName != value)) {
                _hostName = value;
            }
        }
    }

    [Column(Storage = "_hostVendor", Name = "host_vendor", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostVendor {
        get => _hostVendor;
        set {
            if ((_hostVendor != value)) {
                _hostVendor = value;
            }
        }
    }

    [Column(Storage = "_hpFlags", Name = "hp_flags", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> HpFlags {
        get => _hpFlags;
        set {
            if ((_hpFlags != value)) {
                _hpFlags = value;
            }
        }
    }

    [Column(Storage = "_ipaDdress", Name = "ip_address", DbType = "text", AutoSync = AutoSync.Never)]
    public string IPAddress {
        get => _ipaDdress;
        set {
            if ((_ipaDdress != value)) {
                _ipaDdress = value;
            }
        }
    }

    [Column(Storage = "_maXrUnningVmS", Name = "max_running_vms", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MaxRunningVMs {
        get => _maXrUnningVmS;
        set {
            if ((_maXrUnningVmS != value)) {
                _maXrUnningVmS = value;
            }
        }
    }

    [Column(Storage = "_maXsUpportedVcPuS", Name = "max_supported_vcpus", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MaxSupportedVCpuS {
        get => _maXsUpportedVcPuS;
        set {
            if ((_maXsUpportedVcPuS != value)) {
                _maXsUpportedVcPuS = value;
            }
        }
    }

    [Column(Storage = "_maXsUpportedVmS", Name = "max_supported_vms", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MaxSupportedVMs {
        get => _maXsUpportedVmS;
        set {
            if ((_maXsUpportedVmS != value)) {
                _maXsUpportedVmS = value;
            }
        }
    }

    [Column(Storage = "_memoryDistributedFairness", Name = "memory_distributed_fairness", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MemoryDistributedFairness {
        get => _memoryDistributedFairness;
        set {
            if ((_memoryDistributedFairness != value)) {
                _memoryDistributedFairness = value;
            }
        }
    }

    [Column(Storage = "_memoryOverallUsage", Name = "memory_overall_usage", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MemoryOverallUsage {
        get => _memoryOverallUsage;
        set {
            if ((_memoryOverallUsage != value)) {
                _memoryOverallUsage = value;
            }
        }
    }

    [Column(Storage = "_memorySize", Name = "memory_size", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> MemorySize {
        get => _memorySize;
        set {
            if ((_memorySize != value)) {
                _memorySize = value;
            }
        }
    }

    [Column(Storage = "_numAnUmNodes", Name = "numa_num_nodes", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> NumaNumNodes {
        get => _numAnUmNodes;
        set {
            if ((_numAnUmNodes != value)) {
                _numAnUmNodes = value;
            }
        }
    }

    [Column(Storage = "_overallStatus", Name = "overall_status", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> OverallStatus {
        get => _overallStatus;
        set {
            if ((_overallStatus != value)) {
                _overallStatus = value;
            }
        }
    }

    [Column(Storage = "_powerState", Name = "power_state", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> PowerState {
        get => _powerState;
        set {
            if ((_powerState != value)) {
                _powerState = value;
            }
        }
    }

    [Column(Storage = "_replayUnsupportedReason", Name = "replay_unsupported_reason", DbType = "text", AutoSync = AutoSync.Never)]
    public string ReplayUnsupportedReason {
        get => _replayUnsupportedReason;
        set {
            if ((_replayUnsupportedReason != value)) {
                _replayUnsupportedReason = value;
            }
        }
    }

    [Column(Storage = "_subnetMask", Name = "subnet_mask", DbType = "text", AutoSync = AutoSync.Never)]
    public string SubnetMask {
        get => _subnetMask;
        set {
            if ((_subnetMask != value)) {
                _subnetMask = value;
            }
        }
    }

    /// <summary>
    /// As with DataCenterKey, this setter does not touch the SwapStore reference that the key is
    /// meant to mirror.
    /// </summary>
    [Column(Storage = "_swapDataStoreKey", Name = "swap_datastore_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string SwapDataStoreKey {
        get => _swapDataStoreKey;
        set {
            if ((_swapDataStoreKey != value)) {
                _swapDataStoreKey = value;
            }
        }
    }

    [Column(Storage = "_timeZoneDaylightBias", Name = "timezone_daylight_bias", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> TimeZoneDaylightBias {
        get => _timeZoneDaylightBias;
        set {
            if ((_timeZoneDaylightBias != value)) {
                _timeZoneDaylightBias = value;
            }
        }
    }

    [Column(Storage = "_timeZoneDotNetName", Name = "timezone_dotnet_name", DbType = "text", AutoSync = AutoSync.Never)]
    public string TimeZoneDotNetName {
        get => _timeZoneDotNetName;
        set {
            if ((_timeZoneDotNetName != value)) {
                _timeZoneDotNetName = value;
            }
        }
    }

    [Column(Storage = "_timeZoneStandardBias", Name = "timezone_standard_bias", DbType = "integer", AutoSync = AutoSync.Never)]
    public System.Nullable<long> TimeZoneStandardBias {
        get => _timeZoneStandardBias;
        set {
            if ((_timeZoneStandardBias != value)) {
                _timeZoneStandardBias = value;
            }
        }
    }

    /// <summary>
    /// The join matches VHost.HostKey against VHostCluster.HostKey. For a host whose key is "h1",
    /// every vhost_cluster row with host_key "h1" belongs to this set.
    /// </summary>
    [Association(Storage = "_VHostClusters", OtherKey = "HostKey", ThisKey = "HostKey", Name = "VHost_VHostCluster")]
    public EntitySet<VHostCluster> VHostClusters {
        get => _VHostClusters;
        // Assigning replaces the whole set instance. After that, back-references are kept only by
        // whatever callbacks the new set carries, not by the ones wired in the constructor.
        set { _VHostClusters = value; }
    }

    [Association(Storage = "_VHostNetworks", OtherKey = "HostKey", ThisKey = "HostKey", Name = "VHost_VHostNetwork")]
    public EntitySet<VHostNetwork> VHostNetworks {
        get => _VHostNetworks;
        set { _VHostNetworks = value; }
    }

    [Association(Storage = "_VMachines", OtherKey = "HostKey", ThisKey = "HostKey", Name = "VHost_VMachine")]
    public EntitySet<VMachine> VMachines {
        get => _VMachines;
        set { _VMachines = value; }
    }

    /// <summary>
    /// IsForeignKey marks this side as holding the key: this host's DataCenterKey column points at
    /// VDataCenter.DataCenterKey.
    /// </summary>
    [Association(Storage = "_VDataCenter", OtherKey = "DataCenterKey", ThisKey = "DataCenterKey", Name = "VDataCenter_VHost", IsForeignKey = true)]
    public VDataCenter VDataCenter {
        get => _VDataCenter.Entity;
        set {
            // The early exit is what stops endless recursion. When the data center's collection
            // calls back to set this property to the value already stored, nothing further
            // happens.
            if ((_VDataCenter.Entity != value)) {
                if ((_VDataCenter.Entity != null)) {
                    var tmp = _VDataCenter.Entity;
                    // The reference is cleared before Remove is called. If Remove triggers a
                    // callback that assigns this property null, that assignment then sees an equal
                    // value and returns.
                    _VDataCenter.Entity = null;
                    tmp.VHosts.Remove(this);
                }
                // The new entity is stored before Add. A callback from Add that assigns this
                // property back to value then finds it already set and does nothing.
                _VDataCenter.Entity = value;
                if ((value != null)) {
                    value.VHosts.Add(this);
                    // The key field is written directly, not through DataCenterKey, so the column
                    // always matches the newly linked data center. For example, a data center with
                    // key "dc2" sets _dataCenterKey to "dc2".
                    _dataCenterKey = value.DataCenterKey;
                }
                else {
                    // Unlinking resets the key to null, the default for string, so the row no
                    // longer names any data center.
                    _dataCenterKey = default;
                }
            }
        }
    }

    /// <summary>
    /// Here the key pair differs in name: this host's SwapDataStoreKey is matched against
    /// VDataStore.DataStoreKey. On the data store side, hosts are listed in SwapHosts.
    /// </summary>
    [Association(Storage = "_SwapStore", OtherKey = "DataStoreKey", ThisKey = "SwapDataStoreKey", Name = "VDataStore_VHost", IsForeignKey = true)]
    public VDataStore SwapStore {
        get => _SwapStore.Entity;
        set {
            // The same remove, store, add and copy-key sequence as VDataCenter applies here, with
            // the same reasons for its order.
            if ((_SwapStore.Entity != value)) {
                if ((_SwapStore.Entity != null)) {
                    var tmp = _SwapStore.Entity;
                    _SwapStore.Entity = null;
                    tmp.SwapHosts.Remove(this);
                }
                _SwapStore.Entity = value;
                if ((value != null)) {
                    value.SwapHosts.Add(this);
                    // Linking copies the store's DataStoreKey into _swapDataStoreKey, so the
                    // swap_datastore_key column names the linked store.
                    _swapDataStoreKey = value.DataStoreKey;
                }
                else {
                    _swapDataStoreKey = default;
                }
            }
        }
    }

    /// <summary>
    /// Called by the VHostClusters set when a link row is added. Assigning VHost runs the child's
    /// setter, which adds the row to this host's set and copies HostKey into the row.
    /// </summary>
    private void VHostClusters_Attach(VHostCluster entity)
    {
        entity.VHost = this;
    }

    /// <summary>
    /// Called when a row leaves the set. The child's setter then clears its reference and resets
    /// its host key to null.
    /// </summary>
    private void VHostClusters_Detach(VHostCluster entity)
    {
        entity.VHost = null;
    }

    /// <summary>
    /// Same wiring as the cluster callbacks: the child's VHost setter does the key copy and the
    /// collection bookkeeping.
    /// </summary>
    private void VHostNetworks_Attach(VHostNetwork entity)
    {
        entity.VHost = this;
    }

    private void VHostNetworks_Detach(VHostNetwork entity)
    {
        entity.VHost = null;
    }

    /// <summary>
    /// Assigning VHost on the machine hands the bookkeeping to VMachine's own setter.
    /// </summary>
    private void VMachines_Attach(VMachine entity)
    {
        entity.VHost = this;
    }

    private void VMachines_Detach(VMachine entity)
    {
        entity.VHost = null;
    }
}

/// <summary>
/// Each row links one host to one cluster through two text keys, and neither key has a uniqueness
/// rule in the code. The row sits in both VHost.VHostClusters and VCluster.VHostClusters.
/// </summary>
[Table(Name = "main.vhost_cluster")]
public class VHostCluster
{
    /// <summary>
    /// Both key fields are set either directly through their column properties or as a side effect
    /// of the VHost and VCluster setters below.
    /// </summary>
    private string _clusterKey;
    private string _hostKey;
    private EntityRef<VHost> _VHost;
    private EntityRef<VCluster> _VCluster;

    [Column(Storage = "_clusterKey", Name = "cluster_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string ClusterKey {
        get => _clusterKey;
        set {
            if ((_clusterKey != value)) {
                _clusterKey = value;
            }
        }
    }

    [Column(Storage = "_hostKey", Name = "host_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostKey {
        get => _hostKey;
        set {
            if ((_hostKey != value)) {
                _hostKey = value;
            }
        }
    }

    /// <summary>
    /// This is the child side of VHost_VHostCluster: the row's HostKey must equal the host's
    /// HostKey for the mapper to join them.
    /// </summary>
    [Association(Storage = "_VHost", OtherKey = "HostKey", ThisKey = "HostKey", Name = "VHost_VHostCluster", IsForeignKey = true)]
    public VHost VHost {
        get => _VHost.Entity;
        set {
            // Trace of moving a row from host A to host B: A's entity is cleared and the row is
            // removed from A.VHostClusters. B is then stored and the row is added to
            // B.VHostClusters, and _hostKey becomes B.HostKey.
            if ((_VHost.Entity != value)) {
                if ((_VHost.Entity != null)) {
                    var tmp = _VHost.Entity;
                    // Clearing before Remove matters because Remove runs VHost's detach callback.
                    // That callback sets this property to null, which is then equal to the stored
                    // null and exits at once.
                    _VHost.Entity = null;
                    tmp.VHostClusters.Remove(this);
                }
                // Storing before Add lets VHost's attach callback, which sets VHost to this same
                // host, hit the equality check and stop.
                _VHost.Entity = value;
                if ((value != null)) {
                    value.VHostClusters.Add(this);
                    // The key copy keeps host_key consistent with the object link, so a later save
                    // writes the new parent's key.
                    _hostKey = value.HostKey;
                }
                else {
                    // Passing null detaches the row, and the host key becomes null.
                    _hostKey = default;
                }
            }
        }
    }

    /// <summary>
    /// The same pattern links the row to a cluster through ClusterKey on both sides, using the
    /// cluster's VHostClusters collection.
    /// </summary>
    [Association(Storage = "_VCluster", OtherKey = "ClusterKey", ThisKey = "ClusterKey", Name = "VCluster_VHostCluster", IsForeignKey = true)]
    public VCluster VCluster {
        get => _VCluster.Entity;
        set {
            if ((_VCluster.Entity != value)) {
                if ((_VCluster.Entity != null)) {
                    var tmp = _VCluster.Entity;
                    _VCluster.Entity = null;
                    tmp.VHostClusters.Remove(this);
                }
                _VCluster.Entity = value;
                if ((value != null)) {
                    value.VHostClusters.Add(this);
                    // Linking a cluster whose ClusterKey is "c7" sets _clusterKey to "c7"; passing
                    // null would reset it to null.
                    _clusterKey = value.ClusterKey;
                }
                else {
                    _clusterKey = default;
                }
            }
        }
    }
}

/// <summary>
/// Each row pairs one host with one network, and it appears in both VHost.VHostNetworks and
/// VNetwork.VHostNetworks.
/// </summary>
[Table(Name = "main.vhost_network")]
public class VHostNetwork
{
    private string _hostKey;
    private string _networkKey;
    private EntityRef<VHost> _VHost;
    private EntityRef<VNetwork> _VNetwork;

    [Column(Storage = "_hostKey", Name = "host_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string HostKey {
        get => _hostKey;
        set {
            if ((_hostKey != value)) {
                _hostKey = value;
            }
        }
    }

    [Column(Storage = "_networkKey", Name = "network_key", DbType = "text", AutoSync = AutoSync.Never)]
    public string NetworkKey {
        get => _networkKey;
        set {
            if ((_networkKey != value)) {
                _networkKey = value;
            }
        }
    }

    /// <summary>
    /// The keys match HostKey to HostKey, as in VHostCluster. The host's VHostNetworks callbacks
    /// call back into this setter.
    /// </summary>
    [Association(Storage = "_VHost", OtherKey = "HostKey", ThisKey = "HostKey", Name = "VHost_VHostNetwork", IsForeignKey = true)]
    public VHost VHost {
        get => _VHost.Entity;
        set {
            if ((_VHost.Entity != value)) {
                if ((_VHost.Entity != null)) {
                    var tmp = _VHost.Entity;
                    _VHost.Entity = null;
                    tmp.VHostNetworks.Remove(this);
                }
                // As in the cluster row, the reference is set before Add so that the attach
                // callback's reassignment finds an equal value.
                _VHost.Entity = value;
                if ((value != null)) {
                    value.VHostNetworks.Add(this);
                    _hostKey = value.HostKey;
                }
                else {
                    _hostKey = default;
                }
            }
        }
    }

    /// <summary>
    /// This is the network side of the link: NetworkKey on this row matches VNetwork.NetworkKey.
    /// </summary>
    [Association(Storage = "_VNetwork", OtherKey = "NetworkKey", ThisKey = "NetworkKey", Name = "VNetwork_VHostNetwork", IsForeignKey = true)]
    public VNetwork VNetwork {
        get => _VNetwork.Entity;
        set {
            if ((_VNetwork.Entity != value)) {
                if ((_VNetwork.Entity != null)) {
                    var tmp = _VNetwork.Entity;
                    _VNetwork.Entity = null;
                    tmp.VHostNetworks.Remove(this);
                }
                _VNetwork.Entity = value;
                if ((value != null)) {
                    value.VHostNetworks.Add(this);
                    // The network's key is copied so that the network_key column follows the
                    // linked network object.
                    _networkKey = value.NetworkKey;
                }
                else {
                    // Unlinking from the network leaves HostKey and the VHost link untouched; only
                    // the network key becomes null.
                    _networkKey = default;
                }
            }
        }
    }
}
