/*
 * Maps rows of five database tables or views (tasks, events, machine-to-datastore links,
 * machine-to-network links and networks) onto plain classes through DbLinq Table, Column and
 * Association attributes. VTask and VEvent are flat rows whose setters only store values.
 * VMachineDataStore and VMachineNetwork each hold two single-entity references, and their setters
 * keep the reference, the matching key column and the other side's collection in step. VNetwork
 * owns EntitySet collections whose attach and detach actions call back into those child setters,
 * so a link made from either side ends up visible from both. The order of steps inside each
 * reference setter is what stops that two-way callback from recursing.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using Database = Selrifen.ManagedAPI.VTask;
using System.Data.Common;
using System.Data;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// One row of the main.vtask source; each Column attribute names its backing field in Storage,
	/// so the mapper can fill the private field directly while user code goes through the property.
	/// </summary>
	[Table(Name = "main.vtask")]
	public class VTask
	{
		private string _taskKey;
	
		private string _entityKey;
	
		private string _entityType;

		private string _entityName;

        /// <summary>
        /// Parent and root task keys are stored as plain text with no Association, so walking up
        /// the task tree means querying again by key.
        /// </summary>
        private string _parentTaskKey;

        private string _rootTaskKey;

        /// <summary>
        /// Null when the datetime column is null, for instance a task that has not started or
        /// completed yet.
        /// </summary>
        private System.Nullable<System.DateTime> _startTime;

        private System.Nullable<System.DateTime> _completeTime;

        private System.Nullable<System.DateTime> _queueTime;

        /// <summary>
        /// Read as a nullable 64-bit integer from an integer column; nothing in this class
        /// interprets the values.
        /// </summary>
        private System.Nullable<long> _taskState;

        private string _taskDescription;

        private string _taskDescriptionId;

        /// <summary>
        /// Nullable bools from bit columns, so each flag has three states: true, false and unknown
        /// (null).
        /// </summary>
        private System.Nullable<bool> _cancelable;

        private System.Nullable<bool> _cancelled;

        private string _errorText;

        private string _opName;

        private string _taskOwnerName;

        private System.Nullable<long> _taskOwnerType;

        private string _resultKey;

        private string _resultType;

		public VTask()
		{
		}
		
		/// <summary>
		/// AutoSync.Never means the value is not re-read from the database after an insert or
		/// update; DebuggerNonUserCode makes the debugger step over these accessors.
		/// </summary>
		[Column(Storage="_taskKey", Name="task_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string TaskKey
		{
			get
			{
				return this._taskKey;
			}
			set
			{
				// The setter writes only when the value differs, using string value equality here
				// and lifted Nullable equality on the nullable columns; no change notification is
				// raised either way.
				if ((this._taskKey != value))
				{
					this._taskKey = value;
				}
			}
		}
		
		[Column(Storage="_entityKey", Name="entity_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._entityKey = value;
				}
			}
		}
		
		[Column(Storage="_entityType", Name="entity_type", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EntityType
		{
			get
			{
				return this._entityType;
			}
			set
			{
				if ((this._entityType != value))
				{
					this._entityType = value;
				}
			}
		}
		
		[Column(Storage="_entityName", Name="entity_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EntityName
		{
			get
			{
				return this._entityName;
			}
			set
			{
				if ((this._entityName != value))
				{
					this._entityName = value;
				}
			}
		}

        [Column(Storage = "_parentTaskKey", Name = "parent_task_key", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ParentTaskKey
        {
            get
            {
                return this._parentTaskKey;
            }
            set
            {
                if ((this._parentTaskKey != value))
                {
                    this._parentTaskKey = value;
                }
            }
        }

        [Column(Storage = "_rootTaskKey", Name = "root_task_key", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string RootTaskKey
        {
            get
            {
                return this._rootTaskKey;
            }
            set
            {
                if ((this._rootTaskKey != value))
                {
                    this._rootTaskKey = value;
                }
            }
        }

        [Column(Storage = "_startTime", Name = "start_time", DbType = "datetime", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                // Lifted comparison: null versus a date counts as different, and null versus null
                // counts as equal, so the write is skipped.
                if ((this._startTime != value))
                {
                    this._startTime = value;
                }
            }
        }

        [Column(Storage = "_completeTime", Name = "complete_time", DbType = "datetime", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> CompleteTime
        {
            get
            {
                return this._completeTime;
            }
            set
            {
                if ((this._completeTime != value))
                {
                    this._completeTime = value;
                }
            }
        }

        [Column(Storage = "_queueTime", Name = "queue_time", DbType = "datetime", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> QueueTime
        {
            get
            {
                return this._queueTime;
            }
            set
            {
                if ((this._queueTime != value))
                {
                    this._queueTime = value;
                }
            }
        }

        [Column(Storage = "_taskState", Name = "task_state", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> TaskState
        {
            get
            {
                return this._taskState;
            }
            set
            {
                if ((this._taskState != value))
                {
                    this._taskState = value;
                }
            }
        }

        [Column(Storage = "_taskDescription", Name = "task_description", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string TaskDescription
        {
            get
            {
                return this._taskDescription;
            }
            set
            {
                if ((this._taskDescription != value))
                {
                    this._taskDescription = value;
                }
            }
        }

        [Column(Storage = "_taskDescriptionId", Name = "task_description_id", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string TaskDescriptionId
        {
            get
            {
                return this._taskDescriptionId;
            }
            set
            {
                if ((this._taskDescriptionId != value))
                {
                    this._taskDescriptionId = value;
                }
            }
        }

        [Column(Storage = "_cancelable", Name = "cancelable", DbType = "bit", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Cancelable
        {
            get
            {
                return this._cancelable;
            }
            set
            {
                if ((this._cancelable != value))
                {
                    this._cancelable = value;
                }
            }
        }

        [Column(Storage = "_cancelled", Name = "cancelled", DbType = "bit", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Cancelled
        {
            get
            {
                return this._cancelled;
            }
            set
            {
                if ((this._cancelled != value))
                {
                    this._cancelled = value;
                }
            }
        }

        [Column(Storage = "_errorText", Name = "error_text", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ErrorText
        {
            get
            {
                return this._errorText;
            }
            set
            {
                if ((this._errorText != value))
                {
                    this._errorText = value;
                }
            }
        }

        [Column(Storage = "_opName", Name = "op_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string OpName
        {
            get
            {
                return this._opName;
            }
            set
            {
                if ((this._opName != value))
                {
                    this._opName = value;
                }
            }
        }

        [Column(Storage = "_taskOwnerName", Name = "task_owner_name", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string TaskOwnerName
        {
            get
            {
                return this._taskOwnerName;
            }
            set
            {
                if ((this._taskOwnerName != value))
                {
                    this._taskOwnerName = value;
                }
            }
        }

        [Column(Storage = "_taskOwnerType", Name = "task_owner_type", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> TaskOwnerType
        {
            get
            {
                return this._taskOwnerType;
            }
            set
            {
                if ((this._taskOwnerType != value))
                {
                    this._taskOwnerType = value;
                }
            }
        }

        [Column(Storage = "_resultKey", Name = "result_key", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ResultKey
        {
            get
            {
                return this._resultKey;
            }
            set
            {
                if ((this._resultKey != value))
                {
                    this._resultKey = value;
                }
            }
        }

        [Column(Storage = "_resultType", Name = "result_type", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ResultType
        {
            get
            {
                return this._resultType;
            }
            set
            {
                if ((this._resultType != value))
                {
                    this._resultType = value;
                }
            }
        }
    }

    /// <summary>
    /// One row of the main.vevent source, flat like VTask, with no associations and only
    /// default-constructed fields.
    /// </summary>
    [Table(Name = "main.vevent")]
    public class VEvent
    {
        private string _eventKey;

        private string _taskKey;

        private string _eventTypeId;

        private string _entityKey;

        private string _entityType;

        private string _entityName;

        private System.Nullable<long> _eventSeverity;

        private string _eventMessage;

        private System.Nullable<System.DateTime> _eventTime;

        private string _username;

        private System.Nullable<long> _chainId;

        private string _changeTag;


        public VEvent()
		{
		}
		
		[Column(Storage="_eventKey", Name="event_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EventKey
		{
			get
			{
				return this._eventKey;
			}
			set
			{
				if ((this._eventKey != value))
				{
					this._eventKey = value;
				}
			}
		}
		
		/// <summary>
		/// No Association is declared, so matching an event to a VTask by this key must be written
		/// into the caller's query.
		/// </summary>
		[Column(Storage="_taskKey", Name="task_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string TaskKey
		{
			get
			{
				return this._taskKey;
			}
			set
			{
				if ((this._taskKey != value))
				{
					this._taskKey = value;
				}
			}
		}
		
		[Column(Storage="_eventTypeId", Name="event_type_id", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EventTypeId
		{
			get
			{
				return this._eventTypeId;
			}
			set
			{
				if ((this._eventTypeId != value))
				{
					this._eventTypeId = value;
				}
			}
		}
		
		[Column(Storage="_entityKey", Name="entity_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
					this._entityKey = value;
				}
			}
		}
		
		[Column(Storage="_entityType", Name="entity_type", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EntityType
		{
			get
			{
				return this._entityType;
			}
			set
			{
				if ((this._entityType != value))
				{
					this._entityType = value;
				}
			}
		}
		
		[Column(Storage="_entityName", Name="entity_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EntityName
		{
			get
			{
				return this._entityName;
			}
			set
			{
				if ((this._entityName != value))
				{
					this._entityName = value;
				}
			}
		}
		
		/// <summary>
		/// Severity is kept as a nullable 64-bit integer; its scale is not defined in this class.
		/// </summary>
		[Column(Storage="_eventSeverity", Name="event_severity", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> EventSeverity
		{
			get
			{
				return this._eventSeverity;
			}
			set
			{
				if ((this._eventSeverity != value))
				{
					this._eventSeverity = value;
				}
			}
		}
		
		[Column(Storage="_eventMessage", Name="event_message", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string EventMessage
		{
			get
			{
				return this._eventMessage;
			}
			set
			{
				if ((this._eventMessage != value))
				{
					this._eventMessage = value;
				}
			}
		}
		
		[Column(Storage="_eventTime", Name="event_time", DbType="datetime", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> EventTime
		{
			get
			{
				return this._eventTime;
			}
			set
			{
				if ((this._eventTime != value))
				{
					this._eventTime = value;
				}
			}
		}
		
		[Column(Storage="_username", Name="username", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Username
		{
			get
			{
				return this._username;
			}
			set
			{
				if ((this._username != value))
				{
					this._username = value;
				}
			}
		}
		
		[Column(Storage="_chainId", Name="chain_id", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ChainId
		{
			get
			{
				return this._chainId;
			}
			set
			{
				if ((this._chainId != value))
				{
					this._chainId = value;
				}
			}
		}
		
		[Column(Storage="_changeTag", Name="change_tag", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ChangeTag
		{
			get
			{
				return this._changeTag;
			}
			set
			{
				if ((this._changeTag != value))
				{
					this._changeTag = value;
				}
			}
		}
	}

    /// <summary>
    /// Link row joining a VMachine to a VDataStore with three per-pair storage figures; unlike
    /// VNetwork it has no constructor and no collections of its own.
    /// </summary>
    [Table(Name = "main.vmachine_datastore")]
	public class VMachineDataStore
	{
		
		private string _dataStoreKey;
		
		/// <summary>
		/// Backing field for the vm_key column, also overwritten by the VMachine setter so the key
		/// tracks the assigned machine.
		/// </summary>
		private string _vmkEy;
		
		private System.Nullable<long> _storageCommitted;
		
		private System.Nullable<long> _storageUncommitted;
		
		private System.Nullable<long> _storageUnshared;
		
		/// <summary>
		/// Single-entity holders for the two ends of the link; their Entity values are read and
		/// written by the association properties below.
		/// </summary>
		private EntityRef<VMachine> _VMachine;
		
		private EntityRef<VDataStore> _VDataStore;

        #region Properties
		
		[Column(Storage="_dataStoreKey", Name="datastore_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DataStoreKey
		{
			get
			{
				return this._dataStoreKey;
			}
			set
			{
				if ((this._dataStoreKey != value))
				{
					this._dataStoreKey = value;
				}
			}
		}
		
		[Column(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		/// <summary>
		/// Nullable counters from integer columns; null means the column held no value, not zero.
		/// </summary>
		[Column(Storage="_storageCommitted", Name="storage_committed", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		[Column(Storage="_storageUncommitted", Name="storage_uncommitted", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> StorageUncommitted
		{
			get
			{
				return this._storageUncommitted;
			}
			set
			{
				if ((this._storageUncommitted != value))
				{
					this._storageUncommitted = value;
				}
			}
		}
		
		[Column(Storage="_storageUnshared", Name="storage_unshared", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		/// IsForeignKey=true marks this side as holding the key: ThisKey VMKey is matched against
		/// VMachine.VMKey.
		/// </summary>
		[Association(Storage="_VMachine", ThisKey="VMKey", OtherKey="VMKey", Name="VMachine_VMachineDataStore", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				// Assigning the machine that is already set does nothing, so the collection calls
				// below never run twice for the same pair.
				if ((this._VMachine.Entity != value))
				{
					// Detach from the previous machine first, so this row is never listed in two
					// machines' collections at once.
					if ((this._VMachine.Entity != null))
					{
						VMachine previousVMachine = this._VMachine.Entity;
						// Entity is cleared before Remove, so that if Remove calls back into this
						// setter with null, the guard above sees null equal to null and returns at
						// once instead of recursing.
						this._VMachine.Entity = null;
						previousVMachine.VMachineDataStores.Remove(this);
					}
					// The new Entity is stored before Add, so a callback that assigns the same
					// machine back hits the equality guard and stops.
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMachineDataStores.Add(this);
						// Copy the key so the vm_key column matches the reference; e.g. assigning
						// a machine whose VMKey is "vm-7" sets VMKey to "vm-7".
						this._vmkEy = value.VMKey;
					}
					else
					{
						// Clearing the reference also nulls the key column; setting VMKey directly
						// does not change the loaded VMachine.
						this._vmkEy = default(string);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern as VMachine: DataStoreKey on this row is matched against
		/// VDataStore.DataStoreKey.
		/// </summary>
		[Association(Storage="_VDataStore", ThisKey="DataStoreKey", OtherKey="DataStoreKey", Name="VDataStore_VMachineDataStore", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public VDataStore VDataStore
		{
			get
			{
				return this._VDataStore.Entity;
			}
			set
			{
				if ((this._VDataStore.Entity != value))
				{
					if ((this._VDataStore.Entity != null))
					{
						// Entity is emptied before Remove to stop a callback re-entering this
						// setter with the old store.
						VDataStore previousVDataStore = this._VDataStore.Entity;
						this._VDataStore.Entity = null;
						previousVDataStore.VMachineDataStores.Remove(this);
					}
					this._VDataStore.Entity = value;
					if ((value != null))
					{
						value.VMachineDataStores.Add(this);
						// Keeps the datastore_key column equal to the assigned store's key, or
						// null when the store is cleared below.
						this._dataStoreKey = value.DataStoreKey;
					}
					else
					{
						this._dataStoreKey = default(string);
					}
				}
			}
		}
        #endregion
    }

    /// <summary>
    /// Link row joining a VMachine to a VNetwork by key, with no payload columns; its VNetwork
    /// setter is the one VNetwork's attach and detach actions call.
    /// </summary>
    [Table(Name = "main.vmachine_network")]
	public class VMachineNetwork
	{
		
		private string _networkKey;
		
		private string _vmkEy;
		
		private EntityRef<VMachine> _VMachine;
		
		private EntityRef<VNetwork> _VNetwork;

        #region Properties
		
		[Column(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string NetworkKey
		{
			get
			{
				return this._networkKey;
			}
			set
			{
				if ((this._networkKey != value))
				{
					this._networkKey = value;
				}
			}
		}
		
		[Column(Storage="_vmkEy", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		/// <summary>
		/// ThisKey VMKey is matched against VMachine.VMKey; this side holds the foreign key.
		/// </summary>
		[Association(Storage="_VMachine", ThisKey="VMKey", OtherKey="VMKey", Name="VMachine_VMachineNetwork", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public VMachine VMachine
		{
			get
			{
				return this._VMachine.Entity;
			}
			set
			{
				if ((this._VMachine.Entity != value))
				{
					if ((this._VMachine.Entity != null))
					{
						VMachine previousVMachine = this._VMachine.Entity;
						this._VMachine.Entity = null;
						previousVMachine.VMachineNetworks.Remove(this);
					}
					this._VMachine.Entity = value;
					if ((value != null))
					{
						value.VMachineNetworks.Add(this);
						this._vmkEy = value.VMKey;
					}
					else
					{
						this._vmkEy = default(string);
					}
				}
			}
		}
		
		[Association(Storage="_VNetwork", ThisKey="NetworkKey", OtherKey="NetworkKey", Name="VNetwork_VMachineNetwork", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public VNetwork VNetwork
		{
			get
			{
				return this._VNetwork.Entity;
			}
			set
			{
				// Guard against reassigning the same network; it is what ends the round trip
				// started by VNetwork.VMachineNetworks_Attach calling back into this setter.
				if ((this._VNetwork.Entity != value))
				{
					// Leaving an old network: empty the reference first, then Remove, so
					// VNetwork.VMachineNetworks_Detach sets VNetwork to null, finds the reference
					// already null, and returns without touching the key.
					if ((this._VNetwork.Entity != null))
					{
						VNetwork previousVNetwork = this._VNetwork.Entity;
						this._VNetwork.Entity = null;
						previousVNetwork.VMachineNetworks.Remove(this);
					}
					// Stored before Add, because Add runs VNetwork.VMachineNetworks_Attach, which
					// assigns this same network again and must hit the guard.
					this._VNetwork.Entity = value;
					if ((value != null))
					{
						value.VMachineNetworks.Add(this);
						// Example: assigning a network with NetworkKey "net-a" sets this row's
						// network_key to "net-a"; assigning null sets it to null.
						this._networkKey = value.NetworkKey;
					}
					else
					{
						this._networkKey = default(string);
					}
				}
			}
		}
        #endregion
    }

    /// <summary>
    /// One row of main.vnetwork, acting as the parent side for host, machine and pool links and as
    /// a child of a VDataCenter.
    /// </summary>
    [Table(Name = "main.vnetwork")]
    public class VNetwork
    {
        #region Constructors
		/// <summary>
		/// Each EntitySet is built with attach and detach actions bound to this instance, so adding
		/// or removing a child sets or clears that child's VNetwork reference.
		/// </summary>
		public VNetwork()
		{
			this._VHostNetworks = new EntitySet<VHostNetwork>(new Action<VHostNetwork>(this.VHostNetworks_Attach), new Action<VHostNetwork>(this.VHostNetworks_Detach));
			this._VMachineNetworks = new EntitySet<VMachineNetwork>(new Action<VMachineNetwork>(this.VMachineNetworks_Attach), new Action<VMachineNetwork>(this.VMachineNetworks_Detach));
			this._VNetworkPools = new EntitySet<VNetworkPool>(new Action<VNetworkPool>(this.VNetworkPools_Attach), new Action<VNetworkPool>(this.VNetworkPools_Detach));
		}
		#endregion

        #region Columns

        /// <summary>
        /// Nullable bool read from a bit column; null means no value was stored.
        /// </summary>
        private System.Nullable<bool> _accessible;

        private string _networkKey;

        private string _networkName;
		
		private string _dataCenterKey;
        #endregion

        #region Associations

        private EntitySet<VHostNetwork> _VHostNetworks;

        private EntitySet<VMachineNetwork> _VMachineNetworks;

        private EntitySet<VNetworkPool> _VNetworkPools;
		
		private EntityRef<VDataCenter> _VDataCenter;
        #endregion

        #region Properties

        [Column(Storage="_accessible", Name="accessible", DbType="bit", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<bool> Accessible
		{
			get
			{
				return this._accessible;
			}
			set
			{
				if ((this._accessible != value))
				{
					this._accessible = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks this key as required; it is the ThisKey side that all three child
		/// sets join on.
		/// </summary>
		[Column(Storage="_networkKey", Name="network_key", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string NetworkKey
		{
			get
			{
				return this._networkKey;
			}
			set
			{
				if ((this._networkKey != value))
				{
					this._networkKey = value;
				}
			}
		}
		
		[Column(Storage="_networkName", Name="network_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string NetworkName
		{
			get
			{
				return this._networkName;
			}
			set
			{
				if ((this._networkName != value))
				{
					this._networkName = value;
				}
			}
		}
		
		[Column(Storage="_dataCenterKey", Name="datacenter_key", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		/// One-to-many: VHostNetwork rows whose NetworkKey equals this network's NetworkKey.
		/// </summary>
		[Association(Storage="_VHostNetworks", ThisKey="NetworkKey", OtherKey="NetworkKey", Name="VNetwork_VHostNetwork")]
		[System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VHostNetwork> VHostNetworks
		{
			get
			{
				return this._VHostNetworks;
			}
			// Replacing a set swaps in the caller's EntitySet with whatever actions it was built
			// with; the handlers wired in the constructor then no longer apply to it.
			set
			{
				this._VHostNetworks = value;
			}
		}
		
		[Association(Storage="_VMachineNetworks", ThisKey="NetworkKey", OtherKey="NetworkKey", Name="VNetwork_VMachineNetwork")]
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		[Association(Storage="_VNetworkPools", ThisKey="NetworkKey", OtherKey="NetworkKey", Name="VNetwork_VNetworkPool")]
		[System.Diagnostics.DebuggerNonUserCode()]
		public EntitySet<VNetworkPool> VNetworkPools
		{
			get
			{
				return this._VNetworkPools;
			}
			set
			{
				this._VNetworkPools = value;
			}
		}
		
		/// <summary>
		/// Child side of VDataCenter: DataCenterKey here is matched against
		/// VDataCenter.DataCenterKey, and the setter keeps VDataCenter.VNetworks in step.
		/// </summary>
		[Association(Storage="_VDataCenter", ThisKey="DataCenterKey", OtherKey="DataCenterKey", Name="VDataCenter_VNetwork", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public VDataCenter VDataCenter
		{
			get
			{
				return this._VDataCenter.Entity;
			}
			set
			{
				if ((this._VDataCenter.Entity != value))
				{
					// Moving to another data center: empty the reference, then Remove this network
					// from the old center's VNetworks list before joining the new one.
					if ((this._VDataCenter.Entity != null))
					{
						VDataCenter previousVDataCenter = this._VDataCenter.Entity;
						this._VDataCenter.Entity = null;
						previousVDataCenter.VNetworks.Remove(this);
					}
					// Reference set before Add so any callback from VDataCenter.VNetworks that
					// reassigns this same center stops at the equality guard.
					this._VDataCenter.Entity = value;
					if ((value != null))
					{
						value.VNetworks.Add(this);
						// Keeps the datacenter_key column matched to the assigned center, or null
						// when the center is cleared.
						this._dataCenterKey = value.DataCenterKey;
					}
					else
					{
						this._dataCenterKey = default(string);
					}
				}
			}
		}
        #endregion

        #region Attachment Handlers
        /// <summary>
        /// Called by the EntitySet on add; routing through the child's VNetwork setter also copies
        /// this network's key into the child.
        /// </summary>
        private void VHostNetworks_Attach(VHostNetwork entity)
        {
            entity.VNetwork = this;
        }

        /// <summary>
        /// Called on removal; clearing the child's reference through its setter also nulls the
        /// child's network key.
        /// </summary>
        private void VHostNetworks_Detach(VHostNetwork entity)
        {
            entity.VNetwork = null;
        }

        /// <summary>
        /// Same two-way link for machine links: VMachineNetwork.VNetwork stores this network, then
        /// re-adds itself, which ends at that setter's equality guard.
        /// </summary>
        private void VMachineNetworks_Attach(VMachineNetwork entity)
        {
            entity.VNetwork = this;
        }

        private void VMachineNetworks_Detach(VMachineNetwork entity)
        {
            entity.VNetwork = null;
        }

        /// <summary>
        /// Pool children follow the same attach and detach pattern through their VNetwork setter.
        /// </summary>
        private void VNetworkPools_Attach(VNetworkPool entity)
        {
            entity.VNetwork = this;
        }

        private void VNetworkPools_Detach(VNetworkPool entity)
        {
            entity.VNetwork = null;
        }
        #endregion
    }
}
