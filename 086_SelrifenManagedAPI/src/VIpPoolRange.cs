/*
 * Represents one row of main.vippool_range, which pairs one IP pool with one IP range by holding
 * both keys. Each side is reached through an EntityRef. The setter for each reference keeps the
 * parent's VIpPoolRanges set and the stored key in step with that reference. The attach and detach
 * callbacks in VIpPool and VIpRange call these same setters, so the link is updated in both
 * directions whichever side starts the change.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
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
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PoolKey
		{
			get
			{
				return this._poolKey;
			}
			set
			{
				// Assigning the key directly changes only the column value, and the VIpPool
				// reference keeps pointing at the old pool.
				if ((this._poolKey != value))
				{
					this._poolKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rangeKey", Name="range_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VIpPool VIpPool
		{
			get
			{
				return this._VIpPool.Entity;
			}
			set
			{
				// This equality check ends the round trip: when VIpPool's attach callback assigns
				// this same pool during Add, nothing more happens.
				if ((this._VIpPool.Entity != value))
				{
					if ((this._VIpPool.Entity != null))
					{
						VIpPool previousVIpPool = this._VIpPool.Entity;
						// Entity is cleared before Remove, so the detach callback's assignment of
						// null hits the equality check instead of running this branch again.
						this._VIpPool.Entity = null;
						previousVIpPool.VIpPoolRanges.Remove(this);
					}
					this._VIpPool.Entity = value;
					if ((value != null))
					{
						value.VIpPoolRanges.Add(this);
						// Example: assigning pool P whose PoolKey is "p1" sets Entity to P, adds
						// this row to P.VIpPoolRanges and sets _poolKey to "p1".
						this._poolKey = value.PoolKey;
					}
					else
					{
						// After detaching, the row no longer matches any pool by PoolKey.
						this._poolKey = default(string);
					}
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpRange", OtherKey="RangeKey", ThisKey="RangeKey", Name="VIpRange_VIpPoolRange", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VIpRange VIpRange
		{
			get
			{
				return this._VIpRange.Entity;
			}
			set
			{
				// Follows the same steps as the VIpPool setter, but works on
				// VIpRange.VIpPoolRanges and RangeKey.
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
						this._rangeKey = default(string);
					}
				}
			}
		}
	}
}
