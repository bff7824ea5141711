/*
 * Maps rows of main.vperfcounterinstance to objects, each one instance of a counter. An instance
 * is identified by instance_key, tied to its counter by counter_key and to a monitored entity by
 * entity_key text. It sits in the middle of a three-level chain: a VPerfCounter owns these
 * instances, and each instance owns an EntitySet of VPerfStats samples matched on instance_key.
 * Both links are kept two-way by pairing a reference setter with EntitySet attach and detach
 * callbacks.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vperfcounterinstance")]
	public class VPerfCounterInstance
	{
		
		private long _instanceKey;
		
		private long _counterKey;
		
		private string _entityKey;
		
		private string _instanceName;
		
		/// <summary>
		/// Built in the constructor with this class's callbacks; the VPerfStats property setter can
		/// replace it.
		/// </summary>
		private EntitySet<VPerfStats> _VPerfStats;
		
		private EntityRef<VPerfCounter> _VPerfCounter;

		public VPerfCounterInstance()
		{
			this._VPerfStats = new EntitySet<VPerfStats>(new Action<VPerfStats>(this.VPerfStats_Attach), new Action<VPerfStats>(this.VPerfStats_Detach));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_counterKey", Name="counter_key", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long CounterKey
		{
			get
			{
				return this._counterKey;
			}
			set
			{
				if ((this._counterKey != value))
				{
					this._counterKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entityKey", Name="entity_key", DbType="text", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string EntityKey
		{
			get
			{
				return this._entityKey;
			}
			set
			{
				if ((this._entityKey != value))
				{
					this._entityKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_instanceName", Name="instance_name", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string InstanceName
		{
			get
			{
				return this._instanceName;
			}
			set
			{
				if ((this._instanceName != value))
				{
					this._instanceName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VPerfStats", OtherKey="InstanceKey", ThisKey="InstanceKey", Name="VPerfCounterInstance_VPerfStats")]
		[DebuggerNonUserCode()]
		public EntitySet<VPerfStats> VPerfStats
		{
			get
			{
				return this._VPerfStats;
			}
			set
			{
				this._VPerfStats = value;
			}
		}
		
		/// <summary>
		/// Example: an instance under counter 5 is assigned counter 8. The reference is cleared and
		/// the instance removed from counter 5's set, then counter 8 is stored and the instance
		/// added to counter 8's set. That set's attach hook sets this property to counter 8 again,
		/// which returns at the first check, and counter_key becomes 8. Assigning null sets
		/// counter_key to 0, which the CanBeNull=false column stores instead of NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VPerfCounter", OtherKey="CounterKey", ThisKey="CounterKey", Name="VPerfCounter_VPerfCounterInstance", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public VPerfCounter VPerfCounter
		{
			get
			{
				return this._VPerfCounter.Entity;
			}
			set
			{
				if ((this._VPerfCounter.Entity != value))
				{
					if ((this._VPerfCounter.Entity != null))
					{
						global::Selrifen.ManagedAPI.VPerfCounter previousVPerfCounter = this._VPerfCounter.Entity;
						this._VPerfCounter.Entity = null;
						previousVPerfCounter.VPerfCounterInstance.Remove(this);
					}
					this._VPerfCounter.Entity = value;
					if ((value != null))
					{
						value.VPerfCounterInstance.Add(this);
						this._counterKey = value.CounterKey;
					}
					else
					{
						this._counterKey = default(long);
					}
				}
			}
		}

		/// <summary>
		/// Adding a sample to VPerfStats points it at this instance, and its setter copies
		/// InstanceKey into the sample's instance_key.
		/// </summary>
		private void VPerfStats_Attach(VPerfStats entity)
		{
			entity.VPerfCounterInstance = this;
		}
				
		private void VPerfStats_Detach(VPerfStats entity)
		{
			entity.VPerfCounterInstance = null;
		}
	}
}
