/*
 * Maps rows of the main.vdatastore table to objects through DbLinq attributes. It has one plain
 * property per column, a link to the owning data center, and two collections: hosts whose swap
 * store is this datastore, and per-machine datastore rows. The VDataCenter setter updates both the
 * data center link and DataCenterKey, and also updates the center's VDataStores collection.
 * Callbacks wired in the constructor set each row's back-reference to this datastore when the row
 * is added to a collection, and clear it when the row is removed.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
	[Table(Name = "main.vdatastore")]
	public class VDataStore
	{
		/// <summary>
		/// A bit column mapped to bool?, so a NULL value stays distinct from false.
		/// </summary>
		private bool? _accessible;

		private string _dataCenterKey;

		private string _dataStoreKey;

		private string _dataStoreType;

		private string _fstYpe;

		/// <summary>
		/// Nullable because the datetime column may be NULL; like every column here it is never
		/// refreshed from the database after a save.
		/// </summary>
		private DateTime? _lastUpdated;

		private string _locationUrl;

		private string _dataStoreName;

		private long? _spaceFree;

		private long? _spaceTotal;

		private long? _spaceUncommitted;

		/// <summary>
		/// Holds the VHost rows whose SwapDataStoreKey equals this DataStoreKey; the join uses a
		/// column other than the host's own key.
		/// </summary>
		private EntitySet<VHost> _SwapHosts;

		/// <summary>
		/// Holds the VMachineDataStore rows that share this DataStoreKey.
		/// </summary>
		private EntitySet<VMachineDataStore> _VMachineDataStores;

		private EntityRef<VDataCenter> _VDataCenter;

		[Column(Storage = "_accessible", Name = "accessible", DbType = "bit", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public bool? Accessible
		{
			get
			{
				return _accessible;
			}
			set
			{
				if ((_accessible != value))
				{
					_accessible = value;
				}
			}
		}

		[Column(Storage = "_dataCenterKey", Name = "datacenter_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DataCenterKey
		{
			get
			{
				return _dataCenterKey;
			}
			// Changing the key alone does not move the datastore to another data center; the
			// _VDataCenter reference is left untouched.
			set
			{
				if ((_dataCenterKey != value))
				{
					_dataCenterKey = value;
				}
			}
		}

		[Column(Storage = "_dataStoreKey", Name = "datastore_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DataStoreKey
		{
			get
			{
				return _dataStoreKey;
			}
			set
			{
				if ((_dataStoreKey != value))
				{
					_dataStoreKey = value;
				}
			}
		}

		[Column(Storage = "_dataStoreType", Name = "datastore_type", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DataStoreType
		{
			get
			{
				return _dataStoreType;
			}
			set
			{
				if ((_dataStoreType != value))
				{
					_dataStoreType = value;
				}
			}
		}

		[Column(Storage = "_fstYpe", Name = "fs_type", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string FSType
		{
			get
			{
				return _fstYpe;
			}
			set
			{
				if ((_fstYpe != value))
				{
					_fstYpe = value;
				}
			}
		}

		[Column(Storage = "_lastUpdated", Name = "last_updated", DbType = "datetime", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public DateTime? LastUpdated
		{
			get
			{
				return _lastUpdated;
			}
			set
			{
				if ((_lastUpdated != value))
				{
					_lastUpdated = value;
				}
			}
		}

		[Column(Storage = "_locationUrl", Name = "location_url", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string LocationURL
		{
			get
			{
				return _locationUrl;
			}
			set
			{
				if ((_locationUrl != value))
				{
					_locationUrl = value;
				}
			}
		}

		[Column(Storage = "_dataStoreName", Name = "datastore_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DataStoreName
		{
			get
			{
				return _dataStoreName;
			}
			set
			{
				if ((_dataStoreName != value))
				{
					_dataStoreName = value;
				}
			}
		}

		[Column(Storage = "_spaceFree", Name = "space_free", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? SpaceFree
		{
			get
			{
				return _spaceFree;
			}
			set
			{
				if ((_spaceFree != value))
				{
					_spaceFree = value;
				}
			}
		}

		[Column(Storage = "_spaceTotal", Name = "space_total", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? SpaceTotal
		{
			get
			{
				return _spaceTotal;
			}
			set
			{
				if ((_spaceTotal != value))
				{
					_spaceTotal = value;
				}
			}
		}

		[Column(Storage = "_spaceUncommitted", Name = "space_uncommitted", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? SpaceUncommitted
		{
			get
			{
				return _spaceUncommitted;
			}
			set
			{
				if ((_spaceUncommitted != value))
				{
					_spaceUncommitted = value;
				}
			}
		}

		[Association(Storage = "_SwapHosts", OtherKey = "SwapDataStoreKey", ThisKey = "DataStoreKey", Name = "VDataStore_VHost")]
		[DebuggerNonUserCode]
		public EntitySet<VHost> SwapHosts
		{
			get
			{
				return _SwapHosts;
			}
			// Swapping in another set bypasses the SwapHosts_Attach and SwapHosts_Detach callbacks
			// wired in the constructor.
			set
			{
				_SwapHosts = value;
			}
		}

		[Association(Storage = "_VMachineDataStores", OtherKey = "DataStoreKey", ThisKey = "DataStoreKey", Name = "VDataStore_VMachineDataStore")]
		[DebuggerNonUserCode]
		public EntitySet<VMachineDataStore> VMachineDataStores
		{
			get
			{
				return _VMachineDataStores;
			}
			set
			{
				_VMachineDataStores = value;
			}
		}

		[Association(Storage = "_VDataCenter", OtherKey = "DataCenterKey", ThisKey = "DataCenterKey", Name = "VDataCenter_VDataStore", IsForeignKey = true)]
		[DebuggerNonUserCode]
		public VDataCenter VDataCenter
		{
			get
			{
				return _VDataCenter.Entity;
			}
			set
			{
				// Reference comparison; assigning the current center again does nothing, so this
				// datastore is never added to the same VDataStores twice.
				if (((object)_VDataCenter.Entity != (object)value))
				{
					if ((_VDataCenter.Entity != null))
					{
						VDataCenter entity = _VDataCenter.Entity;
						// Cleared first, so a nested assignment of null made while the old center
						// removes this datastore finds the link already empty and stops at the
						// check above.
						_VDataCenter.Entity = null;
						entity.VDataStores.Remove(this);
					}
					_VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VDataStores.Add(this);
						// Keeps the foreign key equal to the new center's DataCenterKey; assigning
						// null instead sets it to null.
						_dataCenterKey = value.DataCenterKey;
					}
					else
					{
						_dataCenterKey = null;
					}
				}
			}
		}

		public VDataStore()
		{
			// Each collection gets an add callback and a remove callback, which keep the member
			// rows' back-references pointing at this datastore.
			_SwapHosts = new EntitySet<VHost>(new Action<VHost>(SwapHosts_Attach), new Action<VHost>(SwapHosts_Detach));
			_VMachineDataStores = new EntitySet<VMachineDataStore>(new Action<VMachineDataStore>(VMachineDataStores_Attach), new Action<VMachineDataStore>(VMachineDataStores_Detach));
		}

		private void SwapHosts_Attach(VHost entity)
		{
			// A host added to SwapHosts gets its SwapStore set to this datastore; removal resets
			// it to null.
			entity.SwapStore = this;
		}

		private void SwapHosts_Detach(VHost entity)
		{
			entity.SwapStore = null;
		}

		private void VMachineDataStores_Attach(VMachineDataStore entity)
		{
			// Sets the back-reference on a row added to VMachineDataStores.
			entity.VDataStore = this;
		}

		private void VMachineDataStores_Detach(VMachineDataStore entity)
		{
			entity.VDataStore = null;
		}
	}
}
