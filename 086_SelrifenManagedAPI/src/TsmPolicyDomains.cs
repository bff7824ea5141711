/*
 * Maps rows of main.tsm_policy_domains to a LINQ to SQL entity keyed by DomainName, with nullable
 * text and integer columns around it. The short Table and Column attribute names resolve to
 * TableAttribute and ColumnAttribute through the System.Data.Linq.Mapping import, so they mean the
 * same as the long forms used on a few members. Every setter follows one pattern: skip when the
 * value is unchanged, otherwise raise PropertyChanging, write the field, then raise
 * PropertyChanged with the property's name. Loads from the database go through the Storage fields
 * and so raise no events.
 */
namespace Selrifen.ManagedAPI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	
	
	[Table(Name="main.tsm_policy_domains")]
	public class TsmPolicyDomains : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		 /// <summary>
		 /// This instance is shared by every PropertyChanging raise; its empty name tells handlers
		 /// only that something on this object is about to change.
		 /// </summary>
		 private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Integer columns use Nullable&lt;long&gt; so that a NULL stays null instead of reading as
		/// 0.
		/// </summary>
		private Nullable<long> _activateDate;
		
		private string _activeStgpOols;
		
		private Nullable<long> _archRetention;
		
		private Nullable<long> _backRetention;
		
		private string _chGAdMiN;
		
		private Nullable<long> _chGTime;
		
		private string _defMgMtClass;
		
		private string _description;
		
		private string _domainName;
		
		private Nullable<long> _numNodes;
		
		private string _profile;
		
		private string _setLastActivated;
		
		
		/// <summary>
		/// Parameterless so that LINQ to SQL can create the object before it fills the fields from
		/// a row.
		/// </summary>
		public TsmPolicyDomains()
		{
		}
		
        [Column(Storage = "_activateDate", DbType = "integer", CanBeNull = true, Name = "activate_date", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ActivateDate
		{
			get
			{
				return this._activateDate;
			}
			set
			{
				// The comparison is lifted: null against null counts as equal and raises nothing,
				// while 3 to null or null to 3 counts as a change and raises both events.
				if ((this._activateDate != value))
				{
					this.SendPropertyChanging();
					this._activateDate = value;
					this.SendPropertyChanged("ActivateDate");
				}
			}
		}
		
        [Column(Storage = "_activeStgpOols", DbType = "text", CanBeNull = true, Name = "activestgpools", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ActiveStgPools
		{
			get
			{
				return this._activeStgpOols;
			}
			set
			{
				if ((this._activeStgpOols != value))
				{
					this.SendPropertyChanging();
					this._activeStgpOols = value;
					this.SendPropertyChanged("ActiveStgPools");
				}
			}
		}
		
        [Column(Storage = "_archRetention", DbType = "integer", CanBeNull = true, Name = "archretention", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> ArchRetention
		{
			get
			{
				return this._archRetention;
			}
			set
			{
				if ((this._archRetention != value))
				{
					this.SendPropertyChanging();
					this._archRetention = value;
					this.SendPropertyChanged("ArchRetention");
				}
			}
		}
		
		/// <summary>
		/// A few members keep the long ColumnAttribute form; it maps exactly like the short Column
		/// form.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backRetention", DbType="integer", CanBeNull=true, Name="backretention", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> BackRetention
		{
			get
			{
				return this._backRetention;
			}
			set
			{
				if ((this._backRetention != value))
				{
					this.SendPropertyChanging();
					this._backRetention = value;
					this.SendPropertyChanged("BackRetention");
				}
			}
		}
		
        [Column(Storage = "_chGAdMiN", DbType = "text", CanBeNull = true, Name = "chg_admin", AutoSync = AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._chGAdMiN = value;
					this.SendPropertyChanged("ChgAdmin");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._chGTime = value;
					this.SendPropertyChanged("ChgTime");
				}
			}
		}
		
        [Column(Storage = "_defMgMtClass", DbType = "text", CanBeNull = true, Name = "defmgmtclass", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DefMgmtClass
		{
			get
			{
				return this._defMgMtClass;
			}
			set
			{
				if ((this._defMgMtClass != value))
				{
					this.SendPropertyChanging();
					this._defMgMtClass = value;
					this.SendPropertyChanged("DefMgmtClass");
				}
			}
		}
		
        [Column(Storage = "_description", DbType = "text", CanBeNull = true, Name = "description", AutoSync = AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
        /// <summary>
        /// DomainName is the primary key and, unlike the other columns, carries no CanBeNull=true.
        /// The DataContext uses it as the identity of each tracked row.
        /// </summary>
        [Column(Storage = "_domainName", DbType = "text", IsPrimaryKey = true, Name = "domain_name", AutoSync = AutoSync.Never)]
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
					// Raising PropertyChanging before the write is what lets a DataContext
					// snapshot the original value; moving it after the assignment would record the
					// new value as the original.
					this.SendPropertyChanging();
					this._domainName = value;
					this.SendPropertyChanged("DomainName");
				}
			}
		}
		
        [Column(Storage = "_numNodes", DbType = "integer", CanBeNull = true, Name = "num_nodes", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> NumNodes
		{
			get
			{
				return this._numNodes;
			}
			set
			{
				if ((this._numNodes != value))
				{
					this.SendPropertyChanging();
					this._numNodes = value;
					this.SendPropertyChanged("NumNodes");
				}
			}
		}
		
        [Column(Storage = "_profile", DbType = "text", CanBeNull = true, Name = "profile", AutoSync = AutoSync.Never)]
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
					this.SendPropertyChanging();
					this._profile = value;
					this.SendPropertyChanged("Profile");
				}
			}
		}
		
        [Column(Storage = "_setLastActivated", DbType = "text", CanBeNull = true, Name = "set_last_activated", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SetLastActivated
		{
			get
			{
				return this._setLastActivated;
			}
			set
			{
				if ((this._setLastActivated != value))
				{
					this.SendPropertyChanging();
					this._setLastActivated = value;
					// The name passed must match the property name exactly. A typo still compiles,
					// but listeners waiting for SetLastActivated would not refresh.
					this.SendPropertyChanged("SetLastActivated");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		
		
		protected virtual void SendPropertyChanging()
		{
            // Reading the event into a local avoids a NullReferenceException if the last handler
            // unsubscribes on another thread between the check and the call.
            var propertyChanging = this.PropertyChanging;
            if ((propertyChanging != null))
            {
                propertyChanging(this, emptyChangingEventArgs);
            }
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
            // Each raise allocates new arguments carrying the real property name, unlike the
            // shared empty arguments used for the changing event.
            var propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
		}
	}
}
