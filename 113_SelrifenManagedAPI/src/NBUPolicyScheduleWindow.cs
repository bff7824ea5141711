/*
 * Maps rows of main.nbu_policy_schedule_window onto NBUPolicyScheduleWindow objects. Each object
 * holds nullable open, close and dayOfWeek numbers plus the policyName and scheduleName text
 * shared with the other schedule tables. LINQ to SQL fills the fields named in Storage directly,
 * and the setters copy a value only when it differs.
 */
namespace Selrifen.ManagedAPI
{

/// <summary>
/// No column is marked IsPrimaryKey, so a DataContext can query this type but not insert, update or
/// delete it.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_window")]
public class NBUPolicyScheduleWindow
{
	/// <summary>
	/// Open and close are independent numbers. Nothing here requires close to follow open or either
	/// to fall in a range, so open 100 with close 50 is held as is.
	/// </summary>
	private System.Nullable<long> _close;
	
	private System.Nullable<long> _dayOfWeek;
	
	private System.Nullable<long> _open;
	
	private string _policyName;
	
	private string _scheduleName;

	public NBUPolicyScheduleWindow()
	{
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_close", Name="close", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Close
	{
		get
		{
			return this._close;
		}
		set
		{
				if ((this._close != value))
				{
					this._close = value;
				}
			}
	}
	
	/// <summary>
	/// DbType integer differs from the int used for dayOfWeek in the date table, yet both map to
	/// long?.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="dayOfWeek", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_open", Name="open", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Open
	{
		get
		{
			return this._open;
		}
		set
		{
				if ((this._open != value))
				{
					this._open = value;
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
}
}
