/*
 * Maps each row of the main.nbu_policy_storageunit SQLite table onto a plain object for LINQ to
 * SQL reads. All twenty columns are text, each bound through ColumnAttribute.Storage to a private
 * string field that the DataContext fills directly, bypassing the setters. The properties neither
 * parse nor check values, so counts, sizes and flag-like columns reach callers as raw strings or
 * null. No member is marked as a primary key, so LINQ to SQL can query this table but refuses
 * inserts, updates and deletes through SubmitChanges.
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
    /// The main prefix points queries at the table in the connection's primary SQLite database
    /// rather than in any attached one.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_storageunit")]
    public class NBUPolicyStorageUnit
    {
        
        /// <summary>
        /// Every field holds one column's text for the loaded row, or null for a NULL column. Each
        /// field is reached by the mapping only through the Storage string of its property's
        /// ColumnAttribute, so a rename must update that string as well.
        /// </summary>
        private string _blockSharing;
        
        private string _concurrentJobs;
        
        private string _density;
        
        private string _fileSystemExport;
        
        private string _highWaterMark;
        
        private string _hostConnection;
        
        private string _label;
        
        private string _lowWaterMark;
        
        private string _maxFragmentSize;
        
        private string _maxMpx;
        
        private string _maxMpxDrive;
        
        private string _mediaSubtype;
        
        private string _numberOfDrives;
        
        private string _okOnRoot;
        
        private string _onDemandOnly;
        
        private string _path;
        
        private string _robotType;
        
        private string _robotTypeNumber;
        
        private string _stageData;
        
        private string _storageUnitType;

		/// <summary>
		/// Required by LINQ to SQL to create an instance before writing the fields. Until then,
		/// every property is null.
		/// </summary>
		public NBUPolicyStorageUnit()
        {
        }

        /// <summary>
        /// Storage makes materialization write into _blockSharing without calling the setter.
        /// AutoSync.Never stops the DataContext from reading the column back after a submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_blockSharing", Name="Block_Sharing", DbType="text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string BlockSharing
        {
            get
            {
                return this._blockSharing;
            }
            set
            {
                // Strings compare by content here, so an equal value is not reassigned. Going from
                // null to text or from text to null does assign. No notification is raised.
                if ((this._blockSharing != value))
                {
                    this._blockSharing = value;
                }
            }
        }
        
        /// <summary>
        /// Concurrent_Jobs is text, so a job count must be parsed before it is compared or used in
        /// arithmetic. An empty string and null both arrive as they are and are distinct from any
        /// number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_concurrentJobs", Name="Concurrent_Jobs", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string ConcurrentJobs
        {
            get
            {
                return this._concurrentJobs;
            }
            set
            {
                if ((this._concurrentJobs != value))
                {
                    this._concurrentJobs = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_density", Name="Density", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Density
        {
            get
            {
                return this._density;
            }
            set
            {
                if ((this._density != value))
                {
                    this._density = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileSystemExport", Name="File_System_Export", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string FileSystemExport
        {
            get
            {
                return this._fileSystemExport;
            }
            set
            {
                if ((this._fileSystemExport != value))
                {
                    this._fileSystemExport = value;
                }
            }
        }
        
        /// <summary>
        /// High_Water_Mark and Low_Water_Mark are independent text columns, and nothing here checks
        /// that one lies above the other. As strings, "100" compares below "95" because '1'
        /// precedes '9', so both must be parsed before they are compared.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_highWaterMark", Name="High_Water_Mark", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string HighWaterMark
        {
            get
            {
                return this._highWaterMark;
            }
            set
            {
                if ((this._highWaterMark != value))
                {
                    this._highWaterMark = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostConnection", Name="Host_Connection", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string HostConnection
        {
            get
            {
                return this._hostConnection;
            }
            set
            {
                if ((this._hostConnection != value))
                {
                    this._hostConnection = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_label", Name="Label", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                if ((this._label != value))
                {
                    this._label = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lowWaterMark", Name="Low_Water_Mark", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string LowWaterMark
        {
            get
            {
                return this._lowWaterMark;
            }
            set
            {
                if ((this._lowWaterMark != value))
                {
                    this._lowWaterMark = value;
                }
            }
        }
        
        /// <summary>
        /// Max_Fragment_Size is handed back untouched. Any numeric range therefore depends on how
        /// the caller parses it, and null and the empty string must be handled separately from a
        /// number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maxFragmentSize", Name="Max_Fragment_Size", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string MaxFragmentSize
        {
            get
            {
                return this._maxFragmentSize;
            }
            set
            {
                if ((this._maxFragmentSize != value))
                {
                    this._maxFragmentSize = value;
                }
            }
        }
        
        /// <summary>
        /// Max_MPX and Max_MPX_drive are distinct columns whose names differ only by a suffix. Each
        /// has its own field, so swapping the two Storage strings would silently cross the values
        /// without any error.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maxMpx", Name="Max_MPX", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string MaxMpx
        {
            get
            {
                return this._maxMpx;
            }
            set
            {
                if ((this._maxMpx != value))
                {
                    this._maxMpx = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maxMpxDrive", Name="Max_MPX_drive", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string MaxMpxDrive
        {
            get
            {
                return this._maxMpxDrive;
            }
            set
            {
                if ((this._maxMpxDrive != value))
                {
                    this._maxMpxDrive = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaSubtype", Name="Media_Subtype", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string MediaSubtype
        {
            get
            {
                return this._mediaSubtype;
            }
            set
            {
                if ((this._mediaSubtype != value))
                {
                    this._mediaSubtype = value;
                }
            }
        }
        
        /// <summary>
        /// The column name keeps its lower-case "of". SQLite ignores ASCII case when matching
        /// column names, but the rest of the spelling must match the table.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberOfDrives", Name="Number_of_Drives", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string NumberOfDrives
        {
            get
            {
                return this._numberOfDrives;
            }
            set
            {
                if ((this._numberOfDrives != value))
                {
                    this._numberOfDrives = value;
                }
            }
        }
        
        /// <summary>
        /// Ok_On_Root and On_Demand_Only are text rather than boolean columns, so callers test them
        /// by string comparison against whatever spelling the table holds.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_okOnRoot", Name="Ok_On_Root", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string OkOnRoot
        {
            get
            {
                return this._okOnRoot;
            }
            set
            {
                if ((this._okOnRoot != value))
                {
                    this._okOnRoot = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_onDemandOnly", Name="On_Demand_Only", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string OnDemandOnly
        {
            get
            {
                return this._onDemandOnly;
            }
            set
            {
                if ((this._onDemandOnly != value))
                {
                    this._onDemandOnly = value;
                }
            }
        }
        
        /// <summary>
        /// Inside this class an unqualified Path resolves to this property, so any code added here
        /// that needs System.IO.Path must write the qualified name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_path", Name="Path", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string Path
        {
            get
            {
                return this._path;
            }
            set
            {
                if ((this._path != value))
                {
                    this._path = value;
                }
            }
        }
        
        /// <summary>
        /// Robot_Type and Robot_Type_Number are separate text columns. The number is not derived
        /// from the type here; both are loaded exactly as stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_robotType", Name="Robot_Type", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string RobotType
        {
            get
            {
                return this._robotType;
            }
            set
            {
                if ((this._robotType != value))
                {
                    this._robotType = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_robotTypeNumber", Name="Robot_Type_Number", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string RobotTypeNumber
        {
            get
            {
                return this._robotTypeNumber;
            }
            set
            {
                if ((this._robotTypeNumber != value))
                {
                    this._robotTypeNumber = value;
                }
            }
        }
        
        /// <summary>
        /// The column name is Stage_data with a lower-case d. It must match the table's spelling
        /// apart from ASCII case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stageData", Name="Stage_data", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string StageData
        {
            get
            {
                return this._stageData;
            }
            set
            {
                if ((this._stageData != value))
                {
                    this._stageData = value;
                }
            }
        }
        
        /// <summary>
        /// Storage_Unit_Type is mapped like the rest: text, read straight into its field, never
        /// refreshed after a submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storageUnitType", Name="Storage_Unit_Type", DbType="text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
        public string StorageUnitType
        {
            get
            {
                return this._storageUnitType;
            }
            set
            {
                if ((this._storageUnitType != value))
                {
                    this._storageUnitType = value;
                }
            }
        }
    }
}
