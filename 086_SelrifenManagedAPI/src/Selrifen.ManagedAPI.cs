/*
 * Maps rows of four tables (network-to-pool links, data centers, managers and devices) onto entity
 * classes for the DbLinq data context, using mapping attributes that name each table, column,
 * column type and association. Column properties wrap private fields and write only when the new
 * value differs. Parent links are held in EntityRef fields and child lists in EntitySet fields.
 * Each parent builds its sets with attach and detach callbacks that assign or clear the child's
 * parent property. Each child's parent setter adds itself to or removes itself from the parent's
 * set and copies the parent's key into its own foreign-key field, so both ends and the key stay in
 * step whichever end is changed.
 */
namespace Selrifen.ManagedAPI
{
  using System;
	using System.Data;
	using System.Data.Common;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Linq.Expressions;


	/// <summary>
	/// Link row tying one network to one IP pool. It holds a network key and a pool key, and both
	/// associations below are foreign keys on this side, so these two key columns drive both parent
	/// references.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vnetwork_pool")]
	public class VNetworkPool
	{
		
		/// <summary>
		/// Foreign-key value for the network; the VNetwork setter overwrites it with the network's
		/// own key, or resets it to null when the network is cleared.
		/// </summary>
		private string _networkKey;
		
		/// <summary>
		/// Foreign-key value for the pool, written by the VIpPool setter in the same way as
		/// _networkKey.
		/// </summary>
		private string _poolKey;

		private EntityRef<VNetwork> _VNetwork;

		private EntityRef<VIpPool> _VIpPool;
		
		/// <summary>
		/// Starts both parent references empty, so VNetwork and VIpPool return null until they are
		/// assigned.
		/// </summary>
		public VNetworkPool()
		{
			this._VNetwork = default(EntityRef<VNetwork>);
			this._VIpPool = default(EntityRef<VIpPool>);
		}
		
		/// <summary>
		/// AutoSync.Never tells the mapping layer not to read this column back after an insert or
		/// update, so the field keeps the value set in code.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string NetworkKey
		{
			get
			{
				return this._networkKey;
			}
			set
			{
				// Writes only on a real change; string != compares contents, so assigning an equal
				// string leaves the field untouched. Changing the key here does not touch the
				// VNetwork reference, which keeps pointing at its old network.
				if ((this._networkKey != value))
				{
					this._networkKey = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the pool key as a required column in the mapping, like the network
		/// key above.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolKey", Name="pool_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string PoolKey
		{
			get
			{
				return this._poolKey;
			}
			set
			{
				if ((this._poolKey != value))
				{
					this._poolKey = value;
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair this row's NetworkKey with the network's NetworkKey;
		/// IsForeignKey marks this class as the dependent side that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VNetwork_VNetworkPool", Storage="_VNetwork", ThisKey="NetworkKey", OtherKey="NetworkKey", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VNetwork VNetwork
		{
			get
			{
				return this._VNetwork.Entity;
			}
			set
			{
				// The setter keeps three things consistent: this reference, this row's membership
				// in the network's VNetworkPools set, and the copied key. Assigning the same
				// network again does nothing because of the comparison below.
				VNetwork previousValue = this._VNetwork.Entity;
				if ((previousValue != value))
				{
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If removal calls back into this
						// setter with null, previousValue is already null and equals the value, so
						// the call ends instead of repeating the removal.
						this._VNetwork.Entity = null;
						previousValue.VNetworkPools.Remove(this);
					}
					// The new network is stored before Add for the same reason: a callback that
					// assigns this row's VNetwork to that network finds previousValue equal to
					// value and returns at once. Example: moving from network A to B removes the
					// row from A's set, stores B, adds the row to B's set and copies B's key into
					// _networkKey.
					this._VNetwork.Entity = value;
					if ((value != null))
					{
						value.VNetworkPools.Add(this);
						this._networkKey = value.NetworkKey;
					}
					else
					{
						// Clearing the association also clears the foreign key, so a detached row
						// carries a null network key.
						this._networkKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Second foreign-key association on the same row, pairing PoolKey with the pool's PoolKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VIpPool_VNetworkPool", Storage="_VIpPool", ThisKey="PoolKey", OtherKey="PoolKey", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VIpPool VIpPool
		{
			get
			{
				return this._VIpPool.Entity;
			}
			set
			{
				// Same order as the VNetwork setter, applied to the pool: unlink from the old
				// pool's VNetworkPools, store the new pool, link into its set, then copy its
				// PoolKey or null.
				VIpPool previousValue = this._VIpPool.Entity;
				if ((previousValue != value))
				{
					if ((previousValue != null))
					{
						this._VIpPool.Entity = null;
						previousValue.VNetworkPools.Remove(this);
					}
					this._VIpPool.Entity = value;
					if ((value != null))
					{
						value.VNetworkPools.Add(this);
						this._poolKey = value.PoolKey;
					}
					else
					{
						this._poolKey = default(string);
					}
				}
			}
		}
	}

	/// <summary>
	/// Data center row. It is keyed by DataCenterKey, optionally owned by one manager through
	/// VManagerKey, and is the parent of six kinds of child rows that point back to it by
	/// DataCenterKey.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vdatacenter")]
	public class VDataCenter
	{
		
		private string _dataCenterKey;
		
		private string _dataCenterName;
		
		private string _vmanagerKey;
		
		/// <summary>
		/// Child collection; each EntitySet field here is built in the constructor with this
		/// class's matching attach and detach methods.
		/// </summary>
		private EntitySet<VCluster> _VClusters;
		
		private EntitySet<VDataStore> _VDataStores;
		
		private EntitySet<VHost> _VHosts;
		
		private EntitySet<VIpPool> _VIpPools;
		
		private EntitySet<VIpRange> _VIpRanges;
		
		private EntitySet<VNetwork> _VNetworks;

		private EntityRef<VManager> _VManager;
		
		public VDataCenter()
		{
			// Each set receives two callbacks: the first runs for an entity added to the set and
			// the second for one removed. They assign or clear that entity's VDataCenter, so its
			// back reference follows membership. Building the sets here means a new data center
			// starts with empty, already wired sets.
			this._VClusters = new EntitySet<VCluster>(new Action<VCluster>(this.VClusters_Attach), new Action<VCluster>(this.VClusters_Detach));
			this._VDataStores = new EntitySet<VDataStore>(new Action<VDataStore>(this.VDataStores_Attach), new Action<VDataStore>(this.VDataStores_Detach));
			this._VHosts = new EntitySet<VHost>(new Action<VHost>(this.VHosts_Attach), new Action<VHost>(this.VHosts_Detach));
			this._VIpPools = new EntitySet<VIpPool>(new Action<VIpPool>(this.VIpPools_Attach), new Action<VIpPool>(this.VIpPools_Detach));
			this._VIpRanges = new EntitySet<VIpRange>(new Action<VIpRange>(this.VIpRanges_Attach), new Action<VIpRange>(this.VIpRanges_Detach));
			this._VNetworks = new EntitySet<VNetwork>(new Action<VNetwork>(this.VNetworks_Attach), new Action<VNetwork>(this.VNetworks_Detach));
			this._VManager = default(EntityRef<VManager>);
		}
		
		/// <summary>
		/// Primary key that every child association below matches against its own DataCenterKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string DataCenterKey
		{
			get
			{
				return this._dataCenterKey;
			}
			set
			{
				if ((this._dataCenterKey != value))
				{
					this._dataCenterKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterName", Name="datacenter_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string DataCenterName
		{
			get
			{
				return this._dataCenterName;
			}
			set
			{
				if ((this._dataCenterName != value))
				{
					this._dataCenterName = value;
				}
			}
		}
		
		/// <summary>
		/// Unlike the two columns above, CanBeNull is not set to false, so the mapping allows a
		/// data center with no manager key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VManagerKey
		{
			get
			{
				return this._vmanagerKey;
			}
			set
			{
				if ((this._vmanagerKey != value))
				{
					this._vmanagerKey = value;
				}
			}
		}
		
		/// <summary>
		/// One-to-many end of the cluster link. ThisKey is this row's DataCenterKey and OtherKey is
		/// the cluster's, with no IsForeignKey because the key lives on the child.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VCluster", Storage="_VClusters", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VCluster> VClusters
		{
			get
			{
				return this._VClusters;
			}
			set
			{
				// Replaces the whole set. The attach and detach callbacks belong to the set built
				// in the constructor, so a set assigned here keeps children's VDataCenter in step
				// just when it was created with its own callbacks.
				this._VClusters = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VDataStore", Storage="_VDataStores", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VDataStore> VDataStores
		{
			get
			{
				return this._VDataStores;
			}
			set
			{
				this._VDataStores = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VHost", Storage="_VHosts", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VHost> VHosts
		{
			get
			{
				return this._VHosts;
			}
			set
			{
				this._VHosts = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VIpPool", Storage="_VIpPools", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VIpPool> VIpPools
		{
			get
			{
				return this._VIpPools;
			}
			set
			{
				this._VIpPools = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VIpRange", Storage="_VIpRanges", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VIpRange> VIpRanges
		{
			get
			{
				return this._VIpRanges;
			}
			set
			{
				this._VIpRanges = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VDataCenter_VNetwork", Storage="_VNetworks", ThisKey="DataCenterKey", OtherKey="DataCenterKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VNetwork> VNetworks
		{
			get
			{
				return this._VNetworks;
			}
			set
			{
				this._VNetworks = value;
			}
		}
		
		/// <summary>
		/// Dependent side of the manager link; VManagerKey is the foreign key, copied from the
		/// manager by this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VManager_VDataCenter", Storage="_VManager", ThisKey="VManagerKey", OtherKey="VManagerKey", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VManager VManager
		{
			get
			{
				return this._VManager.Entity;
			}
			set
			{
				// Same unlink, store, link and copy-key order as the other parent setters, here
				// against the manager's VDataCenters set. Example: assigning manager M removes
				// this data center from the previous manager's set, stores M, adds this to
				// M.VDataCenters and sets _vmanagerKey to M.VManagerKey.
				VManager previousValue = this._VManager.Entity;
				if ((previousValue != value))
				{
					if ((previousValue != null))
					{
						this._VManager.Entity = null;
						previousValue.VDataCenters.Remove(this);
					}
					this._VManager.Entity = value;
					if ((value != null))
					{
						value.VDataCenters.Add(this);
						this._vmanagerKey = value.VManagerKey;
					}
					else
					{
						this._vmanagerKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Attach callback for VClusters: adding a cluster to this set points that cluster's
		/// VDataCenter at this data center.
		/// </summary>
		private void VClusters_Attach(VCluster entity)
		{
			entity.VDataCenter = this;
		}
		
		/// <summary>
		/// Detach callback: a cluster removed from the set has its VDataCenter cleared, so it no
		/// longer refers to a data center it is not listed under.
		/// </summary>
		private void VClusters_Detach(VCluster entity)
		{
			entity.VDataCenter = null;
		}
		
		/// <summary>
		/// The remaining pairs repeat the same rule for data stores, hosts, IP pools, IP ranges and
		/// networks: membership in a set and the child's VDataCenter reference change together.
		/// </summary>
		private void VDataStores_Attach(VDataStore entity)
		{
			entity.VDataCenter = this;
		}
		
		private void VDataStores_Detach(VDataStore entity)
		{
			entity.VDataCenter = null;
		}
		
		private void VHosts_Attach(VHost entity)
		{
			entity.VDataCenter = this;
		}
		
		private void VHosts_Detach(VHost entity)
		{
			entity.VDataCenter = null;
		}
		
		private void VIpPools_Attach(VIpPool entity)
		{
			entity.VDataCenter = this;
		}
		
		private void VIpPools_Detach(VIpPool entity)
		{
			entity.VDataCenter = null;
		}
		
		private void VIpRanges_Attach(VIpRange entity)
		{
			entity.VDataCenter = this;
		}
		
		private void VIpRanges_Detach(VIpRange entity)
		{
			entity.VDataCenter = null;
		}
		
		private void VNetworks_Attach(VNetwork entity)
		{
			entity.VDataCenter = this;
		}
		
		private void VNetworks_Detach(VNetwork entity)
		{
			entity.VDataCenter = null;
		}
	}
	
	/// <summary>
	/// Manager row. It holds a key, a name and an optional address, and owns the data centers whose
	/// VManagerKey matches its key.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmanager")]
	public class VManager
	{
		
		private string _vmanagerKey;
		
		private string _vmanagerName;
		
		private string _vmanagerIpAddress;
		
		/// <summary>
		/// Child data centers; wired in the constructor so that adding or removing one sets or
		/// clears its VManager.
		/// </summary>
		private EntitySet<VDataCenter> _VDataCenters;
		
		public VManager()
		{
			this._VDataCenters = new EntitySet<VDataCenter>(new Action<VDataCenter>(this.VDataCenters_Attach), new Action<VDataCenter>(this.VDataCenters_Detach));
		}
		
		/// <summary>
		/// Primary key matched by VDataCenter.VManagerKey; the data center copies it when its
		/// VManager is assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VManagerKey
		{
			get
			{
				return this._vmanagerKey;
			}
			set
			{
				if ((this._vmanagerKey != value))
				{
					this._vmanagerKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerName", Name="vmanager_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VManagerName
		{
			get
			{
				return this._vmanagerName;
			}
			set
			{
				if ((this._vmanagerName != value))
				{
					this._vmanagerName = value;
				}
			}
		}
		
		/// <summary>
		/// Mapped without CanBeNull=false, so the address column may hold null; it is stored as
		/// text.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerIpAddress", Name="vmanager_ip_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VManagerIpAddress
		{
			get
			{
				return this._vmanagerIpAddress;
			}
			set
			{
				if ((this._vmanagerIpAddress != value))
				{
					this._vmanagerIpAddress = value;
				}
			}
		}
		
		/// <summary>
		/// Parent end of VManager_VDataCenter. The name matches the one on VDataCenter.VManager,
		/// which is how the mapping treats the two ends as one relationship.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VManager_VDataCenter", Storage="_VDataCenters", ThisKey="VManagerKey", OtherKey="VManagerKey")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VDataCenter> VDataCenters
		{
			get
			{
				return this._VDataCenters;
			}
			set
			{
				// Assigning replaces the set and leaves behind the callbacks wired in the
				// constructor, unless the new set carries its own.
				this._VDataCenters = value;
			}
		}
		
		/// <summary>
		/// Add callback: sets the data center's VManager to this manager. That setter stores the
		/// reference before calling Add on this set, so any nested call back into it finds the
		/// reference already stored and stops.
		/// </summary>
		private void VDataCenters_Attach(VDataCenter entity)
		{
			entity.VManager = this;
		}
		
		/// <summary>
		/// Remove callback: clears the data center's VManager, which also resets its VManagerKey to
		/// null.
		/// </summary>
		private void VDataCenters_Detach(VDataCenter entity)
		{
			entity.VManager = null;
		}
	}
	
	/// <summary>
	/// Device row belonging to a machine through VMKey. Integer columns are read as long? and bit
	/// columns as bool?, and the mapping marks none of its columns as required.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vdevice")]
	public class VDevice
	{
		
		private string _addressType;
		
		/// <summary>
		/// Nullable, so that a database NULL is kept apart from false.
		/// </summary>
		private System.Nullable<bool> _allowGuestControl;
		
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
		
		/// <summary>
		/// Field named by the Storage setting of MacAddress; the mapping finds it by this exact
		/// spelling, so renaming it means changing that Storage value too.
		/// </summary>
		private string _maCaDdress;
		
		private System.Nullable<long> _numDisplays;
		
		private System.Nullable<bool> _portYieldOnPoll;
		
		private System.Nullable<bool> _startConnected;
		
		private System.Nullable<bool> _support3d;
		
		private System.Nullable<long> _unitNumber;
		
		private System.Nullable<bool> _useAutoDetect;
		
		private System.Nullable<long> _vmCIid;
		
		private System.Nullable<bool> _vmCIuNrestricted;
		
		/// <summary>
		/// Foreign key to the machine, written by the VMachine setter; the Storage setting of VMKey
		/// names this exact field.
		/// </summary>
		private string _vmkEy;
		
		private System.Nullable<bool> _wakeOnLan;

		private EntityRef<VMachine> _VMachine;
		
		/// <summary>
		/// Starts with an empty machine reference, so VMachine returns null until it is assigned.
		/// </summary>
		public VDevice()
		{
			this._VMachine = default(EntityRef<VMachine>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_addressType", Name="address_type", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string AddressType
		{
			get
			{
				return this._addressType;
			}
			set
			{
				if ((this._addressType != value))
				{
					this._addressType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_allowGuestControl", Name="allow_guest_control", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> AllowGuestControl
		{
			get
			{
				return this._allowGuestControl;
			}
			set
			{
				// The comparison is lifted to nullable: null against null counts as equal and
				// skips the write, while null against true or false counts as a change. Example:
				// going from null to false stores false.
				if ((this._allowGuestControl != value))
				{
					this._allowGuestControl = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_busNumber", Name="bus_number", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> BusNumber
		{
			get
			{
				return this._busNumber;
			}
			set
			{
				// The same lifted comparison applies to long?: 0 and null differ, so setting 0
				// over null stores 0.
				if ((this._busNumber != value))
				{
					this._busNumber = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capacity", Name="capacity", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> Capacity
		{
			get
			{
				return this._capacity;
			}
			set
			{
				if ((this._capacity != value))
				{
					this._capacity = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_connected", Name="connected", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> Connected
		{
			get
			{
				return this._connected;
			}
			set
			{
				if ((this._connected != value))
				{
					this._connected = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_controllerID", Name="controller_id", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ControllerID
		{
			get
			{
				return this._controllerID;
			}
			set
			{
				if ((this._controllerID != value))
				{
					this._controllerID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceID", Name="device_id", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> DeviceID
		{
			get
			{
				return this._deviceID;
			}
			set
			{
				if ((this._deviceID != value))
				{
					this._deviceID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceLabel", Name="device_label", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string DeviceLabel
		{
			get
			{
				return this._deviceLabel;
			}
			set
			{
				if ((this._deviceLabel != value))
				{
					this._deviceLabel = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceShares", Name="device_shares", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> DeviceShares
		{
			get
			{
				return this._deviceShares;
			}
			set
			{
				if ((this._deviceShares != value))
				{
					this._deviceShares = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceStatus", Name="device_status", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string DeviceStatus
		{
			get
			{
				return this._deviceStatus;
			}
			set
			{
				if ((this._deviceStatus != value))
				{
					this._deviceStatus = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceSummary", Name="device_summary", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string DeviceSummary
		{
			get
			{
				return this._deviceSummary;
			}
			set
			{
				if ((this._deviceSummary != value))
				{
					this._deviceSummary = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deviceType", Name="device_type", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> DeviceType
		{
			get
			{
				return this._deviceType;
			}
			set
			{
				if ((this._deviceType != value))
				{
					this._deviceType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maCaDdress", Name="mac_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string MacAddress
		{
			get
			{
				return this._maCaDdress;
			}
			set
			{
				if ((this._maCaDdress != value))
				{
					this._maCaDdress = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numDisplays", Name="num_displays", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> NumDisplays
		{
			get
			{
				return this._numDisplays;
			}
			set
			{
				if ((this._numDisplays != value))
				{
					this._numDisplays = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_portYieldOnPoll", Name="port_yield_on_poll", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> PortYieldOnPoll
		{
			get
			{
				return this._portYieldOnPoll;
			}
			set
			{
				if ((this._portYieldOnPoll != value))
				{
					this._portYieldOnPoll = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startConnected", Name="start_connected", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> StartConnected
		{
			get
			{
				return this._startConnected;
			}
			set
			{
				if ((this._startConnected != value))
				{
					this._startConnected = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_support3d", Name="support_3d", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> Support3D
		{
			get
			{
				return this._support3d;
			}
			set
			{
				if ((this._support3d != value))
				{
					this._support3d = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_unitNumber", Name="unit_number", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> UnitNumber
		{
			get
			{
				return this._unitNumber;
			}
			set
			{
				if ((this._unitNumber != value))
				{
					this._unitNumber = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_useAutoDetect", Name="use_autodetect", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> UseAutoDetect
		{
			get
			{
				return this._useAutoDetect;
			}
			set
			{
				if ((this._useAutoDetect != value))
				{
					this._useAutoDetect = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmCIid", Name="vmci_id", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> VmciID
		{
			get
			{
				return this._vmCIid;
			}
			set
			{
				if ((this._vmCIid != value))
				{
					this._vmCIid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmCIuNrestricted", Name="vmci_unrestricted", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> VmciUnrestricted
		{
			get
			{
				return this._vmCIuNrestricted;
			}
			set
			{
				if ((this._vmCIuNrestricted != value))
				{
					this._vmCIuNrestricted = value;
				}
			}
		}
		
		/// <summary>
		/// Setting VMKey directly changes only the key; the VMachine reference keeps its old
		/// machine until it is reassigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string VMKey
		{
			get
			{
				return this._vmkEy;
			}
			set
			{
				if ((this._vmkEy != value))
				{
					this._vmkEy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wakeOnLan", Name="wake_on_lan", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<bool> WakeOnLan
		{
			get
			{
				return this._wakeOnLan;
			}
			set
			{
				if ((this._wakeOnLan != value))
				{
					this._wakeOnLan = value;
				}
			}
		}

		/// <summary>
		/// Dependent side of VMachine_VDevice, matching this row's VMKey against the machine's
		/// VMKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="VMachine_VDevice", Storage="_VMachine", ThisKey="VMKey", OtherKey="VMKey", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				VMachine previousValue = this._VMachine.Entity;
				// Skips a repeated assignment and stops re-entry from the machine's VDevices
				// callbacks, because by the time such a callback assigns this property, the new
				// value is already stored.
				if ((previousValue != value))
				{
					if ((previousValue != null))
					{
						// Cleared before Remove, so a detach callback that assigns null finds
						// previousValue already null and does nothing more.
						this._VMachine.Entity = null;
						previousValue.VDevices.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						// Joins the machine's set, then copies its key. Example: a device moved
						// from machine A to B leaves A.VDevices, joins B.VDevices and ends with
						// VMKey equal to B.VMKey.
						value.VDevices.Add(this);
						this._vmkEy = value.VMKey;
					}
					else
					{
						// With no machine, the key goes back to null.
						this._vmkEy = default(string);
					}
				}
			}
		}
	}
}
