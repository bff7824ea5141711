/*
 * Maps rows of the table main.tsm_policy_mgmtclasses to objects, one property per column, with
 * columns held as long? for integers and string for text. Unlike TsmPolicyDomains, it implements
 * no change-notification interface and raises no events. Each setter just writes its backing field
 * when the new value differs from the stored one. None of its column attributes sets IsPrimaryKey.
 * The Storage names in the attributes point at the private fields, so a mapper filling them writes
 * the fields directly and bypasses the setters.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System;
using System.ComponentModel;

namespace Selrifen.ManagedAPI
{
	[Table(Name = "main.tsm_policy_mgmtclasses")]
	public partial class TsmPolicyMGmtClasses 
	{
		#region Attributes

		/// <summary>
		/// Nullable so a NULL in the integer column stays null instead of becoming 0.
		/// </summary>
		private Nullable<long> _autoMignonUse;

		/// <summary>
		/// AutoSync.Never: after an insert or update the mapper does not reload this column from
		/// the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_autoMignonUse", 
			Name = "automignonuse", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> AutoMigNonUse
		{
			get { return _autoMignonUse; }

			set
			{
				// The lifted comparison treats null and null as equal, and null versus a number as
				// different. Because nothing observes the change, skipped and performed
				// assignments look the same from outside.
				if (_autoMignonUse != value)
				{
					_autoMignonUse = value;
				}
			}
		}

		private string _chGAdMiN;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_chGAdMiN", 
			Name = "chg_admin", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ChgAdmin
		{
			get { return _chGAdMiN; }

			set
			{
				if (_chGAdMiN != value)
				{
					_chGAdMiN = value;
				}
			}
		}

		private Nullable<long> _chGTime;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_chGTime", 
			Name = "chg_time", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ChgTime
		{
			get { return _chGTime; }

			set
			{
				if (_chGTime != value)
				{
					_chGTime = value;
				}
			}
		}

		private string _className;

		/// <summary>
		/// Text columns map to string with no length or null constraint in the attribute, so empty
		/// strings and nulls are both accepted as set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_className", 
			Name = "class_name", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClassName
		{
			get { return _className; }

			set
			{
				if (_className != value)
				{
					_className = value;
				}
			}
		}

		private string _defaultMc;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_defaultMc", 
			Name = "defaultmc", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DefaultMc
		{
			get { return _defaultMc; }

			set
			{
				if (_defaultMc != value)
				{
					_defaultMc = value;
				}
			}
		}

		private string _description;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_description", 
			Name = "description", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get { return _description; }

			set
			{
				if (_description != value)
				{
					_description = value;
				}
			}
		}

		/// <summary>
		/// Uses the same column name as the key of TsmPolicyDomains, but no association attribute
		/// here links the two types. Any matching on it is left to queries.
		/// </summary>
		private string _domainName;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_domainName", 
			Name = "domain_name", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DomainName
		{
			get { return _domainName; }

			set
			{
				if (_domainName != value)
				{
					_domainName = value;
				}
			}
		}

		private string _migdEstination;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_migdEstination", 
			Name = "migdestination", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MigDestination
		{
			get { return _migdEstination; }

			set
			{
				if (_migdEstination != value)
				{
					_migdEstination = value;
				}
			}
		}

		private string _migrEquiresBkUp;

		/// <summary>
		/// Held as text rather than integer, so whatever the column stores arrives unconverted as a
		/// string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_migrEquiresBkUp", 
			Name = "migrequiresbkup", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MigRequiresBkUp
		{
			get { return _migrEquiresBkUp; }

			set
			{
				if (_migrEquiresBkUp != value)
				{
					_migrEquiresBkUp = value;
				}
			}
		}

		private string _profile;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_profile", 
			Name = "profile", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Profile
		{
			get { return _profile; }

			set
			{
				if (_profile != value)
				{
					_profile = value;
				}
			}
		}

		private string _setName;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_setName", 
			Name = "set_name", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SetName
		{
			get { return _setName; }

			set
			{
				if (_setName != value)
				{
					_setName = value;
				}
			}
		}

		private string _spAceMgTechnique;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_spAceMgTechnique", 
			Name = "spacemgtechnique", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SpaceMgTechnique
		{
			get { return _spAceMgTechnique; }

			set
			{
				if (_spAceMgTechnique != value)
				{
					_spAceMgTechnique = value;
				}
			}
		}

		#endregion
		
		/// <summary>
		/// OnCreated is the only construction step. Without an implementation in another part of
		/// the partial class, the call is removed and every field starts null.
		/// </summary>
		public TsmPolicyMGmtClasses()
		{
			OnCreated();
		}

		#region Partials

		/// <summary>
		/// A hook for extra initialization. Since this class has no events, anything set here is
		/// not reported to anyone.
		/// </summary>
		partial void OnCreated();

		#endregion
	}
}
