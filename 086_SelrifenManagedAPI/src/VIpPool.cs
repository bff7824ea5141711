/*
 * Maps rows of the main.vippool table to objects and keeps their links to IP ranges, network pools
 * and a data center consistent in memory. Scalar properties hold the text columns directly. The
 * two EntitySets hold child rows joined on PoolKey, and the EntityRef holds the parent data center
 * joined on DataCenterKey. The constructor registers attach and detach callbacks, so adding a
 * child to a set points the child back at this pool. The VDataCenter setter updates both sides of
 * the link and copies the key.
 */
using System;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vippool")]
	public class VIpPool
	{
		/// <summary>
		/// Child rows in both sets are matched against this key, and the column is mapped as
		/// non-null.
		/// </summary>
		private string _poolKey;
		
		private string _poolName;
		
		private string _subnetMask;
		
		private string _vlAn;
		
		/// <summary>
		/// The VDataCenter setter overwrites this field, but assigning DataCenterKey directly
		/// leaves the loaded data center reference unchanged.
		/// </summary>
		private string _dataCenterKey;
		
		private EntitySet<VIpPoolRange> _VIpPoolRanges;
		
		private EntitySet<VNetworkPool> _VNetworkPools;
		
		private EntityRef<VDataCenter> _VDataCenter;
		
		public VIpPool()
		{
			// Without these callbacks, adding a range through VIpPoolRanges would leave the
			// range's own VIpPool reference and PoolKey unset.
			this._VIpPoolRanges = new EntitySet<VIpPoolRange>(new Action<VIpPoolRange>(this.VIpPoolRanges_Attach), new Action<VIpPoolRange>(this.VIpPoolRanges_Detach));
			this._VNetworkPools = new EntitySet<VNetworkPool>(new Action<VNetworkPool>(this.VNetworkPools_Attach), new Action<VNetworkPool>(this.VNetworkPools_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolKey", Name="pool_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PoolKey
		{
			get
			{
				return this._poolKey;
			}
			set
			{
				// The field is assigned only when the value differs, and no change event is raised
				// either way.
				if ((this._poolKey != value))
				{
					this._poolKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poolName", Name="pool_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vlAn", Name="vlan", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPoolRanges", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VIpPoolRange")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VNetworkPools", OtherKey="PoolKey", ThisKey="PoolKey", Name="VIpPool_VNetworkPool")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpPool", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
					// Clearing Entity before Remove means that any call back into this setter with
					// null finds nothing to do and returns.
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						this._VDataCenter.Entity = null;
						previousVDataCenter.VIpPools.Remove(this);
					}
					// Entity is stored before Add, so any call back into this setter with the same
					// value stops at the equality check.
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VIpPools.Add(this);
						// Example: moving a pool from data center A to data center B removes it
						// from A.VIpPools, adds it to B.VIpPools and changes _dataCenterKey from
						// A's key to B's.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						this._dataCenterKey = default(string);
					}
				}
			}
		}
		
		private void VIpPoolRanges_Attach(VIpPoolRange entity)
		{
			// Called when a range is added to this pool's set. The range's VIpPool setter detaches
			// it from any previous pool and copies this PoolKey into it.
			entity.VIpPool = this;
		}
		
		private void VIpPoolRanges_Detach(VIpPoolRange entity)
		{
			// Through the range's setter, this also clears the range's PoolKey to null.
			entity.VIpPool = null;
		}
		
		private void VNetworkPools_Attach(VNetworkPool entity)
		{
			// Points the network pool back at this pool through its VIpPool property.
			entity.VIpPool = this;
		}
		
		private void VNetworkPools_Detach(VNetworkPool entity)
		{
			entity.VIpPool = null;
		}
	}
}
