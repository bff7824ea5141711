/*
 * Maps one row of the main.vhost table to an object. Its scalar columns sit in plain nullable
 * fields. The row is joined to its clusters, networks and virtual machines (one-to-many on
 * HostKey) and to a data center and a swap data store (many-to-one on their keys). The one-to-many
 * sides are EntitySet collections built in the constructor with attach and detach callbacks, so
 * adding or removing a child rewrites that child's VHost back-reference. The many-to-one setters
 * do the mirror work: they leave the old parent's collection, join the new one and copy the
 * parent's key into the local foreign-key field.
 */
using System;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Every column below declares AutoSync.Never, which in the LINQ to SQL mapping model means the
	/// value is not read back from the database after an insert or update; the field keeps whatever
	/// the object last held.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vhost")]
	public class VHost
	{
        /// <summary>
        /// The three collections must exist before any child can be attached. Each gets this host's
        /// attach and detach methods, so the collection itself keeps each child's VHost property in
        /// step with membership.
        /// </summary>
        public VHost()
		{
			#region Entity Set Asignments
			// Adding a cluster row to VHostClusters runs VHostClusters_Attach, which points the
			// row at this host; removing it runs VHostClusters_Detach, which points it at null.
			this._VHostClusters = new EntitySet<VHostCluster>(new Action<VHostCluster>(this.VHostClusters_Attach), new Action<VHostCluster>(this.VHostClusters_Detach));
			this._VHostNetworks = new EntitySet<VHostNetwork>(new Action<VHostNetwork>(this.VHostNetworks_Attach), new Action<VHostNetwork>(this.VHostNetworks_Detach));
			// Same wiring for virtual machines; the callbacks only assign entity.VHost, so
			// anything done with the machine's own host key depends on that property's setter.
			this._VMachines = new EntitySet<VMachine>(new Action<VMachine>(this.VMachines_Attach), new Action<VMachine>(this.VMachines_Detach));
			#endregion
		}
		
		/// <summary>
		/// Nullable so a missing date can be stored. The setter writes only when the new value
		/// differs, and two nulls compare equal, so assigning null over null does nothing; every
		/// scalar setter in this class follows this pattern and raises no change notification.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_biosReleaseDate", Name="bios_release_date", DbType="datetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<System.DateTime> BiosReleaseDate
		{
			get
			{
				return this._biosReleaseDate;
			}
			set
			{
				if ((this._biosReleaseDate != value))
				{
					this._biosReleaseDate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_biosVersion", Name="bios_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BiosVersion
		{
			get
			{
				return this._biosVersion;
			}
			set
			{
				if ((this._biosVersion != value))
				{
					this._biosVersion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bootTime", Name="boot_time", DbType="datetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<System.DateTime> BootTime
		{
			get
			{
				return this._bootTime;
			}
			set
			{
				if ((this._bootTime != value))
				{
					this._bootTime = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as a raw 64-bit integer from an integer column; no enum mapping or range check is
		/// applied here, so any long, negatives included, is accepted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_connectionState", Name="connection_state", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> ConnectionState
		{
			get
			{
				return this._connectionState;
			}
			set
			{
				if ((this._connectionState != value))
				{
					this._connectionState = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuDistributedFairness", Name="cpu_distributed_fairness", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuDistributedFairness
		{
			get
			{
				return this._cpuDistributedFairness;
			}
			set
			{
				if ((this._cpuDistributedFairness != value))
				{
					this._cpuDistributedFairness = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuHz", Name="cpu_hz", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuHz
		{
			get
			{
				return this._cpuHz;
			}
			set
			{
				if ((this._cpuHz != value))
				{
					this._cpuHz = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNumCores", Name="cpu_num_cores", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuNumCores
		{
			get
			{
				return this._cpuNumCores;
			}
			set
			{
				if ((this._cpuNumCores != value))
				{
					this._cpuNumCores = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNumPackages", Name="cpu_num_packages", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuNumPackages
		{
			get
			{
				return this._cpuNumPackages;
			}
			set
			{
				if ((this._cpuNumPackages != value))
				{
					this._cpuNumPackages = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNumThreads", Name="cpu_num_threads", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuNumThreads
		{
			get
			{
				return this._cpuNumThreads;
			}
			set
			{
				if ((this._cpuNumThreads != value))
				{
					this._cpuNumThreads = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuOverallUsage", Name="cpu_overall_usage", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> CpuOverallUsage
		{
			get
			{
				return this._cpuOverallUsage;
			}
			set
			{
				if ((this._cpuOverallUsage != value))
				{
					this._cpuOverallUsage = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign key for the VDataCenter association. Writing it here changes only the string;
		/// the VDataCenter reference is neither looked up nor cleared. The VDataCenter setter, by
		/// contrast, overwrites this key through the backing field without passing through this
		/// setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostBiosUuid", Name="host_bios_uuid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostBiosUUID
		{
			get
			{
				return this._hostBiosUuid;
			}
			set
			{
				if ((this._hostBiosUuid != value))
				{
					this._hostBiosUuid = value;
				}
			}
		}
		
		/// <summary>
		/// Flags are kept as a plain long; no bits are tested or combined anywhere in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostFlags", Name="host_flags", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> HostFlags
		{
			get
			{
				return this._hostFlags;
			}
			set
			{
				if ((this._hostFlags != value))
				{
					this._hostFlags = value;
				}
			}
		}
		
		/// <summary>
		/// Join key for all three child collections, which use HostKey as both ThisKey and
		/// OtherKey. Clusters and networks copy this value when they are assigned to the host, so
		/// changing it afterwards is not pushed to children that are already attached.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostKey", Name="host_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostKey
		{
			get
			{
				return this._hostKey;
			}
			set
			{
				if ((this._hostKey != value))
				{
					this._hostKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostModel", Name="host_model", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostModel
		{
			get
			{
				return this._hostModel;
			}
			set
			{
				if ((this._hostModel != value))
				{
					this._hostModel = value;
				}
			}
		}
		
		/// <summary>
		/// The mapping declares host_name as not nullable, but the setter itself accepts null; the
		/// rule only takes effect where the mapping layer or the database enforces it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostName", Name="host_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostName
		{
			get
			{
				return this._hostName;
			}
			set
			{
				if ((this._hostName != value))
				{
					this._hostName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostVendor", Name="host_vendor", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostVendor
		{
			get
			{
				return this._hostVendor;
			}
			set
			{
				if ((this._hostVendor != value))
				{
					this._hostVendor = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hpFlags", Name="hp_flags", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> HpFlags
		{
			get
			{
				return this._hpFlags;
			}
			set
			{
				if ((this._hpFlags != value))
				{
					this._hpFlags = value;
				}
			}
		}
		
		/// <summary>
		/// Kept as text exactly as given; no address parsing or validation happens here, and the
		/// same holds for SubnetMask.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ipaDdress", Name="ip_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string IPAddress
		{
			get
			{
				return this._ipaDdress;
			}
			set
			{
				if ((this._ipaDdress != value))
				{
					this._ipaDdress = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maXrUnningVmS", Name="max_running_vms", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MaxRunningVMs
		{
			get
			{
				return this._maXrUnningVmS;
			}
			set
			{
				if ((this._maXrUnningVmS != value))
				{
					this._maXrUnningVmS = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maXsUpportedVcPuS", Name="max_supported_vcpus", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MaxSupportedVCpuS
		{
			get
			{
				return this._maXsUpportedVcPuS;
			}
			set
			{
				if ((this._maXsUpportedVcPuS != value))
				{
					this._maXsUpportedVcPuS = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maXsUpportedVmS", Name="max_supported_vms", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MaxSupportedVMs
		{
			get
			{
				return this._maXsUpportedVmS;
			}
			set
			{
				if ((this._maXsUpportedVmS != value))
				{
					this._maXsUpportedVmS = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryDistributedFairness", Name="memory_distributed_fairness", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MemoryDistributedFairness
		{
			get
			{
				return this._memoryDistributedFairness;
			}
			set
			{
				if ((this._memoryDistributedFairness != value))
				{
					this._memoryDistributedFairness = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryOverallUsage", Name="memory_overall_usage", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MemoryOverallUsage
		{
			get
			{
				return this._memoryOverallUsage;
			}
			set
			{
				if ((this._memoryOverallUsage != value))
				{
					this._memoryOverallUsage = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memorySize", Name="memory_size", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> MemorySize
		{
			get
			{
				return this._memorySize;
			}
			set
			{
				if ((this._memorySize != value))
				{
					this._memorySize = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numAnUmNodes", Name="numa_num_nodes", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> NumaNumNodes
		{
			get
			{
				return this._numAnUmNodes;
			}
			set
			{
				if ((this._numAnUmNodes != value))
				{
					this._numAnUmNodes = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_overallStatus", Name="overall_status", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> OverallStatus
		{
			get
			{
				return this._overallStatus;
			}
			set
			{
				if ((this._overallStatus != value))
				{
					this._overallStatus = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_powerState", Name="power_state", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> PowerState
		{
			get
			{
				return this._powerState;
			}
			set
			{
				if ((this._powerState != value))
				{
					this._powerState = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_replayUnsupportedReason", Name="replay_unsupported_reason", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ReplayUnsupportedReason
		{
			get
			{
				return this._replayUnsupportedReason;
			}
			set
			{
				if ((this._replayUnsupportedReason != value))
				{
					this._replayUnsupportedReason = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subnetMask", Name="subnet_mask", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SubnetMask
		{
			get
			{
				return this._subnetMask;
			}
			set
			{
				if ((this._subnetMask != value))
				{
					this._subnetMask = value;
				}
			}
		}
		
		/// <summary>
		/// Foreign key for SwapStore, which joins it to DataStoreKey on the store rather than to a
		/// column of the same name. As with DataCenterKey, writing it directly leaves the SwapStore
		/// reference untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_swapDataStoreKey", Name="swap_datastore_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SwapDataStoreKey
		{
			get
			{
				return this._swapDataStoreKey;
			}
			set
			{
				if ((this._swapDataStoreKey != value))
				{
					this._swapDataStoreKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timeZoneDaylightBias", Name="timezone_daylight_bias", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> TimeZoneDaylightBias
		{
			get
			{
				return this._timeZoneDaylightBias;
			}
			set
			{
				if ((this._timeZoneDaylightBias != value))
				{
					this._timeZoneDaylightBias = value;
				}
			}
		}
		
		/// <summary>
		/// Only the name string is stored; it is not resolved to a time zone object in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timeZoneDotNetName", Name="timezone_dotnet_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TimeZoneDotNetName
		{
			get
			{
				return this._timeZoneDotNetName;
			}
			set
			{
				if ((this._timeZoneDotNetName != value))
				{
					this._timeZoneDotNetName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timeZoneStandardBias", Name="timezone_standard_bias", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public global::System.Nullable<long> TimeZoneStandardBias
		{
			get
			{
				return this._timeZoneStandardBias;
			}
			set
			{
				if ((this._timeZoneStandardBias != value))
				{
					this._timeZoneStandardBias = value;
				}
			}
		}
		
		/// <summary>
		/// The setter swaps in a whole collection without touching its contents or their
		/// back-references. A set assigned here runs only the callbacks it was built with, not this
		/// host's attach and detach methods unless the caller passed them in.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHostClusters", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VHostCluster")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VHostCluster> VHostClusters
		{
			get
			{
				return this._VHostClusters;
			}
			set
			{
				this._VHostClusters = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHostNetworks", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VHostNetwork")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VHostNetwork> VHostNetworks
		{
			get
			{
				return this._VHostNetworks;
			}
			set
			{
				this._VHostNetworks = value;
			}
		}
		
		/// <summary>
		/// Both keys are HostKey, so the association pairs this host with machines whose host_key
		/// equals this host's HostKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachines", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VMachine")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMachine> VMachines
		{
			get
			{
				return this._VMachines;
			}
			set
			{
				this._VMachines = value;
			}
		}
		
		/// <summary>
		/// Many-to-one side of VDataCenter_VHost. It keeps this reference, the data center's VHosts
		/// collection and _dataCenterKey agreeing with one another.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VHost", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VDataCenter VDataCenter
		{
			get
			{
				return this._VDataCenter.Entity;
			}
			set
			{
				// The guard is what ends any round trip. If adding to or removing from the
				// parent's collection leads back into this setter with the value already stored,
				// the comparison fails and the call returns at once.
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						// The reference is cleared before Remove, so a callback that re-enters
						// this setter with null during removal finds null already stored and does
						// nothing.
						this._VDataCenter.Entity = null;
						previousVDataCenter.VHosts.Remove(this);
					}
					// The reference is stored before Add for the same reason: a re-entrant call
					// with this same data center passes the guard without repeating the work.
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VHosts.Add(this);
						// The key is copied from the parent into the backing field. Example:
						// moving from a center keyed A to one keyed B removes this host from A's
						// VHosts, adds it to B's VHosts and leaves _dataCenterKey equal to B.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						// Detaching leaves the foreign key null, which matches a host with no data
						// center.
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern as VDataCenter, but the parent collection is SwapHosts and the copied key
		/// is the store's DataStoreKey, which lands in _swapDataStoreKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_SwapStore", OtherKey="DataStoreKey", ThisKey="SwapDataStoreKey", Name="VDataStore_VHost", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VDataStore SwapStore
		{
			get
			{
				return this._SwapStore.Entity;
			}
			set
			{
				if ((this._SwapStore.Entity != value))
				{
					if ((this._SwapStore.Entity != null))
					{
						VDataStore previousSwapStore = this._SwapStore.Entity;
						this._SwapStore.Entity = null;
						previousSwapStore.SwapHosts.Remove(this);
					}
					this._SwapStore.Entity = value;
					if ((value != null))
					{
						value.SwapHosts.Add(this);
						this._swapDataStoreKey = value.DataStoreKey;
					}
					else
					{
						this._swapDataStoreKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Runs when a cluster row is added to VHostClusters. The row's VHost setter stores this
		/// host and calls VHostClusters.Add again. Even if that inner Add runs this method once
		/// more, the row already points here, so its guard returns and no loop forms.
		/// </summary>
		private void VHostClusters_Attach(VHostCluster entity)
		{
			entity.VHost = this;
		}
		
		/// <summary>
		/// Runs on removal. Setting VHost to null makes the row clear its reference, call Remove on
		/// this set again and null its host key; any re-entry sees null stored and stops.
		/// </summary>
		private void VHostClusters_Detach(VHostCluster entity)
		{
			entity.VHost = null;
		}
		
		/// <summary>
		/// Same as the cluster callbacks, but for network rows and VHostNetworks.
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
		/// Assigns VMachine.VHost; what happens to that machine's key and to this collection on
		/// re-entry is decided by that setter.
		/// </summary>
		private void VMachines_Attach(VMachine entity)
		{
			entity.VHost = this;
		}
		
		private void VMachines_Detach(VMachine entity)
		{
			entity.VHost = null;
		}

		/// <summary>
		/// Backing fields named by the Storage values above. The mapping attributes point at these
		/// fields directly rather than at the properties.
		/// </summary>
		private global::System.Nullable<System.DateTime> _biosReleaseDate;
		
		private string _biosVersion;
		
		private global::System.Nullable<System.DateTime> _bootTime;
		
		private global::System.Nullable<long> _connectionState;
		
		private global::System.Nullable<long> _cpuDistributedFairness;
		
		private global::System.Nullable<long> _cpuHz;
		
		private global::System.Nullable<long> _cpuNumCores;
		
		private global::System.Nullable<long> _cpuNumPackages;
		
		private global::System.Nullable<long> _cpuNumThreads;
		
		private global::System.Nullable<long> _cpuOverallUsage;
		
		private string _dataCenterKey;
		
		private string _hostBiosUuid;
		
		private global::System.Nullable<long> _hostFlags;
		
		private string _hostKey;
		
		private string _hostModel;
		
		private string _hostName;
		
		private string _hostVendor;
		
		private global::System.Nullable<long> _hpFlags;
		
		private string _ipaDdress;
		
		private global::System.Nullable<long> _maXrUnningVmS;
		
		private global::System.Nullable<long> _maXsUpportedVcPuS;
		
		private global::System.Nullable<long> _maXsUpportedVmS;
		
		private global::System.Nullable<long> _memoryDistributedFairness;
		
		private global::System.Nullable<long> _memoryOverallUsage;
		
		private global::System.Nullable<long> _memorySize;
		
		private global::System.Nullable<long> _numAnUmNodes;
		
		private global::System.Nullable<long> _overallStatus;
		
		private global::System.Nullable<long> _powerState;
		
		private string _replayUnsupportedReason;
		
		private string _subnetMask;
		
		private string _swapDataStoreKey;
		
		private global::System.Nullable<long> _timeZoneDaylightBias;
		
		private string _timeZoneDotNetName;
		
		private global::System.Nullable<long> _timeZoneStandardBias;
		
		/// <summary>
		/// Created once in the constructor with the callbacks; only the property setters replace
		/// them.
		/// </summary>
		private EntitySet<VHostCluster> _VHostClusters;
		
		private EntitySet<VHostNetwork> _VHostNetworks;
		
		private EntitySet<VMachine> _VMachines;
		
		/// <summary>
		/// Never assigned in this class. The getter reads its Entity, and the association's Storage
		/// names this field so the mapping layer can fill it.
		/// </summary>
		private EntityRef<VDataCenter> _VDataCenter;

        private EntityRef<VDataStore> _SwapStore;
	}
}
