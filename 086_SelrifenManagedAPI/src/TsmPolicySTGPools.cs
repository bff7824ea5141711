/*
 * Maps each row of main.tsm_policy_stgpools to one LINQ to SQL entity keyed by stgpool_name, with
 * one property per column. Every setter runs the same sequence: it returns early if the new value
 * equals the stored one, raises PropertyChanging, stores the value, then raises PropertyChanged
 * with the property's own name. The two protected Send methods are the only places either event is
 * fired. Because the class implements INotifyPropertyChanging, a DataContext tracking it can wait
 * for the first PropertyChanging before copying the original values, instead of copying each
 * object as soon as it loads.
 */
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The Table name, schema prefix included, is the name LINQ to SQL puts into the SQL it
	/// generates.
	/// </summary>
	[Table(Name="main.tsm_policy_stgpools")]
	public class TsmPolicySTGPools : INotifyPropertyChanging, INotifyPropertyChanged
	{
		public TsmPolicySTGPools()
		{
		}

		private string _access;

		/// <summary>
		/// Storage names the backing field, so rows loaded from the database go straight into
		/// _access without running the setter or raising either event. Only assignments made from
		/// code notify.
		/// </summary>
		[Column(Storage="_access", Name="access", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Access
		{
			get
			{
				return _access;
			}
			set
			{
				// String != compares contents, so assigning a different string instance with the
				// same text counts as no change and raises nothing.
				if ((_access != value))
				{
					// PropertyChanging fires while the field still holds the old value, so a
					// listening change tracker can capture the original first. Raising it after
					// the assignment would record the new value as the original.
					this.SendPropertyChanging();
					_access = value;
					// The name passed is the property name, not the column name (access) or the
					// field name, so listeners that match on "Access" see the change.
					this.SendPropertyChanged("Access");
				}
			}
		}

		private string _activeDataStgpOols;

		/// <summary>
		/// The value is held as one string, and nothing here splits or validates its contents.
		/// </summary>
		[Column(Storage="_activeDataStgpOols", Name="activedatastgpools", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ActiveDataStgPools
		{
			get
			{
				return _activeDataStgpOols;
			}
			set
			{
				if ((_activeDataStgpOols != value))
				{
					this.SendPropertyChanging();
					_activeDataStgpOols = value;
					this.SendPropertyChanged("ActiveDataStgPools");
				}
			}
		}

		private string _cache;

		[Column(Storage="_cache", Name="cache", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Cache
		{
			get
			{
				return _cache;
			}
			set
			{
				if ((_cache != value))
				{
					this.SendPropertyChanging();
					_cache = value;
					this.SendPropertyChanged("Cache");
				}
			}
		}

		private string _chGAdMiN;

		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ChgAdmin
		{
			get
			{
				return _chGAdMiN;
			}
			set
			{
				if ((_chGAdMiN != value))
				{
					this.SendPropertyChanging();
					_chGAdMiN = value;
					this.SendPropertyChanged("ChgAdmin");
				}
			}
		}

		private System.Nullable<long> _chGTime;

		/// <summary>
		/// SQL integer maps to a 64-bit long. Nullable, so a NULL chg_time loads as null.
		/// </summary>
		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ChgTime
		{
			get
			{
				return _chGTime;
			}
			set
			{
				// The comparison is lifted over Nullable: null to null is no change, while null to
				// 0 or 0 to null is a change and raises both events.
				if ((_chGTime != value))
				{
					this.SendPropertyChanging();
					_chGTime = value;
					this.SendPropertyChanged("ChgTime");
				}
			}
		}

		private string _collocate;

		[Column(Storage="_collocate", Name="collocate", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Collocate
		{
			get
			{
				return _collocate;
			}
			set
			{
				if ((_collocate != value))
				{
					this.SendPropertyChanging();
					_collocate = value;
					this.SendPropertyChanged("Collocate");
				}
			}
		}

		private string _copyContinue;

		[Column(Storage="_copyContinue", Name="copycontinue", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CopyContinue
		{
			get
			{
				return _copyContinue;
			}
			set
			{
				if ((_copyContinue != value))
				{
					this.SendPropertyChanging();
					_copyContinue = value;
					this.SendPropertyChanged("CopyContinue");
				}
			}
		}

		private string _copyStgpOols;

		/// <summary>
		/// Like ActiveDataStgPools, this is a single text value that is stored as given.
		/// </summary>
		[Column(Storage="_copyStgpOols", Name="copystgpools", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CopyStgPools
		{
			get
			{
				return _copyStgpOols;
			}
			set
			{
				if ((_copyStgpOols != value))
				{
					this.SendPropertyChanging();
					_copyStgpOols = value;
					this.SendPropertyChanged("CopyStgPools");
				}
			}
		}

		private string _crcData;

		[Column(Storage="_crcData", Name="crcdata", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CrcData
		{
			get
			{
				return _crcData;
			}
			set
			{
				if ((_crcData != value))
				{
					this.SendPropertyChanging();
					_crcData = value;
					this.SendPropertyChanged("CrcData");
				}
			}
		}

		private string _dataFormat;

		[Column(Storage="_dataFormat", Name="dataformat", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DataFormat
		{
			get
			{
				return _dataFormat;
			}
			set
			{
				if ((_dataFormat != value))
				{
					this.SendPropertyChanging();
					_dataFormat = value;
					this.SendPropertyChanged("DataFormat");
				}
			}
		}

		private string _description;

		[Column(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if ((_description != value))
				{
					this.SendPropertyChanging();
					_description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}

		private string _devcLass;

		[Column(Storage="_devcLass", Name="devclass", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DevClass
		{
			get
			{
				return _devcLass;
			}
			set
			{
				if ((_devcLass != value))
				{
					this.SendPropertyChanging();
					_devcLass = value;
					this.SendPropertyChanged("DevClass");
				}
			}
		}

		private string _estCapacityMb;

		/// <summary>
		/// Capacity is stored as text rather than as a number. A value such as "1024.5" therefore
		/// arrives as a string, and any arithmetic means the caller must parse it first.
		/// </summary>
		[Column(Storage="_estCapacityMb", Name="est_capacity_mb", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EstCapacityMb
		{
			get
			{
				return _estCapacityMb;
			}
			set
			{
				if ((_estCapacityMb != value))
				{
					this.SendPropertyChanging();
					_estCapacityMb = value;
					this.SendPropertyChanged("EstCapacityMb");
				}
			}
		}

		private System.Nullable<long> _highMig;

		[Column(Storage="_highMig", Name="highmig", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> HighMig
		{
			get
			{
				return _highMig;
			}
			set
			{
				// Example: with _highMig at 90, assigning 90 raises nothing. Assigning 80 raises
				// PropertyChanging, stores 80, then raises PropertyChanged("HighMig").
				if ((_highMig != value))
				{
					this.SendPropertyChanging();
					_highMig = value;
					this.SendPropertyChanged("HighMig");
				}
			}
		}

		private System.Nullable<long> _lowMig;

		[Column(Storage="_lowMig", Name="lowmig", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> LowMig
		{
			get
			{
				return _lowMig;
			}
			set
			{
				if ((_lowMig != value))
				{
					this.SendPropertyChanging();
					_lowMig = value;
					this.SendPropertyChanged("LowMig");
				}
			}
		}

		private System.Nullable<long> _maXsCratch;

		[Column(Storage="_maXsCratch", Name="maxscratch", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MaxScratch
		{
			get
			{
				return _maXsCratch;
			}
			set
			{
				if ((_maXsCratch != value))
				{
					this.SendPropertyChanging();
					_maXsCratch = value;
					this.SendPropertyChanged("MaxScratch");
				}
			}
		}

		private System.Nullable<long> _maXsIze;

		/// <summary>
		/// Integer columns map to long?, so a NULL maxsize stays null here and is not turned into
		/// 0.
		/// </summary>
		[Column(Storage="_maXsIze", Name="maxsize", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MaxSize
		{
			get
			{
				return _maXsIze;
			}
			set
			{
				if ((_maXsIze != value))
				{
					this.SendPropertyChanging();
					_maXsIze = value;
					this.SendPropertyChanged("MaxSize");
				}
			}
		}

		private string _migcOntinue;

		[Column(Storage="_migcOntinue", Name="migcontinue", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string MigContinue
		{
			get
			{
				return _migcOntinue;
			}
			set
			{
				if ((_migcOntinue != value))
				{
					this.SendPropertyChanging();
					_migcOntinue = value;
					this.SendPropertyChanged("MigContinue");
				}
			}
		}

		private System.Nullable<long> _migdElay;

		[Column(Storage="_migdElay", Name="migdelay", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MigDelay
		{
			get
			{
				return _migdElay;
			}
			set
			{
				if ((_migdElay != value))
				{
					this.SendPropertyChanging();
					_migdElay = value;
					this.SendPropertyChanged("MigDelay");
				}
			}
		}

		private System.Nullable<long> _migpRocess;

		[Column(Storage="_migpRocess", Name="migprocess", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MigProcess
		{
			get
			{
				return _migpRocess;
			}
			set
			{
				if ((_migpRocess != value))
				{
					this.SendPropertyChanging();
					_migpRocess = value;
					this.SendPropertyChanged("MigProcess");
				}
			}
		}

		private string _migrmB;

		[Column(Storage="_migrmB", Name="migr_mb", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string MigrMb
		{
			get
			{
				return _migrmB;
			}
			set
			{
				if ((_migrmB != value))
				{
					this.SendPropertyChanging();
					_migrmB = value;
					this.SendPropertyChanged("MigrMb");
				}
			}
		}

		private string _migrrUnning;

		[Column(Storage="_migrrUnning", Name="migr_running", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string MigrRunning
		{
			get
			{
				return _migrrUnning;
			}
			set
			{
				if ((_migrrUnning != value))
				{
					this.SendPropertyChanging();
					_migrrUnning = value;
					this.SendPropertyChanged("MigrRunning");
				}
			}
		}

		private System.Nullable<long> _migrsEconds;

		/// <summary>
		/// Unlike the text columns MigrMb and MigrRunning beside it, this one is numeric and can be
		/// compared without parsing.
		/// </summary>
		[Column(Storage="_migrsEconds", Name="migr_seconds", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MigrSeconds
		{
			get
			{
				return _migrsEconds;
			}
			set
			{
				if ((_migrsEconds != value))
				{
					this.SendPropertyChanging();
					_migrsEconds = value;
					this.SendPropertyChanged("MigrSeconds");
				}
			}
		}

		private string _nextStgpOol;

		/// <summary>
		/// Only the name of another pool is held. No association attribute links it to a
		/// TsmPolicySTGPools row, so getting that pool's entity takes a separate query on
		/// StgPoolName.
		/// </summary>
		[Column(Storage="_nextStgpOol", Name="nextstgpool", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string NextStgPool
		{
			get
			{
				return _nextStgpOol;
			}
			set
			{
				if ((_nextStgpOol != value))
				{
					this.SendPropertyChanging();
					_nextStgpOol = value;
					this.SendPropertyChanged("NextStgPool");
				}
			}
		}

		private string _offSiteRcLmlImit;

		[Column(Storage="_offSiteRcLmlImit", Name="offsiterclmlimit", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string OffsiteRclmLimit
		{
			get
			{
				return _offSiteRcLmlImit;
			}
			set
			{
				if ((_offSiteRcLmlImit != value))
				{
					this.SendPropertyChanging();
					_offSiteRcLmlImit = value;
					this.SendPropertyChanged("OffsiteRclmLimit");
				}
			}
		}

		private string _ovFLocation;

		[Column(Storage="_ovFLocation", Name="ovflocation", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string OvfLocation
		{
			get
			{
				return _ovFLocation;
			}
			set
			{
				if ((_ovFLocation != value))
				{
					this.SendPropertyChanging();
					_ovFLocation = value;
					this.SendPropertyChanged("OvfLocation");
				}
			}
		}

		private string _pcTlOgical;

		/// <summary>
		/// The pct_ columns are text, so sorting or comparing them uses string order, in which "9"
		/// sorts after "10".
		/// </summary>
		[Column(Storage="_pcTlOgical", Name="pct_logical", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PctLogical
		{
			get
			{
				return _pcTlOgical;
			}
			set
			{
				if ((_pcTlOgical != value))
				{
					this.SendPropertyChanging();
					_pcTlOgical = value;
					this.SendPropertyChanged("PctLogical");
				}
			}
		}

		private string _pcTmigr;

		[Column(Storage="_pcTmigr", Name="pct_migr", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PctMigr
		{
			get
			{
				return _pcTmigr;
			}
			set
			{
				if ((_pcTmigr != value))
				{
					this.SendPropertyChanging();
					_pcTmigr = value;
					this.SendPropertyChanged("PctMigr");
				}
			}
		}

		private string _pcTuTilized;

		[Column(Storage="_pcTuTilized", Name="pct_utilized", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PctUtilized
		{
			get
			{
				return _pcTuTilized;
			}
			set
			{
				if ((_pcTuTilized != value))
				{
					this.SendPropertyChanging();
					_pcTuTilized = value;
					this.SendPropertyChanged("PctUtilized");
				}
			}
		}

		private string _poolType;

		[Column(Storage="_poolType", Name="pooltype", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PoolType
		{
			get
			{
				return _poolType;
			}
			set
			{
				if ((_poolType != value))
				{
					this.SendPropertyChanging();
					_poolType = value;
					this.SendPropertyChanged("PoolType");
				}
			}
		}

		private System.Nullable<long> _reclaim;

		[Column(Storage="_reclaim", Name="reclaim", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Reclaim
		{
			get
			{
				return _reclaim;
			}
			set
			{
				if ((_reclaim != value))
				{
					this.SendPropertyChanging();
					_reclaim = value;
					this.SendPropertyChanged("Reclaim");
				}
			}
		}

		private System.Nullable<long> _reclaimProcess;

		[Column(Storage="_reclaimProcess", Name="reclaimprocess", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ReclaimProcess
		{
			get
			{
				return _reclaimProcess;
			}
			set
			{
				if ((_reclaimProcess != value))
				{
					this.SendPropertyChanging();
					_reclaimProcess = value;
					this.SendPropertyChanged("ReclaimProcess");
				}
			}
		}

		private string _reclaimsTgpOol;

		[Column(Storage="_reclaimsTgpOol", Name="reclaimstgpool", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ReclaimStgPool
		{
			get
			{
				return _reclaimsTgpOol;
			}
			set
			{
				if ((_reclaimsTgpOol != value))
				{
					this.SendPropertyChanging();
					_reclaimsTgpOol = value;
					this.SendPropertyChanged("ReclaimStgPool");
				}
			}
		}

		private string _reclamationType;

		[Column(Storage="_reclamationType", Name="reclamationtype", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ReclamationType
		{
			get
			{
				return _reclamationType;
			}
			set
			{
				if ((_reclamationType != value))
				{
					this.SendPropertyChanging();
					_reclamationType = value;
					this.SendPropertyChanged("ReclamationType");
				}
			}
		}

		private string _recLrUnning;

		[Column(Storage="_recLrUnning", Name="recl_running", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ReclRunning
		{
			get
			{
				return _recLrUnning;
			}
			set
			{
				if ((_recLrUnning != value))
				{
					this.SendPropertyChanging();
					_recLrUnning = value;
					this.SendPropertyChanged("ReclRunning");
				}
			}
		}

		private System.Nullable<long> _reuseDelay;

		[Column(Storage="_reuseDelay", Name="reusedelay", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ReuseDelay
		{
			get
			{
				return _reuseDelay;
			}
			set
			{
				if ((_reuseDelay != value))
				{
					this.SendPropertyChanging();
					_reuseDelay = value;
					this.SendPropertyChanged("ReuseDelay");
				}
			}
		}

		private string _shredCount;

		[Column(Storage="_shredCount", Name="shred_count", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ShredCount
		{
			get
			{
				return _shredCount;
			}
			set
			{
				if ((_shredCount != value))
				{
					this.SendPropertyChanging();
					_shredCount = value;
					this.SendPropertyChanged("ShredCount");
				}
			}
		}

		private string _stgpOolName;

		/// <summary>
		/// StgPoolName is the only IsPrimaryKey member, so the DataContext identifies entities by
		/// it. Two queries that return the same pool name yield the same tracked object, and
		/// updates and deletes select the row by stgpool_name. LINQ to SQL does not accept a
		/// changed value for this identity member on an attached entity when changes are submitted.
		/// </summary>
		[Column(Storage="_stgpOolName", Name="stgpool_name", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string StgPoolName
		{
			get
			{
				return _stgpOolName;
			}
			set
			{
				// A new entity starts with a null key, which differs from any name, so the first
				// assignment always raises both events.
				if ((_stgpOolName != value))
				{
					this.SendPropertyChanging();
					_stgpOolName = value;
					this.SendPropertyChanged("StgPoolName");
				}
			}
		}

		/// <summary>
		/// Nullable, because there may be no subscriber. Both Send methods check for null before
		/// invoking.
		/// </summary>
		public event PropertyChangingEventHandler? PropertyChanging;
		/// <summary>
		/// One static args instance with an empty name is reused for every PropertyChanging.
		/// Listeners learn that the object is about to change, but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		/// <summary>
		/// Virtual so that a subclass can extend it. An override that skips the base call stops
		/// every listener, a change tracker included, from hearing that a value is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Allocates new args on each call because each carries the property name. When no one
		/// subscribes, no args object is created.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
