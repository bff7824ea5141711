/*
 * Maps rows of main.tsm_policy_admin_schedules onto TsmPolicyAdminSchedules objects through LINQ
 * to SQL, one object per schedule row. Five columns, chg_time, duration, period, priority and
 * startdatetime, are integers held as long?, so a NULL becomes null rather than 0; the rest are
 * text. A query creates each object with the empty constructor and writes column values directly
 * into the fields named by Storage, bypassing the setters. No column is marked as a primary key,
 * so LINQ to SQL will not write changes to these objects back to the table.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_admin_schedules")]
	public class TsmPolicyAdminSchedules {

		private string _action;

		private string _active;

		private string _chGAdMiN;

		/// <summary>
		/// The long? fields hold the integer columns as 64-bit values, and null marks a missing
		/// value instead of 0.
		/// </summary>
		private long? _chGTime;

		private string _dayOfMonth;

		private string _dayOfWeek;

		private string _description;

		private string _domainName;

		private long? _duration;

		private string _duruNits;

		private string _enHmOnth;

		private string _expiration;

		private string _objects;

		private string _options;

		private long? _period;

		private string _perUnits;

		private long? _priority;

		private string _profile;

		private string _schEDsTyle;

		private string _scheduleName;

		private long? _startDateTime;

		private string _weekOfMonth;

		/// <summary>
		/// Required by LINQ to SQL to create an object for each row it reads.
		/// </summary>
		public TsmPolicyAdminSchedules() {
		}

		[Column(Storage="_action", Name="action", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Action {
			get {
				return _action;
			}
			set {
				if (_action != value) {
					_action = value;
				}
			}
		}

		[Column(Storage="_active", Name="active", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Active {
			get {
				return _active;
			}
			set {
				if (_active != value) {
					_active = value;
				}
			}
		}

		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ChgAdmin {
			get {
				return _chGAdMiN;
			}
			set {
				if (_chGAdMiN != value) {
					_chGAdMiN = value;
				}
			}
		}

		/// <summary>
		/// chg_time stays a raw integer; nothing in this class turns it into a DateTime.
		/// </summary>
		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? ChgTime {
			get {
				return _chGTime;
			}
			// The value is skipped only when both sides hold equal numbers: old 3, new 7 stores 7;
			// old null, new null stores null again.
			set {
				long? oldValue = _chGTime;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_chGTime = value;
				}
			}
		}

		[Column(Storage="_dayOfMonth", Name="dayofmonth", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DayOfMonth {
			get {
				return _dayOfMonth;
			}
			set {
				if (_dayOfMonth != value) {
					_dayOfMonth = value;
				}
			}
		}

		[Column(Storage="_dayOfWeek", Name="dayofweek", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DayOfWeek {
			get {
				return _dayOfWeek;
			}
			set {
				if (_dayOfWeek != value) {
					_dayOfWeek = value;
				}
			}
		}

		[Column(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Description {
			get {
				return _description;
			}
			set {
				if (_description != value) {
					_description = value;
				}
			}
		}

		[Column(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DomainName {
			get {
				return _domainName;
			}
			set {
				if (_domainName != value) {
					_domainName = value;
				}
			}
		}

		[Column(Storage="_duration", Name="duration", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? Duration {
			get {
				return _duration;
			}
			set {
				long? oldValue = _duration;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_duration = value;
				}
			}
		}

		/// <summary>
		/// durunits is a separate text column beside the integer duration; this class does not
		/// combine or check the two.
		/// </summary>
		[Column(Storage="_duruNits", Name="durunits", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string DURUnits {
			get {
				return _duruNits;
			}
			set {
				if (_duruNits != value) {
					_duruNits = value;
				}
			}
		}

		[Column(Storage="_enHmOnth", Name="enh_month", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EnhMonth {
			get {
				return _enHmOnth;
			}
			set {
				if (_enHmOnth != value) {
					_enHmOnth = value;
				}
			}
		}

		[Column(Storage="_expiration", Name="expiration", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Expiration {
			get {
				return _expiration;
			}
			set {
				if (_expiration != value) {
					_expiration = value;
				}
			}
		}

		[Column(Storage="_objects", Name="objects", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Objects {
			get {
				return _objects;
			}
			set {
				if (_objects != value) {
					_objects = value;
				}
			}
		}

		[Column(Storage="_options", Name="options", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Options {
			get {
				return _options;
			}
			set {
				if (_options != value) {
					_options = value;
				}
			}
		}

		[Column(Storage="_period", Name="period", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? Period {
			get {
				return _period;
			}
			set {
				long? oldValue = _period;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_period = value;
				}
			}
		}

		[Column(Storage="_perUnits", Name="perunits", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string PerUnits {
			get {
				return _perUnits;
			}
			set {
				if (_perUnits != value) {
					_perUnits = value;
				}
			}
		}

		[Column(Storage="_priority", Name="priority", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? Priority {
			get {
				return _priority;
			}
			set {
				long? oldValue = _priority;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_priority = value;
				}
			}
		}

		[Column(Storage="_profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Profile {
			get {
				return _profile;
			}
			set {
				if (_profile != value) {
					_profile = value;
				}
			}
		}

		[Column(Storage="_schEDsTyle", Name="sched_style", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string SchedStyle {
			get {
				return _schEDsTyle;
			}
			set {
				if (_schEDsTyle != value) {
					_schEDsTyle = value;
				}
			}
		}

		[Column(Storage="_scheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ScheduleName {
			get {
				return _scheduleName;
			}
			set {
				if (_scheduleName != value) {
					_scheduleName = value;
				}
			}
		}

		/// <summary>
		/// startdatetime is an integer column, not a date type, so converting it to a date is left
		/// to callers.
		/// </summary>
		[Column(Storage="_startDateTime", Name="startdatetime", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? StartDateTime {
			get {
				return _startDateTime;
			}
			set {
				long? oldValue = _startDateTime;
				if (value.GetValueOrDefault() != oldValue.GetValueOrDefault() || value == null || oldValue == null)
				{
					_startDateTime = value;
				}
			}
		}

		/// <summary>
		/// The calendar columns dayofmonth, dayofweek, weekofmonth and enh_month are plain text, so
		/// no allowed values are enforced here.
		/// </summary>
		[Column(Storage="_weekOfMonth", Name="weekofmonth", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode]
		public string WeekOfMonth {
			get {
				return _weekOfMonth;
			}
			set {
				if (_weekOfMonth != value) {
					_weekOfMonth = value;
				}
			}
		}
	}
}
