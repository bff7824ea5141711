/*
 * Maps three SQLite-style tables (main.vcluster, main.vdatastore and main.version_info) onto
 * entity classes that a DbLinq data context fills and tracks. Column attributes bind each property
 * to its private backing field through Storage, so the mapper reads and writes the fields directly
 * rather than going through the setters. One-to-many links pair an EntitySet on the parent with an
 * EntityRef on the child. The EntitySet attach and detach callbacks, together with the foreign-key
 * setters, keep both sides of a link and the stored key column in step whenever either side is
 * changed in memory.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Data;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using System.Linq.Expressions;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Row of main.vcluster. It links to many VHostCluster rows by equal ClusterKey and to one
	/// owning VDataCenter by DataCenterKey.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vcluster")]
	public class VCluster
	{
		
		private string _clusterKey;
		
		private string _clusterName;
		
		/// <summary>
		/// Integer columns map to nullable longs so that a NULL in the database reads back as null
		/// instead of zero.
		/// </summary>
		private System.Nullable<long> _cpuEffective;
		
		private System.Nullable<long> _cpuNumCores;
		
		private System.Nullable<long> _cpuNumThreads;
		
		private System.Nullable<long> _cpuTotal;
		
		private string _dataCenterKey;
		
		private System.Nullable<long> _hostsEffectiveNum;
		
		private System.Nullable<long> _hostsNum;
		
		private System.Nullable<long> _memoryEffective;
		
		private System.Nullable<long> _memoryTotal;
		
		private System.Nullable<long> _overallStatus;
		
		private System.Nullable<long> _swapPlacement;
		
		/// <summary>
		/// Created in the constructor with attach and detach callbacks, so every add or remove on
		/// this set also updates the child's VCluster back-reference.
		/// </summary>
		private EntitySet<VHostCluster> _VHostClusters;
		
		/// <summary>
		/// EntityRef is a struct, so until a data center is assigned or loaded, Entity reads as
		/// null.
		/// </summary>
		private EntityRef<VDataCenter> _VDataCenter;
		
		public VCluster()
		{
			// The EntitySet invokes VHostClusters_Attach for each item added and
			// VHostClusters_Detach for each item removed.
			this._VHostClusters = new EntitySet<VHostCluster>(new Action<VHostCluster>(this.VHostClusters_Attach), new Action<VHostCluster>(this.VHostClusters_Detach));
		}
		
		/// <summary>
		/// AutoSync.Never means the value is not re-read from the database after an insert or
		/// update. Changing this key does not rewrite ClusterKey on the VHostCluster children
		/// already in the set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clusterKey", Name="cluster_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string ClusterKey
		{
			get
			{
				return this._clusterKey;
			}
			set
			{
				if ((this._clusterKey != value))
				{
					this._clusterKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clusterName", Name="cluster_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string ClusterName
		{
			get
			{
				return this._clusterName;
			}
			set
			{
				if ((this._clusterName != value))
				{
					this._clusterName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuEffective", Name="cpu_effective", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> CpuEffective
		{
			get
			{
				return this._cpuEffective;
			}
			set
			{
				// The comparison is lifted over Nullable<long>: null against null counts as equal
				// and skips the write, while null against 5 counts as unequal and stores 5.
				if ((this._cpuEffective != value))
				{
					this._cpuEffective = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNumCores", Name="cpu_num_cores", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> CpuNumCores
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNumThreads", Name="cpu_num_threads", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> CpuNumThreads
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuTotal", Name="cpu_total", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> CpuTotal
		{
			get
			{
				return this._cpuTotal;
			}
			set
			{
				if ((this._cpuTotal != value))
				{
					this._cpuTotal = value;
				}
			}
		}
		
		/// <summary>
		/// Setting this directly changes only the stored key and leaves the VDataCenter reference
		/// untouched. Assigning VDataCenter overwrites this field to match the new parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostsEffectiveNum", Name="hosts_effective_num", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> HostsEffectiveNum
		{
			get
			{
				return this._hostsEffectiveNum;
			}
			set
			{
				if ((this._hostsEffectiveNum != value))
				{
					this._hostsEffectiveNum = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostsNum", Name="hosts_num", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> HostsNum
		{
			get
			{
				return this._hostsNum;
			}
			set
			{
				if ((this._hostsNum != value))
				{
					this._hostsNum = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryEffective", Name="memory_effective", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> MemoryEffective
		{
			get
			{
				return this._memoryEffective;
			}
			set
			{
				if ((this._memoryEffective != value))
				{
					this._memoryEffective = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryTotal", Name="memory_total", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> MemoryTotal
		{
			get
			{
				return this._memoryTotal;
			}
			set
			{
				if ((this._memoryTotal != value))
				{
					this._memoryTotal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_overallStatus", Name="overall_status", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> OverallStatus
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_swapPlacement", Name="swap_placement", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> SwapPlacement
		{
			get
			{
				return this._swapPlacement;
			}
			set
			{
				if ((this._swapPlacement != value))
				{
					this._swapPlacement = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHostClusters", OtherKey="ClusterKey", ThisKey="ClusterKey", Name="VCluster_VHostCluster")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public EntitySet<VHostCluster> VHostClusters
		{
			get
			{
				return this._VHostClusters;
			}
			// Replacing the set also replaces its callbacks. If the new EntitySet was built
			// without them, items added to it no longer get their VCluster back-reference set.
			set
			{
				this._VHostClusters = value;
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as the holder of the key. The setter therefore both moves
		/// this cluster between data-center collections and rewrites DataCenterKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VCluster", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public VDataCenter VDataCenter
		{
			get
			{
				return this._VDataCenter.Entity;
			}
			set
			{
				// Reassigning the same data center does nothing. If adding to the data center's
				// collection calls back into this setter, Entity already equals value at that
				// point, so this check ends the recursion.
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						// The reference is cleared before removing from the old collection. If
						// that removal calls back here with null, the check above sees no change
						// and returns at once.
						this._VDataCenter.Entity = null;
						previousVDataCenter.VClusters.Remove(this);
					}
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						// This only adds to the collection; the new data center is not saved by
						// this step.
						value.VClusters.Add(this);
						// The key is copied from the new parent. Assigning a data center whose
						// DataCenterKey is "dc-1" stores "dc-1" here, bypassing the DataCenterKey
						// setter.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						// With no parent, the key becomes null (default(string)), so the stored
						// column no longer points at any data center.
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		private void VHostClusters_Attach(VHostCluster entity)
		{
			// Called by the EntitySet on add; routes through VHostCluster's own VCluster setter.
			entity.VCluster = this;
		}
		
		private void VHostClusters_Detach(VHostCluster entity)
		{
			// Called by the EntitySet on remove; clears the child's link back to this cluster.
			entity.VCluster = null;
		}
	}
	
	/// <summary>
	/// Row of main.vdatastore. It owns two child sets: hosts whose SwapDataStoreKey equals this
	/// DataStoreKey, and VMachineDataStore rows with the same DataStoreKey. It also keeps a
	/// foreign-key reference to one VDataCenter.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vdatastore")]
	public class VDataStore
	{
		
		private System.Nullable<bool> _accessible;
		
		private string _dataCenterKey;
		
		private string _dataStoreKey;
		
		private string _dataStoreType;
		
		private string _fstYpe;
		
		/// <summary>
		/// A NULL last_updated column reads back as a null DateTime.
		/// </summary>
		private System.Nullable<System.DateTime> _lastUpdated;
		
		private string _locationUrl;
		
		private string _dataStoreName;
		
		private System.Nullable<long> _spaceFree;
		
		private System.Nullable<long> _spaceTotal;
		
		private System.Nullable<long> _spaceUncommitted;
		
		private EntitySet<VHost> _SwapHosts;
		
		private EntitySet<VMachineDataStore> _VMachineDataStores;
		
		private EntityRef<VDataCenter> _VDataCenter;
		
		public VDataStore()
		{
			// These callbacks set VHost.SwapStore, not a property named after this class, so the
			// child side of this link is SwapStore.
			this._SwapHosts = new EntitySet<VHost>(new Action<VHost>(this.SwapHosts_Attach), new Action<VHost>(this.SwapHosts_Detach));
			// Each VMachineDataStore added here gets its VDataStore pointed at this instance.
			this._VMachineDataStores = new EntitySet<VMachineDataStore>(new Action<VMachineDataStore>(this.VMachineDataStores_Attach), new Action<VMachineDataStore>(this.VMachineDataStores_Detach));
		}
		
		/// <summary>
		/// The bit column maps to Nullable&lt;bool&gt;, so a NULL reads as null, a stored 0 as
		/// false and a stored 1 as true.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_accessible", Name="accessible", DbType="bit", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<bool> Accessible
		{
			get
			{
				return this._accessible;
			}
			set
			{
				if ((this._accessible != value))
				{
					this._accessible = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreKey", Name="datastore_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string DataStoreKey
		{
			get
			{
				return this._dataStoreKey;
			}
			set
			{
				if ((this._dataStoreKey != value))
				{
					this._dataStoreKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreType", Name="datastore_type", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string DataStoreType
		{
			get
			{
				return this._dataStoreType;
			}
			set
			{
				if ((this._dataStoreType != value))
				{
					this._dataStoreType = value;
				}
			}
		}
		
		/// <summary>
		/// The Storage string must name the field exactly, including its casing (_fstYpe). Renaming
		/// the field without editing this attribute breaks the mapping of fs_type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fstYpe", Name="fs_type", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string FSType
		{
			get
			{
				return this._fstYpe;
			}
			set
			{
				if ((this._fstYpe != value))
				{
					this._fstYpe = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastUpdated", Name="last_updated", DbType="datetime", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<System.DateTime> LastUpdated
		{
			get
			{
				return this._lastUpdated;
			}
			set
			{
				if ((this._lastUpdated != value))
				{
					this._lastUpdated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_locationUrl", Name="location_url", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string LocationURL
		{
			get
			{
				return this._locationUrl;
			}
			set
			{
				if ((this._locationUrl != value))
				{
					this._locationUrl = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataStoreName", Name="datastore_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string DataStoreName
		{
			get
			{
				return this._dataStoreName;
			}
			set
			{
				if ((this._dataStoreName != value))
				{
					this._dataStoreName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spaceFree", Name="space_free", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> SpaceFree
		{
			get
			{
				return this._spaceFree;
			}
			set
			{
				if ((this._spaceFree != value))
				{
					this._spaceFree = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spaceTotal", Name="space_total", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> SpaceTotal
		{
			get
			{
				return this._spaceTotal;
			}
			set
			{
				if ((this._spaceTotal != value))
				{
					this._spaceTotal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spaceUncommitted", Name="space_uncommitted", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public System.Nullable<long> SpaceUncommitted
		{
			get
			{
				return this._spaceUncommitted;
			}
			set
			{
				if ((this._spaceUncommitted != value))
				{
					this._spaceUncommitted = value;
				}
			}
		}
		
		/// <summary>
		/// This join matches the VHost's SwapDataStoreKey against this row's DataStoreKey, rather
		/// than two keys of the same name.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_SwapHosts", OtherKey="SwapDataStoreKey", ThisKey="DataStoreKey", Name="VDataStore_VHost")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public EntitySet<VHost> SwapHosts
		{
			get
			{
				return this._SwapHosts;
			}
			set
			{
				this._SwapHosts = value;
			}
		}
		
		/// <summary>
		/// Both sides join on DataStoreKey. Changing DataStoreKey here does not rewrite the key on
		/// children already in the set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineDataStores", OtherKey="DataStoreKey", ThisKey="DataStoreKey", Name="VDataStore_VMachineDataStore")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public EntitySet<VMachineDataStore> VMachineDataStores
		{
			get
			{
				return this._VMachineDataStores;
			}
			set
			{
				this._VMachineDataStores = value;
			}
		}
		
		/// <summary>
		/// This follows the same pattern as VCluster.VDataCenter, except it updates the data
		/// center's VDataStores collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VDataStore", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public VDataCenter VDataCenter
		{
			get
			{
				return this._VDataCenter.Entity;
			}
			set
			{
				// Skipping an unchanged reference stops any callback from the data center's
				// collection re-entering this setter without end.
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						// The old reference is cleared before Remove, so a detach callback that
						// sets this property to null finds nothing to change.
						this._VDataCenter.Entity = null;
						previousVDataCenter.VDataStores.Remove(this);
					}
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VDataStores.Add(this);
						// For a data center with DataCenterKey "dc-2", this stores "dc-2".
						// Assigning null instead leaves the key null below.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		private void SwapHosts_Attach(VHost entity)
		{
			// Called on add to SwapHosts; makes the host's SwapStore this datastore.
			entity.SwapStore = this;
		}
		
		private void SwapHosts_Detach(VHost entity)
		{
			// Called on remove from SwapHosts; leaves the host with no swap datastore.
			entity.SwapStore = null;
		}
		
		private void VMachineDataStores_Attach(VMachineDataStore entity)
		{
			// Called on add; points the VMachineDataStore row back at this datastore.
			entity.VDataStore = this;
		}
		
		private void VMachineDataStores_Detach(VMachineDataStore entity)
		{
			// Called on remove; clears that row's datastore reference.
			entity.VDataStore = null;
		}
	}
	
	/// <summary>
	/// Row of main.version_info, holding a schema name and version string as text. It has no
	/// associations and no callbacks, so its constructor has nothing to set up.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.version_info")]
	public class VersionInfo
	{
		
		private string _schemaName;
		
		private string _version;
		
		public VersionInfo()
		{
		}
		
		/// <summary>
		/// The schemaname column maps to SchemaName; both it and Version are plain text and may be
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schemaName", Name="schemaname", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string SchemaName
		{
			get
			{
				return this._schemaName;
			}
			set
			{
				if ((this._schemaName != value))
				{
					this._schemaName = value;
				}
			}
		}
		
		/// <summary>
		/// Version is stored as text, so any ordering or comparison of versions is left to the
		/// caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", Name="version", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string Version
		{
			get
			{
				return this._version;
			}
			set
			{
				if ((this._version != value))
				{
					this._version = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
