/*
 * Maps one row of the main.vmachine table to an object and links it to its parent host and to
 * seven kinds of child rows. Each column is a private field with a property whose setter writes
 * only when the new value differs, with no change notification and no validation. The constructor
 * creates the seven child collections and passes each one a pair of callbacks, so that adding a
 * child to a collection points that child's VMachine back at this object and removing it clears
 * that reference. All seven collections join on VMKey, while the parent host joins on HostKey. The
 * VHost setter keeps the host reference, the host's own VMachines collection and HostKey in step.
 */
#pragma warning disable 1591

namespace Selrifen.ManagedAPI
{
	using DbLinq.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System;

	/// <summary>
	/// The Name argument carries the schema prefix, so queries target main.vmachine rather than a
	/// bare vmachine table. Each ColumnAttribute below names a backing field in Storage, which is
	/// how the System.Data.Linq mapping attributes let the mapper read and write that field
	/// directly instead of going through the property.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.vmachine")]
	public class VMachine
	{
		
		/// <summary>
		/// Text columns map to plain string fields, so a NULL column value arrives here as null.
		/// </summary>
		private string _annotation;
		
		/// <summary>
		/// DateTime columns use Nullable&lt;DateTime&gt;, so a row with no boot time loads as null
		/// rather than as DateTime.MinValue.
		/// </summary>
		private System.Nullable<System.DateTime> _bootTime;
		
		private System.Nullable<long> _capability;
		
		private System.Nullable<bool> _changeTrackingEnabled;
		
		/// <summary>
		/// This field holds a version, yet it is a string because the column is declared as text,
		/// so it compares by characters and not by number.
		/// </summary>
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
		/// This field is the foreign key behind the VHost association. It is set here by the
		/// HostKey setter, and the VHost setter also writes it directly.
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
		/// This field backs VMName, the only column in this class mapped with CanBeNull=false.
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
		/// This is the join key on this side of all seven child associations. Each child set is
		/// matched by comparing its members' VMKey with this value.
		/// </summary>
		private string _vmkEy;
		
		private string _vmvErsion;
		
		private string _currentVMSnapId;
		
		/// <summary>
		/// This collection, like the six fields after it, is created once in the constructor with
		/// attach and detach callbacks. None of these fields is ever left null unless a caller
		/// assigns null through the public setter.
		/// </summary>
		private EntitySet<VMachineDataStore> _VMachineDataStores;
		
		private EntitySet<VMachineNetwork> _VMachineNetworks;
		
		private EntitySet<VDevice> _VDevices;
		
		private EntitySet<VMFile> _VMFiles;
		
		private EntitySet<VMSnapshot> _VMSnapshots;
		
		private EntitySet<VMDiskExtent> _VMDiskExtents;
		
		private EntitySet<VMDiskFile> _VMDiskFiles;

		/// <summary>
		/// This is the single reference to the owning host. Unlike the collections, it is not
		/// created in the constructor, so it starts at the default value of the EntityRef struct.
		/// </summary>
		private EntityRef<VHost> _VHost;

		/// <summary>
		/// The collections must exist before any mapper or caller adds children, which is why they
		/// are all built here and not on first use. Each one receives this instance's own Attach
		/// and Detach methods, so every child added afterwards is bound to this object rather than
		/// to another VMachine.
		/// </summary>
		public VMachine()
		{
			// The first Action runs when an entity is added to the set and the second runs when an
			// entity is removed. The six lines below follow the same pattern for the other child
			// types.
			this._VMachineDataStores = new EntitySet<VMachineDataStore>(new Action<VMachineDataStore>(this.VMachineDataStores_Attach), new Action<VMachineDataStore>(this.VMachineDataStores_Detach));
			this._VMachineNetworks = new EntitySet<VMachineNetwork>(new Action<VMachineNetwork>(this.VMachineNetworks_Attach), new Action<VMachineNetwork>(this.VMachineNetworks_Detach));
			this._VDevices = new EntitySet<VDevice>(new Action<VDevice>(this.VDevices_Attach), new Action<VDevice>(this.VDevices_Detach));
			this._VMFiles = new EntitySet<VMFile>(new Action<VMFile>(this.VMFiles_Attach), new Action<VMFile>(this.VMFiles_Detach));
			this._VMSnapshots = new EntitySet<VMSnapshot>(new Action<VMSnapshot>(this.VMSnapshots_Attach), new Action<VMSnapshot>(this.VMSnapshots_Detach));
			this._VMDiskExtents = new EntitySet<VMDiskExtent>(new Action<VMDiskExtent>(this.VMDiskExtents_Attach), new Action<VMDiskExtent>(this.VMDiskExtents_Detach));
			this._VMDiskFiles = new EntitySet<VMDiskFile>(new Action<VMDiskFile>(this.VMDiskFiles_Attach), new Action<VMDiskFile>(this.VMDiskFiles_Detach));
		}
		/// <summary>
		/// DebuggerNonUserCode makes the debugger step over these trivial accessors. AutoSync.Never
		/// means the mapper does not read this column back from the database after an insert or
		/// update, so the field keeps whatever value was last assigned in memory.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_annotation", Name="annotation", DbType="text", AutoSync=AutoSync.Never)]
		public string Annotation
		{
			get
			{
				return this._annotation;
			}
			set
			{
				// The string != operator compares contents, so assigning a different string
				// instance with the same characters, such as a second "web01", counts as no
				// change. A null compared with a non-null string counts as a change.
				if ((this._annotation != value))
				{
					this._annotation = value;
				}
			}
		}
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bootTime", Name="boot_time", DbType="datetime", AutoSync=AutoSync.Never)]
		public System.Nullable<System.DateTime> BootTime
		{
			get
			{
				return this._bootTime;
			}
			set
			{
				// The != operator is the lifted form for Nullable. With a stored null and an
				// assigned null, the result is false and nothing is written. With a stored null
				// and an assigned value, the result is true and the value is stored. Two equal
				// DateTime values count as no change.
				if ((this._bootTime != value))
				{
					this._bootTime = value;
				}
			}
		}
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capability", Name="capability", DbType="integer", AutoSync=AutoSync.Never)]
		public System.Nullable<long> Capability
		{
			get
			{
				return this._capability;
			}
			set
			{
				// For a stored 4 and an assigned 4, the comparison is false and the field is left
				// alone. For a stored null and an assigned 0, the lifted comparison is true and 0
				// is written, so null and 0 stay distinct.
				if ((this._capability != value))
				{
					this._capability = value;
				}
			}
		}
		
		/// <summary>
		/// The bit column maps to Nullable&lt;bool&gt;, which gives three states: true, false and
		/// null for an unset column.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_changeTrackingEnabled", Name="change_tracking_enabled", DbType="bit", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_conFigChangeVersion", Name="config_change_version", DbType="text", AutoSync=AutoSync.Never)]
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
		
		/// <summary>
		/// The column type is datetime and the property has no time-zone handling, so the DateTime
		/// Kind is whatever the mapper produces on load or the caller supplies.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_conFigModified", Name="config_modified", DbType="datetime", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmConfigFile", Name="vm_config_file", DbType="text", AutoSync=AutoSync.Never)]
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
		/// Integer columns map to Nullable&lt;long&gt;, so values outside the Int32 range still
		/// fit. The numeric codes are stored as they are and are not checked against any
		/// enumeration here.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_connectionState", Name="connection_state", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		/// <summary>
		/// This property is stored as a single integer. Nothing in this class splits it or checks
		/// its range.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuAffinity", Name="cpu_affinity", DbType="integer", AutoSync=AutoSync.Never)]
		public System.Nullable<long> CpuAffinity
		{
			get
			{
				return this._cpuAffinity;
			}
			set
			{
				if ((this._cpuAffinity != value))
				{
					this._cpuAffinity = value;
				}
			}
		}
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuLimit", Name="cpu_limit", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuMaXuSage", Name="cpu_max_usage", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		/// <summary>
		/// No check ties this count to the affinity or the limit above. Any long value, including a
		/// negative one, is accepted.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuNum", Name="cpu_num", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuOverallDemand", Name="cpu_overall_demand", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuOverallUsage", Name="cpu_overall_usage", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cpuReservation", Name="cpu_reservation", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		/// <summary>
		/// This count is a plain column and is not computed from VMachineNetworks or VDevices. It
		/// can therefore differ from the number of loaded child rows.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ethernetCardCount", Name="ethernet_card_count", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestFamily", Name="guest_family", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestFullName", Name="guest_full_name", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestHostName", Name="guest_host_name", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guestID", Name="guest_id", DbType="text", AutoSync=AutoSync.Never)]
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
		/// Assigning HostKey changes only the key field. The VHost reference and the host's
		/// VMachines collection are left as they were until something sets VHost, which is the step
		/// that keeps all three consistent.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostKey", Name="host_key", DbType="text", AutoSync=AutoSync.Never)]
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
		/// InstanceUUID and UUID map to separate text columns. Neither one is used as the join key
		/// for any association in this class.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_instanceUuid", Name="instance_uuid", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_logDirectory", Name="log_directory", DbType="text", AutoSync=AutoSync.Never)]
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
		/// The memory columns below are independent long values. No derived total is computed here,
		/// so any relation among them, such as consumed versus total, is not enforced.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryActiveGuest", Name="memory_active_guest", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryConsumed", Name="memory_consumed", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryLimit", Name="memory_limit", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryOverhead", Name="memory_overhead", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryOverheadLimit", Name="memory_overhead_limit", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryPrivate", Name="memory_private", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryReservation", Name="memory_reservation", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryShared", Name="memory_shared", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memorySwapped", Name="memory_swapped", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryTotal", Name="memory_total", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_memoryMaxUsage", Name="memory_max_usage", DbType="integer", AutoSync=AutoSync.Never)]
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
		/// CanBeNull=false on the mapping does not stop the setter from accepting null. The setter
		/// stores whatever differs from the current value.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmName", Name="vm_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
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
		/// Average and peak network values are separate columns. Nothing checks that the peak value
		/// is at least the average.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkAvGbpS", Name="network_avg_bps", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_networkPeakBpS", Name="network_peak_bps", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_overallStatus", Name="overall_status", DbType="integer", AutoSync=AutoSync.Never)]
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
		/// This value is kept as the raw integer from the power_state column. Callers must
		/// interpret the number themselves.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_powerState", Name="power_state", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_primaryIpaDdress", Name="primary_ip_address", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productKey", Name="product_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productName", Name="product_name", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_productShortVersion", Name="product_short_version", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_snapshotDirectory", Name="snapshot_directory", DbType="text", AutoSync=AutoSync.Never)]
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
		/// The storage figures are stored as received. No relation among committed, uncommitted and
		/// unshared storage is checked.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageCommitted", Name="storage_committed", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnCommitted", Name="storage_uncommitted", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnshared", Name="storage_unshared", DbType="integer", AutoSync=AutoSync.Never)]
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
		/// This timestamp is a separate column. It is not set automatically when the storage values
		/// above change.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUpdated", Name="storage_updated", DbType="datetime", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_suspendDirectory", Name="suspend_directory", DbType="text", AutoSync=AutoSync.Never)]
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
		/// Like ChangeTrackingEnabled, this is a nullable bit, so a row can say neither yes nor no.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_template", Name="template", DbType="bit", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toolsStatus", Name="tools_status", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toolsVersion", Name="tools_version", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uuid", Name="uuid", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_virtualDiskCount", Name="virtual_disk_count", DbType="integer", AutoSync=AutoSync.Never)]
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
		/// The flags are kept as one integer. No bit meanings are defined or checked in this class.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmfLags", Name="vm_flags", DbType="integer", AutoSync=AutoSync.Never)]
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
		/// Every child association below uses VMKey on both sides. Changing VMKey on a loaded
		/// object does not move or reload the child collections, so they keep the rows they already
		/// hold.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmvErsion", Name="vm_version", DbType="text", AutoSync=AutoSync.Never)]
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
		/// This is a text column only. No association in this class resolves it to a member of
		/// VMSnapshots.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_currentVMSnapId", Name="current_vmsnap_id", DbType="text", AutoSync=AutoSync.Never)]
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
		/// The children are the VMachineDataStore rows whose VMKey equals this object's VMKey. Name
		/// labels the relationship for the mapper.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineDataStores", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineDataStore")]
		public EntitySet<VMachineDataStore> VMachineDataStores
		{
			get
			{
				return this._VMachineDataStores;
			}
			// The setter stores the given set as it is. The attach and detach callbacks wired in
			// the constructor belong only to the set the constructor created.
			set
			{
				this._VMachineDataStores = value;
			}
		}
		
		/// <summary>
		/// This association uses the same VMKey-to-VMKey join as VMachineDataStores, applied to
		/// network rows.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMachineNetworks", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMachineNetwork")]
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
		/// This set holds device rows joined on VMKey. Its constructor callbacks set or clear each
		/// device's VMachine reference.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VDevices", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VDevice")]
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
		/// This set holds file rows joined on VMKey. The setter below replaces the whole set in the
		/// same way as the other collection setters.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMFiles", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMFile")]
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
		/// This set holds snapshot rows joined on VMKey. Membership here does not depend on
		/// CurrentVMSnapId.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMSnapshots", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMSnapshot")]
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
		/// This set holds disk extent rows, matched on VMKey in the same way as the other children.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMDiskExtents", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskExtent")]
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
		/// This set holds disk file rows. It is the last of the seven VMKey-joined child sets.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VMDiskFiles", OtherKey="VMKey", ThisKey="VMKey", Name="VMachine_VMDiskFile")]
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
		/// IsForeignKey=true marks this side as the one holding the key, which is HostKey, pointing
		/// at the parent host's HostKey.
		/// </summary>
		[DebuggerNonUserCode()]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_VHost", OtherKey="HostKey", ThisKey="HostKey", Name="VHost_VMachine", IsForeignKey=true)]
		public VHost VHost
		{
			get
			{
				// The result is null when no host has been assigned or loaded.
				return this._VHost.Entity;
			}
			set
			{
				// This equality check also ends any reentrant call. If the host's collection calls
				// back into this setter with the value already stored, nothing further happens.
				if ((this._VHost.Entity != value))
				{
					if ((this._VHost.Entity != null))
					{
						// The old host is captured first because the next line drops the only
						// reference this object holds to it.
						VHost previousVHost = this._VHost.Entity;
						// The reference is cleared before removing this object from the old host's
						// collection. If that removal assigns null back to VHost, the check above
						// sees null equal to null and returns instead of repeating the removal.
						this._VHost.Entity = null;
						previousVHost.VMachines.Remove(this);
					}
					// The new host is stored before joining its collection. Any callback from Add
					// that assigns the same host then compares equal and does nothing.
					this._VHost.Entity = value;
					if ((value != null))
					{
						value.VMachines.Add(this);
						// The key is copied into the field and not through the HostKey property.
						// The key therefore always follows the newly assigned host, for example a
						// host with HostKey "h-7" leaves HostKey as "h-7".
						this._hostKey = value.HostKey;
					}
					else
					{
						// Detaching from a host also clears the foreign key to null, so the object
						// no longer carries a key for a host it is not attached to.
						this._hostKey = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// This callback runs from the VMachineDataStores set when a data store row is added. It
		/// makes the row's VMachine reference name this machine, so that both directions agree.
		/// </summary>
		private void VMachineDataStores_Attach(VMachineDataStore entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback runs when a row leaves the set. Setting the row's VMachine to null keeps
		/// the row from still pointing at a machine whose collection no longer holds it.
		/// </summary>
		private void VMachineDataStores_Detach(VMachineDataStore entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback is the same back-reference step as above, for network rows added to
		/// VMachineNetworks.
		/// </summary>
		private void VMachineNetworks_Attach(VMachineNetwork entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears the network row's VMachine reference on removal, matching the data
		/// store detach.
		/// </summary>
		private void VMachineNetworks_Detach(VMachineNetwork entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback binds a newly added device to this machine through the device's VMachine
		/// property.
		/// </summary>
		private void VDevices_Attach(VDevice entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears the device's VMachine reference once the device leaves VDevices.
		/// </summary>
		private void VDevices_Detach(VDevice entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback binds an added file row to this machine.
		/// </summary>
		private void VMFiles_Attach(VMFile entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears an outgoing file row's VMachine reference.
		/// </summary>
		private void VMFiles_Detach(VMFile entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback binds an added snapshot row to this machine. It does not touch
		/// CurrentVMSnapId.
		/// </summary>
		private void VMSnapshots_Attach(VMSnapshot entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears the snapshot's VMachine reference on removal. CurrentVMSnapId is
		/// left unchanged even if it names the removed snapshot.
		/// </summary>
		private void VMSnapshots_Detach(VMSnapshot entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback binds an added disk extent row to this machine.
		/// </summary>
		private void VMDiskExtents_Attach(VMDiskExtent entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears an outgoing disk extent's VMachine reference.
		/// </summary>
		private void VMDiskExtents_Detach(VMDiskExtent entity)
		{
			entity.VMachine = null;
		}
		
		/// <summary>
		/// This callback binds an added disk file row to this machine. It is the last of the seven
		/// attach callbacks wired in the constructor.
		/// </summary>
		private void VMDiskFiles_Attach(VMDiskFile entity)
		{
			entity.VMachine = this;
		}
		
		/// <summary>
		/// This callback clears the disk file's VMachine reference when the file leaves
		/// VMDiskFiles.
		/// </summary>
		private void VMDiskFiles_Detach(VMDiskFile entity)
		{
			entity.VMachine = null;
		}
	}
}
#pragma warning restore 1591
