/*
 * Maps rows of main.vperfcounter to objects describing one performance counter: its key, the
 * owning vmanager_key, group and counter names, a stat level, rollup and stats type numbers, and a
 * unit. This class is the parent side of an association, owning an EntitySet of
 * VPerfCounterInstance rows matched on counter_key. The set is built in the constructor with
 * attach and detach callbacks that set or clear each instance's VPerfCounter property. That
 * property in turn keeps the instance's counter_key and its membership in this set in step.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.Diagnostics;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vperfcounter")]
	public class VPerfCounter
	{
		
		/// <summary>
		/// Non-nullable and declared CanBeNull=false, so a fresh object holds 0 until a value is
		/// assigned or loaded; instances are matched on this value.
		/// </summary>
		private long _counterKey;
		
		private string _vmanagerKey;
		
		private string _groupName;
		
		private long _statLevel;
		
		private string _counterName;
		
		private long _rollupType;
		
		private long _statsType;
		
		private string _unit;
		
		/// <summary>
		/// Created once per object in the constructor; the VPerfCounterInstance property setter can
		/// replace it.
		/// </summary>
		private EntitySet<VPerfCounterInstance> _VPerfCounterInstance;

		public VPerfCounter()
		{
			// The callbacks are wired here, before any instance can be added, because they are
			// what sets each added instance's back reference.
			this._VPerfCounterInstance = new EntitySet<VPerfCounterInstance>(new Action<VPerfCounterInstance>(this.VPerfCounterInstance_Attach), new Action<VPerfCounterInstance>(this.VPerfCounterInstance_Detach));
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupName", Name="group_name", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string GroupName
		{
			get
			{
				return this._groupName;
			}
			set
			{
				if ((this._groupName != value))
				{
					this._groupName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_statLevel", Name="stat_level", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long StatLevel
		{
			get
			{
				return this._statLevel;
			}
			set
			{
				if ((this._statLevel != value))
				{
					this._statLevel = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_counterName", Name="counter_name", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string CounterName
		{
			get
			{
				return this._counterName;
			}
			set
			{
				if ((this._counterName != value))
				{
					this._counterName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rollupType", Name="rollup_type", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long RollupType
		{
			get
			{
				return this._rollupType;
			}
			set
			{
				if ((this._rollupType != value))
				{
					this._rollupType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_statsType", Name="stats_type", DbType="integer", AutoSync=AutoSync.OnInsert, IsPrimaryKey=false, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public long StatsType
		{
			get
			{
				return this._statsType;
			}
			set
			{
				if ((this._statsType != value))
				{
					this._statsType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_unit", Name="unit", DbType="text", AutoSync=AutoSync.OnInsert)]
		[DebuggerNonUserCode()]
		public string Unit
		{
			get
			{
				return this._unit;
			}
			set
			{
				if ((this._unit != value))
				{
					this._unit = value;
				}
			}
		}
		
		/// <summary>
		/// Assigning replaces the whole set, so the attach and detach hooks in use afterwards are
		/// those the assigned set was built with, not the two methods below.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VPerfCounterInstance", OtherKey="CounterKey", ThisKey="CounterKey", Name="VPerfCounter_VPerfCounterInstance")]
		[DebuggerNonUserCode()]
		public EntitySet<VPerfCounterInstance> VPerfCounterInstance
		{
			get
			{
				return this._VPerfCounterInstance;
			}
			set
			{
				this._VPerfCounterInstance = value;
			}
		}

		/// <summary>
		/// Runs when an instance is added to the set; setting its VPerfCounter copies this
		/// counter's CounterKey into the instance. Because the instance's setter stores the
		/// reference before calling Add, a call that arrives here from that setter finds the
		/// reference already equal and stops.
		/// </summary>
		private void VPerfCounterInstance_Attach(VPerfCounterInstance entity)
		{
			entity.VPerfCounter = this;
		}
				
		/// <summary>
		/// Runs when an instance is removed from the set; if the instance's reference is not
		/// already null, its setter clears it and resets its counter_key to 0.
		/// </summary>
		private void VPerfCounterInstance_Detach(VPerfCounterInstance entity)
		{
			entity.VPerfCounter = null;
		}
	}
}
