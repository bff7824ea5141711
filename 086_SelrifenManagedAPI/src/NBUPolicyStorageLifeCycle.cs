/*
 * Maps each row of the main.nbu_policy_storagelifecycle SQLite table onto one plain object for
 * LINQ to SQL queries. Every column is declared as text and tied through ColumnAttribute.Storage
 * to a private string field, so the DataContext fills the fields directly when it materializes a
 * row and does not run the property setters. The properties hand those strings to callers without
 * parsing, validating or converting them, so numeric-looking or flag-like values stay raw text. No
 * member is marked as a primary key, so LINQ to SQL will return rows of this type but will refuse
 * to insert, update or delete them through SubmitChanges.
 */
namespace Selrifen.ManagedAPI
{
    using global::System;
    using global::System.Data;
    using global::System.ComponentModel;
    using global::System.Data.SQLite;
    using global::System.Data.Linq;
    using global::System.Data.Linq.Mapping;
    using global::System.Collections.Generic;
    using global::System.Reflection;
    using global::System.Diagnostics;
    using global::System.Linq.Expressions;

    /// <summary>
    /// The main prefix is SQLite's name for the connection's primary database, so queries address
    /// the table there rather than in a database attached under another schema name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_storagelifecycle")]
    public class NBUPolicyStorageLifeCycle
    {
        
        /// <summary>
        /// Each backing field holds the raw column text for one row, or null when the column is
        /// NULL. The link from property to field is only the Storage string in the ColumnAttribute,
        /// so renaming a field without updating that string breaks the mapping at run time rather
        /// than at compile time.
        /// </summary>
        private string _alternateReadServer;
        
        private string _dataClassification;
        
        private string _deferredDuplication;
        
        private string _duplicationJobPriority;
        
        private string _enableAutomaticRemoteImport;
        
        private string _importPriority;
        
        private string _name;
        
        private string _operationID;
        
        private string _operationIndex;
        
        private string _preserveMultiplexing;
        
        private string _retentionPeriod;
        
        private string _retentionType;
        
        private string _serverGroup;
        
        private string _source;
        
        private string _state;
        
        private string _storageUnit;
        
        private string _useFor;
        
        private string _version;
        
        private string _volumePool;
        
        private string _windowName;
        
        private string _windowCloseOption;

		/// <summary>
		/// LINQ to SQL needs a public parameterless constructor so it can create an instance before
		/// writing the fields. It sets nothing, so every property starts as null until a row or a
		/// caller supplies a value.
		/// </summary>
		public NBUPolicyStorageLifeCycle()
        {
        }

        /// <summary>
        /// Because Storage names the field, materialization writes straight into
        /// _alternateReadServer and skips this setter. AutoSync.Never means the DataContext does
        /// not read the column back after a submit, so the in-memory value is only what was loaded
        /// or assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alternateReadServer", Name="Alternate_Read_Server", DbType="text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string AlternateReadServer
        {
            get
            {
                return this._alternateReadServer;
            }
            set
            {
                // String != compares contents, not references, so assigning an equal string leaves
                // the field as it is. Null over a value, or a value over null, counts as a change.
                // No event is raised either way.
                if ((this._alternateReadServer != value))
                {
                    this._alternateReadServer = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataClassification", Name="Data_Classification", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string DataClassification
        {
            get
            {
                return this._dataClassification;
            }
            set
            {
                if ((this._dataClassification != value))
                {
                    this._dataClassification = value;
                }
            }
        }
        
        /// <summary>
        /// The column name keeps its mixed case, Duplication_job_priority, as it appears in the
        /// table. SQLite matches column names without regard to ASCII case, but the spelling,
        /// underscores included, must otherwise match exactly.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_duplicationJobPriority", Name="Duplication_job_priority", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string DuplicationJobPriority
        {
            get
            {
                return this._duplicationJobPriority;
            }
            set
            {
                if ((this._duplicationJobPriority != value))
                {
                    this._duplicationJobPriority = value;
                }
            }
        }
        
        /// <summary>
        /// Nothing in this mapping makes Name unique or a key, so any uniqueness would have to come
        /// from the table itself, and a query filtered on Name may return more than one row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", Name="Name", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this._name = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_preserveMultiplexing", Name="Preserve_Multiplexing", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string PreserveMultiplexing
        {
            get
            {
                return this._preserveMultiplexing;
            }
            set
            {
                if ((this._preserveMultiplexing != value))
                {
                    this._preserveMultiplexing = value;
                }
            }
        }
        
        /// <summary>
        /// Retention_Period arrives as text, so comparing or ordering periods in a query compares
        /// strings. Under ordinal or SQLite BINARY comparison "10" sorts before "9" because '1'
        /// precedes '9', so callers that need numeric order must parse the value first.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionPeriod", Name="Retention_Period", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string RetentionPeriod
        {
            get
            {
                return this._retentionPeriod;
            }
            set
            {
                if ((this._retentionPeriod != value))
                {
                    this._retentionPeriod = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionType", Name="Retention_Type", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string RetentionType
        {
            get
            {
                return this._retentionType;
            }
            set
            {
                if ((this._retentionType != value))
                {
                    this._retentionType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_serverGroup", Name="Server_Group", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string ServerGroup
        {
            get
            {
                return this._serverGroup;
            }
            set
            {
                if ((this._serverGroup != value))
                {
                    this._serverGroup = value;
                }
            }
        }

        /// <summary>
        /// State is plain text, and no allowed set of values is enforced here, so any string stored
        /// in the table passes through unchanged.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_state", Name="State", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string State
        {
            get
            {
                return this._state;
            }
            set
            {
                if ((this._state != value))
                {
                    this._state = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnit", Name="Storage_Unit", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string StorageUnit
        {
            get
            {
                return this._storageUnit;
            }
            set
            {
                if ((this._storageUnit != value))
                {
                    this._storageUnit = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_useFor", Name="Use_for", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string UseFor
        {
            get
            {
                return this._useFor;
            }
            set
            {
                if ((this._useFor != value))
                {
                    this._useFor = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumePool", Name="Volume_Pool", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string VolumePool
        {
            get
            {
                return this._volumePool;
            }
            set
            {
                if ((this._volumePool != value))
                {
                    this._volumePool = value;
                }
            }
        }
        
        /// <summary>
        /// Version is text too. Compared as strings, "10" comes before "2", so ordering versions
        /// has to be done on parsed values rather than on this property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", Name="Version", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this._version = value;
                }
            }
        }

        /// <summary>
        /// Import_Priority is text like Duplication_job_priority, so a priority must be parsed
        /// before any arithmetic or numeric comparison. A null or non-numeric value is handed back
        /// as is and has to be handled by the caller.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_importPriority", Name="Import_Priority", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string ImportPriority
        {
            get
            {
                return this._importPriority;
            }
            set
            {
                if ((this._importPriority != value))
                {
                    this._importPriority = value;
                }
            }
        }
        
        /// <summary>
        /// Enable_Automatic_Remote_Import is stored as text, not as a boolean column, so tests
        /// against it are string comparisons against whatever spelling the table holds.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enableAutomaticRemoteImport", Name="Enable_Automatic_Remote_Import", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string EnableAutomaticRemoteImport
        {
            get
            {
                return this._enableAutomaticRemoteImport;
            }
            set
            {
                if ((this._enableAutomaticRemoteImport != value))
                {
                    this._enableAutomaticRemoteImport = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_source", Name="Source", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Source
        {
            get
            {
                return this._source;
            }
            set
            {
                if ((this._source != value))
                {
                    this._source = value;
                }
            }
        }
        
        /// <summary>
        /// Operation_ID and Operation_Index are separate text columns. Sorting operations by the
        /// index as text puts "10" ahead of "2", so numeric order needs a parse.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationID", Name="Operation_ID", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string OperationID
        {
            get
            {
                return this._operationID;
            }
            set
            {
                if ((this._operationID != value))
                {
                    this._operationID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationIndex", Name="Operation_Index", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string OperationIndex
        {
            get
            {
                return this._operationIndex;
            }
            set
            {
                if ((this._operationIndex != value))
                {
                    this._operationIndex = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowName", Name="Window_Name", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string WindowName
        {
            get
            {
                return this._windowName;
            }
            set
            {
                if ((this._windowName != value))
                {
                    this._windowName = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowCloseOption", Name="Window_Close_Option", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string WindowCloseOption
        {
            get
            {
                return this._windowCloseOption;
            }
            set
            {
                if ((this._windowCloseOption != value))
                {
                    this._windowCloseOption = value;
                }
            }
        }

        /// <summary>
        /// DeferredDuplication is declared last even though its field is declared third. The order
        /// of fields and properties does not matter to the mapping, because each ColumnAttribute
        /// ties its property to a column by Name and to a field by Storage.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deferredDuplication", Name="Deferred_Duplication", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string DeferredDuplication
        {
            get
            {
                return this._deferredDuplication;
            }
            set
            {
                if ((this._deferredDuplication != value))
                {
                    this._deferredDuplication = value;
                }
            }
        }
    }
}
