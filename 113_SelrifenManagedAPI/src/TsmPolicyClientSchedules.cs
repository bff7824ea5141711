/*
 * Holds one row of main.tsm_policy_client_schedules as a plain mapped object. Each of its columns
 * has a private field and a property, and the Column attribute binds them by column name, DbType
 * and Storage field name. Text columns map to string and integer columns to long?, so SQL NULL
 * surfaces as null in either case. The setters only skip writes of an equal value and notify no
 * one. No column carries IsPrimaryKey.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using DbLinq;
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI {
	// BEGIN DBLINQ

	[Table(Name="main.tsm_policy_client_schedules")]
	public class TsmPolicyClientSchedules {
		
		private string _action;
		
		private string _chGAdMiN;
		
		private System.Nullable<long> _chGTime;
		
		private string _dayOfMonth;
		
		private string _dayOfWeek;
		
		private string _description;
		
		private string _domainName;
		
		/// <summary>
		/// The numeric duration is stored apart from the text column durunits, and nothing in this
		/// class relates or checks the two values.
		/// </summary>
		private System.Nullable<long> _duration;
		
		private string _duruNits;
		
		private string _enHmOnth;
		
		private string _expiration;
		
		private string _objects;
		
		private string _options;
		
		private System.Nullable<long> _period;
		
		private string _perUnits;
		
		private System.Nullable<long> _priority;
		
		private string _profile;
		
		private string _schEDsTyle;
		
		private string _scheduleName;
		
		/// <summary>
		/// The integer column startdatetime is held as a raw nullable long, and no conversion to a
		/// date type happens in this class.
		/// </summary>
		private System.Nullable<long> _startDateTime;
		
		private string _weekOfMonth;
		
		public TsmPolicyClientSchedules() {
		}
		[Column(Storage="_action", Name="action", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Action {
			get {
				return this._action;
			}
			set {
				if ((this._action != value)) {
					this._action = value;
				}
			}
		}
		
		/// <summary>
		/// Maps the same chg_admin column as TsmPolicyBUCopyGroups.ChgAdmIn but spells the property
		/// differently, so LINQ queries must use the spelling of the class they target.
		/// </summary>
		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CHgAdMIn {
			get {
				return this._chGAdMiN;
			}
			set {
				if ((this._chGAdMiN != value)) {
					this._chGAdMiN = value;
				}
			}
		}
		
		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> CHgTime {
			get {
				return this._chGTime;
			}
			set {
				if ((this._chGTime != value)) {
					this._chGTime = value;
				}
			}
		}
		
		[Column(Storage="_dayOfMonth", Name="dayofmonth", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DayOfMonth {
			get {
				return this._dayOfMonth;
			}
			set {
				if ((this._dayOfMonth != value)) {
					this._dayOfMonth = value;
				}
			}
		}
		
		[Column(Storage="_dayOfWeek", Name="dayofweek", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DayOfWeek {
			get {
				return this._dayOfWeek;
			}
			set {
				if ((this._dayOfWeek != value)) {
					this._dayOfWeek = value;
				}
			}
		}
		
		[Column(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Description {
			get {
				return this._description;
			}
			set {
				if ((this._description != value)) {
					this._description = value;
				}
			}
		}
		
		[Column(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DomainName {
			get {
				return this._domainName;
			}
			set {
				if ((this._domainName != value)) {
					this._domainName = value;
				}
			}
		}
		
		[Column(Storage="_duration", Name="duration", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Duration {
			get {
				return this._duration;
			}
			set {
				if ((this._duration != value)) {
					this._duration = value;
				}
			}
		}
		
		[Column(Storage="_duruNits", Name="durunits", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DurUnits {
			get {
				return this._duruNits;
			}
			set {
				if ((this._duruNits != value)) {
					this._duruNits = value;
				}
			}
		}
		
		[Column(Storage="_enHmOnth", Name="enh_month", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string EnhMonth {
			get {
				return this._enHmOnth;
			}
			set {
				if ((this._enHmOnth != value)) {
					this._enHmOnth = value;
				}
			}
		}
		
		[Column(Storage="_expiration", Name="expiration", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Expiration {
			get {
				return this._expiration;
			}
			set {
				if ((this._expiration != value)) {
					this._expiration = value;
				}
			}
		}
		
		[Column(Storage="_objects", Name="objects", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Objects {
			get {
				return this._objects;
			}
			set {
				if ((this._objects != value)) {
					this._objects = value;
				}
			}
		}
		
		[Column(Storage="_options", Name="options", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Options {
			get {
				return this._options;
			}
			set {
				if ((this._options != value)) {
					this._options = value;
				}
			}
		}
		
		/// <summary>
		/// Period is another integer column paired by name with a text column, perunits. No range
		/// check happens, so negative or zero values pass through unchanged.
		/// </summary>
		[Column(Storage="_period", Name="period", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Period {
			get {
				return this._period;
			}
			set {
				if ((this._period != value)) {
					this._period = value;
				}
			}
		}
		
		[Column(Storage="_perUnits", Name="perunits", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PerUnits {
			get {
				return this._perUnits;
			}
			set {
				if ((this._perUnits != value)) {
					this._perUnits = value;
				}
			}
		}
		
		[Column(Storage="_priority", Name="priority", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Priority {
			get {
				return this._priority;
			}
			set {
				if ((this._priority != value)) {
					this._priority = value;
				}
			}
		}
		
		[Column(Storage="_profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Profile {
			get {
				return this._profile;
			}
			set {
				if ((this._profile != value)) {
					this._profile = value;
				}
			}
		}
		
		[Column(Storage="_schEDsTyle", Name="sched_style", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SchedStyle {
			get {
				return this._schEDsTyle;
			}
			set {
				if ((this._schEDsTyle != value)) {
					this._schEDsTyle = value;
				}
			}
		}
		
		[Column(Storage="_scheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ScheduleName {
			get {
				return this._scheduleName;
			}
			set {
				if ((this._scheduleName != value)) {
					this._scheduleName = value;
				}
			}
		}
		
		[Column(Storage="_startDateTime", Name="startdatetime", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> StartDateTime {
			get {
				return this._startDateTime;
			}
			set {
				if ((this._startDateTime != value)) {
					this._startDateTime = value;
				}
			}
		}
		
		[Column(Storage="_weekOfMonth", Name="weekofmonth", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string WeekOfMonth {
			get {
				return this._weekOfMonth;
			}
			set {
				if ((this._weekOfMonth != value)) {
					// As in every setter here, the write happens only when the new value differs.
					// Because no event follows, the guard has no effect beyond skipping that
					// write.
					this._weekOfMonth = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
// END DBLINQ
