/*
 * Maps each row of the main.tsm_policy_client_schedules table onto a plain LINQ to SQL entity with
 * one property per column. Text columns become strings and integer columns become Nullable<long>,
 * so a database NULL reads back as null rather than as a number. Each Column attribute names its
 * backing field through Storage, so a DataContext loading rows writes straight into the fields,
 * and the setters run only when application code assigns values. The class raises no change
 * notifications, and no column is marked as a primary key.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	/// <summary>
	/// With no IsPrimaryKey column, LINQ to SQL gives these entities no identity. A DataContext can
	/// read the table through them but will not track changes to them or submit inserts, updates or
	/// deletes.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.tsm_policy_client_schedules")]
	public class TsmPolicyClientSchedules
	{

        /// <summary>
        /// Backing field names must match the Storage strings in the Column attributes exactly;
        /// renaming one without updating its Storage value breaks the mapping when the DataContext
        /// builds its model.
        /// </summary>
        private string _action;

		private string _chGAdMiN;

		/// <summary>
		/// Nullable so that a NULL in the chg_time integer column loads as null instead of being
		/// forced into a long.
		/// </summary>
		private Nullable<long> _chGTime;

		private string _dayOfMonth;

		private string _dayOfWeek;

		private string _description;

		private string _domainName;

		private Nullable<long> _duration;

		private string _duruNits;

		private string _enHmOnth;

		private string _expiration;

		private string _objects;

		private string _options;

		private Nullable<long> _period;

		private string _perUnits;

		private Nullable<long> _priority;

		private string _profile;

		private string _schEDsTyle;

		private string _scheduleName;

		private Nullable<long> _startDateTime;

		private string _weekOfMonth;

		/// <summary>
		/// LINQ to SQL needs a parameterless constructor to create an instance before filling its
		/// fields from a row.
		/// </summary>
		public TsmPolicyClientSchedules()
		{
		}

		/// <summary>
		/// AutoSync.Never means the value is never re-read from the database after an insert or
		/// update, so the object keeps whatever it holds. DebuggerNonUserCode lets the debugger
		/// step over these accessors when only user code is shown.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_action", DbType="text", CanBeNull=true, Name="action", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Action
		{
			get
			{
				return this._action;
			}
			set
			{
				// The guard skips the write when the value is equal. Strings are compared by
				// value, and with no notification events here, setting Action to the same text
				// twice has no observable effect.
				if ((this._action != value))
				{
					this._action = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chGAdMiN", DbType="text", CanBeNull=true, Name="chg_admin", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CHgAdMIn
		{
			get
			{
				return this._chGAdMiN;
			}
			set
			{
				if ((this._chGAdMiN != value))
				{
					this._chGAdMiN = value;
				}
			}
		}
		
		/// <summary>
		/// Integer columns map to Nullable&lt;long&gt;. The lifted != treats null against null as
		/// equal and null against any number as unequal, so assigning null over null skips the
		/// write, while going from 5 to null performs it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chGTime", DbType="integer", CanBeNull=true, Name="chg_time", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> CHgTime
		{
			get
			{
				return this._chGTime;
			}
			set
			{
				if ((this._chGTime != value))
				{
					this._chGTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfMonth", DbType="text", CanBeNull=true, Name="dayofmonth", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DayOfMonth
		{
			get
			{
				return this._dayOfMonth;
			}
			set
			{
				if ((this._dayOfMonth != value))
				{
					this._dayOfMonth = value;
				}
			}
		}
		
		/// <summary>
		/// This property shares its name with System.DayOfWeek, which the file imports; inside the
		/// class the simple name resolves to this string property first.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", DbType="text", CanBeNull=true, Name="dayofweek", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DayOfWeek
		{
			get
			{
				return this._dayOfWeek;
			}
			set
			{
				if ((this._dayOfWeek != value))
				{
					this._dayOfWeek = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="text", CanBeNull=true, Name="description", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this._description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_domainName", DbType="text", CanBeNull=true, Name="domain_name", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DomainName
		{
			get
			{
				return this._domainName;
			}
			set
			{
				if ((this._domainName != value))
				{
					this._domainName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duration", DbType="integer", CanBeNull=true, Name="duration", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				if ((this._duration != value))
				{
					this._duration = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duruNits", DbType="text", CanBeNull=true, Name="durunits", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DurUnits
		{
			get
			{
				return this._duruNits;
			}
			set
			{
				if ((this._duruNits != value))
				{
					this._duruNits = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enHmOnth", DbType="text", CanBeNull=true, Name="enh_month", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string EnhMonth
		{
			get
			{
				return this._enHmOnth;
			}
			set
			{
				if ((this._enHmOnth != value))
				{
					this._enHmOnth = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expiration", DbType="text", CanBeNull=true, Name="expiration", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Expiration
		{
			get
			{
				return this._expiration;
			}
			set
			{
				if ((this._expiration != value))
				{
					this._expiration = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_objects", DbType="text", CanBeNull=true, Name="objects", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Objects
		{
			get
			{
				return this._objects;
			}
			set
			{
				if ((this._objects != value))
				{
					this._objects = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_options", DbType="text", CanBeNull=true, Name="options", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Options
		{
			get
			{
				return this._options;
			}
			set
			{
				if ((this._options != value))
				{
					this._options = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_period", DbType="integer", CanBeNull=true, Name="period", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> Period
		{
			get
			{
				return this._period;
			}
			set
			{
				if ((this._period != value))
				{
					this._period = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_perUnits", DbType="text", CanBeNull=true, Name="perunits", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PerUnits
		{
			get
			{
				return this._perUnits;
			}
			set
			{
				if ((this._perUnits != value))
				{
					this._perUnits = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priority", DbType="integer", CanBeNull=true, Name="priority", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> Priority
		{
			get
			{
				return this._priority;
			}
			set
			{
				if ((this._priority != value))
				{
					this._priority = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_profile", DbType="text", CanBeNull=true, Name="profile", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Profile
		{
			get
			{
				return this._profile;
			}
			set
			{
				if ((this._profile != value))
				{
					this._profile = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schEDsTyle", DbType="text", CanBeNull=true, Name="sched_style", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SchedStyle
		{
			get
			{
				return this._schEDsTyle;
			}
			set
			{
				if ((this._schEDsTyle != value))
				{
					this._schEDsTyle = value;
				}
			}
		}
		
		/// <summary>
		/// ScheduleName and DomainName are ordinary nullable columns here, not a key, so nothing
		/// stops two loaded objects from holding the same pair.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", DbType="text", CanBeNull=true, Name="schedule_name", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleName
		{
			get
			{
				return this._scheduleName;
			}
			set
			{
				if ((this._scheduleName != value))
				{
					this._scheduleName = value;
				}
			}
		}
		
		/// <summary>
		/// The startdatetime column is kept as its raw integer. This class converts nothing to a
		/// date, so callers must interpret the number themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDateTime", DbType="integer", CanBeNull=true, Name="startdatetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> StartDateTime
		{
			get
			{
				return this._startDateTime;
			}
			set
			{
				if ((this._startDateTime != value))
				{
					this._startDateTime = value;
				}
			}
		}
		
		/// <summary>
		/// Like every other property in this class, WeekOfMonth accepts null and any string; the
		/// setter does no checking beyond the equality guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_weekOfMonth", DbType="text", CanBeNull=true, Name="weekofmonth", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string WeekOfMonth
		{
			get
			{
				return this._weekOfMonth;
			}
			set
			{
				if ((this._weekOfMonth != value))
				{
					this._weekOfMonth = value;
				}
			}
		}
	}
}
