/*
 * Maps each row of the main.nbu_policy_schedule table to one object for LINQ to SQL. When rows are
 * loaded, the DataContext writes each column straight into the private field named by that
 * column's Storage value. Callers then read or replace those values through the matching
 * properties. Text columns appear as string, and int or integer columns appear as Nullable<long>,
 * so a database NULL comes back as null rather than zero. The policyName and scheduleName columns
 * are the only values this class shares with the other schedule tables.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The table name, including its main prefix, is used exactly as written here, so renaming the
	/// table or schema means editing this string. None of the columns below sets IsPrimaryKey, so
	/// LINQ to SQL has no identity key for these rows.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule")]
	public class NBUPolicySchedule
	{
		
		/// <summary>
		/// Each ColumnAttribute names one of these fields as its Storage, so LINQ to SQL writes the
		/// field directly while loading rows. Any code added to a setter therefore does not run
		/// during a load.
		/// </summary>
		private string _altReadHost;
		
		private string _calendarSched;
		
		private string _comment;
		
		private string _dailyWindows;
		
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

		public NBUPolicySchedule()
		{
		}

		/// <summary>
		/// Every column in this class uses AutoSync.Never, so LINQ to SQL never reads values back
		/// after an insert or update. A value the database fills in itself stays unseen until the
		/// row is queried again.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_altReadHost", Name="Alt_Read_Host", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string AltReadHost
		{
			get
			{
				return this._altReadHost;
			}
			set
			{
				// Strings compare by value here. If the field holds "A" and "A" is assigned again,
				// the test is false and nothing happens. Assigning null over "A" counts as a
				// change and is stored.
				if ((this._altReadHost != value))
				{
					this._altReadHost = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_calendarSched", Name="Calendar_sched", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", Name="comment", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dailyWindows", Name="Daily_Windows", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		/// The column's DbType is int while the property type is long, so a value read from the
		/// column widens without loss.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_frequency", Name="Frequency", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Frequency
		{
			get
			{
				return this._frequency;
			}
			set
			{
				// The lifted != treats two nulls as equal. With null stored, assigning null skips
				// the assignment, while assigning 5 gives true and stores 5.
				if ((this._frequency != value))
				{
					this._frequency = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_incrType", Name="Incr_Type", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maxFragSize", Name="Max_Frag_Size", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		/// <summary>
		/// This column declares DbType integer while Frequency declares int. Both map to the same
		/// Nullable&lt;long&gt; property type, so the spelling only matters where a DataContext
		/// creates the table from these attributes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maximumMpx", Name="Maximum_MPX", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberCopies", Name="Number_Copies", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		/// Only the Storage string ties this property to its field. Renaming _pfirEcovery without
		/// also editing Storage leaves LINQ to SQL unable to find the member.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pfirEcovery", Name="PFI_Recovery", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryLevel", Name="ProprietaryLevel", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		/// This value is held as a number rather than a bool. NULL and every integer pass through
		/// unchanged, so callers test the number itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_residenceIsStorageLifecyclePolicy", Name="Residence_is_Storage_Lifecycle_Policy", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		/// <summary>
		/// Together with PolicyName, this column is the value that the date, multiple-copies and
		/// window tables also carry. No association attribute links those tables, so any match
		/// between them has to be written in the query.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="scheduleName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverGroup", Name="Server_Group", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_synthetic", Name="Synthetic", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="Type", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		/// The property UWinOD, the field _uwInOd and the column u_win_o_d are spelled differently.
		/// The Name and Storage strings bind them, not the property name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uwInOd", Name="u_win_o_d", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
