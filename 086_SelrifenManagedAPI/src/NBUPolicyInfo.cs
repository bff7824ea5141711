/*
 * Maps each row of main.nbu_policy_info, a wide table of policy settings, to an object for LINQ to
 * SQL, with one property per column. Most columns are text. BackupCopy, DataMoverType,
 * DisasterRecovery and PolicyPriority are nullable 64-bit integers, so a NULL there reads as null
 * instead of failing. Each Column attribute names the private field that LINQ to SQL fills
 * directly when it builds an object, so loading never runs the setters. With no primary key
 * declared, the type supports queries but not change submission through a DataContext.
 */
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    [Table(Name = "main.nbu_policy_info")]
    public class NBUPolicyInfo
    {
        #region Active property

        
        /// <summary>
        /// Kept as text, so the column's contents come back verbatim; code that tests this flag
        /// must compare strings, not booleans.
        /// </summary>
        private string _active;

        [Column(Storage = "_active", Name="Active", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Active
        {
            get
            {
                return this._active;
            }
            set
            {
                if ((_active != value))
                {
                    this._active = value;
                }
            }
        }
        #endregion

        #region AlternateClientName property

        
        private string _alternateClientName;

        /// <summary>
        /// Renaming this field means updating the Storage string to the same spelling, because LINQ
        /// to SQL looks the field up by that name.
        /// </summary>
        [Column(Storage = "_alternateClientName", Name="Alternate_Client_Name", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string AlternateClientName
        {
            get
            {
                return this._alternateClientName;
            }
            set
            {
                if ((_alternateClientName != value))
                {
                    this._alternateClientName = value;
                }
            }
        }
        #endregion

        #region BackupCopy property

        
        /// <summary>
        /// Nullable because the integer column may hold NULL; a plain long here would make loading
        /// such a row throw.
        /// </summary>
        private Nullable<Int64> _backupCopy;

        [Column(Storage = "_backupCopy", Name="Backup_Copy", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public Nullable<Int64> BackupCopy
        {
            get
            {
                return this._backupCopy;
            }
            set
            {
                // The lifted != compares values and treats two nulls as equal, so assigning null
                // over null, or 3 over 3, leaves the field unchanged.
                if ((_backupCopy != value))
                {
                    this._backupCopy = value;
                }
            }
        }
        #endregion

        #region BlockLevelIncremental property

        
        private string _blockLevelIncremental;

        /// <summary>
        /// Text column; the property does no parsing, so callers see exactly the stored string, or
        /// null for a NULL column.
        /// </summary>
        [Column(Storage = "_blockLevelIncremental", Name="Block_Level_Incremental", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string BlockLevelIncremental
        {
            get
            {
                return this._blockLevelIncremental;
            }
            set
            {
                if ((_blockLevelIncremental != value))
                {
                    this._blockLevelIncremental = value;
                }
            }
        }
        #endregion

        #region CheckpointRestart property

        
        private string _checkpointRestart;

        /// <summary>
        /// If this Name stops matching a real column, the error appears when the generated SQL runs
        /// against the database, not at compile time.
        /// </summary>
        [Column(Storage = "_checkpointRestart", Name="Checkpoint_Restart", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CheckpointRestart
        {
            get
            {
                return this._checkpointRestart;
            }
            set
            {
                if ((_checkpointRestart != value))
                {
                    this._checkpointRestart = value;
                }
            }
        }
        #endregion

        #region ClientCompress property

        
        private string _clientCompress;

        /// <summary>
        /// A filter on this property in a LINQ query is translated into SQL on Client_Compress, so
        /// the match follows the database's string comparison rather than .NET's.
        /// </summary>
        [Column(Storage = "_clientCompress", Name="Client_Compress", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ClientCompress
        {
            get
            {
                return this._clientCompress;
            }
            set
            {
                if ((_clientCompress != value))
                {
                    this._clientCompress = value;
                }
            }
        }
        #endregion

        #region ClientEncrypt property

        
        private string _clientEncrypt;

        /// <summary>
        /// Setting this on a loaded object changes only memory; without a primary key the
        /// DataContext cannot write it back.
        /// </summary>
        [Column(Storage = "_clientEncrypt", Name="Client_Encrypt", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ClientEncrypt
        {
            get
            {
                return this._clientEncrypt;
            }
            set
            {
                if ((_clientEncrypt != value))
                {
                    this._clientEncrypt = value;
                }
            }
        }
        #endregion

        #region CollectBMRInfo property

        
        /// <summary>
        /// The field is spelled _collectBmriNfo and the Storage string repeats that exact spelling;
        /// if the two differ, LINQ to SQL fails when it builds the mapping for the type.
        /// </summary>
        private string _collectBmriNfo;

        [Column(Storage = "_collectBmriNfo", Name="Collect_BMR_Info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CollectBmrInfo
        {
            get
            {
                return this._collectBmriNfo;
            }
            set
            {
                if ((_collectBmriNfo != value))
                {
                    this._collectBmriNfo = value;
                }
            }
        }
        #endregion

        #region CollectTIRInfo property

        
        private string _collectTirInfo;

        /// <summary>
        /// The column name keeps a lowercase "info", Collect_TIR_info, unlike Collect_BMR_Info
        /// above; the Name string must match the table's actual column.
        /// </summary>
        [Column(Storage = "_collectTirInfo", Name="Collect_TIR_info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CollectTirInfo
        {
            get
            {
                return this._collectTirInfo;
            }
            set
            {
                if ((_collectTirInfo != value))
                {
                    this._collectTirInfo = value;
                }
            }
        }
        #endregion

        #region Comment property

        
        private string _comment;

        /// <summary>
        /// Maps the lowercase comment column of this table. NBUPolicyClient maps a column with the
        /// same name in its own table, and the two hold separate values.
        /// </summary>
        [Column(Storage = "_comment", Name="comment", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                if ((_comment != value))
                {
                    this._comment = value;
                }
            }
        }
        #endregion

        #region CrossMountPoints property

        
        private string _crossMountPoints;

        /// <summary>
        /// The setter accepts null as well as any string; neither loading nor assignment checks the
        /// value against a set of allowed values.
        /// </summary>
        [Column(Storage = "_crossMountPoints", Name="Cross_Mount_Points", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string CrossMountPoints
        {
            get
            {
                return this._crossMountPoints;
            }
            set
            {
                if ((_crossMountPoints != value))
                {
                    this._crossMountPoints = value;
                }
            }
        }
        #endregion

        #region DataClassification property

        
        private string _dataClassification;

        /// <summary>
        /// An empty string and null are distinct here, so in memory a row with an empty column does
        /// not equal one with NULL.
        /// </summary>
        [Column(Storage = "_dataClassification", Name="Data_Classification", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string DataClassification
        {
            get
            {
                return this._dataClassification;
            }
            set
            {
                if ((_dataClassification != value))
                {
                    this._dataClassification = value;
                }
            }
        }
        #endregion

        #region DataMoverType property

        
        private Nullable<Int64> _dataMoverType;

        /// <summary>
        /// The integer column is read into a nullable long; any value that fits in 64 bits loads
        /// unchanged, and the setter does no range check.
        /// </summary>
        [Column(Storage = "_dataMoverType", Name="Data_Mover_Type", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public Nullable<Int64> DataMoverType
        {
            get
            {
                return this._dataMoverType;
            }
            set
            {
                if ((_dataMoverType != value))
                {
                    this._dataMoverType = value;
                }
            }
        }
        #endregion

        #region DisasterRecovery property

        
        private Nullable<Int64> _disasterRecovery;

        /// <summary>
        /// Tests on this nullable integer must allow for null: DisasterRecovery == 1 is false when
        /// the column is NULL, and so is DisasterRecovery != 1 evaluated in SQL.
        /// </summary>
        [Column(Storage = "_disasterRecovery", Name="Disaster_Recovery", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public Nullable<Int64> DisasterRecovery
        {
            get
            {
                return this._disasterRecovery;
            }
            set
            {
                if ((_disasterRecovery != value))
                {
                    this._disasterRecovery = value;
                }
            }
        }
        #endregion

        #region Effective property

        
        private string _effective;

        /// <summary>
        /// The property returns the stored string as is; any interpretation of its contents is left
        /// to callers.
        /// </summary>
        [Column(Storage = "_effective", Name="Effective", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Effective
        {
            get
            {
                return this._effective;
            }
            set
            {
                if ((_effective != value))
                {
                    this._effective = value;
                }
            }
        }
        #endregion

        #region EnableInstantRecovery property

        
        private string _enableInstantRecovery;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over these accessors while Just My Code is
        /// on, so breaking inside them needs that option turned off.
        /// </summary>
        [Column(Storage = "_enableInstantRecovery", Name="Enable_Instant_Recovery", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string EnableInstantRecovery
        {
            get
            {
                return this._enableInstantRecovery;
            }
            set
            {
                if ((_enableInstantRecovery != value))
                {
                    this._enableInstantRecovery = value;
                }
            }
        }
        #endregion

        #region ExtSecurityInfo property

        
        private string _extSecurityInfo;

        /// <summary>
        /// Like every column here, this one is loaded in the same query as the rest of the row,
        /// since no member uses deferred loading.
        /// </summary>
        [Column(Storage = "_extSecurityInfo", Name="Ext_Security_Info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ExtSecurityInfo
        {
            get
            {
                return this._extSecurityInfo;
            }
            set
            {
                if ((_extSecurityInfo != value))
                {
                    this._extSecurityInfo = value;
                }
            }
        }
        #endregion

        #region FileRestoreRaw property

        
        private string _fileRestoreRaw;

        /// <summary>
        /// Stored without trimming, unlike the backup client name in CmdbClientZone, so leading and
        /// trailing spaces survive a round trip through the property.
        /// </summary>
        [Column(Storage = "_fileRestoreRaw", Name="File_Restore_Raw", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string FileRestoreRaw
        {
            get
            {
                return this._fileRestoreRaw;
            }
            set
            {
                if ((_fileRestoreRaw != value))
                {
                    this._fileRestoreRaw = value;
                }
            }
        }
        #endregion

        #region FollowNFSMOunts property

        
        private string _followNfsmOunts;

        /// <summary>
        /// The field _followNfsmOunts, the property FollowNfsMounts and the column
        /// Follow_NFS_Mounts are three spellings linked only by the Storage and Name strings.
        /// </summary>
        [Column(Storage = "_followNfsmOunts", Name="Follow_NFS_Mounts", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string FollowNfsMounts
        {
            get
            {
                return this._followNfsmOunts;
            }
            set
            {
                if ((_followNfsmOunts != value))
                {
                    this._followNfsmOunts = value;
                }
            }
        }
        #endregion

        #region GranularRestore property

        
        private string _granularRestore;

        /// <summary>
        /// Text column Granular_Restore; null here means the column was NULL.
        /// </summary>
        [Column(Storage = "_granularRestore", Name="Granular_Restore", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string GranularRestore
        {
            get
            {
                return this._granularRestore;
            }
            set
            {
                if ((_granularRestore != value))
                {
                    this._granularRestore = value;
                }
            }
        }
        #endregion

        #region MaxFragSize property

        
        private string _maxFragSize;

        /// <summary>
        /// The size is held as text, not as an integer, so ordering rows by it is textual, putting
        /// "10" before "9". Convert it before doing arithmetic.
        /// </summary>
        [Column(Storage = "_maxFragSize", Name="Max_Frag_Size", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string MaxFragSize
        {
            get
            {
                return this._maxFragSize;
            }
            set
            {
                if ((_maxFragSize != value))
                {
                    this._maxFragSize = value;
                }
            }
        }
        #endregion

        #region MaxJobsPolicy property

        
        private string _maxJobsPolicy;

        /// <summary>
        /// Also text; converting it to a number is up to the caller, which must cope with null or
        /// non-numeric content.
        /// </summary>
        [Column(Storage = "_maxJobsPolicy", Name="Max_Jobs_Policy", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string MaxJobsPolicy
        {
            get
            {
                return this._maxJobsPolicy;
            }
            set
            {
                if ((_maxJobsPolicy != value))
                {
                    this._maxJobsPolicy = value;
                }
            }
        }
        #endregion

        #region MultDataStream property

        
        private string _multDataStream;

        /// <summary>
        /// Maps Mult_Data_Stream verbatim; no default is applied when the column is NULL.
        /// </summary>
        [Column(Storage = "_multDataStream", Name="Mult_Data_Stream", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string MultDataStream
        {
            get
            {
                return this._multDataStream;
            }
            set
            {
                if ((_multDataStream != value))
                {
                    this._multDataStream = value;
                }
            }
        }
        #endregion

        #region PerformOffhostBackup property

        
        private string _performOffhostBackup;

        /// <summary>
        /// Text column Perform_Offhost_Backup, read and written only through the
        /// _performOffhostBackup field named as Storage.
        /// </summary>
        [Column(Storage = "_performOffhostBackup", Name="Perform_Offhost_Backup", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PerformOffhostBackup
        {
            get
            {
                return this._performOffhostBackup;
            }
            set
            {
                if ((_performOffhostBackup != value))
                {
                    this._performOffhostBackup = value;
                }
            }
        }
        #endregion

        #region PerformSnapshotBackup property

        
        private string _performSnapshotBackup;

        /// <summary>
        /// This column, SnapshotMethod and SnapshotMethodArguments are independent; the class does
        /// not check that they agree with one another.
        /// </summary>
        [Column(Storage = "_performSnapshotBackup", Name="Perform_Snapshot_Backup", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PerformSnapshotBackup
        {
            get
            {
                return this._performSnapshotBackup;
            }
            set
            {
                if ((_performSnapshotBackup != value))
                {
                    this._performSnapshotBackup = value;
                }
            }
        }
        #endregion

        #region PolicyName property

        
        private string _policyName;

        /// <summary>
        /// The column policyName, with a lowercase first letter, has the same name as the column in
        /// nbu_policy_client, so the two tables can be joined on it.
        /// </summary>
        [Column(Storage = "_policyName", Name="policyName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PolicyName
        {
            get
            {
                return this._policyName;
            }
            set
            {
                if ((_policyName != value))
                {
                    this._policyName = value;
                }
            }
        }
        #endregion

        #region PolicyPriority property

        
        private Nullable<Int64> _policyPriority;

        /// <summary>
        /// A nullable integer: in memory, a null PolicyPriority compares neither less nor greater
        /// than any number, since lifted &lt; and &gt; return false when either side is null.
        /// </summary>
        [Column(Storage = "_policyPriority", Name="Policy_Priority", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public Nullable<Int64> PolicyPriority
        {
            get
            {
                return this._policyPriority;
            }
            set
            {
                if ((_policyPriority != value))
                {
                    this._policyPriority = value;
                }
            }
        }
        #endregion

        #region PolicyType property

        
        private string _policyType;

        /// <summary>
        /// Text rather than integer, so any type code in this column is matched as a string.
        /// </summary>
        [Column(Storage = "_policyType", Name="Policy_Type", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string PolicyType
        {
            get
            {
                return this._policyType;
            }
            set
            {
                if ((_policyType != value))
                {
                    this._policyType = value;
                }
            }
        }
        #endregion

        #region RawData property

        
        private string _rawData;

        /// <summary>
        /// The property RawData maps the column rawdata, all lowercase; the whole column text is
        /// returned without processing.
        /// </summary>
        [Column(Storage = "_rawData", Name="rawdata", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string RawData
        {
            get
            {
                return this._rawData;
            }
            set
            {
                if ((_rawData != value))
                {
                    this._rawData = value;
                }
            }
        }
        #endregion

        #region Residence property

        
        private string _residence;

        /// <summary>
        /// Text column Residence; its value is not checked against
        /// ResidenceIsStorageLifecyclePolicy below.
        /// </summary>
        [Column(Storage = "_residence", Name="Residence", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Residence
        {
            get
            {
                return this._residence;
            }
            set
            {
                if ((_residence != value))
                {
                    this._residence = value;
                }
            }
        }
        #endregion

        #region ResidenceIsStorageLifecyclePolicy property

        
        private string _residenceIsStorageLifecyclePolicy;

        /// <summary>
        /// Stored separately from Residence; nothing in the class keeps the two columns consistent.
        /// </summary>
        [Column(Storage = "_residenceIsStorageLifecyclePolicy", Name="Residence_is_storage_lifecycle_policy", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ResidenceIsStorageLifecyclePolicy
        {
            get
            {
                return this._residenceIsStorageLifecyclePolicy;
            }
            set
            {
                if ((_residenceIsStorageLifecyclePolicy != value))
                {
                    this._residenceIsStorageLifecyclePolicy = value;
                }
            }
        }
        #endregion

        #region ServerGroup property

        
        private string _serverGroup;

        /// <summary>
        /// Maps Server_Group as text; null stands for a NULL column.
        /// </summary>
        [Column(Storage = "_serverGroup", Name="Server_Group", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string ServerGroup
        {
            get
            {
                return this._serverGroup;
            }
            set
            {
                if ((_serverGroup != value))
                {
                    this._serverGroup = value;
                }
            }
        }
        #endregion

        #region SnapshotMethod property

        
        private string _snapshotMethod;

        /// <summary>
        /// Text column Snapshot_Method, kept in its own field independent of the arguments column
        /// below.
        /// </summary>
        [Column(Storage = "_snapshotMethod", Name="Snapshot_Method", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string SnapshotMethod
        {
            get
            {
                return this._snapshotMethod;
            }
            set
            {
                if ((_snapshotMethod != value))
                {
                    this._snapshotMethod = value;
                }
            }
        }
        #endregion

        #region SnapshotMethodArguments property

        
        private string _snapshotMethodArguments;

        /// <summary>
        /// Passed through unchanged, with separators and spaces intact, because the setter neither
        /// trims nor splits it.
        /// </summary>
        [Column(Storage = "_snapshotMethodArguments", Name="Snapshot_Method_Arguments", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string SnapshotMethodArguments
        {
            get
            {
                return this._snapshotMethodArguments;
            }
            set
            {
                if ((_snapshotMethodArguments != value))
                {
                    this._snapshotMethodArguments = value;
                }
            }
        }
        #endregion

        #region UseAlternateClient property

        
        private string _useAlternateClient;

        /// <summary>
        /// Independent of AlternateClientName: setting one does not change the other, and both may
        /// be null.
        /// </summary>
        [Column(Storage = "_useAlternateClient", Name="Use_Alternate_Client", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string UseAlternateClient
        {
            get
            {
                return this._useAlternateClient;
            }
            set
            {
                if ((_useAlternateClient != value))
                {
                    this._useAlternateClient = value;
                }
            }
        }
        #endregion

        #region UseDataMover property

        
        private string _useDataMover;

        /// <summary>
        /// Text column, while DataMoverType is an integer, so the two cannot be compared directly
        /// without a conversion.
        /// </summary>
        [Column(Storage = "_useDataMover", Name="Use_Data_Mover", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string UseDataMover
        {
            get
            {
                return this._useDataMover;
            }
            set
            {
                if ((_useDataMover != value))
                {
                    this._useDataMover = value;
                }
            }
        }
        #endregion

        #region UseVirtualMachine property

        
        private string _useVirtualMachine;

        /// <summary>
        /// Maps Use_Virtual_Machine; as with the other flags, the value stays a string.
        /// </summary>
        [Column(Storage = "_useVirtualMachine", Name="Use_Virtual_Machine", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string UseVirtualMachine
        {
            get
            {
                return this._useVirtualMachine;
            }
            set
            {
                if ((_useVirtualMachine != value))
                {
                    this._useVirtualMachine = value;
                }
            }
        }
        #endregion

        #region VolumePool property

        
        private string _volumePool;

        /// <summary>
        /// Text column Volume_Pool, copied into _volumePool on load without going through the
        /// setter.
        /// </summary>
        [Column(Storage = "_volumePool", Name="Volume_Pool", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string VolumePool
        {
            get
            {
                return this._volumePool;
            }
            set
            {
                if ((_volumePool != value))
                {
                    this._volumePool = value;
                }
            }
        }
        #endregion

        #region Keyword property

        
        private string _keyword;

        /// <summary>
        /// Keyword and FileList map column names without underscores, unlike most in this table;
        /// the Name strings must match them exactly.
        /// </summary>
        [Column(Storage = "_keyword", Name="Keyword", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string Keyword
        {
            get
            {
                return this._keyword;
            }
            set
            {
                if ((_keyword != value))
                {
                    this._keyword = value;
                }
            }
        }
        #endregion

        #region FileList property

        
        private string _fileList;

        /// <summary>
        /// Held as one text value; any list structure inside it is left to callers to split.
        /// </summary>
        [Column(Storage = "_fileList", Name="FileList", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode]
        public string FileList
        {
            get
            {
                return this._fileList;
            }
            set
            {
                if ((_fileList != value))
                {
                    this._fileList = value;
                }
            }
        }
        #endregion



    }
}
