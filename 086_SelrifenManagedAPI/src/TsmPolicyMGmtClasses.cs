/*
 * Maps rows of main.tsm_policy_mgmtclasses to a plain LINQ to SQL entity with one property per
 * column: integer columns as Nullable<long> and the rest as strings. The Storage setting on each
 * column lets a DataContext fill the fields directly when loading. The setters only guard against
 * rewriting an equal value. No change events are raised and no column is marked as a primary key,
 * so objects of this type serve for reading the table rather than for submitting changes through a
 * DataContext.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	/// <summary>
	/// With no IsPrimaryKey member, the type has no identity for change tracking, so a DataContext
	/// will reject inserts, updates and deletes through it.
	/// </summary>
	[Table(Name="main.tsm_policy_mgmtclasses")]
	public class TsmPolicyMGmtClasses
	{

        /// <summary>
        /// Backing fields must keep the exact names given in each Storage setting, because the
        /// mapping looks them up by that string.
        /// </summary>
        private Nullable<long> _autoMignonUse;

		private string _chGAdMiN;

		private Nullable<long> _chGTime;

		private string _className;

		private string _defaultMc;

		private string _description;

		private string _domainName;

		private string _migdEstination;

		private string _migrEquiresBkUp;

		private string _profile;

		private string _setName;

		private string _spAceMgTechnique;

		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to create objects while reading rows.
		/// </summary>
		public TsmPolicyMGmtClasses()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_autoMignonUse", DbType="integer", CanBeNull=true, Name="automignonuse", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> AutoMigNonUse
		{
			get
			{
				return this._autoMignonUse;
			}
			set
			{
				// This is a lifted comparison on Nullable<long>: null to null skips the write,
				// while null to 0 performs it, since null and 0 are not equal.
				if ((this._autoMignonUse != value))
				{
					this._autoMignonUse = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chGAdMiN", DbType="text", CanBeNull=true, Name="chg_admin", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ChgAdmin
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
		/// Nullable&lt;long&gt; for chg_time so that a NULL reads back as null, not 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chGTime", DbType="integer", CanBeNull=true, Name="chg_time", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ChgTime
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
		
		/// <summary>
		/// ClassName and DomainName are plain nullable columns here, so several loaded objects may
		/// share the same pair without any error.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_className", DbType="text", CanBeNull=true, Name="class_name", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClassName
		{
			get
			{
				return this._className;
			}
			set
			{
				if ((this._className != value))
				{
					this._className = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_defaultMc", DbType="text", CanBeNull=true, Name="defaultmc", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DefaultMc
		{
			get
			{
				return this._defaultMc;
			}
			set
			{
				if ((this._defaultMc != value))
				{
					this._defaultMc = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migdEstination", DbType="text", CanBeNull=true, Name="migdestination", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MigDestination
		{
			get
			{
				return this._migdEstination;
			}
			set
			{
				if ((this._migdEstination != value))
				{
					this._migdEstination = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as text, so whatever the column holds comes back as the raw string; the setter
		/// does no parsing or validation.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_migrEquiresBkUp", DbType="text", CanBeNull=true, Name="migrequiresbkup", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MigRequiresBkUp
		{
			get
			{
				return this._migrEquiresBkUp;
			}
			set
			{
				if ((this._migrEquiresBkUp != value))
				{
					this._migrEquiresBkUp = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_setName", DbType="text", CanBeNull=true, Name="set_name", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SetName
		{
			get
			{
				return this._setName;
			}
			set
			{
				if ((this._setName != value))
				{
					this._setName = value;
				}
			}
		}
		
		/// <summary>
		/// The last mapped column. As with the others, AutoSync.Never means an insert or update
		/// never refreshes it from the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spAceMgTechnique", DbType="text", CanBeNull=true, Name="spacemgtechnique", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SpaceMgTechnique
		{
			get
			{
				return this._spAceMgTechnique;
			}
			set
			{
				if ((this._spAceMgTechnique != value))
				{
					this._spAceMgTechnique = value;
				}
			}
		}
	}
}
