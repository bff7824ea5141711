/*
 * Maps six database tables to entity classes for a DbLinq-based mapping layer. Snapshot, disk
 * extent and disk file rows each point at a VMachine through a vm_key foreign key, and performance
 * data forms a chain from counter to counter instance to stat sample, joined on counter_key and
 * instance_key. Each column property stores into a private field, and its setter runs the matching
 * partial Changing hook, writes the field and then runs the Changed hook, but only when the new
 * value differs. Foreign-key reference setters keep both sides of a relation in step: they unlink
 * the object from the old parent's collection, link it to the new one and copy the parent's key
 * into this row's key field. Parent classes hold an EntitySet whose attach and detach callbacks
 * set the child's back reference, which leads back into those same reference setters.
 */
namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vmsnapshot")]
	public partial class VMSnapshot
	{
		
		/// <summary>
		/// Backing fields for the mapped columns. Each Column attribute names its field through
		/// Storage, so the mapper can fill the field directly when loading a row without going
		/// through the property setter.
		/// </summary>
		private string _backupManifest;
		
		private System.Nullable<System.DateTime> _createTime;
		
		private string _description;
		
		private System.Nullable<long> _fileID;
		
		private string _parentSnapID;
		
		private System.Nullable<long> _powerState;
		
		/// <summary>
		/// The odd spelling is the exact text the Storage string of the Quiesced column refers to,
		/// so renaming this field means changing that string as well; the same holds for _vmkEy,
		/// _vmSNapID and _vmSNapName.
		/// </summary>
		private System.Nullable<bool> _quiEScED;
		
		private System.Nullable<bool> _replaySupported;
		
		/// <summary>
		/// Holds vm_key. The VMachine setter also overwrites this field directly with the parent's
		/// key, and that path skips the VMKey hooks.
		/// </summary>
		private string _vmkEy;
		
		private string _vmSNapID;
		
		private string _vmSNapName;
		
		/// <summary>
		/// Link to the owning VMachine row. It starts as the default struct and is filled by the
		/// mapper or by the VMachine setter.
		/// </summary>
		private DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine> _VMachine;
		
		#region Extensibility Method Declarations
		/// <summary>
		/// Partial hooks: a hook with no implementing declaration in another part of the class is
		/// removed by the compiler together with every call to it, so a setter then costs only the
		/// comparison and the assignment.
		/// </summary>
		partial void OnCreated();
		
		partial void OnBackupManifestChanging(string value);
		
		partial void OnBackupManifestChanged();
		
		partial void OnCreateTimeChanging(System.Nullable<System.DateTime> value);
		
		partial void OnCreateTimeChanged();
		
		partial void OnDescriptionChanging(string value);
		
		partial void OnDescriptionChanged();
		
		partial void OnFileIDChanging(System.Nullable<long> value);
		
		partial void OnFileIDChanged();
		
		partial void OnParentSnapIDChanging(string value);
		
		partial void OnParentSnapIDChanged();
		
		partial void OnPowerStateChanging(System.Nullable<long> value);
		
		partial void OnPowerStateChanged();
		
		partial void OnQuiEScEDChanging(System.Nullable<bool> value);
		
		partial void OnQuiEScEDChanged();
		
		partial void OnReplaySupportedChanging(System.Nullable<bool> value);
		
		partial void OnReplaySupportedChanged();
		
		partial void OnVMKeyChanging(string value);
		
		partial void OnVMKeyChanged();
		
		partial void OnVMSnapIDChanging(string value);
		
		partial void OnVMSnapIDChanged();
		
		partial void OnVMSnapNameChanging(string value);
		
		partial void OnVMSnapNameChanged();
		
		/// <summary>
		/// Receives the new parent, which may be null, before anything changes; OnVMachineChanged
		/// runs only after the key field has been updated.
		/// </summary>
		partial void OnVMachineChanging(Selrifen.ManagedAPI.VMachine value);
		
		partial void OnVMachineChanged();
		#endregion
		
		public VMSnapshot()
		{
			// The reference is reset before OnCreated so that any hook implementation sees it in
			// its initial state.
			this._VMachine = default(DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine>);
			OnCreated();
		}
		
		/// <summary>
		/// AutoSync.Never tells the mapper not to read this column back after an insert or update,
		/// so the in-memory value stays whatever was last assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_backupManifest", Name="backup_manifest", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string BackupManifest
		{
			get
			{
				return this._backupManifest;
			}
			set
			{
				// String != compares contents, so assigning an equal string, even a different
				// instance, fires no hooks. Null to null also fires nothing, while null to empty
				// text counts as a change.
				if ((this._backupManifest != value))
				{
					this.OnBackupManifestChanging(value);
					this._backupManifest = value;
					this.OnBackupManifestChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_createTime", Name="create_time", DbType="datetime", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> CreateTime
		{
			get
			{
				return this._createTime;
			}
			set
			{
				// Lifted nullable comparison: null against null is equal and skips the hooks, null
				// against any date is unequal, and two dates compare by value.
				if ((this._createTime != value))
				{
					this.OnCreateTimeChanging(value);
					this._createTime = value;
					this.OnCreateTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_description", Name="description", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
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
					this.OnDescriptionChanging(value);
					this._description = value;
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_fileID", Name="file_id", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileID
		{
			get
			{
				return this._fileID;
			}
			set
			{
				// Changing from null to 0 counts as a change and fires both hooks, because a null
				// long? is never equal to a value.
				if ((this._fileID != value))
				{
					this.OnFileIDChanging(value);
					this._fileID = value;
					this.OnFileIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Only the raw parent_snap_id text is stored; no association in this class resolves it to
		/// another VMSnapshot object.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_parentSnapID", Name="parent_snap_id", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ParentSnapID
		{
			get
			{
				return this._parentSnapID;
			}
			set
			{
				if ((this._parentSnapID != value))
				{
					this.OnParentSnapIDChanging(value);
					this._parentSnapID = value;
					this.OnParentSnapIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Any long, or null, is accepted; the setter only compares and stores it.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_powerState", Name="power_state", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> PowerState
		{
			get
			{
				return this._powerState;
			}
			set
			{
				if ((this._powerState != value))
				{
					this.OnPowerStateChanging(value);
					this._powerState = value;
					this.OnPowerStateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_quiEScED", Name="quiesced", DbType="bit", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> Quiesced
		{
			get
			{
				return this._quiEScED;
			}
			set
			{
				if ((this._quiEScED != value))
				{
					this.OnQuiEScEDChanging(value);
					this._quiEScED = value;
					this.OnQuiEScEDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_replaySupported", Name="replay_supported", DbType="bit", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> ReplaySupported
		{
			get
			{
				return this._replaySupported;
			}
			set
			{
				if ((this._replaySupported != value))
				{
					this.OnReplaySupportedChanging(value);
					this._replaySupported = value;
					this.OnReplaySupportedChanged();
				}
			}
		}
		
		/// <summary>
		/// Setting VMKey on its own changes only the key field. The cached VMachine reference and
		/// that parent's collection are left as they were, so code that wants both kept in step
		/// assigns VMachine instead.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMKey
		{
			get
			{
				return this._vmkEy;
			}
			set
			{
				if ((this._vmkEy != value))
				{
					this.OnVMKeyChanging(value);
					this._vmkEy = value;
					this.OnVMKeyChanged();
				}
			}
		}
		
		/// <summary>
		/// vmsnap_id is plain text here. VMDiskExtent carries a column of the same name, but no
		/// association in these classes joins on it.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_vmSNapID", Name="vmsnap_id", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMSnapID
		{
			get
			{
				return this._vmSNapID;
			}
			set
			{
				if ((this._vmSNapID != value))
				{
					this.OnVMSnapIDChanging(value);
					this._vmSNapID = value;
					this.OnVMSnapIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_vmSNapName", Name="vmsnap_name", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMSnapName
		{
			get
			{
				return this._vmSNapName;
			}
			set
			{
				if ((this._vmSNapName != value))
				{
					this.OnVMSnapNameChanging(value);
					this._vmSNapName = value;
					this.OnVMSnapNameChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey both name VMKey, so the mapper joins this row's vm_key to the
		/// VMachine's VMKey; IsForeignKey marks this side as the one that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMSnapshot", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				// The EntityRef is the only place this side stores the link, so the old parent is
				// read from it before anything is replaced.
				Selrifen.ManagedAPI.VMachine previousValue = this._VMachine.Entity;
				// Entities are compared by reference. Reassigning the same parent returns here at
				// once, which also ends any repeated assignment of the same value made while the
				// collections below are being updated.
				if ((previousValue != value))
				{
					this.OnVMachineChanging(value);
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so anything Remove triggers that
						// sets this object's VMachine to null finds previousValue already null,
						// stops at the guard and does not loop.
						this._VMachine.Entity = null;
						previousValue.VMSnapshots.Remove(this);
					}
					// The new parent is stored before Add for the same reason: a callback that
					// assigns value to this object's VMachine again finds previousValue equal to
					// value and does nothing.
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMSnapshots.Add(this);
						// Writes the field directly, so OnVMKeyChanging and OnVMKeyChanged do not
						// fire. For example, moving a snapshot to a machine whose VMKey is "vm-2"
						// makes VMKey read "vm-2" immediately after the assignment.
						this._vmkEy = value.VMKey;
					}
					else
					{
						// Assigning null detaches the row and clears the key to null, so it no
						// longer names any machine.
						this._vmkEy = default(string);
					}
					this.OnVMachineChanged();
				}
			}
		}
	}
}

namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vmdiskextent")]
	public partial class VMDiskExtent
	{
		
		/// <summary>
		/// Same column pattern as VMSnapshot: nullable fields behind change-guarded setters, plus a
		/// vm_key reference kept in step with the VMachine's VMDiskExtents collection.
		/// </summary>
		private System.Nullable<long> _diskID;
		
		/// <summary>
		/// The snapshot id is kept as plain text; nothing in this class turns it into a VMSnapshot
		/// reference.
		/// </summary>
		private string _vmSNapID;
		
		/// <summary>
		/// Start and Length accept any long or null; the setters do no range checks of their own.
		/// </summary>
		private System.Nullable<long> _length;
		
		private System.Nullable<long> _start;
		
		private string _vmkEy;

		/// <summary>
		/// Parent link; its setter keeps _vmkEy equal to the parent's VMKey.
		/// </summary>
		private DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine> _VMachine;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnDiskIDChanging(System.Nullable<long> value);
		
		partial void OnDiskIDChanged();
		
		partial void OnVMSnapIDChanging(string value);
		
		partial void OnVMSnapIDChanged();
		
		partial void OnLengthChanging(System.Nullable<long> value);
		
		partial void OnLengthChanged();
		
		partial void OnStartChanging(System.Nullable<long> value);
		
		partial void OnStartChanged();
		
		partial void OnVMKeyChanging(string value);
		
		partial void OnVMKeyChanged();
		
		partial void OnVMachineChanging(Selrifen.ManagedAPI.VMachine value);
		
		partial void OnVMachineChanged();
		#endregion
		
		/// <summary>
		/// As in the other entities, the reference is reset before the OnCreated hook runs.
		/// </summary>
		public VMDiskExtent()
		{
			this._VMachine = default(DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_diskID", Name="disk_id", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> DiskID
		{
			get
			{
				return this._diskID;
			}
			set
			{
				if ((this._diskID != value))
				{
					this.OnDiskIDChanging(value);
					this._diskID = value;
					this.OnDiskIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_vmSNapID", Name="vmsnap_id", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMSnapID
		{
			get
			{
				return this._vmSNapID;
			}
			set
			{
				if ((this._vmSNapID != value))
				{
					this.OnVMSnapIDChanging(value);
					this._vmSNapID = value;
					this.OnVMSnapIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_length", Name="length", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Length
		{
			get
			{
				return this._length;
			}
			set
			{
				if ((this._length != value))
				{
					this.OnLengthChanging(value);
					this._length = value;
					this.OnLengthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_start", Name="start", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Start
		{
			get
			{
				return this._start;
			}
			set
			{
				if ((this._start != value))
				{
					this.OnStartChanging(value);
					this._start = value;
					this.OnStartChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMKey
		{
			get
			{
				return this._vmkEy;
			}
			set
			{
				// Changing the key this way fires the VMKey hooks but does not move the row to
				// another VMachine's collection.
				if ((this._vmkEy != value))
				{
					this.OnVMKeyChanging(value);
					this._vmkEy = value;
					this.OnVMKeyChanged();
				}
			}
		}
		
		/// <summary>
		/// The association Name identifies the relation; the parent side's collection used by the
		/// setter below is VMDiskExtents.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskExtent", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				Selrifen.ManagedAPI.VMachine previousValue = this._VMachine.Entity;
				// Guard against reassigning the same parent, which also stops repeated assignment
				// during collection updates.
				if ((previousValue != value))
				{
					this.OnVMachineChanging(value);
					if ((previousValue != null))
					{
						// Cleared before Remove so a callback that nulls this reference meets the
						// equality guard.
						this._VMachine.Entity = null;
						previousValue.VMDiskExtents.Remove(this);
					}
					// Stored before Add so a callback that assigns the same parent again returns
					// at the guard.
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMDiskExtents.Add(this);
						// Key copied straight into the field; the VMKey hooks do not run on this
						// path.
						this._vmkEy = value.VMKey;
					}
					else
					{
						// With no parent the key becomes null.
						this._vmkEy = default(string);
					}
					this.OnVMachineChanged();
				}
			}
		}
	}
}

namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vmdisk_file")]
	public partial class VMDiskFile
	{
		
		/// <summary>
		/// Pairs a disk number with a file number under one machine's vm_key; both numbers are
		/// nullable and stored as given.
		/// </summary>
		private System.Nullable<long> _diskID;
		
		private System.Nullable<long> _fileID;

		private string _vmkEy;
		
		/// <summary>
		/// Parent link kept in step with the VMachine's VMDiskFiles collection by the setter below.
		/// </summary>
		private DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine> _VMachine;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnDiskIDChanging(System.Nullable<long> value);
		
		partial void OnDiskIDChanged();
		
		partial void OnFileIDChanging(System.Nullable<long> value);
		
		partial void OnFileIDChanged();
		
		partial void OnVMKeyChanging(string value);
		
		partial void OnVMKeyChanged();
		
		partial void OnVMachineChanging(Selrifen.ManagedAPI.VMachine value);
		
		partial void OnVMachineChanged();
		#endregion
		
		/// <summary>
		/// The reference is reset before OnCreated, matching the other entity constructors.
		/// </summary>
		public VMDiskFile()
		{
			this._VMachine = default(DbLinq.Data.Linq.EntityRef<Selrifen.ManagedAPI.VMachine>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_diskID", Name="disk_id", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> DiskID
		{
			get
			{
				return this._diskID;
			}
			set
			{
				if ((this._diskID != value))
				{
					this.OnDiskIDChanging(value);
					this._diskID = value;
					this.OnDiskIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_fileID", Name="file_id", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> FileID
		{
			get
			{
				return this._fileID;
			}
			set
			{
				if ((this._fileID != value))
				{
					this.OnFileIDChanging(value);
					this._fileID = value;
					this.OnFileIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMKey
		{
			get
			{
				return this._vmkEy;
			}
			set
			{
				// A direct key change fires the VMKey hooks but leaves the VMachine reference and
				// that parent's collection untouched.
				if ((this._vmkEy != value))
				{
					this.OnVMKeyChanging(value);
					this._vmkEy = value;
					this.OnVMKeyChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.Association(Storage="_VMachine", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskFile", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				Selrifen.ManagedAPI.VMachine previousValue = this._VMachine.Entity;
				// Same parent means no work; this guard is what ends any repeated assignment
				// during Add or Remove.
				if ((previousValue != value))
				{
					this.OnVMachineChanging(value);
					if ((previousValue != null))
					{
						// Unlinked before Remove so any callback that nulls this reference hits
						// the guard.
						this._VMachine.Entity = null;
						previousValue.VMDiskFiles.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMDiskFiles.Add(this);
						// Sets the key without running OnVMKeyChanging or OnVMKeyChanged.
						this._vmkEy = value.VMKey;
					}
					else
					{
						// Detached rows carry a null vm_key.
						this._vmkEy = default(string);
					}
					this.OnVMachineChanged();
				}
			}
		}
	}
}

namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vperfcounter")]
	public partial class VPerfCounter
	{
		
		/// <summary>
		/// Non-nullable columns: a new object starts at 0 for each long, so assigning 0 first fires
		/// no hooks because the guard sees no change.
		/// </summary>
		private long _counterKey;
		
		private string _vmanagerKey;
		
		private string _groupName;
		
		private long _statLevel;
		
		private string _counterName;
		
		private long _rollupType;
		
		private long _statsType;
		
		private string _unit;
		
		/// <summary>
		/// Child instances joined on counter_key. The set is built with Attach and Detach
		/// callbacks, so adding or removing through it rewrites each child's VPerfCounter
		/// reference.
		/// </summary>
		private DbLinq.Data.Linq.EntitySet<VPerfCounterInstance> _VPerfCounterInstance;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnCounterKeyChanging(long value);
		
		partial void OnCounterKeyChanged();
		
		partial void OnVManagerKeyChanging(string value);
		
		partial void OnVManagerKeyChanged();
		
		partial void OnGroupNameChanging(string value);
		
		partial void OnGroupNameChanged();
		
		partial void OnStatLevelChanging(long value);
		
		partial void OnStatLevelChanged();
		
		partial void OnCounterNameChanging(string value);
		
		partial void OnCounterNameChanged();
		
		partial void OnRollupTypeChanging(long value);
		
		partial void OnRollupTypeChanged();
		
		partial void OnStatsTypeChanging(long value);
		
		partial void OnStatsTypeChanged();
		
		partial void OnUnitChanging(string value);
		
		partial void OnUnitChanged();
		
		/// <summary>
		/// These hooks receive the child being attached or detached, not a new value for this
		/// object.
		/// </summary>
		partial void OnVPerfCounterInstanceChanging(Selrifen.ManagedAPI.VPerfCounterInstance value);
		
		partial void OnVPerfCounterInstanceChanged();
		#endregion
		
		public VPerfCounter()
		{
			// The method-group delegates are bound to this object, so the set's callbacks always
			// link children back to the counter that created it.
			this._VPerfCounterInstance = new DbLinq.Data.Linq.EntitySet<VPerfCounterInstance>(new System.Action<VPerfCounterInstance>(this.VPerfCounterInstance_Attach), new System.Action<VPerfCounterInstance>(this.VPerfCounterInstance_Detach));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_counterKey", Name="counter_key", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long CounterKey
		{
			get
			{
				return this._counterKey;
			}
			set
			{
				if ((this._counterKey != value))
				{
					this.OnCounterKeyChanging(value);
					this._counterKey = value;
					this.OnCounterKeyChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells the mapper this column holds no null, but the setter itself still
		/// accepts and stores null.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_vmanagerKey", Name="vmanager_key", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VManagerKey
		{
			get
			{
				return this._vmanagerKey;
			}
			set
			{
				if ((this._vmanagerKey != value))
				{
					this.OnVManagerKeyChanging(value);
					this._vmanagerKey = value;
					this.OnVManagerKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_groupName", Name="group_name", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string GroupName
		{
			get
			{
				return this._groupName;
			}
			set
			{
				if ((this._groupName != value))
				{
					this.OnGroupNameChanging(value);
					this._groupName = value;
					this.OnGroupNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_statLevel", Name="stat_level", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long StatLevel
		{
			get
			{
				return this._statLevel;
			}
			set
			{
				if ((this._statLevel != value))
				{
					this.OnStatLevelChanging(value);
					this._statLevel = value;
					this.OnStatLevelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_counterName", Name="counter_name", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CounterName
		{
			get
			{
				return this._counterName;
			}
			set
			{
				if ((this._counterName != value))
				{
					this.OnCounterNameChanging(value);
					this._counterName = value;
					this.OnCounterNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_rollupType", Name="rollup_type", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long RollupType
		{
			get
			{
				return this._rollupType;
			}
			set
			{
				if ((this._rollupType != value))
				{
					this.OnRollupTypeChanging(value);
					this._rollupType = value;
					this.OnRollupTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_statsType", Name="stats_type", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long StatsType
		{
			get
			{
				return this._statsType;
			}
			set
			{
				if ((this._statsType != value))
				{
					this.OnStatsTypeChanging(value);
					this._statsType = value;
					this.OnStatsTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_unit", Name="unit", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Unit
		{
			get
			{
				return this._unit;
			}
			set
			{
				if ((this._unit != value))
				{
					this.OnUnitChanging(value);
					this._unit = value;
					this.OnUnitChanged();
				}
			}
		}
		
		/// <summary>
		/// There is no IsForeignKey here: this is the parent side, and each child's CounterKey
		/// column holds the link.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(Storage="_VPerfCounterInstance", OtherKey="CounterKey", ThisKey="CounterKey", Name="VPerfCounter_VPerfCounterInstance")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public DbLinq.Data.Linq.EntitySet<VPerfCounterInstance> VPerfCounterInstance
		{
			get
			{
				return this._VPerfCounterInstance;
			}
			set
			{
				// Replacing the set stores the new one outright. No Attach or Detach callback runs
				// here, and items of the old set keep whatever VPerfCounter reference they had.
				this._VPerfCounterInstance = value;
			}
		}
		
		/// <summary>
		/// Called when a child is added to the set. Trace: Add(x) calls this, which assigns
		/// x.VPerfCounter = this; that setter unlinks x from its old counter, stores this, calls
		/// Add on this set and copies CounterKey into x. A repeat call with the same counter then
		/// finds x.VPerfCounter already equal to this and returns at the guard.
		/// </summary>
		private void VPerfCounterInstance_Attach(Selrifen.ManagedAPI.VPerfCounterInstance entity)
		{
			this.OnVPerfCounterInstanceChanging(entity);
			entity.VPerfCounter = this;
			this.OnVPerfCounterInstanceChanged();
		}
		
		/// <summary>
		/// Called when a child leaves the set. Setting x.VPerfCounter to null resets x.CounterKey
		/// to 0 and asks this set to remove x, and by then the cleared reference makes a repeat
		/// call stop at the guard.
		/// </summary>
		private void VPerfCounterInstance_Detach(Selrifen.ManagedAPI.VPerfCounterInstance entity)
		{
			this.OnVPerfCounterInstanceChanging(entity);
			entity.VPerfCounter = null;
			this.OnVPerfCounterInstanceChanged();
		}
	}
}

namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vperfcounterinstance")]
	public partial class VPerfCounterInstance
	{
		
		/// <summary>
		/// Middle link of the performance chain: CounterKey points up to a VPerfCounter, and
		/// VPerfStats rows point at this row's InstanceKey.
		/// </summary>
		private long _instanceKey;
		
		private long _counterKey;
		
		/// <summary>
		/// Required text column, stored as given; no association in this class resolves it.
		/// </summary>
		private string _entityKey;
		
		private string _instanceName;
		
		private DbLinq.Data.Linq.EntitySet<VPerfStats> _VPerfStats;
		
		/// <summary>
		/// Parent counter; the VPerfCounter setter keeps _counterKey equal to its CounterKey.
		/// </summary>
		private DbLinq.Data.Linq.EntityRef<VPerfCounter> _VPerfCounter;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnInstanceKeyChanging(long value);
		
		partial void OnInstanceKeyChanged();
		
		partial void OnCounterKeyChanging(long value);
		
		partial void OnCounterKeyChanged();
		
		partial void OnEntityKeyChanging(string value);
		
		partial void OnEntityKeyChanged();
		
		partial void OnInstanceNameChanging(string value);
		
		partial void OnInstanceNameChanged();
		
		partial void OnVPerfStatsChanging(Selrifen.ManagedAPI.VPerfStats value);
		
		partial void OnVPerfStatsChanged();
		
		partial void OnVPerfCounterChanging(Selrifen.ManagedAPI.VPerfCounter value);
		
		partial void OnVPerfCounterChanged();
		#endregion
		
		public VPerfCounterInstance()
		{
			// The child set must exist before any VPerfStats setter runs, because that setter
			// calls Add and Remove on it.
			this._VPerfStats = new DbLinq.Data.Linq.EntitySet<VPerfStats>(new System.Action<VPerfStats>(this.VPerfStats_Attach), new System.Action<VPerfStats>(this.VPerfStats_Detach));
			this._VPerfCounter = default(DbLinq.Data.Linq.EntityRef<VPerfCounter>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_instanceKey", Name="instance_key", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long InstanceKey
		{
			get
			{
				return this._instanceKey;
			}
			set
			{
				if ((this._instanceKey != value))
				{
					this.OnInstanceKeyChanging(value);
					this._instanceKey = value;
					this.OnInstanceKeyChanged();
				}
			}
		}
		
		/// <summary>
		/// The VPerfCounter setter also writes this field directly. Changing CounterKey alone
		/// leaves the loaded VPerfCounter reference and its set untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Storage="_counterKey", Name="counter_key", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long CounterKey
		{
			get
			{
				return this._counterKey;
			}
			set
			{
				if ((this._counterKey != value))
				{
					this.OnCounterKeyChanging(value);
					this._counterKey = value;
					this.OnCounterKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_entityKey", Name="entity_key", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string EntityKey
		{
			get
			{
				return this._entityKey;
			}
			set
			{
				if ((this._entityKey != value))
				{
					this.OnEntityKeyChanging(value);
					this._entityKey = value;
					this.OnEntityKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_instanceName", Name="instance_name", DbType="text", AutoSync=System.Data.Linq.Mapping.AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string InstanceName
		{
			get
			{
				return this._instanceName;
			}
			set
			{
				if ((this._instanceName != value))
				{
					this.OnInstanceNameChanging(value);
					this._instanceName = value;
					this.OnInstanceNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Parent side of the stat relation, joined on instance_key; there is no IsForeignKey
		/// because the stat rows hold the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(Storage="_VPerfStats", OtherKey="InstanceKey", ThisKey="InstanceKey", Name="VPerfCounterInstance_VPerfStats")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public DbLinq.Data.Linq.EntitySet<VPerfStats> VPerfStats
		{
			get
			{
				return this._VPerfStats;
			}
			set
			{
				// Swaps the stored set without running Attach or Detach for any item.
				this._VPerfStats = value;
			}
		}
		
		/// <summary>
		/// Both ends of this relation carry the Association Name VPerfCounter_VPerfCounterInstance,
		/// which pairs this reference with the counter's set.
		/// </summary>
		[global::System.Data.Linq.Mapping.Association(Storage="_VPerfCounter", OtherKey="CounterKey", ThisKey="CounterKey", Name="VPerfCounter_VPerfCounterInstance", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VPerfCounter VPerfCounter
		{
			get
			{
				return this._VPerfCounter.Entity;
			}
			set
			{
				Selrifen.ManagedAPI.VPerfCounter previousValue = this._VPerfCounter.Entity;
				// Reference guard: reassigning the same counter does nothing, which ends the round
				// trip from the counter's Attach callback.
				if ((previousValue != value))
				{
					this.OnVPerfCounterChanging(value);
					if ((previousValue != null))
					{
						// Cleared before Remove so the counter's Detach callback, which assigns
						// null here, meets the guard.
						this._VPerfCounter.Entity = null;
						previousValue.VPerfCounterInstance.Remove(this);
					}
					// Stored before Add so the counter's Attach callback, which assigns the same
					// counter here, returns at the guard.
					this._VPerfCounter.Entity = value;
					if ((value != null))
					{
						value.VPerfCounterInstance.Add(this);
						// For example, attaching to a counter whose CounterKey is 42 makes this
						// instance's CounterKey read 42 without running OnCounterKeyChanging.
						this._counterKey = value.CounterKey;
					}
					else
					{
						// Unlinking resets the key to 0, the default long, because this column is
						// a non-nullable long and cannot hold null.
						this._counterKey = default(long);
					}
					this.OnVPerfCounterChanged();
				}
			}
		}
		
		/// <summary>
		/// Runs when a stat is added to VPerfStats; assigning this as the stat's parent moves it
		/// out of any other instance's set and copies InstanceKey into it.
		/// </summary>
		private void VPerfStats_Attach(Selrifen.ManagedAPI.VPerfStats entity)
		{
			this.OnVPerfStatsChanging(entity);
			entity.VPerfCounterInstance = this;
			this.OnVPerfStatsChanged();
		}
		
		/// <summary>
		/// Runs when a stat leaves the set; the null assignment resets the stat's InstanceKey to 0.
		/// </summary>
		private void VPerfStats_Detach(Selrifen.ManagedAPI.VPerfStats entity)
		{
			this.OnVPerfStatsChanging(entity);
			entity.VPerfCounterInstance = null;
			this.OnVPerfStatsChanged();
		}
	}
}

namespace Selrifen.ManagedAPI
{
	using Selrifen.ManagedAPI;
	
	[global::System.Data.Linq.Mapping.Table(Name="main.vperfstats")]
	public partial class VPerfStats
	{
		
		/// <summary>
		/// One sample: a value and its time for one counter instance. All three columns are
		/// non-nullable.
		/// </summary>
		private long _instanceKey;
		
		private long _statValue;
		
		/// <summary>
		/// A new object holds DateTime's default value until a time is assigned.
		/// </summary>
		private System.DateTime _statTime;
		
		private DbLinq.Data.Linq.EntityRef<VPerfCounterInstance> _VPerfCounterInstance;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		
		partial void OnInstanceKeyChanging(long value);
		
		partial void OnInstanceKeyChanged();
		
		partial void OnStatValueChanging(long value);
		
		partial void OnStatValueChanged();
		
		partial void OnStatTimeChanging(System.DateTime value);
		
		partial void OnStatTimeChanged();
		
		partial void OnVPerfCounterInstanceChanging(Selrifen.ManagedAPI.VPerfCounterInstance value);
		
		partial void OnVPerfCounterInstanceChanged();
		#endregion
		
		public VPerfStats()
		{
			this._VPerfCounterInstance = default(DbLinq.Data.Linq.EntityRef<VPerfCounterInstance>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_instanceKey", Name="instance_key", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long InstanceKey
		{
			get
			{
				return this._instanceKey;
			}
			set
			{
				if ((this._instanceKey != value))
				{
					this.OnInstanceKeyChanging(value);
					this._instanceKey = value;
					this.OnInstanceKeyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_statValue", Name="stat_value", DbType="integer", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long StatValue
		{
			get
			{
				return this._statValue;
			}
			set
			{
				if ((this._statValue != value))
				{
					this.OnStatValueChanging(value);
					this._statValue = value;
					this.OnStatValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Column(Storage="_statTime", Name="stat_time", DbType="datetime", AutoSync=System.Data.Linq.Mapping.AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.DateTime StatTime
		{
			get
			{
				return this._statTime;
			}
			set
			{
				// DateTime != compares ticks only, so two times with the same ticks but a
				// different Kind count as equal and fire no hooks.
				if ((this._statTime != value))
				{
					this.OnStatTimeChanging(value);
					this._statTime = value;
					this.OnStatTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.Association(Storage="_VPerfCounterInstance", OtherKey="InstanceKey", ThisKey="InstanceKey", Name="VPerfCounterInstance_VPerfStats", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VPerfCounterInstance VPerfCounterInstance
		{
			get
			{
				return this._VPerfCounterInstance.Entity;
			}
			set
			{
				// Same link-keeping sequence as VPerfCounterInstance.VPerfCounter, one level down
				// the chain.
				Selrifen.ManagedAPI.VPerfCounterInstance previousValue = this._VPerfCounterInstance.Entity;
				if ((previousValue != value))
				{
					this.OnVPerfCounterInstanceChanging(value);
					if ((previousValue != null))
					{
						this._VPerfCounterInstance.Entity = null;
						// The reference is already null here, so the instance's Detach callback
						// assigning null stops at the guard.
						previousValue.VPerfStats.Remove(this);
					}
					this._VPerfCounterInstance.Entity = value;
					if ((value != null))
					{
						value.VPerfStats.Add(this);
						// The instance's key is copied straight into the field;
						// OnInstanceKeyChanging and OnInstanceKeyChanged do not fire.
						this._instanceKey = value.InstanceKey;
					}
					else
					{
						// A detached sample has InstanceKey 0, since the column cannot be null.
						this._instanceKey = default(long);
					}
					this.OnVPerfCounterInstanceChanged();
				}
			}
		}
	}
}
