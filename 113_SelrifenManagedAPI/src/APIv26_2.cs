/*
 * Defines entity classes that DbLinq maps onto tables in the main schema: a link row pairing
 * networks with IP pools, a data center, a manager, a virtual device and a VM file. Scalar
 * properties are columns whose setters only store a changed value. Association properties keep
 * both ends of a parent–child link consistent in memory. A child's reference setter removes the
 * child from the old parent's EntitySet, stores the new parent, adds the child to that parent's
 * set and copies the parent's key into its own foreign-key field. Parents build their sets with
 * attach and detach callbacks that set or clear the child's back-reference, so editing either end
 * updates the other.
 */
namespace Selrifen.ManagedAPI {
	using System;
	using System.Data;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Linq.Expressions;


	/// <summary>
	/// Row of a many-to-many link table: each instance pairs one network key with one pool key, and
	/// both are non-null text columns. Only a default constructor exists, so both references start
	/// empty and both keys start null until set directly or through the association setters.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vnetwork_pool")]
	public class VNetworkPool {
		
		/// <summary>
		/// Network side of the link, written either through NetworkKey or as a side effect of
		/// assigning VNetwork, which copies the network's key here.
		/// </summary>
		private string _networkKey;
		
		private string _poolKey;
		
		/// <summary>
		/// Holds the parent network entity; the VNetwork setter compares and replaces its Entity
		/// and keeps _networkKey in step with it.
		/// </summary>
		private EntityRef<VNetwork> _VNetwork;
		
		private EntityRef<VIpPool> _VIpPool;
		
		public VNetworkPool() {
		}
		
		/// <summary>
		/// Maps to the non-null text column network_key; AutoSync.Never means the value is not read
		/// back from the database after an insert or update. Setting this property changes only the
		/// key and leaves the VNetwork reference as it is.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkKey", Name="network_key", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string NetworkKey {
			get {
				return this._networkKey;
			}
			set {
				// The string != operator compares by value, so assigning an equal string is a
				// no-op.
				if ((this._networkKey != value)) {
					this._networkKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolKey", Name="pool_key", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PoolKey {
			get {
				return this._poolKey;
			}
			set {
				if ((this._poolKey != value)) {
					this._poolKey = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign-key association that matches NetworkKey on this row to NetworkKey on VNetwork;
		/// the getter returns whatever entity the EntityRef currently holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetwork", OtherKey="NetworkKey", ThisKey="NetworkKey", Name="VNetwork_VNetworkPool", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VNetwork VNetwork {
			get {
				return this._VNetwork.Entity;
			}
			set {
				// Assigning the network that is already stored does nothing, so no duplicate
				// Remove or Add reaches either collection.
				if ((this._VNetwork.Entity != value)) {
					if ((this._VNetwork.Entity != null)) {
						VNetwork previousVNetwork = this._VNetwork.Entity;
						// The reference is cleared before Remove is called, so if removing from
						// the old network's set assigns null back to this property, the guard
						// above finds null already stored and returns at once.
						this._VNetwork.Entity = null;
						previousVNetwork.VNetworkPools.Remove(this);
					}
					// The new reference is stored before Add for the same reason: a callback that
					// assigns this network back finds it already in place and stops.
					this._VNetwork.Entity = value;
					if ((value != null)) {
						value.VNetworkPools.Add(this);
						// Copies the key after linking; e.g. a network whose NetworkKey is "n1"
						// leaves this row's NetworkKey as "n1".
						this._networkKey = value.NetworkKey;
					}
					else {
						// Clearing the reference also resets the key to null, so a row with no
						// network holds no network key either.
						this._networkKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern as VNetwork but keyed on PoolKey: the row leaves the old pool's
		/// VNetworkPools, stores the new pool, joins its set and copies the pool's key, or nulls
		/// the key when the pool is cleared.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPool", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VNetworkPool", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VIpPool VIpPool {
			get {
				return this._VIpPool.Entity;
			}
			set {
				if ((this._VIpPool.Entity != value)) {
					if ((this._VIpPool.Entity != null)) {
						VIpPool previousVIpPool = this._VIpPool.Entity;
						this._VIpPool.Entity = null;
						previousVIpPool.VNetworkPools.Remove(this);
					}
					this._VIpPool.Entity = value;
					if ((value != null)) {
						value.VNetworkPools.Add(this);
						this._poolKey = value.PoolKey;
					}
					else {
						this._poolKey = default(string);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Data center row keyed by a non-null datacenter_key. It is the parent of six child
	/// collections (clusters, datastores, hosts, IP pools, IP ranges and networks), each matched on
	/// DataCenterKey, and the child of one manager through vmanager_key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vdatacenter")]
	public class VDataCenter {
		
		private string _dataCenterKey;
		
		private string _dataCenterName;
		
		private string _vmanagerKey;
		
		private EntitySet<VCluster> _VClusters;
		
		private EntitySet<VDataStore> _VDataStores;
		
		private EntitySet<VHost> _VHosts;
		
		private EntitySet<VIpPool> _VIpPools;
		
		private EntitySet<VIpRange> _VIpRanges;
		
		private EntitySet<VNetwork> _VNetworks;
		
		private EntityRef<VManager> _VManager;
		
		/// <summary>
		/// Each EntitySet is created with an attach and a detach callback: adding an entity to a
		/// set runs attach, which points the child's VDataCenter at this instance, and removing it
		/// runs detach, which clears that reference. Without the callbacks the child's reference
		/// would not follow edits made to the collection.
		/// </summary>
		public VDataCenter() {
			this._VClusters = new EntitySet<VCluster>(new Action<VCluster>(this.VClusters_Attach), new Action<VCluster>(this.VClusters_Detach));
			this._VDataStores = new EntitySet<VDataStore>(new Action<VDataStore>(this.VDataStores_Attach), new Action<VDataStore>(this.VDataStores_Detach));
			this._VHosts = new EntitySet<VHost>(new Action<VHost>(this.VHosts_Attach), new Action<VHost>(this.VHosts_Detach));
			this._VIpPools = new EntitySet<VIpPool>(new Action<VIpPool>(this.VIpPools_Attach), new Action<VIpPool>(this.VIpPools_Detach));
			this._VIpRanges = new EntitySet<VIpRange>(new Action<VIpRange>(this.VIpRanges_Attach), new Action<VIpRange>(this.VIpRanges_Detach));
			this._VNetworks = new EntitySet<VNetwork>(new Action<VNetwork>(this.VNetworks_Attach), new Action<VNetwork>(this.VNetworks_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DataCenterKey {
			get {
				return this._dataCenterKey;
			}
			set {
				if ((this._dataCenterKey != value)) {
					this._dataCenterKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterName", Name="datacenter_name", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DataCenterName {
			get {
				return this._dataCenterName;
			}
			set {
				if ((this._dataCenterName != value)) {
					this._dataCenterName = value;
				}
			}
		}
		
		/// <summary>
		/// Unlike the key and name columns this one omits CanBeNull=false, and the VManager setter
		/// writes null here when the manager is cleared.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VManagerKey {
			get {
				return this._vmanagerKey;
			}
			set {
				if ((this._vmanagerKey != value)) {
					this._vmanagerKey = value;
				}
			}
		}
		
		/// <summary>
		/// One-to-many association: the clusters whose DataCenterKey equals this DataCenterKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VClusters", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VCluster")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VCluster> VClusters {
			get {
				return this._VClusters;
			}
			set {
				// Assigning replaces the stored set object itself; the new set carries whatever
				// callbacks it was built with, and the assignment changes no child's
				// back-reference.
				this._VClusters = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataStores", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VDataStore")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VDataStore> VDataStores {
			get {
				return this._VDataStores;
			}
			set {
				this._VDataStores = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHosts", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VHost")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VHost> VHosts {
			get {
				return this._VHosts;
			}
			set {
				this._VHosts = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPools", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpPool")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VIpPool> VIpPools {
			get {
				return this._VIpPools;
			}
			set {
				this._VIpPools = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpRanges", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpRange")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VIpRange> VIpRanges {
			get {
				return this._VIpRanges;
			}
			set {
				this._VIpRanges = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetworks", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VNetwork")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VNetwork> VNetworks {
			get {
				return this._VNetworks;
			}
			set {
				this._VNetworks = value;
			}
		}
		
		/// <summary>
		/// Foreign-key association from this data center to its manager, matching VManagerKey on
		/// both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VManager", OtherKey="VManagerKey", ThisKey="VManagerKey", Name="VManager_VDataCenter", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VManager VManager {
			get {
				return this._VManager.Entity;
			}
			set {
				// This setter and VManager.VDataCenters_Attach call each other: dc.VManager = m
				// stores m, then m.VDataCenters.Add(dc) runs the attach callback, which sets
				// dc.VManager = m again; because the reference already equals m, this guard ends
				// the cycle. The detach path ends the same way because the reference is nulled
				// before Remove.
				if ((this._VManager.Entity != value)) {
					if ((this._VManager.Entity != null)) {
						VManager previousVManager = this._VManager.Entity;
						this._VManager.Entity = null;
						previousVManager.VDataCenters.Remove(this);
					}
					this._VManager.Entity = value;
					if ((value != null)) {
						value.VDataCenters.Add(this);
						// Copies the manager's key so the foreign-key column matches the linked
						// manager; e.g. a manager with VManagerKey "m1" leaves VManagerKey "m1"
						// here.
						this._vmanagerKey = value.VManagerKey;
					}
					else {
						// With no manager the key becomes null, which the nullable column allows.
						this._vmanagerKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Attach callback for _VClusters: runs when a cluster enters the set and makes this data
		/// center its parent.
		/// </summary>
		private void VClusters_Attach(VCluster entity) {
			entity.VDataCenter = this;
		}
		
		/// <summary>
		/// Detach callback for _VClusters: runs when a cluster leaves the set and clears its parent
		/// reference.
		/// </summary>
		private void VClusters_Detach(VCluster entity) {
			entity.VDataCenter = null;
		}
		
		/// <summary>
		/// The remaining callback pairs repeat the same attach and detach logic for the datastore,
		/// host, IP pool, IP range and network sets.
		/// </summary>
		private void VDataStores_Attach(VDataStore entity) {
			entity.VDataCenter = this;
		}
		
		private void VDataStores_Detach(VDataStore entity) {
			entity.VDataCenter = null;
		}
		
		private void VHosts_Attach(VHost entity) {
			entity.VDataCenter = this;
		}
		
		private void VHosts_Detach(VHost entity) {
			entity.VDataCenter = null;
		}
		
		private void VIpPools_Attach(VIpPool entity) {
			entity.VDataCenter = this;
		}
		
		private void VIpPools_Detach(VIpPool entity) {
			entity.VDataCenter = null;
		}
		
		private void VIpRanges_Attach(VIpRange entity) {
			entity.VDataCenter = this;
		}
		
		private void VIpRanges_Detach(VIpRange entity) {
			entity.VDataCenter = null;
		}
		
		private void VNetworks_Attach(VNetwork entity) {
			entity.VDataCenter = this;
		}
		
		private void VNetworks_Detach(VNetwork entity) {
			entity.VDataCenter = null;
		}
	}
	
	/// <summary>
	/// Manager row keyed by a non-null vmanager_key, with a non-null name, an optional IP address
	/// column and the data centers that refer to it through VManagerKey.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmanager")]
	public class VManager {
		
		private string _vmanagerKey;
		
		private string _vmanagerName;
		
		private string _vmanagerIpAddress;
		
		private EntitySet<VDataCenter> _VDataCenters;
		
		public VManager() {
			// Wires the set's callbacks so that adding a data center here sets its VManager to
			// this manager and removing one clears it; VDataCenter.VManager shows how the two
			// sides stop calling each other.
			this._VDataCenters = new EntitySet<VDataCenter>(new Action<VDataCenter>(this.VDataCenters_Attach), new Action<VDataCenter>(this.VDataCenters_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VManagerKey {
			get {
				return this._vmanagerKey;
			}
			set {
				if ((this._vmanagerKey != value)) {
					this._vmanagerKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerName", Name="vmanager_name", DbType="text", AutoSync = AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VManagerName {
			get {
				return this._vmanagerName;
			}
			set {
				if ((this._vmanagerName != value)) {
					this._vmanagerName = value;
				}
			}
		}
		
		/// <summary>
		/// Optional text column: CanBeNull is not set to false, so a manager can be stored without
		/// an address.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerIpAddress", Name="vmanager_ip_address", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VManagerIpAddress {
			get {
				return this._vmanagerIpAddress;
			}
			set {
				if ((this._vmanagerIpAddress != value)) {
					this._vmanagerIpAddress = value;
				}
			}
		}
		
		/// <summary>
		/// One-to-many association: the data centers whose VManagerKey equals this VManagerKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenters", OtherKey="VManagerKey", ThisKey="VManagerKey", Name="VManager_VDataCenter")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VDataCenter> VDataCenters {
			get {
				return this._VDataCenters;
			}
			set {
				// Replaces the set object wholesale; no data center's VManager is changed by this
				// assignment.
				this._VDataCenters = value;
			}
		}
		
		/// <summary>
		/// Runs when a data center is added to _VDataCenters and makes this manager its parent,
		/// which also copies this manager's key into it.
		/// </summary>
		private void VDataCenters_Attach(VDataCenter entity) {
			entity.VManager = this;
		}
		
		/// <summary>
		/// Runs when a data center is removed from _VDataCenters; clearing its VManager also sets
		/// its VManagerKey to null.
		/// </summary>
		private void VDataCenters_Detach(VDataCenter entity) {
			entity.VManager = null;
		}
	}
	
	/// <summary>
	/// Device row linked to a machine through vm_key. Every column is nullable: integer columns map
	/// to long? and bit columns to bool?, so a missing value reads back as null rather than zero or
	/// false.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vdevice")]
	public class VDevice {
		
		private string _addressType;
		
		/// <summary>
		/// Nullable flags hold three states: true, false and no value recorded.
		/// </summary>
		private System.Nullable<bool> _allowGuestControl;
		
		/// <summary>
		/// Bus, unit, controller and device numbers are independent integer columns; nothing in
		/// this class checks their ranges or their relation to one another.
		/// </summary>
		private System.Nullable<long> _busNumber;
		
		private System.Nullable<long> _capacity;
		
		private System.Nullable<bool> _connected;
		
		private System.Nullable<long> _controllerID;
		
		private System.Nullable<long> _deviceID;
		
		private string _deviceLabel;
		
		private System.Nullable<long> _deviceShares;
		
		private string _deviceStatus;
		
		private string _deviceSummary;
		
		private System.Nullable<long> _deviceType;
		
		private string _maCaDdress;
		
		private System.Nullable<long> _numDisplays;
		
		private System.Nullable<bool> _portYieldOnPoll;
		
		private System.Nullable<bool> _startConnected;
		
		private System.Nullable<bool> _support3d;
		
		private System.Nullable<long> _unitNumber;
		
		private System.Nullable<bool> _useAutoDetect;
		
		private System.Nullable<long> _vmCIid;
		
		private System.Nullable<bool> _vmCIuNrestricted;
		
		private string _vmkEy;
		
		private System.Nullable<bool> _wakeOnLan;
		
		/// <summary>
		/// Holds the owning machine; the VMachine setter keeps it and _vmkEy in step.
		/// </summary>
		private EntityRef<VMachine> _VMachine;
		
		public VDevice() {
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_addressType", Name="address_type", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string AddressType {
			get {
				return this._addressType;
			}
			set {
				if ((this._addressType != value)) {
					this._addressType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allowGuestControl", Name="allow_guest_control", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> AllowGuestControl {
			get {
				return this._allowGuestControl;
			}
			set {
				if ((this._allowGuestControl != value)) {
					this._allowGuestControl = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_busNumber", Name="bus_number", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> BusNumber {
			get {
				return this._busNumber;
			}
			set {
				if ((this._busNumber != value)) {
					this._busNumber = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capacity", Name="capacity", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Capacity {
			get {
				return this._capacity;
			}
			set {
				if ((this._capacity != value)) {
					this._capacity = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_connected", Name="connected", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> Connected {
			get {
				return this._connected;
			}
			set {
				if ((this._connected != value)) {
					this._connected = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_controllerID", Name="controller_id", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ControllerID {
			get {
				return this._controllerID;
			}
			set {
				if ((this._controllerID != value)) {
					this._controllerID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceID", Name="device_id", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> DeviceID {
			get {
				return this._deviceID;
			}
			set {
				if ((this._deviceID != value)) {
					this._deviceID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceLabel", Name="device_label", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceLabel {
			get {
				return this._deviceLabel;
			}
			set {
				if ((this._deviceLabel != value)) {
					this._deviceLabel = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceShares", Name="device_shares", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> DeviceShares {
			get {
				return this._deviceShares;
			}
			set {
				if ((this._deviceShares != value)) {
					this._deviceShares = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceStatus", Name="device_status", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceStatus {
			get {
				return this._deviceStatus;
			}
			set {
				if ((this._deviceStatus != value)) {
					this._deviceStatus = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceSummary", Name="device_summary", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceSummary {
			get {
				return this._deviceSummary;
			}
			set {
				if ((this._deviceSummary != value)) {
					this._deviceSummary = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceType", Name="device_type", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> DeviceType {
			get {
				return this._deviceType;
			}
			set {
				if ((this._deviceType != value)) {
					this._deviceType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maCaDdress", Name="mac_address", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MacAddress {
			get {
				return this._maCaDdress;
			}
			set {
				if ((this._maCaDdress != value)) {
					this._maCaDdress = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numDisplays", Name="num_displays", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> NumDisplays {
			get {
				return this._numDisplays;
			}
			set {
				if ((this._numDisplays != value)) {
					this._numDisplays = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_portYieldOnPoll", Name="port_yield_on_poll", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> PortYieldOnPoll {
			get {
				return this._portYieldOnPoll;
			}
			set {
				if ((this._portYieldOnPoll != value)) {
					this._portYieldOnPoll = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startConnected", Name="start_connected", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> StartConnected {
			get {
				return this._startConnected;
			}
			set {
				if ((this._startConnected != value)) {
					this._startConnected = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_support3d", Name="support_3d", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> Support3D {
			get {
				return this._support3d;
			}
			set {
				if ((this._support3d != value)) {
					this._support3d = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_unitNumber", Name="unit_number", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> UnitNumber {
			get {
				return this._unitNumber;
			}
			set {
				if ((this._unitNumber != value)) {
					this._unitNumber = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_useAutoDetect", Name="use_autodetect", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> UseAutoDetect {
			get {
				return this._useAutoDetect;
			}
			set {
				if ((this._useAutoDetect != value)) {
					this._useAutoDetect = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmCIid", Name="vmci_id", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> VmciID {
			get {
				return this._vmCIid;
			}
			set {
				if ((this._vmCIid != value)) {
					this._vmCIid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmCIuNrestricted", Name="vmci_unrestricted", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> VmciUnrestricted {
			get {
				return this._vmCIuNrestricted;
			}
			set {
				if ((this._vmCIuNrestricted != value)) {
					this._vmCIuNrestricted = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign-key column to the machine; written directly here or copied from the machine by
		/// the VMachine setter, and writing it directly does not change the VMachine reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMKey {
			get {
				return this._vmkEy;
			}
			set {
				if ((this._vmkEy != value)) {
					this._vmkEy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wakeOnLan", Name="wake_on_lan", DbType="bit", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> WakeOnLan {
			get {
				return this._wakeOnLan;
			}
			set {
				if ((this._wakeOnLan != value)) {
					this._wakeOnLan = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign-key association from this device to its machine, matching VMKey on both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VDevice", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine {
			get {
				return this._VMachine.Entity;
			}
			set {
				// Same order as VNetworkPool.VNetwork: the old reference is cleared before the
				// device is removed from the old machine's VDevices, and the new one is stored
				// before the device is added, so a re-entrant assignment hits the equality guard.
				if ((this._VMachine.Entity != value)) {
					if ((this._VMachine.Entity != null)) {
						VMachine previousVMachine = this._VMachine.Entity;
						this._VMachine.Entity = null;
						previousVMachine.VDevices.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null)) {
						value.VDevices.Add(this);
						// E.g. moving a device from machine A to machine B removes it from A's
						// VDevices, adds it to B's and sets VMKey to B's VMKey.
						this._vmkEy = value.VMKey;
					}
					else {
						// Setting VMachine to null removes the device from its machine's set and
						// leaves VMKey null.
						this._vmkEy = default(string);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// File row linked to a machine by vm_key and also holding a datastore_key; only the machine
	/// link has a navigation property in this class.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmfile")]
	public class VMFile {
		
		/// <summary>
		/// Nullable integer column mapped to long?, so a file without a recorded id reads as null.
		/// </summary>
		private System.Nullable<long> _fileID;
		
		private string _fileName;
		
		private System.Nullable<long> _fileSize;
		
		private string _fileType;
		
		private string _vmkEy;

		/// <summary>
		/// Plain column with no association here; setting it touches no datastore object or
		/// collection.
		/// </summary>
		private string _dataStoreKey;

		private EntityRef<VMachine> _VMachine;
		
		public VMFile() {
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileID", Name="file_id", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileID {
			get {
				return this._fileID;
			}
			set {
				if ((this._fileID != value)) {
					this._fileID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileName", Name="file_name", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string FileName {
			get {
				return this._fileName;
			}
			set {
				if ((this._fileName != value)) {
					this._fileName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileSize", Name="file_size", DbType="integer", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileSize {
			get {
				return this._fileSize;
			}
			set {
				if ((this._fileSize != value)) {
					this._fileSize = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileType", Name="file_type", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string FileType {
			get {
				return this._fileType;
			}
			set {
				if ((this._fileType != value)) {
					this._fileType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMKey {
			get {
				return this._vmkEy;
			}
			set {
				if ((this._vmkEy != value)) {
					this._vmkEy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreKey", Name="datastore_key", DbType="text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DataStoreKey {
			get {
				return this._dataStoreKey;
			}
			set {
				if ((this._dataStoreKey != value)) {
					this._dataStoreKey = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign-key association from this file to its machine, matching VMKey on both sides.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMFile", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine {
			get {
				return this._VMachine.Entity;
			}
			set {
				// Same guard as the other reference setters: assigning the machine already stored
				// does nothing, which stops the setter from re-entering itself through the
				// machine's VMFiles collection.
				if ((this._VMachine.Entity != value)) {
					if ((this._VMachine.Entity != null)) {
						VMachine previousVMachine = this._VMachine.Entity;
						// Cleared before Remove so that a detach callback assigning null back
						// finds null already stored.
						this._VMachine.Entity = null;
						previousVMachine.VMFiles.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null)) {
						value.VMFiles.Add(this);
						// Copies the machine's key after adding the file to its VMFiles, so VMKey
						// always matches a machine set through this property.
						this._vmkEy = value.VMKey;
					}
					else {
						// Clearing the machine resets VMKey to null; DataStoreKey is left
						// unchanged.
						this._vmkEy = default(string);
					}
				}
			}
		}
	}
}
