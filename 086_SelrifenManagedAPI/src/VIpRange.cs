/*
 * Maps rows of main.viprange, each a named span from StartAddress to EndAddress stored as text,
 * linked to a data center by DataCenterKey. Its VIpPoolRanges set holds the join rows that link
 * this range to pools, matched on RangeKey. The constructor registers callbacks so that adding or
 * removing a join row updates that row's VIpRange reference and key. The VDataCenter setter keeps
 * the data center's VIpRanges set and the stored key in step. It uses the same order as the other
 * reference setters: clear, then remove, then set, then add.
 */
using System;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.viprange")]
	public class VIpRange
	{
		/// <summary>
		/// Both addresses are plain text: nothing parses them or checks that the end address comes
		/// at or after the start.
		/// </summary>
		private string _endAddress;
		
		/// <summary>
		/// Join rows are matched against this key through their RangeKey, and the column is mapped
		/// as non-null.
		/// </summary>
		private string _rangeKey;
		
		private string _rangeName;
		
		private string _startAddress;
		
		/// <summary>
		/// The VDataCenter setter writes this field, but assigning DataCenterKey directly leaves
		/// the loaded data center reference as it was.
		/// </summary>
		private string _dataCenterKey;
		
		private EntitySet<VIpPoolRange> _VIpPoolRanges;
		
		private EntityRef<VDataCenter> _VDataCenter;
		
		public VIpRange()
		{
			// These callbacks make adding a join row to this set also point that row back at this
			// range.
			this._VIpPoolRanges = new EntitySet<VIpPoolRange>(new Action<VIpPoolRange>(this.VIpPoolRanges_Attach), new Action<VIpPoolRange>(this.VIpPoolRanges_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_endAddress", Name="end_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rangeName", Name="range_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		/// <summary>
		/// The association and the join row's foreign key both use RangeKey, so the rows loaded
		/// here are those whose range_key equals this range's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VIpPoolRanges", OtherKey="RangeKey", ThisKey="RangeKey", Name="VIpRange_VIpPoolRange")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDataCenter", OtherKey="DataCenterKey", ThisKey="DataCenterKey", Name="VDataCenter_VIpRange", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VDataCenter VDataCenter
		{
			get
			{
				return this._VDataCenter.Entity;
			}
			set
			{
				// Assigning the same data center again does nothing, which stops the round trip
				// through the data center's set.
				if ((this._VDataCenter.Entity != value))
				{
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						// Entity is cleared first, so any call back into this setter with null
						// during the removal finds nothing to do.
						this._VDataCenter.Entity = null;
						previousVDataCenter.VIpRanges.Remove(this);
					}
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VIpRanges.Add(this);
						// Example: assigning data center D with key "d1" adds this range to
						// D.VIpRanges and sets _dataCenterKey to "d1". Assigning null afterwards
						// clears both the reference and the key.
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
			// Goes through VIpPoolRange's VIpRange setter, which drops the row from any previous
			// range's set and copies this RangeKey into the row.
			entity.VIpRange = this;
		}
		
		private void VIpPoolRanges_Detach(VIpPoolRange entity)
		{
			// Clears the row's VIpRange reference and, through its setter, sets its RangeKey to
			// null.
			entity.VIpRange = null;
		}
	}
}
