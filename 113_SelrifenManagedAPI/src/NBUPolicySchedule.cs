/*
 * Maps each row of the main.nbu_policy_schedule table onto one NBUPolicySchedule object through
 * LINQ to SQL attribute mapping, with one nullable property per column. A DataContext query
 * creates the object with the public parameterless constructor. Every column names its private
 * field in Storage, so the query writes column values straight into those fields without running
 * the setters. The setters serve code that fills or edits an instance by hand. The policyName and
 * scheduleName columns also appear on the date, window and multiple-copies tables, but no
 * association between them is declared here, so any joining has to happen in queries.
 */
namespace Selrifen.ManagedAPI
{

/// <summary>
/// No column carries IsPrimaryKey. Under attribute mapping, a DataContext can therefore read rows
/// of this type but rejects inserts, updates and deletes submitted for it, and it does not merge
/// identical rows into one tracked object.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule")]
public class NBUPolicySchedule
{
	/// <summary>
	/// Backing fields stay null until a value is loaded or set. A NULL column stays null here
	/// rather than turning into an empty string or zero.
	/// </summary>
	private string _altReadHost;
	
	private string _calendarSched;
	
	private string _comment;
	
	private string _dailyWindows;
	
	/// <summary>
	/// Numeric columns use long?, so a NULL in the table maps to null instead of 0 and the two
	/// cases stay distinguishable.
	/// </summary>
	private System.Nullable<long> _frequency;
	
	private System.Nullable<long> _incrType;
	
	private System.Nullable<long> _maxFragSize;
	
	private System.Nullable<long> _maximumMpx;
	
	private System.Nullable<long> _numberCopies;
	
	private System.Nullable<long> _pfirEcovery;
	
	private string _policyName;
	
	private string _proprietaryLevel;
	
	private System.Nullable<long> _residenceIsStorageLifecyclePolicy;
	
	private string _scheduleName;
	
	private string _serverGroup;
	
	private System.Nullable<long> _synthetic;
	
	private System.Nullable<long> _type;
	
	private string _uwInOd;

	/// <summary>
	/// Kept public and parameterless because LINQ to SQL needs such a constructor to create each
	/// entity before it fills the fields.
	/// </summary>
	public NBUPolicySchedule()
	{
	}
	
	/// <summary>
	/// AutoSync.Never means the value is not read back from the database after a submit.
	/// DebuggerNonUserCode makes the debugger step over these accessors when only user code is
	/// being debugged.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_altReadHost", Name="Alt_Read_Host", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string AltReadHost
	{
		get
		{
			return this._altReadHost;
		}
		set
		{
				// String != compares contents, so assigning "x" over "x" leaves the field
				// untouched. Null against null also counts as equal and skips the assignment. No
				// change event is raised either way.
				if ((this._altReadHost != value))
				{
					this._altReadHost = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_calendarSched", Name="Calendar_sched", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string CalendarSched
	{
		get
		{
			return this._calendarSched;
		}
		set
		{
				if ((this._calendarSched != value))
				{
					this._calendarSched = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", Name="comment", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string Comment
	{
		get
		{
			return this._comment;
		}
		set
		{
				if ((this._comment != value))
				{
					this._comment = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dailyWindows", Name="Daily_Windows", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string DailyWindows
	{
		get
		{
			return this._dailyWindows;
		}
		set
		{
				if ((this._dailyWindows != value))
				{
					this._dailyWindows = value;
				}
			}
	}
	
	/// <summary>
	/// DbType is "int" here but "integer" on some other columns. Either way, the CLR type long?
	/// decides how values are read, and the DbType text only matters when a DataContext generates
	/// the schema.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_frequency", Name="Frequency", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Frequency
	{
		get
		{
			return this._frequency;
		}
		set
		{
				// The lifted != on long? treats null and null as equal, and null against any
				// number, even 0, as different. Setting 0 over null therefore stores the 0, while
				// 7 over 7 is skipped.
				if ((this._frequency != value))
				{
					this._frequency = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_incrType", Name="Incr_Type", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> IncrType
	{
		get
		{
			return this._incrType;
		}
		set
		{
				if ((this._incrType != value))
				{
					this._incrType = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maxFragSize", Name="Max_Frag_Size", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> MaxFragSize
	{
		get
		{
			return this._maxFragSize;
		}
		set
		{
				if ((this._maxFragSize != value))
				{
					this._maxFragSize = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maximumMpx", Name="Maximum_MPX", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> MaximumMpx
	{
		get
		{
			return this._maximumMpx;
		}
		set
		{
				if ((this._maximumMpx != value))
				{
					this._maximumMpx = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberCopies", Name="Number_Copies", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> NumberCopies
	{
		get
		{
			return this._numberCopies;
		}
		set
		{
				if ((this._numberCopies != value))
				{
					this._numberCopies = value;
				}
			}
	}
	
	/// <summary>
	/// The column PFI_Recovery is reached through the field _pfirEcovery named in Storage. Renaming
	/// that field without updating the Storage string makes the mapping fail when the model is
	/// built.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pfirEcovery", Name="PFI_Recovery", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> PfiRecovery
	{
		get
		{
			return this._pfirEcovery;
		}
		set
		{
				if ((this._pfirEcovery != value))
				{
					this._pfirEcovery = value;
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryLevel", Name="ProprietaryLevel", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string ProprietaryLevel
	{
		get
		{
			return this._proprietaryLevel;
		}
		set
		{
				if ((this._proprietaryLevel != value))
				{
					this._proprietaryLevel = value;
				}
			}
	}
	
	/// <summary>
	/// This column is held as a number rather than a bool, so any value the table holds, not only 0
	/// or 1, comes through unchanged.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_residenceIsStorageLifecyclePolicy", Name="Residence_is_Storage_Lifecycle_Policy", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> ResidenceIsStorageLifecyclePolicy
	{
		get
		{
			return this._residenceIsStorageLifecyclePolicy;
		}
		set
		{
				if ((this._residenceIsStorageLifecyclePolicy != value))
				{
					this._residenceIsStorageLifecyclePolicy = value;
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverGroup", Name="Server_Group", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string ServerGroup
	{
		get
		{
			return this._serverGroup;
		}
		set
		{
				if ((this._serverGroup != value))
				{
					this._serverGroup = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_synthetic", Name="Synthetic", DbType="integer", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Synthetic
	{
		get
		{
			return this._synthetic;
		}
		set
		{
				if ((this._synthetic != value))
				{
					this._synthetic = value;
				}
			}
	}
	
	/// <summary>
	/// Because this property is named Type, an unqualified Type inside this class refers to it
	/// rather than to System.Type.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="Type", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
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
	
	/// <summary>
	/// The property UWinOD maps to column u_win_o_d through the field _uwInOd. The three spellings
	/// differ, and only the Name and Storage strings tie them together.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uwInOd", Name="u_win_o_d", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string UWinOD
	{
		get
		{
			return this._uwInOd;
		}
		set
		{
				if ((this._uwInOd != value))
				{
					this._uwInOd = value;
				}
			}
	}
}

}
