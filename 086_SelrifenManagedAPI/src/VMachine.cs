/*
 * Maps each row of the main.vmachine table onto a VMachine object for DbLinq, using
 * System.Data.Linq mapping attributes to tie every public property to a column through its private
 * backing field. The scalar properties are plain stores: each setter writes its field only when
 * the new value differs, and raises no change events. Seven EntitySet collections hold child rows
 * joined on VMKey, and one EntityRef holds the parent VHost joined on HostKey. The constructor
 * wires each collection to attach and detach callbacks, so adding or removing a child sets or
 * clears that child's VMachine reference. The VHost setter keeps the host's VMachines collection
 * and the HostKey field in step with the assigned host.
 */
namespace Selrifen.ManagedAPI
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using DbLinq;
  using DbLinq.Data.Linq;
  using System.Data.Linq.Mapping;
  using System.Data;
  using System.Linq.Expressions;
	
	/// <summary>
	/// Each instance stands for one row of this schema-qualified table. The Name values in the
	/// Column attributes below, not the property names, are what appear in the SQL, so they must
	/// match the table's real columns exactly.
	/// </summary>
	[Table(Name="main.vmachine")]
	public class VMachine
	{
		/// <summary>
		/// Each backing field is named in the Storage setting of a Column attribute, so the mapping
		/// reads and writes the field directly; renaming a field without changing that string
		/// breaks the mapping. Value-type columns use Nullable, so a NULL in the database becomes
		/// null here rather than zero or false.
		/// </summary>
		private string _annotation;
		
		private System.Nullable<System.DateTime> _bootTime;
		
		private System.Nullable<long> _capability;
		
		private System.Nullable<bool> _changeTrackingEnabled;
		
		private string _conFigChangeVersion;
		
		private System.Nullable<System.DateTime> _conFigModified;
		
		private string _vmConfigFile;
		
		private System.Nullable<long> _connectionState;
		
		private System.Nullable<long> _cpuAffinity;
		
		private System.Nullable<long> _cpuLimit;
		
		private System.Nullable<long> _cpuMaXuSage;
		
		private System.Nullable<long> _cpuNum;
		
		private System.Nullable<long> _cpuOverallDemand;
		
		private System.Nullable<long> _cpuOverallUsage;
		
		private System.Nullable<long> _cpuReservation;
		
		private string _dataCenterKey;
		
		private System.Nullable<long> _ethernetCardCount;
		
		private string _guestFamily;
		
		private string _guestFullName;
		
		private string _guestHostName;
		
		private string _guestID;
		
		/// <summary>
		/// Written both by the HostKey setter and by the VHost setter, which copies the host's
		/// HostKey into it or resets it to null; it is the foreign key behind the VHost
		/// association.
		/// </summary>
		private string _hostKey;
		
		private string _instanceUuid;
		
		private string _logDirectory;
		
		private System.Nullable<long> _memoryActiveGuest;
		
		private System.Nullable<long> _memoryConsumed;
		
		private System.Nullable<long> _memoryLimit;
		
		private System.Nullable<long> _memoryOverhead;
		
		private System.Nullable<long> _memoryOverheadLimit;
		
		private System.Nullable<long> _memoryPrivate;
		
		private System.Nullable<long> _memoryReservation;
		
		private System.Nullable<long> _memoryShared;
		
		private System.Nullable<long> _memorySwapped;
		
		private System.Nullable<long> _memoryTotal;
		
		private System.Nullable<long> _memoryMaxUsage;
		
		/// <summary>
		/// Backs the only column in this class declared with CanBeNull=false.
		/// </summary>
		private string _vmName;
		
		private System.Nullable<long> _networkAvGbpS;
		
		private System.Nullable<long> _networkPeakBpS;
		
		private System.Nullable<long> _overallStatus;
		
		private System.Nullable<long> _powerState;
		
		private string _primaryIpaDdress;
		
		private string _productKey;
		
		private string _productName;
		
		private string _productShortVersion;
		
		private string _snapshotDirectory;
		
		private System.Nullable<long> _storageCommitted;
		
		private System.Nullable<long> _storageUnCommitted;
		
		private System.Nullable<long> _storageUnshared;
		
		private System.Nullable<System.DateTime> _storageUpdated;
		
		private string _suspendDirectory;
		
		private System.Nullable<bool> _template;
		
		private System.Nullable<long> _toolsStatus;
		
		private string _toolsVersion;
		
		private string _uuid;
		
		private System.Nullable<long> _virtualDiskCount;
		
		private System.Nullable<long> _vmfLags;
		
		/// <summary>
		/// Holds the value that every one of the seven child associations uses as ThisKey.
		/// </summary>
		private string _vmkEy;
		
		private string _vmvErsion;
		
		private string _currentVMSnapId;
		
		/// <summary>
		/// The seven EntitySet fields are created in the constructor, so they are non-null on a new
		/// instance unless a collection property setter later assigns null to them.
		/// </summary>
		private EntitySet<VMachineDataStore> _VMachineDataStores;
		
		private EntitySet<VMachineNetwork> _VMachineNetworks;
		
		private EntitySet<VDevice> _VDevices;
		
		private EntitySet<VMFile> _VMFiles;
		
		private EntitySet<VMSnapshot> _VMSnapshots;
		
		private EntitySet<VMDiskExtent> _VMDiskExtents;
		
		private EntitySet<VMDiskFile> _VMDiskFiles;
		
		/// <summary>
		/// The constructor does not set this field, so it stays at its default value; the VHost
		/// property reads and writes its Entity.
		/// </summary>
		private EntityRef<VHost> _VHost;
		/// <summary>
		/// Each EntitySet gets an attach callback, which runs when an item is added, and a detach
		/// callback, which runs on removal; without them, adding a child would leave that child's
		/// VMachine reference unset. For example, VDevices.Add(d) calls VDevices_Attach(d), which
		/// sets d.VMachine to this instance.
		/// </summary>
		public VMachine()
		{
			this._VMachineDataStores = new EntitySet<VMachineDataStore>(new System.Action<VMachineDataStore>(this.VMachineDataStores_Attach), new System.Action<VMachineDataStore>(this.VMachineDataStores_Detach));
			this._VMachineNetworks = new EntitySet<VMachineNetwork>(new System.Action<VMachineNetwork>(this.VMachineNetworks_Attach), new System.Action<VMachineNetwork>(this.VMachineNetworks_Detach));
			this._VDevices = new EntitySet<VDevice>(new System.Action<VDevice>(this.VDevices_Attach), new System.Action<VDevice>(this.VDevices_Detach));
			this._VMFiles = new EntitySet<VMFile>(new System.Action<VMFile>(this.VMFiles_Attach), new System.Action<VMFile>(this.VMFiles_Detach));
			this._VMSnapshots = new EntitySet<VMSnapshot>(new System.Action<VMSnapshot>(this.VMSnapshots_Attach), new System.Action<VMSnapshot>(this.VMSnapshots_Detach));
			this._VMDiskExtents = new EntitySet<VMDiskExtent>(new System.Action<VMDiskExtent>(this.VMDiskExtents_Attach), new System.Action<VMDiskExtent>(this.VMDiskExtents_Detach));
			this._VMDiskFiles = new EntitySet<VMDiskFile>(new System.Action<VMDiskFile>(this.VMDiskFiles_Attach), new System.Action<VMDiskFile>(this.VMDiskFiles_Detach));
			
		}
		
		/// <summary>
		/// AutoSync.Never, used on every column in this class, means the value is not read back
		/// from the database after an insert or update. Values the database fills in itself
		/// therefore do not show in the object until it is loaded again.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_annotation", Name="annotation", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Annotation
		{
			get
			{
				return this._annotation;
			}
			set
			{
				// For strings, != compares contents, so assigning an equal string held in a
				// different instance leaves the field untouched. Replacing a non-null value with
				// null, or null with a value, does write the field.
				if ((this._annotation != value))
				{
					this._annotation = value;
				}
			}
		}
		
		/// <summary>
		/// Maps a datetime column to DateTime?, so an unknown boot time is null rather than
		/// DateTime.MinValue.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bootTime", Name="boot_time", DbType="datetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> BootTime
		{
			get
			{
				return this._bootTime;
			}
			set
			{
				// The lifted != on Nullable<DateTime> treats two nulls as equal, and null against
				// any value as different, so the write happens only on a real change; the same
				// rule applies to every nullable setter in this class.
				if ((this._bootTime != value))
				{
					this._bootTime = value;
				}
			}
		}
		
		/// <summary>
		/// All integer columns in this class are mapped to long?, which holds any 64-bit signed
		/// value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capability", Name="capability", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> Capability
		{
			get
			{
				return this._capability;
			}
			set
			{
				if ((this._capability != value))
				{
					this._capability = value;
				}
			}
		}
		
		/// <summary>
		/// The bit column maps to bool?, giving three states: true, false, and null for a NULL
		/// column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_changeTrackingEnabled", Name="change_tracking_enabled", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> ChangeTrackingEnabled
		{
			get
			{
				return this._changeTrackingEnabled;
			}
			set
			{
				if ((this._changeTrackingEnabled != value))
				{
					this._changeTrackingEnabled = value;
				}
			}
		}
		
		/// <summary>
		/// The Storage string must spell the field exactly as declared, odd capitalisation
		/// included, while the column itself is config_change_version.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_conFigChangeVersion", Name="config_change_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ConfigChangeVersion
		{
			get
			{
				return this._conFigChangeVersion;
			}
			set
			{
				if ((this._conFigChangeVersion != value))
				{
					this._conFigChangeVersion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_conFigModified", Name="config_modified", DbType="datetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> ConfigModified
		{
			get
			{
				return this._conFigModified;
			}
			set
			{
				if ((this._conFigModified != value))
				{
					this._conFigModified = value;
				}
			}
		}
		
		/// <summary>
		/// Text columns map to string, where null stands for NULL; like every string setter here,
		/// this one accepts null without a check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmConfigFile", Name="vm_config_file", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMConfigFile
		{
			get
			{
				return this._vmConfigFile;
			}
			set
			{
				if ((this._vmConfigFile != value))
				{
					this._vmConfigFile = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as a raw long?; this class attaches no meaning to the values and applies no range
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_connectionState", Name="connection_state", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ConnectionState
		{
			get
			{
				return this._connectionState;
			}
			set
			{
				if ((this._connectionState != value))
				{
					this._connectionState = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuAffinity", Name="cpu_affinity", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuAffinity
		{
			get
			{
				return this._cpuAffinity;
			}
			set
			{
				// Example: if CpuAffinity is null and 3 is assigned, null != 3 is true and the
				// field becomes 3. Assigning 3 again compares equal and skips the write.
				if ((this._cpuAffinity != value))
				{
					this._cpuAffinity = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuLimit", Name="cpu_limit", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuLimit
		{
			get
			{
				return this._cpuLimit;
			}
			set
			{
				if ((this._cpuLimit != value))
				{
					this._cpuLimit = value;
				}
			}
		}
		
		/// <summary>
		/// The field _cpuMaXuSage backs the cpu_max_usage column; the property name is what callers
		/// see.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuMaXuSage", Name="cpu_max_usage", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuMaxUsage
		{
			get
			{
				return this._cpuMaXuSage;
			}
			set
			{
				if ((this._cpuMaXuSage != value))
				{
					this._cpuMaXuSage = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNum", Name="cpu_num", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuNum
		{
			get
			{
				return this._cpuNum;
			}
			set
			{
				if ((this._cpuNum != value))
				{
					this._cpuNum = value;
				}
			}
		}
		
		/// <summary>
		/// The demand and usage figures are independent columns; setting one never changes the
		/// other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuOverallDemand", Name="cpu_overall_demand", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuOverallDemand
		{
			get
			{
				return this._cpuOverallDemand;
			}
			set
			{
				if ((this._cpuOverallDemand != value))
				{
					this._cpuOverallDemand = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuOverallUsage", Name="cpu_overall_usage", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuOverallUsage
		{
			get
			{
				return this._cpuOverallUsage;
			}
			set
			{
				if ((this._cpuOverallUsage != value))
				{
					this._cpuOverallUsage = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuReservation", Name="cpu_reservation", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> CpuReservation
		{
			get
			{
				return this._cpuReservation;
			}
			set
			{
				if ((this._cpuReservation != value))
				{
					this._cpuReservation = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as plain text with no association declared on it, unlike HostKey, so setting it
		/// links this object to nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DataCenterKey
		{
			get
			{
				return this._dataCenterKey;
			}
			set
			{
				if ((this._dataCenterKey != value))
				{
					this._dataCenterKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ethernetCardCount", Name="ethernet_card_count", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> EthernetCardCount
		{
			get
			{
				return this._ethernetCardCount;
			}
			set
			{
				if ((this._ethernetCardCount != value))
				{
					this._ethernetCardCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestFamily", Name="guest_family", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string GuestFamily
		{
			get
			{
				return this._guestFamily;
			}
			set
			{
				if ((this._guestFamily != value))
				{
					this._guestFamily = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestFullName", Name="guest_full_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string GuestFullName
		{
			get
			{
				return this._guestFullName;
			}
			set
			{
				if ((this._guestFullName != value))
				{
					this._guestFullName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestHostName", Name="guest_host_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string GuestHostName
		{
			get
			{
				return this._guestHostName;
			}
			set
			{
				if ((this._guestHostName != value))
				{
					this._guestHostName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestID", Name="guest_id", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string GuestID
		{
			get
			{
				return this._guestID;
			}
			set
			{
				if ((this._guestID != value))
				{
					this._guestID = value;
				}
			}
		}
		
		/// <summary>
		/// Setting HostKey directly changes only the key field. A loaded VHost reference is not
		/// updated, so the two can disagree until VHost is assigned again.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostKey", Name="host_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostKey
		{
			get
			{
				return this._hostKey;
			}
			set
			{
				if ((this._hostKey != value))
				{
					this._hostKey = value;
				}
			}
		}
		
		/// <summary>
		/// InstanceUUID and UUID are separate text columns, and nothing in this class ties one to
		/// the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_instanceUuid", Name="instance_uuid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string InstanceUUID
		{
			get
			{
				return this._instanceUuid;
			}
			set
			{
				if ((this._instanceUuid != value))
				{
					this._instanceUuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_logDirectory", Name="log_directory", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string LogDirectory
		{
			get
			{
				return this._logDirectory;
			}
			set
			{
				if ((this._logDirectory != value))
				{
					this._logDirectory = value;
				}
			}
		}
		
		/// <summary>
		/// The memory_* columns are independent long? values. No property checks relations between
		/// them, such as MemoryConsumed against MemoryLimit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryActiveGuest", Name="memory_active_guest", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryActiveGuest
		{
			get
			{
				return this._memoryActiveGuest;
			}
			set
			{
				if ((this._memoryActiveGuest != value))
				{
					this._memoryActiveGuest = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryConsumed", Name="memory_consumed", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryConsumed
		{
			get
			{
				return this._memoryConsumed;
			}
			set
			{
				if ((this._memoryConsumed != value))
				{
					this._memoryConsumed = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryLimit", Name="memory_limit", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryLimit
		{
			get
			{
				return this._memoryLimit;
			}
			set
			{
				if ((this._memoryLimit != value))
				{
					this._memoryLimit = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryOverhead", Name="memory_overhead", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryOverhead
		{
			get
			{
				return this._memoryOverhead;
			}
			set
			{
				if ((this._memoryOverhead != value))
				{
					this._memoryOverhead = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryOverheadLimit", Name="memory_overhead_limit", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryOverheadLimit
		{
			get
			{
				return this._memoryOverheadLimit;
			}
			set
			{
				if ((this._memoryOverheadLimit != value))
				{
					this._memoryOverheadLimit = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryPrivate", Name="memory_private", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryPrivate
		{
			get
			{
				return this._memoryPrivate;
			}
			set
			{
				if ((this._memoryPrivate != value))
				{
					this._memoryPrivate = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryReservation", Name="memory_reservation", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryReservation
		{
			get
			{
				return this._memoryReservation;
			}
			set
			{
				if ((this._memoryReservation != value))
				{
					this._memoryReservation = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryShared", Name="memory_shared", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryShared
		{
			get
			{
				return this._memoryShared;
			}
			set
			{
				if ((this._memoryShared != value))
				{
					this._memoryShared = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memorySwapped", Name="memory_swapped", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemorySwapped
		{
			get
			{
				return this._memorySwapped;
			}
			set
			{
				if ((this._memorySwapped != value))
				{
					this._memorySwapped = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryTotal", Name="memory_total", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryTotal
		{
			get
			{
				return this._memoryTotal;
			}
			set
			{
				if ((this._memoryTotal != value))
				{
					this._memoryTotal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryMaxUsage", Name="memory_max_usage", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> MemoryMaxUsage
		{
			get
			{
				return this._memoryMaxUsage;
			}
			set
			{
				if ((this._memoryMaxUsage != value))
				{
					this._memoryMaxUsage = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false declares the column non-nullable to the mapping, yet the setter below
		/// still accepts null and performs no check of its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmName", Name="vm_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMName
		{
			get
			{
				return this._vmName;
			}
			set
			{
				if ((this._vmName != value))
				{
					this._vmName = value;
				}
			}
		}
		
		/// <summary>
		/// The field _networkAvGbpS backs the network_avg_bps column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkAvGbpS", Name="network_avg_bps", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> NetworkAvgBps
		{
			get
			{
				return this._networkAvGbpS;
			}
			set
			{
				if ((this._networkAvGbpS != value))
				{
					this._networkAvGbpS = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkPeakBpS", Name="network_peak_bps", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> NetworkPeakBps
		{
			get
			{
				return this._networkPeakBpS;
			}
			set
			{
				if ((this._networkPeakBpS != value))
				{
					this._networkPeakBpS = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_overallStatus", Name="overall_status", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> OverallStatus
		{
			get
			{
				return this._overallStatus;
			}
			set
			{
				if ((this._overallStatus != value))
				{
					this._overallStatus = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as a raw number; no enumeration conversion takes place in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_powerState", Name="power_state", DbType="integer", AutoSync=AutoSync.Never)]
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
					this._powerState = value;
				}
			}
		}
		
		/// <summary>
		/// Held as free text; no address format is checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_primaryIpaDdress", Name="primary_ip_address", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PrimaryIPAddress
		{
			get
			{
				return this._primaryIpaDdress;
			}
			set
			{
				if ((this._primaryIpaDdress != value))
				{
					this._primaryIpaDdress = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productKey", Name="product_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProductKey
		{
			get
			{
				return this._productKey;
			}
			set
			{
				if ((this._productKey != value))
				{
					this._productKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productName", Name="product_name", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProductName
		{
			get
			{
				return this._productName;
			}
			set
			{
				if ((this._productName != value))
				{
					this._productName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productShortVersion", Name="product_short_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProductShortVersion
		{
			get
			{
				return this._productShortVersion;
			}
			set
			{
				if ((this._productShortVersion != value))
				{
					this._productShortVersion = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotDirectory", Name="snapshot_directory", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SnapshotDirectory
		{
			get
			{
				return this._snapshotDirectory;
			}
			set
			{
				if ((this._snapshotDirectory != value))
				{
					this._snapshotDirectory = value;
				}
			}
		}
		
		/// <summary>
		/// Like the memory figures, the storage_* columns are separate long? values with no
		/// cross-checks between them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageCommitted", Name="storage_committed", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> StorageCommitted
		{
			get
			{
				return this._storageCommitted;
			}
			set
			{
				if ((this._storageCommitted != value))
				{
					this._storageCommitted = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnCommitted", Name="storage_uncommitted", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> StorageUnCommitted
		{
			get
			{
				return this._storageUnCommitted;
			}
			set
			{
				if ((this._storageUnCommitted != value))
				{
					this._storageUnCommitted = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnshared", Name="storage_unshared", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> StorageUnshared
		{
			get
			{
				return this._storageUnshared;
			}
			set
			{
				if ((this._storageUnshared != value))
				{
					this._storageUnshared = value;
				}
			}
		}
		
		/// <summary>
		/// Nothing here updates this timestamp when the storage figures change; each column is set
		/// on its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUpdated", Name="storage_updated", DbType="datetime", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> StorageUpdated
		{
			get
			{
				return this._storageUpdated;
			}
			set
			{
				if ((this._storageUpdated != value))
				{
					this._storageUpdated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_suspendDirectory", Name="suspend_directory", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SuspendDirectory
		{
			get
			{
				return this._suspendDirectory;
			}
			set
			{
				if ((this._suspendDirectory != value))
				{
					this._suspendDirectory = value;
				}
			}
		}
		
		/// <summary>
		/// The bit column maps to bool?, with null for a NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_template", Name="template", DbType="bit", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> Template
		{
			get
			{
				return this._template;
			}
			set
			{
				if ((this._template != value))
				{
					this._template = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toolsStatus", Name="tools_status", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ToolsStatus
		{
			get
			{
				return this._toolsStatus;
			}
			set
			{
				if ((this._toolsStatus != value))
				{
					this._toolsStatus = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toolsVersion", Name="tools_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ToolsVersion
		{
			get
			{
				return this._toolsVersion;
			}
			set
			{
				if ((this._toolsVersion != value))
				{
					this._toolsVersion = value;
				}
			}
		}
		
		/// <summary>
		/// A text column separate from InstanceUUID; the value is stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uuid", Name="uuid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string UUID
		{
			get
			{
				return this._uuid;
			}
			set
			{
				if ((this._uuid != value))
				{
					this._uuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_virtualDiskCount", Name="virtual_disk_count", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> VirtualDiskCount
		{
			get
			{
				return this._virtualDiskCount;
			}
			set
			{
				if ((this._virtualDiskCount != value))
				{
					this._virtualDiskCount = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as a single long?; this class reads no individual bits from it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmfLags", Name="vm_flags", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> VMFlags
		{
			get
			{
				return this._vmfLags;
			}
			set
			{
				if ((this._vmfLags != value))
				{
					this._vmfLags = value;
				}
			}
		}
		
		/// <summary>
		/// VMKey is ThisKey for all seven child associations. Changing it here rewrites no VMKey on
		/// any child already in those sets.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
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
					this._vmkEy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmvErsion", Name="vm_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VMVersion
		{
			get
			{
				return this._vmvErsion;
			}
			set
			{
				if ((this._vmvErsion != value))
				{
					this._vmvErsion = value;
				}
			}
		}
		
		/// <summary>
		/// Only text: no association is declared on it, so it is not checked against the
		/// VMSnapshots set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_currentVMSnapId", Name="current_vmsnap_id", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CurrentVMSnapId
		{
			get
			{
				return this._currentVMSnapId;
			}
			set
			{
				if ((this._currentVMSnapId != value))
				{
					this._currentVMSnapId = value;
				}
			}
		}
		
		/// <summary>
		/// The set holds VMachineDataStore rows whose VMKey equals this row's VMKey, as declared by
		/// ThisKey and OtherKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineDataStores", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineDataStore")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMachineDataStore> VMachineDataStores
		{
			get
			{
				return this._VMachineDataStores;
			}
			// Assigning replaces the set built in the constructor, so the attach and detach
			// callbacks bound there no longer apply to this property; the new set brings whatever
			// callbacks it was created with.
			set
			{
				this._VMachineDataStores = value;
			}
		}
		
		/// <summary>
		/// Joined on VMKey like the other child sets; an item added here gets its VMachine set by
		/// VMachineNetworks_Attach.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineNetworks", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineNetwork")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMachineNetwork> VMachineNetworks
		{
			get
			{
				return this._VMachineNetworks;
			}
			set
			{
				this._VMachineNetworks = value;
			}
		}
		
		/// <summary>
		/// Device rows are matched on VMKey; adding one runs VDevices_Attach through the
		/// constructor's wiring.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDevices", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VDevice")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VDevice> VDevices
		{
			get
			{
				return this._VDevices;
			}
			set
			{
				this._VDevices = value;
			}
		}
		
		/// <summary>
		/// File rows are matched on VMKey; removal runs VMFiles_Detach, which clears the file's
		/// VMachine reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMFiles", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMFile")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMFile> VMFiles
		{
			get
			{
				return this._VMFiles;
			}
			set
			{
				this._VMFiles = value;
			}
		}
		
		/// <summary>
		/// Snapshot rows are matched on VMKey, independently of the CurrentVMSnapId column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMSnapshots", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMSnapshot")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMSnapshot> VMSnapshots
		{
			get
			{
				return this._VMSnapshots;
			}
			set
			{
				this._VMSnapshots = value;
			}
		}
		
		/// <summary>
		/// Disk extent rows are matched on VMKey, with callbacks VMDiskExtents_Attach and
		/// VMDiskExtents_Detach.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMDiskExtents", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskExtent")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMDiskExtent> VMDiskExtents
		{
			get
			{
				return this._VMDiskExtents;
			}
			set
			{
				this._VMDiskExtents = value;
			}
		}
		
		/// <summary>
		/// Disk file rows are matched on VMKey; the setter below replaces the set in the same way
		/// as the other collection setters.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMDiskFiles", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskFile")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VMDiskFile> VMDiskFiles
		{
			get
			{
				return this._VMDiskFiles;
			}
			set
			{
				this._VMDiskFiles = value;
			}
		}
		
		/// <summary>
		/// IsForeignKey=true marks this side as the one holding the key: HostKey here refers to
		/// HostKey on VHost, and the setter keeps _hostKey in step with the assigned host.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHost", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VMachine", IsForeignKey=true)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public VHost VHost
		{
			get
			{
				// Returns null when no host has been assigned or loaded.
				return this._VHost.Entity;
			}
			set
			{
				// Assigning the same host again does nothing. This also ends any cycle in which
				// the host's collection handling sets VHost back to the same value.
				if ((this._VHost.Entity != value))
				{
					if ((this._VHost.Entity != null))
					{
						// The old host is saved before the reference is cleared, so it can still
						// be reached for Remove. If that removal leads back into this setter with
						// null, the check above finds nothing to change.
						VHost previousVHost = this._VHost.Entity;
						this._VHost.Entity = null;
						previousVHost.VMachines.Remove(this);
					}
					// The new host is stored before the Add below, so anything that reads VHost
					// during Add already sees the new value.
					this._VHost.Entity = value;
					if ((value != null))
					{
						// Example: moving a machine from host A to host B removes it from
						// A.VMachines, adds it to B.VMachines, and copies B.HostKey into _hostKey.
						value.VMachines.Add(this);
						// The key is copied when the host is assigned; a later change to the
						// host's HostKey is not carried over here.
						this._hostKey = value.HostKey;
					}
					else
					{
						// Clearing the host resets the foreign key to null, the default for
						// string, so HostKey reads null afterwards.
						this._hostKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Called by the VMachineDataStores set when an item is added; it points the added row back
		/// at this machine.
		/// </summary>
		private void VMachineDataStores_Attach(VMachineDataStore entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Called when an item leaves VMachineDataStores; it clears the row's back-reference so the
		/// row no longer names this machine.
		/// </summary>
		private void VMachineDataStores_Detach(VMachineDataStore entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Attach callback for VMachineNetworks; it links the added network row to this instance.
		/// </summary>
		private void VMachineNetworks_Attach(VMachineNetwork entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Detach callback for VMachineNetworks; it sets the removed row's VMachine to null.
		/// </summary>
		private void VMachineNetworks_Detach(VMachineNetwork entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Runs on VDevices.Add; it sets the device's VMachine to this instance.
		/// </summary>
		private void VDevices_Attach(VDevice entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Runs on removal from VDevices; it leaves the device with no VMachine.
		/// </summary>
		private void VDevices_Detach(VDevice entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Attach callback for VMFiles, setting the file's VMachine to this instance.
		/// </summary>
		private void VMFiles_Attach(VMFile entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Detach callback for VMFiles, clearing the file's VMachine.
		/// </summary>
		private void VMFiles_Detach(VMFile entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Attach callback for VMSnapshots; the added snapshot's VMachine becomes this instance.
		/// </summary>
		private void VMSnapshots_Attach(VMSnapshot entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Detach callback for VMSnapshots; the removed snapshot's VMachine becomes null.
		/// </summary>
		private void VMSnapshots_Detach(VMSnapshot entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Attach callback for VMDiskExtents, tying the added extent to this machine.
		/// </summary>
		private void VMDiskExtents_Attach(VMDiskExtent entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Detach callback for VMDiskExtents, untying the removed extent.
		/// </summary>
		private void VMDiskExtents_Detach(VMDiskExtent entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// Attach callback for VMDiskFiles, setting the disk file's VMachine to this instance.
		/// </summary>
		private void VMDiskFiles_Attach(VMDiskFile entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// Detach callback for VMDiskFiles, clearing the disk file's VMachine.
		/// </summary>
		private void VMDiskFiles_Detach(VMDiskFile entity)
		{
			entity.VMachine = null;
		}
	}
}
#pragma warning restore 1591
