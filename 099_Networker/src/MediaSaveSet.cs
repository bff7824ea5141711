/*
 * Maps rows of main.media_save_set for LINQ to SQL, with each property backed by an explicit
 * private field. The Storage setting on every Column tells LINQ to SQL to read and write those
 * fields directly when it loads rows, so the property setters run only when application code
 * assigns a value. Each setter assigns only when the new value differs, and since the setters do
 * nothing else, that check only skips an equal write. AutoSync.Never on every column means no
 * value is refreshed from the database after an insert or update.
 */
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace Networker
{
    [Table(Name = "main.media_save_set")]
    public class MediaSaveSet
    {
        /// <summary>
        /// These fields are named by the Storage settings below, so renaming one without changing
        /// its Storage string breaks the mapping when rows are loaded.
        /// </summary>
        private string _clientName;
        /// <summary>
        /// The only nullable date here, null while the column is null, whereas _createTime and
        /// _saveTime hold DateTime.MinValue until something sets them.
        /// </summary>
        private DateTime? _completeTime;
        private DateTime _createTime;
        /// <summary>
        /// The three flag fields hold SQL bit columns read into bool.
        /// </summary>
        private bool _flagAborted;
        private bool _flagNDMP;
        private bool _flagRaw;
        private string _groupName;
        private string _level;
        /// <summary>
        /// Both _numberFiles and _saveSetSize are held as long even though their DbType is declared
        /// as integer.
        /// </summary>
        private long _numberFiles;
        private string _saveSetID;
        private string _saveSetName;
        private long _saveSetSize;
        private string _saveSetType;
        private DateTime _saveTime;
        private string _serverName;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over these accessors, as it does on every
        /// property in this class.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_clientName", Name = "client_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                // The string != operator compares ordinally, so a value that differs only in case
                // counts as a change and is stored.
                if (_clientName != value)
                {
                    _clientName = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_completeTime", Name = "complete_time", DbType = "datetime", AutoSync = AutoSync.Never)]
        public DateTime? CompleteTime
        {
            get
            {
                return _completeTime;
            }
            set
            {
                // The nullable comparison counts null to a date, or a date to null, as a change.
                if (_completeTime != value)
                {
                    _completeTime = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_createTime", Name = "create_time", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        public DateTime CreateTime
        {
            get
            {
                return _createTime;
            }
            set
            {
                if (_createTime != value)
                {
                    // DateTime equality compares ticks only, so a value that differs only in Kind
                    // is not stored over the old one.
                    _createTime = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_flagAborted", Name = "flag_aborted", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
        public bool FlagAborted
        {
            get
            {
                return _flagAborted;
            }
            set
            {
                if (_flagAborted != value)
                {
                    _flagAborted = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_flagNDMP", Name = "flag_ndmp", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
        public bool FlagNDMP
        {
            get
            {
                return _flagNDMP;
            }
            set
            {
                if (_flagNDMP != value)
                {
                    _flagNDMP = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_flagRaw", Name = "flag_raw", DbType = "bit", AutoSync = AutoSync.Never, CanBeNull = false)]
        public bool FlagRaw
        {
            get
            {
                return _flagRaw;
            }
            set
            {
                if (_flagRaw != value)
                {
                    _flagRaw = value;
                }
            }
        }

        /// <summary>
        /// GroupName is the only string column without CanBeNull = false, so a row may leave it
        /// null.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_groupName", Name = "group_name", DbType = "text", AutoSync = AutoSync.Never)]
        public string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                if (_groupName != value)
                {
                    _groupName = value;
                }
            }
        }

        /// <summary>
        /// Declared as a four-character CHAR column.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_level", Name = "level", DbType = "CHAR(4)", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string Level
        {
            get
            {
                return _level;
            }
            set
            {
                if (_level != value)
                {
                    _level = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_numberFiles", Name = "number_files", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        public long NumberFiles
        {
            get
            {
                return _numberFiles;
            }
            set
            {
                if (_numberFiles != value)
                {
                    _numberFiles = value;
                }
            }
        }

        /// <summary>
        /// Declared as CHAR(55), but the setter stores whatever string it is given, whatever its
        /// length.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_saveSetID", Name = "save_set_id", DbType = "CHAR(55)", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string SaveSetID
        {
            get
            {
                return _saveSetID;
            }
            set
            {
                if (_saveSetID != value)
                {
                    _saveSetID = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_saveSetName", Name = "save_set_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string SaveSetName
        {
            get
            {
                return _saveSetName;
            }
            set
            {
                if (_saveSetName != value)
                {
                    _saveSetName = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_saveSetSize", Name = "save_set_size", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        public long SaveSetSize
        {
            get
            {
                return _saveSetSize;
            }
            set
            {
                if (_saveSetSize != value)
                {
                    _saveSetSize = value;
                }
            }
        }

        /// <summary>
        /// A VARCHAR(15) column, declared required like every string column here except GroupName.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_saveSetType", Name = "save_set_type", DbType = "VARCHAR(15)", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string SaveSetType
        {
            get
            {
                return _saveSetType;
            }
            set
            {
                if (_saveSetType != value)
                {
                    _saveSetType = value;
                }
            }
        }

        /// <summary>
        /// A required column, so unlike CompleteTime it has no null state.
        /// </summary>
        [DebuggerNonUserCode]
        [Column(Storage = "_saveTime", Name = "save_time", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        public DateTime SaveTime
        {
            get
            {
                return _saveTime;
            }
            set
            {
                if (_saveTime != value)
                {
                    _saveTime = value;
                }
            }
        }

        [DebuggerNonUserCode]
        [Column(Storage = "_serverName", Name = "server_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        public string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                if (_serverName != value)
                {
                    _serverName = value;
                }
            }
        }
    }
}
