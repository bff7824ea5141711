/*
 * Maps rows of the table main.tsm_policy_domains to objects, one property per column, with
 * DomainName as the primary key. Each setter compares the new value with its backing field and
 * does nothing when they match. Otherwise it raises PropertyChanging, stores the value, and raises
 * PropertyChanged with the property's name. Subscribers to these events therefore see one
 * notification pair per real change. The mapping attributes point at the private fields through
 * Storage, so a mapper that fills those fields writes them directly and raises no events.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System;
using System.ComponentModel;

namespace Selrifen.ManagedAPI
{
	[Table(Name = "main.tsm_policy_domains")]
	public partial class TsmPolicyDomains : INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region Attributes

		/// <summary>
		/// Nullable so that a NULL in the integer column can be held as null rather than forced to
		/// 0.
		/// </summary>
		private Nullable<long> _activateDate;

		/// <summary>
		/// AutoSync.Never means the mapper does not read this column back from the database after
		/// an insert or update; the object keeps whatever value was last set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_activateDate", 
			Name = "activate_date", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ActivateDate
		{
			get { return _activateDate; }

			set
			{
				// The lifted != on Nullable<long> treats two nulls as equal and null versus any
				// number as different. Setting null over null raises nothing, while setting 5 over
				// null raises both events.
				if (_activateDate != value)
				{
					// Changing is raised before the field is written, so a listener can still read
					// the old value; Changed follows only after the new value is stored.
					SendPropertyChanging();
					_activateDate = value;
					SendPropertyChanged("ActivateDate");
				}
			}
		}

		private string _activeStgpOols;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_activeStgpOols", 
			Name = "activestgpools", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ActiveStgPools
		{
			get { return _activeStgpOols; }

			set
			{
				// String != compares contents ordinally, so assigning an equal but distinct string
				// instance raises no events.
				if (_activeStgpOols != value)
				{
					SendPropertyChanging();
					_activeStgpOols = value;
					SendPropertyChanged("ActiveStgPools");
				}
			}
		}

		private Nullable<long> _archRetention;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_archRetention", 
			Name = "archretention", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ArchRetention
		{
			get { return _archRetention; }

			set
			{
				if (_archRetention != value)
				{
					SendPropertyChanging();
					_archRetention = value;
					SendPropertyChanged("ArchRetention");
				}
			}
		}

		private Nullable<long> _backRetention;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_backRetention", 
			Name = "backretention", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> BackRetention
		{
			get { return _backRetention; }

			set
			{
				if (_backRetention != value)
				{
					SendPropertyChanging();
					_backRetention = value;
					SendPropertyChanged("BackRetention");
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
					SendPropertyChanging();
					_chGAdMiN = value;
					SendPropertyChanged("ChgAdmin");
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
					SendPropertyChanging();
					_chGTime = value;
					SendPropertyChanged("ChgTime");
				}
			}
		}

		private string _defMgMtClass;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_defMgMtClass", 
			Name = "defmgmtclass", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DefMgmtClass
		{
			get { return _defMgMtClass; }

			set
			{
				if (_defMgMtClass != value)
				{
					SendPropertyChanging();
					_defMgMtClass = value;
					SendPropertyChanged("DefMgmtClass");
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
					SendPropertyChanging();
					_description = value;
					SendPropertyChanged("Description");
				}
			}
		}

		private string _domainName;

		/// <summary>
		/// IsPrimaryKey identifies each row by DomainName alone. Changing it on an object the
		/// mapper already tracks alters the key it was loaded under.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_domainName", 
			Name = "domain_name", 
			DbType = "text", 
			IsPrimaryKey = true, 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DomainName
		{
			get { return _domainName; }

			set
			{
				if (_domainName != value)
				{
					SendPropertyChanging();
					_domainName = value;
					SendPropertyChanged("DomainName");
				}
			}
		}

		private Nullable<long> _numNodes;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_numNodes", 
			Name = "num_nodes", 
			DbType = "integer", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> NumNodes
		{
			get { return _numNodes; }

			set
			{
				if (_numNodes != value)
				{
					SendPropertyChanging();
					_numNodes = value;
					SendPropertyChanged("NumNodes");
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
					SendPropertyChanging();
					_profile = value;
					SendPropertyChanged("Profile");
				}
			}
		}

		private string _setLastActivated;

		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage = "_setLastActivated", 
			Name = "set_last_activated", 
			DbType = "text", 
			AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SetLastActivated
		{
			get { return _setLastActivated; }

			set
			{
				if (_setLastActivated != value)
				{
					SendPropertyChanging();
					_setLastActivated = value;
					SendPropertyChanged("SetLastActivated");
				}
			}
		}

		#endregion
		
		/// <summary>
		/// OnCreated runs on every construction. If no other part of this partial class implements
		/// it, the language drops the call entirely.
		/// </summary>
		public TsmPolicyDomains()
		{
			OnCreated();
		}

		#region INotifyPropertyChanging & Changed

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// One static instance serves every object and every property. Its property name is the
		/// empty string, so Changing listeners learn only that something on the object is about to
		/// change, not which property.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		/// <summary>
		/// When no handler is attached, nothing happens. The event only signals that a change is
		/// coming and carries no value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
				PropertyChanging(this, emptyChangingEventArgs);
		}

		/// <summary>
		/// Unlike SendPropertyChanging, this builds fresh event args on each call so the exact
		/// property name reaches listeners.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region Partials

		/// <summary>
		/// Implementing this in another part of the partial class lets extra setup run after the
		/// fields take their defaults. All of those defaults are null.
		/// </summary>
		partial void OnCreated();

		#endregion
	}
}
