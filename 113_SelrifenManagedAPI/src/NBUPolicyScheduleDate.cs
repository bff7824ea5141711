/*
 * Maps rows of main.nbu_policy_schedule_date onto NBUPolicyScheduleDate objects through LINQ to
 * SQL attributes, one long? or string property per column. Each row carries the policyName and
 * scheduleName text columns also found on the schedule table, plus day, dayOfMonth, dayOfWeek,
 * month, weekNumber, year and type numbers, any of which may be null. LINQ to SQL fills the
 * private fields named in Storage directly, and the setters only copy a value that differs.
 */
namespace Selrifen.ManagedAPI
{

/// <summary>
/// With no IsPrimaryKey column, a DataContext treats this entity as read-only, and identical rows
/// come back as separate objects.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_date")]
public class NBUPolicyScheduleDate
{
	/// <summary>
	/// Each date part is a separate nullable long and nothing here checks ranges, so a month of 13
	/// or a day of 0 is held exactly as given.
	/// </summary>
	private System.Nullable<long> _day;
	
	private System.Nullable<long> _dayOfMonth;
	
	private System.Nullable<long> _dayOfWeek;
	
	private System.Nullable<long> _month;
	
	private string _policyName;
	
	private string _scheduleName;
	
	private System.Nullable<long> _type;
	
	private System.Nullable<long> _weekNumber;
	
	private System.Nullable<long> _year;

	public NBUPolicyScheduleDate()
	{
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_day", Name="day", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Day
	{
		get
		{
			return this._day;
		}
		set
		{
				// A stored null compared with 5 is unequal, so the assignment runs. Assigning 5
				// over 5 is skipped.
				if ((this._day != value))
				{
					this._day = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfMonth", Name="dayOfMonth", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> DayOfMonth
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
	/// DayOfWeek here is a long? property, not the System.DayOfWeek enum, and within this class the
	/// bare name resolves to the property.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="dayOfWeek", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> DayOfWeek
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_month", Name="month", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Month
	{
		get
		{
			return this._month;
		}
		set
		{
				if ((this._month != value))
				{
					this._month = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyName", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string PolicyName
	{
		get
		{
			return this._policyName;
		}
		set
		{
				if ((this._policyName != value))
				{
					this._policyName = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="scheduleName", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
	/// The column is lowercase "type", while the schedule table maps "Type". The Name string, not
	/// the property name, selects which column is read.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="type", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Type
	{
		get
		{
			return this._type;
		}
		set
		{
				if ((this._type != value))
				{
					this._type = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_weekNumber", Name="weekNumber", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> WeekNumber
	{
		get
		{
			return this._weekNumber;
		}
		set
		{
				if ((this._weekNumber != value))
				{
					this._weekNumber = value;
				}
			}
	}
	
	/// <summary>
	/// Year is a plain number; no DateTime is built from these parts anywhere in this class.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_year", Name="year", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Year
	{
		get
		{
			return this._year;
		}
		set
		{
				if ((this._year != value))
				{
					this._year = value;
				}
			}
	}
}
}
