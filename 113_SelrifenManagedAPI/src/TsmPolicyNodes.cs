/*
 * Maps one row of the main.tsm_policy_nodes table to a LINQ to SQL entity: each property stands
 * for one column, and NodeName is the primary key. Every getter returns a private backing field.
 * Every setter acts only when the new value differs from the stored one: it calls the property's
 * partial Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged with
 * the property's name, and then calls the partial Changed hook. The column attributes name each
 * backing field as Storage, so LINQ to SQL fills the fields directly when it loads a row, and
 * loading runs no hooks and raises no events. The PropertyChanging notification lets a tracking
 * DataContext record a row's original values before its first change.
 */
namespace Selrifen.ManagedAPI
{
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.tsm_policy_nodes")]
    public partial class TsmPolicyNodes : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Backing fields, one per mapped column. Each is named in a column attribute's Storage, so
        /// LINQ to SQL reads and writes it directly. String fields back the text columns and stay
        /// null when the column is NULL.
        /// </summary>
        private string _aggregation;

        private string _archDelete;

        private string _autoFsrEname;

        private string _backDelete;

        private string _clientHlA;

        private string _clientLevel;

        private string _clientLlA;

        private string _clientOsLevel;

        private string _clientRelease;

        private string _clientSubLevel;

        private string _clientVersion;

        private string _colLocGroupName;

        private string _compression;

        private string _contact;

        private string _dataReadPath;

        private string _dataWritePath;

        private string _domainName;

        private string _emailAddress;

        private string _guiD;

        /// <summary>
        /// Nullable long backing the integer column invalid_pw_count. Null stands for a NULL column
        /// value, not zero, so a row loaded with NULL here reads back as null rather than 0.
        /// </summary>
        private long? _invalidPwCount;

        private string _keepMp;

        /// <summary>
        /// The integer columns are held as long? without any conversion, so whatever number the
        /// column stores is what the property returns.
        /// </summary>
        private long? _lastAcCtIme;

        private string _lastsEsScOmMmEtH;

        private long? _lastsEsScOmMwAit;

        private long? _lastsEsSdUration;

        private long? _lastsEsSiDleWait;

        private long? _lastsEsSmEdiaWait;

        private long? _lastsEsSrEcVd;

        private long? _lastsEsSsEnt;

        private string _locked;

        private long? _maXmPAllowed;

        /// <summary>
        /// Backs the primary key column node_name. LINQ to SQL uses this value to match the object
        /// to its row when it issues updates and deletes.
        /// </summary>
        private string _nodeName;

        private string _nodeType;

        private string _optionSet;

        private string _passeXp;

        private string _platformName;

        private string _proxyAgent;

        private string _proxyTarget;

        private long? _pwSetTime;

        private string _reGaDMiN;

        private long? _reGtIme;

        private string _sessionInitiation;

        private string _tcPaDdress;

        private string _tcPnAme;

        private string _txNgRoupMaX;

        private string _url;

        private string _validateProtocol;

        /// <summary>
        /// Runs once at the end of the constructor. Like every partial hook in this class, if no
        /// other part of the partial class implements it, the language drops the call entirely and
        /// it costs nothing.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// Changing hooks receive the proposed value while the field still holds the old one, so an
        /// implementation can compare the two, or throw to reject the change before any event is
        /// raised or the field is written.
        /// </summary>
        partial void OnAggregationChanging(string value);

        /// <summary>
        /// Changed hooks run last, after both the field write and the PropertyChanged event, so an
        /// implementation reads the new value through the property.
        /// </summary>
        partial void OnAggregationChanged();

        partial void OnArchDeleteChanging(string value);

        partial void OnArchDeleteChanged();

        partial void OnAutoFsRenameChanging(string value);

        partial void OnAutoFsRenameChanged();

        partial void OnBackDeleteChanging(string value);

        partial void OnBackDeleteChanged();

        partial void OnClientHlaChanging(string value);

        partial void OnClientHlaChanged();

        partial void OnClientLevelChanging(string value);

        partial void OnClientLevelChanged();

        partial void OnClientLlaChanging(string value);

        partial void OnClientLlaChanged();

        partial void OnClientOsLevelChanging(string value);

        partial void OnClientOsLevelChanged();

        partial void OnClientReleaseChanging(string value);

        partial void OnClientReleaseChanged();

        partial void OnClientSubLevelChanging(string value);

        partial void OnClientSubLevelChanged();

        partial void OnClientVersionChanging(string value);

        partial void OnClientVersionChanged();

        partial void OnColLocGroupNameChanging(string value);

        partial void OnColLocGroupNameChanged();

        partial void OnCompressionChanging(string value);

        partial void OnCompressionChanged();

        partial void OnContactChanging(string value);

        partial void OnContactChanged();

        partial void OnDataReadPathChanging(string value);

        partial void OnDataReadPathChanged();

        partial void OnDataWritePathChanging(string value);

        partial void OnDataWritePathChanged();

        partial void OnDomainNameChanging(string value);

        partial void OnDomainNameChanged();

        partial void OnEmailAddressChanging(string value);

        partial void OnEmailAddressChanged();

        partial void OnGuidChanging(string value);

        partial void OnGuidChanged();

        /// <summary>
        /// Hooks for the integer columns take long?, so a proposed null reaches the hook as null
        /// and is not turned into 0.
        /// </summary>
        partial void OnInvalidPwCountChanging(long? value);

        partial void OnInvalidPwCountChanged();

        partial void OnKeepMpChanging(string value);

        partial void OnKeepMpChanged();

        partial void OnLastAccTimeChanging(long? value);

        partial void OnLastAccTimeChanged();

        partial void OnLastSessCommMethChanging(string value);

        partial void OnLastSessCommMethChanged();

        partial void OnLastSessCommWaitChanging(long? value);

        partial void OnLastSessCommWaitChanged();

        partial void OnLastSessDurationChanging(long? value);

        partial void OnLastSessDurationChanged();

        partial void OnLastSessIdleWaitChanging(long? value);

        partial void OnLastSessIdleWaitChanged();

        partial void OnLastSessMediaWaitChanging(long? value);

        partial void OnLastSessMediaWaitChanged();

        partial void OnLastSessRecvdChanging(long? value);

        partial void OnLastSessRecvdChanged();

        partial void OnLastSessSentChanging(long? value);

        partial void OnLastSessSentChanged();

        partial void OnLockedChanging(string value);

        partial void OnLockedChanged();

        partial void OnMaxMpAllowedChanging(long? value);

        partial void OnMaxMpAllowedChanged();

        /// <summary>
        /// These hooks see every assignment to the key column, so they are the place to react to,
        /// or veto, a change of the row's identity.
        /// </summary>
        partial void OnNodeNameChanging(string value);

        partial void OnNodeNameChanged();

        partial void OnNodeTypeChanging(string value);

        partial void OnNodeTypeChanged();

        partial void OnOptionSetChanging(string value);

        partial void OnOptionSetChanged();

        partial void OnPassExpChanging(string value);

        partial void OnPassExpChanged();

        partial void OnPlatformNameChanging(string value);

        partial void OnPlatformNameChanged();

        partial void OnProxyAgentChanging(string value);

        partial void OnProxyAgentChanged();

        partial void OnProxyTargetChanging(string value);

        partial void OnProxyTargetChanged();

        partial void OnPwSetTimeChanging(long? value);

        partial void OnPwSetTimeChanged();

        partial void OnRegAdminChanging(string value);

        partial void OnRegAdminChanged();

        partial void OnRegTimeChanging(long? value);

        partial void OnRegTimeChanged();

        partial void OnSessionInitiationChanging(string value);

        partial void OnSessionInitiationChanged();

        partial void OnTcpAddressChanging(string value);

        partial void OnTcpAddressChanged();

        partial void OnTcpNameChanging(string value);

        partial void OnTcpNameChanged();

        partial void OnTxnGroupMaxChanging(string value);

        partial void OnTxnGroupMaxChanged();

        partial void OnUrlChanging(string value);

        partial void OnUrlChanged();

        partial void OnValidateProtocolChanging(string value);

        partial void OnValidateProtocolChanged();

        /// <summary>
        /// A parameterless constructor is what LINQ to SQL calls to create an instance for each row
        /// it reads. It assigns no fields, so every property is null until it is set or loaded.
        /// </summary>
        public TsmPolicyNodes()
        {
            OnCreated();
        }

        /// <summary>
        /// AutoSync.Never keeps LINQ to SQL from reading this column back after an insert or
        /// update, so the object keeps the last value assigned to it. DbType "text" is the column
        /// type used when a database is created from this mapping.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_aggregation", Name="aggregation", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Aggregation
        {
            get
            {
                return this._aggregation;
            }
            set
            {
                // String != compares contents, not references. Assigning an equal string, or null
                // over null, leaves the field alone and raises nothing, while "" and null count as
                // different values.
                if ((this._aggregation != value))
                {
                    // The hook runs before anything else, so a hook that throws leaves the field,
                    // and every listener, unchanged.
                    this.OnAggregationChanging(value);
                    // Raised before the write so that a tracking DataContext can still copy the
                    // unchanged values. If it were moved after the assignment, the copy would
                    // already hold the new value and the change could be lost from the update.
                    this.SendPropertyChanging();
                    this._aggregation = value;
                    // The name string must match the property name exactly, because binding
                    // listeners look the property up by that name.
                    this.SendPropertyChanged("Aggregation");
                    // Runs only after the new value is stored and announced, so it sees the same
                    // state that listeners saw.
                    this.OnAggregationChanged();
                }
            }
        }

        /// <summary>
        /// The SQL column name archdelete differs from the property name ArchDelete. LINQ to SQL
        /// uses Name for the SQL and Storage for the field, so renaming the property alone leaves
        /// the mapping working.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_archDelete", Name="archdelete", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ArchDelete
        {
            get
            {
                return this._archDelete;
            }
            set
            {
                // Same comparison as every text column: for example, setting "yes" over "yes" does
                // nothing, but setting "YES" over "yes" runs the whole sequence, because the
                // comparison is case-sensitive.
                if ((this._archDelete != value))
                {
                    this.OnArchDeleteChanging(value);
                    this.SendPropertyChanging();
                    this._archDelete = value;
                    this.SendPropertyChanged("ArchDelete");
                    this.OnArchDeleteChanged();
                }
            }
        }

        /// <summary>
        /// Storage must spell the field's name exactly, "_autoFsrEname" here, because LINQ to SQL
        /// finds the field by that string. Renaming the field without updating this attribute
        /// breaks loading of the auto_fs_rename column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_autoFsrEname", Name="auto_fs_rename", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string AutoFsRename
        {
            get
            {
                return this._autoFsrEname;
            }
            set
            {
                if ((this._autoFsrEname != value))
                {
                    // Each setter calls only its own pair of hooks, so code attached to this
                    // column never runs when another column changes.
                    this.OnAutoFsRenameChanging(value);
                    this.SendPropertyChanging();
                    this._autoFsrEname = value;
                    this.SendPropertyChanged("AutoFsRename");
                    this.OnAutoFsRenameChanged();
                }
            }
        }

        /// <summary>
        /// Maps the backdelete column. The setter below follows the same five-step order as every
        /// other property, and that order is what keeps DataContext tracking correct.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backDelete", Name="backdelete", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string BackDelete
        {
            get
            {
                return this._backDelete;
            }
            set
            {
                if ((this._backDelete != value))
                {
                    this.OnBackDeleteChanging(value);
                    this.SendPropertyChanging();
                    this._backDelete = value;
                    this.SendPropertyChanged("BackDelete");
                    this.OnBackDeleteChanged();
                }
            }
        }

        /// <summary>
        /// Storage names "_clientHlA" in that exact casing, which has to stay in step with the
        /// field declaration.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientHlA", Name="client_hla", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientHla
        {
            get
            {
                return this._clientHlA;
            }
            set
            {
                if ((this._clientHlA != value))
                {
                    this.OnClientHlaChanging(value);
                    this.SendPropertyChanging();
                    this._clientHlA = value;
                    // Passes "ClientHla", the property name, not the column name client_hla.
                    this.SendPropertyChanged("ClientHla");
                    this.OnClientHlaChanged();
                }
            }
        }

        /// <summary>
        /// ClientLevel, ClientRelease, ClientSubLevel and ClientVersion are separate text columns.
        /// Setting one, such as ClientVersion from "1" to "2", raises PropertyChanged only for
        /// "ClientVersion" and leaves the others untouched.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientLevel", Name="client_level", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientLevel
        {
            get
            {
                return this._clientLevel;
            }
            set
            {
                if ((this._clientLevel != value))
                {
                    this.OnClientLevelChanging(value);
                    this.SendPropertyChanging();
                    this._clientLevel = value;
                    this.SendPropertyChanged("ClientLevel");
                    this.OnClientLevelChanged();
                }
            }
        }

        /// <summary>
        /// Storage "_clientLlA" must keep that casing to match the field, for the same reason as
        /// ClientHla.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientLlA", Name="client_lla", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientLla
        {
            get
            {
                return this._clientLlA;
            }
            set
            {
                if ((this._clientLlA != value))
                {
                    this.OnClientLlaChanging(value);
                    this.SendPropertyChanging();
                    this._clientLlA = value;
                    this.SendPropertyChanged("ClientLla");
                    this.OnClientLlaChanged();
                }
            }
        }

        /// <summary>
        /// Maps client_os_level. Like every text column here, a null value is stored as null and
        /// not replaced with an empty string.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientOsLevel", Name="client_os_level", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientOsLevel
        {
            get
            {
                return this._clientOsLevel;
            }
            set
            {
                if ((this._clientOsLevel != value))
                {
                    this.OnClientOsLevelChanging(value);
                    this.SendPropertyChanging();
                    this._clientOsLevel = value;
                    this.SendPropertyChanged("ClientOsLevel");
                    this.OnClientOsLevelChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientRelease", Name="client_release", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientRelease
        {
            get
            {
                return this._clientRelease;
            }
            set
            {
                if ((this._clientRelease != value))
                {
                    this.OnClientReleaseChanging(value);
                    this.SendPropertyChanging();
                    this._clientRelease = value;
                    this.SendPropertyChanged("ClientRelease");
                    this.OnClientReleaseChanged();
                }
            }
        }

        /// <summary>
        /// The column name client_sublevel has no separator inside "sublevel", while the property
        /// splits it as ClientSubLevel. Name, not the property name, decides the SQL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientSubLevel", Name="client_sublevel", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientSubLevel
        {
            get
            {
                return this._clientSubLevel;
            }
            set
            {
                if ((this._clientSubLevel != value))
                {
                    this.OnClientSubLevelChanging(value);
                    this.SendPropertyChanging();
                    this._clientSubLevel = value;
                    this.SendPropertyChanged("ClientSubLevel");
                    this.OnClientSubLevelChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientVersion", Name="client_version", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ClientVersion
        {
            get
            {
                return this._clientVersion;
            }
            set
            {
                if ((this._clientVersion != value))
                {
                    this.OnClientVersionChanging(value);
                    this.SendPropertyChanging();
                    this._clientVersion = value;
                    this.SendPropertyChanged("ClientVersion");
                    this.OnClientVersionChanged();
                }
            }
        }

        /// <summary>
        /// The column name is collocgroup_name, so a query filtering on ColLocGroupName is
        /// translated to that column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_colLocGroupName", Name="collocgroup_name", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ColLocGroupName
        {
            get
            {
                return this._colLocGroupName;
            }
            set
            {
                if ((this._colLocGroupName != value))
                {
                    this.OnColLocGroupNameChanging(value);
                    this.SendPropertyChanging();
                    this._colLocGroupName = value;
                    this.SendPropertyChanged("ColLocGroupName");
                    this.OnColLocGroupNameChanged();
                }
            }
        }

        /// <summary>
        /// Maps compression as free text. The setter does not check the value against any fixed
        /// set, so any string, including null, is accepted and stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_compression", Name="compression", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Compression
        {
            get
            {
                return this._compression;
            }
            set
            {
                if ((this._compression != value))
                {
                    this.OnCompressionChanging(value);
                    this.SendPropertyChanging();
                    this._compression = value;
                    this.SendPropertyChanged("Compression");
                    this.OnCompressionChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contact", Name="contact", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Contact
        {
            get
            {
                return this._contact;
            }
            set
            {
                if ((this._contact != value))
                {
                    this.OnContactChanging(value);
                    this.SendPropertyChanging();
                    this._contact = value;
                    this.SendPropertyChanged("Contact");
                    this.OnContactChanged();
                }
            }
        }

        /// <summary>
        /// DataReadPath and DataWritePath map the datareadpath and datawritepath columns. Each
        /// raises its own name, so listeners can tell the two changes apart.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataReadPath", Name="datareadpath", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string DataReadPath
        {
            get
            {
                return this._dataReadPath;
            }
            set
            {
                if ((this._dataReadPath != value))
                {
                    this.OnDataReadPathChanging(value);
                    this.SendPropertyChanging();
                    this._dataReadPath = value;
                    this.SendPropertyChanged("DataReadPath");
                    this.OnDataReadPathChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataWritePath", Name="datawritepath", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string DataWritePath
        {
            get
            {
                return this._dataWritePath;
            }
            set
            {
                if ((this._dataWritePath != value))
                {
                    this.OnDataWritePathChanging(value);
                    this.SendPropertyChanging();
                    this._dataWritePath = value;
                    this.SendPropertyChanged("DataWritePath");
                    this.OnDataWritePathChanged();
                }
            }
        }

        /// <summary>
        /// Maps domain_name. Setting it to the value it already holds is a no-op, so reassigning
        /// values while copying them from a form leaves a tracked row unmodified.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string DomainName
        {
            get
            {
                return this._domainName;
            }
            set
            {
                if ((this._domainName != value))
                {
                    this.OnDomainNameChanging(value);
                    this.SendPropertyChanging();
                    this._domainName = value;
                    this.SendPropertyChanged("DomainName");
                    this.OnDomainNameChanged();
                }
            }
        }

        /// <summary>
        /// Stores email_address as plain text. The setter does no format checking, so any
        /// validation would have to live in the OnEmailAddressChanging hook.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_emailAddress", Name="email_address", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string EmailAddress
        {
            get
            {
                return this._emailAddress;
            }
            set
            {
                if ((this._emailAddress != value))
                {
                    this.OnEmailAddressChanging(value);
                    this.SendPropertyChanging();
                    this._emailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                    this.OnEmailAddressChanged();
                }
            }
        }

        /// <summary>
        /// The property named Guid is a string mapped to the text column guid. It is not
        /// System.Guid, so the column value is held exactly as stored and is never parsed.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_guiD", Name="guid", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Guid
        {
            get
            {
                return this._guiD;
            }
            set
            {
                if ((this._guiD != value))
                {
                    this.OnGuidChanging(value);
                    this.SendPropertyChanging();
                    this._guiD = value;
                    this.SendPropertyChanged("Guid");
                    this.OnGuidChanged();
                }
            }
        }

        /// <summary>
        /// The first integer column. Here != is lifted over long?: two nulls compare equal, and
        /// null versus 0 compares unequal. Setting null over null does nothing, setting 0 over null
        /// raises both events, and setting 5 over 5 does nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_invalidPwCount", Name="invalid_pw_count", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? InvalidPwCount
        {
            get
            {
                return this._invalidPwCount;
            }
            set
            {
                if ((this._invalidPwCount != value))
                {
                    this.OnInvalidPwCountChanging(value);
                    this.SendPropertyChanging();
                    // Assigning null here makes the next update write NULL to invalid_pw_count,
                    // not 0.
                    this._invalidPwCount = value;
                    this.SendPropertyChanged("InvalidPwCount");
                    this.OnInvalidPwCountChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_keepMp", Name="keep_mp", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string KeepMp
        {
            get
            {
                return this._keepMp;
            }
            set
            {
                if ((this._keepMp != value))
                {
                    this.OnKeepMpChanging(value);
                    this.SendPropertyChanging();
                    this._keepMp = value;
                    this.SendPropertyChanged("KeepMp");
                    this.OnKeepMpChanged();
                }
            }
        }

        /// <summary>
        /// Maps lastacc_time, whose DbType is integer. The mapping applies no date conversion, so
        /// the property carries the raw stored number.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastAcCtIme", Name="lastacc_time", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastAccTime
        {
            get
            {
                return this._lastAcCtIme;
            }
            set
            {
                if ((this._lastAcCtIme != value))
                {
                    this.OnLastAccTimeChanging(value);
                    this.SendPropertyChanging();
                    this._lastAcCtIme = value;
                    this.SendPropertyChanged("LastAccTime");
                    this.OnLastAccTimeChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other lastsess_ columns, lastsess_commmeth is text, so this property is a
        /// string while its neighbours are long?.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsScOmMmEtH", Name="lastsess_commmeth", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string LastSessCommMeth
        {
            get
            {
                return this._lastsEsScOmMmEtH;
            }
            set
            {
                if ((this._lastsEsScOmMmEtH != value))
                {
                    this.OnLastSessCommMethChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsScOmMmEtH = value;
                    this.SendPropertyChanged("LastSessCommMeth");
                    this.OnLastSessCommMethChanged();
                }
            }
        }

        /// <summary>
        /// The integer lastsess_ columns from here to LastSessSent share one pattern: long?
        /// storage, a lifted comparison, and events named after the property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsScOmMwAit", Name="lastsess_commwait", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessCommWait
        {
            get
            {
                return this._lastsEsScOmMwAit;
            }
            set
            {
                if ((this._lastsEsScOmMwAit != value))
                {
                    this.OnLastSessCommWaitChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsScOmMwAit = value;
                    this.SendPropertyChanged("LastSessCommWait");
                    this.OnLastSessCommWaitChanged();
                }
            }
        }

        /// <summary>
        /// With AutoSync.Never, a value the database computes for lastsess_duration during an
        /// insert or update does not reach this field until the row is read again.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsSdUration", Name="lastsess_duration", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessDuration
        {
            get
            {
                return this._lastsEsSdUration;
            }
            set
            {
                if ((this._lastsEsSdUration != value))
                {
                    this.OnLastSessDurationChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsSdUration = value;
                    this.SendPropertyChanged("LastSessDuration");
                    this.OnLastSessDurationChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsSiDleWait", Name="lastsess_idlewait", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessIdleWait
        {
            get
            {
                return this._lastsEsSiDleWait;
            }
            set
            {
                if ((this._lastsEsSiDleWait != value))
                {
                    this.OnLastSessIdleWaitChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsSiDleWait = value;
                    this.SendPropertyChanged("LastSessIdleWait");
                    this.OnLastSessIdleWaitChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsSmEdiaWait", Name="lastsess_mediawait", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessMediaWait
        {
            get
            {
                return this._lastsEsSmEdiaWait;
            }
            set
            {
                if ((this._lastsEsSmEdiaWait != value))
                {
                    this.OnLastSessMediaWaitChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsSmEdiaWait = value;
                    this.SendPropertyChanged("LastSessMediaWait");
                    this.OnLastSessMediaWaitChanged();
                }
            }
        }

        /// <summary>
        /// Maps lastsess_recvd. The field name "_lastsEsSrEcVd" in Storage must match its
        /// declaration character for character.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsSrEcVd", Name="lastsess_recvd", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessRecvd
        {
            get
            {
                return this._lastsEsSrEcVd;
            }
            set
            {
                if ((this._lastsEsSrEcVd != value))
                {
                    this.OnLastSessRecvdChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsSrEcVd = value;
                    this.SendPropertyChanged("LastSessRecvd");
                    this.OnLastSessRecvdChanged();
                }
            }
        }

        /// <summary>
        /// Maps lastsess_sent. Large counts fit, because the backing type is 64-bit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastsEsSsEnt", Name="lastsess_sent", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? LastSessSent
        {
            get
            {
                return this._lastsEsSsEnt;
            }
            set
            {
                if ((this._lastsEsSsEnt != value))
                {
                    this.OnLastSessSentChanging(value);
                    this.SendPropertyChanging();
                    this._lastsEsSsEnt = value;
                    this.SendPropertyChanged("LastSessSent");
                    this.OnLastSessSentChanged();
                }
            }
        }

        /// <summary>
        /// Maps locked as text, not as a boolean. Any string is accepted, and only an exact,
        /// case-sensitive match counts as "no change".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_locked", Name="locked", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Locked
        {
            get
            {
                return this._locked;
            }
            set
            {
                if ((this._locked != value))
                {
                    this.OnLockedChanging(value);
                    this.SendPropertyChanging();
                    this._locked = value;
                    this.SendPropertyChanged("Locked");
                    this.OnLockedChanged();
                }
            }
        }

        /// <summary>
        /// Maps max_mp_allowed as long?. A null here means the column is NULL, which a caller must
        /// not read as a limit of 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_maXmPAllowed", Name="max_mp_allowed", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? MaxMpAllowed
        {
            get
            {
                return this._maXmPAllowed;
            }
            set
            {
                if ((this._maXmPAllowed != value))
                {
                    this.OnMaxMpAllowedChanging(value);
                    this.SendPropertyChanging();
                    this._maXmPAllowed = value;
                    this.SendPropertyChanged("MaxMpAllowed");
                    this.OnMaxMpAllowedChanged();
                }
            }
        }

        /// <summary>
        /// IsPrimaryKey marks node_name as the identity column. LINQ to SQL keys its identity cache
        /// and its update and delete WHERE clauses on this value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nodeName", Name="node_name", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string NodeName
        {
            get
            {
                return this._nodeName;
            }
            set
            {
                // On an object a DataContext is tracking, changing this value changes its
                // identity, which LINQ to SQL does not allow when changes are submitted. The
                // setter itself still stores the value and raises events.
                if ((this._nodeName != value))
                {
                    this.OnNodeNameChanging(value);
                    this.SendPropertyChanging();
                    this._nodeName = value;
                    this.SendPropertyChanged("NodeName");
                    this.OnNodeNameChanged();
                }
            }
        }

        /// <summary>
        /// Maps nodetype. Column names in this table mix forms with and without underscores, so
        /// each attribute's Name has to be copied exactly.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nodeType", Name="nodetype", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string NodeType
        {
            get
            {
                return this._nodeType;
            }
            set
            {
                if ((this._nodeType != value))
                {
                    this.OnNodeTypeChanging(value);
                    this.SendPropertyChanging();
                    this._nodeType = value;
                    this.SendPropertyChanged("NodeType");
                    this.OnNodeTypeChanged();
                }
            }
        }

        /// <summary>
        /// Maps option_set as text. Nothing here links it to any other entity, because no
        /// association attributes are declared in this class.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionSet", Name="option_set", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string OptionSet
        {
            get
            {
                return this._optionSet;
            }
            set
            {
                if ((this._optionSet != value))
                {
                    this.OnOptionSetChanging(value);
                    this.SendPropertyChanging();
                    this._optionSet = value;
                    this.SendPropertyChanged("OptionSet");
                    this.OnOptionSetChanged();
                }
            }
        }

        /// <summary>
        /// Maps passexp as text, even though its neighbours pwset_time and reg_time are integers.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_passeXp", Name="passexp", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PassExp
        {
            get
            {
                return this._passeXp;
            }
            set
            {
                if ((this._passeXp != value))
                {
                    this.OnPassExpChanging(value);
                    this.SendPropertyChanging();
                    this._passeXp = value;
                    this.SendPropertyChanged("PassExp");
                    this.OnPassExpChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_platformName", Name="platform_name", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string PlatformName
        {
            get
            {
                return this._platformName;
            }
            set
            {
                if ((this._platformName != value))
                {
                    this.OnPlatformNameChanging(value);
                    this.SendPropertyChanging();
                    this._platformName = value;
                    this.SendPropertyChanged("PlatformName");
                    this.OnPlatformNameChanged();
                }
            }
        }

        /// <summary>
        /// ProxyAgent and ProxyTarget are independent text columns, and each setter touches only
        /// its own field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proxyAgent", Name="proxy_agent", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ProxyAgent
        {
            get
            {
                return this._proxyAgent;
            }
            set
            {
                if ((this._proxyAgent != value))
                {
                    this.OnProxyAgentChanging(value);
                    this.SendPropertyChanging();
                    this._proxyAgent = value;
                    this.SendPropertyChanged("ProxyAgent");
                    this.OnProxyAgentChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proxyTarget", Name="proxy_target", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ProxyTarget
        {
            get
            {
                return this._proxyTarget;
            }
            set
            {
                if ((this._proxyTarget != value))
                {
                    this.OnProxyTargetChanging(value);
                    this.SendPropertyChanging();
                    this._proxyTarget = value;
                    this.SendPropertyChanged("ProxyTarget");
                    this.OnProxyTargetChanged();
                }
            }
        }

        /// <summary>
        /// Maps pwset_time as an integer column held in long?. The same lifted comparison applies,
        /// so null and 0 are different values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pwSetTime", Name="pwset_time", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? PwSetTime
        {
            get
            {
                return this._pwSetTime;
            }
            set
            {
                if ((this._pwSetTime != value))
                {
                    this.OnPwSetTimeChanging(value);
                    this.SendPropertyChanging();
                    this._pwSetTime = value;
                    this.SendPropertyChanged("PwSetTime");
                    this.OnPwSetTimeChanged();
                }
            }
        }

        /// <summary>
        /// Storage "_reGaDMiN" must keep that exact casing, or the reg_admin column can no longer
        /// be loaded into the field.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reGaDMiN", Name="reg_admin", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string RegAdmin
        {
            get
            {
                return this._reGaDMiN;
            }
            set
            {
                if ((this._reGaDMiN != value))
                {
                    this.OnRegAdminChanging(value);
                    this.SendPropertyChanging();
                    this._reGaDMiN = value;
                    this.SendPropertyChanged("RegAdmin");
                    this.OnRegAdminChanged();
                }
            }
        }

        /// <summary>
        /// Maps reg_time as a raw integer, with no conversion applied.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reGtIme", Name="reg_time", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public long? RegTime
        {
            get
            {
                return this._reGtIme;
            }
            set
            {
                if ((this._reGtIme != value))
                {
                    this.OnRegTimeChanging(value);
                    this.SendPropertyChanging();
                    this._reGtIme = value;
                    this.SendPropertyChanged("RegTime");
                    this.OnRegTimeChanged();
                }
            }
        }

        /// <summary>
        /// Maps session_initiation as free text. The setter accepts any value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sessionInitiation", Name="session_initiation", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string SessionInitiation
        {
            get
            {
                return this._sessionInitiation;
            }
            set
            {
                if ((this._sessionInitiation != value))
                {
                    this.OnSessionInitiationChanging(value);
                    this.SendPropertyChanging();
                    this._sessionInitiation = value;
                    this.SendPropertyChanged("SessionInitiation");
                    this.OnSessionInitiationChanged();
                }
            }
        }

        /// <summary>
        /// TcpAddress and TcpName are stored as plain strings. The setters neither parse nor
        /// normalise them, so "a" and "A" are different values that trigger change events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tcPaDdress", Name="tcp_address", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string TcpAddress
        {
            get
            {
                return this._tcPaDdress;
            }
            set
            {
                if ((this._tcPaDdress != value))
                {
                    this.OnTcpAddressChanging(value);
                    this.SendPropertyChanging();
                    this._tcPaDdress = value;
                    this.SendPropertyChanged("TcpAddress");
                    this.OnTcpAddressChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tcPnAme", Name="tcp_name", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string TcpName
        {
            get
            {
                return this._tcPnAme;
            }
            set
            {
                if ((this._tcPnAme != value))
                {
                    this.OnTcpNameChanging(value);
                    this.SendPropertyChanging();
                    this._tcPnAme = value;
                    this.SendPropertyChanged("TcpName");
                    this.OnTcpNameChanged();
                }
            }
        }

        /// <summary>
        /// Although its name suggests a number, txngroupmax is mapped as text and held as a string,
        /// so "10" and "010" are treated as different values.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_txNgRoupMaX", Name="txngroupmax", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string TxnGroupMax
        {
            get
            {
                return this._txNgRoupMaX;
            }
            set
            {
                if ((this._txNgRoupMaX != value))
                {
                    this.OnTxnGroupMaxChanging(value);
                    this.SendPropertyChanging();
                    this._txNgRoupMaX = value;
                    this.SendPropertyChanged("TxnGroupMax");
                    this.OnTxnGroupMaxChanged();
                }
            }
        }

        /// <summary>
        /// The property name is all capitals, so the name raised below is "URL". A listener
        /// expecting "Url" would never match it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_url", Name="url", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string URL
        {
            get
            {
                return this._url;
            }
            set
            {
                if ((this._url != value))
                {
                    this.OnUrlChanging(value);
                    this.SendPropertyChanging();
                    this._url = value;
                    this.SendPropertyChanged("URL");
                    this.OnUrlChanged();
                }
            }
        }

        /// <summary>
        /// The last mapped column, validateprotocol. Its setter has the same order and equality
        /// rule as all the others.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_validateProtocol", Name="validateprotocol", DbType="text", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ValidateProtocol
        {
            get
            {
                return this._validateProtocol;
            }
            set
            {
                if ((this._validateProtocol != value))
                {
                    this.OnValidateProtocolChanging(value);
                    this.SendPropertyChanging();
                    this._validateProtocol = value;
                    this.SendPropertyChanged("ValidateProtocol");
                    this.OnValidateProtocolChanged();
                }
            }
        }

        /// <summary>
        /// A tracking DataContext subscribes to this event to learn that an object is about to
        /// change, so it can snapshot the original values first.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raised after each stored change, carrying the property name. Bindings use it to refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can change or add to the notification. The setters reach it
        /// through this method rather than through the event.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            PropertyChangingEventHandler h = this.PropertyChanging;
            if ((h != null))
            {
                // Every property sends the same shared args, whose name is empty. Listeners learn
                // only that some property of this object is about to change, not which one.
                h(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Called only after the field holds the new value, so handlers that read the property see
        /// the update.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            // Same local copy as in SendPropertyChanging, for the same reason.
            PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null))
            {
                // A new args object is built for each call, because each one carries a different
                // property name.
                h(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// One instance, created when the class is initialised and shared by all objects and
        /// properties. Its PropertyName is always empty, so sharing it gives listeners the same
        /// information a fresh instance would.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
