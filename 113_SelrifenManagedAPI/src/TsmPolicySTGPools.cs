/*
 * Maps rows of main.tsm_policy_stgpools to objects that LINQ to SQL can track for changes, with
 * stgpool_name as the primary key. Each property pairs a private field named in its Column Storage
 * setting with a setter. When the value differs, that setter raises PropertyChanging, stores the
 * value, then raises PropertyChanged with the property's name. Loading writes the fields directly,
 * so materializing a row raises no events; only later assignments do. Every notification goes
 * through the two protected helpers, and the changing event always reuses one shared argument
 * object whose property name is empty.
 */
using System.Data.Linq.Mapping;
using System;
using System.Data.Linq;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Implementing INotifyPropertyChanging lets a DataContext wait for the first PropertyChanging
	/// from an entity before copying its original values, instead of snapshotting every loaded row
	/// up front.
	/// </summary>
	[Table(Name = "main.tsm_policy_stgpools")]
	public class TsmPolicySTGPools : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields that the mapper writes through Storage. Assigning one of them in code
		/// skips both events, so subscribers, including a tracking DataContext, would not see that
		/// change.
		/// </summary>
		private string _access;
		private string _activeDataStgpOols;
		private string _cache;
		private string _chGAdMiN;
		/// <summary>
		/// Integer columns use Nullable&lt;long&gt;, so a NULL in the row reads as null rather than
		/// 0.
		/// </summary>
		private System.Nullable<long> _chGTime;
		private string _collocate;
		private string _copyContinue;
		private string _copyStgpOols;
		private string _crcData;
		private string _dataFormat;
		private string _description;
		private string _devcLass;
		/// <summary>
		/// est_capacity_mb is mapped as text, so the value arrives as a string and must be parsed
		/// before any arithmetic. The pct_ columns further down are mapped the same way.
		/// </summary>
		private string _estCapacityMb;
		private System.Nullable<long> _highMig;
		private System.Nullable<long> _lowMig;
		private System.Nullable<long> _maXsCratch;
		private System.Nullable<long> _maXsIze;
		private string _migcOntinue;
		private System.Nullable<long> _migdElay;
		private System.Nullable<long> _migpRocess;
		private string _migrmB;
		private string _migrrUnning;
		private System.Nullable<long> _migrsEconds;
		private string _nextStgpOol;
		private string _offSiteRcLmlImit;
		private string _ovFLocation;
		private string _pcTlOgical;
		private string _pcTmigr;
		private string _pcTuTilized;
		private string _poolType;
		private System.Nullable<long> _reclaim;
		private System.Nullable<long> _reclaimProcess;
		private string _reclaimsTgpOol;
		private string _reclamationType;
		private string _recLrUnning;
		private System.Nullable<long> _reuseDelay;
		private string _shredCount;
		/// <summary>
		/// Primary-key backing field; see the notes on StgPoolName.
		/// </summary>
		private string _stgpOolName;

		/// <summary>
		/// Raised before a field changes. Subscribers always receive emptyChangingEventArgs, so
		/// they learn that this object is about to change but not which property.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// Raised after a field changes, carrying the public property name such as "HighMig", not
		/// the column name "highmig".
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// LINQ to SQL creates entities through this parameterless constructor when it materializes
		/// query results, then fills the fields.
		/// </summary>
		public TsmPolicySTGPools()
		{
		}
		/// <summary>
		/// AutoSync.Never: after an insert or update the mapper does not read this column back, so
		/// the object keeps whatever value it was given.
		/// </summary>
		[Column(Storage = "_access", Name = "access", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Access
		{
			get
			{
				return this._access;
			}
			set
			{
				// String comparison is by value, so assigning an equal string, or null over null,
				// raises no events and leaves the entity unmarked.
				if ((this._access != value))
				{
					// PropertyChanging has to fire before the assignment. A DataContext tracking
					// this object copies the old values when it receives the event, and after the
					// assignment it would capture the new value instead, losing the original.
					this.SendPropertyChanging();
					this._access = value;
					// The literal must match the property name exactly, because listeners look the
					// property up by this string; renaming a property means updating its literal
					// too.
					this.SendPropertyChanged("Access");
				}
			}
		}
		[Column(Storage = "_activeDataStgpOols", Name = "activedatastgpools", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ActiveDataStgPools
		{
			get
			{
				return this._activeDataStgpOols;
			}
			set
			{
				if ((this._activeDataStgpOols != value))
				{
					this.SendPropertyChanging();
					this._activeDataStgpOols = value;
					this.SendPropertyChanged("ActiveDataStgPools");
				}
			}
		}
		[Column(Storage = "_cache", Name = "cache", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Cache
		{
			get
			{
				return this._cache;
			}
			set
			{
				if ((this._cache != value))
				{
					this.SendPropertyChanging();
					this._cache = value;
					this.SendPropertyChanged("Cache");
				}
			}
		}
		/// <summary>
		/// Uses the same chg_admin and chg_time columns as the policy-set mapping. Here, though,
		/// assignments raise notifications; in that mapping they do not.
		/// </summary>
		[Column(Storage = "_chGAdMiN", Name = "chg_admin", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		/// <summary>
		/// Maps chg_time as a nullable integer; in the setter, null compared with null counts as
		/// unchanged.
		/// </summary>
		[Column(Storage = "_chGTime", Name = "chg_time", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ChgTime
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
		[Column(Storage = "_collocate", Name = "collocate", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Collocate
		{
			get
			{
				return this._collocate;
			}
			set
			{
				if ((this._collocate != value))
				{
					this.SendPropertyChanging();
					this._collocate = value;
					this.SendPropertyChanged("Collocate");
				}
			}
		}
		[Column(Storage = "_copyContinue", Name = "copycontinue", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CopyContinue
		{
			get
			{
				return this._copyContinue;
			}
			set
			{
				if ((this._copyContinue != value))
				{
					this.SendPropertyChanging();
					this._copyContinue = value;
					this.SendPropertyChanged("CopyContinue");
				}
			}
		}
		[Column(Storage = "_copyStgpOols", Name = "copystgpools", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CopyStgPools
		{
			get
			{
				return this._copyStgpOols;
			}
			set
			{
				if ((this._copyStgpOols != value))
				{
					this.SendPropertyChanging();
					this._copyStgpOols = value;
					this.SendPropertyChanged("CopyStgPools");
				}
			}
		}
		[Column(Storage = "_crcData", Name = "crcdata", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CrcData
		{
			get
			{
				return this._crcData;
			}
			set
			{
				if ((this._crcData != value))
				{
					this.SendPropertyChanging();
					this._crcData = value;
					this.SendPropertyChanged("CrcData");
				}
			}
		}
		[Column(Storage = "_dataFormat", Name = "dataformat", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DataFormat
		{
			get
			{
				return this._dataFormat;
			}
			set
			{
				if ((this._dataFormat != value))
				{
					this.SendPropertyChanging();
					this._dataFormat = value;
					this.SendPropertyChanged("DataFormat");
				}
			}
		}
		[Column(Storage = "_description", Name = "description", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		[Column(Storage = "_devcLass", Name = "devclass", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DevClass
		{
			get
			{
				return this._devcLass;
			}
			set
			{
				if ((this._devcLass != value))
				{
					this.SendPropertyChanging();
					this._devcLass = value;
					this.SendPropertyChanged("DevClass");
				}
			}
		}
		[Column(Storage = "_estCapacityMb", Name = "est_capacity_mb", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string EstCapacityMb
		{
			get
			{
				return this._estCapacityMb;
			}
			set
			{
				if ((this._estCapacityMb != value))
				{
					this.SendPropertyChanging();
					this._estCapacityMb = value;
					this.SendPropertyChanged("EstCapacityMb");
				}
			}
		}
		[Column(Storage = "_highMig", Name = "highmig", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> HighMig
		{
			get
			{
				return this._highMig;
			}
			set
			{
				// Worked case: setting HighMig from null to 90 raises PropertyChanging, stores 90,
				// then raises PropertyChanged("HighMig"). Setting 90 again raises neither, because
				// 90 != 90 is false.
				if ((this._highMig != value))
				{
					this.SendPropertyChanging();
					this._highMig = value;
					this.SendPropertyChanged("HighMig");
				}
			}
		}
		[Column(Storage = "_lowMig", Name = "lowmig", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> LowMig
		{
			get
			{
				return this._lowMig;
			}
			set
			{
				if ((this._lowMig != value))
				{
					this.SendPropertyChanging();
					this._lowMig = value;
					this.SendPropertyChanged("LowMig");
				}
			}
		}
		[Column(Storage = "_maXsCratch", Name = "maxscratch", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> MaxScratch
		{
			get
			{
				return this._maXsCratch;
			}
			set
			{
				if ((this._maXsCratch != value))
				{
					this.SendPropertyChanging();
					this._maXsCratch = value;
					this.SendPropertyChanged("MaxScratch");
				}
			}
		}
		[Column(Storage = "_maXsIze", Name = "maxsize", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> MaxSize
		{
			get
			{
				return this._maXsIze;
			}
			set
			{
				if ((this._maXsIze != value))
				{
					this.SendPropertyChanging();
					this._maXsIze = value;
					this.SendPropertyChanged("MaxSize");
				}
			}
		}
		[Column(Storage = "_migcOntinue", Name = "migcontinue", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string MigContinue
		{
			get
			{
				return this._migcOntinue;
			}
			set
			{
				if ((this._migcOntinue != value))
				{
					this.SendPropertyChanging();
					this._migcOntinue = value;
					this.SendPropertyChanged("MigContinue");
				}
			}
		}
		[Column(Storage = "_migdElay", Name = "migdelay", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> MigDelay
		{
			get
			{
				return this._migdElay;
			}
			set
			{
				if ((this._migdElay != value))
				{
					this.SendPropertyChanging();
					this._migdElay = value;
					this.SendPropertyChanged("MigDelay");
				}
			}
		}
		[Column(Storage = "_migpRocess", Name = "migprocess", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> MigProcess
		{
			get
			{
				return this._migpRocess;
			}
			set
			{
				if ((this._migpRocess != value))
				{
					this.SendPropertyChanging();
					this._migpRocess = value;
					this.SendPropertyChanged("MigProcess");
				}
			}
		}
		/// <summary>
		/// migr_mb is mapped as text while migr_seconds is an integer, so they come back as string
		/// and Nullable&lt;long&gt; respectively.
		/// </summary>
		[Column(Storage = "_migrmB", Name = "migr_mb", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string MigrMb
		{
			get
			{
				return this._migrmB;
			}
			set
			{
				if ((this._migrmB != value))
				{
					this.SendPropertyChanging();
					this._migrmB = value;
					this.SendPropertyChanged("MigrMb");
				}
			}
		}
		[Column(Storage = "_migrrUnning", Name = "migr_running", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string MigrRunning
		{
			get
			{
				return this._migrrUnning;
			}
			set
			{
				if ((this._migrrUnning != value))
				{
					this.SendPropertyChanging();
					this._migrrUnning = value;
					this.SendPropertyChanged("MigrRunning");
				}
			}
		}
		[Column(Storage = "_migrsEconds", Name = "migr_seconds", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> MigrSeconds
		{
			get
			{
				return this._migrsEconds;
			}
			set
			{
				if ((this._migrsEconds != value))
				{
					this.SendPropertyChanging();
					this._migrsEconds = value;
					this.SendPropertyChanged("MigrSeconds");
				}
			}
		}
		/// <summary>
		/// NextStgPool is a plain text column with no mapped association to another row. Reaching
		/// the named pool's own row takes a separate query on StgPoolName.
		/// </summary>
		[Column(Storage = "_nextStgpOol", Name = "nextstgpool", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string NextStgPool
		{
			get
			{
				return this._nextStgpOol;
			}
			set
			{
				if ((this._nextStgpOol != value))
				{
					this.SendPropertyChanging();
					this._nextStgpOol = value;
					this.SendPropertyChanged("NextStgPool");
				}
			}
		}
		[Column(Storage = "_offSiteRcLmlImit", Name = "offsiterclmlimit", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OffsiteRclmLimit
		{
			get
			{
				return this._offSiteRcLmlImit;
			}
			set
			{
				if ((this._offSiteRcLmlImit != value))
				{
					this.SendPropertyChanging();
					this._offSiteRcLmlImit = value;
					this.SendPropertyChanged("OffsiteRclmLimit");
				}
			}
		}
		[Column(Storage = "_ovFLocation", Name = "ovflocation", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string OvfLocation
		{
			get
			{
				return this._ovFLocation;
			}
			set
			{
				if ((this._ovFLocation != value))
				{
					this.SendPropertyChanging();
					this._ovFLocation = value;
					this.SendPropertyChanged("OvfLocation");
				}
			}
		}
		/// <summary>
		/// Text like the other pct_ columns; a value such as "45.2" stays a string until the caller
		/// converts it.
		/// </summary>
		[Column(Storage = "_pcTlOgical", Name = "pct_logical", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PctLogical
		{
			get
			{
				return this._pcTlOgical;
			}
			set
			{
				if ((this._pcTlOgical != value))
				{
					this.SendPropertyChanging();
					this._pcTlOgical = value;
					this.SendPropertyChanged("PctLogical");
				}
			}
		}
		[Column(Storage = "_pcTmigr", Name = "pct_migr", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PctMigr
		{
			get
			{
				return this._pcTmigr;
			}
			set
			{
				if ((this._pcTmigr != value))
				{
					this.SendPropertyChanging();
					this._pcTmigr = value;
					this.SendPropertyChanged("PctMigr");
				}
			}
		}
		[Column(Storage = "_pcTuTilized", Name = "pct_utilized", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PctUtilized
		{
			get
			{
				return this._pcTuTilized;
			}
			set
			{
				if ((this._pcTuTilized != value))
				{
					this.SendPropertyChanging();
					this._pcTuTilized = value;
					this.SendPropertyChanged("PctUtilized");
				}
			}
		}
		[Column(Storage = "_poolType", Name = "pooltype", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PoolType
		{
			get
			{
				return this._poolType;
			}
			set
			{
				if ((this._poolType != value))
				{
					this.SendPropertyChanging();
					this._poolType = value;
					this.SendPropertyChanged("PoolType");
				}
			}
		}
		[Column(Storage = "_reclaim", Name = "reclaim", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Reclaim
		{
			get
			{
				return this._reclaim;
			}
			set
			{
				if ((this._reclaim != value))
				{
					this.SendPropertyChanging();
					this._reclaim = value;
					this.SendPropertyChanged("Reclaim");
				}
			}
		}
		[Column(Storage = "_reclaimProcess", Name = "reclaimprocess", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ReclaimProcess
		{
			get
			{
				return this._reclaimProcess;
			}
			set
			{
				if ((this._reclaimProcess != value))
				{
					this.SendPropertyChanging();
					this._reclaimProcess = value;
					this.SendPropertyChanged("ReclaimProcess");
				}
			}
		}
		/// <summary>
		/// ReclaimStgPool is likewise just a name, so the pool it refers to is found by querying
		/// StgPoolName.
		/// </summary>
		[Column(Storage = "_reclaimsTgpOol", Name = "reclaimstgpool", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ReclaimStgPool
		{
			get
			{
				return this._reclaimsTgpOol;
			}
			set
			{
				if ((this._reclaimsTgpOol != value))
				{
					this.SendPropertyChanging();
					this._reclaimsTgpOol = value;
					this.SendPropertyChanged("ReclaimStgPool");
				}
			}
		}
		[Column(Storage = "_reclamationType", Name = "reclamationtype", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ReclamationType
		{
			get
			{
				return this._reclamationType;
			}
			set
			{
				if ((this._reclamationType != value))
				{
					this.SendPropertyChanging();
					this._reclamationType = value;
					this.SendPropertyChanged("ReclamationType");
				}
			}
		}
		[Column(Storage = "_recLrUnning", Name = "recl_running", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ReclRunning
		{
			get
			{
				return this._recLrUnning;
			}
			set
			{
				if ((this._recLrUnning != value))
				{
					this.SendPropertyChanging();
					this._recLrUnning = value;
					this.SendPropertyChanged("ReclRunning");
				}
			}
		}
		[Column(Storage = "_reuseDelay", Name = "reusedelay", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ReuseDelay
		{
			get
			{
				return this._reuseDelay;
			}
			set
			{
				if ((this._reuseDelay != value))
				{
					this.SendPropertyChanging();
					this._reuseDelay = value;
					this.SendPropertyChanged("ReuseDelay");
				}
			}
		}
		[Column(Storage = "_shredCount", Name = "shred_count", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ShredCount
		{
			get
			{
				return this._shredCount;
			}
			set
			{
				if ((this._shredCount != value))
				{
					this.SendPropertyChanging();
					this._shredCount = value;
					this.SendPropertyChanged("ShredCount");
				}
			}
		}
		/// <summary>
		/// This is the only column with IsPrimaryKey. LINQ to SQL keys its identity cache on
		/// stgpool_name, so within one DataContext, queries returning the same pool name yield the
		/// same instance. Changing this value on a tracked object is rejected when changes are
		/// submitted.
		/// </summary>
		[Column(Storage = "_stgpOolName", Name = "stgpool_name", DbType = "text", IsPrimaryKey = true, AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string StgPoolName
		{
			get
			{
				return this._stgpOolName;
			}
			set
			{
				if ((this._stgpOolName != value))
				{
					// The key follows the same order as every other column: changing event, then
					// assignment, then changed event.
					this.SendPropertyChanging();
					this._stgpOolName = value;
					this.SendPropertyChanged("StgPoolName");
				}
			}
		}

		/// <summary>
		/// Virtual so a subclass can add work around each change. An override that skips the base
		/// call stops PropertyChanging subscribers, including change tracking, from hearing about
		/// edits.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber the event field is null and the call does nothing, so on an
			// unattached object a setter costs little more than its comparison.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Builds new event arguments on each call, carrying the name passed by the setter, so
		/// listeners can tell which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Raised only after the field holds the new value, so a handler that reads the
				// property sees the updated value.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// A single static args object with an empty property name is created once for the type and
		/// reused for every PropertyChanging raise, so no allocation happens per change; its
		/// PropertyName is read-only, so sharing it is harmless.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
