/*
 * Maps rows of two SQLite tables in the main schema onto LINQ to SQL entity objects, with one
 * property per column and one private backing field per property. TsmPolicyNodes holds one row of
 * tsm_policy_nodes, keyed by node_name. Each of its setters compares the new value with the field,
 * raises PropertyChanging, writes the field and raises PropertyChanged, so a subscribed change
 * tracker sees every real edit. Both events reach listeners only through the SendPropertyChanging
 * and SendPropertyChanged helpers. TsmPolicyOptions holds an option_name and option_value pair and
 * raises no events. The column attributes point LINQ to SQL at the backing fields, so values
 * loaded from the database fill fields directly, while assignments from code go through the
 * checked setters.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Selrifen.ManagedAPI
{
    #region Database Type Configurations

    /// <summary>
    /// Entity for one row of main.tsm_policy_nodes. The main prefix is SQLite's name for the
    /// primary attached database. Text columns map to string and integer columns to long?, so a
    /// database NULL arrives as null rather than as a default value. NodeName is the only member
    /// flagged IsPrimaryKey, so it alone identifies a row. The parameterless constructor leaves
    /// every field null; LINQ to SQL needs that constructor to create instances before it fills
    /// fields through their Storage names.
    /// </summary>
    [Table(Name = "main.tsm_policy_nodes")]
    public class TsmPolicyNodes : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field named by Storage = "_aggregation". LINQ to SQL writes it directly when a
        /// row is materialized, which skips the setter, so loading data raises no change events.
        /// The attribute string must keep matching this field name exactly, so renaming the field
        /// also means editing the attribute.
        /// </summary>
        private string _aggregation;

        /// <summary>
        /// Holds the archdelete column. Like every backing field here, it stays null until a row is
        /// loaded or the property is assigned.
        /// </summary>
        private string _archDelete;

        /// <summary>
        /// Storage target of AutoFsRename. The attribute names it with the same mixed casing, and
        /// the match is by exact name.
        /// </summary>
        private string _autoFsrEname;

        /// <summary>
        /// Holds the backdelete column as text; no conversion to bool or number happens anywhere in
        /// this class.
        /// </summary>
        private string _backDelete;

        /// <summary>
        /// Storage target of ClientHla, which maps the client_hla column.
        /// </summary>
        private string _clientHlA;

        /// <summary>
        /// Holds client_level as raw text, as read from SQLite.
        /// </summary>
        private string _clientLevel;

        /// <summary>
        /// Storage target of ClientLla, which maps the client_lla column.
        /// </summary>
        private string _clientLlA;

        /// <summary>
        /// Holds client_os_level as text; the class does no parsing or validation of it.
        /// </summary>
        private string _clientOsLevel;

        /// <summary>
        /// Holds client_release as text.
        /// </summary>
        private string _clientRelease;

        /// <summary>
        /// Holds client_sublevel as text. The column name has no underscore between sub and level,
        /// unlike the property name, and the Name in the attribute is what must match the table.
        /// </summary>
        private string _clientSubLevel;

        /// <summary>
        /// Holds client_version as text.
        /// </summary>
        private string _clientVersion;

        /// <summary>
        /// Holds the collocgroup_name column. The CLR names and the SQL name differ in casing and
        /// underscores, which is allowed because the attribute carries both names.
        /// </summary>
        private string _colLocGroupName;

        /// <summary>
        /// Holds the compression column as text.
        /// </summary>
        private string _compression;

        /// <summary>
        /// Holds the contact column as text.
        /// </summary>
        private string _contact;

        /// <summary>
        /// Holds datareadpath as text.
        /// </summary>
        private string _dataReadPath;

        /// <summary>
        /// Holds datawritepath as text.
        /// </summary>
        private string _dataWritePath;

        /// <summary>
        /// Holds domain_name as text.
        /// </summary>
        private string _domainName;

        /// <summary>
        /// Holds email_address as text; no format check is applied on set.
        /// </summary>
        private string _emailAddress;

        /// <summary>
        /// Storage target of the property named Guid. It is a plain string, not System.Guid, so any
        /// text stored in the column round-trips unchanged.
        /// </summary>
        private string _guiD;

        /// <summary>
        /// Nullable 64-bit count for invalid_pw_count. SQLite integers are 64-bit, which is why
        /// long? is used rather than int?; a NULL column gives null here, not 0.
        /// </summary>
        private System.Nullable<long> _invalidPwCount;

        /// <summary>
        /// Holds keep_mp as text.
        /// </summary>
        private string _keepMp;

        /// <summary>
        /// Storage target of LastAccTime, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastAcCtIme;

        /// <summary>
        /// Storage target of LastSessCommMeth. Unlike its lastsess neighbours, this one maps a text
        /// column, so it is a string rather than long?.
        /// </summary>
        private string _lastsEsScOmMmEtH;

        /// <summary>
        /// Storage target of LastSessCommWait, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsScOmMwAit;

        /// <summary>
        /// Storage target of LastSessDuration, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsSdUration;

        /// <summary>
        /// Storage target of LastSessIdleWait, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsSiDleWait;

        /// <summary>
        /// Storage target of LastSessMediaWait, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsSmEdiaWait;

        /// <summary>
        /// Storage target of LastSessRecvd, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsSrEcVd;

        /// <summary>
        /// Storage target of LastSessSent, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _lastsEsSsEnt;

        /// <summary>
        /// Holds the locked column as text, not bool, so callers compare against whatever strings
        /// the database holds.
        /// </summary>
        private string _locked;

        /// <summary>
        /// Storage target of MaxMpAllowed, an integer column held as long?.
        /// </summary>
        private System.Nullable<long> _maXmPAllowed;

        /// <summary>
        /// Primary-key value for the row, from node_name. It is still a nullable string, so a new
        /// entity has a null key until NodeName is assigned.
        /// </summary>
        private string _nodeName;

        /// <summary>
        /// Holds the nodetype column as text.
        /// </summary>
        private string _nodeType;

        /// <summary>
        /// Holds option_set as text.
        /// </summary>
        private string _optionSet;

        /// <summary>
        /// Storage target of PassExp, which maps the passexp column as text.
        /// </summary>
        private string _passeXp;

        /// <summary>
        /// Holds platform_name as text.
        /// </summary>
        private string _platformName;

        /// <summary>
        /// Holds proxy_agent as text.
        /// </summary>
        private string _proxyAgent;

        /// <summary>
        /// Holds proxy_target as text.
        /// </summary>
        private string _proxyTarget;

        /// <summary>
        /// Holds pwset_time as long?; the class applies no unit or epoch conversion.
        /// </summary>
        private System.Nullable<long> _pwSetTime;

        /// <summary>
        /// Storage target of RegAdmin, which maps the reg_admin column as text.
        /// </summary>
        private string _reGaDMiN;

        /// <summary>
        /// Storage target of RegTime, which maps reg_time as long? with no conversion.
        /// </summary>
        private System.Nullable<long> _reGtIme;

        /// <summary>
        /// Holds session_initiation as text.
        /// </summary>
        private string _sessionInitiation;

        /// <summary>
        /// Storage target of TcpAddress, which maps tcp_address as text.
        /// </summary>
        private string _tcPaDdress;

        /// <summary>
        /// Storage target of TcpName, which maps tcp_name as text.
        /// </summary>
        private string _tcPnAme;

        /// <summary>
        /// Storage target of TxnGroupMax, which maps a text column, so the value stays a string and
        /// is never read as a number here.
        /// </summary>
        private string _txNgRoupMaX;

        /// <summary>
        /// Holds the url column as text.
        /// </summary>
        private string _url;

        /// <summary>
        /// Holds validateprotocol as text.
        /// </summary>
        private string _validateProtocol;

        /// <summary>
        /// Constructor for class TsmPolicyNodes.
        /// </summary>
        public TsmPolicyNodes()
        {
        }

        /// <summary>
        /// Accessor method for Aggregation.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_aggregation", Name = "aggregation", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Aggregation
        {
            // Returns the field exactly as stored, with no defaulting or trimming, so a NULL
            // column reads back as null. AutoSync.Never on the attribute means LINQ to SQL does
            // not re-read this column after an insert or update, so the value stays whatever was
            // last assigned or loaded.
            get
            {
                return _aggregation;
            }
            set
            {
                // String != compares by value, not by reference. For example, assigning "YES" when
                // the field already holds "YES" skips the block and raises no events, while moving
                // from null to "NO" counts as a change and raises both events.
                if ((_aggregation != value))
                {
                    // The changing event fires before the write, so a PropertyChanging listener
                    // still finds the old value in the field. A change tracker that records
                    // originals at this point would capture the new value instead if this call
                    // moved below the assignment.
                    this.SendPropertyChanging();
                    this._aggregation = value;
                    // The name passed here is a literal and must match the property name;
                    // listeners such as bindings look the property up by this string.
                    this.SendPropertyChanged("Aggregation");
                }
            }
        }

        /// <summary>
        /// Accessor method for ArchDelete.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_archDelete", Name = "archdelete", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ArchDelete
        {
            // Plain read of the field. Loaded values arrive through Storage, so this getter plays
            // no part in materialization.
            get
            {
                return _archDelete;
            }
            set
            {
                // Same guard as every setter in this class: equal values, including null replacing
                // null, leave the field and listeners untouched.
                if ((_archDelete != value))
                {
                    this.SendPropertyChanging();
                    this._archDelete = value;
                    this.SendPropertyChanged("ArchDelete");
                }
            }
        }

        /// <summary>
        /// Accessor method for AutoFsRename.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_autoFsrEname", Name = "auto_fs_rename", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AutoFsRename
        {
            // The property name AutoFsRename and the column name auto_fs_rename are tied only by
            // the attribute above, not by any naming rule.
            get
            {
                return _autoFsrEname;
            }
            set
            {
                // If the new value differs from the stored one, the setter raises changing,
                // writes, then raises changed. Listener code therefore runs twice per real change
                // and not at all for a repeated assignment.
                if ((_autoFsrEname != value))
                {
                    this.SendPropertyChanging();
                    this._autoFsrEname = value;
                    this.SendPropertyChanged("AutoFsRename");
                }
            }
        }

        /// <summary>
        /// Accessor method for BackDelete.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_backDelete", Name = "backdelete", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string BackDelete
        {
            get
            {
                return _backDelete;
            }
            set
            {
                // As in the other setters, an exception thrown by a PropertyChanging handler
                // propagates before the assignment, leaving the old value in place.
                if ((_backDelete != value))
                {
                    this.SendPropertyChanging();
                    this._backDelete = value;
                    this.SendPropertyChanged("BackDelete");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientHla.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientHlA", Name = "client_hla", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientHla
        {
            get
            {
                return _clientHlA;
            }
            set
            {
                // Comparison is ordinal and case-sensitive, so replacing "abc" with "ABC" is a
                // change and raises both events.
                if ((_clientHlA != value))
                {
                    this.SendPropertyChanging();
                    this._clientHlA = value;
                    this.SendPropertyChanged("ClientHla");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientLevel.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientLevel", Name = "client_level", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientLevel
        {
            get
            {
                return _clientLevel;
            }
            set
            {
                // The guard makes repeated assignment of the same text cheap, because nothing is
                // raised and nothing is written.
                if ((_clientLevel != value))
                {
                    this.SendPropertyChanging();
                    this._clientLevel = value;
                    this.SendPropertyChanged("ClientLevel");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientLla.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientLlA", Name = "client_lla", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientLla
        {
            get
            {
                return _clientLlA;
            }
            set
            {
                // A PropertyChanged handler that throws does so after the field is already
                // updated, so the new value stays stored.
                if ((_clientLlA != value))
                {
                    this.SendPropertyChanging();
                    this._clientLlA = value;
                    this.SendPropertyChanged("ClientLla");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientOsLevel.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientOsLevel", Name = "client_os_level", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientOsLevel
        {
            get
            {
                return _clientOsLevel;
            }
            set
            {
                // If a handler reassigns this same property from inside PropertyChanged, it
                // re-enters this setter, but the equality guard stops the loop once the value
                // settles.
                if ((_clientOsLevel != value))
                {
                    this.SendPropertyChanging();
                    this._clientOsLevel = value;
                    this.SendPropertyChanged("ClientOsLevel");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientRelease.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientRelease", Name = "client_release", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientRelease
        {
            get
            {
                return _clientRelease;
            }
            set
            {
                // Writing null over a non-null string counts as a change and notifies listeners.
                if ((_clientRelease != value))
                {
                    this.SendPropertyChanging();
                    this._clientRelease = value;
                    this.SendPropertyChanged("ClientRelease");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientSubLevel.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientSubLevel", Name = "client_sublevel", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientSubLevel
        {
            get
            {
                return _clientSubLevel;
            }
            set
            {
                if ((_clientSubLevel != value))
                {
                    this.SendPropertyChanging();
                    this._clientSubLevel = value;
                    this.SendPropertyChanged("ClientSubLevel");
                }
            }
        }

        /// <summary>
        /// Accessor method for ClientVersion.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientVersion", Name = "client_version", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientVersion
        {
            get
            {
                return _clientVersion;
            }
            set
            {
                // The setter has no length or format checks; any string, including null, is
                // accepted.
                if ((_clientVersion != value))
                {
                    this.SendPropertyChanging();
                    this._clientVersion = value;
                    this.SendPropertyChanged("ClientVersion");
                }
            }
        }

        /// <summary>
        /// Accessor method for ColLocGroupName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_colLocGroupName", Name = "collocgroup_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ColLocGroupName
        {
            get
            {
                return _colLocGroupName;
            }
            set
            {
                // The name sent to listeners is "ColLocGroupName", the CLR property name, not the
                // SQL column name collocgroup_name.
                if ((_colLocGroupName != value))
                {
                    this.SendPropertyChanging();
                    this._colLocGroupName = value;
                    this.SendPropertyChanged("ColLocGroupName");
                }
            }
        }

        /// <summary>
        /// Accessor method for Compression.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_compression", Name = "compression", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Compression
        {
            get
            {
                return _compression;
            }
            set
            {
                if ((_compression != value))
                {
                    this.SendPropertyChanging();
                    this._compression = value;
                    this.SendPropertyChanged("Compression");
                }
            }
        }

        /// <summary>
        /// Accessor method for Contact.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_contact", Name = "contact", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Contact
        {
            get
            {
                return _contact;
            }
            set
            {
                if ((_contact != value))
                {
                    this.SendPropertyChanging();
                    this._contact = value;
                    this.SendPropertyChanged("Contact");
                }
            }
        }

        /// <summary>
        /// Accessor method for DataReadPath.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_dataReadPath", Name = "datareadpath", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DataReadPath
        {
            get
            {
                return _dataReadPath;
            }
            set
            {
                // The setter follows the same compare, notify, write, notify order as the rest of
                // the class.
                if ((_dataReadPath != value))
                {
                    this.SendPropertyChanging();
                    this._dataReadPath = value;
                    this.SendPropertyChanged("DataReadPath");
                }
            }
        }

        /// <summary>
        /// Accessor method for DataWritePath.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_dataWritePath", Name = "datawritepath", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DataWritePath
        {
            get
            {
                return _dataWritePath;
            }
            set
            {
                if ((_dataWritePath != value))
                {
                    this.SendPropertyChanging();
                    this._dataWritePath = value;
                    this.SendPropertyChanged("DataWritePath");
                }
            }
        }

        /// <summary>
        /// Accessor method for DomainName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_domainName", Name = "domain_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string DomainName
        {
            get
            {
                return _domainName;
            }
            set
            {
                if ((_domainName != value))
                {
                    this.SendPropertyChanging();
                    this._domainName = value;
                    this.SendPropertyChanged("DomainName");
                }
            }
        }

        /// <summary>
        /// Accessor method for EmailAddress.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_emailAddress", Name = "email_address", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                // Assigning a value whose text equals the current one, even if it is a different
                // string instance, raises no events, because string equality is by content.
                if ((_emailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._emailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                }
            }
        }

        /// <summary>
        /// Accessor method for Guid.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_guiD", Name = "guid", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Guid
        {
            // This getter returns a string. Callers wanting System.Guid must parse it themselves,
            // and text that is not in GUID format will fail that parse.
            get
            {
                return _guiD;
            }
            set
            {
                if ((_guiD != value))
                {
                    this.SendPropertyChanging();
                    this._guiD = value;
                    this.SendPropertyChanged("Guid");
                }
            }
        }

        /// <summary>
        /// Accessor method for InvalidPwCount.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_invalidPwCount", Name = "invalid_pw_count", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> InvalidPwCount
        {
            // Returns null when the column was NULL. Callers summing or comparing it must handle
            // null, for example with GetValueOrDefault().
            get
            {
                return _invalidPwCount;
            }
            set
            {
                // The lifted != treats two nulls as equal and null versus any number as unequal.
                // So 3 to 3 raises nothing, null to 0 raises both events, and 0 to null raises
                // both events.
                if ((_invalidPwCount != value))
                {
                    this.SendPropertyChanging();
                    this._invalidPwCount = value;
                    this.SendPropertyChanged("InvalidPwCount");
                }
            }
        }

        /// <summary>
        /// Accessor method for KeepMp.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_keepMp", Name = "keep_mp", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string KeepMp
        {
            get
            {
                return _keepMp;
            }
            set
            {
                if ((_keepMp != value))
                {
                    this.SendPropertyChanging();
                    this._keepMp = value;
                    this.SendPropertyChanged("KeepMp");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastAccTime.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastAcCtIme", Name = "lastacc_time", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastAccTime
        {
            get
            {
                return _lastAcCtIme;
            }
            // Integer columns go through the same guard as text columns, just with lifted long?
            // comparison instead of string equality.
            set
            {
                // A value such as 1000 replacing 1000 is skipped, while 1000 replacing 999
                // notifies listeners and then stores 1000.
                if ((_lastAcCtIme != value))
                {
                    this.SendPropertyChanging();
                    this._lastAcCtIme = value;
                    this.SendPropertyChanged("LastAccTime");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessCommMeth.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsScOmMmEtH", Name = "lastsess_commmeth", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string LastSessCommMeth
        {
            get
            {
                return _lastsEsScOmMmEtH;
            }
            set
            {
                // A text column among integer neighbours, so this comparison is by string value
                // rather than by lifted long? comparison.
                if ((_lastsEsScOmMmEtH != value))
                {
                    this.SendPropertyChanging();
                    this._lastsEsScOmMmEtH = value;
                    this.SendPropertyChanged("LastSessCommMeth");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessCommWait.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsScOmMwAit", Name = "lastsess_commwait", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessCommWait
        {
            get
            {
                return _lastsEsScOmMwAit;
            }
            set
            {
                // If LastSessCommWait is null and 0 is assigned, the guard sees null != 0 as true,
                // so listeners are told of a change even though both may read as zero after
                // defaulting.
                if ((_lastsEsScOmMwAit != value))
                {
                    this.SendPropertyChanging();
                    this._lastsEsScOmMwAit = value;
                    this.SendPropertyChanged("LastSessCommWait");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessDuration.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsSdUration", Name = "lastsess_duration", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessDuration
        {
            get
            {
                return _lastsEsSdUration;
            }
            set
            {
                // The value is stored unchanged; this class applies no range check, so negative
                // durations are accepted.
                if ((_lastsEsSdUration != value))
                {
                    this.SendPropertyChanging();
                    this._lastsEsSdUration = value;
                    this.SendPropertyChanged("LastSessDuration");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessIdleWait.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsSiDleWait", Name = "lastsess_idlewait", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessIdleWait
        {
            get
            {
                return _lastsEsSiDleWait;
            }
            set
            {
                // Follows the long? pattern: the field is written only between the two events, and
                // only when the value differs.
                if ((_lastsEsSiDleWait != value))
                {
                    this.SendPropertyChanging();
                    this._lastsEsSiDleWait = value;
                    this.SendPropertyChanged("LastSessIdleWait");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessMediaWait.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsSmEdiaWait", Name = "lastsess_mediawait", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessMediaWait
        {
            get
            {
                return _lastsEsSmEdiaWait;
            }
            set
            {
                if ((_lastsEsSmEdiaWait != value))
                {
                    this.SendPropertyChanging();
                    this._lastsEsSmEdiaWait = value;
                    this.SendPropertyChanged("LastSessMediaWait");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessRecvd.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsSrEcVd", Name = "lastsess_recvd", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessRecvd
        {
            get
            {
                return _lastsEsSrEcVd;
            }
            set
            {
                if ((_lastsEsSrEcVd != value))
                {
                    // Raising changing first keeps the old count visible to any tracker that
                    // snapshots originals.
                    this.SendPropertyChanging();
                    this._lastsEsSrEcVd = value;
                    this.SendPropertyChanged("LastSessRecvd");
                }
            }
        }

        /// <summary>
        /// Accessor method for LastSessSent.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastsEsSsEnt", Name = "lastsess_sent", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> LastSessSent
        {
            get
            {
                return _lastsEsSsEnt;
            }
            set
            {
                if ((_lastsEsSsEnt != value))
                {
                    // Same guarded pattern; two nulls compare equal, so clearing an already-null
                    // value raises nothing.
                    this.SendPropertyChanging();
                    this._lastsEsSsEnt = value;
                    this.SendPropertyChanged("LastSessSent");
                }
            }
        }

        /// <summary>
        /// Accessor method for Locked.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_locked", Name = "locked", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Locked
        {
            get
            {
                return _locked;
            }
            set
            {
                if ((_locked != value))
                {
                    this.SendPropertyChanging();
                    this._locked = value;
                    this.SendPropertyChanged("Locked");
                }
            }
        }

        /// <summary>
        /// Accessor method for MaxMpAllowed.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_maXmPAllowed", Name = "max_mp_allowed", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> MaxMpAllowed
        {
            get
            {
                return _maXmPAllowed;
            }
            set
            {
                // Integer setter with the same rule as the others: 5 to 6 notifies listeners, 6 to
                // 6 does not, null to 6 does.
                if ((_maXmPAllowed != value))
                {
                    this.SendPropertyChanging();
                    this._maXmPAllowed = value;
                    this.SendPropertyChanged("MaxMpAllowed");
                }
            }
        }

        /// <summary>
        /// Accessor method for NodeName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_nodeName", Name = "node_name", DbType = "text", IsPrimaryKey = true, AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string NodeName
        {
            // Returns the key value. A new entity has a null key until this is set, and LINQ to
            // SQL identifies the row by it.
            get
            {
                return _nodeName;
            }
            set
            {
                // The key is guarded and notified like any other column. LINQ to SQL uses this
                // value to locate the row on update and delete, so changing it on a loaded entity
                // changes which row that entity refers to.
                if ((_nodeName != value))
                {
                    // A change tracker learns of a key change here, while the old key is still in
                    // the field.
                    this.SendPropertyChanging();
                    this._nodeName = value;
                    this.SendPropertyChanged("NodeName");
                }
            }
        }

        /// <summary>
        /// Accessor method for NodeType.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_nodeType", Name = "nodetype", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string NodeType
        {
            get
            {
                return _nodeType;
            }
            set
            {
                if ((_nodeType != value))
                {
                    this.SendPropertyChanging();
                    this._nodeType = value;
                    this.SendPropertyChanged("NodeType");
                }
            }
        }

        /// <summary>
        /// Accessor method for OptionSet.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_optionSet", Name = "option_set", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OptionSet
        {
            get
            {
                return _optionSet;
            }
            set
            {
                if ((_optionSet != value))
                {
                    this.SendPropertyChanging();
                    this._optionSet = value;
                    this.SendPropertyChanged("OptionSet");
                }
            }
        }

        /// <summary>
        /// Accessor method for PassExp.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_passeXp", Name = "passexp", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string PassExp
        {
            get
            {
                return _passeXp;
            }
            set
            {
                // Same compare, notify, write, notify steps; the text is not interpreted as a date
                // or number.
                if ((_passeXp != value))
                {
                    this.SendPropertyChanging();
                    this._passeXp = value;
                    this.SendPropertyChanged("PassExp");
                }
            }
        }

        /// <summary>
        /// Accessor method for PlatformName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_platformName", Name = "platform_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string PlatformName
        {
            get
            {
                return _platformName;
            }
            set
            {
                if ((_platformName != value))
                {
                    this.SendPropertyChanging();
                    this._platformName = value;
                    this.SendPropertyChanged("PlatformName");
                }
            }
        }

        /// <summary>
        /// Accessor method for ProxyAgent.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_proxyAgent", Name = "proxy_agent", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ProxyAgent
        {
            get
            {
                return _proxyAgent;
            }
            set
            {
                if ((_proxyAgent != value))
                {
                    this.SendPropertyChanging();
                    this._proxyAgent = value;
                    this.SendPropertyChanged("ProxyAgent");
                }
            }
        }

        /// <summary>
        /// Accessor method for ProxyTarget.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_proxyTarget", Name = "proxy_target", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ProxyTarget
        {
            get
            {
                return _proxyTarget;
            }
            set
            {
                if ((_proxyTarget != value))
                {
                    this.SendPropertyChanging();
                    this._proxyTarget = value;
                    this.SendPropertyChanged("ProxyTarget");
                }
            }
        }

        /// <summary>
        /// Accessor method for PwSetTime.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_pwSetTime", Name = "pwset_time", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> PwSetTime
        {
            get
            {
                return _pwSetTime;
            }
            set
            {
                // The number stored here is whatever was assigned; no time zone or epoch
                // conversion takes place in this class.
                if ((_pwSetTime != value))
                {
                    this.SendPropertyChanging();
                    this._pwSetTime = value;
                    this.SendPropertyChanged("PwSetTime");
                }
            }
        }

        /// <summary>
        /// Accessor method for RegAdmin.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_reGaDMiN", Name = "reg_admin", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RegAdmin
        {
            get
            {
                return _reGaDMiN;
            }
            set
            {
                if ((_reGaDMiN != value))
                {
                    this.SendPropertyChanging();
                    this._reGaDMiN = value;
                    this.SendPropertyChanged("RegAdmin");
                }
            }
        }

        /// <summary>
        /// Accessor method for RegTime.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_reGtIme", Name = "reg_time", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<long> RegTime
        {
            get
            {
                return _reGtIme;
            }
            set
            {
                // Nullable integer guard: going from a stored value to null raises both events,
                // and null to null raises none.
                if ((_reGtIme != value))
                {
                    this.SendPropertyChanging();
                    this._reGtIme = value;
                    this.SendPropertyChanged("RegTime");
                }
            }
        }

        /// <summary>
        /// Accessor method for SessionInitiation.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_sessionInitiation", Name = "session_initiation", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string SessionInitiation
        {
            get
            {
                return _sessionInitiation;
            }
            set
            {
                if ((_sessionInitiation != value))
                {
                    this.SendPropertyChanging();
                    this._sessionInitiation = value;
                    this.SendPropertyChanged("SessionInitiation");
                }
            }
        }

        /// <summary>
        /// Accessor method for TcpAddress.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_tcPaDdress", Name = "tcp_address", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TcpAddress
        {
            get
            {
                return _tcPaDdress;
            }
            set
            {
                // No address validation on set; any string is stored as given.
                if ((_tcPaDdress != value))
                {
                    this.SendPropertyChanging();
                    this._tcPaDdress = value;
                    this.SendPropertyChanged("TcpAddress");
                }
            }
        }

        /// <summary>
        /// Accessor method for TcpName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_tcPnAme", Name = "tcp_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TcpName
        {
            get
            {
                return _tcPnAme;
            }
            set
            {
                if ((_tcPnAme != value))
                {
                    this.SendPropertyChanging();
                    this._tcPnAme = value;
                    this.SendPropertyChanged("TcpName");
                }
            }
        }

        /// <summary>
        /// Accessor method for TxnGroupMax.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_txNgRoupMaX", Name = "txngroupmax", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TxnGroupMax
        {
            get
            {
                return _txNgRoupMaX;
            }
            set
            {
                // Stored as text, so "10" and "010" are different values and assigning one over
                // the other raises both events.
                if ((_txNgRoupMaX != value))
                {
                    this.SendPropertyChanging();
                    this._txNgRoupMaX = value;
                    this.SendPropertyChanged("TxnGroupMax");
                }
            }
        }

        /// <summary>
        /// Accessor method for URL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_url", Name = "url", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string URL
        {
            get
            {
                return _url;
            }
            set
            {
                // Stored as given; the class does not parse or check the URL.
                if ((_url != value))
                {
                    this.SendPropertyChanging();
                    this._url = value;
                    this.SendPropertyChanged("URL");
                }
            }
        }

        /// <summary>
        /// Accessor method for ValidateProtocol.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_validateProtocol", Name = "validateprotocol", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ValidateProtocol
        {
            get
            {
                return _validateProtocol;
            }
            set
            {
                // This is the last column setter; it follows the same order as the setters before
                // it.
                if ((_validateProtocol != value))
                {
                    this.SendPropertyChanging();
                    this._validateProtocol = value;
                    this.SendPropertyChanged("ValidateProtocol");
                }
            }
        }

        /// <summary>
        /// Property changing event handler.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property changing event raiser.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // The event field is null while nothing is subscribed, so an entity used outside a
            // tracking context costs only this check per change.
            if ((this.PropertyChanging != null))
            {
                // The same static args object is passed for every property, so handlers cannot
                // learn which property is changing from these args; only PropertyChanged carries
                // the name. Because the method is virtual and every setter calls it, a subclass
                // override intercepts every changing notification.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Property changed event raiser.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            // Same null guard as the changing raiser; with no subscribers, nothing is allocated.
            if ((this.PropertyChanged != null))
            {
                // A new args object is created per call because each carries the specific property
                // name given by the setter.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Static initializer created once per type, before any instance method can run, so
        /// SendPropertyChanging never finds it null and never allocates per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
    }

    /// <summary>
    /// Entity for main.tsm_policy_options, holding a name and value pair as text. It implements
    /// neither notification interface, so edits raise no events. Neither member is flagged
    /// IsPrimaryKey, so the mapping here names no identity column for the row.
    /// </summary>
    [Table(Name = "main.tsm_policy_options")]
    public class TsmPolicyOptions
    {

        /// <summary>
        /// Storage target for option_name, written directly by LINQ to SQL when a row is loaded.
        /// </summary>
        private string _optionName;

        /// <summary>
        /// Storage target for option_value, written directly when a row is loaded.
        /// </summary>
        private string _optionValue;

        /// <summary>
        /// Constructor for class TsmPolicyOptions.
        /// </summary>
        public TsmPolicyOptions()
        {
        }

        /// <summary>
        /// Accessor method for OptionName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_optionName", Name = "option_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OptionName
        {
            // Returns the stored name unchanged, or null if none has been loaded or set.
            get
            {
                return _optionName;
            }
            set
            {
                // The comparison only skips writing an equal value; with no events in this class,
                // the result is the same either way.
                if ((_optionName != value))
                {
                    // Plain write with no notification, so no listener sees this assignment.
                    _optionName = value;
                }
            }
        }

        /// <summary>
        /// Accessor method for OptionValue.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_optionValue", Name = "option_value", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OptionValue
        {
            // Returns the raw option text; a NULL column reads as null.
            get
            {
                return _optionValue;
            }
            set
            {
                // Ordinal string comparison, as in the other class, so a case-only difference
                // still counts as a different value.
                if ((_optionValue != value))
                {
                    // Stored directly, with no notification and no validation of the value text.
                    _optionValue = value;
                }
            }
        }
    }
    #endregion
}
