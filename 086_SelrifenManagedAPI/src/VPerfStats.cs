/*
 * Maps rows of main.vperfstats to objects, each one sample holding an integer value and the time
 * it was taken for a single counter instance. Neither the value nor the time is nullable, so unset
 * fields hold 0 and DateTime.MinValue. The VPerfCounterInstance property links the sample to its
 * instance, keeping instance_key and the instance's VPerfStats set in step.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.Diagnostics;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vperfstats")]
	public class VPerfStats
	{
		
		private long _instanceKey;
		
		private long _statValue;
		
		/// <summary>
		/// Non-nullable DateTime mapped to a datetime column declared CanBeNull=false.
		/// </summary>
		private System.DateTime _statTime;
		
		private EntityRef<VPerfCounterInstance> _VPerfCounterInstance;

		public VPerfStats()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_instanceKey", Name="instance_key", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long InstanceKey
		{
			get
			{
				return this._instanceKey;
			}
			set
			{
				if ((this._instanceKey != value))
				{
					this._instanceKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_statValue", Name="stat_value", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long StatValue
		{
			get
			{
				return this._statValue;
			}
			set
			{
				if ((this._statValue != value))
				{
					this._statValue = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_statTime", Name="stat_time", DbType="datetime", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public System.DateTime StatTime
		{
			get
			{
				return this._statTime;
			}
			set
			{
				if ((this._statTime != value))
				{
					this._statTime = value;
				}
			}
		}
		
		/// <summary>
		/// Example: moving a sample from instance 7 to instance 9 removes it from 7's set, stores
		/// 9, adds it to 9's set and sets instance_key to 9. The nested call from 9's attach hook
		/// finds the reference already equal and does nothing. Assigning null sets instance_key to
		/// 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VPerfCounterInstance", OtherKey="InstanceKey", ThisKey="InstanceKey", Name="VPerfCounterInstance_VPerfStats", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public VPerfCounterInstance VPerfCounterInstance
		{
			get
			{
				return this._VPerfCounterInstance.Entity;
			}
			set
			{
				if ((this._VPerfCounterInstance.Entity != value))
				{
					if ((this._VPerfCounterInstance.Entity != null))
					{
						global::Selrifen.ManagedAPI.VPerfCounterInstance previousVPerfCounterInstance = this._VPerfCounterInstance.Entity;
						this._VPerfCounterInstance.Entity = null;
						previousVPerfCounterInstance.VPerfStats.Remove(this);
					}
					this._VPerfCounterInstance.Entity = value;
					if ((value != null))
					{
						value.VPerfStats.Add(this);
						this._instanceKey = value.InstanceKey;
					}
					else
					{
						this._instanceKey = default(long);
					}
				}
			}
		}
	}
}
