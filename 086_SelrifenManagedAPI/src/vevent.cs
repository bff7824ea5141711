/*
 * Maps one row of main.vevent as a flat record of twelve columns. These are keys naming the event,
 * its task and the entity it concerns, plus a severity, a message, a time, a user name, a chain id
 * and a change tag. No association is mapped, so TaskKey and EntityKey are plain values and no
 * related row is loaded or kept in step. Every property follows one pattern: the getter returns
 * the private field, the setter stores only a differing value, and the mapping can also write the
 * field directly through its Storage name.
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

    [Table(Name="main.vevent")]
    public class VEvent
    {
        
        /// <summary>
        /// No fields are set here, so a new event has every column null until assigned or loaded.
        /// </summary>
        public VEvent()
        {
        }
        
        private string _eventKey;
        
        private string _taskKey;
        
        private string _eventTypeId;
        
        private string _entityKey;
        
        private string _entityType;
        
        private string _entityName;
        
        /// <summary>
        /// Nullable: a NULL severity reads as null, not as 0.
        /// </summary>
        private System.Nullable<long> _eventSeverity;
        
        private string _eventMessage;
        
        /// <summary>
        /// Nullable, so a missing time stays null instead of becoming DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> _eventTime;
        
        private string _username;
        
        private System.Nullable<long> _chainId;
        
        private string _changeTag;

        /// <summary>
        /// AutoSync.OnInsert has each column read back after an insert, which writes the field
        /// without this setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventKey", Name="event_key", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventKey
        {
            get
            {
                return this._eventKey;
            }
            set
            {
                // String != compares by ordinal value: going from "A" to "a" is stored, while an
                // equal string held in a different object is skipped.
                if ((this._eventKey != value))
                {
                    this._eventKey = value;
                }
            }
        }
        
        /// <summary>
        /// Only a copy of a task key; nothing here checks that a VTask with this key exists.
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
                if ((this._taskKey != value))
                {
                    this._taskKey = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventTypeId", Name="event_type_id", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// EntityKey, EntityType and EntityName are separate columns with no check that they
        /// describe the same entity.
        /// </summary>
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventSeverity", Name="event_severity", DbType="integer", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> EventSeverity
        {
            get
            {
                return this._eventSeverity;
            }
            set
            {
                // Lifted comparison: null to 0 stores, since null != 0 is true; 0 to 0 and null to
                // null are skipped.
                if ((this._eventSeverity != value))
                {
                    this._eventSeverity = value;
                }
            }
        }
        
        /// <summary>
        /// The message is held in full; no length limit is applied on this side.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventMessage", Name="event_message", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        /// <summary>
        /// Mapped with DbType datetime; the value passes through as System.DateTime with no
        /// time-zone change made by this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_eventTime", Name="event_time", DbType="datetime", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<System.DateTime> EventTime
        {
            get
            {
                return this._eventTime;
            }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind counts as equal and is not stored.
                if ((this._eventTime != value))
                {
                    this._eventTime = value;
                }
            }
        }
        
        /// <summary>
        /// Stored as given, with no trimming or case folding, so "Admin" and "admin" are different
        /// values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_username", Name="username", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chainId", Name="chain_id", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_changeTag", Name="change_tag", DbType="text", AutoSync=AutoSync.OnInsert)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
}
