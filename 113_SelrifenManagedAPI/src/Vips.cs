/*
 * Maps three tables to classes for DbLinq, the open-source LINQ to SQL library: IP pools, IP
 * address ranges, and a join table pairing pools with ranges. Each object reference is mirrored by
 * a key column, so the code keeps both ends of each link in step. EntitySet collections are built
 * with attach and detach callbacks that set the child's back-reference. Each reference setter
 * unlinks the row from its old parent's collection, links it into the new one, and copies the
 * parent's key into its own key field.
 */
using System.Data;
using DbLinq;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// One row of main.vippool. Rows of VIpPoolRange and VNetworkPool point to it by PoolKey, and
	/// it points to a VDataCenter by DataCenterKey.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vippool")]
	public class VIpPool
	{
		private string _poolKey;

		private string _poolName;

		private string _subnetMask;

		private string _vlAn;

		private string _dataCenterKey;

		private EntitySet<VIpPoolRange> _VIpPoolRanges;

		private EntitySet<VNetworkPool> _VNetworkPools;

		private EntityRef<VDataCenter> _VDataCenter;

		public VIpPool()
		{
			// The Add and Remove callbacks are passed in here, so adding a child to either set
			// also points that child back at this pool.
			this._VIpPoolRanges = new EntitySet<VIpPoolRange>(this.VIpPoolRanges_Attach, this.VIpPoolRanges_Detach);
			this._VNetworkPools = new EntitySet<VNetworkPool>(this.VNetworkPools_Attach, this.VNetworkPools_Detach);
		}
		
		/// <summary>
		/// CanBeNull=false makes pool_key a required column. Changing it does not re-key rows
		/// already linked through VIpPoolRanges or VNetworkPools. AutoSync.Never means the value is
		/// not read back from the database after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolKey", Name="pool_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolName", Name="pool_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string PoolName
		{
			get 
			{
				return this._poolName;
			}
			set 
			{
				if ((this._poolName != value))
				{
					this._poolName = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_subnetMask", Name="subnet_mask", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vlAn", Name="vlan", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string Vlan
		{
			get 
			{
				return this._vlAn;
			}
			set 
			{
				if ((this._vlAn != value))
				{
					this._vlAn = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		/// <summary>
		/// Join rows are matched to this pool when their PoolKey equals this pool's PoolKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPoolRanges", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VIpPoolRange")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VIpPoolRange> VIpPoolRanges
		{
			get 
			{
				return this._VIpPoolRanges;
			}
			// Assigning replaces the whole set. The attach and detach callbacks wired in the
			// constructor belong only to the set the constructor created.
			set 
			{
				this._VIpPoolRanges = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetworkPools", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VNetworkPool")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VNetworkPool> VNetworkPools
		{
			get 
			{
				return this._VNetworkPools;
			}
			set 
			{
				this._VNetworkPools = value;
			}
		}
		
		/// <summary>
		/// The foreign-key side of the data-center link. DataCenterKey is kept equal to the
		/// referenced VDataCenter's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpPool", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VDataCenter VDataCenter
		{
			get 
			{
				return this._VDataCenter.Entity;
			}
			set 
			{
				// The equality check stops the setter when the value is unchanged, so a callback
				// that sets this property again ends here.
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						// The reference is cleared before Remove runs, so a write-back to this
						// property during Remove finds it already null and returns at the check
						// above.
						this._VDataCenter.Entity = null;
						previousVDataCenter.VIpPools.Remove(this);
					}
					// The new reference is stored before Add, so a write-back during Add sees the
					// value it was given and stops at the equality check.
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VIpPools.Add(this);
						// The key field is written directly rather than through the DataCenterKey
						// property. Setting the reference to null clears the key to null.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Runs when a join row is added to VIpPoolRanges. It routes through VIpPoolRange.VIpPool,
		/// which also copies this PoolKey into the row.
		/// </summary>
		private void VIpPoolRanges_Attach(VIpPoolRange entity)
		{
			entity.VIpPool = this;
		}
		
		/// <summary>
		/// Runs on Remove. Setting the row's VIpPool to null also clears its PoolKey field.
		/// </summary>
		private void VIpPoolRanges_Detach(VIpPoolRange entity)
		{
			entity.VIpPool = null;
		}
		
		/// <summary>
		/// Same as the range callback, but for VNetworkPools.
		/// </summary>
		private void VNetworkPools_Attach(VNetworkPool entity)
		{
			entity.VIpPool = this;
		}
		
		private void VNetworkPools_Detach(VNetworkPool entity)
		{
			entity.VIpPool = null;
		}
	}
	
	/// <summary>
	/// One row of main.viprange, a named span from StartAddress to EndAddress. It belongs to a data
	/// center and is linked to pools through VIpPoolRange rows keyed by RangeKey.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.viprange")]
	public class VIpRange
	{
		private string _endAddress;

		private string _rangeKey;

		private string _rangeName;

		private string _startAddress;

		private string _dataCenterKey;

		private EntitySet<VIpPoolRange> _VIpPoolRanges;

		private EntityRef<VDataCenter> _VDataCenter;

		public VIpRange()
		{
			// VIpRange wires only one child collection, the join rows, to callbacks.
			this._VIpPoolRanges = new EntitySet<VIpPoolRange>(this.VIpPoolRanges_Attach, this.VIpPoolRanges_Detach);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_endAddress", Name="end_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string EndAddress
		{
			get 
			{
				return this._endAddress;
			}
			set 
			{
				if ((this._endAddress != value))
				{
					this._endAddress = value;
				}
			}
		}

		/// <summary>
		/// range_key is the required key that join rows match against. Like PoolKey, changing it
		/// does not update rows already linked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rangeKey", Name="range_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string RangeKey
		{
			get 
			{
				return this._rangeKey;
			}
			set 
			{
				if ((this._rangeKey != value))
				{
					this._rangeKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rangeName", Name="range_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string RangeName
		{
			get 
			{
				return this._rangeName;
			}
			set 
			{
				if ((this._rangeName != value))
				{
					this._rangeName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startAddress", Name="start_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string StartAddress
		{
			get 
			{
				return this._startAddress;
			}
			set 
			{
				if ((this._startAddress != value))
				{
					this._startAddress = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPoolRanges", OtherKey="RangeKey", ThisKey="RangeKey", Name="VIpRange_VIpPoolRange")]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<VIpPoolRange> VIpPoolRanges
		{
			get 
			{
				return this._VIpPoolRanges;
			}
			set 
			{
				this._VIpPoolRanges = value;
			}
		}
		
		/// <summary>
		/// Works the same way as VIpPool.VDataCenter, but adds and removes this range in the data
		/// center's VIpRanges collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpRange", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VDataCenter VDataCenter
		{
			get 
			{
				return this._VDataCenter.Entity;
			}
			set 
			{
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						this._VDataCenter.Entity = null;
						previousVDataCenter.VIpRanges.Remove(this);
					}
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VIpRanges.Add(this);
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Points the added join row at this range. The row's RangeKey is then copied from this
		/// range.
		/// </summary>
		private void VIpPoolRanges_Attach(VIpPoolRange entity)
		{
			entity.VIpRange = this;
		}
		
		private void VIpPoolRanges_Detach(VIpPoolRange entity)
		{
			entity.VIpRange = null;
		}
	}
	
	/// <summary>
	/// One row of main.vippool_range, linking one pool to one range. Both keys are required. Each
	/// row sits in two EntitySets, one on its pool and one on its range.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vippool_range")]
	public class VIpPoolRange
	{
		private string _poolKey;

		private string _rangeKey;
		
		private EntityRef<VIpPool> _VIpPool;

		private EntityRef<VIpRange> _VIpRange;
		
		public VIpPoolRange()
		{
		}
		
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rangeKey", Name="range_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string RangeKey
		{
			get 
			{
				return this._rangeKey;
			}
			set 
			{
				if ((this._rangeKey != value))
				{
					this._rangeKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPool", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VIpPoolRange", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VIpPool VIpPool
		{
			get 
			{
				return this._VIpPool.Entity;
			}
			set 
			{
				// For example, moving row r from pool A to pool B: A differs from B, so r's
				// reference is set to null and A.VIpPoolRanges.Remove(r) runs. Its detach sets
				// r.VIpPool to null, which is already null, so nothing happens. The reference is
				// then set to B, and B.VIpPoolRanges.Add(r) runs. Its attach sets r.VIpPool to B,
				// which it already is, so nothing happens. Finally r's PoolKey becomes B.PoolKey.
				if ((this._VIpPool.Entity != value))
				{
					if ((this._VIpPool.Entity != null))
					{
						VIpPool previousVIpPool = this._VIpPool.Entity;
						this._VIpPool.Entity = null;
						previousVIpPool.VIpPoolRanges.Remove(this);
					}
					this._VIpPool.Entity = value;
					if ((value != null))
					{
						value.VIpPoolRanges.Add(this);
						// Copying the key keeps the pool_key column equal to the linked pool, so
						// the row stores the same link as the reference.
						this._poolKey = value.PoolKey;
					}
					else
					{
						this._poolKey = default(string);
					}
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpRange", OtherKey="RangeKey", ThisKey="RangeKey", Name="VIpRange_VIpPoolRange", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode]
		public VIpRange VIpRange
		{
			get 
			{
				return this._VIpRange.Entity;
			}
			set 
			{
				// Works the same way as the VIpPool setter above, with VIpRange.VIpPoolRanges and
				// RangeKey in their place.
				if ((this._VIpRange.Entity != value))
				{
					if ((this._VIpRange.Entity != null))
					{
						VIpRange previousVIpRange = this._VIpRange.Entity;
						this._VIpRange.Entity = null;
						previousVIpRange.VIpPoolRanges.Remove(this);
					}
					this._VIpRange.Entity = value;
					if ((value != null))
					{
						value.VIpPoolRanges.Add(this);
						this._rangeKey = value.RangeKey;
					}
					else
					{
						// Unlinking from a range leaves RangeKey null, even though the column is
						// mapped with CanBeNull=false.
						this._rangeKey = default(string);
					}
				}
			}
		}
	}
}
