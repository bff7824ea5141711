/*
 * Holds one row of main.cvStoragePolicy as eleven text columns that link a storage policy, its
 * default copy, drive pool and library to a client's display name, OS name, agent, instance,
 * backup set and subclient. LINQ to SQL fills the row from the Column mappings and writes the
 * Storage fields directly. The DbDataReader constructor assigns through the setters and skips NULL
 * columns. Every Column Name equals its property name, so both fill paths read the same columns.
 */
using System.Data.Linq.Mapping;

namespace PelveVel
{
    [Table(Name = "main.cvStoragePolicy")]
    public class CvStoragePolicy
    {
        /// <summary>
        /// Each backing field is named in its property's Storage string, so a renamed field must be
        /// renamed there too.
        /// </summary>
        private string _storagepolicy;
        private string _defaultcopy;
        private string _drivepool;
        private string _library;
        private string _clientname;
        private string _displayname;
        private string _osname;
        private string _idataagent;
        private string _instance;
        private string _backupset;
        private string _subclient;

        /// <summary>
        /// Loops over the public properties and copies only non-NULL reader values. A NULL column
        /// therefore leaves its field null instead of throwing. Every property still needs a column
        /// with its name in the reader.
        /// </summary>
        public CvStoragePolicy(System.Data.Common.DbDataReader r)
        {
            foreach (System.Reflection.PropertyInfo item in GetType().GetProperties())
            {
                // The ordinal is resolved once for the NULL test and again for the read. Both
                // lookups return the same index for the same name.
                if (!r.IsDBNull(r.GetOrdinal(item.Name)))
                    item.SetValue(this, r.GetValue(r.GetOrdinal(item.Name)), null);
            }
        }

        public CvStoragePolicy()
        {
        }

        /// <summary>
        /// CanBeNull=false affects only LINQ to SQL. The reader constructor can leave this property
        /// null.
        /// </summary>
        [Column(Storage = "_storagepolicy", Name = "StoragePolicy", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string StoragePolicy
        {
            get => _storagepolicy;
            set
            {
                if (!(_storagepolicy == value))
                {
                    _storagepolicy = value;
                }
            }
        }

        [Column(Storage = "_defaultcopy", Name = "DefaultCopy", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DefaultCopy
        {
            get => _defaultcopy;
            set
            {
                if (!(_defaultcopy == value))
                {
                    _defaultcopy = value;
                }
            }
        }

        [Column(Storage = "_drivepool", Name = "DrivePool", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DrivePool
        {
            get => _drivepool;
            set
            {
                if (!(_drivepool == value))
                {
                    _drivepool = value;
                }
            }
        }

        [Column(Storage = "_library", Name = "Library", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Library
        {
            get => _library;
            set
            {
                if (!(_library == value))
                {
                    _library = value;
                }
            }
        }

        [Column(Storage = "_clientname", Name = "ClientName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ClientName
        {
            get => _clientname;
            set
            {
                if (!(_clientname == value))
                {
                    _clientname = value;
                }
            }
        }

        [Column(Storage = "_displayname", Name = "DisplayName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string DisplayName
        {
            get => _displayname;
            set
            {
                if (!(_displayname == value))
                {
                    _displayname = value;
                }
            }
        }

        [Column(Storage = "_osname", Name = "OSName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string OSName
        {
            get => _osname;
            set
            {
                if (!(_osname == value))
                {
                    _osname = value;
                }
            }
        }

        /// <summary>
        /// The column name IdataAgent is used exactly as written, and the reader lookup uses that
        /// same spelling.
        /// </summary>
        [Column(Storage = "_idataagent", Name = "IdataAgent", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string IdataAgent
        {
            get => _idataagent;
            set
            {
                if (!(_idataagent == value))
                {
                    _idataagent = value;
                }
            }
        }

        [Column(Storage = "_instance", Name = "Instance", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Instance
        {
            get => _instance;
            set
            {
                if (!(_instance == value))
                {
                    _instance = value;
                }
            }
        }

        [Column(Storage = "_backupset", Name = "Backupset", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Backupset
        {
            get => _backupset;
            set
            {
                if (!(_backupset == value))
                {
                    _backupset = value;
                }
            }
        }

        /// <summary>
        /// SubClient is the last of the eleven text properties, and the reader constructor fills it
        /// in the same way as the others.
        /// </summary>
        [Column(Storage = "_subclient", Name = "SubClient", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string SubClient
        {
            get => _subclient;
            set
            {
                if (!(_subclient == value))
                {
                    _subclient = value;
                }
            }
        }
    }
}
