/*
 * Maps each row of main.nbu_policy_info onto one object holding a policy's settings, using LINQ to
 * SQL attribute mapping over a long list of columns. Most columns are text and come back as raw
 * strings, and the ones declared integer map to long? so a SQL NULL reads as null. When a
 * DataContext materializes a row, it writes straight into the private field named by each Column's
 * Storage and bypasses the setters. AutoSync.Never means those fields are never re-read after a
 * submit. No member is marked IsPrimaryKey, so the context can query this type but rejects
 * inserts, updates and deletes of it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// The schema-qualified name goes into the generated SQL exactly as written, so it must match
    /// the table as the connection sees it, schema prefix included.
    /// </summary>
    [Table(Name = "main.nbu_policy_info")]
    public class NBUPolicyInfo
    {
        /// <summary>
        /// Every field starts as null. A row read from the database replaces each mapped field, and
        /// a NULL cell leaves the field null.
        /// </summary>
        public NBUPolicyInfo()
        {
        }

        private string _active;

        /// <summary>
        /// Columns such as Active are declared text, so the stored string is returned unchanged and
        /// turning it into a bool is left to callers.
        /// </summary>
        [Column(Storage = "_active", Name = "Active", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Active
        {
            get
            {
                return this._active;
            }
            set
            {
                // The inequality test only skips a redundant write, and no change notification or
                // tracking depends on it. String != is ordinal and case-sensitive, so "A" over "a"
                // still assigns.
                if ((this._active != value))
                {
                    this._active = value;
                }
            }
        }

        private string _alternateClientName;

        /// <summary>
        /// The Name argument carries the exact underscored column name, while the property is
        /// Pascal-cased. If a column is renamed, this string must change, not the property.
        /// </summary>
        [Column(Storage = "_alternateClientName", Name = "Alternate_Client_Name", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string AlternateClientName
        {
            get
            {
                return this._alternateClientName;
            }
            set
            {
                if ((this._alternateClientName != value))
                {
                    this._alternateClientName = value;
                }
            }
        }

        /// <summary>
        /// Integer columns are held as long?, so a NULL cell reads as null instead of failing the
        /// row. This differs from the non-nullable Code column of the retention table.
        /// </summary>
        private System.Nullable<long> _backupCopy;

        [Column(Storage = "_backupCopy", Name = "Backup_Copy", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> BackupCopy
        {
            get
            {
                return this._backupCopy;
            }
            set
            {
                // With the lifted != operator, setting null over null or 5 over 5 writes nothing,
                // while 5 over null or null over 5 assigns.
                if ((this._backupCopy != value))
                {
                    this._backupCopy = value;
                }
            }
        }

        private string _blockLevelIncremental;

        /// <summary>
        /// Block_Level_Incremental, like Checkpoint_Restart below, maps to string with no parse
        /// step, so empty and null stay distinct values.
        /// </summary>
        [Column(Storage = "_blockLevelIncremental", Name = "Block_Level_Incremental", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string BlockLevelIncremental
        {
            get
            {
                return this._blockLevelIncremental;
            }
            set
            {
                if ((this._blockLevelIncremental != value))
                {
                    this._blockLevelIncremental = value;
                }
            }
        }

        private string _checkpointRestart;

        [Column(Storage = "_checkpointRestart", Name = "Checkpoint_Restart", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string CheckpointRestart
        {
            get
            {
                return this._checkpointRestart;
            }
            set
            {
                if ((this._checkpointRestart != value))
                {
                    this._checkpointRestart = value;
                }
            }
        }

        private string _clientCompress;

        /// <summary>
        /// Client_Compress and Client_Encrypt are separate text columns, and the class applies no
        /// rule between them.
        /// </summary>
        [Column(Storage = "_clientCompress", Name = "Client_Compress", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientCompress
        {
            get
            {
                return this._clientCompress;
            }
            set
            {
                if ((this._clientCompress != value))
                {
                    this._clientCompress = value;
                }
            }
        }

        private string _clientEncrypt;

        [Column(Storage = "_clientEncrypt", Name = "Client_Encrypt", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientEncrypt
        {
            get
            {
                return this._clientEncrypt;
            }
            set
            {
                if ((this._clientEncrypt != value))
                {
                    this._clientEncrypt = value;
                }
            }
        }

        private string _collectBmriNfo;

        /// <summary>
        /// Storage must spell the field exactly as declared, _collectBmriNfo with its casing, even
        /// though the property reads CollectBmrInfo. Changing one spelling without the other breaks
        /// the mapping when the DataContext loads its metadata.
        /// </summary>
        [Column(Storage = "_collectBmriNfo", Name = "Collect_BMR_Info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string CollectBmrInfo
        {
            get
            {
                return this._collectBmriNfo;
            }
            set
            {
                if ((this._collectBmriNfo != value))
                {
                    this._collectBmriNfo = value;
                }
            }
        }

        private string _collectTirInfo;

        /// <summary>
        /// The column name keeps its lowercase info ending, unlike Collect_BMR_Info above. The
        /// mapping passes it into the SQL as written, so it is not normalized to match.
        /// </summary>
        [Column(Storage = "_collectTirInfo", Name = "Collect_TIR_info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string CollectTirInfo
        {
            get
            {
                return this._collectTirInfo;
            }
            set
            {
                if ((this._collectTirInfo != value))
                {
                    this._collectTirInfo = value;
                }
            }
        }

        private string _comment;

        /// <summary>
        /// Comment uses a lowercase column name, as policyName does further down. The client table
        /// mapping declares its own comment column, and the two are separate values.
        /// </summary>
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                if ((this._comment != value))
                {
                    this._comment = value;
                }
            }
        }

        private string _crossMountPoints;

        /// <summary>
        /// Cross_Mount_Points is kept as raw text, so an empty string from the database stays empty
        /// rather than turning into null.
        /// </summary>
        [Column(Storage = "_crossMountPoints", Name = "Cross_Mount_Points", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string CrossMountPoints
        {
            get
            {
                return this._crossMountPoints;
            }
            set
            {
                if ((this._crossMountPoints != value))
                {
                    this._crossMountPoints = value;
                }
            }
        }

        private string _dataClassification;

        /// <summary>
        /// Data_Classification is plain text, and nothing here checks it against any list of
        /// allowed values.
        /// </summary>
        [Column(Storage = "_dataClassification", Name = "Data_Classification", DbType = "text", AutoSync = AutoSync.Never)]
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

        private System.Nullable<long> _dataMoverType;

        /// <summary>
        /// Data_Mover_Type is declared integer, whereas Use_Data_Mover further down is text, so one
        /// reads as long? and the other as string.
        /// </summary>
        [Column(Storage = "_dataMoverType", Name = "Data_Mover_Type", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> DataMoverType
        {
            get
            {
                return this._dataMoverType;
            }
            set
            {
                if ((this._dataMoverType != value))
                {
                    this._dataMoverType = value;
                }
            }
        }

        private System.Nullable<long> _disasterRecovery;

        /// <summary>
        /// Disaster_Recovery is an integer column too, so a NULL there yields null, and any number,
        /// including 0, is passed through unchanged.
        /// </summary>
        [Column(Storage = "_disasterRecovery", Name = "Disaster_Recovery", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> DisasterRecovery
        {
            get
            {
                return this._disasterRecovery;
            }
            set
            {
                if ((this._disasterRecovery != value))
                {
                    this._disasterRecovery = value;
                }
            }
        }

        private string _effective;

        /// <summary>
        /// Effective is stored as text, so whatever form the column holds is returned as one string
        /// without conversion.
        /// </summary>
        [Column(Storage = "_effective", Name = "Effective", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Effective
        {
            get
            {
                return this._effective;
            }
            set
            {
                if ((this._effective != value))
                {
                    this._effective = value;
                }
            }
        }

        private string _enableInstantRecovery;

        /// <summary>
        /// Enable_Instant_Recovery maps to string, so the property is null only when the cell
        /// itself is NULL.
        /// </summary>
        [Column(Storage = "_enableInstantRecovery", Name = "Enable_Instant_Recovery", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string EnableInstantRecovery
        {
            get
            {
                return this._enableInstantRecovery;
            }
            set
            {
                if ((this._enableInstantRecovery != value))
                {
                    this._enableInstantRecovery = value;
                }
            }
        }

        private string _extSecurityInfo;

        /// <summary>
        /// Ext_Security_Info is free text here, and its contents are not split or validated.
        /// </summary>
        [Column(Storage = "_extSecurityInfo", Name = "Ext_Security_Info", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ExtSecurityInfo
        {
            get
            {
                return this._extSecurityInfo;
            }
            set
            {
                if ((this._extSecurityInfo != value))
                {
                    this._extSecurityInfo = value;
                }
            }
        }

        private string _fileRestoreRaw;

        /// <summary>
        /// File_Restore_Raw maps to string and is a separate column from rawdata further down, and
        /// nothing in this class links the two.
        /// </summary>
        [Column(Storage = "_fileRestoreRaw", Name = "File_Restore_Raw", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string FileRestoreRaw
        {
            get
            {
                return this._fileRestoreRaw;
            }
            set
            {
                if ((this._fileRestoreRaw != value))
                {
                    this._fileRestoreRaw = value;
                }
            }
        }

        private string _followNfsmOunts;

        /// <summary>
        /// The Storage name _followNfsmOunts differs in casing from the property FollowNfsMounts
        /// and must stay identical to the field declared above.
        /// </summary>
        [Column(Storage = "_followNfsmOunts", Name = "Follow_NFS_Mounts", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string FollowNfsMounts
        {
            get
            {
                return this._followNfsmOunts;
            }
            set
            {
                if ((this._followNfsmOunts != value))
                {
                    this._followNfsmOunts = value;
                }
            }
        }

        private string _granularRestore;

        /// <summary>
        /// Granular_Restore is text and, like its neighbors, carries whatever string the row holds.
        /// </summary>
        [Column(Storage = "_granularRestore", Name = "Granular_Restore", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string GranularRestore
        {
            get
            {
                return this._granularRestore;
            }
            set
            {
                if ((this._granularRestore != value))
                {
                    this._granularRestore = value;
                }
            }
        }

        private string _maxFragSize;

        /// <summary>
        /// Max_Frag_Size and Max_Jobs_Policy below are declared text, so comparing them as numbers
        /// needs parsing first. Compared as strings, "10" sorts before "9".
        /// </summary>
        [Column(Storage = "_maxFragSize", Name = "Max_Frag_Size", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string MaxFragSize
        {
            get
            {
                return this._maxFragSize;
            }
            set
            {
                if ((this._maxFragSize != value))
                {
                    this._maxFragSize = value;
                }
            }
        }

        private string _maxJobsPolicy;

        [Column(Storage = "_maxJobsPolicy", Name = "Max_Jobs_Policy", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string MaxJobsPolicy
        {
            get
            {
                return this._maxJobsPolicy;
            }
            set
            {
                if ((this._maxJobsPolicy != value))
                {
                    this._maxJobsPolicy = value;
                }
            }
        }

        private string _multDataStream;

        /// <summary>
        /// Mult_Data_Stream is another text column returned as its raw string.
        /// </summary>
        [Column(Storage = "_multDataStream", Name = "Mult_Data_Stream", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string MultDataStream
        {
            get
            {
                return this._multDataStream;
            }
            set
            {
                if ((this._multDataStream != value))
                {
                    this._multDataStream = value;
                }
            }
        }

        private string _performOffhostBackup;

        /// <summary>
        /// Perform_Offhost_Backup and Perform_Snapshot_Backup are independent text columns. Nothing
        /// in this class keeps them consistent with each other or with Snapshot_Method.
        /// </summary>
        [Column(Storage = "_performOffhostBackup", Name = "Perform_Offhost_Backup", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PerformOffhostBackup
        {
            get
            {
                return this._performOffhostBackup;
            }
            set
            {
                if ((this._performOffhostBackup != value))
                {
                    this._performOffhostBackup = value;
                }
            }
        }

        private string _performSnapshotBackup;

        [Column(Storage = "_performSnapshotBackup", Name = "Perform_Snapshot_Backup", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PerformSnapshotBackup
        {
            get
            {
                return this._performSnapshotBackup;
            }
            set
            {
                if ((this._performSnapshotBackup != value))
                {
                    this._performSnapshotBackup = value;
                }
            }
        }

        private string _policyName;

        /// <summary>
        /// policyName uses the same lowercase column name as the client table mapping, so a LINQ
        /// join on PolicyName compares two text columns directly.
        /// </summary>
        [Column(Storage = "_policyName", Name = "policyName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PolicyName
        {
            get
            {
                return this._policyName;
            }
            set
            {
                if ((this._policyName != value))
                {
                    this._policyName = value;
                }
            }
        }

        private System.Nullable<long> _policyPriority;

        /// <summary>
        /// Policy_Priority is an integer column, so ordering by PolicyPriority in a query sorts
        /// numerically in the database. Where NULL priorities land in that order is up to the
        /// database.
        /// </summary>
        [Column(Storage = "_policyPriority", Name = "Policy_Priority", DbType = "integer", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<long> PolicyPriority
        {
            get
            {
                return this._policyPriority;
            }
            set
            {
                if ((this._policyPriority != value))
                {
                    this._policyPriority = value;
                }
            }
        }

        private string _policyType;

        /// <summary>
        /// Policy_Type is text rather than integer, so any filter on it in a query compares
        /// strings, not numbers.
        /// </summary>
        [Column(Storage = "_policyType", Name = "Policy_Type", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PolicyType
        {
            get
            {
                return this._policyType;
            }
            set
            {
                if ((this._policyType != value))
                {
                    this._policyType = value;
                }
            }
        }

        private string _rawData;

        /// <summary>
        /// The rawdata column name is all lowercase and is passed through as written, and its whole
        /// value arrives as a single string.
        /// </summary>
        [Column(Storage = "_rawData", Name = "rawdata", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string RawData
        {
            get
            {
                return this._rawData;
            }
            set
            {
                if ((this._rawData != value))
                {
                    this._rawData = value;
                }
            }
        }

        private string _residence;

        /// <summary>
        /// Residence sits next to Residence_is_storage_lifecycle_policy. The class stores both as
        /// given and derives neither from the other.
        /// </summary>
        [Column(Storage = "_residence", Name = "Residence", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Residence
        {
            get
            {
                return this._residence;
            }
            set
            {
                if ((this._residence != value))
                {
                    this._residence = value;
                }
            }
        }

        private string _residenceIsStorageLifecyclePolicy;

        /// <summary>
        /// This is the longest column name in the table, and like the others it goes into the SQL
        /// as written, lowercase words included.
        /// </summary>
        [Column(Storage = "_residenceIsStorageLifecyclePolicy", Name = "Residence_is_storage_lifecycle_policy", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ResidenceIsStorageLifecyclePolicy
        {
            get
            {
                return this._residenceIsStorageLifecyclePolicy;
            }
            set
            {
                if ((this._residenceIsStorageLifecyclePolicy != value))
                {
                    this._residenceIsStorageLifecyclePolicy = value;
                }
            }
        }

        private string _serverGroup;

        /// <summary>
        /// Server_Group is plain text, with no lookup into any other table here.
        /// </summary>
        [Column(Storage = "_serverGroup", Name = "Server_Group", DbType = "text", AutoSync = AutoSync.Never)]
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

        private string _snapshotMethod;

        /// <summary>
        /// Snapshot_Method is text, and its arguments column is read independently even when this
        /// one is null.
        /// </summary>
        [Column(Storage = "_snapshotMethod", Name = "Snapshot_Method", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string SnapshotMethod
        {
            get
            {
                return this._snapshotMethod;
            }
            set
            {
                if ((this._snapshotMethod != value))
                {
                    this._snapshotMethod = value;
                }
            }
        }

        private string _snapshotMethodArguments;

        /// <summary>
        /// Snapshot_Method_Arguments is kept as a single string, and splitting out individual
        /// arguments is left to callers.
        /// </summary>
        [Column(Storage = "_snapshotMethodArguments", Name = "Snapshot_Method_Arguments", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string SnapshotMethodArguments
        {
            get
            {
                return this._snapshotMethodArguments;
            }
            set
            {
                if ((this._snapshotMethodArguments != value))
                {
                    this._snapshotMethodArguments = value;
                }
            }
        }

        private string _useAlternateClient;

        /// <summary>
        /// Use_Alternate_Client and Alternate_Client_Name are separate columns, and nothing here
        /// requires a name when the first is set.
        /// </summary>
        [Column(Storage = "_useAlternateClient", Name = "Use_Alternate_Client", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string UseAlternateClient
        {
            get
            {
                return this._useAlternateClient;
            }
            set
            {
                if ((this._useAlternateClient != value))
                {
                    this._useAlternateClient = value;
                }
            }
        }

        private string _useDataMover;

        [Column(Storage = "_useDataMover", Name = "Use_Data_Mover", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string UseDataMover
        {
            get
            {
                return this._useDataMover;
            }
            set
            {
                if ((this._useDataMover != value))
                {
                    this._useDataMover = value;
                }
            }
        }

        private string _useVirtualMachine;

        /// <summary>
        /// Use_Virtual_Machine is a text column like the other Use_ columns and is returned
        /// unconverted.
        /// </summary>
        [Column(Storage = "_useVirtualMachine", Name = "Use_Virtual_Machine", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string UseVirtualMachine
        {
            get
            {
                return this._useVirtualMachine;
            }
            set
            {
                if ((this._useVirtualMachine != value))
                {
                    this._useVirtualMachine = value;
                }
            }
        }

        private string _volumePool;

        /// <summary>
        /// Volume_Pool and Residence are both plain text, and the class does not tie one to the
        /// other.
        /// </summary>
        [Column(Storage = "_volumePool", Name = "Volume_Pool", DbType = "text", AutoSync = AutoSync.Never)]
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

        private string _keyword;

        /// <summary>
        /// Keyword is a single text column, so if it holds several keywords they arrive as one
        /// string.
        /// </summary>
        [Column(Storage = "_keyword", Name = "Keyword", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Keyword
        {
            get
            {
                return this._keyword;
            }
            set
            {
                if ((this._keyword != value))
                {
                    this._keyword = value;
                }
            }
        }

        private string _fileList;

        /// <summary>
        /// FileList is one text column, so the list it holds comes back as one string, and
        /// splitting it into entries is up to the caller.
        /// </summary>
        [Column(Storage = "_fileList", Name = "FileList", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string FileList
        {
            get
            {
                return this._fileList;
            }
            set
            {
                if ((this._fileList != value))
                {
                    this._fileList = value;
                }
            }
        }
    }
}
