/*
 * Maps rows of main.nbu_policy_schedule_multiple_copies onto NBUPolicyScheduleMultipleCopies
 * objects through LINQ to SQL attributes. Rows tie to a schedule only through matching policyName
 * and scheduleName text. Ordinal is the numeric column left to tell apart rows sharing that pair,
 * and this class neither checks nor sorts it. Column values go straight into the Storage fields
 * when loaded, and the setters copy only differing values.
 */
namespace Selrifen.ManagedAPI
{

/// <summary>
/// No member is marked IsPrimaryKey, so LINQ to SQL does not treat ordinal as a key. A query needs
/// an explicit orderby to get rows in ordinal order, and submitting changes for this type is
/// rejected.
/// </summary>
[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_multiple_copies")]
public class NBUPolicyScheduleMultipleCopies
{
	/// <summary>
	/// Numeric fields are long?, so a NULL column arrives as null rather than 0.
	/// </summary>
	private System.Nullable<long> _failOnError;
	
	private System.Nullable<long> _ordinal;
	
	private string _policyName;
	
	private string _residence;
	
	private System.Nullable<long> _retentionLevel;
	
	private string _scheduleName;
	
	private string _volumePool;

	public NBUPolicyScheduleMultipleCopies()
	{
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_failOnError", Name="Fail_on_Error", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> FailOnError
	{
		get
		{
			return this._failOnError;
		}
		set
		{
				// Lifted != on long? decides the assignment: storing 1 over null assigns, while
				// storing 1 over 1 skips.
				if ((this._failOnError != value))
				{
					this._failOnError = value;
				}
			}
	}
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ordinal", Name="ordinal", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> Ordinal
	{
		get
		{
			return this._ordinal;
		}
		set
		{
				if ((this._ordinal != value))
				{
					this._ordinal = value;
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
	
	/// <summary>
	/// Residence is free text with DbType text, and its content is neither parsed nor validated
	/// here.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_residence", Name="Residence", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string Residence
	{
		get
		{
			return this._residence;
		}
		set
		{
				if ((this._residence != value))
				{
					this._residence = value;
				}
			}
	}
	
	/// <summary>
	/// RetentionLevel stays a raw number, and this class does no lookup or conversion on it.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionLevel", Name="Retention_Level", DbType="int", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public System.Nullable<long> RetentionLevel
	{
		get
		{
			return this._retentionLevel;
		}
		set
		{
				if ((this._retentionLevel != value))
				{
					this._retentionLevel = value;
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
	
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumePool", Name="Volume_Pool", DbType="text", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string VolumePool
	{
		get
		{
			return this._volumePool;
		}
		set
		{
				if ((this._volumePool != value))
				{
					this._volumePool = value;
				}
			}
	}
}
}
