/*
 * Maps each row of the main.tsm_policy_admin_schedules table to a plain object for LINQ to SQL.
 * The Table attribute names the table, and each Column attribute ties one property to one column
 * and to the private field that holds its value. When rows are read, LINQ to SQL writes the column
 * values straight into the fields named by Storage, so the setters run only when application code
 * assigns values. Text columns become strings and integer columns become long?, so a database NULL
 * reads back as null either way. No column is marked as a primary key, so LINQ to SQL can query
 * these rows but won't track them or insert, update or delete them through SubmitChanges.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;


namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The name string, including its "main." qualifier, is what LINQ to SQL puts in the generated
	/// SQL, so it must change together with the database.
	/// </summary>
	[Table(Name="main.tsm_policy_admin_schedules")]
	public class TsmPolicyAdminSchedules
	{
		/// <summary>
		/// Each backing field's exact name, irregular casing included, is repeated in a Storage
		/// argument below. LINQ to SQL finds the field by that string at run time, so renaming one
		/// without the other breaks the mapping of that column.
		/// </summary>
		private string _Action;
		private string _Active;
		private string _ChGAdMiN;
		/// <summary>
		/// This is nullable because the integer column can hold NULL, and LINQ to SQL can't load
		/// NULL into a plain long.
		/// </summary>
		private long? _ChGTime;
		private string _DayOfMonth;
		private string _DayOfWeek;
		private string _Description;
		private string _DomainName;
		private long? _Duration;
		private string _DuruNits;
		private string _EnHmOnth;
		private string _Expiration;
		private string _Objects;
		private string _Options;
		private long? _Period;
		private string _PerUnits;
		private long? _Priority;
		private string _Profile;
		private string _SchEDsTyle;
		private string _ScheduleName;
		private long? _StartDateTime;
		private string _WeekOfMonth;
		/// <summary>
		/// LINQ to SQL calls this empty constructor to create each object before it fills the
		/// fields from a row.
		/// </summary>
		public TsmPolicyAdminSchedules()
		{
		}
		/// <summary>
		/// DebuggerNonUserCode makes the debugger step over these accessors under Just My Code.
		/// AutoSync.Never means LINQ to SQL won't re-read this column from the database after an
		/// insert or update.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Action", Name="action", DbType="text", AutoSync=AutoSync.Never)]
		public string Action
		{
			get { return _Action; }
			// The setter assigns only when the new value differs by string equality, which is
			// ordinal and case-sensitive. "Add" replacing "add" is stored, while assigning an
			// equal string changes nothing, and no change event is raised either way.
			set
			{
				if ((_Action != value))
				{
					_Action = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Active", Name="active", DbType="text", AutoSync=AutoSync.Never)]
		public string Active
		{
			get { return _Active; }
			set
			{
				if ((_Active != value))
				{
					_Active = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		public string ChgAdmin
		{
			get { return _ChGAdMiN; }
			set
			{
				if ((_ChGAdMiN != value))
				{
					_ChGAdMiN = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		public long? ChgTime
		{
			get { return _ChGTime; }
			set
			{
				// The lifted != treats two nulls as equal and null against a number as different.
				// With the field at null, setting null skips the write and setting 0 stores 0.
				if ((_ChGTime != value))
				{
					_ChGTime = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_DayOfMonth", Name="dayofmonth", DbType="text", AutoSync=AutoSync.Never)]
		public string DayOfMonth
		{
			get { return _DayOfMonth; }
			set
			{
				if ((_DayOfMonth != value))
				{
					_DayOfMonth = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_DayOfWeek", Name="dayofweek", DbType="text", AutoSync=AutoSync.Never)]
		public string DayOfWeek
		{
			get { return _DayOfWeek; }
			set
			{
				if ((_DayOfWeek != value))
				{
					_DayOfWeek = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		public string Description
		{
			get { return _Description; }
			set
			{
				if ((_Description != value))
				{
					_Description = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_DomainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		public string DomainName
		{
			get { return _DomainName; }
			set
			{
				if ((_DomainName != value))
				{
					_DomainName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Duration", Name="duration", DbType="integer", AutoSync=AutoSync.Never)]
		public long? Duration
		{
			get { return _Duration; }
			set
			{
				if ((_Duration != value))
				{
					_Duration = value;
				}
			}
		}
		/// <summary>
		/// The property name DURUnits differs from both the column name durunits and the field
		/// _DuruNits. Queries are written with the property name, and LINQ to SQL translates it to
		/// the column.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_DuruNits", Name="durunits", DbType="text", AutoSync=AutoSync.Never)]
		public string DURUnits
		{
			get { return _DuruNits; }
			set
			{
				if ((_DuruNits != value))
				{
					_DuruNits = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_EnHmOnth", Name="enh_month", DbType="text", AutoSync=AutoSync.Never)]
		public string EnhMonth
		{
			get { return _EnHmOnth; }
			set
			{
				if ((_EnHmOnth != value))
				{
					_EnHmOnth = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Expiration", Name="expiration", DbType="text", AutoSync=AutoSync.Never)]
		public string Expiration
		{
			get { return _Expiration; }
			set
			{
				if ((_Expiration != value))
				{
					_Expiration = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Objects", Name="objects", DbType="text", AutoSync=AutoSync.Never)]
		public string Objects
		{
			get { return _Objects; }
			set
			{
				if ((_Objects != value))
				{
					_Objects = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Options", Name="options", DbType="text", AutoSync=AutoSync.Never)]
		public string Options
		{
			get { return _Options; }
			set
			{
				if ((_Options != value))
				{
					_Options = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Period", Name="period", DbType="integer", AutoSync=AutoSync.Never)]
		public long? Period
		{
			get { return _Period; }
			set
			{
				if ((_Period != value))
				{
					_Period = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_PerUnits", Name="perunits", DbType="text", AutoSync=AutoSync.Never)]
		public string PerUnits
		{
			get { return _PerUnits; }
			set
			{
				if ((_PerUnits != value))
				{
					_PerUnits = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Priority", Name="priority", DbType="integer", AutoSync=AutoSync.Never)]
		public long? Priority
		{
			get { return _Priority; }
			set
			{
				if ((_Priority != value))
				{
					_Priority = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		public string Profile
		{
			get { return _Profile; }
			set
			{
				if ((_Profile != value))
				{
					_Profile = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_SchEDsTyle", Name="sched_style", DbType="text", AutoSync=AutoSync.Never)]
		public string SchedStyle
		{
			get { return _SchEDsTyle; }
			set
			{
				if ((_SchEDsTyle != value))
				{
					_SchEDsTyle = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ScheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never)]
		public string ScheduleName
		{
			get { return _ScheduleName; }
			set
			{
				if ((_ScheduleName != value))
				{
					_ScheduleName = value;
				}
			}
		}
		/// <summary>
		/// The integer column is exposed as a raw long?, and this class does no conversion to a
		/// date type.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_StartDateTime", Name="startdatetime", DbType="integer", AutoSync=AutoSync.Never)]
		public long? StartDateTime
		{
			get { return _StartDateTime; }
			set
			{
				if ((_StartDateTime != value))
				{
					_StartDateTime = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_WeekOfMonth", Name="weekofmonth", DbType="text", AutoSync=AutoSync.Never)]
		public string WeekOfMonth
		{
			get { return _WeekOfMonth; }
			set
			{
				if ((_WeekOfMonth != value))
				{
					_WeekOfMonth = value;
				}
			}
		}
	}
}
