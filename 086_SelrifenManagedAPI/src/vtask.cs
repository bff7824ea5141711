/*
 * Maps one row of main.vtask as a flat record of twenty columns. These cover the task key, the
 * entity it concerns, parent and root task keys, and the queue, start and completion times. They
 * also hold a numeric state, a description and its id, two cancel flags, error text, an operation
 * name, owner name and type, and a result key and type. No association is mapped, so every key is
 * a plain value and nothing here loads or checks related rows. Each property returns its field and
 * stores only a differing value; the mapping can also write fields directly through their Storage
 * names.
 */
namespace Selrifen.ManagedAPI
{
    using System;
    using System.Data;
    using System.Diagnostics;

    using DbLinq.Linq;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using DbLinq.Data.Linq.Mapping;

    [Table(Name="main.vtask")]
    public class VTask
    {
        
        /// <summary>
        /// Nothing is set here, so a new task has every column null, including both cancel flags
        /// and all three times.
        /// </summary>
        public VTask()
        {
        }
        
        private string _taskKey;
        
        private string _entityKey;
        
        private string _entityType;
        
        private string _entityName;
        
        /// <summary>
        /// ParentTaskKey and RootTaskKey are stored as given; no association ties them to other
        /// VTask rows, so a key naming no existing task is not detected here.
        /// </summary>
        private string _parentTaskKey;
        
        private string _rootTaskKey;
        
        /// <summary>
        /// The three times are independent nullable values; nothing orders them, so a CompleteTime
        /// earlier than StartTime is stored as given.
        /// </summary>
        private System.Nullable<System.DateTime> _startTime;
        
        private System.Nullable<System.DateTime> _completeTime;
        
        private System.Nullable<System.DateTime> _queueTime;
        
        /// <summary>
        /// Nullable long read from an integer column; the class attaches no meaning to particular
        /// values.
        /// </summary>
        private System.Nullable<long> _taskState;
        
        private string _taskDescription;
        
        private string _taskDescriptionId;
        
        /// <summary>
        /// Cancelable and Cancelled are separate three-state flags; setting Cancelled to true does
        /// not consult Cancelable.
        /// </summary>
        private System.Nullable<bool> _cancelable;
        
        private System.Nullable<bool> _cancelled;
        
        private string _errorText;
        
        private string _opName;
        
        private string _taskOwnerName;
        
        private System.Nullable<long> _taskOwnerType;
        
        private string _resultKey;
        
        private string _resultType;

        /// <summary>
        /// AutoSync.OnInsert has the value read back after an insert, writing _taskKey without this
        /// setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskKey", Name="task_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TaskKey
        {
            get
            {
                return this._taskKey;
            }
            set
            {
                // String != is ordinal: going from "T1" to "t1" is stored, while an equal string
                // held in another object is skipped.
                if ((this._taskKey != value))
                {
                    this._taskKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entityKey", Name="entity_key", DbType="text", AutoSync=AutoSync.OnInsert)]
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
                    this._entityKey = value;
                }
            }
        }
        
        /// <summary>
        /// EntityKey, EntityType and EntityName are kept as three unrelated strings; no check ties
        /// them to one entity.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entityType", Name="entity_type", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entityName", Name="entity_name", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_parentTaskKey", Name="parent_task_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rootTaskKey", Name="root_task_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RootTaskKey
        {
            get
            {
                return this._rootTaskKey;
            }
            set
            {
                // RootTaskKey may equal TaskKey or ParentTaskKey; nothing here compares them.
                if ((this._rootTaskKey != value))
                {
                    this._rootTaskKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startTime", Name="start_time", DbType="datetime", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                // DateTime equality compares ticks only, so the same tick count with a different
                // Kind counts as equal and is not stored.
                if ((this._startTime != value))
                {
                    this._startTime = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_completeTime", Name="complete_time", DbType="datetime", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> CompleteTime
        {
            get
            {
                return this._completeTime;
            }
            set
            {
                // Same ticks rule as StartTime; going from null to any value, or from a value back
                // to null, always stores.
                if ((this._completeTime != value))
                {
                    this._completeTime = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_queueTime", Name="queue_time", DbType="datetime", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> QueueTime
        {
            get
            {
                return this._queueTime;
            }
            set
            {
                // Mapped with DbType datetime like the other two times and passed through
                // unchanged.
                if ((this._queueTime != value))
                {
                    this._queueTime = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskState", Name="task_state", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> TaskState
        {
            get
            {
                return this._taskState;
            }
            set
            {
                // Lifted comparison: null to 0 stores, while 0 to 0 and null to null are skipped.
                if ((this._taskState != value))
                {
                    this._taskState = value;
                }
            }
        }
        
        /// <summary>
        /// Kept in full; no length limit applies on this side.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskDescription", Name="task_description", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Held beside TaskDescription with no link between them; changing one leaves the other as
        /// it was.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskDescriptionId", Name="task_description_id", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cancelable", Name="cancelable", DbType="bit", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Cancelable
        {
            get
            {
                return this._cancelable;
            }
            set
            {
                // Three-state comparison: null to false is a change and is stored, while false to
                // false is skipped.
                if ((this._cancelable != value))
                {
                    this._cancelable = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cancelled", Name="cancelled", DbType="bit", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Cancelled
        {
            get
            {
                return this._cancelled;
            }
            set
            {
                // Same three-state rule as Cancelable; this setter stores the flag without reading
                // Cancelable.
                if ((this._cancelled != value))
                {
                    this._cancelled = value;
                }
            }
        }
        
        /// <summary>
        /// Stored as given; clearing an error means assigning null, which is stored only if some
        /// text was held.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorText", Name="error_text", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Plain text with no check against a known set of names.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_opName", Name="op_name", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Owner name held as text; the comparison is case-sensitive, so "Admin" and "admin"
        /// differ.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskOwnerName", Name="task_owner_name", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// A separate integer column from TaskOwnerName, with nothing tying the two together.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_taskOwnerType", Name="task_owner_type", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> TaskOwnerType
        {
            get
            {
                return this._taskOwnerType;
            }
            set
            {
                // Lifted comparison on long?: null to 1 stores, while 1 to 1 is skipped.
                if ((this._taskOwnerType != value))
                {
                    this._taskOwnerType = value;
                }
            }
        }
        
        /// <summary>
        /// ResultKey and ResultType are set independently, so one can be null while the other holds
        /// a value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resultKey", Name="result_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Last mapped column; like the others it is returned exactly as the field holds it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resultType", Name="result_type", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
}
